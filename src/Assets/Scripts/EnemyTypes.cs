/// <summary>
/// Enemy types
/// </summary>
public enum EnemyTypes
{
    pig, fox, wolf, bear, troll, twitch
}
