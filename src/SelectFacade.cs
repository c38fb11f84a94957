/*
 * Singleton entry point for the select scene. SelectScene assigns the controller and then calls
 * Start, which creates and starts a SelectSystem; Update and End forward to it. The two getters
 * let panels reach each other, and they, like Update and End, need Start to have run first.
 */
using UnityEngine;

public class SelectFacade : InstanceBase<SelectFacade>,IFacade
{
  private SceneController SceneController;
  private SelectSystem SelectSystem;

  /// <summary>
  /// SelectPanel.Start reads this value, so it must be set before Start.
  /// </summary>
  public SceneController P_SceneController { get => SceneController; set => SceneController = value; }
  public void Start()
  {
    SelectSystem = new SelectSystem();
    SelectSystem.Start();
  }

  public void Update()
  {
    SelectSystem.Update();
  }

  public void End()
  {
    SelectSystem.End();
  }

  public SelectPanel GetSelectPanel()
  {
    return SelectSystem.P_SelectPanel;
  }

  public CharTypePanel GetCharTypePanel()
  {
    return SelectSystem.P_CharTypePanel;
  }
}
