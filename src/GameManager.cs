using UnityEngine;

/// <summary>
/// The level's play state, reached through instance. The bow, arrows and apples change it in play.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public bool isGamePause;
    public int ArrowForLevel;
    public int score;
    public bool GameOver;
    public int ApplesInScene;

    void Awake()
    {
        instance = this;
    }
}
