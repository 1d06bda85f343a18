namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Status codes for saved game selection UI.
    ///
    /// The Saved Game service uses this status code in OnSelectSavedGameCallback
    /// to indicate success or the reason for a failure.
    /// </summary>
    ///
    /// SelectUIStatus.SavedGameSelected indicates that a selection has happened.
    /// UserClosedUI indicates the user requested cancel. All other status codes
    /// indicate failure.
    ///
    /// @see OnSelectSavedGameCallback
    public enum SelectUIStatus
    {
        /// <summary>
        /// Indicates that a saved game was selected.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// Indicates that a player cancelled the select UI.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// An enum constant indicating that a select request had an internal error.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// An enum constant indicating that a select request timed out.
        /// <remarks>
        /// This can sometimes be fixed with a simple retry.
        /// </remarks>
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// An enum constant indicating that a select request had an authentication error.
        /// <remarks>
        /// This can happen in two cases: either the API uses the wrong http(s) URL, or the
        /// user has not authenticated to the server.
        /// </remarks>
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// An enum constant indicating that a select request had a bad input.
        /// <remarks>
        /// Bad input can indicate invalid chars or too long of a filename.
        /// </remarks>
        /// </summary>
        BadInputError = -4,
    }
}
