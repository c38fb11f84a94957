using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs every timer from Update. All times are milliseconds of Time.time, so timers follow scaled
/// game time and stop while timeScale is 0.
/// </summary>
public class TimerCallBackSystem : MonoInstanceBase<TimerCallBackSystem> {
    List<Timer> TimerList = new List<Timer>();

    private int Uid;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CalTimeFlow();
    }

    /// <summary>
    /// 添加定时器任务回调
    /// </summary>
    /// <param name="delayTime">延迟时间</param>
    /// <param name="count">执行次数 0 为无限执行直到主动中断 -1 为先执行再检测时间进行下一次</param>
    /// <param name="callBack">回调函数</param>
    /// <param name="unit">时间单位</param>
    /// <returns>Uid</returns>
    public int AddTimerTask(float delayTime, int count, Action callBack, TimeUnit unit = TimeUnit.MilliSecond) {
        // Converts the delay to milliseconds. For example, 2 with TimeUnit.Second becomes 2000. A
        // Day is 86,400,000, which still fits in int.
        switch (unit) {
            case TimeUnit.Second:
                delayTime *= 1000;
                break;
            case TimeUnit.Minute:
                delayTime *= 1000 * 60;
                break;
            case TimeUnit.Hour:
                delayTime *= 1000 * 60 * 60;
                break;
            case TimeUnit.Day:
                delayTime *= 1000 * 60 * 60 * 24;
                break;
            case TimeUnit.MilliSecond:
                break;
            default:
                // An unknown unit is only logged, and the delay is then used as milliseconds.
                Debug.LogError("时间单位有错误");
                break;
        }
        // This is the absolute due time. At Time.time 3.5 with a 2000 ms delay it is 5500.
        float totalTime = Time.time * 1000 + delayTime;
        int id = GetUId();
        Timer AddTask = new Timer(totalTime , id , callBack, count, delayTime);
        TimerList.Add(AddTask);

        return id;
    }
    /// <summary>
    /// 根据 Uid 删除对应定时器任务
    /// </summary>
    /// <param name="uId">定时器唯一 Uid</param>
    /// <returns>bool</returns>
    public bool DeleteTimerTask(int uId) {
        // Removes only the first timer with this id and returns false when none matches.
        bool result = false;
        for (int i = 0; i < TimerList.Count; i++) {
            if(TimerList[i].UId == uId) {
                TimerList.RemoveAt(i);
                result = true;
                break;
            }
        }

        return result;
    }
    /// <summary>
    /// 在原有定时器任务上 进行修改
    /// </summary>
    /// <param name="uId">定时器唯一 Uid</param>
    /// <param name="delayTime">延迟时间</param>
    /// <param name="count">执行次数 0 为无限执行直到主动中断 -1 为先执行再检测时间进行下一次</param>
    /// <param name="callBack">回调函数</param>
    /// <param name="unit">时间单位</param>
    /// <returns>bool</returns>
    public bool ReplaceTimerTask(int uId, float delayTime, int count, Action callBack, TimeUnit unit = TimeUnit.MilliSecond) {
        bool result = false;
        switch (unit) {
            case TimeUnit.Second:
                delayTime *= 1000;
                break;
            case TimeUnit.Minute:
                delayTime *= 1000 * 60;
                break;
            case TimeUnit.Hour:
                delayTime *= 1000 * 60 * 60;
                break;
            case TimeUnit.Day:
                delayTime *= 1000 * 60 * 60 * 24;
                break;
            case TimeUnit.MilliSecond:
                break;
            default:
                Debug.LogError("时间单位有错误");
                break;
        }
        float totalTime = Time.time * 1000 + delayTime;
        // Keeps the same id and restarts the due time from now. If no timer has this id, nothing
        // is added and false is returned.
        Timer AddTask = new Timer(totalTime, uId, callBack, count, delayTime);
        for (int i = 0; i < TimerList.Count; i++) {
            if (TimerList[i].UId == uId) {
                TimerList[i] = AddTask;
                result = true;
                break;
            }
        }
        return result;
    }

    private void CalTimeFlow() {
        for (int i = 0; i < TimerList.Count; i++) {
            Timer curTimer = TimerList[i];
            // Each timer fires at most once per frame. If several periods have passed, the rest
            // fire on later frames.
            if (Time.time * 1000 >= curTimer.DelTime) {
                // A timer with a null callback never fires and stays in the list until it is
                // deleted.
                if(curTimer.CallBack != null) {
                    curTimer.CallBack();

                    // Counts 1 and -1 end after this call. The timer is removed by itself, not by
                    // index, as the callback may have deleted timers; stepping i back keeps the
                    // next timer from being skipped.
                    if (curTimer.Count == 1 || curTimer.Count == -1) {
                        TimerList.Remove(curTimer);
                        i--;
                    }
                    else {
                        if(curTimer.Count != 0) {
                            // Other negative counts turn positive here, so -3 runs three times in
                            // all. Count 0 repeats until deleted.
                            curTimer.Count = Mathf.Abs(curTimer.Count);
                            curTimer.Count--;
                        } 
                        // The next due time is counted from the previous due time, not from now,
                        // so a repeating period does not drift.
                        curTimer.DelTime += curTimer.DelayTime;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取唯一UID
    /// </summary>
    /// <returns>int类型唯一UID</returns>
    private int GetUId() {
        Uid++;
        // After int.MaxValue - 1 the next id is 0, and old ids can come round again.
        if (Uid >= int.MaxValue) {
            Uid = 0;
        }
        return Uid;
    }
}
