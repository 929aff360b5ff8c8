/// <summary>
/// Values start at 1, so a default banner position is 0 and matches neither member.
/// </summary>
public enum IronSourceBannerPosition {
    TOP = 1,
    BOTTOM = 2
}
