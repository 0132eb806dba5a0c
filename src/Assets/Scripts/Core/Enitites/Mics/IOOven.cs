using UnityEngine;
using System.Collections;

namespace Core.Enitites
{
    public class IOOven : IObject
    {
        public Vector3 holdPoint;
        public GameObject[] states;
        public GameObject animObject;
        public GameObject stillObject;
        public GameObject platePrefab;

        public int currentState;

        public Vector2 openColliderOffset;
        public Vector2 openColliderSize;

        Vector2 closeColliderOffset;
        Vector2 closeColliderSize;
        IOEatableAdvanced eatable;
        Animator anim;

        bool created = false;
        /// <summary>
        /// The closed box is whatever the touch collider holds at Init; the open box comes from the
        /// inspector fields.
        /// </summary>
        public override void Init()
        {
            id = ID.OVEN_35;
            MainCollider.enabled = false;
            anim = animObject.GetComponent<Animator>();
            closeColliderOffset = TouchCollider.offset;
            closeColliderSize = (TouchCollider as BoxCollider2D).size;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            TryPlayAnimation();

            return true;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // The oven holds one thing, so an eatable or plate already inside refuses anything
            // more.
            if (IsEatablePresent() || getPlate())
            {
                return false;
            }
            
            if (!IsEatablePresent())
            {
                if ((eatable = interactee as IOEatableAdvanced) && !eatable.Prepared)
                {
                    interactee.SetParent(this);
                    interactee.MoveTo(holdPoint);
                    TryPlayAnimation();
                    return true;
                }
            }
            
            if (!IsEatablePresent() && interactee.id == ID.PLATE_36)
            {
                if ((eatable = (interactee as IOPlateSimple).Child) && !eatable.Prepared)
                {
                    eatable.SetParent(this);
                    // Destroying a GameObject destroys its children too, so the eatable leaves the
                    // plate first.
                    Destroy(interactee.gameObject);
                    eatable.MoveTo(holdPoint);
                    TryPlayAnimation();
                    return true;
                }
            }
            
            return false;
        }

        bool IsEatablePresent()
        {
            foreach(Transform child in transform)
            {
                if (child.GetComponent<IOEatableAdvanced>())
                    return true;
            }
            return false;
        }

        IOPlateSimple getPlate()
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IOPlateSimple>())
                    return child.GetComponent<IOPlateSimple>();
            }
            return null;
        }

        /// <summary>
        /// Each call steps currentState by one and wraps it: with two states it goes 0, 1, 0. State
        /// 0 is closed.
        /// </summary>
        void TryPlayAnimation()
        {
            IOPlateSimple plate = getPlate();
            // A plate of prepared food stops the cycle unless cooking has just ended (created);
            // that one call opens the oven.
            if(plate && plate.Child && plate.Child.Prepared && !created)
            {
                created = false;
                return;
            }
            if (plate && plate.Child && plate.Child.Prepared)
            {
                created = false;
            }
            currentState++;

            if(states.Length > 0)
            {
                currentState %= states.Length;
                
                for (int i = 0; i < states.Length; i++)
                {
                    states[i].SetActive(i == currentState);
                }
            }
            

            if(currentState == 0)
            {
                SetTouchCollider(closeColliderOffset, closeColliderSize);
                MainCollider.enabled = false;
                
                if (IsEatablePresent())
                {
                    created = true;
                    EnableTouchCollider(false);
                    SetAllActive(false);
                    anim.Play("Fryingmachine");
                    // Play takes effect on the next update, so Update(0) applies it now and the
                    // clip info below gives the Fryingmachine clip.
                    anim.Update(0);
                    
                    // This throws if the animator reports no clip. t is both the cooking time and
                    // the wait before the oven reopens.
                    float t = anim.GetCurrentAnimatorClipInfo(0)[0].clip.length;
                    eatable.PrepareEatable(t);
                    // When the clip ends, TryPlayAnimation runs again and opens the oven.
                    StartCoroutine(Wait(t));
                }
            }
            else
            {
                SetAllActive(true);
            }
        }

        IEnumerator Wait(float sec)
        {
            yield return new WaitForSeconds(sec);
            TryPlayAnimation();
        }

        void SetAllActive(bool status)
        {
            // The open box is set even when status is false; in the only call with false, the
            // touch collider is already disabled.
            SetTouchCollider(openColliderOffset, openColliderSize);
            MainCollider.enabled = status;
            stillObject.SetActive(status);
            animObject.SetActive(!status);
        }

        public void EnableTouchCollider(bool status)
        {
            TouchCollider.enabled = status;
        }

        void SetTouchCollider(Vector2 offset, Vector2 size)
        {
            TouchCollider.offset = offset;
            (TouchCollider as BoxCollider2D).size = size;
        }

        protected override void OnChildRemoved(IEntity child)
        {
            if (child is IOEatableAdvanced)
            {
                // Taking the eatable out makes the oven tappable again after cooking disabled it.
                EnableTouchCollider(true);
            }
            if(child is IOPlateSimple)
            {
                created = false;
            }
        }

        protected override void OnChildAttached(IEntity child)
        {
            // Any other child, including a prepared eatable, gets a spawned plate. A plate returns
            // here, so the plate's own SetParent below spawns no second plate.
            if (!platePrefab || child is IOPlateSimple || (child is IOEatableAdvanced && !(child as IOEatableAdvanced).Prepared))
            {
                return;
            }

            GameObject instance = Instantiate(platePrefab);

            IOPlateSimple p = instance.GetComponent<IOPlateSimple>();
            // Spawned plates are destroyed on dump instead of regenerating.
            p.isSpawned = true;
            p.SetParent(this);
            p.LocalPosition = holdPoint;
            p.SetISystem(iSystem);
            p.PlaceEatable(child as IObject);
        }
    }
}
