/// <summary>
/// 开始面门面
/// </summary>
public class StartFacade : InstanceBase<StartFacade>,IFacade
{
  /// <summary>
  /// Assigned by StartScene before Start; StartPanel reads it.
  /// </summary>
  private SceneController SceneController;
  private StartSystem StartSystem;

  public SceneController P_SceneController { get => SceneController; set => SceneController = value; }
  public void Start()
  {
    // A new StartSystem is built on each Start, so re-entering the scene rebuilds its panel.
    StartSystem = new StartSystem();
    StartSystem.Start();
  }

  public void Update()
  {
    StartSystem.Update();
  }

  public void End()
  {
    StartSystem.End();
  }
}
