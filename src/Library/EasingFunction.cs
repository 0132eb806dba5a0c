/*
 * Easing curves that map progress between 0 and 1 to a value between start and end. Linear is the
 * default curve for IObject's moves.
 */
using UnityEngine;

namespace Library
{
    // Easing curves from start to end as value goes from 0 to 1.
    public static class EasingFunction
    {
        public delegate float Function(float start, float end, float value);

        public static float Linear(float start, float end, float value)
        {
            // Mathf.Lerp clamps value to the range 0 to 1.
            return Mathf.Lerp(start, end, value);
        }

        public static float EaseOutBounce(float start, float end, float value)
        {
            // end becomes the distance to cover, and four parabolic arcs follow; the first reaches
            // end at value 1/2.75.
            end -= start;
            if (value < 1 / 2.75f)
                return end * (7.5625f * value * value) + start;
            if (value < 2 / 2.75f)
            {
                value -= 1.5f / 2.75f;
                return end * (7.5625f * value * value + 0.75f) + start;
            }
            if (value < 2.5f / 2.75f)
            {
                value -= 2.25f / 2.75f;
                return end * (7.5625f * value * value + 0.9375f) + start;
            }
            value -= 2.625f / 2.75f;
            // Example: value 1 gives 1 - 2.625/2.75 ≈ 0.04545. Squared and multiplied by 7.5625
            // that is 0.015625, plus 0.984375 is exactly 1, so the result is end.
            return end * (7.5625f * value * value + 0.984375f) + start;
        }
    }
}
