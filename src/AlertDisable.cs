/*
 * Deactivates its object timeToActiveFalse seconds after every enable.
 */
using UnityEngine;

public class AlertDisable : MonoBehaviour {


    public float timeToActiveFalse=4f;
	
	void OnEnable () {
        Invoke("disableAlert", timeToActiveFalse);

    }
    void disableAlert () {
        gameObject.SetActive(false);
    }
}
