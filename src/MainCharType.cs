/// <summary>
/// 玩家类型: the key under which MainBuilder keeps its player product.
/// </summary>
public enum MainCharType
{
    Normal,
    AbNormal,
}
