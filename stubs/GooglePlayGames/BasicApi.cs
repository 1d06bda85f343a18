// Stands in for the Google Play Games plugin types that the first commit's plugin pieces name (OnStateLoadedListener, TurnBasedMatch, Invitation).
namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}
