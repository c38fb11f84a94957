/*
 * Each public method sets the player state machine, reached through the BattleFacade singleton,
 * back to the Normal state; CatchEvent also calls GetGameWin after that switch.
 */
using UnityEngine;

public class MainCharAniEvent : MonoBehaviour
{
  public void DanceOverEvent()
  {
    InstanceBase<BattleFacade>.GetInstance().GetFsmManager().StateSwitch(E_PlayerEvent.Normal);
  }

  public void JumpOverEvent()
  {
    InstanceBase<BattleFacade>.GetInstance().GetFsmManager().StateSwitch(E_PlayerEvent.Normal);
  }

  public void OpenDoorEvent()
  {
    Debug.Log("Open事件触发");
    InstanceBase<BattleFacade>.GetInstance().GetFsmManager().StateSwitch(E_PlayerEvent.Normal);
  }

  public void CloseDoorEvent()
  {
    Debug.Log("Close事件触发");
    InstanceBase<BattleFacade>.GetInstance().GetFsmManager().StateSwitch(E_PlayerEvent.Normal);
  }

  public void CatchEvent()
  {
    Debug.Log("Catch事件触发");
    InstanceBase<BattleFacade>.GetInstance().GetFsmManager().StateSwitch(E_PlayerEvent.Normal);
    InstanceBase<BattleFacade>.GetInstance().GetGameWin();
  }
}
