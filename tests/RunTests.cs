/*
 * Plays runs in normal and hard mode from the title buttons on the engine clock, sending by hand
 * the events the host sends: a ball hitting an enemy, an enemy reaching the player, and the
 * round's result. The checks cover score and coins per kill, lives and the buy-life screen, boss
 * stages, stage order and ball unlocks, enemy pooling, and the opening of higher difficulties.
 * Static game state in Control, CannonSpawn and UserData is read directly after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// Launch, then Start and Normal on the title. This begins a normal run on stage_00, as
    /// NormalFromTheTitleStartsARun checks.
    /// </summary>
    void StartNormal()
    {
        Launch();
        Tap("StartTabbed");
        Tap("NormalTabbed");
    }

    // The round is won (the host sends it as the last enemy's death would), then Next on the win screen.
    static void WinAndNext(int scene)
    {
        // sceneId is set to the scene just played, and Next moves on from it; WinAndNext(0), for
        // example, leads to scene 1 and stage_01.
        Control.sceneId = scene;
        EndgameNotification.guiResult.Activate("WIN");
        // One step lets the win screen appear before its Next button is tapped.
        Engine.Step();
        Tap("CGM_pause_next");
    }

    static GameObject[] LiveEnemies()
    {
        return GameObject.FindGameObjectsWithTag("Enemy");
    }

    // The host's kill of, or reach by, the first enemy up.
    static void SendToEnemy(string method)
    {
        // Only the first enemy in tag-search order gets the message. The caller must make sure one
        // is live, or the index throws.
        Engine.Send(LiveEnemies()[0], method, null);
        Engine.Step();
    }

    [Fact]
    public void KillsScoreAndPayAndTheLastKillWinsTheStage()
    {
        PlayerPrefs.SetInt("Coin", 700);
        StartNormal();
        // Runs up to 200 half-second steps, killing one live enemy in each, until the end screen
        // appears. The bound ends the loop even if the run never finishes.
        for (int i = 0; i < 200 && !EndgameNotification.instance.isAppear; i++)
        {
            Engine.Run(0.5f);
            if (LiveEnemies().Length > 0) SendToEnemy("OnBallHit");
        }
        Assert.True(EndgameNotification.instance.win.activeSelf);
        Assert.True(CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene == 0);
        Assert.True(Control.coinGet >= 10 * 10);            // ten enemies, 10 or 20 coins each
        Assert.Equal(5 * Control.coinGet, Control.score);   // and five points a coin
        // Coins won are saved at once: the starting 700 plus the run's coinGet.
        Assert.Equal(700 + Control.coinGet, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void ABossStageIsWonOnlyWithItsBoss()
    {
        StartNormal();
        Engine.Run(3);
        WinAndNext(2);
        // About ten seconds into the stage after scene 2, the boss is up. Killing every other
        // enemy empties enemyInScene, but the end screen waits for the boss.
        Engine.Run(10.1f);
        GameObject boss = GameObject.Find("EnemyBoss_01(Clone)");
        foreach (GameObject enemy in LiveEnemies())
            if (enemy != boss) Engine.Send(enemy, "OnBallHit", null);
        Assert.Equal(0, CannonSpawn.enemyInScene);
        Assert.False(EndgameNotification.instance.isAppear);
        Engine.Send(boss, "OnBallHit", null);
        Assert.True(EndgameNotification.instance.win.activeSelf);
    }

    [Fact]
    public void AHitLosesALifeUnlessInvulnerableAndTheLastOpensBuyLife()
    {
        PlayerPrefs.SetInt("Cross", 1);
        StartNormal();
        // The run starts with 3 lives, and each reach takes one: 2, 1, 0. The reach that leaves 0
        // sets isLoseLife and opens the buy-life screen.
        for (int life = 2; life >= 0; life--)
        {
            Engine.Run(3);
            SendToEnemy("OnReachPlayer");
            Assert.Equal(life, Control.life);
        }
        Assert.True(Control.isLoseLife && BuyLifeNotification.instance.isAppear);
        Tap("BuyLifeTabbed");   // the bought life is invulnerable for 5 s of play
        Engine.Run(3);
        SendToEnemy("OnReachPlayer");
        Assert.Equal(3, Control.life);
        // The first reach after buying came 3 s in, inside the 5 s, and left 3 lives; at 5.1 s the
        // next reach takes the count to 2.
        Engine.Run(2.1f);
        SendToEnemy("OnReachPlayer");
        Assert.Equal(2, Control.life);
    }

    [Fact]
    public void TheLastEnemyTakingTheLastLifeWinsTheStageOnceALifeIsBought()
    {
        PlayerPrefs.SetInt("Cross", 1);
        StartNormal();
        // Runs until the wave has no enemy left to create, then six more seconds. Every enemy but
        // the first is then killed, so the first one reaching the player is both the last enemy
        // and the last life.
        for (int i = 0; i < 200 && CannonSpawn.monsterCount > 0; i++) Engine.Run(0.5f);
        Engine.Run(6);
        foreach (GameObject enemy in LiveEnemies().Skip(1)) Engine.Send(enemy, "OnBallHit", null);
        Control.life = 1;
        SendToEnemy("OnReachPlayer");
        Assert.True(BuyLifeNotification.instance.isAppear && !EndgameNotification.instance.isAppear);
        // Buying the life lets the stage finish: with no enemy left, the win screen opens straight
        // after.
        Tap("BuyLifeTabbed");
        Assert.True(EndgameNotification.instance.win.activeSelf);
    }

    [Fact]
    public void NothingSpawnsOnTheTitleAfterALostRun()
    {
        StartNormal();
        Engine.Run(4);
        // A forced loss, its hint closed, then back to the title; twelve seconds on the title must
        // spawn no enemy.
        EndgameNotification.guiResult.Activate("LOSE");
        Engine.Step();
        Tap("HintCloseTabbed");
        Tap("EndgameTitleTabbed");
        Engine.Run(12);
        Assert.Empty(LiveEnemies());
    }

    [Fact]
    public void TheLastWavesRewardIsPaidOnce()
    {
        PlayerPrefs.SetInt("Coin", 100);
        StartNormal();
        Engine.Run(3);
        // The last wave, with nothing left to create.
        Control.difficulty = CannonSpawn.instance.lastWave;
        CannonSpawn.monsterCount = 0;
        Control.coinGet = 40;
        // Ten seconds let the spawner finish the last wave and add the run's 40 coins to the saved
        // 100.
        Engine.Run(10);
        Assert.Equal(140, PlayerPrefs.GetInt("Coin"));
        // Starting CoSpawn again over the same state pays once more: 140 plus 40 gives 180.
        CannonSpawn.instance.StartCoroutine(CannonSpawn.instance.CoSpawn());
        Engine.Run(10);
        Assert.Equal(180, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void NormalFromTheTitleStartsARun()
    {
        // With Heart saved as 2, the run starts with 5 lives, against 3 in tests that leave Heart
        // unset.
        PlayerPrefs.SetInt("Heart", 2);
        StartNormal();
        Assert.Equal(GameMode.NORMAL, Control.gameMode);
        Assert.Equal(GameMode.NORMAL, CannonSpawn.gameMode);
        Assert.Equal(GameState.GAME, Control.state);
        Assert.False(TitleMenuNotification.instance.gameObject.activeSelf);
        Assert.False(MainMenuNotification.instance.isAppear);
        Assert.True(IngameMenuNotification.instance.isAppear);
        GameObject stage = GameSceneControl.instance.currentScene;
        Assert.Equal("stage_00(Clone)", stage.name);
        // Asked for before its Awake has run, the scene's own component is found.
        GameSceneControl scenes = GameSceneControl.instance;
        GameSceneControl.instance = null;
        Assert.Same(scenes, GameSceneControl.Instance());
        Assert.Equal("SceneControl", stage.transform.parent.name);
        // The stage's own sky child is gone, and a tempSky object is in the scene instead.
        Assert.Null(stage.transform.FindChild("sky"));
        Assert.NotNull(GameObject.Find("tempSky"));
        Assert.Equal(5, Control.life);
        Assert.Equal(10, CannonSpawn.monsterCount);
        // patternData for the first normal stage holds 0, 1, 2 and 25.
        Assert.Equal(new object[] { 0, 1, 2, 25 }, UserData.Instance().patternData.ToArray());
        Assert.Equal(1, UserData.Instance().GetBallData(BallType.PUSH, BALLUPGRADETYPEKEY.UNLOCK));
        Engine.Run(4);
        Assert.NotEmpty(LiveEnemies());
    }

    [Fact]
    public void NextStageSlidesInWrapsOnEightStagesAndUnlocksItsBall()
    {
        StartNormal();
        Engine.Run(3);
        WinAndNext(0);
        GameSceneControl scenes = GameSceneControl.instance;
        Assert.Equal(1, Control.sceneId);
        Assert.Equal("stage_01(Clone)", scenes.currentScene.name);
        // Right after Next, the new stage sits 96.6 units behind the scene root on z; within 2.1 s
        // it slides to 0.
        Assert.Equal(-96.6f, scenes.currentScene.transform.position.z - scenes.SceneObject.transform.position.z, 2);
        Assert.Equal(1, UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.UNLOCK));
        // Stage 1 brings 12 enemies, and the run is at 3 lives.
        Assert.Equal(12, CannonSpawn.monsterCount);
        Assert.Equal(3, Control.life);
        Engine.Run(2.1f);
        Assert.Equal(0, scenes.currentScene.transform.position.z, 2);
        // Once the slide ends, a single stage and a single tempSky exist among all objects, so the
        // old stage was removed.
        Assert.Single(Engine.AllObjects, o => o.name.StartsWith("stage_"));
        Assert.Single(Engine.AllObjects, o => o.name == "tempSky");
        Assert.Null(scenes.currentScene.transform.FindChild("sky"));

        // Scene 13 plays stage_05, and unlocks nothing: only scenes 0, 1, 2, 4, 5, 6 hold a ball.
        WinAndNext(12);
        Assert.Equal("stage_05(Clone)", scenes.currentScene.name);
        Assert.Equal(0, UserData.Instance().GetBallData(BallType.THUNDER, BALLUPGRADETYPEKEY.UNLOCK));
        Assert.Equal(36, CannonSpawn.monsterCount);
    }

    [Fact]
    public void SpawningTakesEnemiesFromThePoolUntilMonsterCountIsZero()
    {
        StartNormal();
        // Up to 60 one-second runs, until monsterCount, the number of enemies still to create,
        // reaches zero or below.
        for (int i = 0; i < 60 && CannonSpawn.monsterCount > 0; i++)
            Engine.Run(1);
        Assert.True(CannonSpawn.monsterCount <= 0);
        Engine.Run(3);
        GameObject[] enemies = LiveEnemies();
        // monsterCount can end below zero, so the expected number created is 10 minus it rather
        // than a plain 10.
        Assert.Equal(10 - CannonSpawn.monsterCount, enemies.Length);
        Assert.Equal(enemies.Length, CannonSpawn.enemyInScene);
        Assert.All(enemies, e => Assert.Contains(e.name, new[] { "EnemyZombie", "EnemyArmorZombie" }));
        // Every enemy stays near z = 100, and ten more seconds change nothing, so no enemy leaves
        // while none is hit.
        Assert.All(enemies, e => Assert.InRange(e.transform.position.z, 99.4f, 100.6f));
        Engine.Run(10);
        Assert.Equal(enemies.Length, LiveEnemies().Length);

        // Cleared back to the pool, the next stage's enemies are the same objects again.
        int made = Engine.AllObjects.Count(o => o.tag == "Enemy");
        GameSceneControl.instance.ClearScene();
        Assert.Empty(LiveEnemies());
        Assert.Equal(0, CannonSpawn.enemyInScene);
        WinAndNext(0);
        Engine.Run(4);
        Assert.NotEmpty(LiveEnemies());
        Assert.Equal(made, Engine.AllObjects.Count(o => o.tag == "Enemy"));
        Assert.Equal(LiveEnemies().Length, CannonSpawn.enemyInScene);
    }

    [Fact]
    public void BossStagesPlayTheBossMusicAndBringTheBossTenSecondsIn()
    {
        StartNormal();
        // The normal stage plays clip 32, and the boss stage reached by WinAndNext(2) switches to
        // clip 33.
        Assert.Equal(SoundBank.soundBank.sound[32], SoundBank.soundBank.audioSource.clip);
        Engine.Run(3);
        WinAndNext(2);
        Assert.True(CannonSpawn.bossStage);
        Assert.True(Control.bossExists);
        Assert.Equal(SoundBank.soundBank.sound[33], SoundBank.soundBank.audioSource.clip);
        // The boss appears between 9.9 and 10.1 s into the stage.
        Engine.Run(9.9f);
        Assert.Null(Engine.FindAny("EnemyBoss_01(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("EnemyBoss_01(Clone)"));

        // Moving on from scene 6 brings the second boss. Moving on from scene 7 leads to a stage
        // with no boss, and clip 32 returns.
        WinAndNext(6);
        Engine.Run(10.1f);
        Assert.NotNull(GameObject.Find("EnemyBoss_02(Clone)"));
        WinAndNext(7);
        Assert.False(CannonSpawn.bossStage);
        Assert.Equal(SoundBank.soundBank.sound[32], SoundBank.soundBank.audioSource.clip);
    }

    [Fact]
    public void HardOpensAfterANormalSceneAboveEightAndHellAfterAHardOne()
    {
        Launch();
        Tap("StartTabbed");
        // Hard is still locked: the tap leaves the game on the main menu with the mode select
        // open.
        Tap("HardTabbed");
        Assert.Equal(GameState.MAINMENU, Control.state);
        Assert.True(SelectModeNotification.instance.gameObject.activeSelf);
        Tap("NormalTabbed");
        Engine.Run(3);
        // Winning with sceneId 7 leaves Hard locked. Winning with sceneId 8 unlocks it and saves
        // Difficulty1, while Hell stays locked.
        WinAndNext(7);
        Assert.False(UserData.Instance().difficultyUnLocked[1]);
        WinAndNext(8);
        Assert.True(UserData.Instance().difficultyUnLocked[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty1"));
        Assert.False(UserData.Instance().difficultyUnLocked[2]);

        // The win screen is forced again so that its title button leads back to the title.
        EndgameNotification.guiResult.Activate("WIN");
        Engine.Step();
        Tap("EndgameTitleTabbed");
        Engine.Run(1);
        Tap("StartTabbed");
        // Hell stays locked, and Hard now starts a hard run of 15 enemies.
        Tap("HellTabbed");
        Assert.Equal(GameState.MAINMENU, Control.state);
        Tap("HardTabbed");
        Assert.Equal(GameState.GAME, Control.state);
        Assert.Equal(GameMode.HARD, Control.gameMode);
        Assert.Equal(GameMode.HARD, CannonSpawn.gameMode);
        Assert.Equal(15, CannonSpawn.monsterCount);
        Engine.Run(3);
        // Winning a hard scene 8 saves Difficulty2.
        WinAndNext(8);
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty2"));
    }

    [Fact]
    public void EnemiesStillUpWhenTheNextStageStartsAreCountedAgain()
    {
        // A pattern outlives the round: its next enemy walks in on the win screen and is still up after Next.
        StartNormal();
        Engine.Run(3);
        EndgameNotification.guiResult.Activate("WIN");
        // 1.5 s on the win screen lets an enemy of a still-running pattern walk in. After Next it
        // must be counted in enemyInScene, and the next win resets the count to 0.
        Engine.Run(1.5f);
        Assert.NotEmpty(LiveEnemies());
        Tap("CGM_pause_next");
        Engine.Run(4);
        Assert.Equal(LiveEnemies().Length, CannonSpawn.enemyInScene);
        EndgameNotification.guiResult.Activate("WIN");
        Engine.Step();
        Assert.Equal(0, CannonSpawn.enemyInScene);
    }
}
