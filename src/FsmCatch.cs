using UnityEngine;

public class FsmCatch : FsmBase
{
    public FsmCatch(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        // StateIndex 5 is the catching clip; its CatchEvent wins the round.
        Ani.SetInteger("StateIndex", 5);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
