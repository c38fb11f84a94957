/*
 * Drives a loading screen. Start begins loading the scene named by nextSceneName in the background
 * and mirrors the load progress on a fill image and a percentage label. Activation is held back
 * until progress reaches 0.9; the bar then shows 100%, waits one real-time second and lets the
 * scene switch. Meanwhile Update shows one of five tip strings from the shared static TipMsgList
 * table and draws a new random tip every three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds only static members, so it is never instantiated here; it just groups the tip table with
/// the method that fills it.
/// </summary>
public struct TipMsgList
{
  /// <summary>
  /// 添加游戏加载时提示的内容
  /// </summary>
  public static void AddTipMsgs()
  {
    // Keys run from LoadingTip1 to LoadingTip5 so they match Random.Range(1, 6), whose int upper
    // bound is exclusive.
    TipMsgs["LoadingTip1"] = "找不到AI时可以寻求提示哦";
    TipMsgs["LoadingTip2"] = "提示AI位置时记得看红色箭头哦";
    TipMsgs["LoadingTip3"] = "别忘了你可以变身的哦";
    TipMsgs["LoadingTip4"] = "躲藏模式长期呆着不动会触发警告暴露位置哦";
    TipMsgs["LoadingTip5"] = "躲藏模式一定时间内会触发警告暴露位置哦";
  }
  public static System.Collections.Generic.Dictionary<string, string> TipMsgs = new System.Collections.Generic.Dictionary<string, string>();
}

public class AsyncProgressBar : MonoBehaviour
{
  /// <summary>
  /// Must be set before Start runs; SceneController assigns it right after instantiating this
  /// panel.
  /// </summary>
  [HideInInspector]
  public string nextSceneName;
  public Image loadingBar;// 因为是Image组件类型，所以需要引入using UnityEngine.UI
  public Text loadingText;

  private AsyncOperation operation;
  private Text TipMsgText;
  /// <summary>
  /// Suffix of the current tip key, always between 1 and 5.
  /// </summary>
  private int RandomValue = 1;
  /// <summary>
  /// Seconds since the tip last changed; it is compared against ShowTime, the interval in seconds.
  /// </summary>
  private float ShowTimer = 0;
  private float ShowTime = 3;


  private void Start()
  {
    // TipText must name exactly one active object under this panel; otherwise the lookup yields
    // null and the call throws.
    TipMsgText = FindUITool.FindUIComponent<Text>(gameObject, "TipText");
    RandomValue = Random.Range(1, 6);
    // The table is static, so it is filled only by the first loading panel that starts.
    if (TipMsgList.TipMsgs.Count == 0)
    {
      TipMsgList.AddTipMsgs();
    }
    loadingBar.fillAmount = 0;
    StartCoroutine(AsyncLoading());
  }

  IEnumerator AsyncLoading()
  {
    operation = SceneManager.LoadSceneAsync(nextSceneName);
    // While activation is held back, Unity stops progress at 0.9 and isDone stays false, so the
    // loop keeps running until activation is allowed.
    operation.allowSceneActivation = false;
    while (!operation.isDone)
    {
      loadingBar.fillAmount = operation.progress;
      // The value is truncated, not rounded: a progress of 0.456 gives 45%.
      loadingText.text = ((int)(operation.progress * 100)).ToString() + "%";
      // Reaching 0.9 means the load itself is finished, so the bar is shown full. The pause uses
      // real time, so it is not affected by Time.timeScale. After that, activation is allowed and
      // the loop keeps yielding until isDone.
      if (operation.progress >= 0.9f)
      {
        loadingBar.fillAmount = 1;
        loadingText.text = "100%";
        yield return new WaitForSecondsRealtime(1);
        operation.allowSceneActivation = true;
      }
      yield return null;
    }
  }

  private void Update()
  {
    ShowTipMsg();
  }

  private void ShowTipMsg()
  {
    ShowTimer += Time.deltaTime;

    // The text is rebuilt every frame from the current key.
    TipMsgText.text = "Tips: " + TipMsgList.TipMsgs["LoadingTip" + RandomValue];

    if (ShowTimer >= ShowTime)
    {
      // The new pick can equal the old one, so the same tip may stay for another interval.
      RandomValue = Random.Range(1, 6);
      ShowTimer = 0;
    }
  }
}
