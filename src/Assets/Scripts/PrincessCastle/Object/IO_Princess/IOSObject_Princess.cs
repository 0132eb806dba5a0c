using Core.Enitites;
using UnityEngine;

namespace PrincessCastle.Object
{
    public class IOSObject_Princess : IOSimple 
    {
        protected Transform origParent;
        protected SpriteRenderer spriteRenderer;
        public override void Init()
        {
            base.Init();
            // Every princess object accepts these four interactor ids on release; subclasses add
            // more.
            onReleaseFilter.AddInteractors(1001,1004,30,1015);
            origParent = transform.parent;
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            // Guarded because SetSortingOrder itself does not check for a missing child
            // SpriteRenderer.
            if(spriteRenderer) 
                SetSortingOrder(0);
        }
        public void SetSortingOrder(int order) 
        {
            spriteRenderer.sortingOrder = order;
        }
    }
}
