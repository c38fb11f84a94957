/*
 * Title panel. The start button moves to SelectScene through the loading panel and the exit button
 * quits. After 2000 ms the logo background fades out over half a second and is deactivated, and
 * the music starts if nothing is playing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class StartPanel : BasePanel
{
  private SceneController SceneController;
  private GameObject LogoBg_Inter;

  public StartPanel(GameObject gameObject) : base(gameObject) 
  {
  }

  public override void Start()
  {
    base.Start();
    // StartScene sets this on the facade before the facade starts.
    SceneController = InstanceBase<StartFacade>.GetInstance().P_SceneController;
    LogoBg_Inter = GetChild("LogoBg_Inter");

    AddBtnOnClick("StartBtn_Inter",()=> {
      SceneController.SetScene(new SelectScene(SceneController));
    });

    AddBtnOnClick("ExitBtn_Inter",()=> { 
      Application.Quit();
    });

    // TimeUnit.MilliSecond makes the 2000 a delay in milliseconds.
    MonoInstanceBase<TimerCallBackSystem>.GetInstance().AddTimerTask(2000,1,()=> {
      LogoBg_Inter.GetComponent<UnityEngine.UI.Image>().DOFade(0,0.5f).OnComplete(()=> {
        LogoBg_Inter.SetActive(false);
      });
    },TimeUnit.MilliSecond);

    MonoInstanceBase<AudioManager>.GetInstance().SetMusicVolume(1);
    // Checks only whether any music is playing, unlike GameModePanel, which also checks the clip
    // name.
    if(!MonoInstanceBase<AudioManager>.GetInstance().MusicAudio.isPlaying)
      MonoInstanceBase<AudioManager>.GetInstance().PlayMusic("Audios/StartSceneBg");
  }

  public override void Update()
  {
    base.Update();
  }

  public override void End()
  {
    // Clears UIWidgetTool's AllChild collection; base.End is not called here.
    MonoInstanceBase<UIWidgetTool>.GetInstance().AllChild.Clear();
  }
}
