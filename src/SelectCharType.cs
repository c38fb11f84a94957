/// <summary>
/// The character group chosen on the character type panel.
/// </summary>
public enum SelectCharType
{
    NotSelect,
    Normal,
    AbNormal,
}
