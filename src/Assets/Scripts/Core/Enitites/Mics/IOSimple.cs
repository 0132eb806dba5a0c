using UnityEngine;
using System.Collections;

namespace Core.Enitites
{
    /// <summary>
    /// A simple Entity, no magic here
    /// </summary>
    public class IOSimple : IObject
    {
        [SerializeField]
        protected string pickSound;
        [SerializeField]
        protected string dropSound;
        /// <summary>
        /// While waiting to respawn, the object is moved 100 units down.
        /// </summary>
        Vector3 changePosition = new Vector3(0, 100, 0);

        public bool respawnable = true;
        public bool isHeavySound = false;
        public override void Init()
        {
            id = ID.BRICK_8;
            // Ids registered with the release filter for this object.
            onReleaseFilter.AddInteractors(ID.THERMOCOOL_4, ID.SOFT_DRINK_FOIL_5, ID.BOOT_7,
                ID.HAND_101, ID.BOUNDARIES_26, ID.IO_TABLE_28, ID.IO_BED_9, ID.IO_GLASS_SHEET_28, ID.IO_SPECIAL_22, ID.BALLON_3006, ID.IOPAPERPLATES_3012);
        }

        public override bool OnDump()
        {
            // Character assets refuse dumping and stay where they are.
            if (ID.IsCharacterAsset(id))
            {
                return false;
            }
            else if (respawnable)
            {
                // Respawnable objects come back; others are destroyed for good.
                StartCoroutine(Regenerate());
            }
            else
            {
                Destroy(gameObject);
            }
            return true;
        }

        /// <summary>
        /// Hidden for 5 seconds, then restored to StartPosition and released so it settles again.
        /// </summary>
        protected IEnumerator Regenerate()
        {
            Position -= changePosition;
            yield return new WaitForSeconds(5);
            Position = StartPosition;
            OnReleased();
        }

        public override void PlayPickSound()
        {
            // No pick sound configured means picking up is silent.
            if (string.IsNullOrEmpty(pickSound))
                return;
            iSystem.Audio.PlayOneShot(pickSound);
        }

        public override void PlayGroundHitSound()
        {
            iSystem.Audio.PlayOneShot(isHeavySound ? "heavy object drop" : "light object drop");
        }
    }
}
