/*
 * Spins the object 2 degrees per frame about its local z axis, so the speed depends on frame rate.
 */
using UnityEngine;

public class RotatingScript : MonoBehaviour {

	void Update () {
		transform.Rotate(0, 0, 2);
	}
}
