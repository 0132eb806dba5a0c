using Core.Enitites;
using UnityEngine;

public class SideWall : IEWall
{
    public Transform p1, p2;
    public float yDown;
    public float limit;

    public override bool OnHandleInteractee(IObject interactee)
    {
        float x = interactee.Position.x;
        // Height of the line p1-p2 at the item's x, e.g. p1 (0,2), p2 (4,0), x 2 gives 1; p1.x and
        // p2.x must differ.
        float y = ((p2.position.y - p1.position.y) / (p2.position.x - p1.position.x)) * (x - p1.position.x) + p1.position.y;
        // p2.y is the lower bound, so p2 must be the lower point.
        y = Mathf.Clamp(y, p2.position.y, p1.position.y);
        y = y - yDown;
        if (interactee.Position.y >= y)
        {
            // The drop height never goes below limit.
            y = y >= limit ? y : limit;
            interactee.DropTo(y, transform.position.z - depth);
        }
        return true;
    }
}
