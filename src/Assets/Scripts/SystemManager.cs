using AssemblyCSharp;
using UnityEngine;


/// <summary>
/// Class responsible for managing which Operating System we're running on (iOS, GooglePlay, Cydia, etc.)
/// </summary>
public class SystemManager
{
    public static BangPlatform platform = BangPlatform.Unknown;
    public static bool isCydia = false;

    /// <summary>
    /// Always resets platform to Unknown; anything relying on BangPlatform.iPhone5 must set it
    /// after this call.
    /// </summary>
    public static void checkCurrentPlatform()
    {
        platform = BangPlatform.Unknown;
    }
}
