using Core.Enitites;
using UnityEngine;

public class DynamicLevels : IObject
{
    public Vector3 baseLine;
    public IObject[] levels;
    public float halfDist;
    public float dist;
    private float totalWidth = 0, width;
    public override void Init()
    {
        print("cameraSize  :  " + iSystem.cameraSize);
    }

    private void Start()
    {
        print("cameraSize  :  " + iSystem.cameraSize);
        // Splits the camera width into one slot per level, e.g. width 20 and 4 levels give dist 5
        // and halfDist 2.5.
        dist = iSystem.cameraSize.x / levels.Length;
        halfDist = dist / 2;
        print("slot  " + halfDist);
        // ButtonPlacing changes dist, so afterwards dist no longer holds the slot width.
        ButtonPlacing();
        WidthCalculation();
    }

    void WidthCalculation()
    {


        // totalWidth is never reset, so each call adds every width again.
        foreach (IObject t in levels)
        {
            width = t.Width;
            totalWidth += width;
            print("total width :" + totalWidth);
        }
    }
    public void ButtonPlacing()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // Only the y of the bottom set at baseLine.y is kept, in this object's local space.
            Vector3 levelsPosition = transform.InverseTransformPoint(levels[i].PositionAfterSettingBottom(baseLine.y));
            levels[i].transform.localPosition = new Vector3(-dist, levelsPosition.y, 0);
            // x steps one slot per level: with dist 5 the levels go to -5, 0, 5, 10.
            dist = dist - halfDist * 2;
            print("slot for Loop " + halfDist);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Vector3 bl = new Vector3(-Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
        Vector3 br = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
        bl = transform.TransformPoint(bl);
        br = transform.TransformPoint(br);
        Gizmos.DrawLine(bl, br);
    }

}
