using System;
using System.Collections;
namespace PrincessCastle.Object
{
    using Core;
    using Core.Scene;
    using Core.SO;
    using UnityEngine;

    public class IOKnife_Princess : IORotatingObj_Princess
    {
        public bool cut;
        public override void Init()
        {
            base.Init();
            onReleaseFilter.AddInteractors(29);
            id = 31;
            rot = 90;
            child = true;
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            // Picking the knife up disarms it, so a swing left over from before the pick-up does
            // not cut.
            cut = false;
        }
        public override bool OnHover(Core.Enitites.IEntity interactor)
        {
            switch (interactor.id)
            {
                case 29:
                    SetRotation();
                    // The flag is cleared before cutting, so one finished swing cuts at most one
                    // item.
                    if (cut && (interactor as PretendPlay.MonsterHouse.IOEatableItem).Cutable)
                    {
                        cut = false;
                        (interactor as PretendPlay.MonsterHouse.IOEatableItem).ProcessCutting();
                        iSystem.Audio.PlayOneShot("knife chop");
                    }
                    break;
            }
            return base.OnHover(interactor);
        }
        public override void SetInteracteeCollider(float x, float y)
        {
            (InteracteeCollider as BoxCollider2D).size = new Vector2(x, y);
            // The main and touch colliders take the swapped dimensions of the interactee collider.
            MainCollider.size = new Vector2(y, x);
            (TouchCollider as BoxCollider2D).size = new Vector2(y, x);
        }
        public void SetRotation()
        {
            StartCoroutine(KnifeRotation());
        }
        /// <summary>
        /// Swings the child up from 90 to 140 in 5-degree steps, one per frame (11 frames, since
        /// 145 passes 141.2). It then swings down from 141.2 to 81.2 (13 frames, since 76.2 is
        /// below 77.66) before snapping back to rotEuler.
        /// </summary>
        IEnumerator KnifeRotation()
        {
            float topAngle = 141.2f;
            float endAngle = 77.66f;
            float startAngle = 90f;
            for (float i = startAngle; i <= topAngle; i += 5f)
            {
                SetKnifeRotation(i);
                yield return null;
            }
            for (float i = topAngle; i >= endAngle; i -= 5f)
            {
                SetKnifeRotation(i);
                yield return null;
            }

            // Only a finished swing arms the knife; OnHover spends the flag on the next cuttable
            // item.
            cut = true;
            childTransform.rotation = rotEuler;
        }
        void SetKnifeRotation(float angle)
        {
            childTransform.rotation = Quaternion.Euler(0, 0, angle);
        }
    }
}
