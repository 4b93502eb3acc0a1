/*
 * Keeps this object upright by resetting its world rotation every frame, even while a parent
 * rotates.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour {
	void Update () {
		transform.rotation = Quaternion.identity;
	}
}
