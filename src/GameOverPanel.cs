/*
 * Game-over panel that starts invisible and ignores raycasts. Its close button restores normal
 * time scale, stops music and switches to a new SelectScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : BasePanel
{
    private SceneController SceneController;
    public GameOverPanel(GameObject gameObject) : base(gameObject)
    {
    }
    public override void Start()
    {
        base.Start();
        SceneController = InstanceBase<BattleFacade>.GetInstance().P_SceneController;
        CanvasGroup.blocksRaycasts = false;
        CanvasGroup.alpha = 0;

        AddBtnOnClick("CloseBtn_Inter", () =>
        {
            // Time scale goes back to 1 so the next scene does not stay frozen if time was paused.
            Time.timeScale = 1;
            MonoInstanceBase<AudioManager>.GetInstance().StopMusic();
            SceneController.SetScene(new SelectScene(SceneController), true);
        });
    }

    public override void Update()
    {
        base.Update();

    }

    public override void End()
    {
        // Clears the UIWidgetTool's shared child list and does not call base.End.
        MonoInstanceBase<UIWidgetTool>.GetInstance().AllChild.Clear();
    }
}
