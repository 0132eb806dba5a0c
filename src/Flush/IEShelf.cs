using Core.Enitites;
using UnityEngine;

/// <summary>
/// Takes dropped items, parents them and settles them at localY with stacked z.
/// </summary>
public class IEShelf : IEntity {
    public AudioClip acceptInterateeSound;

    [Range(0, 1)]
    public float placementRange = 1;
    public float dz = 0.01f;

    public float localY, localZ;

    public override void Init()
    {
        id = 7;
        acceptInterateeSound = Resources.Load<AudioClip>("Audio/drop");
    }

    public override bool OnHandleInteractee(IObject interactee)
    {
        // Items whose bottom is below the shelf's bottom are refused.
        if (interactee.Bottom < Bottom)
            return false;
        HandleInteractee(interactee);
        return true;
    }

    protected virtual void HandleInteractee(IObject interactee)
    {      
        CheckSortingGroup(interactee);
        int id = interactee.id;
        switch (id)
        {
            
            // Only the default case exists, so every id is dropped the same way.
            default://drop item normally
                interactee.SetParent(this, null);                
                Vector3 pos = interactee.PositionAfterSettingBottom(localY);
                pos = transform.InverseTransformPoint(pos);
                // z comes from the child count, so items are stacked by depth.
                pos.z = SetZ();
                pos.y = localY;
                pos.x = SetPlacementRange(pos.x);
                // Items already below Top slide in linearly; items above fall with the ground-hit
                // curve.
                Library.LerpFunction function = interactee.Bottom < Top ? Library.LerpFunction.GetLerpFunction(Library.EasingFunction.Linear, Time.deltaTime * 5f) : Library.LerpFunction.GetGroundHitFunction();
                interactee.MoveTo(pos, function, true);
                break;
        }
        
    }

    protected virtual float SetPlacementRange(float pos)
    {
        // Range 1 allows the full width; 0 pins every item to the centre.
        pos = Mathf.Clamp(pos, -(Width / 2 * placementRange), Width / 2 * placementRange);
        return pos;
    }
    protected virtual float SetZ()
    {
        // Example: localZ 0, dz 0.01 and 3 children give -0.03.
        return localZ - dz * transform.childCount;
    }

    protected virtual void CheckSortingGroup(IObject interactee)
    {
        
    }
}
