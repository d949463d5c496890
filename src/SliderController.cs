/*
 * Just a static flag, which the game-over DogSelection button sets.
 */
using UnityEngine;

public class SliderController : MonoBehaviour {

	public static bool dogSelection;
}
