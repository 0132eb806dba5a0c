/*
 * Each roller hover moves the dough one look forward and shows only that look; it stops at the
 * last one.
 */
namespace PrincessCastle.Object
{
    using UnityEngine;

    // Dough a roller flattens: each roll shows its next rolled look.
    public class IODough_Princess : IOSObject_Princess
    {
        public GameObject[] rolledLooks = new GameObject[0];
        int look;

        public override void Init()
        {
            base.Init();
            id = 1008;
        }

        public void OnRollerHover(IORoller_Princess roller)
        {
            // Example with three looks: hovers move 0 to 1 to 2, then stop. An empty array returns
            // at once, since 0 >= -1.
            if (look >= rolledLooks.Length - 1)
                return;
            look++;
            for (int i = 0; i < rolledLooks.Length; i++)
                rolledLooks[i].SetActive(i == look);
        }
    }
}
