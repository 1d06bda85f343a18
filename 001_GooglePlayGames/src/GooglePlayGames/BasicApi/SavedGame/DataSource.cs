using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Used to define data source and caching behavior for saved games.
    /// </summary>
    /// <remarks> This enum is used to specify whether a the saved game should
    /// be read from the cache, or to retrieve the latest version from the server.
    /// <p>
    /// If using READ_CACHE_OR_NETWORK, a cached version will be used if available.
    /// If you need to always get the highest version available, use READ_NETWORK_ONLY
    /// to get the latest version.
    /// <p>
    /// A note about the cache: The cache is used to keep track of offline saved games
    /// as well as keeping the last saved copy of a file.  The returned metadata does
    /// not always have the same version as the last update since uncommitted changes
    /// also live in the cache until they are saved (offline or otherwise).  Clearing
    /// the cache will remove data not yet saved to the server.
    /// </remarks>
    /// @see ISavedGameClient.OpenWithAutomaticConflictResolution()
    /// @see ISavedGameClient.OpenWithManualConflictResolution()
    /// @see DataSource
    ///
    public enum DataSource
    {

        /// <summary>
        /// Enum value <code>READ_CACHE_OR_NETWORK</code> indicates that the data source
        /// will check for the saved game locally (from the cache) and sync with the server if
        /// necessary.
        /// </summary>
        /// <remarks> It is likely that the user will have network connection and in this it
        /// can be much faster to fetch the cached version of the requested save.
        /// Especially for large saves, using read network only may significantly increase the
        /// time it takes to open it.
        ///
        /// Using the cache is also required for offline play as there is no version of the save
        /// that will be found on the server.
        /// </remarks>
        /// @see SavedGameClient.ReadBinaryData
        /// @see SavedGameClient.OpenWithAutomaticConflictResolution
        /// @see SavedGameClient.OpenWithManualConflictResolution
        /// @see DataSource
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Enum value <code>READ_NETWORK_ONLY</code> indicates that the data source will not
        /// check for a local copy of the save, but only try to read the latest saved version from the
        /// server.  This can be used to force the user to check for the latest copy on a new device
        /// in case of a reinstall of the game.
        /// </summary>
        /// <remarks>
        /// Note that this value requires a network connection in order to return results.
        /// </remarks>
        /// @see SavedGameClient.ReadBinaryData
        /// @see SavedGameClient.OpenWithAutomaticConflictResolution
        /// @see SavedGameClient.OpenWithManualConflictResolution
        /// @see DataSource
        ReadNetworkOnly = 1,
    }
}
