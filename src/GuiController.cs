/*
 * Drives the in-level HUD and the pause, game-over and mission-complete panels through the static
 * flags pause, gameOver and missionComplete, which other scripts can set. Start resets those flags
 * and the time scale, requests ads and types the objective text one letter at a time. Each Update
 * refreshes the timer, enemy count and bonus texts, then calls GameManager, which switches panels
 * and freezes Time.timeScale according to the flags. BtnController receives a button name, and the
 * handler that runs depends on which panels are active, because GameObject.Find only finds active
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Heyzap;
using UnityEngine.Analytics;

public class GuiController : MonoBehaviour {

    private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Checked first in GameManager, so pause takes priority over gameOver, and gameOver over
    /// missionComplete.
    /// </summary>
    public static bool pause;
    public static bool gameOver;
	public static bool missionComplete;
	public static string strGameOverReason;
	public float letterPause = 0.2f;
	private string currentWord = "Find and Kill all terrorist!";
	public string[] message;
	public AudioSource btnSound;
	public AudioSource typeSound;
	public AudioClip go_Clip;
	public GameObject loadingPanel;
	public GameObject GamePlayPanel;
	public GameObject ObjectivePanel;
	public GameObject PausePanel;
	public GameObject GameOverPanel;
	public GameObject MissionCompletePanel;
	public Text objectiveText;
	public Text missionBonusText;
	public Text timeBonusText;
	public Text totalScoreText;
	public Text timeText;
	public Text enemiesText;
	/// <summary>
	/// GameManager runs every frame, so this guard makes sure the mission-complete dialog is
	/// scheduled only once.
	/// </summary>
	bool isMissionCompleteApear;
	int killed;
    public GameObject doubleCoins;

    string placementID = "rewardedVideo";

    /// <summary>
    /// Static fields keep their values across scene loads, so they are reset here; otherwise a flag
    /// left true by the previous level would show its panel at once, and a time scale left at 0 by
    /// a panel would keep the level frozen.
    /// </summary>
    void Start () {

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();

        GoogleMobileAdsDemoScript.instance.RequestInterstitial();

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        Time.timeScale = 1f;

        pause = false;

        gameOver = false;

        missionComplete = false;

        isMissionCompleteApear = false;

        PlayerPrefs.SetInt("missionComplete", 0);


        currentWord = "Find and Kill all terrorist!";

        StartCoroutine (TypeText ());

    }
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so no click sound plays until "sound" has
	/// been stored as 1.
	/// </summary>
	public void ButtonClick(){
		if(PlayerPrefs.GetInt("sound")==1) {
			btnSound.Play(); 
		}
	}
    /// <summary>
    /// Called from Update every frame, so the steps in the active branch repeat each frame while
    /// its flag stays set.
    /// </summary>
    void GameManager()
    {
        if (pause)
        {
            PausePanel.SetActive(true);
            Time.timeScale = 0;

        }
        else if (gameOver)
        {
			PausePanel.SetActive(false);
			Adunion4Unity.Instance.ShowDelayFullScreen("12");
			GamePlayPanel.SetActive(false);
			GameOverPanel.SetActive(true);
			Time.timeScale = 0;
        }
        else if (missionComplete)
        {

			PausePanel.SetActive(false);
			GamePlayPanel.SetActive(false);
			// Invoke uses scaled time, and this branch leaves the time scale unchanged, so the
			// 1-second delay elapses; the dialog itself then sets the time scale to 0.
			if(!isMissionCompleteApear){
				isMissionCompleteApear = true;
				Invoke("MissionCompleteDialogueApear",1f);

			}

        }
    }

	void MissionCompleteDialogueApear(){
		Adunion4Unity.Instance.ShowDelayFullScreen("12");
		MissionCompletePanel.SetActive(true);
		Time.timeScale = 0;

	}

	/// <summary>
	/// Appends one character per step and shows the growing string. For the 28-character objective
	/// at 0.2 s per letter, typing takes about 5.6 s. WaitForSeconds uses scaled time, so typing
	/// stalls while the time scale is 0.
	/// </summary>
	IEnumerator TypeText() {
		string word = string.Empty;
		foreach (char letter in currentWord) {
			word += letter;
			typeSound.Play();
			objectiveText.text = word;

			if (word.Length == currentWord.Length) {
				yield return 0;
			}
			yield return new WaitForSeconds(letterPause);
		}
	}
    // Update is called once per frame
    void Update () {

		// A Unity object reference converts to false when it is unassigned or destroyed, so the
		// HUD block runs only when the bonus text is wired up.
		if (timeBonusText) {
			timeBonusText.text = MissionComplete.timeBonus+string.Empty;
			missionBonusText.text = MissionComplete.missionCompleteBonus+string.Empty;
			totalScoreText.text = PlayerPrefs.GetInt("TotalCoins")+string.Empty;

			string niceTime = null;
			// The cast applies before % and /. For example, timeCount 125.7 becomes 125, giving 5
			// seconds and 2 minutes, which displays as "02:05".
			int seconds = (int) GameController.timeCount % 60;
			int minutes = (int) GameController.timeCount / 60;
			if (seconds < 10) {
				niceTime = "0" + minutes + ":0" + seconds;
			} else {
				niceTime = "0" + minutes + ":" + seconds; 
			}
			timeText.text = niceTime;
			// The colour turns red below 10 seconds and is never set back here.
			if (GameController.timeCount < 10) {
				timeText.color = Color.red;
			}

			// Enemies still alive are counted as objects tagged "Flesh". With 10 total and 3
			// remaining, killed is 7 and the text reads "10/7".
			killed = GameController.TotalEnemies - GameObject.FindGameObjectsWithTag ("Flesh").Length;

			enemiesText.text = GameController.TotalEnemies + "/" + killed;
		}

        GameManager();
    
    }

    void Go_Go_Go()
    {
        GetComponent<AudioSource>().PlayOneShot(go_Clip);
    }

    /// <summary>
    /// "Pause" is matched in an else-if chain that skips the objective block, but the later panel
    /// checks are separate ifs. After Pause activates PausePanel, that block also runs, but no case
    /// matches "Pause" there.
    /// </summary>
    public void BtnController(string btnName)
    {
        
		if (btnName == "Pause"){
			Adunion4Unity.Instance.ShowFullScreenAd("11");
			ButtonClick();
			// AdsCounter is static and shared with the menu and level-selection screens. Ads
			// appear only on even values, and the counter grows on each pause, so only every other
			// pause attempts the ad fallback chain.
			if(MainMenu_Script.AdsCounter%2==0)
			{
				if (Advertisement.IsReady())
				{
					Advertisement.Show();
				}
				else if (HZVideoAd.IsAvailable())
				{
					HZVideoAd.Show();
				}
				else if (HZInterstitialAd.IsAvailable()) {
					HZInterstitialAd.Show ();	
				}

				else
				{
					// This last fallback shows an ad and then loads the next one.
					StartApp.StartAppWrapper.showAd();
					StartApp.StartAppWrapper.loadAd();
				}

				Debug.Log("AdsCounter pause UnityHeyzap:"+MainMenu_Script.AdsCounter);
			}

			MainMenu_Script.AdsCounter++;
			GamePlayPanel.SetActive(false);
			PausePanel.SetActive(true);
			pause = true;
			Time.timeScale = 0;
        }
        // Objective panel
        else if (GameObject.Find("ObjectivePanel"))
        {
            switch (btnName)
            {
                case "Start":
                    
                   
				Time.timeScale = 1;
				ObjectivePanel.SetActive(false);
				GamePlayPanel.SetActive(true);
				Invoke("Go_Go_Go",2.0f);
                    break;
            }
        }
        // Pause panel
        if (GameObject.Find("PausePanel"))
        {
            switch (btnName)
            {

                case "Resume":
					ButtonClick();
					pause = false;
					GamePlayPanel.SetActive(true);
					PausePanel.SetActive(false);
					Time.timeScale = 1;
                    break;

                // The time scale must be 1 before ReloadAdWait starts, because its WaitForSeconds
                // uses scaled time. ReStart restores the panels at once, and the scene reload
                // follows 0.2 s later.
                case "Restart":
					ButtonClick();
                   	Time.timeScale = 1;
					StartCoroutine (ReloadAdWait ());
					ReStart();
                    break;

                case "Menu":
					ButtonClick();
                    Time.timeScale = 1;
                    SliderController.dogSelection = false;
                    PlayerSelection_Script.loadedLevelName = "Menu";
                    loadingPanel.SetActive(true);
                    // A FromLevel value of 1 makes MainMenu_Script.OnEnable take its
                    // alternating-interstitial path instead of the splash path.
                    PlayerPrefs.SetInt("FromLevel",1);
                    SceneManager.LoadScene("Menu");
                    break;

            }
        }

        // GameOver panel

        if (GameObject.Find("GameOverPanel"))
        {
            switch (btnName)
            {

                case "Restart":
					ButtonClick();
					Time.timeScale = 1;
					StartCoroutine (ReloadAdWait ());

                    ReStart2();
                    break;

                // The time scale is not reset here; MainMenu_Script.Update sets it to 1 on every
                // frame once the menu runs.
                case "Menu":
					ButtonClick();
					SliderController.dogSelection = false;
                    PlayerSelection_Script.loadedLevelName = "Menu";
                    loadingPanel.SetActive(true);
                    SceneManager.LoadScene("Menu");
                    break;

                case "DogSelection":
					ButtonClick();
					// Unlike Menu, this case sets the static dogSelection flag to true before
					// loading the menu scene.
					SliderController.dogSelection = true;
                    PlayerSelection_Script.loadedLevelName = "Menu";
                    loadingPanel.SetActive(true);
                    SceneManager.LoadScene("Menu");
                    break;

            }
        }
		// MissionComplete panel

		if (GameObject.Find("MissionCompletePanel"))
		{
			switch (btnName)
			{

			case "Next":
				ButtonClick();
				Time.timeScale = 1;
				loadingPanel.SetActive(true);
                    Application.LoadLevelAsync(PlayerSelection_Script.loadedLevelName);
                  break;

			case "Menu":
				ButtonClick();
				SliderController.dogSelection = false;
				PlayerSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive(true);
				SceneManager.LoadScene("Menu");
				break;

			case "DogSelection":
				ButtonClick();
				SliderController.dogSelection = true;
				PlayerSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive(true);
				SceneManager.LoadScene("Menu");
				break;

				// Registers adReward as the callback for the video shown by the line above.
				case "DoubleCoins":
				   Adunion4Unity.Instance.ShowVideoAd("31");
                    AdVedioCallBack.Instance.SetCallback(adReward);
				break;
			

			
			}
		}
    }

    /// <summary>
    /// Only a finished video grants the reward; a skipped or failed result does nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:
                adReward();
                break;
            case ShowResult.Skipped:
              
                break;
            case ShowResult.Failed:
              
                break;
        }
    }

    /// <summary>
    /// Doubles the whole stored coin total, not just this mission's bonus; for example, 1500
    /// becomes 3000. Hiding the button stops a second press on it.
    /// </summary>
    public void adReward()
    {
		Adunion4Unity.Instance.Toast("You Get The Double Reward!!!");
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") * 2);
        totalScoreText.text = PlayerPrefs.GetInt("TotalCoins")+string.Empty;
		MissionComplete.btn_double.SetActive(false);
    }

    /// <summary>
    /// Waits 0.2 s of scaled time, then loads the scene named in loadedLevelName asynchronously.
    /// </summary>
    IEnumerator ReloadAdWait() {

		yield return new WaitForSeconds(0.2f);
		Application.LoadLevelAsync (PlayerSelection_Script.loadedLevelName);

	}

    /// <summary>
    /// Restores the gameplay panels and the time scale only; the scene reload comes from the
    /// coroutine started alongside it.
    /// </summary>
    public void ReStart()
    {
        pause = false;
        GamePlayPanel.SetActive(true);
        PausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void ReStart2()
    {
        loadingPanel.SetActive(true);
        Application.LoadLevelAsync(PlayerSelection_Script.loadedLevelName);
    }
}
