using UnityEngine;

public class RotationArroundY : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// 1 degree per frame about local y, so speed follows frame rate.
		transform.Rotate(0, 1, 0);
	}
}
