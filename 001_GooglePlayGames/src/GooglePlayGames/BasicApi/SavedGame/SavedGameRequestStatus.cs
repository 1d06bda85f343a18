namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Status codes for saved game requests.
    ///
    /// The Saved Game service uses this status code in OnGameSavedCallback
    /// to indicate success or the reason for a failure.
    /// </summary>
    ///
    /// Retries should be performed for TIMEOUT_ERROR and INTERNAL_ERROR
    /// codes.
    ///
    /// AUTHENTICATION_ERROR indicates that the user not authenticated on the server.
    /// BAD_INPUT_ERROR indicates that the save name is invalid.
    ///
    /// @see OnGameSavedCallback
    /// @see ISavedGameClient.CommitUpdate
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// An enum constant indicating that a saved game request succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// An enum constant indicating that a saved game request timed out.
        /// <remarks>
        /// This can sometimes be fixed with a simple retry.
        /// </remarks>
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// An enum constant indicating that a saved game request had an internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// An enum constant indicating that a saved game request had an authentication error.
        /// <remarks>
        /// This can happen in two cases: either the API uses the wrong http(s) URL, or the
        /// user has not authenticated to the server.
        /// </remarks>
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// An enum constant indicating that a saved game request had a bad input.
        /// <remarks>
        /// Bad input can indicate invalid chars or too long of a filename.
        /// </remarks>
        /// </summary>
        BadInputError = -4,
    }
}
