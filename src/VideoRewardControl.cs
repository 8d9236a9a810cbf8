/*
 * Defines the rewarded video provider contract and a composite provider that tries its registered
 * providers in list order and uses the first one reporting a ready video. Only the Unity Ads
 * provider is registered, on Start, using unityZoneId.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum VideoErrorType
{
    NotAvailable,
    NotSuccess
}

public interface IVideoRewardProvider
{
    bool IsVideoAvailable();
    void PlayVideo(Action onGetReward, Action<VideoErrorType> onError);
}

public class VideoRewardControl : MonoPersistent<VideoRewardControl>, IVideoRewardProvider
{
    private List<IVideoRewardProvider> listProvider = new List<IVideoRewardProvider>();
    public string unityZoneId = "rewardedVideo";

    private void Start()
    {
        listProvider.Add(new UnityVideoReward(unityZoneId));
    }

    /// <summary>
    /// Readiness is checked anew on each call, so IsVideoAvailable and PlayVideo may pick different
    /// providers if readiness changes in between.
    /// </summary>
    private IVideoRewardProvider GetAvailableProvider()
    {
        foreach (var item in listProvider)
        {
            if (item.IsVideoAvailable())
            {
                return item;
            }
        }

        return null;
    }

    public bool IsVideoAvailable()
    {
        return GetAvailableProvider() != null;
    }

    public void PlayVideo(Action onGetReward, Action<VideoErrorType> onError)
    {
        var provider = GetAvailableProvider();

        if (provider != null)
        {
            provider.PlayVideo(onGetReward, onError);
        }
        else
        {
            // Before Start registers a provider the list is empty, so this branch runs.
            onError(VideoErrorType.NotAvailable);
        }
    }
}
