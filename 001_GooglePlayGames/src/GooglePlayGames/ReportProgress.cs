using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Signature for a method that, given an achievement Id and a
    /// progress percentage, reports advancements to an achievement.
    /// </summary>
    ///
    /// <param name="id">The achievement Id to advance.</param>
    /// <param name="progress">
    /// The progress percentage, expressed as a floating point number
    /// between 0.0 and 1.0 inclusive. Passing 1.0 means that the
    /// achievement should be unlocked. Passing 0.0 is a no-op (meaning
    /// no advancements have occurred).
    /// </param>    
    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);
}
