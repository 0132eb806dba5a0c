using UnityEngine;
using Core.Enitites.Character_2;
using PrincessCastle;

namespace Core.Enitites
{
    public class IOToilet : IObject
    {
        public bool characterOnly;
        public Vector3 restPoint;

        IObject child;
        public Animator animator;
        AudioSource flushSound;
        public Animator animator1;
        public override void Init()
        {
            id = 9;
            onReleaseFilter.AddInteractors(ID.THERMOCOOL_4, ID.SOFT_DRINK_FOIL_5, ID.BOUNDARIES_26);
            // This replaces any Animator set in the inspector with the one on this object, or null
            // if there is none.
            animator = GetComponent<Animator>();
            flushSound = GetComponent<AudioSource>();
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // The toilet holds one occupant at a time.
            if (child)
                return false;

            // With characterOnly set, only id 100 and tissues are taken.
            if (characterOnly && interactee.id != 100 && !(interactee is IOTissue))
            {
                return false;
            }

            // A tissue is dumped and flushed, and is never kept as the occupant.
            if (interactee is IOTissue)
            {
                interactee.OnDump();
                // animator1 and flushSound are used unchecked here and on removal, so both must
                // exist.
                animator1.Play("PlayFlush");
                flushSound.Play();
            }
            else
            {
                interactee.SetParent(this);
                Vector3 rp = restPoint;
                child = interactee;
                RestPoint r = interactee.GetComponent<RestPoint>();
                if (r)
                {
                    // The object's own rest point, not its origin, lands on restPoint: (0, 1)
                    // minus (0, 0.5) puts the origin at (0, 0.5).
                    rp -= (Vector3)r.restPoint;
                }

                interactee.MoveTo(rp);
                if (animator)
                {
                    animator.SetTrigger("chair occupied");
                }
            }
            return true;
        }

        public override bool OnObstructInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
            {
                return false;
            }

            // The object drops to the toilet's bottom, one unit lower in z than the toilet.
            interactee.DropTo(Bottom, transform.position.z - 1f);
            return true;
        }

        bool IsOccupied()
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IObject>())
                    return true;
            }
            return false;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            if (isStatic)
                return null;
            return base.OnPointerDown(worldPoint, pointerId);
        }

        protected override void OnChildRemoved(IEntity child)
        {
            if (this.child == child)
            {
                this.child = null;
            }
            // Any removed child sets the idle trigger and flushes, not only the occupant.
            if (animator)
            {
                animator.SetTrigger("idle");
            }
            animator1.Play("PlayFlush");
            flushSound.Play();
            
        }
    }
}
