using UnityEngine;

/// <summary>
/// Class responsible for managing state and logic around all Playhaven calls
/// </summary>
public class BangPlayHavenManager : MonoBehaviour 
{
    private static bool _isAlreadyLaunched = false;

    void Start()
    {
        // Use GlobalConfig to control game level control
        if(GlobalConfig.instance.usePlayhaven)
            openPlacement("game_launch", true);
    }

    /// <summary>
    /// Only reports an analytics event, and only when PlayHaven is enabled. On Cydia with
    /// useForCydia, "game_launch" becomes "cy_game_launch".
    /// </summary>
    public static void openPlacement(string placement, bool useForCydia = false)
    {
        if (GlobalConfig.instance.usePlayhaven)
        {
            if (SystemManager.isCydia && useForCydia)
                placement = "cy_" + placement;
            AnalyticsManager.instance.reportCustomEvent("Open PlayHaven placement " + placement);
        }
    }
}
