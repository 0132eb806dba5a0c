using Core;
using Core.Enitites;
using System.Collections.Generic;
using UnityEngine;

public class IOSmallTable : IOChair
{
    private List<Transform> children; 
    public override void Init()
    {
        base.Init();
        // 7 is the id IEShelf assigns itself; it is added to the chair's filter.
        onReleaseFilter.AddInteractors(new int[] { 7 });
        children = new List<Transform>();
    }

    protected override void OnSelected()
    {
        base.OnSelected();
        MainCollider.enabled = true;
    }

    protected override void OnChildRemoved(IEntity child)
    {
        // Does not call the base handler; it only forgets the child's transform.
        IObject iobj = child as IObject;
        if (iobj)
        {
            children.Remove(iobj.transform);
        }
    }
}
