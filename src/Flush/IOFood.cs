using Core.Enitites;
using UnityEngine;

public class IOFood : IOEatable
{
    Color color=new Color();
    Color color1 = new Color();
    public override void Init()
    {
        base.Init();
        // Same id and release filter values as GiftBox.
        id = 3008;
        onReleaseFilter.AddInteractors(new int[] { 7, 3006, 22 });
    }
    public void SetStatic(bool status)
    {
        // Each call is also printed to the console.
        isStatic = status;
        print("static called "+status);
    }
}
