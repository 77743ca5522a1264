/*
 * Drives one level's HUD and end states. On start it reads the level's time limit, arrow count and
 * help text by build index. Each frame it refreshes the labels from GameManager, counts the timer
 * down and checks for a win or a loss. A win shows GameWonUi after a one-second delay and records
 * the level as cleared. Running out of time, or of arrows with apples left, opens a popup that
 * either buys more time and arrows with saved points or closes into the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
public class InGameUI : MonoBehaviour
{


    // Level Mode UI

    public static InGameUI instance;
    public Text LevelNO;
    public Text Level;
    [Space(10)]

    public GameObject LevelModeHUD;
    public GameObject GameOverUi;
    public GameObject GameWonUi;
    public GameObject PauseUi;
    public GameObject popUp;
    public GameObject NoCoinsUi;

    // Demo UI For Score
    public Text ScoreText;
    public Text ArrowCount;
    public GameObject Level1Help;
    public Text HelpText;
    public MyScriptableObjectClass data;

    public Text timerText;
    /// <summary>
    /// Time limit in seconds for each level, indexed by build index minus one, so build index 3
    /// reads Timer[2].
    /// </summary>
    float[] Timer = { 50f , 50f,40f,30f,25f, 25f, 20f, 30f, 25f, 25f, 20f, 20f, 15f, 25f, 25f,
        20f, 15f, 30f, 20f, 40f, 15f, 20f, 25f, 30f, 30f, 35f, 40f, 15f, 20f, 20f, 20f, 30f,
        25f, 20f, 30f, 30f, 45f, 40f, 35f, 40f, 30f, 30f, 70f, 45f, 20f, 75f, 50f, 50f, 35f, 45f};
    float timeLeft;
    int CurrentLevel;
    bool isGamePaused;
    public GameObject Level16Help;
    /// <summary>
    /// Alpha of the level labels; it starts opaque and fades toward 0 in Update.
    /// </summary>
    float labelAlpha = 1;
    private void Awake()
    {
        instance = this;
        LevelModeHUD.SetActive(true);
        GameOverUi.SetActive(false);
        PauseUi.SetActive(false);
        GameWonUi.SetActive(false);
        NoCoinsUi.SetActive(false);

    }
    private void OnEnable()
    {

    }
    private void Start()
    {
        if (SceneManager.GetActiveScene().name == "Level1")
        {
            // The tutorial is shown only until OnGotIt saves tutorialplayed as true; an unset key
            // reads as false, so the first play pauses here.
            if (PlayerPrefs.GetString("tutorialplayed", "false") == "false")
            {
                isGamePaused = true;
                GameManager.instance.isGamePause = true;
                Time.timeScale = 0f;
                Level1Help.SetActive(true);
            }

        }
        // Reset on each level load so that Active or OnClose adds this run's score to MyScore only
        // once.
        PlayerPrefs.SetString("OnlyOnce", "false");
        if (SceneManager.GetActiveScene().name == "Level16")
        {
            Time.timeScale = 0f;
            Level16Help.SetActive(true);
            isGamePaused = true;
        }
        // The build index doubles as the level number, so level scenes must sit at build index 1
        // or above.
        CurrentLevel = SceneManager.GetActiveScene().buildIndex;

        timeLeft = Timer[CurrentLevel - 1];
        // The arrow count and help text come from the same level entry as the timer.
        GameManager.instance.ArrowForLevel = data.Levels[CurrentLevel - 1].ArrowForLevel;
        HelpText.text = data.Levels[CurrentLevel - 1].Info;
    }
    private void Update()
    {
        // The flag is written to Time.timeScale every frame, so setting isGamePaused is what keeps
        // the game paused or running.
        if (isGamePaused)
        {
            Time.timeScale = 0;
        }
        if (isGamePaused == false)
        {
            Time.timeScale = 1;
        }
        // The fade halves labelAlpha about every 0.7 s at 60 fps; once it drops below 0.1 it is forced to 0
        // so the level label fully disappears.
        if (labelAlpha < 0.1f)
        {
            labelAlpha = 0;
        }

        labelAlpha = Mathf.Lerp(labelAlpha, 0, Time.deltaTime);
        Level.color = new Color(1, 1, 1, labelAlpha);
        LevelNO.color = new Color(1, 1, 1, labelAlpha);
        LevelNO.text = SceneManager.GetActiveScene().buildIndex.ToString();
        ArrowCount.text = GameManager.instance.ArrowForLevel.ToString();
        ScoreText.text = GameManager.instance.score.ToString();
        timerText.text = timeLeft.ToString("f1");
        // A win is all apples gone while the game is not over and the win screen is not up yet;
        // Active runs after a one-second delay.
        if (GameManager.instance.GameOver == false && GameManager.instance.ApplesInScene == 0 && GameWonUi.activeSelf == false)
        {
            if (GameOverUi.activeSelf == false)
            {
                Invoke("Active", 1);
            }
        }
        // Time.deltaTime is scaled, so the countdown stops while timeScale is 0.
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0.0f)
        {
            Time.timeScale = 0;
            PopUp();
        }
        // Running out of arrows only counts as a loss while apples remain.
        if (GameManager.instance.ArrowForLevel <= 0)
        {

            if (GameManager.instance.ApplesInScene > 0)
            {
                Time.timeScale = 0;
                PopUp();
            }
        }


    }

    /// <summary>
    /// Saving the flag makes Level1 skip the help on later loads.
    /// </summary>
    public void OnGotIt()
    {
        Level1Help.SetActive(false);
        PlayerPrefs.SetString("tutorialplayed", "true");
        isGamePaused = false;
        Time.timeScale = 1f;
        GameManager.instance.isGamePause = false;
    }

    /// <summary>
    /// Time scale returns to 1 on the next Update once isGamePaused is cleared.
    /// </summary>
    public void OnGotIt16()
    {
        Level16Help.SetActive(false);
        isGamePaused = false;
    }


    public void PauseButton()
    {
        isGamePaused = true;
        GameManager.instance.isGamePause = true;
        Time.timeScale = 0;
        PauseUi.SetActive(true);
        Debug.LogError(Time.timeScale);

        AdManager.Instance.ShowAds();
    }

    public void HomeButton()
    {
        isGamePaused = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        AdManager.Instance.ShowAds();
    }

    public void Resume()
    {
        isGamePaused = false;
        GameManager.instance.isGamePause = false;
        Time.timeScale = 1;
        LevelModeHUD.SetActive(true);
        PauseUi.SetActive(false);
    }
    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Win handler called by name through Invoke; the value 1 stored under the scene name is what
    /// LevelUnlock reads to unlock the next level's button.
    /// </summary>
    void Active()
    {
        GameWonUi.SetActive(true);
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 1);
        isGamePaused = true;
        Debug.LogError("i am Active");
        GameManager.instance.isGamePause = true;
        if (PlayerPrefs.GetString("OnlyOnce") != "true")
        {
            PlayerPrefs.SetString("OnlyOnce", "true");
            PlayerPrefs.SetInt("MyScore", PlayerPrefs.GetInt("MyScore") + GameManager.instance.score);
        }



    }

    void Gameover()
    {
        GameManager.instance.isGamePause = true;
        GameOverUi.SetActive(true);
        Debug.LogError("i am GameOver");
        AdManager.Instance.ShowAds();
    }
    /// <summary>
    /// Returns early when the popup or the game-over screen is already up, because Update calls
    /// this on every frame that the loss holds.
    /// </summary>
    void PopUp()
    {
        if (popUp.activeSelf || GameOverUi.activeSelf)
            return;
        GameManager.instance.isGamePause = true;
        Time.timeScale = 0;
        popUp.SetActive(true);
        AdManager.Instance.ShowAds();
    }
    /// <summary>
    /// Declining the popup banks the score if Active has not already done so, then shows the
    /// game-over screen.
    /// </summary>
    public void OnClose()
    {
        if (PlayerPrefs.GetString("OnlyOnce") != "true")
        {
            PlayerPrefs.SetString("OnlyOnce", "true");
            PlayerPrefs.SetInt("MyScore", PlayerPrefs.GetInt("MyScore") + GameManager.instance.score);
        }
        GameOverUi.SetActive(true);
        popUp.SetActive(false);
        GameManager.instance.isGamePause = false;
    }
    public void CloseNoCoinsPopup()
    {
        NoCoinsUi.SetActive(false);
    }
    /// <summary>
    /// For example, with 150 saved points the player pays 100, keeps 50, and gets 15 more seconds
    /// and 3 more arrows; exactly 100 points is refused.
    /// </summary>
    public void OnCoinsClick()
    {
        // Only the saved points are checked, as only they are charged.
        if (PlayerPrefs.GetInt("MyScore") <= 100)
        {
            NoCoinsUi.SetActive(true);
            popUp.SetActive(false);
        }
        else
        {
            Time.timeScale = 1;
            timeLeft = timeLeft + 15f;
            GameManager.instance.ArrowForLevel = GameManager.instance.ArrowForLevel + 3;
            PlayerPrefs.SetInt("MyScore", PlayerPrefs.GetInt("MyScore") - 100);
            popUp.SetActive(false);
            GameOverUi.SetActive(false);
            GameManager.instance.isGamePause = false;
        }

    }

    public void WatchVideo()
    {
        AdManager.Instance.SeeVideoForMoreTime();
    }
}
