/// <summary>
/// Kinds of obstacle; LevelBuildInfo lists the kinds a level may use.
/// </summary>
public enum ObstacleQuality
{
    Simple,
    Moving,
    Hard
}
