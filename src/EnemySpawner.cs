/*
 * Spawns enemies at distinct random spawn points, with more of them on higher levels, and starts
 * the music and a delayed go sound.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

	public GameObject enemyPref;
	public GameObject[] enemies;
	private AudioSource audio;
	public AudioSource music;
	public AudioClip go_Clip;
	public int[] randomNumbers;
	public int minimumEnemies=4;

	void Awake(){
		minimumEnemies = 6;
		if (PlayerPrefs.GetInt ("music") == 1) {
			music.Play ();
			
		}
		DecimalRandomGenerate (enemies.Length);
		for (int i = 0; i < enemies.Length; i++) {
			// The count is 6 plus SelectLevel, capped by the number of points: level 2 with 10
			// points spawns 8 enemies at the first 8 shuffled points.
			if (i < (minimumEnemies + PlayerPrefs.GetInt ("SelectLevel"))) {
				Instantiate (enemyPref, enemies [randomNumbers [i]].transform.position, Quaternion.identity);
			}
		}
		audio = GetComponent<AudioSource> ();
	}


	void OnEnable () {
		Invoke ("Go_Go_Go",1f);

	}
	void Go_Go_Go () {
		audio.PlayOneShot (go_Clip);

	}
	/// <summary>
	/// Fills randomNumbers with a random ordering of 0 to genPos-1, redrawing any slot whose value
	/// already appears earlier.
	/// </summary>
	public void DecimalRandomGenerate(int genPos)
	{
		int i,j;
		
		randomNumbers = new int[genPos];
		
		for(i=0;i<randomNumbers.Length;i++)
		{
			bool duplicate=false;
			
			
			int randomNumber=Random.Range(0,genPos);
			randomNumbers[i]=randomNumber;
			
			
			for(j=0;j<i;j++)
			{
				if(randomNumbers[j]==randomNumbers[i])
				{
					duplicate=true;
					break;
				}
			}
			
			if(duplicate==true)
			{
				i--;
				
			}
			
		}
	}
}
