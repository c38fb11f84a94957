/// <summary>
/// 游戏模式: Catch, the player looks for the AI hidden as a prop; Hide, the player hides from the AI.
/// </summary>
public enum GameModeType
{
    NotSelect,
    Catch,
    Hide,
}
