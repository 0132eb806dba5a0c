using UnityEngine;

namespace Core.Enitites
{
    public class IEBoundaries : IEntity
    {
        private enum Direction
        {
            HORIZONTAL,
            VERTICAL
        }

        [SerializeField]
        Direction direction;
        float multiplier = 0.1f;
        public override void Init()
        {
            id = ID.BOUNDARIES_26;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {

            // The object goes to the side of the boundary's midpoint it is already on, plus a 0.1
            // margin.
            if (direction.Equals(Direction.HORIZONTAL))
            {
                if ((Left + Right) / 2 > interactee.Position.x)
                {
                    // With Left 5 and Width 2 the value passed is 5 - 2.1 = 2.9.
                    interactee.Position = interactee.PositionAfterSettingLeft(Left - (interactee.Width + multiplier));
                }
                else
                {
                    interactee.Position = interactee.PositionAfterSettingRight(Right + (interactee.Width + multiplier));
                }
            }
            else if (direction.Equals(Direction.VERTICAL))
            {
                if ((Top + Bottom) / 2 > interactee.Position.y)
                {
                    // The height term is multiplied by zero, so only the 0.1 margin is applied
                    // here.
                    interactee.Position = interactee.PositionAfterSettingTop(Bottom - (0 * interactee.Height + multiplier));
                }
                else
                {
                    interactee.Position = interactee.PositionAfterSettingBottom(Top + (0 * interactee.Height + multiplier));
                }
            }
            // Released only after repositioning, so it reacts from its new spot.
            interactee.OnReleased();

            // Always claims the interactee.
            return true;
        }
    }
}
