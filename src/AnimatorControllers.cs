/*
 * Picks the character's starting animation from the saved SelectLevel value by setting Animator
 * bools once at Start.
 */
using UnityEngine;

public class AnimatorControllers : MonoBehaviour {

	public Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		// Levels 1, 3, 7 to 9 and 11 swap idle-walk for bomb fixing, level 0 for running, and
		// level 10 turns idle-walk on; any other value leaves the controller's defaults.
		if (PlayerPrefs.GetInt ("SelectLevel") == 0) {
			anim.SetBool ("IDleWalk", false);
			anim.SetBool ("IDleRun", true);
		}
		if (PlayerPrefs.GetInt ("SelectLevel") == 1) {
			anim.SetBool ("IDleWalk", false);
			anim.SetBool ("BombFixing", true);
		}
		if (PlayerPrefs.GetInt ("SelectLevel") == 3) {
			anim.SetBool ("IDleWalk", false);
			anim.SetBool ("BombFixing", true);
		}
		if (PlayerPrefs.GetInt ("SelectLevel") >= 7 && PlayerPrefs.GetInt ("SelectLevel") < 10) {
			anim.SetBool ("IDleWalk", false);
			anim.SetBool ("BombFixing", true);
		}
		if (PlayerPrefs.GetInt ("SelectLevel") == 10) {
			anim.SetBool ("IDleWalk", true);
		}
		if (PlayerPrefs.GetInt ("SelectLevel") == 11) {
			anim.SetBool ("IDleWalk", false);
			anim.SetBool ("BombFixing", true);
		}
	}
}
