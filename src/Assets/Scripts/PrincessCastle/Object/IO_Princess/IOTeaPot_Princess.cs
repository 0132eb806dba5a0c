using Core.Enitites;

namespace PrincessCastle.Object
{
    using Core;
    using Core.Scene;
    using Core.SO;
    using PretendPlay.MonsterHouse;
    using UnityEngine;

    public class IOTeaPot_Princess : IORotatingFiller_Derived
    {
        public override void Init()
        {
            base.Init();
            id = 1011;
            // Accepts interactors 1012, 1006 and 1001 on release, in addition to the base ids.
            onReleaseFilter.AddInteractors(1012,1006,1001);
        }
        /// <summary>
        /// Same scan as the base class, but targets sitting on a cup stand or a cutlery stand are
        /// skipped.
        /// </summary>
        protected override IORotatingObj_Princess GetRotatingObj_Princess()
        {
            var hitCount = scanCollider.OverlapCollider(filter, scannedColliders);
            for (int i = 0; i < hitCount; i++)
            {
                var iEntity = iSystem.GetIEntityByInstanceId(scannedColliders[i].GetInstanceID());
                if (iEntity is IORotatingObj_Princess rotatingObj && rotatingObj)
                {
                    if (!(rotatingObj.Parent is Entity.IECupStand_Princess) && !(rotatingObj.Parent is Entity.IECutleryStand_Princess))
                        return rotatingObj;
                }
            }
            return null;
        }
    }
}
