using System.Collections;
using UnityEngine;


namespace PrincessCastle.Object {
    using Core;
    using Core.Scene;
    using Core.SO;
    /// <summary>
    /// Base for objects that tilt to a fixed angle when picked up and can show a liquid fill
    /// sprite.
    /// </summary>
    public class IORotatingObj_Princess : IOSObject_Princess
    {
        public float rot;
        public float startRot = 0;
        protected Quaternion rotEuler;
        public Quaternion startRotEuler;
        public Transform childTransform;
        public bool child;
        protected float height;
        public float sizeX;
        public float sizeY;
        public SpriteRenderer filler;
        public override void Init()
        {
            base.Init();
            childTransform = transform.GetChild(0);
            // Padded by 0.5 over Height; PositionAfterSettingBottom uses this padded value.
            height = Height + 0.5f;
            // The unrotated collider size is cached here so OnSelected can pass it transposed.
            sizeX = MainCollider.size.x;
            sizeY = MainCollider.size.y;
            rotEuler = Quaternion.Euler(0, 0, rot);
            startRotEuler = Quaternion.Euler(0, 0, startRot);
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            // Width and height are swapped, e.g. a 1×3 interactee collider becomes 3×1.
            SetInteracteeCollider(sizeY, sizeX);
            SetObjectRotation();
        }
        public override Vector3 PositionAfterSettingBottom(float bottomInWorld)
        {
            Vector3 pos = transform.position;
            // Example: bottom 2, height 1.5, offset.y 0.25 gives y = 2 + 0.75 − 0.25 = 2.5.
            pos.y = bottomInWorld + height / 2 - MainCollider.offset.y;
            return pos;
        }
        public virtual void SetInteracteeCollider(float x, float y)
        {
            (InteracteeCollider as BoxCollider2D).size = new Vector2(x, y);
        }
        protected virtual void SetObjectRotation()
        {
            // When child is set, only the first child turns; otherwise the whole object turns,
            // colliders included.
            if (child)
            {
                childTransform.rotation = rotEuler;
            }
            else
            {
                transform.rotation = rotEuler;
            }
        }
        public void FillLiquid(Color color, float duration = 0.5f)
        {
            StartCoroutine(FadeIn(color, duration));
        }
        /// <summary>
        /// Full means filler alpha is exactly 1; an object without a filler never counts as full.
        /// </summary>
        public bool isFilled()
        {
            if (filler)
            {
                if (filler.color.a == 1f) return true;
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// Waits about duration seconds, then sets the colour in one step rather than blending.
        /// </summary>
        public virtual IEnumerator FadeIn(Color color, float duration)
        {
            float progress = 0f;
            while (progress <= duration)
            {
                progress += Time.deltaTime;
                yield return null;
            }
            if (progress >= duration)
            {
                if (filler)
                    filler.color = color;
            }
        }
    }
}
