namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback to handle conflicts in saved games.
    /// </summary>
    /// <remarks>
    /// This callback is invoked by the SavedGameClient when trying to commit
    /// a new version of the savegame metadata and a conflict is detected.
    ///
    /// When the resolver is called, the implementor must choose a game metadata
    /// and call the ChooseMetadata() method of the resolver.   The resolver makes
    /// the actual commit call and the result will be reported in the OnGameSavedCallback
    /// registered in the Commit call.
    ///
    /// The resolver implements the IConflictResolver which is passed as the first
    /// parameter so the user can call the ChooseMetadata() method.
    ///
    /// Normal use is to resolve the conflict on the original metadata and attempt
    /// a commit again.  This may spawn multiple conflicts depending on the number
    /// of ongoing changes to the device and the cloud version.
    /// </remarks>
    /// @see IConflictResolver
    /// @see ISavedGameClient.OpenWithManualConflicResolution
    /// @see SavedGameClient.CommitUpdate
    /// @see DataSource
    /// @see ConflictResolutionStrategy
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original,
        byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
