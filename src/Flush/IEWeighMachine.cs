using Core.Enitites;
using UnityEngine;
using TMPro;
public class IEWeighMachine : IEShelf
{
    public TextMeshProUGUI weighingText;
    int w;

    public override void Init()
    {
        base.Init();
        SetText(w);
        acceptInterateeSound = Resources.Load<AudioClip>("Audio/weight machine");
    }
    public override bool OnHandleInteractee(IObject interactee)
    {
        if (interactee.Bottom < Bottom)
            return false;
        HandleInteractee(interactee);
        w = w + (int)(interactee.Width * 20);
        weighingText.SetText(w + ".00");
        SetText(w);
        return true;
    }

    protected override void OnChildRemoved(IEntity child)
    {
        base.OnChildRemoved(child);
        w = w - (int)(child.Width*20);
        SetText(w);
    }

    private void SetText(int w)
    {
        weighingText.SetText(w + ".00");
    }

    protected override float SetPlacementRange(float pos)
    {
        pos = Mathf.Clamp(pos, -(Width / 2 * placementRange), Width / 2 * placementRange);
        return pos;
    }
}
