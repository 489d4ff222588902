/*
 * Keeps this object turned, on the ground plane only, toward the next parking spot, looking it up
 * again each frame while none is held.
 */
using UnityEngine;

public class DirectionalArrow : MonoBehaviour
{
	public Save_score saves;
	public Transform Target;

	//Point to the spot to park at next
	public void Choose()
	{
		GameObject Car = GameObject.Find("Car");
		if (Car == null) return;
		int TimesParked = Car.GetComponent<MainCarScript>().TimesParked;
		// At level 2 with one parking done, this looks for parking_spot_2_2.
		GameObject Spot = GameObject.Find("parking_spot_" + saves.current_lvl + "_" + (TimesParked + 1));
		Target = Spot != null ? Spot.transform : null;
	}

	void Update()
	{
		if (Target == null)
		{
			Choose();
		}
		if (Target != null)
		{
			Vector3 dir = Target.position - transform.position;
			dir.y = 0;
			if (dir.sqrMagnitude > 0)
			{
				transform.rotation = Quaternion.LookRotation(dir);
			}
		}
	}
}
