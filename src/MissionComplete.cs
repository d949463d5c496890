/*
 * Each time the panel is enabled, it looks up a coin bonus from the saved SelectLevel and adds it
 * to the saved TotalCoins. For levels 0 to 5 it also adds the time bonus. It then moves
 * SelectLevel on and writes the unlock flag for that next level. The static bonus values are what
 * GuiController's Update copies into the panel's text each frame. Because SelectLevel has already
 * moved on, a second enable without reloading pays out the next level's bonus.
 */
using UnityEngine;

/// <summary>
/// Grants coins when the mission-complete panel is enabled, so every enable pays out again.
/// </summary>
public class MissionComplete : MonoBehaviour {

	/// <summary>
	/// The double-coins button is made visible on every enable, so a doubling used on an earlier
	/// showing is offered again.
	/// </summary>
	public GameObject doubleCoins;
	/// <summary>
	/// This is static so GuiController.adReward can hide the button after doubling; it holds
	/// whichever panel was enabled last and stays null until one is.
	/// </summary>
	public static GameObject btn_double;
	public static int missionCompleteBonus;
	public static int timeBonus;
	void OnEnable() {
		
		doubleCoins.SetActive(true);
		btn_double = doubleCoins;
		missionCompleteBonus = 0;

		// One coin per ten seconds on timeCount, e.g. 95.4 gives 9.
		timeBonus = ((int)GameController.timeCount / 10);

		// Only levels 0 to 5 add timeBonus to the balance; later levels add the mission bonus alone,
		// yet the panel still displays timeBonus.
		if (PlayerPrefs.GetInt("SelectLevel") == 0)
		{
			// Levels 0 and 1 share 20 coins. For example, level 0 with timeCount 95.4 adds 20 + 9
			// = 29 coins.
			missionCompleteBonus = 20;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 1)
		{
			missionCompleteBonus = 20;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 2)
		{
			missionCompleteBonus = 30;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 3)
		{
			missionCompleteBonus = 40;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 4)
		{
			missionCompleteBonus = 50;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 5)
		{
			missionCompleteBonus = 60;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus + timeBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 6)
		{
			missionCompleteBonus = 70;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 7)
		{
			missionCompleteBonus = 80;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 8)
		{
			missionCompleteBonus = 90;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 9)
		{
			missionCompleteBonus = 100;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 10)
		{
			// Levels 10 and 11 both pay 150.
			missionCompleteBonus = 150;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 11)
		{
			missionCompleteBonus = 150;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 12)
		{
			missionCompleteBonus = 200;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 13)
		{
			missionCompleteBonus = 250; 
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 14)
		{
			missionCompleteBonus = 300;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 15)
		{
			missionCompleteBonus = 350;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}
		else
		{
			// Any SelectLevel above 15, or below 0, lands here and pays 500.
			missionCompleteBonus = 500;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + missionCompleteBonus);
		}

		// Moves SelectLevel on and unlocks that level for the current scene key, which the picker
		// reads; levels 20 and up stay put.
		if (PlayerPrefs.GetInt("SelectLevel") < 20)
		{
			// For example, SelectLevel 3 becomes 4 and "<scene>_level_4" is set to 1. At 19 it
			// becomes 20, and further wins leave it there.
			int nextLevelNumber = PlayerPrefs.GetInt("SelectLevel") + 1;
			PlayerPrefs.SetInt("SelectLevel", nextLevelNumber);
			PlayerPrefs.SetInt(PlayerSelection_Script.loadedLevelName + "_level_"  + nextLevelNumber, 1);
			// This reads back the flag just written, so it logs the key followed by 1.
			Debug.Log (PlayerSelection_Script.loadedLevelName+"_level_"+nextLevelNumber +"_"+ PlayerPrefs.GetInt(PlayerSelection_Script.loadedLevelName+"_level_"+nextLevelNumber));
		}
	}

    // Update is called once per frame
    void Update () {
   
	}
}
