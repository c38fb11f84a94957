/*
 * Scene wrapper for StartScene: Start hands the controller to StartFacade before starting the
 * facade, and Update and End forward to it.
 */
using UnityEngine;

/// <summary>
/// 开始场景
/// </summary>
public class StartScene : IScene
{
  /// <summary>
  /// The name must equal the Unity scene name, since the scene is compared by it.
  /// </summary>
  public StartScene(SceneController sceneController) : base("StartScene", sceneController)
  {
  }

  public override void Start()
  {
    InstanceBase<StartFacade>.GetInstance().P_SceneController = SceneController; 
    base.Start();
    InstanceBase<StartFacade>.GetInstance().Start();
  }

  public override void Update()
  {
    base.Update();
    InstanceBase<StartFacade>.GetInstance().Update();
  }

  public override void End()
  {
    base.End();
    InstanceBase<StartFacade>.GetInstance().End();
  }
}
