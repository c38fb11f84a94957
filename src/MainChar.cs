/// <summary>
/// 玩家: the one kind of player character.
/// </summary>
public class MainChar : IMainChar
{
    public override void GameWin()
    {
        CharSystem.ShowEndPanel(InstanceBase<BattleFacade>.GetInstance().GetGameWinPanel());
    }
}
