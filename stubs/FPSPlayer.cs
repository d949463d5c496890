// Stand-in for the FPS controller asset's player script: only the health that the game reads and writes.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100f;
}
