/*
 * On enable, sets the fail text to the entry indexed by the saved "unlocklevel"; an index past the
 * array keeps the existing text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelfailText : MonoBehaviour
{
    public Text failText;
    public string[] FailTextStrings;
    void OnEnable()
    {
        for (int i = 0; i < FailTextStrings.Length; i++)
        {
            if (PlayerPrefs.GetInt("unlocklevel", 0) == i)
            {
                failText.text = FailTextStrings[i];
            }
        }

    }
}
