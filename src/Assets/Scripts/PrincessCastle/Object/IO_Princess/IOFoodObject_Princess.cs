namespace PrincessCastle.Object
{
    using UnityEngine;

    // Food a spawner hands out: its sprite is the one named after it in Resources/Food.
    public class IOFoodObject_Princess : IOSObject_Princess
    {
        public void SetFoodSprites()
        {
            spriteRenderer.sprite = Resources.Load<Sprite>("Food/" + name);
        }
    }
}
