namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Specifies the conflict resolution strategy for a save game.
    /// </summary>
    /// <remarks>  When opening the game, the user can specify a conflict resolution
    /// strategy to be used to automatically resolve version conflicts.
    ///
    /// USE_LONGEST_PLAYTIME - Uses the version with the longest playing time.  This
    /// is useful when a race condition occurs in the game - such as playing the game
    /// on two different devices simultaneously.  Note that this will not merge data,
    /// but instead take the whole saved game from the device with the higher playing time.
    ///
    /// USE_ORIGINAL - Based on business logic, the original version should be preferred.
    /// This strategy results in the same behavior as resolving conflicts in the callback
    /// to always favor the original.
    ///
    /// USE_UNMERGED - Based on business logic, the device version (unmerged) should be preferred.
    /// This strategy results in the same behavior as resolving conflicts in the callback
    /// to always favor the device version.
    ///
    /// </remarks>
    /// @see OpenWithAutomaticConflictResolution
    /// @see ISavedGameClient.OpenWithAutomaticConflictResolution
    ///
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Uses the version of the saved game with the longest playing time when
        /// resolving the conflict.
        /// </summary>
        UseLongestPlaytime = 0,
        /// <summary>
        /// Uses the original Metadata when resolving the conflict.
        /// </summary>
        UseOriginal = 1,
        /// <summary>
        /// Uses the unmerged Metadata when resolving the conflict.
        /// </summary>
        UseUnmerged = 2,
    }
}
