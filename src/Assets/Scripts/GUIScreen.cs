/// <summary>
/// Represents GUI screens
/// </summary>
public enum GUIScreen
{
    /// <summary>
    /// Every member has an explicit value from 0 to 11, so reordering or inserting members leaves
    /// existing integers unchanged.
    /// </summary>
    Help                   = 0,
    ChangeDiff             = 1,
    Settings               = 2,
    Empty                  = 3,
    /// <summary>
    /// None (4) and Empty (3) are different values, so a check for one never matches the other.
    /// </summary>
    None                   = 4,
    MapFull                = 5,
    Map                    = 6,
    SingleplayerInventory  = 7,
    SingleplayerCannons    = 8,
    SingleplayerManowars   = 9,
    Company                = 10,
    Credits                = 11
}
