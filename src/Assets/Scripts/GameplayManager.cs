/*
 * Static game-state flags shared by all scripts; the game starts paused and the singleplayer
 * location starts empty.
 */
using UnityEngine;

public class GameplayManager : MonoBehaviour {

    public static bool isPaused = true;
	public static bool showBrief;

    public static string locationSingleplayer = string.Empty;
	
	public static bool isGame;
    public static bool isRestart;
    public static bool showShop;

    public static bool showNewLocation;
    public static bool showNewDifficulty;
}
