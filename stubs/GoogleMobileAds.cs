// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), the ad service: it prints what the
// real service would show. Click() is the user's tap on an ad, made on the device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }

    public class AdRequest
    {
        internal List<string> testDevices;

        public class Builder
        {
            readonly List<string> devices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                devices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest { testDevices = devices };
            }
        }
    }

    public class AdView
    {
        readonly string description;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdLeavingApplication;

        protected AdView(string description)
        {
            this.description = description;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once and OnAdLoaded fires inside LoadAd; the Mobile Ads SDK
            // loads over the network, raises its event later and can report a failure instead.
            loaded = true;
            Debug.Log("Ads: " + description + " loaded for test devices [" + string.Join(", ", request.testDevices) + "]");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Show()
        {
            if (loaded)
            {
                Debug.Log("Ads: " + description + " shown");
            }
        }

        public void Hide()
        {
            if (loaded)
            {
                Debug.Log("Ads: " + description + " hidden");
            }
        }

        public void Destroy()
        {
            loaded = false;
        }

        public void Click()
        {
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner " + adUnitId + " " + adSize + " " + position)
        {
        }
    }

    public class NativeExpressAdView : AdView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native ad " + adUnitId + " " + adSize + " " + position)
        {
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) : base("interstitial " + adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public override void Show()
        {
            base.Show();
            loaded = false;
        }
    }
}
