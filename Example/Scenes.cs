/*
 * Each builder creates its objects through Make, which sets every parentless object inactive and
 * keeps it in built. Components added to such an object or its children therefore wait to Awake
 * until Wake activates the roots in creation order and then empties the list. Small helpers attach
 * the Text, Button and popup pieces that scripts are handed through public fields or reach by
 * name. Map builds the persistent UI and the service objects, and Game builds the battlefield.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using UI;

/// <summary>
/// Builds the "Map" and "Game" scenes in code, in place of Unity's scene files: the objects the
/// scripts find, are handed or look up. Roots are built inactive and woken together at the end,
/// as a loaded scene is.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the parentless objects made since the last Wake; Wake activates and then clears them,
    /// so each scene wakes only its own roots.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();

    public static void Map()
    {
        GameObject ui = Make("UI", null, typeof(UIController));
        // Marked before waking so that the UI root, with the HUD and popups under it, survives
        // later scene loads.
        UnityEngine.Object.DontDestroyOnLoad(ui);
        var hud = Make("CoinInfo", ui.transform).AddComponent<CoinInfoObject>();
        hud.txtCoin = Label("txtCoin", hud.transform);
        hud.txtStar = Label("txtStar", hud.transform);
        hud.txtLevel = Label("txtLevel", hud.transform);
        Press("btnShop", hud.transform, hud.OpenShop);

        var shop = Popup<ShopPopup>(ui);
        // Deactivated so that the template itself neither shows nor wakes its ShopItemHandler.
        shop.itemPrefab = Make("Item", shop.transform).AddComponent<ShopItemHandler>();
        shop.itemPrefab.txtValue = Label("txtValue", shop.itemPrefab.transform);
        shop.itemPrefab.txtPrice = Label("txtPrice", shop.itemPrefab.transform);
        shop.itemPrefab.button = shop.itemPrefab.gameObject.AddComponent<Button>();
        shop.itemPrefab.gameObject.SetActive(false);
        shop.itemParent = Make("Items", shop.transform).transform;
        shop.videoIcon = Video(shop.transform);

        var notEnough = Popup<NotEnoughCoinPopup>(ui);
        notEnough.videoIcon = Video(notEnough.transform);
        Press("btnShop", notEnough.transform, notEnough.OpenShop);
        var increase = Popup<IncreaseCoinPopup>(ui);
        increase.txtCount = Label("txtCount", increase.transform);
        increase.txtInfo = Label("txtInfo", increase.transform);
        var rate = Popup<RatePopup>(ui);
        Press("btnRate", rate.transform, rate.Rate);
        var notify = Popup<NotifyPopup>(ui);
        notify.txtMessage = Label("txtMessage", notify.transform);
        var services = Popup<GameServicePopup>(ui);
        Press("btnLeaderboard", services.transform, services.OpenLeaderboard);
        Press("btnAchievement", services.transform, services.OpenAchievement);
        Upgrade(ui);

        // These two product ids are registered as consumables on the store.
        Make("StoreController", null).AddComponent<StoreController>().consumableProducts.AddRange(new[] { "coin20000", "coin80000" });
        Make("VideoRewardControl", null, typeof(VideoRewardControl));
        Make("GameController", null, typeof(GameController));
        GameObject analytic = Make("GoogleAnalytic", null);
        var tracker = analytic.AddComponent<GoogleAnalytic>();
        tracker.googleAnalytics = analytic.AddComponent<GoogleAnalyticsV4>();
        tracker.androidTrackingCode = "UA-0000000-1";
        var admob = Make("Admob", null).AddComponent<Admob>();
        admob.bannerUnitId = "test-banner";
        admob.interstitialUnitId = "test-interstitial";
        admob.nativeAdUnitId = "test-native";
        admob.testDeviceList = new List<string> { "TEST-DEVICE" };
        Make("FBHandler", null, typeof(FBHandler));
        Make("GoogleGameService", null, typeof(GoogleGameService));
        // Three level markers, roadmark_1 to roadmark_3, each with a TouchLevel that touch
        // commands can reach by name.
        for (int i = 1; i <= 3; i++)
        {
            Make("roadmark_" + i, null, typeof(TouchLevel));
        }
        Make("UICAM", null, typeof(SceneFader));
        // Roots wake in the order they were made, so UIController.Awake sets Instance before the
        // service objects made after it wake.
        Wake();
    }

    static void Upgrade(GameObject ui)
    {
        var panel = Make("PanelUpgrade", ui.transform).AddComponent<PanelUpgrade>();
        // Stays inactive until opened, so Pick, which finds only active objects, cannot reach its
        // cells before then.
        panel.gameObject.SetActive(false);
        Press("btnClose", panel.transform, panel.OnClick);
        // A 4 by 3 grid named by row and column, such as "PanelUpgrade/2/3". This is the shape of
        // GameData's upstates, needstars, needlevels and upIllus.
        for (int row = 1; row <= 4; row++)
        {
            GameObject line = Make(row.ToString(), panel.transform);
            for (int col = 1; col <= 3; col++)
            {
                GameObject cell = Make(col.ToString(), line.transform, typeof(Image));
                // cell is declared inside the loop body, so each lambda passes its own cell rather
                // than the last one made.
                Press(cell, () => panel.OnTouchIcon(cell));
                Make("icon", cell.transform, typeof(Image));
                Label("txtStar", Make("nstar", cell.transform, typeof(Image)).transform);
            }
        }
        panel.Detail = Make("Detail", panel.transform);
        panel.btnConfirm = Press("btnConfirm", panel.Detail.transform, panel.OnClick);
        panel.btnConfirm.AddComponent<Image>();
        panel.tip1 = Label("tip1", panel.Detail.transform);
        panel.tip2 = Label("tip2", panel.Detail.transform);
        panel.DetailIcon = Make("DetailIcon", panel.Detail.transform).AddComponent<Image>();
    }

    public static void Game()
    {
        Make("sky", null, typeof(SpriteRenderer), typeof(Sky));
        GameObject wall = Make("wall", Make("wallroot", null, typeof(Animator)).transform);
        // PanelGameOver is a child of wall and starts inactive, hidden until something activates
        // it.
        wall.AddComponent<Wall>().PanelGameOver = Make("PanelGameOver", wall.transform);
        wall.GetComponent<Wall>().PanelGameOver.AddComponent<Image>();
        wall.GetComponent<Wall>().PanelGameOver.SetActive(false);
        Make("pbrhp", null, typeof(Image));
        Make("expbarpb", null, typeof(Image));
        Label("hearthpTxt", null);
        Label("expTxt", null);
        Make("hero", null);
        var hpText = Make("HpText", null).AddComponent<HpText>();
        // The damage-number template is inactive; HpText.spawnText clones it and activates each
        // copy.
        hpText.template = Label("hpNumber", hpText.transform).gameObject;
        hpText.template.SetActive(false);
        Make("congleveuptxt", Make("congleveup", null, typeof(Animator), typeof(SpriteRenderer)).transform, typeof(SpriteRenderer));
        Make("ground", null, typeof(Ground));
        // Tagged MainCamera so that Camera.main can find it.
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";

        var right = Make("RightSection", null).AddComponent<RightSection>();
        var magics = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Make("slot" + (i + 1), right.transform);
            for (int j = 1; j <= 3; j++)
            {
                Make("icon" + j, slot.transform);
            }
            Make("lock", slot.transform);
            Image magic = magics[i] = Make("magic", slot.transform).AddComponent<Image>();
            // magic is a fresh variable on each iteration, so each slot's button passes
            // RightSection.OnClick its own Image.
            Press(magic.gameObject, () => right.OnClick(magic));
        }
        right.magic1 = magics[0];
        right.magic2 = magics[1];
        right.magic3 = magics[2];
        Make("aimer", null).transform.position = new Vector3(0, -1.5f);

        // Each spell root gets a SpriteRenderer, an Animator and its script; Magic.play and
        // IceBurge.ground drive it through the Animator.
        var spells = new[] { ("icemagic_1", typeof(IceMagic1)), ("iceburg_ori", typeof(IceBurge)), ("magic_fire1", typeof(FireMagic)), ("magic_thunder", typeof(ThunderMagic)), ("magic_storm", typeof(ThunderStorm)) };
        foreach (var (name, script) in spells)
        {
            Make(name, null, typeof(SpriteRenderer), typeof(Animator), script).transform.position = new Vector3(100, 100);
        }
        Wake();
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name);
        // A root is deactivated before any component is added, and a child is parented before its
        // components are added, so no Awake or OnEnable runs until Wake.
        if (parent == null)
        {
            g.SetActive(false);
            built.Add(g);
        }
        g.transform.SetParent(parent);
        foreach (Type t in components)
        {
            g.AddComponent(t);
        }
        return g;
    }

    static void Wake()
    {
        built.ForEach(g => g.SetActive(true));
        built.Clear();
    }

    static T Popup<T>(GameObject ui) where T : Popup
    {
        var popup = Make(typeof(T).Name, ui.transform).AddComponent<T>();
        // Popups start inactive; Element.Show activates one, and OnEnable then calls OnShow.
        popup.gameObject.SetActive(false);
        Press("btnClose", popup.transform, popup.Close);
        return popup;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Press(GameObject g, UnityAction action)
    {
        g.AddComponent<Button>().onClick.AddListener(action);
        return g;
    }

    static GameObject Press(string name, Transform parent, UnityAction action)
    {
        return Press(Make(name, parent), action);
    }

    /// <summary>
    /// This overload passes the handler the button's own object, so one handler can tell which of
    /// several buttons was pressed.
    /// </summary>
    static GameObject Press(string name, Transform parent, Action<GameObject> onClick)
    {
        GameObject g = Make(name, parent);
        return Press(g, () => onClick(g));
    }

    static VideoIcon Video(Transform parent)
    {
        var icon = Make("VideoIcon", parent).AddComponent<VideoIcon>();
        icon.txtCoinValue = Label("txtCoinValue", icon.transform);
        Press("btnVideo", icon.transform, icon.OnClick);
        return icon;
    }
}
