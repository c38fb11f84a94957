using UnityEngine;

/// <summary>
/// 敌人接口: the AI of a battle, made by EnemyBuilder.
/// </summary>
public abstract class IEnemy
{
    protected GameObject GameObject;//敌人物体
    protected Transform CalPos;//计算距离的点

    public GameObject P_GameObject { get => GameObject; set => GameObject = value; }
    public Transform P_CalPos { get => CalPos; set => CalPos = value; }
}
