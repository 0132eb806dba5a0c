/*
 * The shelf keeps one vessel reference and a flag. Both are set when a burner vessel is handed to
 * it and cleared when that same vessel leaves.
 */
namespace PrincessCastle.Entity
{
    using Core.Enitites;
    using PrincessCastle.Object;

    // A burner: remembers the vessel standing on it so the fire switch can make it steam.
    public class IEBurnerShelf_Princess : IEShelf
    {
        public bool onPlaceChecking;
        public IOBurnerVessel_Princess forSteamEffect;

        protected override void HandleInteractee(IObject interactee)
        {
            base.HandleInteractee(interactee);
            if (interactee is IOBurnerVessel_Princess vessel)
            {
                // A second vessel replaces the first, so removing the first afterwards leaves the
                // reference and the flag set.
                forSteamEffect = vessel;
                onPlaceChecking = true;
            }
        }

        protected override void OnChildRemoved(IEntity child)
        {
            base.OnChildRemoved(child);
            if (child == forSteamEffect)
            {
                forSteamEffect = null;
                onPlaceChecking = false;
            }
        }
    }
}
