namespace PrincessCastle.Object
{
    using Core;
    using UnityEngine;
    using Entity;

    public class IOSwitchingFire_Princess : IOSimpleTap
    {
        public bool shouldSmokeCome = true;
        public IEBurnerShelf_Princess[] forSteamEffect;
        public GameObject steam;
        public bool onlySteam;
        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            base.OnTap(worldPos, pointerId);

            // currentState is read after base.OnTap; state 0 switches the effects on and any other
            // state switches them off.
            if (currentState == 0)
            {
                // With onlySteam set, only the steam object toggles and shouldSmokeCome stays
                // unchanged.
                if (onlySteam)
                {
                    steam.SetActive(true);
                }
                else
                {
                    foreach (var item in forSteamEffect)
                    {
                        // Switching on affects only shelves with onPlaceChecking set; switching
                        // off affects every shelf that has forSteamEffect set.
                        if(item.onPlaceChecking)
                            item.forSteamEffect.BurnerVessel(true);
                    }
                    shouldSmokeCome = true;
                }
            }
            else
            {
                if (onlySteam)
                {
                    steam.SetActive(false);
                }
                else
                {
                    foreach (var item in forSteamEffect)
                    {
                        if (item.forSteamEffect)
                            item.forSteamEffect.BurnerVessel(false);
                    }
                    shouldSmokeCome = false;

                }
            }
            return true;
        }

        
    }
}
