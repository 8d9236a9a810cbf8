/*
 * A popup whose two button handlers forward to the persistent GoogleGameService instance, one
 * opening a leaderboard by its id string and the other opening achievements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Common;
using UI;

public class GameServicePopup : Popup
{
    public override void OnShow(params object[] param)
    {
     
    }

    public void OpenLeaderboard()
    {
        MonoPersistent<GoogleGameService>.Instance.ShowLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
    }

    public void OpenAchievement()
    {
        MonoPersistent<GoogleGameService>.Instance.ShowAchievement();
    }
}
