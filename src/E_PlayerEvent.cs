/// <summary>
/// State numbers that the animation events switch the player to; they are ints because
/// FsmManager.StateSwitch takes an int.
/// </summary>
public class E_PlayerEvent
{
    public const int Normal = 0;
}
