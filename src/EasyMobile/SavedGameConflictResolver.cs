namespace EasyMobile
{
    /// <summary>
    /// Decides which version to keep when a saved game conflict occurs.
    /// </summary>
    public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver(SavedGame baseVersion, byte[] baseVersionData, SavedGame remoteVersion, byte[] remoteVersionData);
}
