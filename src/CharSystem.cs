using DG.Tweening;
using UnityEngine;

/// <summary>
/// 角色系统: makes the player, the AI, the props and the doors of a battle for the chosen mode, and
/// runs them each frame through the builders.
/// </summary>
public class CharSystem : BaseSystem
{
    /// <summary>
    /// True while the player is shifted into a prop; MainPanel's Become button flips it.
    /// </summary>
    public static bool IsBecoming;

    private IMainChar MainChar;
    private IEnemy Enemy;
    private GameObject[] ShapeShiftObjs;
    private string[] ShapeShiftObjNames;
    private GameObject[] Doors;
    private bool IsHide;
    //躲藏(20秒)或等待(5秒)的时间到了
    private bool IsTimeUp;
    private bool IsStartTipShown;

    public IMainChar P_MainChar => MainChar;
    public IEnemy P_Enemy => Enemy;

    public override void Start()
    {
        TipMainCharMsgs.AddTipMsgs();
        IsBecoming = false;
        IsHide = GameModePanel.GameModeType == GameModeType.Hide;

        BuilderManager builderManager = InstanceBase<BuilderManager>.GetInstance();
        builderManager.AddPro();
        MainChar = builderManager.GetMainChar<IMainChar>(CharTypePanel.SelectCharType == SelectCharType.AbNormal ? MainCharType.AbNormal : MainCharType.Normal);
        builderManager.MainCharInit(MainChar);
        // The AI plays the other side: it seeks when the player hides, and hides when the player seeks.
        EnemyType enemyType = IsHide ? EnemyType.Catch : EnemyType.Hide;
        Enemy = builderManager.GetEnemy<IEnemy>(enemyType);
        builderManager.EnemyInit(Enemy, enemyType);

        ShapeShiftObjs = Children(GameObject.Find("ShapeShiftObjs"));
        ShapeShiftObjNames = new string[ShapeShiftObjs.Length];
        for (int i = 0; i < ShapeShiftObjs.Length; i++)
        {
            ShapeShiftObjNames[i] = ShapeShiftObjs[i].name;
        }
        Doors = Children(GameObject.FindGameObjectWithTag("Doors"));

        // Sunny has no object of its own; the other weathers are inactive children of Weather.
        Transform weather = GameObject.Find("Weather").transform.Find(GameModePanel.WeatherType.ToString());
        if (weather != null)
        {
            weather.gameObject.SetActive(true);
        }

        MonoInstanceBase<TimerCallBackSystem>.GetInstance().AddTimerTask(IsHide ? 20 : 5, 1, () => {
            IsTimeUp = true;
        }, TimeUnit.Second);
        CountDown.TimeOverCallBack = () => {
            ShowEndPanel(IsHide ? InstanceBase<BattleFacade>.GetInstance().GetVictoryPanel() : InstanceBase<BattleFacade>.GetInstance().GetGameOverPanel());
        };
        MainPanel.TipMsgCallBack = PointTipsArrow;
    }

    public override void Update()
    {
        // The main panel is made after this system, so the start tip waits for the first update.
        if (!IsStartTipShown)
        {
            IsStartTipShown = true;
            InstanceBase<BattleFacade>.GetInstance().GetTipMessage().text = TipMainCharMsgs.TipMsgs[IsHide ? "StartDodge" : "AIStartDodge"];
        }

        BuilderManager builderManager = InstanceBase<BuilderManager>.GetInstance();
        if (IsHide)
        {
            builderManager.MainCharUpdate_Hide(MainChar, ShapeShiftObjs);
            if (IsTimeUp)
                builderManager.EnemyUpdate_Catch(Enemy, MainChar, ShapeShiftObjs);
        }
        else
        {
            builderManager.EnemyUpdate_Hide(Enemy, ShapeShiftObjNames);
            if (IsTimeUp)
                builderManager.MainCharUpdate_Catch(MainChar, Enemy.P_GameObject.transform);
        }
        builderManager.StopMovingUpdate(MainChar, Doors);
        MainChar.P_FsmManager.UpdateState();
    }

    public override void End()
    {
        CountDown.TimeOverCallBack = null;
        MainPanel.TipMsgCallBack = null;
    }

    /// <summary>
    /// Shows an end panel the way the pause button shows the pause panel: it takes clicks, fades in,
    /// then time stops.
    /// </summary>
    public static void ShowEndPanel(BasePanel panel)
    {
        panel.P_CanvasGroup.blocksRaycasts = true;
        panel.P_CanvasGroup.DOFade(1, 0.5f).OnComplete(() => {
            Time.timeScale = 0;
        });
    }

    //提示箭头指向AI: 0 is straight ahead of the player, turning clockwise
    private void PointTipsArrow()
    {
        Transform player = MainChar.P_GameObject.transform;
        Vector3 toEnemy = Quaternion.Inverse(player.rotation) * (Enemy.P_GameObject.transform.position - player.position);
        float angle = Mathf.Atan2(toEnemy.x, toEnemy.z) * Mathf.Rad2Deg;
        InstanceBase<BattleFacade>.GetInstance().GetTipLight().transform.localRotation = Quaternion.Euler(0, 0, -angle);
    }

    private GameObject[] Children(GameObject parent)
    {
        GameObject[] children = new GameObject[parent.transform.childCount];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = parent.transform.GetChild(i).gameObject;
        }
        return children;
    }
}
