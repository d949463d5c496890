/*
 * Each time the object is enabled, its Image's alpha fades to 0.5 over 1.5 seconds of scaled time.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelFadeIn : MonoBehaviour {

    void OnEnable()
    {
        GetComponent<Image>().CrossFadeAlpha(0.5f, 1.5f, false);
    }
}
