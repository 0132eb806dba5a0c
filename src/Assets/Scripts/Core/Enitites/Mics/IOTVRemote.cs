using UnityEngine;

namespace Core.Enitites
{
    public class IOTVRemote : IOSimple
    {
        [SerializeField]
        IOTV tv;
        public override void Init()
        {
            // Base setup runs first, then the id is overwritten; HAND_101 is already in the base
            // list.
            base.Init();
            id = ID.TV_REMOTE_40;
            onReleaseFilter.AddInteractors(ID.HAND_101);
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            PlaySound();
            // Requires tv to be assigned; every tap advances the TV by one state.
            tv.CurrentState++;
            tv.UpdateState();
            return true;
        }
        void PlaySound()
        {
            if (string.IsNullOrEmpty(pickSound))
                return;

            iSystem.Audio.PlayOneShot(pickSound);
        }

        /// <summary>
        /// Empty so pickup is silent; the remote's sound plays on tap instead.
        /// </summary>
        public override void PlayPickSound()
        {
        }
    }
}
