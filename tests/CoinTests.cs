/*
 * Checks the coin HUD, the coin popups, the shop, the rate popup and video rewards by reading
 * texts, GameData.coin and the analytics lines the game prints. TestStore.Prices and Paid, and
 * Advertisement.TestNextResult and TestReady, set what the store and ads answer.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class CoinTests : GameTest
{
    /// <summary>
    /// Gives the value and price texts of the n-th shop item clone, as in "20,000 $0.99".
    /// </summary>
    static string Row(int n)
    {
        var item = Program.Pick("Item(Clone)", n).GetComponent<ShopItemHandler>();
        return item.txtValue.text + " " + item.txtPrice.text;
    }

    [Fact]
    public void HudShowsKeptValuesFollowsCoinsAndOpensShop()
    {
        Start("coin=12345 myStar=7 myLevel=3");
        Run("screen");
        // The screen command prints each text with its path; kept values appear grouped, so 12345
        // shows as 12,345.
        Assert.Contains("txtCoin: \"12,345\"\nUI/CoinInfo/txtStar: \"7\"\nUI/CoinInfo/txtLevel: \"Lv3\"", Output());
        Run("send GameController AddCoin 100");
        Assert.Equal("12,445", Text("CoinInfo/txtCoin"));
        Run("press CoinInfo/btnShop");
        Assert.True(Shown("ShopPopup"));
    }

    [Fact]
    public void CoinsReceivedCountUp()
    {
        Start("");
        Run("popup IncreaseCoinPopup 1500");
        // Right after opening, the count has not reached 1,500; within 1 s it has.
        Assert.NotEqual("× 1,500", Text("txtCount"));
        Assert.Equal("Congratulations,\nyou got 1,500 coins", Text("txtInfo"));
        Run("wait 1");
        Assert.Equal("× 1,500", Text("txtCount"));
    }

    [Fact]
    public void NotEnoughCoinsOffersVideoAndGoesToShop()
    {
        Start("");
        Run("popup NotEnoughCoinPopup");
        Assert.Equal("+2,000", Text("NotEnoughCoinPopup/VideoIcon/txtCoinValue"));
        Run("press NotEnoughCoinPopup/btnShop");
        Assert.False(Shown("NotEnoughCoinPopup"));
        Assert.True(Shown("ShopPopup"));
    }

    [Fact]
    public void RateIsLoggedOpensStorePageAndIsKept()
    {
        Start("");
        bool closed = false;
        // The callback given to ShowPopup must run when rating closes the popup.
        UI.UIController.Instance.ShowPopup<RatePopup>(() => closed = true);
        Run("press btnRate");
        string printed = Output();
        Assert.Contains("ShowRate/ShowRate/ShowRate/1", printed);
        Assert.Contains("ClickRate/ClickRate/ClickRate/1\nOpenURL: market://details?id=com.example.walldefense", printed);
        Assert.True(closed);
        Assert.False(Shown("RatePopup"));
        // Start() keeps the prefs file, so the click and the one shown popup must survive the
        // restart.
        Start();
        Assert.True(Service<SettingService>.Instance.IsAlreadyClickRate());
        Assert.Equal(1, Service<SettingService>.Instance.GetRatePopupCount());
    }

    [Fact]
    public void ShopWithoutStoreHasFixedPricesAndCantBuy()
    {
        // With no TestStore prices, the shop shows fixed dollar prices and every purchase fails,
        // leaving 0 coins.
        Start("");
        Run("press CoinInfo/btnShop");
        Assert.Contains("ShowShop/ShowShop/ShowShop/1", Output());
        Assert.Equal("20,000 $0.99, 80,000 $2.99", Row(1) + ", " + Row(2));
        Run("press Item(Clone) 2");
        Assert.Equal("Cannot Initialize purchase system!", Text("NotifyPopup/txtMessage"));
        Assert.Equal(0, GameData.getInstance().coin);
    }

    [Fact]
    public void ShopBuysFromReachableStoreOnlyWhenPaid()
    {
        TestStore.Prices = new Dictionary<string, string> { { "coin20000", "1,09 €" }, { "coin80000", "3,29 €" } };
        TestStore.Paid = true;
        Start("");
        Run("press CoinInfo/btnShop", "press Item(Clone) 1");
        // Store prices appear exactly as the store gives them, and a paid purchase takes 0 coins
        // to 20,000.
        Assert.Equal("20,000 1,09 €, 80,000 3,29 €", Row(1) + ", " + Row(2));
        Assert.Contains("BuyCoin20000", Output());
        Assert.Equal("20,000", Text("CoinInfo/txtCoin"));
        // An unpaid purchase shows an error and leaves the 20000 coins unchanged.
        TestStore.Paid = false;
        Run("press Item(Clone) 2");
        Assert.Equal("Cannot buy this product!", Text("NotifyPopup/txtMessage"));
        Assert.Equal(20000, GameData.getInstance().coin);
    }

    [Fact]
    public void VideoRewardsCoinsOnlyWhenWatched()
    {
        Start("");
        Run("press CoinInfo/btnShop");
        Assert.Equal("+2,000", Text("ShopPopup/VideoIcon/txtCoinValue"));
        Run("press btnVideo");
        Assert.Contains("VideoReward/VideoReward/VideoReward/1", Output());
        Assert.Equal(2000, GameData.getInstance().coin);
        // A skipped video, or one that is not ready, pays nothing and shows a message; not ready
        // also hides the video offer in NotEnoughCoinPopup.
        Advertisement.TestNextResult = ShowResult.Skipped;
        Run("press btnVideo");
        Assert.Equal("Video was skipped", Text("NotifyPopup/txtMessage"));
        Advertisement.TestReady = false;
        Run("press btnVideo");
        Assert.Equal("Video not available", Text("NotifyPopup/txtMessage"));
        Run("popup NotEnoughCoinPopup");
        Assert.False(Program.Pick("NotEnoughCoinPopup").transform.Find("VideoIcon").gameObject.activeSelf);
        Assert.Equal(2000, GameData.getInstance().coin);
    }

    [Fact]
    public void NumbersAreGroupedWithCommasWhateverTheCulture()
    {
        // German formatting groups digits with dots, so this proves FormatNumber ignores the
        // current culture; the culture is set back afterwards.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal("20,000", Service<CommonService>.Instance.FormatNumber(20000));
        Assert.Equal("0", Service<CommonService>.Instance.FormatNumber(0));
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }
}
