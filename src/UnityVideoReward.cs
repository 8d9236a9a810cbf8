/*
 * Plays rewarded videos from one Unity Ads placement id as an IVideoRewardProvider. PlayVideo
 * stores the caller's callbacks and shows the ad, and HandleShowResult turns the show result into
 * either the reward or the error callback.
 */
using System;
using UnityEngine.Advertisements;

public class UnityVideoReward : IVideoRewardProvider
{
    private Action onGetReward;
    private Action<VideoErrorType> onError;

    private string zoneId;

    public UnityVideoReward(string zoneId)
    {
        this.zoneId = zoneId;
    }

    public bool IsVideoAvailable()
    {
        return Advertisement.IsReady(zoneId);
    }

    public void PlayVideo(Action onGetReward, Action<VideoErrorType> onError)
    {
        // When no ad is ready, the error is reported at once and the stored callbacks are left as
        // they were.
        if (IsVideoAvailable())
        {
            this.onGetReward = onGetReward;
            this.onError = onError;

            ShowOptions opt = new ShowOptions();
            opt.resultCallback = HandleShowResult;

            Advertisement.Show(zoneId, opt);
        }
        else if (onError != null)
        {
            onError(VideoErrorType.NotAvailable);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (onGetReward != null)
                {
                    onGetReward();
                    // Only the callback that fired is cleared; the other stays stored until the
                    // next PlayVideo overwrites it.
                    onGetReward = null;
                }

                break;

            case ShowResult.Skipped:
            case ShowResult.Failed:
                if (onError != null)
                {
                    onError(VideoErrorType.NotSuccess);
                    onError = null;
                }

                break;
        }
    }
}
