/*
 * A state that, on entry, sets the Animator's integer StateIndex parameter to 2; its exit and
 * per-frame update do nothing.
 */
using UnityEngine;

public class FsmWalkBack : FsmBase
{
    public FsmWalkBack(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        Ani.SetInteger("StateIndex", 2);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
