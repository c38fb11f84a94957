/// <summary>
/// The AI's role in a round: Catch seeks the hiding player, Hide disguises itself as a prop.
/// </summary>
public enum EnemyType
{
    Catch,
    Hide,
}
