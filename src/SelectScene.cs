/*
 * Scene wrapper for SelectScene: Start hands the controller to SelectFacade before starting the
 * facade, and Update and End forward to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 选择场景
/// </summary>
public class SelectScene : IScene
{
  /// <summary>
  /// The name must equal the Unity scene name, since the scene is loaded and compared by this name.
  /// </summary>
  public SelectScene(SceneController sceneController) : base("SelectScene", sceneController) 
  {
  }

  public override void Start()
  {
    // Must come before the facade's Start, because SelectPanel.Start reads this controller.
    InstanceBase<SelectFacade>.GetInstance().P_SceneController = SceneController;
    base.Start();
    InstanceBase<SelectFacade>.GetInstance().Start();
  }

  public override void Update()
  {
    base.Update();
    InstanceBase<SelectFacade>.GetInstance().Update();
  }

  public override void End()
  {
    base.End();
    InstanceBase<SelectFacade>.GetInstance().End();
  }
}
