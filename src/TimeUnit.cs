/// <summary>
/// 时间单位 of a TimerCallBackSystem task's delay.
/// </summary>
public enum TimeUnit
{
    MilliSecond,
    Second,
    Minute,
    Hour,
    Day,
}
