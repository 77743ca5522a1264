using UnityEngine;

public class GameOver : MonoBehaviour
{

    public GameObject RateUsUi;
    public GameObject RemoveAdsUi;

    private void OnEnable()
    {
        ShowPopups();
    }

    public void ShowPopups()
    {
        // The counter is stored, so it keeps counting across sessions and every time this object
        // is enabled; on a count of 12, which is a multiple of both, only Rate Us opens.
        int c = PlayerPrefs.GetInt("mCount", 0);
        c++;
        PlayerPrefs.SetInt("mCount", c);

        int rateUsInterval = 3; // Rate Us Ui opens when the count is a multiple of 3
        int removeAdsInterval = 4; // Remove Ads Ui opens when the count is a multiple of 4

        if ((c % rateUsInterval) == 0)
        {
            RateUsUi.SetActive(true);
        }
        else if ((c % removeAdsInterval) == 0)
        {
            RemoveAdsUi.SetActive(true);

        }


    }
}
