/*
 * Gives the object a random whole-degree yaw from 0 to 359 at start, keeping its x and z angles.
 */
using UnityEngine;

public class RandomYRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {

		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, Random.Range(0,360), transform.rotation.eulerAngles.z);
	}
	

}
