using UnityEngine;
using System.Collections.Generic;

public class GameSettings : MonoBehaviour
{
	public bool Traffic;
	public bool MakeSpotsVisible;
	public bool FinishAnimation;
	public bool HealthBar;
	public int HealthAmmount = 100;
	public bool ChangeItemWhenParked;
	public bool ChangeFieldOfViewSwitch;
	public bool ChangeViewWhenGearSwitch;
	/// <summary>
	/// Number suffix of the parking spot on the current level where the vehicle starts.
	/// </summary>
	public int StartAtSpot;

	//Per level: times to park and the vehicle for each parking (1 car, 2 truck, 3 forklift)
	public int[] TimesToPark;
	/// <summary>
	/// Indexed by level minus one, then by times parked; read in
	/// MainCarScript.CheckToStartAsVehicle.
	/// </summary>
	public List<MenuSettings.StartingVehicle> StartAsVehicle;
}
