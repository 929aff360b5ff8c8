/// <summary>
/// Exposes a selected-enemy count and the time until the next action, both read-write.
/// </summary>
public interface ITurnCanIntegrateEndless
{
    int NumberOfEnemySelected { get; set; }
    float TimeToNextAction { get; set; }
}
