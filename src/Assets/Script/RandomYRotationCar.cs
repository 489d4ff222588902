/*
 * At start, turns the object 180 degrees about y for random values 0 and 2, and leaves it as it is
 * for 1.
 */
using UnityEngine;

public class RandomYRotationCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int temp = Random.Range(0,3); 
		
		if(temp==0){
			transform.Rotate(0,180,0);
		}
		else if (temp==1){
			transform.Rotate(0,0,0);
		}
		else transform.Rotate(0,180,0);
	}

}
