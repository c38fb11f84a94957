/*
 * Victory panel that starts invisible and ignores raycasts. Its close button restores time scale,
 * stops music and switches to a new SelectScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryPanel : BasePanel
{
    private SceneController SceneController;

    public VictoryPanel(GameObject gameObject) : base(gameObject)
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
            // Resets time scale before the scene change so the next scene runs at normal speed.
            Time.timeScale = 1;
            MonoInstanceBase<AudioManager>.GetInstance().StopMusic();
            SceneController.SetScene(new SelectScene(SceneController), true);
        });
    }

    public override void Update()
    {
        base.Update();

    }
}
