using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Represents the saved game metadata.
    /// </summary>
    /// <remarks>
    /// This class contains the metadata associated with a saved game.
    ///
    /// This package contains informationa about the saved game associated with the
    /// saved game (in the form of annotated data)
    /// as well as metadata associated with the game (game name, etc).
    ///
    /// Changes to the metadata and contained application data is made via the <code>Update()</code>
    /// method on the <code>SavedGameClient</code>.
    ///
    /// @see SavedGameClient.CommitUpdate(ISavedGameMetadata,SavedGameMetadataUpdate,byte[],Action<SavedGameRequestStatus,ISavedGameMetadata>)
    /// @see SavedGameMetadataUpdate
    /// @since 0.9.5
    ///
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata"/> is open.
        /// </summary>
        /// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename of the saved game.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the saved game description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the cover image URL.
        /// </summary>
        /// <value>The cover image URL.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last modified timestamp.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp { get; }
    }
}
