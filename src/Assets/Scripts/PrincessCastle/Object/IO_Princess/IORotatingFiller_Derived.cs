using System;


namespace PrincessCastle.Object
{
    using Core;
    using Core.Enitites;
    using Core.Scene;
    using Core.SO;
    using Entity;
    using PretendPlay.MonsterHouse;
    using UnityEngine;

    public class IORotatingFiller_Derived : PretendPlay.MonsterHouse.IORotatingFiller
    {
        protected bool isPouringSoundPlayed_D;
        /// <summary>
        /// Pouring is checked every frame, but only while a pointer is dragging this filler.
        /// </summary>
        public override void IUpdate()
        {
            base.IUpdate();
            if (draggingPointerId != EMPTY)
            {
                Fill(GetRotatingObj_Princess());
            }
        }
        void Fill(IORotatingObj_Princess rotatingObj_Princess)
        {

            Quaternion rot = renderer.transform.rotation;
            if (rotatingObj_Princess)
            {
                if (!rotatingObj_Princess.isFilled())
                {
                    Quaternion.RotateTowards(rot, toRotation, 1.5f);
                    // Starts a fresh fill coroutine each frame until the target's filler alpha is
                    // exactly 1.
                    rotatingObj_Princess.FillLiquid(GetLiquidColor());
                    // Rotation snaps straight to toRotation on every frame while the target is not
                    // yet full.
                    renderer.transform.rotation = toRotation;
                    // The sound plays once per pour. The flag is reset only when no target is
                    // under the scan collider, so reaching a full target does not rearm it.
                    if (!isPouringSoundPlayed_D)
                    {
                        iSystem.Audio.PlayOneShot("juice pouring");
                        isPouringSoundPlayed_D = true;
                        print("pour**true");
                    }
                }
                else
                {
                    Quaternion.RotateTowards(rot, fromRotation, 1.5f);
                    renderer.transform.rotation = fromRotation;
                }
            }
            else
            {
                Quaternion.RotateTowards(rot, fromRotation, 1.5f);
                renderer.transform.rotation = fromRotation;
                isPouringSoundPlayed_D = false;  
            }
        }

        /// <summary>
        /// Returns the first overlapping IORotatingObj_Princess, or null if there is none. The
        /// second test skips destroyed Unity objects.
        /// </summary>
        protected virtual IORotatingObj_Princess GetRotatingObj_Princess()
        {
            var hitCount = scanCollider.OverlapCollider(filter, scannedColliders);
            for (int i = 0; i < hitCount; i++)
            {
                var iEntity = iSystem.GetIEntityByInstanceId(scannedColliders[i].GetInstanceID());
                if (iEntity is IORotatingObj_Princess rotatingObj && rotatingObj)
                {
                    return rotatingObj;
                }
            }
            return null;
        }
        protected override IOLiquidCarrier GetLiquidCarrier() {
            return null;
        }
    }
}
