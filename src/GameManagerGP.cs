/*
 * Runs one play session of the GP scene. Start reads the saved vehicle, sound and level choices
 * from PlayerPrefs, turns on the matching vehicle and level, and holds the game frozen at
 * timeScale 0 behind the start panel until startButton runs. Update counts the timer down, mirrors
 * coins and reward into the UI, and watches the timer and health slider. From those it either
 * offers a rewarded video, once each, or starts the failure sequence. The button handlers unfreeze
 * time, switch panels and write the "level" flag that the menu scene reads when it next loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManagerGP : MonoBehaviour
{
	public Material[] SkyboxMaterials;//levels matriels asign here
	public GameObject Gas;
	public GameObject Reverse;
	public GameObject[] BikeModels;//Vehicle Array
	[HideInInspector]
	public int CoinVariable;
	[HideInInspector]
	public float MyTimer;
	[HideInInspector]
	public int totalRewardCount;
	GameObject player;
	public GameObject TimerObject;
	public Text TimerText;
	public GameObject CoinsObject;
	public Text CoinText;
	public Text StartMissionText;
	
	public Slider HealthSlider;

	public GameObject GameCompletePanel;
	public GameObject GamePausedPanel;
	public GameObject GameFailPanel;
	public GameObject StartPanel;
	public GameObject LoadingPanel;

	public GameObject TimeRewardRewardedVideo;
	public GameObject HealthRewardRewardedVideo;

	public Text TotalRewardOnComplete;

	[HideInInspector]
	public int  Coinstocollect;
	bool CheckToDisplayFailPanelOnce;
	public Transform[] StartingPositions;
	public GameObject[] Levels;
	
	//Coins variable for each level
	public int[] coinstocollectarray;
	//Timers for each level
	public float[] timerarray;

	public string[] ObjectiveTextStrings;


	bool TimeCheckRewardedVideo;
	bool HealthCheckRewardedVideo;

	public GameObject settingsPanel;
	public RCC_MobileButtons rccMobileButtonsScript;
	/// <summary>
	/// Only the vehicle whose index equals the saved "car" value is shown and stored as player,
	/// which the level setup below then moves to the start point.
	/// </summary>
	void Start()
	{	
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.SetResolution(1280, 800, true);
		// Every vehicle index is checked, so each car the garage sells (0 to 7) appears.
		for(int i = 0; i < BikeModels.Length; i++)
		if (PlayerPrefs.GetInt ("car", 0) == i) {
			BikeModels[i].SetActive(true);
			player = BikeModels[i];
		}

		CheckToDisplayFailPanelOnce = true;
		TimeCheckRewardedVideo = true;
		HealthCheckRewardedVideo = true;
		totalRewardCount = 0;
		CoinVariable = 0;
		
		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		// A "Sound" value of 0 means audible and 1 means muted; this only touches audio sources
		// that exist when Start runs.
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

		StartPanel.SetActive (true);
		// At timeScale 0, Time.deltaTime is also 0, so MyTimer does not run down while the start
		// panel is up.
		Time.timeScale = 0;
		// "unlocklevel" holds the zero-based level index written by the menu. For example, 2 picks
		// ObjectiveTextStrings[2], coinstocollectarray[2], timerarray[2], SkyboxMaterials[2],
		// Levels[2] and StartingPositions[2], so these arrays must stay in the same level order.
		// Health starts at 5 on every level.
		for (int i = 0; i < 10; i++) {
			if (PlayerPrefs.GetInt ("unlocklevel", 0) == i) {
				StartMissionText.text = ObjectiveTextStrings[i];
				HealthSlider.GetComponent<Slider> ().maxValue = 5f;
				HealthSlider.value = 5;
				Coinstocollect = coinstocollectarray[i];
				MyTimer = timerarray[i];
				RenderSettings.skybox = SkyboxMaterials [i];
				Levels [i].SetActive (true);
				player.transform.position = StartingPositions [i].position;
				player.transform.rotation = StartingPositions [i].rotation;
			}
		}
	}
	void Update()
	{
		// deltaTime is scaled, so every pause, panel or ad offer that sets timeScale to 0 also
		// stops the countdown.
		MyTimer -= Time.deltaTime;
		TimerText.text = MyTimer.ToString("f0");
		// The completion reward is a flat 50 plus the coins collected; for example, 7 coins shows
		// 57.
		totalRewardCount = 50 + CoinVariable;
		CoinText.text = CoinVariable + " / " + Coinstocollect;
		TotalRewardOnComplete.text = "" + totalRewardCount;
		if (!GamePausedPanel.activeInHierarchy){
			if(Input.GetKeyDown(KeyCode.Escape)){
				GamePausedPanel.SetActive(true);
				Time.timeScale = 0;
			}
		}
		else if(GamePausedPanel.activeInHierarchy){
			if(Input.GetKeyDown(KeyCode.Escape)){
				GamePausedPanel.SetActive(false);
				// Unpausing returns to 0 while the start panel is still showing, so Escape cannot
				// start the clock before the player presses start.
				Time.timeScale = StartPanel.activeInHierarchy ? 0 : 1;
			}
		}



		// With 0 to 15 seconds left, the time video is offered while it is unused and an ad is
		// ready. The freeze keeps the timer in this range, so the branch repeats each frame until
		// the player accepts or cancels.
		if (MyTimer <= 15)
		{
			if (MyTimer <= 0)
			{
				// This flag is shared with the health check below, so only one failure coroutine
				// ever starts. It is also cleared when the complete panel is already showing,
				// which stops a finished level from failing later.
				if (CheckToDisplayFailPanelOnce)
				{
					if (!GameCompletePanel.activeInHierarchy)
					{
						StartCoroutine(GameFailCoroutine());
					}
					CheckToDisplayFailPanelOnce = false;
				}
			}
			else 
			{	
				if (TimeCheckRewardedVideo == true){
				if (Advertisement.IsReady ()) {
					
					TimeRewardRewardedVideo.SetActive (true);
					AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
					foreach (AudioSource audioSourceObject in audioSourceObjects) {
						audioSourceObject.mute = true;
					}
					
					Time.timeScale = 0;
				}
				}
			}
		}

		// At 2 health or below, the health video is offered in the same way; at 0 or below the
		// shared failure path runs.
		if (HealthSlider.value <= 2)
		{
			if (HealthSlider.value <= 0)
			{
				if (CheckToDisplayFailPanelOnce)
				{
					if (!GameCompletePanel.activeInHierarchy)
					{
						StartCoroutine(GameFailCoroutine());
					}
					CheckToDisplayFailPanelOnce = false;
				}
				
			}
			else 
			{	
				if (HealthCheckRewardedVideo == true){
				if (Advertisement.IsReady ()) {
					
					HealthRewardRewardedVideo.SetActive (true);
					AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
					foreach (AudioSource audioSourceObject in audioSourceObjects) {
						audioSourceObject.mute = true;
					}
					Time.timeScale = 0;
				}
				}
			}
		}
	}
	/// <summary>
	/// Hides the driving controls and timer, mutes all audio, then waits 1.5 seconds of scaled time
	/// before showing the fail panel and freezing. The wait only elapses while timeScale is
	/// nonzero.
	/// </summary>
	public IEnumerator GameFailCoroutine()
	{	
		Gas.SetActive(false);
		Reverse.SetActive(false);
		TimerObject.SetActive (false);
		
		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audioSourceObject in audioSourceObjects) {
			audioSourceObject.mute = true;
		}

		yield return new WaitForSeconds(1.5f);
		GameFailPanel.SetActive(true);
		Time.timeScale = 0;
	}



	/// <summary>
	/// timeScale is global and survives a scene load, so it is reset first to keep the menu from
	/// starting frozen. Setting "level" to 1 makes GameManagerMM.Start open level selection
	/// directly.
	/// </summary>
	public void RestartButton()
	{	
		Time.timeScale = 1f;
		LoadingPanel.SetActive(true);
		PlayerPrefs.SetInt ("level", 1);
		SceneManager.LoadScene ("MainMenu");
		
		AdManagerNew.Ads();
	}
	public void NextButton()
	{	
		Time.timeScale = 1f;
		LoadingPanel.SetActive(true);
		PlayerPrefs.SetInt ("level", 1);
		SceneManager.LoadScene ("MainMenu");
		
		AdManagerNew.Ads();
	}
	/// <summary>
	/// Leaves "level" as it is, so the menu opens on its main panel unless the flag was already
	/// set.
	/// </summary>
	public void MainmenuButton()
	{	
		Time.timeScale = 1f;
		LoadingPanel.SetActive(true);
		SceneManager.LoadScene ("MainMenu");
		
		AdManagerNew.Ads();
	}
	/// <summary>
	/// Applies the same start-panel rule as the Escape toggle, so resuming never skips the start
	/// screen.
	/// </summary>
	public void ResumeButton()
	{	
		GamePausedPanel.SetActive (false);
		
		Time.timeScale = StartPanel.activeInHierarchy ? 0 : 1f;
	}
	public void PauseGameButton()
	{	
		GamePausedPanel.SetActive (true);
		
		Time.timeScale = 0;
	}
	public void startButton()
	{	
		Time.timeScale = 1f;
		StartPanel.SetActive (false);
	}
		
	/// <summary>
	/// Erases every saved key, including the vehicle, sound, coin and level choices.
	/// </summary>
	public void playerprefsdel(){
		PlayerPrefs.DeleteAll ();
	}


	/// <summary>
	/// Reward callback that refills health to 5 and undoes the mute and freeze that the offer
	/// applied. Clearing HealthCheckRewardedVideo keeps the offer from returning this session.
	/// </summary>
	public void My_RewardHealth()
	{
		HealthSlider.GetComponent<Slider> ().maxValue = 5f;
		HealthSlider.value = 5;
		print("Rewarded Video Calling");
		
		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audioSourceObject in audioSourceObjects) {
			audioSourceObject.mute = false;
		}
		
		Time.timeScale = 1f;
		
		HealthRewardRewardedVideo.SetActive(false);
		HealthCheckRewardedVideo = false;
	}
	/// <summary>
	/// For example, 12 seconds left becomes 42, which is above the 15-second threshold. The cleared
	/// flag stops the offer from reappearing later anyway.
	/// </summary>
	public void My_Rewardtime()
	{
		MyTimer += 30f;	
		
		print("time Rewarded Video Calling");
		
		Time.timeScale = 1f;
		
		AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audioSourceObject in audioSourceObjects) {
			audioSourceObject.mute = false;
		}
		
		TimeRewardRewardedVideo.SetActive(false);
		TimeCheckRewardedVideo = false;
		
	}
	/// <summary>
	/// The time offer is checked first; declining still uses the offer up, exactly as accepting
	/// does.
	/// </summary>
	public void Canceladplay(){
		if (TimeRewardRewardedVideo.activeInHierarchy) {
			
			Time.timeScale = 1f;
			
			AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = false;
			}
			TimeRewardRewardedVideo.SetActive(false);
			TimeCheckRewardedVideo = false;
			
		} else if (HealthRewardRewardedVideo.activeInHierarchy) {
			
			Time.timeScale = 1f;
			
			AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
			foreach (AudioSource audioSourceObject in audioSourceObjects) {
				audioSourceObject.mute = false;
			}
			
			HealthRewardRewardedVideo.SetActive(false);
			HealthCheckRewardedVideo = false;
			
		}
	}

	public void SettingsBtn(){
		settingsPanel.SetActive (true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Each control button resumes play and passes its own mode index to ChangeController: 1 here,
	/// 2 for steering, 0 for arrow buttons.
	/// </summary>
	public void tilt(){
		Time.timeScale = 1;
		rccMobileButtonsScript.ChangeController(1);
		settingsPanel.SetActive(false);
	}
	public void steering(){
		Time.timeScale = 1;
		rccMobileButtonsScript.ChangeController(2);
		settingsPanel.SetActive(false);
	}
	public void arrowbuttons(){
		Time.timeScale = 1;
		rccMobileButtonsScript.ChangeController(0);
		settingsPanel.SetActive(false);
	}

}
