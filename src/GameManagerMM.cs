/*
 * Drives the main menu scene. Start initializes Unity Ads and applies the saved sound setting. If
 * the gameplay scene left "level" at 1, it opens level selection instead of the main panel.
 * Buttons move between the main, garage, level selection, quit and not-enough-price panels,
 * playing the click clip first. The level buttons store a zero-based index in "unlocklevel" and
 * load the GP scene, where GameManagerGP reads it to build that level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Diagnostics;

public class GameManagerMM : MonoBehaviour
{public AudioSource Asource;
	public AudioClip Aclip;
public GameObject MainMenuPanel;
	public GameObject GaragePanel;
	public GameObject LevelSelectionPanel;
	public GameObject QuitPanel;
	public GameObject notEnoughPricePanel;

	public GameObject sound;
	public Sprite soundOn;
	public Sprite soundOff;
	public GameObject Players;

	public Text CoinText1;

	public GameObject loadingScreen;

    void Start()
    {	Screen.SetResolution(1280, 800, true);

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);//initialize unity ads
		
		// The flag is consumed on use, so returning to the menu later shows the main panel again.
		if (PlayerPrefs.GetInt ("level", 0) == 1) {
			
			LevelSelectionPanel.SetActive (true);
			MainMenuPanel.SetActive (false);
			PlayerPrefs.SetInt ("level", 0);
		}

		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {

			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = false;
			}
		}
		else if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			
			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = true;
			}
		}

    }

	/// <summary>
	/// Coins are re-read from PlayerPrefs every frame, so reward grants show at once. Escape only
	/// toggles between the main and quit panels and does nothing on other panels.
	/// </summary>
	void LateUpdate(){

		CoinText1.text = "" + PlayerPrefs.GetInt ("coins", 0);

					if(Input.GetKeyDown(KeyCode.Escape)){
					if (MainMenuPanel.activeInHierarchy) { 
						
						QuitPanel.SetActive (true);
						MainMenuPanel.SetActive (false);
						
					} else if(QuitPanel.activeInHierarchy) {
						MainMenuPanel.SetActive (true);
						QuitPanel.SetActive (false);
					}
				}
	}

	/// <summary>
	/// Flips "Sound" between 0 and 1 and mutes or unmutes only the sources present now.
	/// GameManagerGP applies the stored value in its own Start.
	/// </summary>
	public void SoundOnOff(){
		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			PlayerPrefs.SetInt ("Sound", 1);	
			
			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = true;
			}
			sound.GetComponent<Image> ().sprite = soundOff;
		}
		else if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			PlayerPrefs.SetInt ("Sound", 0);

			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = false;
			}

			sound.GetComponent<Image> ().sprite = soundOn;
		}

	}
	public void playButton(){
		Asource.PlayOneShot (Aclip);
		GaragePanel.SetActive (true);
		MainMenuPanel.SetActive (false);
	}
	public void RateUs(){
		Asource.PlayOneShot (Aclip);//Link to app
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.stuntracing");
	}
	public void QuitButton(){
		Asource.PlayOneShot (Aclip);
		QuitPanel.SetActive (true);
		MainMenuPanel.SetActive (false);
	}
	public void moreGames(){
		Asource.PlayOneShot (Aclip);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void QuitYes(){
		Asource.PlayOneShot (Aclip);
		// Killing the process ends the app at once, without Unity's normal quit sequence.
		Process.GetCurrentProcess().Kill();
	}
	public void QuitNo(){
		Asource.PlayOneShot (Aclip);
		QuitPanel.SetActive (false);
		MainMenuPanel.SetActive (true);
	}
	public void BackButton(){
		Asource.PlayOneShot (Aclip);
		// Level selection goes back to the garage, and the garage goes back to the main menu.
		// Leaving the garage hides every vehicle preview under Players.
		if( LevelSelectionPanel.activeInHierarchy){
		GaragePanel.SetActive (true);
		LevelSelectionPanel.SetActive (false);
		}else if (GaragePanel.activeInHierarchy){
			MainMenuPanel.SetActive (true);
		GaragePanel.SetActive (false);
			for (int i = 0; i < Players.transform.childCount; i++)
			Players.transform.GetChild(i).gameObject.SetActive(false);
		}else if(notEnoughPricePanel.activeInHierarchy){
			GaragePanel.SetActive(true);
			notEnoughPricePanel.SetActive(false);
		}
		AdManagerNew.VideoAds();
	}
	/// <summary>
	/// Each level button writes its number minus one; for example, Level1 writes 0 and Level10
	/// writes 9, matching the ten indices GameManagerGP checks.
	/// </summary>
	public void Level1(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 0);
		SceneManager.LoadScene("GP");
			}
	public void Level2(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 1);
		SceneManager.LoadScene("GP");
			}
	public void Level3(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 2);
		SceneManager.LoadScene("GP");
			
			}
	public void Level4(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 3);
		SceneManager.LoadScene("GP");
			
			}public void Level5(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 4);
		SceneManager.LoadScene("GP");
			
			}
	public void Level6(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 5);
		SceneManager.LoadScene("GP");
			
			}
	public void Level7(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 6);
		SceneManager.LoadScene("GP");
			
			}
	public void Level8(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 7);
		SceneManager.LoadScene("GP");
			
			}
	public void Level9(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 8);
		SceneManager.LoadScene("GP");
			
			}public void Level10(){
		Asource.PlayOneShot (Aclip);
		loadingScreen.SetActive(true);
		PlayerPrefs.SetInt ("unlocklevel", 9);
		SceneManager.LoadScene("GP");
			
			}

	/// <summary>
	/// Erases every saved key, including coins and the sound setting.
	/// </summary>
	public void playerprefsdelete(){
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Reward callback that adds 50 coins; for example, 120 becomes 170.
	/// </summary>
	public void My_CoinsGet()
	{
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins", 0) + 50);
		print(" get coin Rewarded Video Calling");
	}
	/// <summary>
	/// "unlock" is a separate key from "unlocklevel", which only picks the level to play. It goes
	/// up by one per reward, and the menu then returns to the main panel.
	/// </summary>
	public void My_levelsGet()
	{
		PlayerPrefs.SetInt ("unlock", PlayerPrefs.GetInt ("unlock", 0) + 1);
		print(" get level Rewarded Video Calling");
		print(PlayerPrefs.GetInt ("unlock", 0) );
		LevelSelectionPanel.SetActive (false);
		MainMenuPanel.SetActive (true);
	}
}
