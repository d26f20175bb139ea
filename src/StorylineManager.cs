/*
 * Runs the entry scene. On a first launch the saved "firstplay" flag is zero and a storyline is
 * typed out one character at a time; otherwise MainMenu loads after half a second. CloseStoryLine
 * sets the flag so later launches skip the story.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StorylineManager : MonoBehaviour
{
    public Text storylineText;
    public string storylineStatements;
    public char[] storyLineCharArray;
    public GameObject LoadingPanel; 
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A missing key reads as 0, so a fresh install shows the story; a value other than 0 or 1
        // starts neither path.
        if (PlayerPrefs.GetInt("firstplay") == 0)
        {
            Invoke("InitStoryline", .1f);
        }
        else if (PlayerPrefs.GetInt("firstplay") == 1)
        {
            Invoke("LoadNextScene", 0.5f);
        }
    }

    public void CloseStoryLine()
    {
        PlayerPrefs.SetInt("firstplay", 1);
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    void InitStoryline()
    {
        this.storyLineCharArray = this.storylineStatements.ToCharArray();
        this.storylineText.text = string.Empty;
        StartCoroutine(StartTypeWritter());

    }
    void LoadNextScene()
    {
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("MainMenu");

    }
    IEnumerator StartTypeWritter()
    {
        int index = 0;
        while (true)
        {
            this.storylineText.text += storyLineCharArray[index];
            // Each character is appended before this check, so the final one appears without a
            // trailing 0.04 s wait.
            if (index == storyLineCharArray.Length - 1)
            {
                break;
            }
            index++;
            yield return new WaitForSeconds(0.04f);
        }
    }
}
