using System.Linq;
using UnityEngine;
using Xunit;

// The end of a run: the win and lose screens, their buttons and the best score.
public class EndgameTests : GameTest
{
    // The title, then a NORMAL run under way.
    void StartRun()
    {
        Launch();
        Tap("StartTabbed");
        Tap("NormalTabbed");
        Engine.Run(10);
    }

    // The host's end of the run (the last kill, or the buy-life screen running out).
    static void End(string type)
    {
        Engine.Send(Engine.FindAny("EndgameNotification"), "Activate", type);
        Engine.Step();
    }

    static int Interstitials => AdService.shown.Count(s => s == "ChartBoost interstitial");

    [Fact]
    public void WinBanksTheCoinsReportsTheAchievementAndMeetsTheObjectives()
    {
        PlayerPrefs.SetInt("Coin", 50);
        StartRun();
        for (int wave = 0; wave < 3; wave++)
        {
            End("WIN");
            Tap("CGM_pause_next");
            Engine.Run(3);
        }
        Assert.Equal(3, Control.sceneId);
        Assert.Empty(CGMGameCenter.Instance().achievements);

        Control.coinGet = 100;
        Control.score = 500;
        End("WIN");
        Assert.True(EndgameNotification.instance.isAppear);
        Assert.True(EndgameNotification.instance.win.active);
        Assert.False(EndgameNotification.instance.lose.active);
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(new[] { "ACHIEVEMENT_1STPLAY3_NORMAL 100" }, CGMGameCenter.Instance().achievements);
        // Wave 4 cleared with 500 points and 100 coins meets all three objectives of level 1.
        Assert.Equal(2, PlayerPrefs.GetInt("ObjectiveLevel"));
        Assert.True(UserData.Instance().GetUnlockBall(100));
        // Four wins: the interstitial on the first only; the banner after.
        Assert.Equal(1, Interstitials);
        Assert.Contains("MoPub banner", AdService.shown);
    }

    [Fact]
    public void LoseKeepsTheBestScoreShowsTheRankingAndRefusesNext()
    {
        PlayerPrefs.SetInt("HISCORE", 800);
        StartRun();
        Vector3 camera = MoveCam.instance.transform.position;
        Control.score = 300;
        Control.coinGet = 20;
        Control.moneyReward = 5;
        End("LOSE");

        Assert.True(EndgameNotification.instance.lose.active);
        Assert.False(EndgameNotification.instance.win.active);
        Assert.Equal(0, Control.moneyReward);
        Assert.NotEqual(camera, MoveCam.instance.transform.position);
        Assert.Equal(20, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(800, PlayerPrefs.GetInt("HISCORE"));
        Assert.Equal(new[] { "LEADERBOARD_NORMALMODE 800" }, CGMGameCenter.Instance().leaderboards);
        Assert.NotNull(GameObject.Find("RankingGroup(Clone)"));
        Assert.Empty(CGMGameCenter.Instance().achievements);
        Assert.Equal(0, Interstitials);

        // Next is hidden and untappable, and the screen refuses it even when asked.
        GameObject next = Engine.FindAny("CGM_pause_next");
        Assert.False(next.active);
        Assert.False(next.GetComponent<Collider>().enabled);
        next.GetComponent<CGMButton>().Tap();
        Engine.Send(EndgameNotification.instance.gameObject, "EndgameNextTabbed", null);
        Engine.Run(3);
        Assert.Equal(0, Control.sceneId);
        Assert.True(EndgameNotification.instance.isAppear);
    }

    [Fact]
    public void NextRestartAndTitle()
    {
        StartRun();
        End("WIN");
        Control.coinGet = 40;
        Tap("CGM_pause_next");
        Assert.Equal(1, Control.sceneId);
        Assert.Equal(0, Control.coinGet);
        Assert.False(EndgameNotification.instance.isAppear);
        Engine.Run(3);
        Assert.Equal(0.8f, SoundBank.soundBank.audioSource.volume);

        // After a win (no ranking opened), Restart goes back to wave 1 with a fresh round.
        End("WIN");
        Control.score = 200;
        Control.life = 1;
        Control.coinGet = 40;
        Tap("EndgameRestartTabbed");
        Assert.Equal(0, Control.sceneId);
        Assert.Equal(0, Control.coinGet);
        Assert.Equal(Control.startLife, Control.life);
        Engine.Run(4);
        Assert.Equal(0, Control.score);
        Assert.True(CannonSpawn.instance.gameObject.active);
        Assert.False(LoadScreen.instance.loading.active);
        Assert.Equal(0.8f, SoundBank.soundBank.audioSource.volume);

        // The buttons wait while the lose screen's hint is up, and while the coins popup (the shop state) is open.
        End("LOSE");
        Assert.NotNull(GameObject.Find("RankingGroup(Clone)"));
        Tap("EndgameRestartTabbed");
        Assert.True(EndgameNotification.instance.isAppear && Control.hintShow);
        Tap("HintCloseTabbed");
        Assert.False(Control.hintShow || Engine.FindAny("HintPopup(Clone)") != null);
        Tap("EndgameCoinsTabbed");
        Assert.NotNull(GameObject.Find("BuyCoinInstance(Clone)"));
        Tap("EndgameRestartTabbed");
        Assert.True(EndgameNotification.instance.isAppear);
        Tap("BuyCoinClose");
        Tap("EndgameRestartTabbed");
        Assert.False(EndgameNotification.instance.isAppear);
        Assert.Null(GameObject.Find("RankingGroup(Clone)"));
        Engine.Run(4);

        // The third restart or title tap asks for an interstitial; Title reloads to the main menu.
        End("LOSE");
        Assert.Equal(1, Interstitials);
        Tap("HintCloseTabbed");
        Tap("EndgameTitleTabbed");
        Assert.Equal(2, Interstitials);
        Assert.Equal(0, Control.restartCount);
        Assert.Equal(GameState.MAINMENU, Control.state);
        Engine.Run(2);
        Assert.Equal(TRACK_STATE.TITLE, Control.trackState);
        Assert.True(MainMenuNotification.instance.isAppear);
    }

    [Fact]
    public void HighScoreStoresTheFirstEvenIfZeroThenKeepsTheLarger()
    {
        Launch();
        EndgameNotification end = EndgameNotification.instance;
        Assert.False(PlayerPrefs.HasKey("HISCORE"));
        Assert.Equal(0, end.SetHighScore(0));
        Assert.True(PlayerPrefs.HasKey("HISCORE"));
        Assert.Equal(40, end.SetHighScore(40));
        Assert.Equal(40, end.SetHighScore(10));
        Assert.Equal(40, end.SetHighScore(40));
        Assert.Equal(40, PlayerPrefs.GetInt("HISCORE"));
    }
}
