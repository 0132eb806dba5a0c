using UnityEngine;

namespace Core.Enitites
{
    public class IOTV : IOSimpleTap
    {
        public bool handleObstruct = true;

        public override void Init()
        {
            id = ID.TV_39;
        }

        public override bool OnObstructInteractee(IObject interactee)
        {
            if (!handleObstruct)
                return false;

            // Objects whose bottom is below the TV's bottom are not handled.
            if(interactee.Bottom < Bottom)
            {
                return false;
            }

            // One unit less z than the TV.
            interactee.DropTo(Bottom, transform.position.z - 1f);
            return true;
        }
    }
}
