/// <summary>
/// Camera mode
/// </summary>
public enum CameraMode
{
    InstantlyMove = 0,
    SmoothlyMove  = 1,
}

/// <summary>
/// Represents types of screens
/// </summary>
public enum CameraScreenType
{
    Inventory = 0,
    Armory,
    Company,
    MainMenu,
}
