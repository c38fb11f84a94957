/*
 * Second state added to MainBuilder's FsmManager; entering sets the animator's StateIndex, and
 * exit and update do nothing.
 */
using UnityEngine;

public class FsmWalk : FsmBase
{
    public FsmWalk(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        // StateIndex 1 is the walking clip.
        Ani.SetInteger("StateIndex", 1);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
