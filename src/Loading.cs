/*
 * Waits two seconds after being enabled, then loads the scene whose name is saved under LevelLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("LoadScene", 2f);
        Debug.Log(PlayerPrefs.GetString("LevelLoad"));
    }
    void LoadScene()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("LevelLoad"));
    }
}
