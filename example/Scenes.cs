// The game's scenes, as the editor would hold them, built from the game's real classes with blank
// placeholder art; each object that the game shows later is created inactive.
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Adds MainMenu (0), Level1 to Level50 (1 to 50) and Loading (51) to the build.</summary>
    public static void Register(string[] serverUrls)
    {
        Engine.AddScene("MainMenu", () => MainMenu(serverUrls));
        var data = ScriptableObject.CreateInstance<MyScriptableObjectClass>();
        data.Levels = new LevelData[50];
        // One data object, filled once here, is shared by the closures of all fifty level scenes.
        // Level N uses entry N-1.
        for (int level = 1; level <= 50; level++)
        {
            data.Levels[level - 1] = new LevelData { ArrowForLevel = 5, Info = "Level " + level + ": shoot every apple" };
            Engine.AddScene("Level" + level, () => Level(data));
        }
        Engine.AddScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
    }

    static void MainMenu(string[] serverUrls)
    {
        var host = Panel("GameData");
        var gameData = host.AddComponent<GameData>();
        // A missing command-line argument leaves that URL as the empty string rather than null.
        gameData.serverUrl1 = serverUrls.Length > 0 ? serverUrls[0] : "";
        gameData.serverUrl2 = serverUrls.Length > 1 ? serverUrls[1] : "";
        gameData.serverUrl3 = serverUrls.Length > 2 ? serverUrls[2] : "";
        gameData.SBR = "1";
        gameData.unityAdID = "unity-ads-game-id";
        gameData.applovinSDKKey = "applovin-sdk-key";
        gameData.adMobId = "admob-interstitial-id";
        gameData.chartboostAppId = "chartboost-app-id";
        gameData.chartboostAppSignature = "chartboost-app-signature";
        // Components are added while host is inactive, so their Awake and OnEnable run only at
        // SetActive(true) below, after every field is set, in the order the components were added.
        // The Instance check after that relies on those Awake calls having run.
        host.AddComponent<DoRatting>();
        var ads = host.AddComponent<AdManager>();
        ads.NoVideoAvailable = Panel("NoVideoAvailable");
        host.SetActive(true);
        // The panel stands under GameData, so it is kept with it.
        if (AdManager.Instance == ads)
            Object.DontDestroyOnLoad(ads.NoVideoAvailable);

        // This object is created active, so MyNotification wakes here, and its Start waits for the
        // first frame.
        new GameObject("MyNotification").AddComponent<MyNotification>();
        var sound = Panel("soundmanager");
        var sounds = sound.AddComponent<soundmanager>();
        // These are blank clips that carry only a name.
        sounds.Click = new AudioClip { name = "Click" };
        sounds.WinSound = new AudioClip { name = "Win" };
        sounds.loseSound = new AudioClip { name = "Lose" };
        sound.SetActive(true);
        new GameObject("ScreenChanger").AddComponent<ScreenChanger>();

        // The level buttons form a chain. Each button after Level1 gets a LevelUnlock that points
        // at the button before it, with an active Lock object as its lockImage. Level1 gets no
        // LevelUnlock.
        GameObject previous = null;
        for (int level = 1; level <= 50; level++)
        {
            var button = new GameObject("Level" + level);
            button.AddComponent<Button>();
            if (previous != null)
            {
                var unlock = button.AddComponent<LevelUnlock>();
                unlock.PreviousLevel = previous;
                unlock.lockImage = new GameObject("Lock" + level);
            }
            previous = button;
        }
    }

    static void Level(MyScriptableObjectClass data)
    {
        // This object is active at once, so GameManager.instance is set before InGameUI wakes.
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        game.ApplesInScene = 3;

        // As in MainMenu, every reference is filled before SetActive(true) wakes InGameUI.
        var host = Panel("InGameUI");
        var ui = host.AddComponent<InGameUI>();
        ui.LevelNO = Label("LevelNO");
        ui.Level = Label("Level");
        ui.ScoreText = Label("ScoreText");
        ui.ArrowCount = Label("ArrowCount");
        ui.timerText = Label("timerText");
        ui.HelpText = Label("HelpText");
        ui.LevelModeHUD = Panel("LevelModeHUD");
        ui.GameWonUi = Panel("GameWonUi");
        ui.PauseUi = Panel("PauseUi");
        ui.popUp = Panel("popUp");
        ui.NoCoinsUi = Panel("NoCoinsUi");
        ui.Level1Help = Panel("Level1Help");
        ui.Level16Help = Panel("Level16Help");
        ui.GameOverUi = Panel("GameOverUi");
        // GameOver sits on the inactive GameOverUi panel, so its Awake waits until that panel is
        // turned on.
        var gameOver = ui.GameOverUi.AddComponent<GameOver>();
        gameOver.RateUsUi = Panel("RateUsUi");
        gameOver.RemoveAdsUi = Panel("RemoveAdsUi");
        ui.data = data;
        host.SetActive(true);
    }

    /// <summary>
    /// The object is created inactive, so its components stay asleep until the game turns it on.
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Labels stay active, so GameObject.Find and the show command can reach them.
    /// </summary>
    static Text Label(string name) => new GameObject(name).AddComponent<Text>();
}
