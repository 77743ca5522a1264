/*
 * Drives the game's level, menu, loading and sound scenes frame by frame through the Play base
 * class, and checks the visible UI, PlayerPrefs and printed output after each step. Each test
 * starts from a fresh launch through Level or Launch, which rebuilds the scene objects while
 * keeping PlayerPrefs set earlier in the same test. Time moves only through Wait, which runs fixed
 * 1/60-second frames, so every timing assertion counts frames rather than wall-clock time. Buttons
 * are pressed by Click, which sends a message to a named object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 10 to 20: play in a level, the menu's locks, the loading screen, scene changes and sounds.</summary>
public class LevelTests : Play
{
    /// <summary>
    /// Read through a property rather than stored in a field, so each access sees the instance that
    /// is current after the latest launch.
    /// </summary>
    static GameManager Game => GameManager.instance;

    [Fact]
    public void GameOverOpensRateUsEveryThirdTimeRemoveAdsEveryFourthNeverBoth()
    {
        var ui = Level(2);
        var gameOver = ui.GameOverUi.GetComponent<GameOver>();
        // Each tuple holds a game-over count and the expected Rate Us and Remove Ads states. 3 and
        // 12 are multiples of three, 4 is a multiple of four only, and 1 is neither. 12, a
        // multiple of both, checks that only Rate Us shows.
        foreach (var (count, rateUs, removeAds) in new[] { (1, false, false), (3, true, false), (4, false, true), (12, true, false) })
        {
            // Stores one less than the wanted count, because reopening the panel below is expected
            // to raise the counter to count itself.
            PlayerPrefs.SetInt("mCount", count - 1);
            gameOver.RateUsUi.SetActive(false);
            gameOver.RemoveAdsUi.SetActive(false);
            // Turning the panel off and on again reruns its enable handling, which decides the two
            // pop-ups. Both start hidden, so a state left from the previous case cannot pass.
            ui.GameOverUi.SetActive(false);
            ui.GameOverUi.SetActive(true);
            Assert.Equal((rateUs, removeAds), (gameOver.RateUsUi.activeSelf, gameOver.RemoveAdsUi.activeSelf));
        }
    }

    [Fact]
    public void TheHudShowsTheLevelDataAndFollowsPlay()
    {
        var ui = Level(3);
        Game.score = 20;
        Wait(1);

        Assert.Equal("3", ui.LevelNO.text);
        Assert.Equal("5", ui.ArrowCount.text);
        Assert.Equal("Level 3: shoot every apple", ui.HelpText.text);
        Assert.Equal("20", ui.ScoreText.text);
        // Level's 0.1 s plus this 1 s wait is 1.1 s of frames, so 38.9 means Level 3's timer
        // started at 40.0.
        Assert.Equal("38.9", ui.timerText.text);
        // The level label is expected mid-fade, with alpha between 0.2 and 0.5.
        Assert.InRange(ui.Level.color.a, 0.2f, 0.5f);
    }

    [Fact]
    public void Level1HelpShowsOnlyTheFirstTimeLevel16HelpEveryTime()
    {
        var ui = Level(1);
        Wait(1);
        Assert.True(ui.Level1Help.activeSelf);
        // After 1.1 s the timer still reads 50.0, so it stands while the help is open. One second
        // after Got It it reads 49.0.
        Assert.Equal("50.0", ui.timerText.text);
        Click("InGameUI", "OnGotIt");
        Wait(1);
        Assert.False(ui.Level1Help.activeSelf);
        Assert.Equal("49.0", ui.timerText.text);

        // A fresh launch keeps PlayerPrefs, so what the first visit stored keeps the Level 1 help
        // hidden.
        Assert.False(Level(1).Level1Help.activeSelf);

        ui = Level(16);
        Click("InGameUI", "OnGotIt16");
        Assert.False(ui.Level16Help.activeSelf);
        // Level 16's help comes back on every new launch, even after it was dismissed.
        Assert.True(Level(16).Level16Help.activeSelf);
    }

    [Fact]
    public void ClearingTheApplesWinsAfterASecondBanksTheScoreOnceAndMarksTheLevel()
    {
        var ui = Level(3);
        Game.ApplesInScene = 0;
        Game.score = 30;
        // The win is expected one second after the apples run out. At 0.9 s it is still hidden.
        // Later the saved score is exactly 30, which shows it was added once and not on every
        // frame.
        Wait(0.9f);
        Assert.False(ui.GameWonUi.activeSelf);

        Wait(2);
        Assert.True(ui.GameWonUi.activeSelf);
        Assert.False(ui.popUp.activeSelf);
        Assert.Equal(30, PlayerPrefs.GetInt("MyScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
    }

    [Fact]
    public void TimeUpOpensTheOfferOnceAndOnCloseBanksTheScoreIntoGameOver()
    {
        var ui = Level(13);
        // Level 13's timer runs out within these 15 seconds, which opens the offer pop-up.
        Wait(15);
        Assert.True(ui.popUp.activeSelf);

        Game.score = 10;
        Click("InGameUI", "OnClose");
        Wait(1);
        Assert.False(ui.popUp.activeSelf);
        Assert.True(ui.GameOverUi.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("MyScore"));
        // Ad calls are counted in the printed output. Closing the offer prints one, and the
        // Gameover message prints a second.
        Assert.Equal(1, Count("SHOW ADS CALLED NOW."));

        Click("InGameUI", "Gameover");
        Assert.Equal(2, Count("SHOW ADS CALLED NOW."));
    }

    [Fact]
    public void RunningOutOfArrowsLosesOnlyWithApplesLeft()
    {
        var ui = Level(2);
        // With zero arrows and apples left, the lose pop-up appears within six frames. The second
        // launch also clears the apples and expects a win instead.
        Game.ArrowForLevel = 0;
        Wait(0.1f);
        Assert.True(ui.popUp.activeSelf);

        ui = Level(2);
        Game.ArrowForLevel = 0;
        Game.ApplesInScene = 0;
        Wait(1.1f);
        Assert.False(ui.popUp.activeSelf);
        Assert.True(ui.GameWonUi.activeSelf);
    }

    [Fact]
    public void MoreThan100SavedPointsBuyTimeAndArrowsElseNoCoinsOpens()
    {
        var ui = Level(2);
        Game.ArrowForLevel = 0;
        Game.score = 30;
        // 130 is above the 100 threshold. Buying spends 100, leaving 30, restores 3 arrows and
        // pushes the timer above 60.
        PlayerPrefs.SetInt("MyScore", 130);
        Wait(0.1f);
        Click("InGameUI", "OnCoinsClick");
        Wait(1 / 60f);
        Assert.False(ui.popUp.activeSelf);
        Assert.Equal(3, Game.ArrowForLevel);
        Assert.Equal(30, PlayerPrefs.GetInt("MyScore"));
        Assert.True(float.Parse(ui.timerText.text) > 60);

        Game.ArrowForLevel = 0;
        // 80 is below 100, so the purchase is refused: the no-coins panel opens and the saved
        // points stay at 80.
        PlayerPrefs.SetInt("MyScore", 80);
        Wait(0.1f);
        Click("InGameUI", "OnCoinsClick");
        Assert.True(ui.NoCoinsUi.activeSelf);
        Assert.Equal(80, PlayerPrefs.GetInt("MyScore"));
        Click("InGameUI", "CloseNoCoinsPopup");
        Assert.False(ui.NoCoinsUi.activeSelf);
    }

    [Fact]
    public void PauseStopsTheTimerWithAnAdResumeRestartAndHome()
    {
        var ui = Level(2);
        Click("InGameUI", "PauseButton");
        // Captured right after pausing, so an unchanged text one second later proves the timer
        // stopped.
        string paused = ui.timerText.text;
        Wait(1);
        Assert.True(ui.PauseUi.activeSelf);
        Assert.Equal(paused, ui.timerText.text);

        Click("InGameUI", "Resume");
        Wait(1);
        Assert.False(ui.PauseUi.activeSelf);
        Assert.NotEqual(paused, ui.timerText.text);

        Click("InGameUI", "Restart");
        Wait(0.1f);
        // Restart reloads the level, so a different InGameUI instance must now be current.
        Assert.NotSame(ui, InGameUI.instance);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);

        Click("InGameUI", "HomeButton");
        Wait(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Count("SHOW ADS CALLED NOW."));
    }

    [Fact]
    public void ALevelButtonOpensOnceThePreviousLevelIsWon()
    {
        Launch();
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);

        // Stored before playing Level 1. Winning it should unlock Level 2's button and remove its
        // lock object, while Level 3 stays locked.
        PlayerPrefs.SetString("tutorialplayed", "true");
        Level(1);
        Game.ApplesInScene = 0;
        Wait(1.1f);
        Click("InGameUI", "HomeButton");
        Wait(0.1f);

        Assert.True(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.Null(GameObject.Find("Lock2"));
        Assert.False(GameObject.Find("Level3").GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("Lock3"));
    }

    [Fact]
    public void LoadingOpensTheLevelLoadSceneAfterTwoSeconds()
    {
        // The Loading scene is expected to switch to the scene named in LevelLoad after two
        // seconds. It is still Loading at 1.9 s and Level4 by 2.1 s.
        PlayerPrefs.SetString("LevelLoad", "Level4");
        Launch();
        Click("ScreenChanger", "LoadScene", "Loading");
        Wait(1.9f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        Wait(0.2f);
        Assert.Equal("Level4", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScreenChangerLoadsTheSceneByName()
    {
        Launch();
        Click("ScreenChanger", "LoadScene", "Level5");
        Wait(1 / 60f);

        // Level5 is expected at build index 5 and to have its own InGameUI up within one frame.
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(InGameUI.instance);
    }

    [Fact]
    public void OneSoundManagerIsKeptAcrossScenesAndPlaysEachSound()
    {
        Launch();
        var first = soundmanager.instance;
        SceneManager.LoadScene("Level1");
        Wait(0.1f);
        SceneManager.LoadScene("MainMenu");
        Wait(0.1f);
        Assert.Same(first, soundmanager.instance);
        // Going to Level1 and back must keep the first sound manager and leave exactly one object
        // with that name.
        Assert.Single(Engine.Objects, o => o.name == "soundmanager");

        Click("soundmanager", "PlayClickSound");
        Click("soundmanager", "PlayWinSound");
        Click("soundmanager", "PlayLoseSound");
        // Carriage returns are removed so the newline-separated sound lines match on any platform.
        Assert.Contains("[sound] Click\n[sound] Win\n[sound] Lose", Output.Replace("\r", ""));
    }
}
