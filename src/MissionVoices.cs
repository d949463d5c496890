/*
 * Reads "SelectLevel" on Start and schedules at most one delayed, level-specific action. For level
 * 0, after 1 s, it plays a voice clip, shows the censor object and starts the police walk
 * animation. For levels 6 and 7, it hides a fire object after 3 s. Other values do nothing.
 */
using UnityEngine;

public class MissionVoices : MonoBehaviour {

	public AudioClip l1_Audio;
	public GameObject policeLevel01;
	public GameObject censor;
	public GameObject fire07;
	public GameObject fire08;
	void Start () {
		if (PlayerPrefs.GetInt("SelectLevel") == 0)
		{
			Invoke("LevelOne",1f);
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 1)
		{
			
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 2)
		{
			
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 3)
		{
			
			
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 4)
		{
			
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 5)
		{
			
			
		}
		else if (PlayerPrefs.GetInt("SelectLevel") == 6)
		{
			Invoke("LevelSeven",3f);
		} 
		else if (PlayerPrefs.GetInt("SelectLevel") == 7)
		{
			Invoke("LevelEight",3f);
		} 
	}


	void LevelOne(){
		GetComponent<AudioSource>().PlayOneShot(l1_Audio);
		censor.SetActive(true);
		policeLevel01.GetComponent<Animation>().Play("Walk with carbine aimed");

	}
	void LevelSeven(){
		fire07.SetActive(false);

	}
	void LevelEight(){
		fire08.SetActive(false);
	
	}
}
