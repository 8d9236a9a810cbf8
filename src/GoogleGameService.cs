/*
 * Activates Play Games as the Social platform and tries to sign in on Start, then forwards
 * leaderboard scores, achievement progress and UI requests. Every report or UI call first checks
 * the local user's authenticated flag and does nothing when signed out, and report results are
 * ignored.
 */
using UnityEngine;
using GooglePlayGames;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class GoogleGameService : MonoPersistent<GoogleGameService>
{
    private void Start()
    {
        PlayGamesPlatform.Activate();
        SignIn();
    }

    public void UpdateLeaderboard(string leaderboardId, int score)
    {
        if (IsSignedIn())
        {
            Social.ReportScore(score, leaderboardId, (bool ok) =>
            {
                // Do nothing
            });
        }
    }

    public void UpdateAchievement(string achievementId, float percent)
    {
        if (IsSignedIn())
        {
            // Percent is a 0 to 1 fraction scaled to the 0 to 100 range, so 0.45 becomes 45 and
            // 1.3 clamps to 1 and becomes 100.
            Social.ReportProgress(achievementId, Mathf.Clamp01(percent) * 100.0f, (bool success) =>
            {

            });
        }
    }

    /// <summary>
    /// The callback gets true at once when already signed in, otherwise the authentication result;
    /// it may be null.
    /// </summary>
    public void SignIn(Action<bool> callback = null)
    {
        if (IsSignedIn())
        {
            if (callback != null)
            {
                callback(true);
            }
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (callback != null)
                {
                    callback(success);
                }
            });
        }

    }

    public void SignOut()
    {
        if (IsSignedIn())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    private bool IsSignedIn()
    {
        return Social.localUser.authenticated;
    }

    public void ShowLeaderboard()
    {
        if (IsSignedIn())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    public void ShowLeaderboard(string leaderboardId)
    {
        if (IsSignedIn())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
        }
    }

    public void ShowAchievement()
    {
        if (IsSignedIn())
        {
            Social.ShowAchievementsUI();
        }
    }
}
