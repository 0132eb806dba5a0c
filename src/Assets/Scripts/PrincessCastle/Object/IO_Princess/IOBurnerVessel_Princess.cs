namespace PrincessCastle.Object
{
    using UnityEngine;

    // A pot or pan that steams while it stands on a lit burner.
    public class IOBurnerVessel_Princess : IOSObject_Princess
    {
        public GameObject steam;

        public void BurnerVessel(bool on)
        {
            steam.SetActive(on);
        }
    }
}
