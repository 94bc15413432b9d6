/// <summary>
/// Game state
/// </summary>
public enum GameState
{
    Game    = 0,
    Pause   = 1,
    Restart = 2
}
