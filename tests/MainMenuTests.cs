/*
 * Taps each title-screen button on a launched game and checks the state it leaves: mute flags and
 * icons, coins paid for links and social pages, sub-screens that take touch from the menu and give
 * it back, and the objective check at launch. Reward flags are checked again after UserData's
 * cached instance is cleared and the game relaunched, so they must come from saved data. Small
 * helpers read the menu singleton and the coin count, and report whether any of a set of reward
 * markers is still active.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    static MainMenuNotification Main => MainMenuNotification.instance;
    static int Coins => UserData.Instance().GetCoins();
    /// <summary>
    /// True when at least one given object is active, so an expected false means every listed coin
    /// marker was hidden.
    /// </summary>
    static bool Shown(params GameObject[] all) => System.Array.Exists(all, g => g.activeSelf);

    [Fact]
    public void SoundHitTogglesMuteIconAndSources()
    {
        Launch();
        Tap("SoundHit");
        Assert.True(Control.mute && SoundBank.soundBank.audioSource.mute && MainAudioSource.mainAudioSource.mute);
        // Both the normal and the selected sprite switch to the off frame, so the button looks
        // muted in either state.
        Assert.Equal("menu_sound_off.png menu_sound_off.png", Main.soundCGMMenu.normalSprite.frame + " " + Main.soundCGMMenu.selectedSprite.frame);
        Tap("SoundHit");
        Assert.False(Control.mute || SoundBank.soundBank.audioSource.mute || MainAudioSource.mainAudioSource.mute);
        Assert.Equal("menu_sound_on.png", Main.soundCGMMenu.normalSprite.frame);
    }

    [Fact]
    public void LinkAndSocialRewardsPayOnceSavedAndReloaded()
    {
        string[] hits = { "ValvivexTwitterHit", "ValvivexFacebookHit", "BulkTwitterHit", "BulkFacebookHit" };
        Launch();
        Tap("SocialHit");
        // Each social link is tapped twice. A total of 800 after these eight taps shows that a
        // link pays only on its first tap.
        foreach (string hit in hits) { Tap(hit); Tap(hit); }
        Assert.EndsWith("facebook.com/samplepublisher", Application.lastURL);
        Assert.Equal(800, Coins);
        SocialNotification s = SocialNotification.instance;
        Assert.False(Shown(s.valvivexTWCoins, s.valvivexFBCoins, s.bulkTWCoins, s.bulkFBCoins));
        Tap("ExitSocialTabbed");
        // RategameHit is tapped twice here too, yet Twitter, Facebook and rating together take the
        // total only from 800 to 1000.
        foreach (string hit in new[] { "TwitterHit", "FacebookHit", "RategameHit", "RategameHit" }) Tap(hit);
        Assert.EndsWith("to=rategame", Application.lastURL);
        Assert.Equal(1000, Coins);
        Assert.False(Main.rateGameCoins.activeSelf);
        Tap("YoutubeHit");
        // YoutubeHit comes first, and the last URL is still the YouTube one afterwards, so
        // MoregameHit leaves Application.lastURL as it was.
        Tap("MoregameHit");
        Assert.EndsWith("to=youtube", Application.lastURL);

        // The next start: UserData loads the saved flags.
        typeof(UserData).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Launch();
        Assert.False(Shown(Main.twitterCoins, Main.facebookCoins, Main.rateGameCoins));
        foreach (string hit in new[] { "TwitterHit", "FacebookHit", "RategameHit", "SocialHit" }) Tap(hit);
        foreach (string hit in hits) Tap(hit);
        s = SocialNotification.instance;
        Assert.False(Shown(s.valvivexTWCoins, s.valvivexFBCoins, s.bulkTWCoins, s.bulkFBCoins));
        // Coins stay at 1000: tapping every link again pays nothing once the flags come back from
        // storage.
        Assert.Equal(1000, Coins);
    }

    [Fact]
    public void SocialHitSlidesInAndExitGivesTouchBack()
    {
        Launch();
        Tap("SocialHit");
        Engine.Run(1);
        SocialNotification s = SocialNotification.instance;
        // One second after the tap, the social panel has slid to y = -0.45, and the menu refuses
        // touch while the panel is open.
        Assert.True(s.gameObject.activeSelf && !Main.allowTouch);
        Assert.Equal(-0.45f, s.transform.position.y, 3);
        Tap("ExitSocialTabbed");
        // Touch comes back at the exit tap itself, before the panel has finished leaving; the
        // panel goes inactive one second later.
        Assert.True(Main.allowTouch);
        Engine.Run(1);
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void ObjectiveHitOpensWindowAndCloseGivesTouchBack()
    {
        Launch();
        Tap("ObjectiveHit");
        Engine.Run(1);
        CGMMenu o = Main.objectiveNotification;
        UI_window window = UI_window.instance;
        Assert.True(o.gameObject.activeSelf && window.gameObject.activeSelf);
        Assert.Equal("OBJECTIVES", window.title.text);
        Assert.Equal(0f, o.transform.position.y, 3);
        Assert.False(Main.allowTouch);
        Tap("WindowClose");
        // isAppear is still true right after the close tap and turns false only once the
        // one-second run lets the objective view leave.
        Assert.True(Main.allowTouch && o.isAppear && !window.gameObject.activeSelf);
        Engine.Run(1);
        Assert.False(o.isAppear || o.gameObject.activeSelf);
    }

    [Fact]
    public void HighscoreHitOpensRankingAndExitDestroysIt()
    {
        Launch();
        Tap("HighscoreHit");
        MainHighscoreNotification h = MainHighscoreNotification.instance;
        Assert.Equal("HighscoreInstance(Clone)", h.name);
        Assert.Same(LeaderBoardButtManager.instance.gameObject, h.rankingGroup);
        Assert.False(TitleMenuNotification.instance.start.activeSelf || Main.allowTouch);
        Tap("HighscoreExitTabbed");
        // Comparing with null uses Unity's overloaded equality, which is true for a destroyed
        // object. This checks that the ranking view and its group were destroyed and that the
        // title's start button and touch came back.
        Assert.True(h == null && h.rankingGroup == null && TitleMenuNotification.instance.start.activeSelf && Main.allowTouch);
    }

    [Fact]
    public void StatisticHitShowsAchievements()
    {
        Launch();
        Tap("StatisticHit");
        Assert.Equal(1, GameCenterManager.instance.achievementsShown);
    }

    [Fact]
    public void CreditBtnOpensAndCloseGivesTouchBack()
    {
        Launch();
        Tap("CreditBtn");
        Assert.True(CreditMenuNotification.instance.gameObject.activeSelf && !Main.allowTouch);
        Tap("CreditClose");
        Assert.True(!CreditMenuNotification.instance.gameObject.activeSelf && Main.allowTouch);
    }

    [Fact]
    public void OpenScreenBlocksTheOtherButtons()
    {
        Launch();
        Application.lastURL = null;
        // With the credits open, every other title button is tapped; none of them may mute, open a
        // view or link, show achievements or pay coins.
        Tap("CreditBtn");
        foreach (string hit in new[] { "SoundHit", "TwitterHit", "FacebookHit", "RategameHit", "YoutubeHit", "SocialHit", "ObjectiveHit", "HighscoreHit", "StatisticHit" })
            Tap(hit);
        Assert.False(Control.mute || Main.objectiveNotification.isAppear || Application.lastURL != null);
        Assert.True(SocialNotification.instance == null && MainHighscoreNotification.instance == null);
        // A sum of 0 here expects both the achievements count and the coins to have stayed at
        // zero.
        Assert.Equal(0, GameCenterManager.instance.achievementsShown + Coins);
    }

    [Fact]
    public void HighscoreAndStatisticWindowsOpenAndHide()
    {
        Launch();
        // The HighscoreNotification is built by hand and given the shared UI_window, so both
        // windows can run through the same loop.
        HighscoreNotification high = new GameObject("Highscore").AddComponent<HighscoreNotification>();
        high.window = UI_window.instance;
        GameObject window = UI_window.instance.gameObject;
        foreach ((CGMMenu w, string title) in new[] { (Main.statisticNotification, "Statistics"), ((CGMMenu)high, "Highscore") })
        {
            // Each window is closed two ways, by the window's close button and by HideUI. Either
            // way, both the window and the shared UI_window must end inactive.
            w.OnAppear();
            Assert.Equal(title, UI_window.instance.title.text);
            Assert.True(w.gameObject.activeSelf && w.isAppear && window.activeSelf);
            Tap("WindowClose");
            Assert.False(w.gameObject.activeSelf || window.activeSelf);
            w.OnAppear();
            w.HideUI();
            Assert.False(w.isAppear || w.gameObject.activeSelf || window.activeSelf);
        }
    }

    static GUIText BonusText => GameObject.Find("ObjectiveCheck").guiText;
    static int Tier => (int)UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()];

    [Fact]
    public void ObjectiveCheckAtLaunchRaisesTierAndPaysOnlyWithAllThreeFlags()
    {
        // Flags Objective01 to Objective03 are saved before launch. The launch check then shows a
        // 100-coin bonus, raises the tier to 2 and saves both values.
        for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("Objective0" + i, 1);
        Launch();
        Assert.True(BonusText.enabled && BonusText.text == "Coin bonus : 100");
        Assert.Equal("2 100", Tier + " " + Coins);
        UserData.Instance().Save();
        Assert.Equal("2 100", PlayerPrefs.GetInt("ObjectiveLevel") + " " + PlayerPrefs.GetInt("Coin"));

        // Two more flags, 04 and 05, are not enough. The second launch hides the bonus text and
        // leaves tier and coins at 2 and 100.
        PlayerPrefs.SetInt("Objective04", 1);
        PlayerPrefs.SetInt("Objective05", 1);
        Launch();
        Assert.False(BonusText.enabled);
        Assert.Equal("2 100", Tier + " " + Coins);
    }

    [Fact]
    public void ObjectiveClearShowsLevelMultiplierBallAndEquipsIt()
    {
        PlayerPrefs.SetInt("ObjectiveLevel", 2);
        Launch();
        Hashtable flags = (Hashtable)UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()];
        // Every objective flag is set directly in UserData's table before CheckClearObjective. At
        // tier 2, the clear screen then shows a score multiplier of 11 and material ball_lv_001,
        // and it equips ball 101.
        foreach (string key in UserData.OBJECTIVEKEY) flags[key] = true;
        ObjectiveControl.Instance().CheckClearObjective();
        ObjectiveClearText clear = Engine.FindAny("ObjectiveClearText(Clone)").GetComponent<ObjectiveClearText>();
        Assert.Equal("2", clear.txtLevel.text);
        Assert.Equal("SCORE X 11", clear.textMultiply.text);
        Assert.Equal("ball_lv_001", clear.ballMatt.material.name);
        Assert.Equal(101, UserData.Instance().GetEquipBall());
    }
}
