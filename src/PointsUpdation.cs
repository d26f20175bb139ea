/*
 * On enable, shows the completion string for the current level, adds the game manager's reward to
 * the saved coins, and may advance the unlock count.
 */
using UnityEngine;
using UnityEngine.UI;
public class PointsUpdation : MonoBehaviour
{
    public Text winningText; 
    public GameManagerGP GameManagerGPScript;
    public string[] completeTextStrings;

    private void OnEnable()
    {
        for (int i = 0; i < completeTextStrings.Length; i++)
        {
            if (PlayerPrefs.GetInt("unlocklevel", 0) == i)
            {
                winningText.text = completeTextStrings[i];
            }
        }
        PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins", 0) + GameManagerGPScript.totalRewardCount));
        // Advances "unlock" only when the finished level is at or past the unlocked count;
        // replaying level 1 with unlock at 3 adds nothing.
        if (PlayerPrefs.GetInt("unlocklevel", 0) >= PlayerPrefs.GetInt("unlock", 0))
        {
            PlayerPrefs.SetInt("unlock", PlayerPrefs.GetInt("unlock", 0) + 1);
        }
    }

}
