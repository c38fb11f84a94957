/// <summary>
/// What a rewarded ad is for; its int goes to the Java side and comes back in AdSuccessCallBack.
/// </summary>
public enum AndroidToolEnum
{
    None,
    Unlocks,
    AddTime,
}
