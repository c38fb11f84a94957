/*
 * Gives scene code one global access point to the battle scene's character and UI systems. Start
 * builds and starts CharSystem, then UISystem; Update and End forward to both in the same order.
 * The getters reach through these systems to the main panel, the player or the enemy, so calling
 * them before Start throws on the unset system fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 门面---模块用于处于外界的联系
/// </summary>
public class BattleFacade : InstanceBase<BattleFacade>,IFacade
{
    /// <summary>
    /// Set by BattleScene before Start is called; the facade itself only stores it.
    /// </summary>
    private SceneController SceneController;                                                                        
    public SceneController P_SceneController { get => SceneController; set => SceneController = value; }
    //角色的生成管理系统
    private CharSystem CharSystem;

    //对应Battle升级场景的UI管理
    private UISystem UISystem;
    public void Start()
    {
        CharSystem = new CharSystem();
        CharSystem.Start();
        UISystem = new UISystem();
        UISystem.Start();
    }
    public void Update()
    {
        CharSystem.Update();
        UISystem.Update();
    }
    public void End()
    {
        CharSystem.End();
        UISystem.End();
    }
    //胜利界面
    public BasePanel GetVictoryPanel()
    {
        return UISystem.P_VictoryPanel;
    }
    //暂停界面
    public BasePanel GetPausePanel()
    {
        return UISystem.P_PausePanel;
    }
    //提示界面
    public BasePanel GetTipsPanel()
    {
        return UISystem.P_GameTipsPanel;
    }
    //主界面
    public MainPanel GetMainPanel()
    {
        return UISystem.P_MainPanel;
    }
    //游戏结束
    public BasePanel GetGameOverPanel()
    {
        return UISystem.P_GameOverPanel;
    }
    public BasePanel GetGameWinPanel()
    {
        return UISystem.P_GameWinPanel;
    }
    //倒计时
    public Text GetCountDown()
    {
        // Each main-panel getter calls GetMainPanel again, so it follows whichever MainPanel
        // UISystem currently exposes.
        return GetMainPanel().P_CountDown;
    }
    //增加时间
    public Button GetPlusTimeBtn()
    {
        return GetMainPanel().P_PlusTimeBtn;
    }
    //开门
    public Button GetOpenDoorBtn()
    {
        return GetMainPanel().P_OpenDoorBtn;
    }
    //关门
    public Button GetCloseDoorBtn()
    {
        return GetMainPanel().P_CloseDoorBtn;
    }
    //门的名字
    public void SetDoorName(string name)
    {
        GetMainPanel().P_DoorName = name;
    }
    /// <summary>
    /// 找门名字
    /// </summary>
    /// <returns></returns>
    public string GetDoorName()
    {
        return GetMainPanel().P_DoorName;
    }
    //获取提示提醒
    public Text GetTipMessage()
    {
        return GetMainPanel().P_TipMessage;
    }
    //变身的预制件
    public GameObject GetBecomeObj()
    {
        return GetMainPanel().P_BecomeObj;
    }
    //提示箭头的光圈
    public GameObject GetTipLight()
    {
        return GetMainPanel().P_TipLight;
    }
    //获取玩家
    public IMainChar GetMainChar()
    {
        return CharSystem.P_MainChar;
    }
    //状态机
    public FsmManager GetFsmManager()
    {
        // Reached through the player, so it changes with whatever CharSystem returns as the main
        // character.
        return GetMainChar().P_FsmManager;
    }
    //角色的躲藏点
    public Transform GetCalPos()
    {
        return GetMainChar().P_CalPos;
    }
    //触发时的变身名字
    public string GetShiftingObjName()
    {
        return GetMainChar().P_ShiftingObjName;
    }
    //赋值当前触发的变身物体
    public void SetCurrentShiftObj(GameObject obj)
    {
        GetMainChar().P_CurrentShiftObj = obj;

    }
    /// <summary>
    /// Despite its name, this returns nothing and tells the player to run its win handling.
    /// </summary>
    public void GetGameWin()
    {
        GetMainChar().GameWin();
    }

    public IEnemy GetEnemy()
    {
        return CharSystem.P_Enemy;
    }
    //敌人获取躲藏点
    public Transform GetEnemyCalPos()
    {
        // Reads the hiding point from the enemy that CharSystem holds, mirroring GetCalPos for the
        // player.
        return GetEnemy().P_CalPos;
    }

}
