/// <summary>
/// Screen type
/// </summary>
public enum ScreenType
{
    None = 0,
    FullMap,
    DetailMap,
    Company,
    Shop,
    Unknown
}
