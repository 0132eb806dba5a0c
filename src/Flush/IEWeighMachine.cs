using Core.Enitites;
using UnityEngine;
using TMPro;
public class IEWeighMachine : IEShelf
{
    public TextMeshProUGUI weighingText;
    int weight;

    public override void Init()
    {
        base.Init();
        SetText(weight);
        acceptInterateeSound = Resources.Load<AudioClip>("Audio/weight machine");
    }
    public override bool OnHandleInteractee(IObject interactee)
    {
        if (interactee.Bottom < Bottom)
            return false;
        HandleInteractee(interactee);
        // Each item adds Width*20 truncated, e.g. Width 0.87 adds 17; removal subtracts the same
        // formula.
        weight = weight + (int)(interactee.Width * 20);
        weighingText.SetText(weight + ".00");
        SetText(weight);
        return true;
    }

    protected override void OnChildRemoved(IEntity child)
    {
        base.OnChildRemoved(child);
        // Gives back the earlier total only if the child's Width is unchanged since it was added.
        weight = weight - (int)(child.Width*20);
        SetText(weight);
    }

    private void SetText(int weight)
    {
        weighingText.SetText(weight + ".00");
    }

    protected override float SetPlacementRange(float pos)
    {
        pos = Mathf.Clamp(pos, -(Width / 2 * placementRange), Width / 2 * placementRange);
        return pos;
    }
}
