/*
 * Counts hovers on one interactee and calls OnHoverThisInteractee each time the count reaches
 * totalCount.
 */
namespace PrincessCastle.Object
{
    using Core.Enitites;

    // Acts on an interactee after hovering over it totalCount times.
    public class IOHoverObject_Princess : IOSObject_Princess
    {
        public int totalCount;
        int hoverCount;
        int hoverInstanceId = EMPTY;

        protected void OnHoverInteractee(IEntity interactor, int instanceId)
        {
            // Hovering a different instance restarts the count. Example with totalCount 3: the
            // third hover in a row fires, then counting starts again at zero. A totalCount of 0 or
            // 1 fires on every hover.
            if (instanceId != hoverInstanceId)
            {
                hoverInstanceId = instanceId;
                hoverCount = 0;
            }
            hoverCount++;
            if (hoverCount >= totalCount)
            {
                hoverCount = 0;
                OnHoverThisInteractee(interactor);
            }
        }

        protected virtual void OnHoverThisInteractee(IEntity interactor)
        {
        }
    }
}
