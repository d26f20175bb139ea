/*
 * Shows Unity Ads and grants a reward only when the result callback reports Finished: extra time
 * or health through the scene's GameManagerGP, 50 saved coins, or one more unlocked level followed
 * by loading MainMenu. Each public method builds ShowOptions with its own callback and shows an ad
 * only if one is ready. Skipped and failed results are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;

using UnityEngine.SceneManagement;

public class UnityAdsForAdvertisment : MonoBehaviour
{
    public void GetExtraTime()
    {
        // A fresh ShowOptions per call ties this ad's result to the matching handler below.
        ShowOptions options = new ShowOptions();
        options.resultCallback = GetExtraTimeAdCallbackhandler;
        // If no ad is ready the call returns silently and the callback never runs, so no reward is
        // given.
        if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
        }
    }
    void GetExtraTimeAdCallbackhandler(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                // Looks up the GameManagerGP at callback time instead of holding a stored
                // reference.
                FindObjectOfType<GameManagerGP>().My_Rewardtime();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void GetExtrahealth()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = GetExtrahealthAdCallbackhandler;
        if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
        }
    }
    void GetExtrahealthAdCallbackhandler(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                FindObjectOfType<GameManagerGP>().My_RewardHealth();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void GetExtraCoin()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = GetExtraCoinAdCallbackhandler;
        if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
        }
    }
    void GetExtraCoinAdCallbackhandler(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:
                // Adds 50 to the saved total; for example 120 coins becomes 170.
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + 50);
                Debug.Log("Moves Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void UnlockLevelAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = UnlockLevelAdCallbackhandler;
        if (Advertisement.IsReady())
        {
            Advertisement.Show(options);
        }
    }
    void UnlockLevelAdCallbackhandler(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:
                // Raises the saved unlock count by one before loading MainMenu.
                PlayerPrefs.SetInt("unlock", PlayerPrefs.GetInt("unlock", 0) + 1);
                SceneManager.LoadScene("MainMenu");
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    IEnumerator WaitForAd()
    {

        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }


}
