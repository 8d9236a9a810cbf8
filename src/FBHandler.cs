/*
 * Reports Facebook app activation on awake and whenever the application resumes from pause,
 * initializing the SDK first and activating in its callback when needed.
 */
using UnityEngine;
using Facebook.Unity;

public class FBHandler : MonoPersistent<FBHandler>
{
    public override void OnAwake()
    {
        ActivateApp();
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            ActivateApp();
        }
    }

    private void ActivateApp()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(() =>
            {
                FB.ActivateApp();
            });
        }
    }
}
