/// <summary>
/// Converts game values into the forms the analytics events carry.
/// </summary>
public static class GameDataInfo
{
    /// <summary>
    /// The difficulty as FalconFirebaseLogger reports it: the kind's name in lower case, e.g.
    /// "medium".
    /// </summary>
    public static string ConvertToFireBaseDifficult(DifficultKind difficult)
    {
        return difficult.ToString().ToLowerInvariant();
    }
}
