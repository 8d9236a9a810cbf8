/*
 * Drives the ad, Facebook, analytics and Play Games service objects with send commands, and checks
 * the lines they print and the callbacks they raise.
 */
using System.Reflection;
using GoogleMobileAds.Api;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void AdsShowTheirKindAndCallBack()
    {
        Start("");
        var admob = MonoPersistent<Admob>.Instance;
        int newBanner = 0, clickBanner = 0, shown = 0;
        // Each callback counts its ad event, so the test can check that each fires exactly once.
        admob.OnNewBanner = () => newBanner++;
        admob.OnClickBanner = () => clickBanner++;
        admob.OnShowInterstitial = () => shown++;
        Run("send Admob Init", "send Admob ShowBanner", "send Admob LoadInterstitial", "send Admob ShowInterstitial", "send Admob ShowInterstitial");
        ((BannerView)typeof(Admob).GetField("banner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admob)).Click();
        string printed = Output();
        Assert.Contains("banner test-banner 320x50 Bottom loaded for test devices [TEST-DEVICE]", printed);
        Assert.Contains("banner test-banner 320x50 Bottom shown", printed);
        // Two parts after the split means one interstitial was shown; the second ShowInterstitial
        // follows only one load.
        Assert.Equal(2, printed.Split("interstitial test-interstitial shown").Length);
        Assert.Equal((1, 1, 1), (newBanner, clickBanner, shown));
        Run("send Admob LoadNativeAd", "send Admob HideNativeAd");
        // The native ad shows on load and hides on HideNativeAd.
        Assert.Contains("native ad test-native 320x150 Bottom shown\nAds: native ad test-native 320x150 Bottom hidden", Output());
    }

    [Fact]
    public void AdWithoutUnitIdIsNeverMade()
    {
        Start("");
        // An empty unit id must keep Init, ShowBanner and HideBanner from printing any banner
        // line.
        MonoPersistent<Admob>.Instance.bannerUnitId = "";
        Run("send Admob Init", "send Admob ShowBanner", "send Admob HideBanner");
        Assert.DoesNotContain("banner", Output());
    }

    [Fact]
    public void FacebookActivatesAtStartAndOnResume()
    {
        Start("");
        Assert.Contains("FB: app activated", Output());
        // Pausing prints nothing, and resuming activates the app again.
        Run("send FBHandler OnApplicationPause true");
        Assert.DoesNotContain("FB", Output());
        Run("send FBHandler OnApplicationPause false");
        Assert.Contains("FB: app activated", Output());
    }

    [Fact]
    public void AnalyticsGetsSettingsAndLogsOnceOnlyEventsOnce()
    {
        Start("");
        var tracker = MonoPersistent<GoogleAnalytic>.Instance.googleAnalytics;
        Assert.Equal(("UA-0000000-1", "Wall Defense", "com.example.walldefense", "1.0"), (tracker.androidTrackingCode, tracker.productName, tracker.bundleIdentifier, tracker.bundleVersion));
        // The event is logged twice but sent once; after Start() keeps the prefs, it is not sent
        // at all.
        Run("send GoogleAnalytic LogEventOnce StartGame", "send GoogleAnalytic LogEventOnce StartGame");
        Assert.Equal(new[] { "StartGame/StartGame/StartGame/1" }, tracker.sent);
        Start();
        Run("send GoogleAnalytic LogEventOnce StartGame");
        Assert.DoesNotContain("StartGame", Output());
    }

    [Fact]
    public void PlayGamesKeepsScoresAndStopsAfterSignOut()
    {
        Start("");
        Assert.Contains("Play games: player signed in", Output());
        // While signed in, scores and achievements are passed on, and both popup buttons show
        // them.
        Run("send GoogleGameService UpdateLeaderboard board1 120", "send GoogleGameService UpdateAchievement ach1 0.5", "send GoogleGameService ShowLeaderboard",
            "popup GameServicePopup", "press btnLeaderboard", "press btnAchievement");
        Assert.Contains("leaderboard board1: 120\nPlay games: leaderboard LEADERBOARD_ID_PLACEHOLDER: no score\nPlay games: achievements: [ach1, 50]", Output());
        // After SignOut, every call prints nothing but the sign-out line.
        Run("send GoogleGameService SignOut", "send GoogleGameService UpdateLeaderboard board1 300", "press btnLeaderboard", "press btnAchievement", "send GoogleGameService ShowLeaderboard board1");
        Assert.Equal("Play games: player signed out\n", Output());
    }
}
