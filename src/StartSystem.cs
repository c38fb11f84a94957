/*
 * Loads the StartPanel prefab from StartScenePanel/ onto the canvas and forwards Start, Update and
 * End to it.
 */
using UnityEngine;

/// <summary>
/// 开始系统
/// </summary>
public class StartSystem : BaseSystem
{
  private StartPanel StartPanel;
  public override void Start()
  {
    PATH = "StartScenePanel/";

    StartPanel = new StartPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH+ "StartPanel", Canvas));
    StartPanel.Start();
  }

  public override void Update()
  {
    StartPanel.Update();
  }

  public override void End()
  {
    StartPanel.End();
  }
}
