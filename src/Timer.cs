/*
 * Plain data for one timed callback: the constructor copies curTime into DelTime and its other
 * arguments into the matching public fields, and the class runs nothing itself.
 */
using System;
using UnityEngine;

public class Timer
{
    public float DelTime;//计时
    public int UId;//唯一Id

    /// <summary>
    /// 回调事件定义需从外部委托传入
    /// </summary>
    public Action CallBack;//回调函数
    public int Count;//计时次数
    public float DelayTime;//延迟时间

    public Timer(float curTime,int uId,Action callBack,int count,float delayTime)
    {
        this.DelTime = curTime;
        this.UId = uId;
        this.CallBack = callBack;
        this.Count = count;
        this.DelayTime = delayTime;
    }
}
