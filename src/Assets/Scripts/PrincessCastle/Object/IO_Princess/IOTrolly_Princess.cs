using Core.Enitites;

namespace PrincessCastle.Object
{
    using Core;
    using IScene;
    using UnityEngine;

    public class IOTrolly_Princess : IOSimple
    {
        public GameObject leftSide;
        public GameObject RightSide;
        [SerializeField]private Vector3 initPos;
     
        public override void Init()
        {
            id = 8;
            onReleaseFilter.AddInteractors(4, 5);
            // Vertical drag is disabled; OnPositionUpdate also pins y and z.
            speedMultiplier.y = 0f;
            initPos = Position;
        }

        protected override Vector3 OnPositionUpdate(Vector3 newPosition)
        {
            
                // x stays between the world x of leftSide and RightSide, so leftSide must lie left
                // of RightSide. y and z stay at their values from Init.
                newPosition.x = Mathf.Clamp(newPosition.x,
                    leftSide.transform.position.x, RightSide.transform.position.x);
            newPosition.y = initPos.y;
            newPosition.z =initPos.z;
            
            return base.OnPositionUpdate(newPosition);
        }
    }
}
