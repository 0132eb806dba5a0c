using UnityEngine;
using System.Collections;
using UnityEngine.Rendering;

namespace Core.Enitites.Character_2
{
    /// <summary>
    /// Sorting group keeps the hand and whatever it holds ordered as one unit when sprites are
    /// drawn.
    /// </summary>
    [RequireComponent(typeof(SortingGroup))]
    public class CharacterHand : CharacterPart
    {
        IObject child;
        Transform followHand;
        [SerializeField]
        float rotationalOffset = 0;
        Quaternion rotationalOffsetQuaternion;
        [SerializeField]
        bool isLeftHand;

        public bool IsLeftHand { get { return isLeftHand; } }

        Coroutine switchAnimLayerCoroutine;

        public override void Init()
        {
            id = ID.HAND_101;
            string lHand = "Rig/Body_Transform/Body_Anim/Left_Front_UpperHand_Transform/LUHand_Anim/LLHand_Transform/LLHand_Anim/LFIST_Transform";
            string rHand = "Rig/Body_Transform/Body_Anim/Right_Front_UpperHand_Transform/RUHand_Anim/RLHand_Transform/RLHand_Anim/RFIST_Transform";

            // Transform.Find returns null if this rig path is missing, and IEUpdate would then
            // throw on followHand.
            followHand = character.transform.Find(isLeftHand ? lHand : rHand);
            // The offset is baked once here, so changing rotationalOffset later has no effect
            // until Init runs again.
            rotationalOffsetQuaternion = Quaternion.Euler(0, 0, rotationalOffset);
        }

        public override void IEUpdate()
        {
            base.IEUpdate();
            Transform thisT = transform;
            thisT.position = followHand.position;
            // Multiplying on the right applies the offset in the followed bone's local frame.
            thisT.rotation = followHand.rotation * rotationalOffsetQuaternion;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only one object can be held, so a second interactee is refused.
            if (child)
                return false;

            interactee.SetParent(this);

            Vector3 pos = Vector3.zero;
            Quaternion quaternion = Quaternion.identity;
            RestPoint r = interactee.GetComponent<RestPoint>();
            if (r)
            {
                // Shifts the object opposite to its rest point, e.g. a rest point of (0.2, -0.1)
                // gives (-0.2, 0.1).
                pos -= (Vector3)r.restPoint;
                // The left hand mirrors the rest angle, so 30 degrees becomes -30 there.
                if (isLeftHand)
                {
                    quaternion = Quaternion.Euler(0, 0, -r.rotationInDegrees);
                }
                else
                {
                    quaternion = Quaternion.Euler(0, 0, r.rotationInDegrees);
                }
            }

            interactee.MoveTo(pos);
            interactee.transform.localRotation = quaternion;
            child = interactee;

            // Stop any running fade first so two coroutines never write the same layer weight.
            if (switchAnimLayerCoroutine != null)
            {
                StopCoroutine(switchAnimLayerCoroutine);
                switchAnimLayerCoroutine = null;
            }
            switchAnimLayerCoroutine = StartCoroutine(SwitchAnimLayer());

            Stub.LogEvent("Placed_On_Character", "Name", name, "Entity", isLeftHand ? "L_Hand" : "R_Hand", "Object", interactee.name);
            return true;
        }

        protected override void OnChildRemoved(IEntity child)
        {
            if (this.child == child)
            {
                this.child = null;
                child.transform.localRotation = Quaternion.identity;

                if (switchAnimLayerCoroutine != null)
                {
                    StopCoroutine(switchAnimLayerCoroutine);
                    switchAnimLayerCoroutine = null;
                }

                // Layer 1 belongs to the left hand and layer 2 to the right; release drops the
                // weight to 0 at once.
                character.animator.SetLayerWeight(isLeftHand ? 1 : 2, 0);
            }
        }

        IEnumerator SwitchAnimLayer()
        {
            // Weight rises by 0.2 per frame, roughly 0.2, 0.4, 0.6, 0.8, 1.0, so the fade takes
            // about five frames.
            float speed = 0.2f;
            float i = speed;
            while (i <= 1)
            {
                character.animator.SetLayerWeight(isLeftHand ? 1 : 2, i);
                yield return null;
                i += speed;
            }

            // Clearing the handle tells the other methods that no fade is running.
            switchAnimLayerCoroutine = null;
        }

        public virtual bool OnNearbyInteractee(IOSimple interactee)
        {
            return false;
        }

    }
}
