/*
 * While base layer 0 is in Player_idle, rolls about once a second for a random blink or look
 * trigger.
 */
using UnityEngine;

public class AutoAnim : StateMachineBehaviour
{
    private float _animTimer;
    private string[] _animTriggers = { "BlinkAnim", "LookAnim" };
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Player_idle"))
        {
            if (_animTimer <= 0)
            {
                RandomAnim(animator);
                _animTimer = 1;
            }
            else
            {
                _animTimer -= Time.deltaTime;
            }
        }
    }

    void RandomAnim(Animator animator)
    {
        // Next(5) gives 0 to 4; only 0 and 1 index a trigger, so BlinkAnim and LookAnim each fire
        // one roll in five, after both are cleared.
        int rand = new System.Random().Next(5);
        animator.ResetTrigger(_animTriggers[1]);
        animator.ResetTrigger(_animTriggers[0]);
        if (rand <= (_animTriggers.Length - 1))
        {
            string animTrigger = _animTriggers[rand];
            animator.SetTrigger(animTrigger);
        }
    }
}
