/// <summary>
/// Cannon state
/// </summary>
public enum CannonState
{
    NormalState = 0,
    ReloadState = 1,
    RepairState = 2
}
