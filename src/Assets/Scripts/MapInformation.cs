/// <summary>
/// Difficulty
/// </summary>
public enum Difficulty
{
    Normal = 0,
    Hard,
    Extreme
}

/// <summary>
/// Missions
/// </summary>
public enum MissionStatus
{
    /// <summary>
    /// Closed
    /// </summary>
    Closed = 0,

    /// <summary>
    /// Open for start
    /// </summary>
    Open,

    /// <summary>
    /// Completed
    /// </summary>
    Completed
}

/// <summary>
/// Bonus types
/// </summary>
public enum BonusType
{
    IceBonus   = 0,
    FireBonus  = 1,
    ReloadBonus  = 2,
    DoubleBonus = 3,
    LightingBonus = 4,
    FirefallBonus = 5,
    HoneyBonus = 6,
    
    Count
}
