using UnityEngine;

/// <summary>
/// Makes the level buttons interactable up to and including the "unlock" index each time the panel
/// opens.
/// </summary>
public class LevelsUpdation : MonoBehaviour
{
    public GameObject[] levelButtons;


    private void OnEnable()
    {
        // The bound is inclusive, so level 0 is always enabled, and an unlock value of 2 enables
        // buttons 0 through 2. An unlock value at or past the last button enables them all.
        for (int i = 0; i <= PlayerPrefs.GetInt("unlock",0) && i < levelButtons.Length; i++)
        {
            levelButtons[i].GetComponent<UnityEngine.UI.Button>().interactable =
                true;
        }
    }

    void Start()
    {

    }


    void Update()
    {

    }
}
