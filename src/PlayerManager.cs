/*
 * Reacts to the player's trigger and collision contacts. Coins raise the coin count on
 * GameManagerGP, obstacles and hazards lower or empty the health slider, and the level-complete
 * trigger compares collected coins with the target to start the win or fail sequence. Both
 * sequences disable Gas and Reverse, mute every AudioSource found, wait, show a panel, then freeze
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{

    public GameManagerGP GameManagerGPScript;
    public GameObject GameOverPanel;
    public GameObject GameOverPanelcoins;
    public GameObject Gas;
    public GameObject Reverse;
    public Slider HealthSlider;
    public GameObject MainCamera, ChildCamera;
    public GameObject GameCompletePanel;


    private void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "coin")
        {
            GameManagerGPScript.CoinVariable += 1;
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "levelcomplete")
        {
            // Equal counts are a win: with a target of 10, collecting 10 completes the level and 9
            // fails it.
            if (GameManagerGPScript.CoinVariable >= GameManagerGPScript.Coinstocollect)
            { StartCoroutine(GameCompleteCoroutine()); }
            else if (GameManagerGPScript.CoinVariable < GameManagerGPScript.Coinstocollect)
            {
                StartCoroutine(GameFailCoroutine());
            }
        }
        else if (other.gameObject.tag == "gameover")
        {
            HealthSlider.value = 0;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "obstacles")
        {
            // Each obstacle hit removes exactly one slider unit, however hard the impact.
            HealthSlider.value -= 1f;
        }
        else if (other.gameObject.tag == "gameover")
        {
            HealthSlider.value = 0;
        }
    }


    public IEnumerator GameCompleteCoroutine()
    {
        Time.timeScale = .33f;
        // Scales the physics step with the slowed time, 0.02 × 0.33 ≈ 0.0066 s, so physics keeps
        // the same number of steps per scaled second.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Gas.SetActive(false);
        Reverse.SetActive(false);
        MainCamera.SetActive(false);
        ChildCamera.SetActive(true);
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioSourceObject in audioSourceObjects)
        {
            audioSourceObject.mute = true;
        }
        // WaitForSeconds uses scaled time, so at 0.33 scale this lasts about three real seconds
        // before the panel appears.
        yield return new WaitForSeconds(1f);
        GameCompletePanel.SetActive(true);
        Time.timeScale = 0;
    }
    public IEnumerator GameFailCoroutine()
    {
        Gas.SetActive(false);
        Reverse.SetActive(false);
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioSourceObject in audioSourceObjects)
        {
            audioSourceObject.mute = true;
        }
        yield return new WaitForSeconds(1.5f);
        GameOverPanel.SetActive(true);
        Time.timeScale = 0;
    }

}
