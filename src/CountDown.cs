/*
 * Counts down from 180 seconds in whole-second steps and shows the time as mm:ss in a Text taken
 * from BattleFacade. The plus-time button starts an ad event through AndroidTool, and its callback
 * adds 60 seconds. When the count reaches zero, TimeOverCallBack is invoked once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CountDown : MonoBehaviour
{
    /// <summary>
    /// This is static, so it is shared by every CountDown and is called when the count reaches
    /// zero.
    /// </summary>
    public static Action TimeOverCallBack;

    private Text CountdownText;
    private Button PlusTimeBtn;

    int Totaltime = 180;
    /// <summary>
    /// Time left until the next one-second step. Update subtracts deltaTime from it.
    /// </summary>
    float Intervaletime = 1f;

    bool IsTimeOver;

    void Awake() {
        IsTimeOver = false;
        CountdownText = InstanceBase<BattleFacade>.GetInstance().GetCountDown();
        PlusTimeBtn = InstanceBase<BattleFacade>.GetInstance().GetPlusTimeBtn();
    }

    // Start is called before the first frame update
    void Start()
    {
        // With the initial 180 seconds this shows "03:00".
        CountdownText.text = string.Format("{0:00}:{1:00}" , Totaltime / 60 , Totaltime % 60);
        PlusTimeBtn.onClick.AddListener(delegate {
            AndroidTool.single.CallAdEvent(AndroidToolEnum.AddTime, CallBack);
        });
    }

    void CallBack() {
        PlusTimeCallBack();
    }

    void PlusTimeCallBack() {
        // Adding time after zero makes Update count again, but IsTimeOver stays true, so
        // TimeOverCallBack will not fire a second time.
        Totaltime += 60;
    }

    private void TimeOver() {
        if (!IsTimeOver) {
            TimeOverCallBack();

            IsTimeOver = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Totaltime > 0) {
            Intervaletime -= Time.deltaTime;
            if (Intervaletime <= 0) {
                // Adding 1 instead of resetting keeps the overshoot. After a 2.5-second frame the
                // value goes from -1.5 to -0.5, so the missed seconds are taken one per frame on
                // the next frames.
                Intervaletime += 1;
                Totaltime -= 1;
                // Read after the decrement, so the first tick shows 02:59 and time over 00:00.
                int min = Totaltime / 60;
                float sec = Totaltime % 60;
                CountdownText.text = string.Format("{0:00}:{1:00}", min, sec);
            }
        }
        else {
            TimeOver();
            
        }
    }
}
