/*
 * Enumerates device models, numbered upward from one, with Unknown last.
 */
#region enums
public enum BangPlatform
{
    iPod3Gen = 1,
    iPod4Gen,

    iPhone3GS,
    iPhone4,
    iPhone4S,  
    iPhone5,

    iPad,
    iPad3,

    Unknown
}
#endregion
