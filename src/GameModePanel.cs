/*
 * First selection step. Start resets the chosen mode, makes sure the start-scene background music
 * is playing and wires up the Catch and Hide buttons. Each button stores the mode in the static
 * GameModeType and hands over to CharTypePanel. The weather dropdown writes the static
 * WeatherType, so both choices stay readable after this panel ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModePanel : BasePanel
{
  public static GameModeType GameModeType;
  private Dropdown Weather;
  public static WeatherType WeatherType;

  public GameModePanel(GameObject gameObject) : base(gameObject)
  {
  }

  public override void Start()
  {
    base.Start();
    GameModeType = GameModeType.NotSelect;
    MonoInstanceBase<AudioManager>.GetInstance().SetMusicVolume(1);
    // Music is started when nothing is playing, or restarted when a different clip is playing; if
    // StartSceneBg is already playing it continues without a restart.
    if (!MonoInstanceBase<AudioManager>.GetInstance().MusicAudio.isPlaying)
    {
      MonoInstanceBase<AudioManager>.GetInstance().PlayMusic("Audios/StartSceneBg");
    }
    else
    {
      Debug.Log($"正在播放的音乐名字{MonoInstanceBase<AudioManager>.GetInstance().MusicAudio.clip.name}");
      // The check compares the bare clip name, while PlayMusic is given the resource path.
      if (MonoInstanceBase<AudioManager>.GetInstance().MusicAudio.clip.name != "StartSceneBg")
      {
        MonoInstanceBase<AudioManager>.GetInstance().PlayMusic("Audios/StartSceneBg");
      }
    }


    AddBtnOnClick("Catch_Inter",()=> {
      GameModeType = GameModeType.Catch;
      // Hides this panel and shows CharTypePanel, which began hidden in its own Start.
      CanvasGroup.blocksRaycasts = false;
      CanvasGroup.alpha = 0;
      InstanceBase<SelectFacade>.GetInstance().GetCharTypePanel().P_CanvasGroup.blocksRaycasts = true;
      InstanceBase<SelectFacade>.GetInstance().GetCharTypePanel().P_CanvasGroup.alpha = 1;
    });

    AddBtnOnClick("Hide_Inter",()=> {
      GameModeType = GameModeType.Hide;
      CanvasGroup.blocksRaycasts = false;
      CanvasGroup.alpha = 0;
      InstanceBase<SelectFacade>.GetInstance().GetCharTypePanel().P_CanvasGroup.blocksRaycasts = true;
      InstanceBase<SelectFacade>.GetInstance().GetCharTypePanel().P_CanvasGroup.alpha = 1;
    });

    // The Weather_Inter child must carry a Dropdown component.
    Weather = GetChild("Weather_Inter").GetComponent<Dropdown>();
    Weather.onValueChanged.AddListener(WeatherChangeEvent);
    // Sunny is the default until the dropdown changes.
    WeatherType = WeatherType.Sunny;
  }

  /// <summary>
  /// 天气发生变换事件
  /// </summary>
  /// <param name="value">哪个值发生了改变</param>
  private void WeatherChangeEvent(int value)
  {
    AndroidTool.single.Ad2Func();
    // The option index maps 0 to Sunny, 1 to Rainy and 2 to Snow; any other index leaves
    // WeatherType unchanged.
    switch (value)
    {
      case 0:
        WeatherType = WeatherType.Sunny;
        break;
      case 1:
        WeatherType = WeatherType.Rainy;
        break;
      case 2:
        WeatherType = WeatherType.Snow;
        break;
    }
  }

  public override void Update()
  {
    base.Update();
  }

  public override void End()
  {
    base.End();
  }
}
