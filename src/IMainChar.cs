using UnityEngine;

/// <summary>
/// 玩家接口: the player's character in a battle, made by MainBuilder and moved by its updates.
/// </summary>
public abstract class IMainChar
{
    /// <summary>
    /// The joystick's direction (x right, y forward) and whether it is held; EasyTouch writes them.
    /// </summary>
    public static Vector2 Direct;
    public static bool IsMove;

    protected GameObject GameObject;//角色物体
    protected FsmManager FsmManager;//状态机
    protected Transform CalPos;//计算距离的点
    protected string ShiftingObjName = "";//附近可变身物体的名字
    protected GameObject CurrentShiftObj;//当前变身的物体

    public GameObject P_GameObject { get => GameObject; set => GameObject = value; }
    public FsmManager P_FsmManager { get => FsmManager; set => FsmManager = value; }
    public Transform P_CalPos { get => CalPos; set => CalPos = value; }
    public string P_ShiftingObjName { get => ShiftingObjName; set => ShiftingObjName = value; }
    public GameObject P_CurrentShiftObj { get => CurrentShiftObj; set => CurrentShiftObj = value; }

    /// <summary>
    /// Ends the round as a win for the player.
    /// </summary>
    public abstract void GameWin();
}
