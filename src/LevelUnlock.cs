/*
 * Lets a level button be pressed and hides its lock only when the level named by PreviousLevel was
 * saved as cleared with the value 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelUnlock : MonoBehaviour
{
    public GameObject PreviousLevel;
    public GameObject lockImage;
    void Start()
    {
        if (PlayerPrefs.GetInt(PreviousLevel.name) == 1)
        {

            GetComponent<Button>().interactable = true;
            lockImage.SetActive(false);

        }
        else
        {
            GetComponent<Button>().interactable = false;
            lockImage.SetActive(true);
        }
    }
}
