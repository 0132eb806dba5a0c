namespace PrincessCastle.Object
{
    using Core;
    using Core.Scene;
    using Core.SO;
    using UnityEngine;

    public class IOPlate_Princess : IOSObject_Princess
    {
        public float localY = 0f;
        public float localZ = 0f;
        /// <summary>
        /// Adds interactor 1012 to the four ids the base class already accepts on release.
        /// </summary>
        public override void Init()
        {
            base.Init();
            id = 1003;
            onReleaseFilter.AddInteractors(1012);
        }
    }
}
