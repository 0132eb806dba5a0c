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
        float _y = ((p2.position.y - p1.position.y) / (p2.position.x - p1.position.x)) * (x - p1.position.x) + p1.position.y;
        _y = Mathf.Clamp(_y, p2.position.y, p1.position.y);
        _y = _y - yDown;
        if (interactee.Position.y >= _y)
        {
            _y = _y >= limit ? _y : limit;
            interactee.DropTo(_y, transform.position.z - depth);
        }
        return true;
    }
}
