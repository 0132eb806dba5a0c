using Core;
using UnityEngine;

namespace PretendPlay.Airport2
{
    // Switches day and night; taps are ignored while its animation plays (DayNightSwitchBehaviour).
    public class IODayNightSwitch : IOSimpleTap
    {
        public bool CanTap = true;

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            if (!CanTap)
                return false;
            return base.OnTap(worldPos, pointerId);
        }
    }
}
