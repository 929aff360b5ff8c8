/// <summary>
/// A level is Playing until it ends in Victory or Defeat.
/// </summary>
public enum LevelState
{
    Playing,
    Victory,
    Defeat
}
