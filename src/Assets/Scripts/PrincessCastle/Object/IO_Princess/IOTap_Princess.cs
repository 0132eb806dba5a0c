namespace PrincessCastle.Object
{
    using Core;

    public class IOTap_Princess : IOSimpleTap
    {
        public override void Init()
        {
            base.Init();

            onReleaseFilter.AddInteractors(1001);
        }
        /// <summary>
        /// Empty override: picking this up plays no sound.
        /// </summary>
        public override void PlayPickSound()
        {
        }
    }
}
