/// <summary>
/// CannonCategory
/// </summary>
public enum CannonCategory
{
    gaub = 1,
    mortira,
    speed
}
