namespace PrincessCastle.Object
{
    using Core;
    using Core.Scene;
    using Core.SO;
    using UnityEngine;

    public class IOLadle_Princess : IORotatingObj_Princess
    {
        /// <summary>
        /// Sets only the id; rotation, collider swapping and filling come from
        /// IORotatingObj_Princess.
        /// </summary>
        public override void Init()
        {
            base.Init();
            id = 1007;
        }
    }
}
