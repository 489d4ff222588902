using UnityEngine;

public class Rotate_platform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so it turns 15 degrees per second about world up whatever the frame
		// rate.
		transform.Rotate(Vector3.up * Time.deltaTime*15, Space.World);
	}
}
