/*
 * Runs a level's countdown and win and lose checks, and ties them to ads from several networks.
 * Start sets up the networks, the timer and the enemy count. While GuiController is not paused,
 * over or complete, Update counts down, offers a rewarded video when health is low, and schedules
 * game over or mission complete. The panel buttons call WatchVideoNo or WatchVideoYes, and a
 * finished video reaches adReward.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using ChartboostSDK;
using Heyzap;

public class GameController : MonoBehaviour {
	
	private GameObject MainCam;
	private GameObject Player;
	public static int TotalEnemies;
	public static float timeCount;
	private bool isMissionCompleted;
    public bool IsAdShown;
    public GameObject RewardAddPanel;
    public static bool die;
    private RewardBasedVideoAd rewardBasedVideo;

    private string placementID = "rewardedVideo";
	
	void Start () {
		die = false;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        Chartboost.cacheInterstitial (CBLocation.Default);
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        GoogleMobileAdsDemoScript.instance.RequestInterstitial();
        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
		// Seconds left: Update counts this down and adReward adds 40.
		timeCount = 480;
		MainCam = GameObject.Find ("Main Camera");
		Player = GameObject.Find ("FPS Player");
		TotalEnemies = GameObject.FindGameObjectsWithTag ("Flesh").Length;
		HZVideoAd.Fetch();
		HZInterstitialAd.Fetch();
        IsAdShown = false;
    }
	
	void Update () {
	
		if (!GuiController.gameOver && !GuiController.missionComplete && !GuiController.pause) {

			if (timeCount >= 0) {
				timeCount -= Time.deltaTime;
			} else {
				// Once time runs out, the timer holds at zero and health is forced to 9, which is
				// low enough to reach the reward offer below.
				timeCount = 0;
				Player.GetComponent<FPSPlayer>().hitPoints = 9;
			}

			if (Player.GetComponent<FPSPlayer>().hitPoints <= 15) {
                
                if (Advertisement.IsReady (placementID) || rewardBasedVideo.IsLoaded()) {
                    

                    RewardAddPanel.SetActive(true);

                    // A time scale of zero makes Time.deltaTime zero, which pauses the countdown
                    // until adReward or WatchVideoNo sets the scale back to 1.
                    Time.timeScale=0;

                } else if (Player.GetComponent<FPSPlayer>().hitPoints <= 5){
					Invoke ("ShowGameOver", 2);
				}
			}

			if (GameObject.FindGameObjectsWithTag ("Flesh").Length == 0) {

                Invoke("ShowMissionComplete", 2);
				
				
			}

			MainCam.SendMessage ("ShowNavigator", true);

		}
		else
		{
			MainCam.SendMessage ("ShowNavigator", false);
		}
		
	}
	private void ShowGameOver () {
		
		Debug.Log ("+++ ShowGameOver() : Void");
		GuiController.gameOver = true;
        // IsAdShown limits the ad and the AdsCounter step to one per level, even when ShowGameOver
        // runs again from WatchVideoNo or from queued invokes.
        if (!IsAdShown)
        {
            MainMenu_Script.AdsCounter = MainMenu_Script.AdsCounter + 1;
            IsAdShown = true;
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
               
				GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
            }

        }

		CancelInvoke ("ShowGameOver");

    }

    private void ShowMissionComplete () {
		
		GuiController.missionComplete = true;
		

		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
		else
		{
			
			GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		
		}
		
		// Drops the copies that Update queued on each frame before missionComplete was set.
		CancelInvoke ("ShowMissionComplete");
		
	}
	void go_admob_call () {
		
		GoogleMobileAdsDemoScript.instance.ShowInterstitial ();

	}
	
	void go_unity_call () {
		
		if (Advertisement.IsReady ()) {
			Advertisement.Show();
		}
		else
		{
			
			GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		}
		
	}

    public void WatchVideoNo()
    {

        Time.timeScale = 1;
        GuiController.gameOver = true;
        RewardAddPanel.SetActive(false);
        die = true;
        ShowGameOver ();

    }
    public void WatchVideoYes()
    {

        if (Advertisement.IsReady (placementID)) {


			ShowOptions options = new ShowOptions ();
			// Only a Finished result calls adReward; a skipped or failed video leaves the panel up
			// and time frozen.
			options.resultCallback = HandleShowResult;

			Advertisement.Show (placementID, options);
		} else if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
			// A new rewarded video is requested right after showing this one, so one can be loaded
			// for the next offer.
			GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
        }

	}
	private void HandleShowResult(ShowResult result) {

		switch (result)
		{
		case ShowResult.Finished:
			adReward ();
			break;
		case ShowResult.Skipped:
			
			break;
		case ShowResult.Failed:

			break;
		}
		
	}

    public void adReward()
    {

        Time.timeScale = 1;
        // Example: a player at 10 hit points resumes with 60, and the timer gains 40 seconds.
        Player.GetComponent<FPSPlayer>().hitPoints += 50f;
        timeCount += 40f;
        RewardAddPanel.SetActive(false);
        
    }

}
