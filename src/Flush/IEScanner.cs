using Core.Enitites;
using UnityEngine;

/// <summary>
/// Shelf that also plays a scan animation and the scanner sound for each accepted item.
/// </summary>
public class IEScanner : IEShelf
{
    public GameObject scanningAnim;
    public override void Init()
    {
        base.Init();
        acceptInterateeSound = Resources.Load<AudioClip>("Audio/barcode scanner");
    }
    public override bool OnHandleInteractee(IObject interactee)
    {
        // Unlike IEShelf, items from any height are accepted.
        HandleInteractee(interactee);
        if (scanningAnim)
        {
            scanningAnim.GetComponent<Animator>().Play("anim0");
        }
        return true;
    }

    protected override void OnChildRemoved(IEntity child)
    {
        base.OnChildRemoved(child);
        
    }
   
    protected override float SetPlacementRange(float pos)
    {
        // Example: Width 2 and placementRange 0.5 keep x within -0.5..0.5.
        pos = Mathf.Clamp(pos, -(Width / 2 * placementRange), Width / 2 * placementRange);
        return pos;
    }

   
}
