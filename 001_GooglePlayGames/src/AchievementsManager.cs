using UnityEngine;

/// <summary>
/// Sign-in, achievements and leaderboards through the Social service. Sign-in completes
/// asynchronously, so IsAuthrized turns true only after the service answers.
/// </summary>
public class AchievementsManager : EL_Singleton<AchievementsManager>
{
    private bool isAuthrized;   //サインイン済みか

    //サインイン
    public void Authenticate()
    {
        if (isAuthrized) return;
        Social.localUser.Authenticate(success => { isAuthrized = success; });
    }

    public bool IsAuthrized()
    {
        return isAuthrized;
    }

    //実績の進捗を送る
    public void SendAchievement(string googlePlayId, float percent)
    {
        Social.ReportProgress(googlePlayId, percent, success => { Debug.Log("ReportProgress " + googlePlayId + " " + success); });
    }

    //リーダーボードにスコアを送る
    public void SendScore(string leaderboardId, int score)
    {
        Social.ReportScore(score, leaderboardId, success => { Debug.Log("ReportScore " + leaderboardId + " " + success); });
    }

    //リーダーボードを表示（Socialは全てのリーダーボードを表示する）
    public void ShowLeaderBoard(string leaderboardId)
    {
        Social.ShowLeaderboardUI();
    }

    //実績を表示
    public void ShowAchivement()
    {
        Social.ShowAchievementsUI();
    }

    protected override void Initialize()
    {
        isAuthrized = Social.localUser.authenticated;
    }
}
