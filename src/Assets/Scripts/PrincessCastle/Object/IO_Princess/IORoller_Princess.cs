using System;


namespace PrincessCastle.Object
{
    using Core;
    using Core.Scene;
    using Core.SO;
    using PretendPlay.MonsterHouse;
    using UnityEngine;

    public class IORoller_Princess : IOHoverObject_Princess
    {
        public override void Init()
        {
            base.Init();
            onReleaseFilter.AddInteractors(1008);
            totalCount = 7;
        }
        /// <summary>
        /// Only dough (1008) is passed to OnHoverInteractee, keyed by its instance id. Every id
        /// still falls through to the base hover.
        /// </summary>
        public override bool OnHover(Core.Enitites.IEntity interactor)
        {
            switch (interactor.id)
            {
                case 1008: //dough
                    OnHoverInteractee(interactor, interactor.GetInstanceID());
                    break;

            }
            return base.OnHover(interactor);
        }
        /// <summary>
        /// The cast assumes a dough interactor, the only one routed here from OnHover.
        /// </summary>
        protected override void OnHoverThisInteractee(Core.Enitites.IEntity interactor)
        {
            (interactor as IODough_Princess).OnRollerHover(this);
        }
    }
}
