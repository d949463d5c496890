/*
 * When the level-selection screen is enabled, it starts and preloads ad networks, marks level 0
 * unlocked, and sets each level button's interactable state from PlayerPrefs keys of the form
 * scene name + "_level_" + index. It may also show an ad and types the objective text. Picking a
 * level stores its number under "SelectLevel", then showAdsLevel shows a loading view and an
 * interstitial before loading the scene named in loadedLevelName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using ChartboostSDK;

public class LevelSelection_Script : MonoBehaviour {
	
    public GameObject loading;
	public GameObject  menuObj;
	public GameObject  levelObj;
	public GameObject dashmanObj;

	public Button[] de_scene_level;
	public float letterPause = 0.2f;
	private string currentWord = "Find and Kill all terrorist!";
	public AudioSource btnSound;
	public AudioSource typingSound;
	public Text objectiveText;
    
    void OnEnable() {

		// Initializing Ad here
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		// PreLoad Ads here
		HZVideoAd.Fetch();
		HZInterstitialAd.Fetch ();
		Chartboost.cacheInterstitial(CBLocation.Default);
		
		dashmanObj.SetActive (true);
		// Level 0 is always marked unlocked, so at least the first button is usable. If
		// loadedLevelName is "A", the key is "A_level_0".
		PlayerPrefs.SetInt (PlayerSelection_Script.loadedLevelName + "_level_" + 0, 1);
		for (int i = 0; i < de_scene_level.Length; i++) {
			Debug.Log (PlayerPrefs.GetInt ("level" + PlayerSelection_Script.loadedLevelName + "_level_" + i));
			// A missing key reads as 0, so any level without a stored 1 stays non-interactable.
			if (PlayerPrefs.GetInt (PlayerSelection_Script.loadedLevelName + "_level_" + i) == 1) {
				de_scene_level [i].interactable = true;
			} else {
				de_scene_level [i].interactable = false;
			}
		}
		// The static counter shared with the menu and in-game pause means an ad is attempted only
		// when the running count is even.
		if (MainMenu_Script.AdsCounter % 2 == 0) {

			if (Advertisement.IsReady()) {
				Advertisement.Show ();

			} else if (Heyzap.HZVideoAd.IsAvailable ()) {
				Heyzap.HZVideoAd.Show ();
			} 
			else if (Chartboost.hasInterstitial(CBLocation.Default)) {
				Chartboost.showInterstitial(CBLocation.Default);
			} 
			else if (HZInterstitialAd.IsAvailable ()) {
				HZInterstitialAd.Show();
			}
			Debug.Log ("AdsCounter LevelSelection UnityHeyzap:" + MainMenu_Script.AdsCounter);

		}
		MainMenu_Script.AdsCounter++;

		currentWord = "Find and Kill all terrorist!";

		StartCoroutine (TypeText ());

	}
		


	// Update is called once per frame
	void Update () {
	}
	IEnumerator TypeText() {
		string word = string.Empty;
		foreach (char letter in currentWord) {
			word += letter;
			typingSound.Play();
			objectiveText.text = word;

			if (word.Length == currentWord.Length) {
				yield return 0;
			}
			yield return new WaitForSeconds(letterPause);
		}
	}


    public void BtnLevelController(string btnName)
    {
		Adunion4Unity.Instance.ShowFullScreenAd("22");
		// The button name must be digits, or int.Parse throws. For example, "3" stores SelectLevel
		// 3, which MissionVoices reads on Start.
		int levelNumber = int.Parse (btnName);
		Debug.Log ("level: " + levelNumber);
		PlayerPrefs.SetInt ("SelectLevel", levelNumber);
		StartCoroutine (showAdsLevel ());

    }
	public void btnBack(){
		Adunion4Unity.Instance.ShowFullScreenAd("23");
		ButtonClick ();
		menuObj.SetActive (true);
		levelObj.SetActive (false);
		// Tells the main menu's OnEnable that it was reached from a level, so it takes the
		// alternating-ad path.
		PlayerPrefs.SetInt ("FromLevel", 1);
	}

	/// <summary>
	/// Both waits use scaled time, so about 1.5 s passes before the scene load starts.
	/// </summary>
	IEnumerator showAdsLevel(){
		ButtonClick ();
		dashmanObj.SetActive (false);
		loading.SetActive (true);
		yield return new WaitForSeconds (1f);
		GoogleMobileAdsDemoScript.instance.ShowInterstitial();
		GoogleMobileAdsDemoScript.instance.RequestInterstitial();
		yield return new WaitForSeconds (0.5f);
		levelObj.SetActive (false);

		Application.LoadLevelAsync (PlayerSelection_Script.loadedLevelName);
	}

	public void Back()
	{
		ButtonClick ();
		Application.LoadLevel("Menu");
	}
	public void ButtonClick(){
		if(PlayerPrefs.GetInt("sound")==1) {
			btnSound.Play(); 
		}
	}
}
