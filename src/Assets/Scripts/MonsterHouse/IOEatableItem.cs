using Core.Enitites;
using UnityEngine;

namespace PretendPlay.MonsterHouse
{
    // Food a knife cuts: each cut shows the next of its cut pieces.
    public class IOEatableItem : IOEatable
    {
        public GameObject[] cutPieces = new GameObject[0];
        int cutIndex;

        public bool Cutable => cutIndex < cutPieces.Length - 1;

        public override void Init()
        {
            base.Init();
            id = 29;
        }

        public void ProcessCutting()
        {
            if (!Cutable)
                return;
            cutIndex++;
            for (int i = 0; i < cutPieces.Length; i++)
                cutPieces[i].SetActive(i == cutIndex);
        }
    }
}
