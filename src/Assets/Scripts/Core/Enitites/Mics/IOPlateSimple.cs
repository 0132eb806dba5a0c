using UnityEngine;

namespace Core.Enitites
{
    public class IOPlateSimple : IOSimple
    {
        public Vector3 baseLine;
        IOEatableAdvanced child;
        public IOEatableAdvanced Child { get { return child; } }
        public bool isSpawned = false;
        public bool isPlateStack = false;
        public bool multiples = false;
        public override void Init()
        {
            base.Init();
            id = ID.PLATE_36;
            onReleaseFilter.AddInteractors(ID.OVEN_35, 29);
            if(isPlateStack)
            {
                onReleaseFilter.AddInteractors(id);
            }
            
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            Debug.Log("IsEatablePresent " + IsEatablePresent() + " interactee.id = " + interactee.id);
            // An interactee whose bottom is below the plate's bottom is refused.
            if(interactee.Bottom < Bottom)
            {
                return false;
            }
            
            print(interactee.name + "***");
            // With multiples set, any number of eatables are taken and Child holds the last one
            // placed. IsEatablePresent looks for IOEatable here.
            if (!IsEatablePresent() || multiples)
            {
                PlaceEatable(interactee);
                return true;
            }
            return false;
        }

        bool IsEatablePresent()
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IOEatable>())
                    return true;
            }
            return false;
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 a = new Vector3(-Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            Vector3 b = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            a = transform.TransformPoint(a);
            b = transform.TransformPoint(b);
            Gizmos.DrawLine(a, b);
        }

        protected override void OnChildRemoved(IEntity child)
        {
            base.OnChildRemoved(child);
            if (child == this.child)
                this.child = null;
        }

        public void PlaceEatable(IObject eatable)
        {
            // The baseline's world height is taken before reparenting, as the target for the
            // eatable's bottom.
            Vector3 pos = transform.TransformPoint(baseLine);

            eatable.SetParent(this);
            // Child is null when the eatable is not an IOEatableAdvanced.
            child = eatable as IOEatableAdvanced;
            eatable.LocalPosition = baseLine;

            // This is the position that puts the eatable's bottom at that height, converted back
            // into plate-local space.
            pos = transform.InverseTransformPoint(eatable.PositionAfterSettingBottom(pos.y));

            pos.x = baseLine.x;
            pos.z = baseLine.z - 0.01f;

            eatable.MoveTo(pos);
        }

        public override void PlayPickSound()
        {
            iSystem.Audio.PlayOneShot("plate pick up");
        }
        public override bool OnDump()
        {
            // Spawned plates are destroyed and others regenerate; either way the dump counts as
            // handled.
            if (isSpawned)
            {
                Destroy(gameObject);
                return true;
            }
            else
            {
                StartCoroutine(Regenerate());
            }
            return true;
        }
    }
}
