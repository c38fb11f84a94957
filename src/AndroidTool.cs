/*
 * Bridges Unity to Java methods on the Android current activity. Outgoing calls use jo.Call with a
 * Java method name, and rewarded-video results come back to AdSuccessCallBack on the persistent
 * AndroidObj object. CallAdEvent stores a callback under the ad type's integer value and sends
 * that value as text to the Java video method. When Java replies with the same text, that callback
 * runs. Unity runs Awake during AddComponent, so the callback table and the Java handles are ready
 * when the getter returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidTool : MonoBehaviour
{
    //单例的创建
    private static AndroidTool _single;
    public static AndroidTool single
    {
        get
        {
            // The object is created on first access, named objName, and kept across scene loads. A
            // destroyed instance compares equal to null, so a fresh one is then made.
            if (_single == null)
            {
                GameObject obj = new GameObject(objName);
                _single = obj.AddComponent<AndroidTool>();
                DontDestroyOnLoad(obj);
            }
            return _single;
        }
    }
    //唯一的游戏对象名，确保java的回调能找到
    private static string objName = "AndroidObj";
    private static string gameVideo1 = "GameVideo1";
    private static string noDataVideo = "NoDataVideo";
    private static string gameVideo2 = "ChaPing";
    //使用安卓SDK core去获取其相关SDK
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    //定义委托的类型
    public delegate void AdCallBack();
    private Dictionary<int, Delegate> actions;
    private string evaluating = "EVALUATING";//评审版
    private string oppo = "OPPO";
    private string vivo = "VIVO";
    private string other = "OTHER";
    void Awake()
    {
        actions = new Dictionary<int, Delegate>();
        //从枚举中遍历委托
        foreach (var item in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            // Every enum value gets a null slot, so lookups by a known type never hit a missing
            // key.
            actions.Add((int)item, null);
        }
        //获得安卓的连接
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    //对外的调用广告介绍
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any callback already stored for this type rather than adding to it.
        actions[(int)type] = callBack;
        Ad1Func(type);
    }
    //引导界面的调用
    public void UnlockGreens()
    {
        jo.Call("UnlockGreens");
    }
    /// <summary>
    /// 广告1调用
    /// </summary>
    void Ad1Func(AndroidToolEnum i= AndroidToolEnum.None)
    {
        int value = (int)i;
        Debug.Log(string.Format("视频广告{0}", i));
        jo.Call(gameVideo1, value.ToString());
    }
    /// <summary>
    /// 没有资源的
    /// </summary>
    void NoDataValue()
    {
        Debug.Log("noDataVideo");
        jo.Call(noDataVideo);
    }
    /// <summary>
    /// 广告2调用
    /// </summary>
    public void Ad2Func()
    {
        Debug.Log(string.Format("插屏广告"));
        jo.Call(gameVideo2);
    }


    //游戏公告的调用
    public void KeFu()
    {
        Debug.Log("Kefu");
        jo.Call("KeFu");
    }

    //游戏互推的调用
    public void MoreGame()
    {
        Debug.Log("MoreGame");
        jo.Call("MoreGame");
    }

    /// <summary>
    /// 视频广告成功回调---诱导加载广告视频之后调用此方法,传给unity一个视频广告枚举类型的数据
    /// </summary>
    void AdSuccessCallBack(string iStr = "0")
    {
        // Example: Java sends "3", i becomes 3, and the delegate stored under enum value 3 runs. A
        // non-number makes int.Parse throw, and a number outside the enum throws on the missing
        // key.
        int i = int.Parse(iStr);

        if (actions[i] == null)
        {
            throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }

        ((AdCallBack)actions[i])();

    }
    //删除事件
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate subtraction removes callBack when it is the stored delegate, leaving null. A
        // later success reply for this type then throws.
        actions[(int)type] = (AdCallBack)actions[(int)type] - callBack;
    }
}
