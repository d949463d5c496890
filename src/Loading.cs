/*
 * An empty component class with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
}
