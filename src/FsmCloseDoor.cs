using UnityEngine;

public class FsmCloseDoor : FsmBase
{
    public FsmCloseDoor(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        // StateIndex 4 is the door-closing clip; its CloseDoorEvent returns the player to Normal.
        Ani.SetInteger("StateIndex", 4);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
