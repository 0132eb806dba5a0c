namespace PrincessCastle.Object
{
    using Core;
    using Core.Enitites;
    using Core.Scene;
    using Core.SO;
    using UnityEngine;

    public class IOTissue_Princess : IOSObject_Princess, IOTissue
    {
        Vector3 changePosition1 = new Vector3(0, 100, 0);
        public override void Init()
        {
            base.Init();
            id = 1002;
            onReleaseFilter.AddInteractors(1016);
        }
        /// <summary>
        /// Dumping destroys the tissue's GameObject and reports the dump as handled.
        /// </summary>
        public override bool OnDump()
        {
            Destroy(gameObject);
            return true;
        }
    }
}
