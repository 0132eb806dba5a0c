namespace PrincessCastle.Object
{
    using UnityEngine;
    using Core;
    using Core.Scene;
    using Core.SO;
    using IScene;
    using Core.Enitites;
    using PretendPlay.MonsterHouse;
    using PrincessCastle.Entity;

    /// <summary>
    /// A static source; each press spawns a fresh copy under it and hands the press to that copy.
    /// </summary>
    public class IOSpawnObject_Princess : IOSObject_Princess
    {
        public GameObject iObj;
        public override void Init()
        {
            base.Init();
            isStatic = true;
            // The fallback loads "Prefabs/" plus this object's name, so the name must match a
            // prefab path.
            if (!iObj)
                iObj = Resources.Load<GameObject>("Prefabs/" + transform.name);
        }
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            GameObject go = Instantiate(iObj, worldPoint, Quaternion.identity, transform);
            IOSimple s =go.GetComponent<IOSimple>();
            s.transform.parent = transform;
            s.name = transform.name;
            s.SetISystem();
            // The copy is released first, then receives the press; its IObject is returned, so the
            // drag follows the copy.
            s.OnReleased();
            IOFoodObject_Princess c = s as IOFoodObject_Princess;
            if (c)
            {
                c.SetFoodSprites();
            }
            return s.OnPointerDown(worldPoint, pointerId);
        }
    }
}
