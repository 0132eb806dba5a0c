/*
 * While dragged, the filler turns to toRotation if it is over a liquid carrier and to fromRotation
 * if it is not. IOGlass reads its liquidColor through ILiquidFiller.
 */
using Core.Enitites;
using UnityEngine;

namespace PretendPlay.MonsterHouse
{
    // A jug or pot that tilts to pour while it is dragged over a liquid carrier.
    public class IORotatingFiller : IOSimple, ILiquidFiller
    {
        public SpriteRenderer renderer;
        public Quaternion fromRotation = Quaternion.identity;
        public Quaternion toRotation = Quaternion.identity;
        public Collider2D scanCollider;
        public Color liquidColor = Color.white;
        protected ContactFilter2D filter;
        protected Collider2D[] scannedColliders = new Collider2D[10];

        public override void Init()
        {
            base.Init();
            filter.SetLayerMask(LayerMask.GetMask(Layer.INTERACTABLE_8));
        }

        public override void IUpdate()
        {
            base.IUpdate();
            // Checked every frame, but only while held, so moving off the carrier tips the filler
            // back at once.
            if (draggingPointerId != EMPTY)
                renderer.transform.rotation = GetLiquidCarrier() ? toRotation : fromRotation;
        }

        public Color GetLiquidColor()
        {
            return liquidColor;
        }

        protected virtual IOLiquidCarrier GetLiquidCarrier()
        {
            // At most ten overlapping interactable colliders fit the buffer; any others are not
            // checked.
            var hitCount = scanCollider.OverlapCollider(filter, scannedColliders);
            for (int i = 0; i < hitCount; i++)
            {
                // Returns the first registered carrier found; the extra truth test skips a
                // destroyed one.
                if (iSystem.GetIEntityByInstanceId(scannedColliders[i].GetInstanceID()) is IOLiquidCarrier carrier && carrier)
                    return carrier;
            }
            return null;
        }
    }

    // What a rotating filler pours into.
    public class IOLiquidCarrier : IOSimple
    {
    }
}
