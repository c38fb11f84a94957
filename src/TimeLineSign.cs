/*
 * A single method deactivates the object assigned in the Inspector and logs; an unassigned field
 * makes it throw.
 */
using UnityEngine;

/// <summary>
/// 时间轴信号
/// </summary>
public class TimeLineSign : MonoBehaviour
{
  public GameObject TimerOverFalseObj;//记得拖上
  public void BattleTimerOverCallBack()
  {
    TimerOverFalseObj.SetActive(false);
    Debug.Log("信号执行了");
  }
}
