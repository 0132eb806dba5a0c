using UnityEngine;
using Core.Enitites;
namespace Library
{
    public class LerpFunction
    {
        public delegate void IObjectDelegate(IObject iObject);
        public EasingFunction.Function function;
        public float step;
        public WaitForSeconds wait;
        /// This function is invoked when Coroutine completed.
        public IObjectDelegate OnFinish = null;
        /// Makes a ground hit sound when Coroutine is completed(just like a ball bouncing and hit the ground).
        public bool playGroundHitSound = false;

        /// <summary>
        /// Leaves OnFinish null and playGroundHitSound false; wait defaults to null.
        /// </summary>
        public static LerpFunction GetLerpFunction(EasingFunction.Function function, float step, WaitForSeconds wait = null)
        {
            return new LerpFunction { function = function, step = step, wait = wait };
        }
        public static LerpFunction GetGroundHitFunction()
        {
            // Bounce-eased preset that also sets the flag for the ground-hit sound on completion.
            return new LerpFunction { function = new EasingFunction.Function(EasingFunction.EaseOutBounce), step = 0.03f, wait = null, playGroundHitSound = true };
        }
    }
}
