/*
 * Battle scene that hands its SceneController to the BattleFacade singleton and forwards Start,
 * Update and End to it after the base scene's own handling.
 */
using UnityEngine;

public class BattleScene : IScene
{
    public BattleScene(SceneController sceneController) : base("BattleScene", sceneController)
    {

    }
    public override void Start()
    {
        base.Start();
        BattleFacade.GetInstance().P_SceneController = SceneController;
        BattleFacade.GetInstance().Start();
    }
    public override void Update()
    {
        base.Update();
        BattleFacade.GetInstance().Update();
    }
    public override void End()
    {
        base.End();
        BattleFacade.GetInstance().End();
    }
}
