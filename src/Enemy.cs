/// <summary>
/// 敌人: the one kind of AI.
/// </summary>
public class Enemy : IEnemy
{
}
