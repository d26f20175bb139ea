/*
 * When enabled, shows the pause string whose index equals the saved "unlocklevel" value;
 * out-of-range values leave the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPauseText : MonoBehaviour
{
    public Text pauseText;
    public string[] PauseTextStrings;
    void OnEnable()
    {
        for (int i = 0; i < PauseTextStrings.Length; i++)
        {
            if (PlayerPrefs.GetInt("unlocklevel", 0) == i)
            {
                pauseText.text = PauseTextStrings[i];
            }
        }

    }
}
