/*
 * Runs one parking level: Start reads which vehicle the player begins in, may pick a random level
 * number, then launches the StartGame coroutine, which spawns the vehicle, places it on the start
 * spot, loads the level objects, counts coins, hides every spot but the next target and ends in
 * StartAFTERCOROUTINE, which fills the HUD and records which vehicles exist. Once StartSwitch is
 * set, FixedUpdate waits two seconds and pulls the camera in, while StartCarFunction hands control
 * to the chosen vehicle through SwitchCarMode. Vehicles are turned on and off by toggling their
 * wheel colliders, Wheel and controller scripts and rigidbodies, and the camera distance follows
 * CarMode. With traffic on, CheckTraffic periodically moves off-screen AI cars to off-screen
 * waypoints near the player.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainCarScript : MonoBehaviour 
{
	//PUBLIC
	public int CarMode = 1;
	/// <summary>
	/// Zero-based count of spots already reached; it indexes the StartAsVehicle row, and
	/// TimesParked+1 is the spot suffix, e.g. level 3 with TimesParked 0 targets
	/// "parking_spot_3_1".
	/// </summary>
	public int TimesParked;
	public int RandomSpot;
	public bool ActivateFlashBack;
	public Save_score saves;
	public bool StartSwitch;
	[HideInInspector]
	public MenuSettings MS;
	[HideInInspector]
	public bool FlashBackCrash;
	[HideInInspector]
	public bool FlashBackDrive;
	[HideInInspector]
	public bool FBD;
	
	[HideInInspector]
	public bool HasCar;
	[HideInInspector]
	public bool HasTrailer;
	[HideInInspector]
	public bool HasTruck;
	[HideInInspector]
	public bool HasForkLift;
	[HideInInspector]
	public GameObject[] ParkingSpotArray;
	[HideInInspector]
	public GameObject LevelObjects;
	public Texture2D APzero;
	//PRIVATE
	float SecToStart;
	private GameObject GameSettings;
	[HideInInspector]
	public GameObject TempCar;
	private GameObject TempSelectedCar;
	[HideInInspector]
	public GameObject TempTruck;
	[HideInInspector]
	public GameObject TempTrailer;
	[HideInInspector]
	public GameObject TempForkLift;
	[HideInInspector]
	public GameObject TempLevel;
	/// <summary>
	/// Starts at 8 rather than 0, so the first CheckTraffic fires after just over 2 seconds instead
	/// of 10.
	/// </summary>
	private float TrafficCheckTimer =8;
	private bool GameHasTraffic;
	/// <summary>
	/// Filled once in StartGame from the "AI" tag, before the level objects are instantiated, so
	/// only AI cars already in the scene at that point are relocated.
	/// </summary>
	private GameObject[] AI_Car_List;
	/// <summary>
	/// Filled in StartAFTERCOROUTINE from the "Waypoint" tag and read by CheckTraffic.
	/// </summary>
	private GameObject[] WaypointList;
	/// <summary>
	/// Frustum planes of the Main Camera, recomputed at the start of each CheckTraffic run.
	/// </summary>
	private Plane[] planes;
	/// <summary>
	/// Set by CheckToStartAsVehicle; together these decide which prefab StartGame spawns, which
	/// mode StartCarFunction switches to and which target the first camera setup uses.
	/// </summary>
	private bool StartAsCar;
	private bool StartAsTruck;
	private bool StartAsForkLift;

	
	
	void Update () 
	{
		// Space toggles between car (1) and truck (2); in mode 3 it re-applies mode 3.
		// SwitchCarMode stores the new mode even when no truck exists, so the next press goes back
		// to 1.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Debug.Log("SWITCHING CAR MODE");
			if(CarMode == 1)
			{
				SwitchCarMode(2);
			}
			else if(CarMode == 2)
			{
				SwitchCarMode(1);
			}
			else if(CarMode == 3)
			{
				SwitchCarMode(3);
			}
		}
	}

	void FixedUpdate () 
	{
		// Time.deltaTime inside FixedUpdate returns the fixed step, so the timer counts game
		// seconds; CheckTraffic is started by name, so the string must match the method.
		if(GameHasTraffic)
			{
				TrafficCheckTimer += Time.deltaTime;
				if(TrafficCheckTimer >10)
				{
					TrafficCheckTimer = 0;
					StartCoroutine("CheckTraffic");
				}
			}

				//Start Car Move when Switch On

		if(StartSwitch)
		{
			// More than 2 seconds after StartSwitch, each fixed step sets GotoStartBack again and
			// shortens the camera distance by 0.5 down to 7 for the car or a forklift start; from
			// the 25 set by CameraFunction("Start") this takes 36 steps.
			SecToStart += Time.deltaTime;
			if(SecToStart > 2)
			{
					GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack = true;
					if(CarMode == 1 || (StartAsForkLift && !StartAsTruck))
					{
						transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist -=0.5f;
						if(transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist < 7)
						{
							transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 7;
						}
					}
					
			}
		}
	}
	
	
	/// <summary>
	/// CheckToStartAsVehicle runs before MS and GameSettings are assigned here, which is why it
	/// looks them up itself; it also reads current_lvl before NewRandomLevel may change it, but in
	/// random mode it ignores the table and picks the car.
	/// </summary>
	void  Start () 
	{
			//SET FLASHBACK USED TO FALSE
			CheckToStartAsVehicle();
			// Per-level save state is cleared so stars, flashback use and the completed/failed
			// flags start fresh.
			saves.FlashBackUsed = false;
			saves.StarsCollected = 0;
			saves.level_comp = saves.level_failed = false;
			MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
			PlayerPrefs.SetInt("ActivateFlashBack",0);

			GameSettings = GameObject.Find("GAME_SETTINGS");
			LevelObjects = GameObject.Find("LevelObjects");
			// FindGameObjectsWithTag only returns active objects, so the spots are captured here
			// while active; HideParkingSpots and ShowParkingSpot later work on this array because
			// deactivated spots could no longer be found by tag.
			ParkingSpotArray = GameObject.FindGameObjectsWithTag("ParkingSpot");			
			GameHasTraffic = GameSettings.GetComponent<GameSettings>().Traffic;

			//Choose Random Level if Random levels On
			if(MS.RandomLevels)
				{
					NewRandomLevel();
				}
			// StartGame is started last so the settings, spot list and level number above are
			// ready when it runs.
			StartCoroutine("StartGame");
  	}
	
	/// <summary>
	/// Pause stays set until StartCarFunction clears it.
	/// </summary>
	private void StartAFTERCOROUTINE()
	{
		saves.Pause = true;
		//Top bar
			GameObject MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
			GameObject LevelLabel = GameObject.Find("LevelLabel");
			// Pads single-digit levels to two characters, e.g. 7 shows "07" and 12 shows "12".
			if(saves.current_lvl < 10)
			{
				LevelLabel.GetComponent<UILabel>().text = "0" +saves.current_lvl.ToString();
			}
			else
			{
				LevelLabel.GetComponent<UILabel>().text = saves.current_lvl.ToString();
			}

			//Set Total Level played for new offers
			saves.TotalLevelsPlayed++;
			// Every level start counts as a played level and is written to storage at once.
			saves.save_on_android();

		//CAR VEHICLES STORE
		if(GameObject.Find("Car_"+saves.SelectedCar+"(Clone)")!= null)
		{
			HasCar = true;
			TempSelectedCar = GameObject.Find("Car_"+saves.SelectedCar+"(Clone)");
		}
		if(GameObject.Find("Trailer_1")!= null){
			HasTrailer = true;
			TempTrailer = GameObject.Find("Trailer_1");
		}
		if(GameObject.Find("Truck_1")!= null){
			HasTruck = true;
			TempTruck = GameObject.Find("Truck_1");
		}
		if(GameObject.Find("ForkLift_1(Clone)")!= null)
		{
			HasForkLift = true;
			TempForkLift = GameObject.Find("ForkLift_1(Clone)");
		}
		
		//Find Waypoint List
		WaypointList = GameObject.FindGameObjectsWithTag("Waypoint");
		// CameraFunction("Start") reads TempTruck and TempForkLift for a truck or forklift start,
		// so they must be found above first.
		CameraFunction("Start");
		GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Choose();
	}
	
	/// <summary>
	/// The first five levels are played in order, e.g. TotalFinishedLevels 3 gives level 4; from 5
	/// finished on, the int Random.Range picks 6 to 299, because its upper bound is exclusive.
	/// </summary>
	public void NewRandomLevel()
	{
		if(saves.TotalFinishedLevels < 5)
	{
		saves.current_lvl = saves.TotalFinishedLevels +1;
	}
	else
	{
		saves.current_lvl = UnityEngine.Random.Range(6, 300);
	}
	}
	
	/// <summary>
	/// Matches only the spot named for the current level and next park number; the trigger
	/// colliders HIT1 and HIT2 are re-enabled along with the object because HideParkingSpots turned
	/// them off.
	/// </summary>
	public void ShowParkingSpot()
	{
		for(int i=0; i < ParkingSpotArray.Length; i++)
		{
			if(ParkingSpotArray[i].name == "parking_spot_" + saves.current_lvl.ToString() +"_"+ (TimesParked+1).ToString())
			{
				ParkingSpotArray[i].transform.Find("HIT1").GetComponent<BoxCollider>().enabled = true;
				ParkingSpotArray[i].transform.Find("HIT2").GetComponent<BoxCollider>().enabled = true;
				ParkingSpotArray[i].gameObject.SetActive(true);
				//Add Player on Seat First
				if(GameSettings.GetComponent<GameSettings>().FinishAnimation && TimesParked == 0)
				{
					// Int Random.Range(1, 5) yields 1 to 4, choosing prefab "Characters/Male_1" to
					// "Male_4"; the number is stored in PlayerPrefs under "PassengerNumber".
					int rnd = UnityEngine.Random.Range(1, 5);
					PlayerPrefs.SetInt("PassengerNumber",rnd);
					TempCar.GetComponent<ParkingSpot>().TempChar = (GameObject)Instantiate(Resources.Load("Characters/Male_"+rnd, typeof(GameObject)));
					// GameObject.Find only finds active objects, so this lookup relies on the spot
					// having been activated above.
					Transform Spot = GameObject.Find("parking_spot_" + saves.current_lvl.ToString() +"_"+ (TimesParked+1).ToString()).transform;
					TempCar.GetComponent<ParkingSpot>().TempChar.transform.parent = Spot;
					// The passenger is parented to the spot, placed 4.5 units along its local x
					// and 0.4 up, turned to face the spot, and its idle1 animation is set to loop.
					TempCar.GetComponent<ParkingSpot>().TempChar.transform.localPosition = new Vector3(4.5f,0.4f,0);
					TempCar.GetComponent<ParkingSpot>().TempChar.transform.LookAt(Spot.position);
					TempCar.GetComponent<ParkingSpot>().TempChar.GetComponent<Animation>()["idle1"].wrapMode = WrapMode.Loop;
				}
			}
		}
	}
	
	public void HideParkingSpots()
	{
		if(GameSettings != null)
		{
		// When MakeSpotsVisible is set, every spot stays active and solid; otherwise all are
		// hidden, and ShowParkingSpot reopens the target one.
		if(!GameSettings.GetComponent<GameSettings>().MakeSpotsVisible)
		{
			for(int i=0; i < ParkingSpotArray.Length; i++)
			{
				ParkingSpotArray[i].transform.Find("HIT1").GetComponent<BoxCollider>().enabled = false;
				ParkingSpotArray[i].transform.Find("HIT2").GetComponent<BoxCollider>().enabled = false;
				ParkingSpotArray[i].gameObject.SetActive(false);
			}
		}
		}
	}
	
	public void AddLevelObjects()
	{
		Debug.Log("Levels/Level_"+saves.PlayArea + "/LevelObjects_" + saves.current_lvl);
		// Loads the prefab at "Levels/Level_<PlayArea>/LevelObjects_<level>", e.g. PlayArea 1 and
		// level 12 gives "Levels/Level_1/LevelObjects_12".
		Instantiate(Resources.Load("Levels/Level_"+saves.PlayArea + "/LevelObjects_" + saves.current_lvl, typeof(GameObject)));
        if(MS.RandomLevels)
		{
		}
		 
		if(Application.loadedLevelName == "GameLevel2")
		{

		
		}
	}
	
	/// <summary>
	/// The start spot is "parking_spot_&lt;level&gt;_&lt;StartAtSpot&gt;"; the vehicle takes its
	/// position and yaw but keeps its own pitch and roll.
	/// </summary>
	private void SetCarPosition()
	{
		//Define Position for Vehicle
		TempCar.transform.position = GameObject.Find("parking_spot_"+saves.current_lvl +"_"+ GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.position;
		//set rotation
		Vector3 TempCarRot = TempCar.transform.rotation.eulerAngles;
		TempCarRot.y = GameObject.Find("parking_spot_"+saves.current_lvl +"_"+ GameSettings.GetComponent<GameSettings>().StartAtSpot).transform.rotation.eulerAngles.y;
		TempCar.transform.eulerAngles =  TempCarRot;
	}
	
	/// <summary>
	/// CarMode is stored before the vehicle calls because the enabling call ends in
	/// CameraFunction("Back"), which picks the camera distance from CarMode; the other vehicles are
	/// switched off first and the target is switched on last. A mode whose vehicle is missing
	/// changes CarMode and toggles nothing.
	/// </summary>
	public void SwitchCarMode(int num)
	{
		CarMode = num;
		//switch to Car
		if(CarMode == 1)
		{
			if(HasTruck){TruckFunction(false);}
			if(HasForkLift){ForkLiftFunction(false);}
			if(HasCar){CarFunction(true);}
		}
		//switch to Truck
        else if(CarMode == 2 && HasTruck)
		{
			if(HasCar){CarFunction(false);}
			if(HasForkLift){ForkLiftFunction(false);}
			if(HasTruck){TruckFunction(true);}
		}
		else if(CarMode == 3 && HasForkLift)
		{
			if(HasCar){CarFunction(false);}
			if(HasTruck){TruckFunction(false);}
			if(HasForkLift){ForkLiftFunction(true);}
		}
	}
	
	public void CarFunction(bool SET)
	{
		// Re-finds the car clone on every call, so TempCar, which the camera and CheckTraffic
		// follow, points at the car again after truck mode.
		TempCar = GameObject.Find("Car_"+saves.SelectedCar+"(Clone)");
		
		if(SET)
		{
			// Unparents the car, which TruckFunction attaches to the trailer, and restores the
			// rigidbody that disabling removes.
			TempCar.transform.parent = null;
			if(TempCar.GetComponent<Rigidbody>() == null)
			{
				TempCar.AddComponent<Rigidbody>();
			}
  			CameraFunction("Back");
		}
		else
		{
			// Destroy on a component takes effect at the end of the frame, so the rigidbody is
			// still returned by GetComponent at the end of this method.
			Destroy(TempCar.GetComponent<Rigidbody>());
		}
		//Function

		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		//ADD SCRIPTS
		TempCar.GetComponent<CarController>().enabled = SET;
		TempCar.GetComponent<CarUserControl>().enabled = SET;
		TempCar.GetComponent<CarAudio>().enabled = SET;
		TempCar.GetComponent<ParkingSpot>().enabled = SET;
		// Clears the FreezeAll constraint and the disabled gravity that StartGame set on the
		// spawned car.
		TempCar.GetComponent<Rigidbody>().constraints =0;
		TempCar.GetComponent<Rigidbody>().useGravity = true;
		
	}
	
	public void ForkLiftFunction(bool SET)
	{
		// Follows CarFunction's pattern on the forklift clone, but leaves TempCar and the
		// rigidbody's constraints and gravity untouched.
		TempForkLift = GameObject.Find("ForkLift_1(Clone)");
		if(SET)
		{
				TempForkLift.transform.parent = null;
				if(TempForkLift.GetComponent<Rigidbody>() == null)
				{
					TempForkLift.AddComponent<Rigidbody>();
				}
				CameraFunction("Back");
		}
		else
		{
			Destroy(TempForkLift.GetComponent<Rigidbody>());
		}

		TempForkLift.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		//ADD SCRIPTS
		TempForkLift.GetComponent<CarController>().enabled = SET;
		TempForkLift.GetComponent<CarUserControl>().enabled = SET;
		TempForkLift.GetComponent<CarAudio>().enabled = SET;
		TempForkLift.GetComponent<ParkingSpot>().enabled = SET;
	}
	
	public void TruckFunction(bool SET)
	{
		
		// Truck and trailer are looked up again so a call before StartAFTERCOROUTINE still has
		// them.
		if(GameObject.Find("Trailer_1")!= null)
		{
				HasTrailer = true;
				TempTrailer = GameObject.Find("Trailer_1");
		}
		if(GameObject.Find("Truck_1")!= null)
		{
				HasTruck = true;
				TempTruck = GameObject.Find("Truck_1");
		}

		if(SET)
		{
			// While the truck drives, TempCar points at it, and the selected car is parented to
			// the trailer so it moves with it.
			TempCar = TempTruck;
			TempSelectedCar.transform.parent = TempTrailer.transform;
			CameraFunction("Back");
		}

		//ADD SCRIPTS
		TempTruck.GetComponent<CarController>().enabled = SET;
		TempTruck.GetComponent<CarUserControl>().enabled = SET;
		TempTruck.GetComponent<CarAudio>().enabled = SET;
		TempTruck.GetComponent<ParkingSpot>().enabled = SET;

		//Function
		TempTruck.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		// A parked truck is made kinematic here and frozen at the end; a driven one has physics
		// and free constraints.
		TempTruck.GetComponent<Rigidbody>().isKinematic = !SET;


		TempTruck.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		if(SET)
		{
			AttachTrailer();
		}
			// The ramp is shown and solid only while the truck is not being driven; the trailer's
			// front wheel colliders and Wheel scripts stay off in both states, and only the back
			// pair follow SET.
			if(HasTrailer)
			{
				TempTrailer.GetComponent<Rigidbody>().constraints = 0;
				TempTrailer.GetComponent<Rigidbody>().isKinematic = !SET;
				TempTrailer.transform.Find("Ramp").GetComponent<MeshRenderer>().enabled = !SET;
				TempTrailer.transform.Find("Ramp").GetComponent<BoxCollider>().enabled = !SET;
				
				TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = false;
				TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = false;
				TempTrailer.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
				TempTrailer.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>().enabled = false;
				TempTrailer.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>().enabled = false;
			}
		if(SET)
		{	
			TempTruck.GetComponent<Rigidbody>().constraints = 0;			
		}
		else
		{
			TempTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	
	/// <summary>
	/// Sets the camera distance by mode (car 7, truck 25, forklift 9) and targets TempCar; with
	/// FirstSet, a truck or forklift start overrides both. "Back" and "Front" raise one HUD view
	/// flag and clear the rest, "None" clears them all, and any other string only sets distance and
	/// target.
	/// </summary>
	public void CameraFunction(string dir, bool FirstSet = false)
	{
		if(CarMode ==1)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 7;
		}
		if(CarMode ==2)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
		}
		if(CarMode ==3)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 9;
		}
		transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempCar.transform);
		if(FirstSet && StartAsTruck)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempTruck.transform);
		}
		if(FirstSet && StartAsForkLift)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 9;
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempForkLift.transform);
		}
		if(dir == "Back")
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = true;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;


		}
		if(dir == "Front")
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = true;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "None")
		{
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoBack = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoFront = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoLeft = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoRight = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTop = false;
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "Start")
		{
			// "Start" recurses with "None" and FirstSet true, then forces distance 25 and copies
			// StartCamPosition onto the inner pivot; FixedUpdate later pulls the car or forklift
			// camera back in to 7.
			CameraFunction("None",true);
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
         transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").transform.localEulerAngles = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().StartCamPosition;
		}
	}
	
	public void AttachTrailer()
	{
			// Truck and trailer are looked up here in case AttachTrailer runs before TruckFunction
			// has found them.
			if(TempTruck == null){TempTruck = GameObject.Find("Truck_1");}
		if(GameObject.Find("Trailer_1") != null)		{HasTrailer = true;}
		if(HasTrailer)
		{
			
			// Spring and damper are near zero, so the trailer swings almost freely about the
			// hinge's vertical local axis, stopped only at -90 and 90 degrees.
			JointSpring spring;
            spring = new JointSpring();
            spring.spring = 0.0001f;
            spring.damper = 0.0001f;
			
            JointLimits limits;
            limits = new JointLimits();
            limits.min = -90;
            limits.max = 90f;
			
			// The joint is added only when absent, so repeated switches to truck mode reconfigure
			// one hinge instead of stacking them.
			if(TempTrailer.GetComponent<HingeJoint>() == null){TempTrailer.AddComponent<HingeJoint>();}
	        TempTrailer.GetComponent<HingeJoint>().connectedBody = TempTruck.rigidbody;
	        TempTrailer.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
	        TempTrailer.GetComponent<HingeJoint>().useSpring = true;
	        TempTrailer.GetComponent<HingeJoint>().spring = spring;
	        TempTrailer.GetComponent<HingeJoint>().useLimits = true;
	        TempTrailer.GetComponent<HingeJoint>().limits = limits;
		}
		
	}

	public void CheckToStartAsVehicle()
	{
			if(GameSettings == null){GameSettings = GameObject.Find("GAME_SETTINGS");}
			MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();

			if(!MS.RandomLevels)
			{
				
			// StartAsVehicle is indexed by level minus one and park count, e.g. level 4 with
			// TimesParked 0 reads StartAsVehicle[3].v[0]; 1 means car, 2 truck and 3 forklift.
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl-1].v[TimesParked] == 1){StartAsCar = true;}
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl-1].v[TimesParked] == 2){StartAsTruck = true;}
			if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl-1].v[TimesParked] == 3){StartAsForkLift = true;}
				
			}
			else
			{
				StartAsCar = true;
			}
	}
	
	public void StartCarFunction()
	{
		// Zeroing SecToStart and StartSwitch ends the camera pull-in in FixedUpdate; the truck
		// wins over the forklift, and the car is the fallback.
		SecToStart = 0;
		StartSwitch = false;
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack= false;
		if(StartAsTruck)
		{
			SwitchCarMode(2);
		}
		else if(StartAsForkLift)
		{
			SwitchCarMode(3);
		}
		else
		{
			SwitchCarMode(1);
		}
		saves.Pause = false;
	}
	
	
	
	
	/// <summary>
	/// Collects waypoints within squared distance 15000 (about 122 units) of TempCar that the main
	/// camera cannot see; with a trailer present, a waypoint must also be more than squared 700
	/// (about 26 units) from the trailer.
	/// </summary>
	private IEnumerator CheckTraffic()
	{

			List<GameObject> InRangeList = new List<GameObject>();
			planes = GeometryUtility.CalculateFrustumPlanes(GameObject.Find("Main Camera").GetComponent<Camera>());
			//Create List of all Waypoints (WP) That are in Range
			
			foreach(GameObject wp in WaypointList)
			{
				//If Trailer Exists the check to that also
				if(TempTrailer != null)
				{
				Vector3 diff = wp.transform.position - TempCar.transform.position;
				Vector3 diff2 = wp.transform.position - TempTrailer.transform.position;
				float curDistance = diff.sqrMagnitude;
				float curDistance2 = diff2.sqrMagnitude;
					
					if(curDistance < 15000 && curDistance2 > 700 )
					{
						if (GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds))
						{
							// Fine
						}
						else
						{
							InRangeList.Add(wp);
						}
					}
				}
				else
				{
				Vector3 diff = wp.transform.position - TempCar.transform.position;
				float curDistance = diff.sqrMagnitude;
				
					if(curDistance < 15000)
					{
						if (GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds))
						{
							// Fine
						}
						else
						{
							InRangeList.Add(wp);
						}
											
					}	
				}
			}
					//Go thru list add AI to the InRangeList in order Set their position and remove them from the list
			if(InRangeList.Count > 0)
			{
				// Each AI car the camera cannot see is reset, moved to a random collected waypoint
				// and turned to face opposite that waypoint's yaw; the waypoint is then removed,
				// so no two cars get the same one, and relocation stops once the list is empty.
				foreach(GameObject ai in AI_Car_List)
				{
					{
					if(InRangeList.Count >0)
					{
							if (GeometryUtility.TestPlanesAABB(planes, ai.renderer.bounds))
						{
							 //Fine
						}
						else
						{
							//Create random num with num of WP's
							int ran = UnityEngine.Random.Range(0,InRangeList.Count);
							ai.GetComponent<CarAI_Basic>().enabled = true;
							ai.GetComponent<CarAI_Basic>().Crashed = false;
							ai.GetComponent<CarAI_Basic>().Turning = false;
							ai.GetComponent<CarAI_Basic>().TurnedAmmount = 0;
							ai.GetComponent<CarAI_Basic>().dirNum = 0;
							ai.GetComponent<CarAI_Basic>().TakeWP = false;
							ai.GetComponent<CarAI_Basic>().tmp = InRangeList[ran].transform.rotation.eulerAngles;
							ai.transform.position = InRangeList[ran].transform.position;
							ai.transform.rotation = Quaternion.Euler(0,(InRangeList[ran].transform.eulerAngles.y + 180),0);
							InRangeList.RemoveAt(ran);
						}
					// Yields one frame per AI car, spreading the relocation over several frames.
					yield return null;
					}
					}

				}
			}
	}
	
	/// <summary>
	/// The first yield waits a frame so Start finishes before anything spawns.
	/// </summary>
	private IEnumerator StartGame()
	{
		//Spawn CAR and level
		yield return null;
			
			//Add Car
			
		if(StartAsCar || StartAsTruck)
		{
			// A truck start also spawns the car, which rides on the trailer; it stays frozen and
			// without gravity until CarFunction(true) releases it.
			TempCar = (GameObject)Instantiate(Resources.Load("Cars/Car_"+saves.SelectedCar, typeof(GameObject)));
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			TempCar.GetComponent<Rigidbody>().useGravity = false;
		}
		if(StartAsForkLift)
		{
			TempCar = (GameObject)Instantiate(Resources.Load("Cars/ForkLift_1", typeof(GameObject)));
			
		}		
			SetCarPosition();

		// Waits one second before finding the car clone and the AI cars.
		yield return new WaitForSeconds(1);

		TempSelectedCar = GameObject.Find("Car_"+saves.SelectedCar+"(Clone)");
		yield return null;
		AI_Car_List = GameObject.FindGameObjectsWithTag("AI");
		yield return null;

		AddLevelObjects();
		// Waits 0.25 seconds after loading the level objects before collecting the coins by tag.
		yield return new WaitForSeconds(0.25f);
		TempCar.GetComponent<ParkingSpot>().CoinArray = GameObject.FindGameObjectsWithTag("Coin");
		// TotalStars and StarsFound both start at the coin count, and the label shows "0/N"
		// because StarsCollected was reset in Start.
		saves.TotalStars = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		TempCar.GetComponent<ParkingSpot>().StarsFound = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		
		GameObject StarsCollected = GameObject.Find("CollectedStarsLabel");
		StarsCollected.GetComponent<UILabel>().text = saves.StarsCollected.ToString() +"/"+ TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		yield return null;
		// Spots are hidden before the target is shown, so only the next spot stays visible.
		HideParkingSpots();
		yield return null;
		ShowParkingSpot();
		// StartSwitch starts the two-second countdown in FixedUpdate before the loading screen is
		// told to change.
		StartSwitch = true;
		StartAFTERCOROUTINE();
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(1);

	}
}
