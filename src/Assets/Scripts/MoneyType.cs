/// <summary>
/// Money type
/// </summary>
public enum MoneyType
{
    Gold   = 0,
    Rubies = 1
}
