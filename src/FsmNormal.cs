/*
 * A state for the FsmManager built in MainBuilder.MainCharInit; only entry acts, setting the
 * animator's StateIndex, while exit and update are empty.
 */
using UnityEngine;

public class FsmNormal : FsmBase
{
    public FsmNormal(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        // StateIndex 0 is the standing clip.
        Ani.SetInteger("StateIndex", 0);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
