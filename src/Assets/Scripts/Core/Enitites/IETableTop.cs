using UnityEngine;

namespace Core.Enitites
{
    public class IETableTop : IEGround
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            // These two ids are refused here; every other id gets ground handling.
            switch (interactee.id)
            {
                case 9:
                case 100:
                    return false;
                default:
                    break;
            }
            return base.OnHandleInteractee(interactee);
        }
    }
}
