namespace SkyGameKit
{
    /// <summary>
    /// The kit's player movement component.
    /// </summary>
    public class PlayerController : APlayerMove
    {
    }
}
