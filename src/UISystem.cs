/*
 * Battle-scene UI. Start loads six panels from BattleScenePanel/ and starts each right after
 * creating it. Update runs all six each frame in the same order, while End forwards only to
 * MainPanel and GameOverPanel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI系统
/// </summary>
public class UISystem : BaseSystem
{
  private MainPanel MainPanel;//主界面
  /// <summary>
  /// The other panels are typed as BasePanel, so their getters expose only BasePanel members, while
  /// MainPanel keeps its concrete type.
  /// </summary>
  private BasePanel PausePanel;//暂停面板
  private BasePanel GameOverPanel;//游戏失败面板
  private BasePanel GameWinPanel;//游戏胜利面板
  private BasePanel GameTipsPanel;//游戏提示面板
  private BasePanel VictoryPanel;//游戏胜利面板

  public MainPanel P_MainPanel => MainPanel;

  public BasePanel P_PausePanel => PausePanel;

  public BasePanel P_GameOverPanel => GameOverPanel;

  public BasePanel P_GameWinPanel => GameWinPanel;

  public BasePanel P_GameTipsPanel => GameTipsPanel;

  public BasePanel P_VictoryPanel => VictoryPanel;

  public override void Start()
  {
    PATH = "BattleScenePanel/";

    //加载并初始化面板
    MainPanel = new MainPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "MainPanel",Canvas));
    // Each panel starts before the later ones exist, so its Start cannot reach them through this
    // system.
    MainPanel.Start();
    PausePanel = new PausePanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "PausePanel", Canvas));
    PausePanel.Start();
    GameOverPanel = new GameOverPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "GameOverPanel", Canvas));
    GameOverPanel.Start();
    GameWinPanel = new GameWinPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "GameWinPanel", Canvas));
    GameWinPanel.Start();
    GameTipsPanel = new GameTipsPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "GameTipsPanel", Canvas));
    GameTipsPanel.Start();
    VictoryPanel = new VictoryPanel(ResourcesFactory.GetInstance().GetUIPanel(PATH + "VictoryPanel", Canvas));
    VictoryPanel.Start();
  }

  public override void Update()
  {
    MainPanel.Update();
    PausePanel.Update();
    GameOverPanel.Update();
    GameWinPanel.Update();
    GameTipsPanel.Update();
    VictoryPanel.Update();
  }

  public override void End()
  {
    MainPanel.End();
    GameOverPanel.End();
  }
}
