namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Interface to manually resolve a conflict.
    /// </summary>
    ///
    /// <remarks>
    /// It is typically passed as a parameter to the Conflict Callback when
    /// a conflict occurs while committing changes to a saved game.
    /// @see ConflictCallback.
    /// </remarks>
    public interface IConflictResolver
    {
        /// <summary>
        /// Resolve a future commit so no extra call back occurs.
        /// </summary>
        /// <param name="chosenMetadata>
        /// Metadata before modification.  NOTE: the save name may be different
        //that the caller requested.
        /// </param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
