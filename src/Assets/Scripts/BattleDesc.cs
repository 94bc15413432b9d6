/*
 * Holds the player's chosen ManowarTypes in a static field shared across scenes.
 */
using UnityEngine;

public class BattleDesc
{
    public static ManowarTypes playerManowar;
}
