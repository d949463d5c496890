using UnityEngine;

/// <summary>
/// Player selection: its button names the gameplay scene that the level picker reads and loads.
/// </summary>
public class PlayerSelection_Script : MonoBehaviour {

	public static string loadedLevelName;
	public GameObject levelSelection;

	public void BtnPlayerSelection (string levelName) {
		loadedLevelName = levelName;
		levelSelection.SetActive (true);
		gameObject.SetActive (false);
	}
}
