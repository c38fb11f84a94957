using UnityEngine;

public class FsmOpenDoor : FsmBase
{
    public FsmOpenDoor(Animator animator, FsmManager manager) : base(animator, manager)
    {
    }

    public override void OnEnter()
    {
        // StateIndex 3 is the door-opening clip; its OpenDoorEvent returns the player to Normal.
        Ani.SetInteger("StateIndex", 3);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }


}
