/*
 * Pause panel that starts invisible and ignores raycasts; MainPanel's pause button fades it in and
 * then freezes time. Continue resumes time and fades the panel out. Close resumes time, stops
 * music and loads a new SelectScene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    private SceneController SceneController;

    
    public PausePanel(GameObject gameObject) : base(gameObject)
    {
       


    }
    public override void Start()
    {
        base.Start();


        SceneController = InstanceBase<BattleFacade>.GetInstance().P_SceneController;

        CanvasGroup.blocksRaycasts = false;
        CanvasGroup.alpha = 0;

        
        AddBtnOnClick("ContinueBtn_Inter", () =>
        {
            // Time is restored before the 0.5 s fade-out, which runs on scaled time and would not
            // advance at time scale 0. Raycast blocking is turned off at once, so the game takes
            // input during the fade.
            Time.timeScale = 1;
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.DOFade(0, 0.5f);
        });
        

        AddBtnOnClick("CloseBtn_Inter", () =>
        {
            // Close also resets time scale, so the next scene does not inherit the paused time
            // scale of 0.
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
