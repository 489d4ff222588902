/*
 * Spins the object 1 degree per frame about its local z axis, the opposite way to RotatingScript.
 */
using UnityEngine;

public class RotatingScript2 : MonoBehaviour {

	void Update () {
		transform.Rotate(0, 0, -1);
	}
}
