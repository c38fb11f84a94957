/*
 * Builds the three select-scene panels from prefabs under SelectScenePanel/ on the canvas, then
 * starts, updates and ends them in the order GameMode, CharType, Select.
 */
using UnityEngine;

public class SelectSystem : BaseSystem
{
  private GameModePanel GameModePanel;
  private CharTypePanel CharTypePanel;
  private SelectPanel SelectPanel;

  public CharTypePanel P_CharTypePanel => CharTypePanel;

  public SelectPanel P_SelectPanel => SelectPanel;
  public override void Start()
  {
    PATH = "SelectScenePanel/";

    // All three panels are created before any Start runs, so the facade getters already return
    // them.
    GameModePanel = new GameModePanel(ResourcesFactory.GetInstance().GetUIPanel(PATH+"GameModePanel",Canvas));
    CharTypePanel = new CharTypePanel(ResourcesFactory.GetInstance().GetUIPanel(PATH+ "CharTypePanel", Canvas));
    SelectPanel = new SelectPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "SelectPanel", Canvas));

    GameModePanel.Start();
    CharTypePanel.Start();
    // CharTypePanel and SelectPanel hide themselves in Start, so only GameModePanel is visible at
    // first.
    SelectPanel.Start();
  }

  public override void Update()
  {
    GameModePanel.Update();
    CharTypePanel.Update();
    SelectPanel.Update();
  }

  public override void End()
  {
    GameModePanel.End();
    CharTypePanel.End();
    SelectPanel.End();
  }
}
