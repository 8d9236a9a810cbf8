/*
 * Plays the level map and battles through Program.Run commands such as touch, wait, press, popup
 * and send. It then checks GameData, the active scene, UI texts and fills, and the lines the stubs
 * print for animations and audio. Start's argument is the saved PlayerPrefs text, and Output
 * returns and clears everything printed so far.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Counts regex matches, so callers escape the parentheses of (Clone); a pattern such as
    /// (\\(Clone\\))+ also matches clones of clones.
    /// </summary>
    static int Count(string text, string pattern)
    {
        return Regex.Matches(text, pattern).Count;
    }

    [Fact]
    public void MarkerStartsItsLevelOnlyWhenUnlocked()
    {
        // On an empty save, touching the third marker records 3 in cLevel, yet the Map scene stays
        // loaded.
        Start("");
        Run("touch roadmark_3");
        Assert.Equal((3, "Map"), (GameData.getInstance().cLevel, SceneManager.GetActiveScene().name));
        GameObject marker = GameObject.Find("roadmark_1");
        Run("touch roadmark_1");
        Assert.Contains("Audio: click", Output());
        Assert.Equal(1, GameData.getInstance().cLevel);
        Assert.True(marker == null && SceneManager.GetActiveScene().name == "Game");
        // A copy made and destroyed at once must leave MonoPersistent pointing at the first
        // GameController, and must not take the UI with it.
        GameObject service = GameObject.Find("GameController");
        Object.Destroy(Object.Instantiate(service));
        Run("wait 0.02");
        Assert.Same(service.GetComponent<GameController>(), MonoPersistent<GameController>.Instance);
        Assert.True(GameObject.Find("UI") != null);
    }

    [Fact]
    public void MarkerScalesUpAndBackAndIgnoresTouchesWhileLocked()
    {
        Start("levelPassed=1");
        Transform marker = GameObject.Find("roadmark_2").transform;
        // At 0.28 s the marker has grown past 1.9 times; by 0.68 s it is back at 1, to three
        // decimals.
        Run("touch roadmark_2", "wait 0.28");
        Assert.True(marker.localScale.x > 1.9f);
        Run("wait 0.4");
        Assert.Equal(1, marker.localScale.x, 3);
        // With isLock set, touching marker 1 changes nothing, so cLevel stays 2 from the touch
        // above.
        GameData.getInstance().isLock = true;
        Run("touch roadmark_1");
        Assert.Equal((2, "Map"), (GameData.getInstance().cLevel, SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void UpgradeIsBoughtLeftToRightWithStarsAndKept()
    {
        Start("myStar=5 myLevel=2");
        Run("popup PanelUpgrade");
        // With 5 stars at level 2, the row's first slot is green and the second is white with a
        // gray icon; that second slot costs 2 stars.
        Assert.Equal((Color.green, Color.white, Color.gray), (Program.Pick("PanelUpgrade/2/1").GetComponent<Image>().color, Program.Pick("PanelUpgrade/2/2").GetComponent<Image>().color, Program.Pick("PanelUpgrade/2/2/icon").GetComponent<Image>().color));
        Assert.Equal("2", Text("PanelUpgrade/2/2/nstar/txtStar"));
        Run("press PanelUpgrade/2/2");
        Assert.Equal("Upgrade left first", Text("tip2"));
        Run("press PanelUpgrade/2/1");
        Assert.Equal("Level：1\nStar：1\nDetail：Ice: one block", Text("tip1"));
        Assert.True(GameObject.Find("btnConfirm") != null && GameObject.Find("tip2") == null);
        // Confirming spends the first slot's 1 star (5 to 4) and turns the slot yellow.
        Run("press btnConfirm");
        Assert.Equal(Color.yellow, Program.Pick("PanelUpgrade/2/1").GetComponent<Image>().color);
        Assert.Equal(("Upgraded", "4"), (Text("tip2"), Text("CoinInfo/txtStar")));
        Start();
        Assert.Equal(1, GameData.getInstance().upstates[1, 0]);
        // On-screen row 2 is row index 1 of upstates and slot 1 is column 0; rows are joined by #
        // and slots by _.
        Assert.Equal("0_0_0#1_0_0#0_0_0#0_0_0", PlayerPrefs.GetString("upstates"));
        Run("popup PanelUpgrade", "press PanelUpgrade/2/2");
        Assert.Equal(Color.green, Program.Pick("PanelUpgrade/2/2").GetComponent<Image>().color);
        Assert.True(GameObject.Find("btnConfirm") != null);
        // Either level 1, or 1 star against the 2 asked, refuses the second slot.
        GameData.getInstance().myLevel = 1;
        Run("press PanelUpgrade/2/2");
        Assert.Equal("Can't Now", Text("tip2"));
        GameData.getInstance().myLevel = 3;
        GameData.getInstance().myStar = 1;
        Run("press PanelUpgrade/2/2");
        Assert.Equal("Can't Now", Text("tip2"));
    }

    [Fact]
    public void SpellsCoolDownAndCastByUpgradeLevel()
    {
        Start("");
        Run("touch roadmark_1", "wait 0.04");
        // 0.04 s into the battle, slot 1 is about half filled, and presses made then create no
        // spell clone.
        Assert.Equal(0.5f, Fill("slot1/magic"), 1);
        Run("press slot2/magic", "press slot3/magic", "press slot1/magic");
        Assert.DoesNotContain(Host.Objects(true), g => g.name.Contains("(Clone)"));
        Run("wait 2");
        Assert.Equal(0, Fill("slot1/magic"));
        Output();
        // The second press of slot 1 lands in the new cooldown, so only one ice spell plays, at
        // (0, -1.5), and it is gone after 1.1 s.
        Run("press slot1/magic", "press slot1/magic", "press slot2/magic");
        Assert.Equal(1, Count(Output(), "icemagic_1\\(Clone\\): animation play"));
        Assert.True(Fill("slot1/magic") > 0.9f);
        Assert.Equal(new Vector3(0, -1.5f).ToString(), GameObject.Find("icemagic_1(Clone)").transform.position.ToString());
        Run("wait 1.1");
        Assert.True(GameObject.Find("icemagic_1(Clone)") == null);
        // With rows 1 and 3 fully upgraded, one press each of slots 1 and 3 and 6 s of play give 3
        // ice casts, 50 iceburg landings, 3 thunder and 10 storm plays.
        Start("upstates=0_0_0#1_1_1#0_0_0#1_1_1");
        Run("touch roadmark_1", "wait 2.1", "press slot1/magic", "press slot3/magic", "wait 6");
        string printed = Output();
        Assert.Equal(3, Count(printed, "icemagic_1(\\(Clone\\))+: animation play"));
        Assert.Equal(50, Count(printed, "iceburg_ori\\(Clone\\): animation ground"));
        Assert.Equal(3, Count(printed, "magic_thunder(\\(Clone\\))+: animation play"));
        Assert.Equal(10, Count(printed, "magic_storm\\(Clone\\): animation play"));
    }

    [Fact]
    public void WallTakesHitsFallsAndStopsTime()
    {
        Start("");
        Run("touch roadmark_1", "wait 0.1");
        Vector3 camera = Camera.main.transform.position;
        // A hit of 150 on 1200 HP leaves 1050, fills the bar to 1050 / 1200 = 0.875, and shakes
        // the camera for under a second.
        Run("send wall hurt 150 1 2");
        Assert.Equal(("1050/1200", 0.875f, "150"), (Text("hearthpTxt"), Fill("pbrhp"), Text("hpNumber(Clone)")));
        Assert.NotEqual(camera.ToString(), Camera.main.transform.position.ToString());
        Run("wait 1");
        Assert.Equal(camera.ToString(), Camera.main.transform.position.ToString());
        Output();
        // The hit of 2000 drops HP to 0, not below, and the wall falls once; the later hit of 100
        // prints nothing.
        Run("send wall hurt 2000 0 0", "send wall hurt 100 0 0");
        Assert.Equal("wallroot: animation dead\nAudio: wallclapse\n", Output());
        Assert.Equal(("0/1200", true, 0f), (Text("hearthpTxt"), GameData.getInstance().isFail, Time.timeScale));
        Assert.True(GameObject.Find("hero") == null && GameObject.Find("PanelGameOver") != null);
    }

    [Fact]
    public void ExpLevelsTheWallUpAtItsThreshold()
    {
        Start("cExp=1439");
        Run("touch roadmark_1", "wait 0.1");
        // 1439 exp stays under the 1440 needed at level 1.
        Assert.Equal((1, "1439 / 1440"), (GameData.getInstance().myLevel, Text("expTxt")));
        Start("cExp=1500");
        Run("touch roadmark_1", "wait 0.1");
        // 1500 passes 1440. Level 2 keeps the 60 left over, needs 1512 (1440 × 1.05) next, and
        // raises max HP from 1200 to 1300.
        Assert.Equal((2, "60 / 1512", "1300/1300"), (GameData.getInstance().myLevel, Text("expTxt"), Text("hearthpTxt")));
        Assert.Contains("congleveup: animation lup\nAudio: levelup", Output());
        Assert.Equal("Lv2", Text("CoinInfo/txtLevel"));
    }

    [Fact]
    public void BattleIsWonWhenNoEnemyIsLeft()
    {
        Start("");
        // The win comes between 2.0 and 2.2 s after checkwin; then the game-over panel shows and
        // time stops.
        Run("touch roadmark_1", "wait 0.1", "send wall checkwin", "wait 1.9");
        Assert.False(GameData.getInstance().isWin);
        Run("wait 0.2");
        Assert.True(GameData.getInstance().isWin && GameObject.Find("PanelGameOver") != null);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SkyIsOneOfFive()
    {
        Start("");
        Run("touch roadmark_1");
        // The sky sprite is one of sky_1 to sky_5.
        Assert.Matches("^sky_[1-5]$", GameObject.Find("sky").GetComponent<SpriteRenderer>().sprite.name);
    }
}
