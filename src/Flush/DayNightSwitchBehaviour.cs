using PretendPlay.Airport2;
using UnityEngine;

/// <summary>
/// Blocks taps on the switch while this animator state plays.
/// </summary>
public class DayNightSwitchBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The IODayNightSwitch must be on the same object as the Animator.
        animator.gameObject.GetComponent<IODayNightSwitch>().CanTap = false;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<IODayNightSwitch>().CanTap = true;
    }
}
