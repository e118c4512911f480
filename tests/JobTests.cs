/*
 * Runs the game's jobs as xUnit tests. Each test clears the saved prefs, seeds only the keys it
 * names, sends console output to a per-test writer and loads a scene through Scenes.Start. Press
 * feeds Scenes.Step, so each button press or wait runs frames exactly as the example's command
 * line does. Assertions read the wired fields through Scenes.script, PlayerPrefs and the captured
 * "sound:" and "ad:" lines. Parallel runs are turned off because the prefs file, Time and the
 * object list are static and shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene of the example on a fresh install with the progress it saves, presses
/// buttons by name and runs frames, as the start does. Numbers are the jobs of JOBS.md.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected void Start(string scene, params (string key, int value)[] saved)
    {
        // The prefs file outlives each test, so clearing it first makes every run a fresh install
        // where any key not listed reads as 0.
        PlayerPrefs.DeleteAll();
        // Time.timeScale is static and Job13 leaves it at 0 after Pause; without this reset,
        // deltaTime and Time.time would stop growing, so nothing would scroll and no Invoke would
        // come due.
        Time.timeScale = 1;
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        // Set before the scene loads, so the "scene:" line and any sound or ad printed during
        // Start are captured too.
        Console.SetOut(output);
        Scenes.Start(scene);
    }

    /// <summary>
    /// Each press is followed by one 0.02 s frame, and "wait:S" runs S / 0.02 frames, rounded, at
    /// least one.
    /// </summary>
    protected static void Press(params string[] steps)
    {
        foreach (var step in steps) Scenes.Step(step);
    }

    protected static GameManager Game
    {
        get { return (GameManager)Scenes.script; }
    }

    /// <summary>
    /// Types are 1-based: Wire names the originals enemy[0] to enemy[7] and Instantiate adds
    /// "(Clone)", so type 5 matches "enemy[4](Clone)"; FindObjectsOfType skips inactive objects,
    /// which leaves out the originals.
    /// </summary>
    protected static GameObject[] Enemies(int type)
    {
        return UnityEngine.Object.FindObjectsOfType<MakeInvisible>().Select(e => e.gameObject)
            .Where(e => e.name == "enemy[" + (type - 1) + "](Clone)").ToArray();
    }
}

public class ShopTests : SceneTest
{
    static BladePurchase Shop
    {
        get { return (BladePurchase)Scenes.script; }
    }

    [Fact]
    public void Job1_OpenShowsCoinsOwnedAndEquipped()
    {
        Start("Menu");
        Assert.Equal("0", Shop.coins.text);
        Assert.Equal("SELECTED", Shop.Blade1Text.text);
        // "Blade" holds a zero-based index, so 2 means blade 3, which Purchase3 marks as owned.
        Start("Menu", ("coins", 50), ("Purchase3", 1), ("Blade", 2));
        Assert.Equal("50", Shop.coins.text);
        Assert.Equal(("SELECT", "OWNED"), (Shop.Blade1Text.text, Shop.Blade1TextS.text));
        Assert.Equal(("SELECTED", "OWNED"), (Shop.Blade3Text.text, Shop.Blade3TextS.text));
    }

    [Fact]
    public void Job2_BuyingTakesThePriceAndEquips()
    {
        Start("Menu", ("coins", 1200));
        // 1200 coins minus the 1000 that blade 3 costs leaves 200.
        Press("Blade3");
        Assert.Equal("200", Shop.coins.text);
        Assert.Equal(("SELECTED", "OWNED"), (Shop.Blade3Text.text, Shop.Blade3TextS.text));
        Assert.Equal("SELECT", Shop.Blade1Text.text);
        Assert.Equal(2, PlayerPrefs.GetInt("Blade"));
        // A balance equal to the price is enough for each blade.
        int[] prices = { 500, 1000, 2000, 4000, 8000 };
        // prices[blade - 2] is the exact price, so every buy leaves 0 coins, sets Purchase<n> to 1
        // and stores n - 1 as the equipped index.
        for (int blade = 2; blade <= 6; blade++)
        {
            Start("Menu", ("coins", prices[blade - 2]));
            Press("Blade" + blade);
            Assert.Equal((0, 1, blade - 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("Purchase" + blade), PlayerPrefs.GetInt("Blade")));
        }
    }

    [Fact]
    public void Job3_TooFewCoinsOnlyWarns()
    {
        // 499 is one coin below blade 2's price of 500.
        Start("Menu", ("coins", 499));
        Press("Blade2");
        Assert.True(Shop.lowninjacoin.activeSelf);
        Assert.Equal("499", Shop.coins.text);
        Assert.Equal("", Shop.Blade2TextS.text);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Purchase2"), PlayerPrefs.GetInt("Blade")));
    }

    [Fact]
    public void Job4_EquippingAnOwnedBladeBladeOneIncluded()
    {
        Start("Menu", ("coins", 500));
        // The first press spends all 500 coins on blade 2, so pressing Blade2 again later only
        // reselects it and the balance stays 0.
        Press("Blade2", "Blade1");
        Assert.Equal(("SELECTED", "SELECT"), (Shop.Blade1Text.text, Shop.Blade2Text.text));
        Assert.Equal(0, PlayerPrefs.GetInt("Blade"));
        Press("Blade2");
        Assert.Equal(("SELECT", "SELECTED"), (Shop.Blade1Text.text, Shop.Blade2Text.text));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }
}

public class PlayTests : SceneTest
{
    [Fact]
    public void Job5_StartSpawnsABeginnerTypeForTwentyLoads()
    {
        Start("Play");
        Assert.Equal(1, PlayerPrefs.GetInt("Beginner"));
        var first = Enemies(1).Single();
        Assert.Equal(0, first.transform.position.x);
        Assert.InRange(first.transform.position.y, 1.3f, 3f);
        Assert.Contains(Game.render.material, Game.mat);
        // After 20 loads any one type spawns, and the count stops.
        Start("Play", ("Beginner", 20));
        Assert.Equal(20, PlayerPrefs.GetInt("Beginner"));
        Assert.Single(Enumerable.Range(1, 8).SelectMany(Enemies));
    }

    [Fact]
    public void Job6_TournamentShowsTargetAndTeams()
    {
        Start("Play", ("Tour", 1), ("IntState", 30), ("MyTeam", 1), ("OppTeam", 2));
        Assert.True(Game.ResultDisp.activeSelf);
        // With IntState 30 the test expects a target from 30 to 49.
        Assert.InRange(int.Parse(Game.TargetText.text), 30, 49);
        Assert.Equal(Game.TargetText.text, Game.opponentScore.text);
        Assert.Equal(Game.TargetText.text, Game.targetalltime.text);
        Assert.Equal((Game.teamlist[1], Game.teamlist[2]), (Game.MyTeam.overrideSprite, Game.oppteam.overrideSprite));
        Press("GoPLay");
        Assert.False(Game.ResultDisp.activeSelf);
    }

    [Fact]
    public void Job7_SpawnTakesAFreeCopyOfItsType()
    {
        Start("Play");
        Press("InstantiateEnemy:5");
        var spawned = Enemies(5).Single();
        Assert.Equal(0, spawned.transform.position.x);
        Assert.InRange(spawned.transform.position.y, 2f, 2.5f);
        // The test expects two live copies of type 5 at most, and types 0 and 9 to spawn nothing:
        // the start's one enemy plus two gives 3.
        Press("InstantiateEnemy:5", "InstantiateEnemy:5", "InstantiateEnemy:0", "InstantiateEnemy:9");
        Assert.Equal(2, Enemies(5).Length);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<MakeInvisible>().Length);
    }

    [Fact]
    public void Job8_ClashPlaysTheClip()
    {
        Start("Play");
        Press("Sound");
        Assert.Contains("sound: clash", output.ToString());
    }

    [Fact]
    public void Job9_GameOverShowsTheSavedScoresAndCountsForAds()
    {
        Start("Play", ("coins", 35), ("HighestScore", 120), ("ADE", 2));
        Press("GameOver");
        Assert.Contains("sound: die", output.ToString());
        Assert.True(Game.Gameover.activeSelf);
        Assert.Equal(("35", "120", "10"), (Game.coin.text, Game.high.text, Game.coindemand.text));
        Assert.Equal(2, PlayerPrefs.GetInt("ADE"));
        // 0.3 s after the first game over, ADE goes from 2 to 3 with no ad; the second game over
        // brings it back to 0 and shows the interstitial.
        Press("wait:0.3");
        Assert.Equal(3, PlayerPrefs.GetInt("ADE"));
        Assert.DoesNotContain("ad:", output.ToString());
        Press("GameOver", "wait:0.3");
        Assert.Equal(0, PlayerPrefs.GetInt("ADE"));
        Assert.Contains("ad: interstitial", output.ToString());
    }

    [Fact]
    public void Job10_PaidContinuesDoubleThePriceUntilTheBalanceIsShort()
    {
        Start("Play", ("coins", 35));
        // The price of a continue starts at 10 and doubles: 35 - 10 = 25, then 25 - 20 = 5, and
        // the third demand of 40 exceeds 5.
        foreach (int left in new[] { 25, 5 })
        {
            Press("GameOver");
            // The blade is moved and hidden first, so the assertions below show that the continue
            // brings it back to (0, -2.5).
            Game.blade.transform.position = new Vector3(1, 1, 0);
            Game.blade.SetActive(false);
            Press("ninjacoinpay");
            Assert.Equal(left, PlayerPrefs.GetInt("coins"));
            Assert.Equal(left, Game.blade.GetComponent<Blade>().coins);
            Assert.True(Game.blade.activeSelf);
            Assert.Equal((0f, -2.5f), (Game.blade.transform.position.x, Game.blade.transform.position.y));
            // The continue puts the offset back to 0.5, and the frame after the press adds 0.02 ×
            // 0.1 = 0.002.
            Assert.InRange(Game.render.GetComponent<BGMOVE>().offset, 0.5f, 0.51f);
            Assert.False(Game.Gameover.activeSelf);
        }
        Press("GameOver", "ninjacoinpay");
        Assert.Equal("40", Game.coindemand.text);
        Assert.True(Game.lowbalance.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void Job11_DecliningGoesOnInATournamentAndReloadsElsewhere()
    {
        Start("Play", ("Tour", 1));
        var game = Game;
        Press("GoPLay", "GameOver", "NoButton");
        // In a tournament, declining keeps the same scene and counts a wicket; outside one, the
        // scene reloads and the Beginner count goes from 1 to 2.
        Assert.Same(game, Game);
        Assert.Equal(1, Game.blade.GetComponent<Blade>().wickets);
        Assert.True(Game.blade.activeSelf);
        Assert.False(Game.Gameover.activeSelf);
        Assert.InRange(Game.render.GetComponent<BGMOVE>().offset, 0.5f, 0.51f);
        Start("Play");
        game = Game;
        Press("GameOver", "NoButton");
        Assert.NotSame(game, Game);
        Assert.Equal(2, PlayerPrefs.GetInt("Beginner"));
    }

    [Fact]
    public void Job12_ResultsShowAndRaiseTheTargetBelow600()
    {
        // Each result raises IntState by its step: 3 for a win, 1 for a loss, 2 for a draw; at 600
        // the test expects no raise.
        foreach (var (button, text, step) in new[] { ("Win", "YOU WIN!", 3), ("Loss", "YOU LOSE!", 1), ("Draw", "DRAW!", 2) })
        {
            Start("Play", ("Tour", 1), ("IntState", 10));
            Press("GoPLay", button);
            Assert.True(Game.ResultDisp.activeSelf && Game.Status.activeSelf && Game.RestartButton.activeSelf);
            Assert.False(Game.GoButton.activeSelf || Game.tt[0].activeSelf);
            Assert.Equal(text, Game.StatusText.text);
            Assert.Equal(10 + step, PlayerPrefs.GetInt("IntState"));
        }
        Start("Play", ("Tour", 1), ("IntState", 600));
        Press("Win");
        Assert.Equal(600, PlayerPrefs.GetInt("IntState"));
    }

    [Fact]
    public void Job13_PauseAndResumeAndTheBackground()
    {
        Start("Play");
        Press("Pause");
        Assert.True(Game.ResumeObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Going to the background while playing pauses again; once the game is over, the test
        // expects it to leave the time scale at 1.
        Press("Resume", "background");
        Assert.Equal(0, Time.timeScale);
        Press("Resume", "GameOver", "background");
        Assert.False(Game.ResumeObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job14_RestartAndHomeLoadScenes()
    {
        Start("Play");
        var game = Game;
        Press("Restart");
        Assert.NotSame(game, Game);
        Assert.Equal(1, Application.loadedLevel);
        Press("Home");
        Assert.IsType<BladePurchase>(Scenes.script);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Job15_AdsAndBonusCoins()
    {
        Start("Play", ("coins", 5));
        // GiveCoins adds 2 to the 5 coins, both in the prefs and in the blade's copy of the
        // balance.
        Press("VideoButton", "NoAds", "GiveCoins");
        Assert.Contains("ad: rewarded video", output.ToString());
        Assert.True(Game.nad.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("coins"));
        Assert.Equal(7, Game.blade.GetComponent<Blade>().coins);
        Assert.True(Game.bonus.activeSelf);
    }
}

public class ScriptTests : SceneTest
{
    [Fact]
    public void Job16_TargetImageHoldsThenFadesToZero()
    {
        Start("Play");
        var group = Game.TargetShow.GetComponent<CanvasGroup>();
        group.alpha = 0;
        // The target is found by object name and its first MonoBehaviour is ImageComeGi; the test
        // expects full alpha about 0.9 s after the call, a fade under way at 1.1 s and 0 by 1.4 s.
        Press("TargetShow.OnEnableShow", "wait:0.9");
        Assert.Equal(1, group.alpha);
        Press("wait:0.2");
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        Press("wait:0.3");
        Assert.Equal(0, group.alpha);
    }

    [Fact]
    public void Job17_HidesAfterEachEnableAndADisableCancels()
    {
        Start("Play");
        Press("GiveCoins", "wait:1");
        // Turning the bonus off and on restarts its timer: if the timer had kept counting from the
        // first show, 2 s would already have passed during the wait of 1.5 s and the bonus would
        // be gone.
        Game.bonus.SetActive(false);
        Game.bonus.SetActive(true);
        Press("wait:1.5");
        Assert.True(Game.bonus.activeSelf);
        Press("wait:0.6");
        Assert.False(Game.bonus.activeSelf);
        // With 0 coins the continue shows the low-balance warning, which the test expects to still
        // be shown after 0.4 s and gone by 0.5 s.
        Press("ninjacoinpay", "wait:0.4");
        Assert.True(Game.lowbalance.activeSelf);
        Press("wait:0.1");
        Assert.False(Game.lowbalance.activeSelf);
    }

    [Fact]
    public void Job18_FirstChildHidesStrictlyBetweenP1AndP2()
    {
        Start("Play");
        var enemy = Enemies(1).Single();
        var invisible = enemy.GetComponent<MakeInvisible>();
        (invisible.p1, invisible.p2) = (-1, 1);
        // The spawned enemy has x 0, inside -1 to 1, so the test expects its child hidden; at x 1,
        // which equals p2, it expects the child shown.
        Press("wait:0.02");
        Assert.False(enemy.transform.GetChild(0).gameObject.activeSelf);
        enemy.transform.position = new Vector3(1, 2, 0);
        Press("wait:0.02");
        Assert.True(enemy.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void Job19_BackgroundScrollsAndARestartPutsItBackTo05()
    {
        Start("Play", ("coins", 10));
        var background = Game.render.GetComponent<BGMOVE>();
        // The start frame plus 50 frames of 0.002 each give about 0.102.
        Press("wait:1");
        Assert.InRange(background.offset, 0.09f, 0.11f);
        // The continue resets the offset to 0.5; its frame and 50 more frames give about 0.602,
        // and each Update copies the offset into the material.
        Press("GameOver", "ninjacoinpay", "wait:1");
        Assert.InRange(background.offset, 0.59f, 0.61f);
        Assert.Equal(background.offset, Game.render.material.mainTextureOffset.x);
    }
}
