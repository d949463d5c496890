/*
 * Runs the main menu. On first launch it grants a starting coin balance, and on each enable it
 * chooses between a splash ad and an alternating interstitial based on the "FromLevel" key. Menu
 * buttons then open panels and show ads. AdsCounter is a static counter shared with the
 * level-selection and in-game screens: an ad is attempted only on even values and the counter
 * grows after each check, so ads alternate across screens. WatchVideo tries one rewarded-video
 * source and then another, and HandleShowResult credits coins for a finished video.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Heyzap;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class MainMenu_Script : MonoBehaviour {
	/// <summary>
	/// The counter starts at 1, so the first check shows no ad and raises it to 2, and the next
	/// check attempts one. Being static, it survives scene loads.
	/// </summary>
	public static int AdsCounter=1;
	public GameObject WeaponStore;
    public GameObject ExitPanel;
	public GameObject BIKESelection;
	public GameObject levelloading;
	public GameObject settingPanel;
	public GameObject AttachmentSystem;
	public GameObject gos_Cong;
	public GameObject gos_VideoNotAvaiable;
    //GoogleMobileAds
    private RewardBasedVideoAd rewardBasedVideo;
	int cashAdded;
	public Text TotalCoins;
	public AudioSource btnSound;
	private string zoneId = "rewardedVideo";


	bool IsShow;
	void Start(){
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		IsShow = false;

		// A missing key reads as 0, so 1500 coins are granted once, and the stored flag then
		// blocks later grants.
		if (PlayerPrefs.GetInt ("FirstTimeCoins") == 0) {
			PlayerPrefs.SetInt ("TotalCoins", 1500);
			PlayerPrefs.SetInt ("FirstTimeCoins", 1);
		}
		TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

	}


    void OnEnable()
    {

		// FromLevel is 0 on first launch or after Exit, which gives the splash path, and 1 after
		// returning from a level. It is set to 1 at the end, so later enables take the alternation
		// path.
		if (PlayerPrefs.GetInt ("FromLevel") == 0) {
			StartCoroutine (ShowAdSplash ());
		} else if (PlayerPrefs.GetInt ("FromLevel") == 1) {
			if (AdsCounter % 2 == 0) {

					if (Chartboost.hasInterstitial (CBLocation.Default)) {
						Chartboost.showInterstitial (CBLocation.Default);
					} else if (Advertisement.IsReady ()) {
						Advertisement.Show ();
					} 

				Debug.Log ("AdsCounter_MenuStart Chartboost:" + AdsCounter);


			}
			AdsCounter++;

		}
		PlayerPrefs.SetInt ("FromLevel", 1);
    }

	void showSplashAds()
	{
	}

	IEnumerator ShowAdWhenReady()
	{   
		while (!Advertisement.IsReady()) {
			yield return null;
		}
		Advertisement.Show();
	}

	/// <summary>
	/// The splash ad is requested only on Android; the loading view is hidden after 1.5 s on every
	/// platform.
	/// </summary>
	IEnumerator ShowAdSplash(){
		levelloading.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		if (Application.platform == RuntimePlatform.Android) {
			StartApp.StartAppWrapper.showSplash ();
		}
		levelloading.SetActive (false);

	}

	// Update is called once per frame
	void Update () {
		// Forces normal speed every frame, which undoes a time scale of 0 left by a pause or
		// game-over panel in a level.
		Time.timeScale = 1f;


		if (Input.GetKeyUp (KeyCode.Escape))
        {
			Adunion4Unity.Instance.ShowFullScreenAd("13");
			Adunion4Unity.Instance.ExitGame ();
        }
	}
	public void OpenLink(string link)
	{
		ButtonClick ();
		Application.OpenURL(link);
	}
	public void ExitBack()
	{
		ButtonClick ();
		ExitPanel.SetActive (false);
		IsShow = false;
	}

	public void ExitOK()
	{
		ButtonClick ();
		Application.Quit();
	}

	public void BtnController(string btnName)
    {
		switch (btnName)
		{
		case "Play":
				ButtonClick ();
				StartCoroutine (showAds ());
				
				Adunion4Unity.Instance.ShowFullScreenAd("17");

				break;
			case "Rate":
				ButtonClick ();

				Adunion4Unity.Instance.MoreGame();

				break;
			case "More":
				ButtonClick ();
				Adunion4Unity.Instance.MoreGame();

				break;
			case "Privacy":
				ButtonClick ();
				Adunion4Unity.Instance.MoreGame();

				break;
			case "Attachments":
				ButtonClick ();
				StartCoroutine (showAdsAttachments ());

				Adunion4Unity.Instance.ShowFullScreenAd("16");

				break;
			case "Setting":
				ButtonClick ();
				settingPanel.SetActive (true);
				
				Adunion4Unity.Instance.ShowFullScreenAd("15");

				Adunion4Unity.Instance.ShowBanner("8");

				break;
			case "SettingClose":
				ButtonClick ();
				settingPanel.SetActive (false);
				Adunion4Unity.Instance.CloseBanner ();
				break;

			case "Exit":
				ButtonClick ();
				Debug.Log ("Exit");
				// Setting FromLevel to 0 sends the next OnEnable down the splash-ad path.
				PlayerPrefs.SetInt ("FromLevel", 0);
				ExitPanel.SetActive (true);
				IsShow = true;

				Adunion4Unity.Instance.ShowFullScreenAd("13");
				break;

		}
    }

	/// <summary>
	/// Shows the loading view, waits 1.5 s, shows an interstitial and requests the next one, then
	/// swaps to the attachments view. Deactivating this object stops its coroutines, so that step
	/// comes last.
	/// </summary>
	IEnumerator showAdsAttachments(){
		levelloading.SetActive (true);
		yield return new WaitForSeconds (1.5f);


		GoogleMobileAdsDemoScript.instance.ShowInterstitial();
		GoogleMobileAdsDemoScript.instance.RequestInterstitial();






		yield return new WaitForSeconds (0.5f);
		levelloading.SetActive (false);
		AttachmentSystem.SetActive (true);
		this.gameObject.SetActive (false);

	}

	/// <summary>
	/// The 1.5 s wait and the interstitial happen only on even counter values, so the delay is 2 s
	/// with an ad and 0.5 s without.
	/// </summary>
	IEnumerator showAds(){
		levelloading.SetActive (true);
		if (AdsCounter % 2 == 0) {
			yield return new WaitForSeconds (1.5f);

				GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
				GoogleMobileAdsDemoScript.instance.RequestInterstitial ();
			Debug.Log ("AdsCounter PlayAdmob:" + AdsCounter);
		}
		AdsCounter++;
		yield return new WaitForSeconds (0.5f);
		levelloading.SetActive (false);
		WeaponStore.SetActive (true);
		this.gameObject.SetActive (false);

        }
    /*
	 * VIDEO ADS
	 * */

	public void WatchVideo(string bonusPoints)
	{
		ButtonClick ();
		// The bonus string must be numeric, or int.Parse throws. For example, "500" is stored and
		// added to the total when the video finishes.
		cashAdded = int.Parse (bonusPoints);
		if (string.IsNullOrEmpty (zoneId)) {
			zoneId = null;
		}


		if (Advertisement.IsReady (zoneId)) {
			Advertisement.Show (zoneId, new ShowOptions {resultCallback =  HandleShowResult});
		} 

		else if (rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show ();
			GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
        }
		else {
			VideoNotShow ();
		}
    }


	/// <summary>
	/// Shows the video with the given options if one is ready; otherwise it closes the
	/// congratulations dialog and shows the not-available alert. It then polls every frame until an
	/// ad becomes ready.
	/// </summary>
	IEnumerator ShowAdWhenReady(ShowOptions options)
	{
		
		if (Advertisement.IsReady()) {
			Advertisement.Show(zoneId, options);
		} else {
			CloseDialogue ();
			gos_VideoNotAvaiable.SetActive(true);
			Invoke ("VideoNotShow", 2.0f);
		}


		while (!Advertisement.IsReady()) {
			yield return null;
		}
	}

	public void VideoNotShow(){
		gos_VideoNotAvaiable.SetActive (true);
	}

	public void VideoNotShowClose(){

		gos_VideoNotAvaiable.SetActive (false);

	}
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// The coins are added only when the video finishes; a failed video shows the
			// "not available" alert.
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + cashAdded);
			CloseDialogue ();
			Congratulaion ();
			TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            break;
        case ShowResult.Skipped:
            Debug.LogWarning("Video was skipped.");
			
            break;
        case ShowResult.Failed:
            Debug.LogWarning("Video failed to show.");
			
			CloseDialogue ();
			VideoNotShow ();
            break;
        }
    }
	public void Congratulaion()
	{
		gos_Cong.SetActive (true);

	}
	public void CloseDialogue()
	{
		gos_Cong.SetActive (false);
	}
	public void ButtonClick(){
		if(PlayerPrefs.GetInt("sound")==1) {
			btnSound.Play(); 
		}
	}
}
