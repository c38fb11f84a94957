/// <summary>
/// 天气: the order follows the weather dropdown's options, and each name is a child of the battle
/// scene's Weather object.
/// </summary>
public enum WeatherType
{
    Sunny,
    Rainy,
    Snow,
}
