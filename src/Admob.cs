/*
 * Wraps Google Mobile Ads banner, interstitial and native express ads behind enable flags and unit
 * ids set as fields. Init creates each enabled ad whose unit id is set and wires its SDK load and
 * leave-application events to the public callback properties. The banner requests an ad at once,
 * while the interstitial and native ad wait for LoadInterstitial and LoadNativeAd. Every request
 * adds test device ids when enableTestDevice is set, ShowInterstitial works once per
 * LoadInterstitial, and OnDestroy releases every ad object that exists.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

public class Admob : MonoPersistent<Admob>
{
    /// <summary>
    /// When true and testDeviceList is not null, every ad request registers each listed id as a
    /// test device.
    /// </summary>
    public bool enableTestDevice = true;

    public bool enableBanner = true;
    public AdPosition bannerPosition = AdPosition.Bottom;
    public string bannerUnitId;
    public bool enableInterstitial = true;
    public string interstitialUnitId;
    public bool enableNativeAd = true;
    public string nativeAdUnitId;

    public List<string> testDeviceList;

    public Action OnNewBanner { get; set; }
    public Action OnClickBanner { get; set; }

    public Action OnNewInterstitial { get; set; }
    public Action OnClickInterstitial { get; set; }
    public Action OnShowInterstitial { get; set; }

    public Action OnClickNativeAd { get; set; }

    /// <summary>
    /// These stay null when the ad type is disabled, its unit id is null or empty, or Init has not
    /// run; the public load, show and hide methods then do nothing.
    /// </summary>
    private BannerView banner;
    private InterstitialAd interstitial;
    /// <summary>
    /// Set by LoadInterstitial and cleared by ShowInterstitial, so one load allows at most one show
    /// call.
    /// </summary>
    private Action showInterstitial;
    private NativeExpressAdView nativeAd;

    /// <summary>
    /// Destroys the SDK ad objects and nulls the fields, so any later call on this component hits
    /// the null guards instead of a destroyed ad.
    /// </summary>
    private void OnDestroy()
    {
        if (banner != null)
        {
            banner.Destroy();
            banner = null;
        }

        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }

        if (nativeAd != null)
        {
            nativeAd.Destroy();
            nativeAd = null;
        }
    }

    /// <summary>
    /// Must run before any load, show or hide method, because until then every ad field is null.
    /// </summary>
    public void Init()
    {
        InitBanner();
        InitInterstitial();
        InitNativeAd();
    }

    private void InitBanner()
    {
        if (!enableBanner)
            return;

        if (!string.IsNullOrEmpty(bannerUnitId))
        {
            banner = new BannerView(bannerUnitId, AdSize.Banner, bannerPosition);
            // The handlers check the callback properties when the event fires, so callbacks
            // assigned after Init still take effect.
            banner.OnAdLoaded += delegate(object sender, EventArgs e)
            {
                if (OnNewBanner != null)
                {
                    OnNewBanner();
                }
            };

            banner.OnAdLeavingApplication += delegate(object sender, EventArgs e)
            {
                if (OnClickBanner != null)
                {
                    OnClickBanner();
                }
            };

            var builder = new AdRequest.Builder();

            AddTestDevice(builder);
            var request = builder.Build();

            // The banner is the only ad requested during Init.
            banner.LoadAd(request);
        }
    }

    private void InitNativeAd()
    {
        if (!enableNativeAd)
            return;

        if (!string.IsNullOrEmpty(nativeAdUnitId))
        {
            // Uses a fixed 320 by 150 size at the bottom, whatever bannerPosition says; nothing is
            // requested until LoadNativeAd.
            nativeAd = new NativeExpressAdView(nativeAdUnitId, new AdSize(320, 150), AdPosition.Bottom);

            nativeAd.OnAdLeavingApplication += delegate(object sender, EventArgs e)
            {
                if (OnClickNativeAd != null)
                {
                    OnClickNativeAd();
                }
            };
        }
    }

    public void LoadNativeAd()
    {
        if (nativeAd != null)
        {
            var builder = new AdRequest.Builder();

            AddTestDevice(builder);
            var request = builder.Build();

            nativeAd.LoadAd(request);
            // Show is called right after LoadAd starts the request, without waiting for the load
            // to finish.
            ShowNativeAd();
        }
    }

    public void ShowNativeAd()
    {
        if (nativeAd != null)
        {
            nativeAd.Show();
        }
    }

    public void HideNativeAd()
    {
        if (nativeAd != null)
        {
            nativeAd.Hide();
        }
    }

    public void ShowBanner()
    {
        if (banner != null)
        {
            banner.Show();
        }
    }

    public void HideBanner()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }

    private void InitInterstitial()
    {
        if (!enableInterstitial)
            return;

        if (!string.IsNullOrEmpty(interstitialUnitId))
        {
            interstitial = new InterstitialAd(interstitialUnitId);
            interstitial.OnAdLoaded += delegate(object sender, EventArgs e)
            {
                if (OnNewInterstitial != null)
                {
                    OnNewInterstitial();
                }
            };

            interstitial.OnAdLeavingApplication += delegate(object sender, EventArgs e)
            {
                if (OnClickInterstitial != null)
                {
                    OnClickInterstitial();
                }
            };
        }
    }

    public void LoadInterstitial()
    {
        if (interstitial != null)
        {
            var builder = new AdRequest.Builder();

            AddTestDevice(builder);
            var request = builder.Build();

            interstitial.LoadAd(request);
            // This is set when the request is sent, not when it completes;
            // ShowInterstitialInternal checks IsLoaded at show time.
            showInterstitial = ShowInterstitialInternal;
        }
        else
        {
            // Without an interstitial, any earlier setting is cleared so ShowInterstitial does
            // nothing.
            showInterstitial = null;
        }
    }

    /// <summary>
    /// If the ad has not finished loading, nothing is shown and OnShowInterstitial is not raised.
    /// </summary>
    private void ShowInterstitialInternal()
    {
        if (interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();

                if (OnShowInterstitial != null)
                {
                    OnShowInterstitial();
                }
            }
        }
    }

    private void AddTestDevice(AdRequest.Builder builder)
    {
        if (enableTestDevice && testDeviceList != null)
        {
            foreach (var item in testDeviceList)
            {
                builder.AddTestDevice(item);
            }
        }
    }

    public void ShowInterstitial()
    {
        if (showInterstitial != null)
        {
            showInterstitial();
            // Cleared even when the ad was not loaded and nothing showed, so another
            // LoadInterstitial is needed before the next try.
            showInterstitial = null;
        }
    }
}
