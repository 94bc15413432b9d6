/// <summary>
/// Item state
/// </summary>
public enum ItemState
{
    NORMAL = 0,
    EQUIPPED,
    BUYED
}
