/*
 * Drives one vehicle from HUD input and applies, saves and restores its cosmetic setup. Start
 * works out the vehicle kind and a numeric id from the GameObject's name. For "Car" vehicles it
 * then loads decal textures, seeds saved data on a first-save flag, and runs LoadCar, FindWheels,
 * DeactivateWheels and SetCarCustomization in that order. FixedUpdate freezes the rigidbody while
 * a popup or pause is active; otherwise it feeds HUD throttle and steering into
 * CarController.Move. The Selected* indexes and Bought_* flags are the shared state that SaveCar
 * and LoadCar mirror to PlayerPrefs keys prefixed "Car_"+CarID. Several methods reach the Wheel_n
 * and Bought_* fields by reflection on their names, so renaming those fields breaks the lookups.
 */
using System;
using UnityEngine;

[RequireComponent (typeof (CarController))]
public class CarUserControl : MonoBehaviour
{
	/// <summary>
	/// Steering value passed to car.Move; copied from the HUD's wheel angle each physics step, and
	/// negated when CarType is 3.
	/// </summary>
	[HideInInspector] public float h;
	/// <summary>
	/// Throttle value passed to car.Move; a negative value sets Braking while the car is not
	/// reversing.
	/// </summary>
	[HideInInspector] public float v;
	private CarController car;
	/// <summary>
	/// Drives the two brake lens flares while not reversing; it is only updated when GoReverse is
	/// false, so it keeps its last value while reversing.
	/// </summary>
	[HideInInspector] public bool Braking;
	/// <summary>
	/// Wheel holders filled by FindWheels; DeactivateWheels and SetCarCustomization read them back
	/// by reflection as "Wheel_"+i, so these four names must stay as they are.
	/// </summary>
	[HideInInspector] public GameObject Wheel_1;
	[HideInInspector] public GameObject Wheel_2;
	[HideInInspector] public GameObject Wheel_3;
	[HideInInspector] public GameObject Wheel_4;

	/// <summary>
	/// Set in Start from the name prefix: 1 for "Car", 2 for "Truck", 3 for "ForkL"; any other name
	/// keeps the serialized value.
	/// </summary>
	public int CarType = 1;

	/// <summary>
	/// Only looked up when the CustomizeMenu scene is loaded; stays null in other scenes.
	/// </summary>
	[HideInInspector] private GameObject Icon_Unlock;
	private GameObject HUD;
	private GameObject SteerW;
	/// <summary>
	/// Decal textures indexed by the two-digit suffix of each texture's name, with 13 slots;
	/// SetCarCustomization reads slot SelectedDecals-1.
	/// </summary>
	public Texture2D[] TempCarDecals;
	private GameObject LicensePlateFront;
	private GameObject LicensePlateBack;
	/// <summary>
	/// Parsed from the name starting at index 4 and used as the key prefix for every saved setting
	/// of this car.
	/// </summary>
	private int CarID;

	public Save_score saves;
	public RotatableGuiItem Steer;

	public Material BrakeShader;

	public GameObject Body;
	/// <summary>
	/// Indexes into Body's material array where the paint and glass materials are swapped in.
	/// </summary>
	public int BodyShaderNum = 1;
	public int GlassShaderNum = 1;
	public GameObject LenseFlare_1;
	public GameObject LenseFlare_2;

	/// <summary>
	/// Decal texture used when no extra decal is selected (SelectedDecals of 1 or less).
	/// </summary>
	public Texture2D APzero;

	public GameObject TempLight;
	public bool LightsOn = true;
	public bool FirstSave;

	/// <summary>
	/// One-based choice numbers that become part of resource names, e.g. SelectedPaint 3 loads
	/// "Materials/Body_3".
	/// </summary>
	[HideInInspector] public int SelectedPaint = 1;
	[HideInInspector] public int SelectedDecals = 1;
	[HideInInspector] public int SelectedWheels = 1;
	[HideInInspector] public int SelectedWheelsColor = 1;
	[HideInInspector] public int SelectedGlass = 1;
	[HideInInspector] public int SelectedNeon = 1;

	/// <summary>
	/// Values that BackToOriginal copies back into the Selected* fields.
	/// </summary>
	[HideInInspector] public int OriginalSelectedPaint = 1;
	[HideInInspector] public int OriginalSelectedDecals = 1;
	[HideInInspector] public int OriginalSelectedWheels = 1;
	[HideInInspector] public int OriginalSelectedWheelsColor = 1;
	[HideInInspector] public int OriginalSelectedGlass = 1;
	[HideInInspector] public int OriginalSelectedNeon = 1;
	
	/// <summary>
	/// Ownership flags; the per-group counts (10, 13, 14, 10, 10, 10) must match the loop bounds in
	/// SaveCar and the branches in UnlockItem and LoadCar.
	/// </summary>
	[HideInInspector] public bool Bought_Paint_1 = true;
	[HideInInspector] public bool Bought_Paint_2 = false;
	[HideInInspector] public bool Bought_Paint_3 = false;
	[HideInInspector] public bool Bought_Paint_4 = false;
	[HideInInspector] public bool Bought_Paint_5 = false;
	[HideInInspector] public bool Bought_Paint_6 = false;
	[HideInInspector] public bool Bought_Paint_7 = false;
	[HideInInspector] public bool Bought_Paint_8 = false;
	[HideInInspector] public bool Bought_Paint_9 = false;
	[HideInInspector] public bool Bought_Paint_10 = false;
	
	[HideInInspector] public bool Bought_Decals_1 = true;
	[HideInInspector] public bool Bought_Decals_2 = false;
	[HideInInspector] public bool Bought_Decals_3 = false;
	[HideInInspector] public bool Bought_Decals_4 = false;
	[HideInInspector] public bool Bought_Decals_5 = false;
	[HideInInspector] public bool Bought_Decals_6 = false;
	[HideInInspector] public bool Bought_Decals_7 = false;
	[HideInInspector] public bool Bought_Decals_8 = false;
	[HideInInspector] public bool Bought_Decals_9 = false;
	[HideInInspector] public bool Bought_Decals_10 = false;
	[HideInInspector] public bool Bought_Decals_11 = false;
	[HideInInspector] public bool Bought_Decals_12 = false;
	[HideInInspector] public bool Bought_Decals_13 = false;
	
	[HideInInspector] public bool Bought_Wheels_1 = true;
	[HideInInspector] public bool Bought_Wheels_2 = false;
	[HideInInspector] public bool Bought_Wheels_3 = false;
	[HideInInspector] public bool Bought_Wheels_4 = false;
	[HideInInspector] public bool Bought_Wheels_5 = false;
	[HideInInspector] public bool Bought_Wheels_6 = false;
	[HideInInspector] public bool Bought_Wheels_7 = false;
	[HideInInspector] public bool Bought_Wheels_8 = false;
	[HideInInspector] public bool Bought_Wheels_9 = false;
	[HideInInspector] public bool Bought_Wheels_10 = false;
	[HideInInspector] public bool Bought_Wheels_11 = false;
	[HideInInspector] public bool Bought_Wheels_12 = false;
	[HideInInspector] public bool Bought_Wheels_13 = false;
	[HideInInspector] public bool Bought_Wheels_14 = false;
	
	[HideInInspector] public bool Bought_WheelsColor_1 = true;
	[HideInInspector] public bool Bought_WheelsColor_2 = false;
	[HideInInspector] public bool Bought_WheelsColor_3 = false;
	[HideInInspector] public bool Bought_WheelsColor_4 = false;
	[HideInInspector] public bool Bought_WheelsColor_5 = false;
	[HideInInspector] public bool Bought_WheelsColor_6 = false;
	[HideInInspector] public bool Bought_WheelsColor_7 = false;
	[HideInInspector] public bool Bought_WheelsColor_8 = false;
	[HideInInspector] public bool Bought_WheelsColor_9 = false;
	[HideInInspector] public bool Bought_WheelsColor_10 = false;
	
	[HideInInspector] public bool Bought_Glass_1 = true;
	[HideInInspector] public bool Bought_Glass_2 = false;
	[HideInInspector] public bool Bought_Glass_3 = false;
	[HideInInspector] public bool Bought_Glass_4 = false;
	[HideInInspector] public bool Bought_Glass_5 = false;
	[HideInInspector] public bool Bought_Glass_6 = false;
	[HideInInspector] public bool Bought_Glass_7 = false;
	[HideInInspector] public bool Bought_Glass_8 = false;
	[HideInInspector] public bool Bought_Glass_9 = false;
	[HideInInspector] public bool Bought_Glass_10 = false;
	
	[HideInInspector] public bool Bought_Neon_1 = true;
	[HideInInspector] public bool Bought_Neon_2 = false;
	[HideInInspector] public bool Bought_Neon_3 = false;
	[HideInInspector] public bool Bought_Neon_4 = false;
	[HideInInspector] public bool Bought_Neon_5 = false;
	[HideInInspector] public bool Bought_Neon_6 = false;
	[HideInInspector] public bool Bought_Neon_7 = false;
	[HideInInspector] public bool Bought_Neon_8 = false;
	[HideInInspector] public bool Bought_Neon_9 = false;
	[HideInInspector] public bool Bought_Neon_10 = false;

	/// <summary>
	/// Counts fixed steps between PlayerPrefs reads of "PopOpen" in FixedUpdate.
	/// </summary>
	private int frameskip = 0;
	/// <summary>
	/// Cached "PopOpen" value; 1 freezes the vehicle outside the customize menu.
	/// </summary>
	private int popOpen = 0;	
	private bool ForkLift_Up;
	private bool ForkLift_Down;

	/// <summary>
	/// RequireComponent guarantees a CarController is present, and caching it here makes it
	/// available before Start and FixedUpdate run.
	/// </summary>
	private void Awake()
	{
		// get the car controller
		car = GetComponent<CarController>();
	}
	void Start()
	{
		// "Car" is tested on three characters before the five-character tests, so a name not
		// starting with "Car" must be at least five characters long.
		if (name.Substring(0,3) == "Car")
		{
			CarType = 1;
		}
		else if (name.Substring(0,5) == "Truck")
		{
			CarType = 2;
		}
		else if (name.Substring(0,5) == "ForkL")
		{
			CarType = 3;
		}

		// The unlock icon exists only in the customize scene, so it is looked up only there.
		if (Application.loadedLevelName == "CustomizeMenu")
		{
			Icon_Unlock = GameObject.Find("UnlockBG");
		}
		// Brake flares start hidden; FixedUpdate switches them while driving.
		LenseFlare_1.SetActive(false);
		LenseFlare_2.SetActive(false);
		HUD = GameObject.Find("UI Root");
		SteerW = GameObject.Find("SteeringWheel");
		
		// Customization, id parsing and saving apply only to names that start with neither "Truck"
		// nor "ForkL".
		if (name.Substring(0,5) != "Truck" && name.Substring(0,5) != "ForkL")
		{
			// Tries two characters after the prefix first, e.g. "Car_12" gives 12; for "Car_3x"
			// the pair "3x" fails, so only the single character "3" is parsed. The name must be at
			// least six characters long for Substring(4,2).
			if (!int.TryParse(name.Substring(4,2), out CarID) && name.Substring(0,5) != "Truck")
			{
				CarID = int.Parse(name.Substring(4,1));
			}
			
			// Decals are loaded by saves.SelectedCar, not by CarID, so the two must refer to the
			// same car for decals to match.
			Texture2D[] tex = Resources.LoadAll<Texture2D>("Decals/Car_" + saves.SelectedCar);
			TempCarDecals = new Texture2D[13];
			// Slot 0 is filled with the first loaded texture; the loop then places each texture by
			// its name's last two digits, e.g. a name ending "07" goes to slot 7. The folder must
			// be non-empty, and every name must end in 00 to 12.
			TempCarDecals[0]=tex[0];
			for (int i = 0; i < tex.Length; i++)
			{
				TempCarDecals[int.Parse(tex[i].name.Substring(tex[i].name.Length - 2, 2))] = tex[i];
			}
			
			// The flag counts as set only when the stored value is exactly 1; a missing key reads
			// as 0.
			FirstSave = (PlayerPrefs.GetInt("Car_"+CarID+"_FirstSave") == 1)?true:false;
			
			// On first save the current field values are written before LoadCar runs. Otherwise
			// LoadCar would read missing keys as 0, leaving every Selected* at 0 and every item
			// unbought.
			if (FirstSave)
			{
				FirstSave = false;
				Debug.Log("First Save Car: "+CarID);
				PlayerPrefs.SetInt("Car_"+CarID+"_FirstSave", 0);
				SaveCar();
			}
			
			// LoadCar must come first so SetCarCustomization applies the saved choices;
			// SetCarCustomization also repeats FindWheels and DeactivateWheels itself.
			LoadCar();
			FindWheels();
			DeactivateWheels();
			SetCarCustomization();
		}
		
	}
	
	private void FixedUpdate()
	{
		// While not paused, "PopOpen" is re-read only when frameskip passes 5, i.e. on every sixth
		// fixed step, so popOpen can lag by up to five steps and is not refreshed during a pause.
		if (saves.Pause == false)
		{
			frameskip += 1;
			if (frameskip > 5)
			{
				frameskip = 0;
				popOpen = PlayerPrefs.GetInt("PopOpen");
			}
		}
		
		// Driving only happens outside the customize scene; the matching else branch below does
		// nothing.
		if (Application.loadedLevelName != "CustomizeMenu") // Car Controller if not in customize menu
		{
			// An open popup stops the wheels and freezes all rigidbody motion, even when not
			// paused.
			if (popOpen == 1)
			{
				car.ProcessWheels(0);
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
			else
			{
				if (saves.Pause == false)
				{
					// Constraints are lifted on every unpaused step so an earlier popup or pause
					// freeze is undone.
					if (rigidbody != null)
					{
						rigidbody.constraints = RigidbodyConstraints.None;
					}
					
					// SET BRAKE LEANSE FLARES
					if (!car.GoReverse)
					{
						if (Braking)
						{
							LenseFlare_1.SetActive(true);
							LenseFlare_2.SetActive(true);
						}
						else
						{
							LenseFlare_1.SetActive(false);
							LenseFlare_2.SetActive(false);
						}
					}
					else
					{
						LenseFlare_1.SetActive(true);
						LenseFlare_2.SetActive(true);
					}
					
					// Input is read only while the level is neither completed nor failed;
					// otherwise car.Move is not called this step.
					if (!saves.level_comp && !saves.level_failed)
					{
						v = HUD.GetComponent<HUD_CameraScript>().CarThrottle;
						h = HUD.GetComponent<HUD_CameraScript>().wheelAngleScaledToOne;
						
						// CarType 3 steers with the wheel angle reversed.
						if (CarType == 3)
						{
							h *= -1;
						}
						
						// Braking is decided from the sign of the throttle, e.g. v = -0.4 sets it
						// and v = 0 clears it; while reversing it is left unchanged.
						if (!car.GoReverse)
						{
							if (v < 0) 
							{
								Braking = true;
							} 
							else
							{
								Braking = false;
							}
						}
						
						car.Move(h, v);
					}
				}
				else
				{
					// the Pause is Busy, should not Move the car
					car.ProcessWheels(0);
					// Paused: the wheels are stopped and the body is frozen, the same as the popup
					// case.
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				}
			}
		}
		else if (Application.loadedLevelName == "CustomizeMenu") // Deactivate car controller when in customize menu
		{
		}
	}
	
	/// <summary>
	/// Restores the Original* choices and redraws the car; nothing is written to PlayerPrefs here.
	/// </summary>
	public void BackToOriginal()
	{
		SelectedPaint = OriginalSelectedPaint;
		SelectedDecals = OriginalSelectedDecals;
		SelectedWheels = OriginalSelectedWheels;
		SelectedWheelsColor = OriginalSelectedWheelsColor;
		SelectedGlass = OriginalSelectedGlass;
		SelectedNeon = OriginalSelectedNeon;
		SetCarCustomization();
	}
	
	/// <summary>
	/// Only CarType 1 has the four wheel holders; each child named Wheel_1..Wheel_4 must exist
	/// under this transform.
	/// </summary>
	public void FindWheels()
	{
		if (CarType == 1)
		{
			Wheel_1 = transform.FindChild("Wheel_1").gameObject;
			Wheel_2 = transform.FindChild("Wheel_2").gameObject;
			Wheel_3 = transform.FindChild("Wheel_3").gameObject;
			Wheel_4 = transform.FindChild("Wheel_4").gameObject;
		}
	}
	
	/// <summary>
	/// Each holder contains variant children named Wheel_1, Wheel_2 and so on; x runs to
	/// childCount-1, so a holder with 15 children hides Wheel_1..Wheel_14. Those variant children
	/// must exist, or FindChild(...).gameObject fails.
	/// </summary>
	public void DeactivateWheels()
	{
		if (CarType == 1)
		{
			for (int i = 1; i <= 4; i++)
			{
				GameObject Temp = (GameObject) this.GetType().GetField("Wheel_"+i).GetValue(this);
				for (int x = 1; x <= Temp.transform.childCount-1; x++)
				{
					Temp.transform.FindChild("Wheel_"+x).gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the car's whole look from the current Selected* values, so it can be called again
	/// after any selection change.
	/// </summary>
	public void SetCarCustomization()
	{
		Debug.Log("Customize car");

		// All wheel variants are hidden first so that only the selected one is shown below.
		FindWheels();
		DeactivateWheels();

		// The license plate text is set for every vehicle type, so each needs
		// LicensePlateFront/TXT and LicensePlateBack/TXT with a TextMesh.
		LicensePlateFront = transform.FindChild("LicensePlateFront").transform.FindChild("TXT").gameObject;
		LicensePlateBack = transform.FindChild("LicensePlateBack").transform.FindChild("TXT").gameObject;
		
		LicensePlateFront.GetComponent<TextMesh>().text = saves.LicensePlate;
		LicensePlateBack.GetComponent<TextMesh>().text = saves.LicensePlate;

		GameObject Temp;
		
		// Renderer.materials returns an array copy; slot changes take effect only when it is
		// assigned back to the renderer below.
		Material[] mat = Body.GetComponent<MeshRenderer>().materials;

		if (CarType == 1)
		{
			mat[BodyShaderNum] = Resources.Load<Material>("Materials/Body_" + SelectedPaint);
			mat[GlassShaderNum] = Resources.Load<Material>("Materials/Glass_" + SelectedGlass);
			// The decal is reset to APzero and replaced only for SelectedDecals above 1, e.g.
			// SelectedDecals 4 uses TempCarDecals[3].
			mat[BodyShaderNum].SetTexture("_DecalMap", null);
			mat[BodyShaderNum].SetTexture("_DecalMap", APzero);
			if ((SelectedDecals-1) > 0)
			{
				mat[BodyShaderNum].SetTexture("_DecalMap", TempCarDecals[(SelectedDecals-1)]);
			}
			// A HighQualityCars value of 0 strips the cube reflections; any other value marks the
			// body cubemap for re-creation.
			if (PlayerPrefs.GetInt("HighQualityCars") == 0)
			{
				mat[BodyShaderNum].SetTexture("_Cube", null);
				mat[GlassShaderNum].SetTexture("_Cube", null);
			}
			else
			{
				Body.GetComponent<RenderCubemapReflection>().CubeMapCreated = false;
			}
			Body.GetComponent<MeshRenderer>().materials = mat;

			// A SelectedNeon of 1 turns all four neon renderers off; higher values enable them
			// with "Materials/Neon_"+SelectedNeon.
			for (int i = 1; i <= 4; i++)
			{
				if (SelectedNeon > 1)
				{
					transform.FindChild("NeonLight_"+i).gameObject.GetComponent<MeshRenderer>().enabled = true;
					transform.FindChild("NeonLight_"+i).gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/Neon_" + SelectedNeon);
				}
				else
				{
					transform.FindChild("NeonLight_"+i).gameObject.GetComponent<MeshRenderer>().enabled = false;
				}
			}

			// Each of the four holders shows variant Wheel_<SelectedWheels> with material
			// Wheel_<SelectedWheelsColor>; reflection on that variant is switched by the quality
			// setting.
			for (int i = 1; i <= 4; i++)
			{
				Temp = (GameObject) this.GetType().GetField("Wheel_"+i).GetValue(this);
				Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.SetActive(true);

				Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/Wheel_" + SelectedWheelsColor);
				if (PlayerPrefs.GetInt("HighQualityCars") == 0)
				{
					Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.GetComponent<MeshRenderer>().material.SetTexture("_Cube", null);
					Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.GetComponent<RenderCubemapReflection>().enabled = false;
				}
				else
				{
					Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.GetComponent<RenderCubemapReflection>().enabled = true;					
					Temp.transform.FindChild("Wheel_"+SelectedWheels).gameObject.GetComponent<RenderCubemapReflection>().Regenerate();
				}
			}
		}

		// This runs for every CarType except 2, so a type 3 Body also needs a
		// RenderCubemapReflection component.
		if (PlayerPrefs.GetInt("HighQualityCars") == 1 && CarType != 2)
		{
			Body.GetComponent<RenderCubemapReflection>().Regenerate();
		}

	}


	/// <summary>
	/// Writes the choices and ownership flags under "Car_&lt;id&gt;..." keys, e.g.
	/// "Car_3SelectedPaint", with no underscore after the id, unlike the FirstSave key. Flags are
	/// stored as 1 or 0.
	/// </summary>
	public void SaveCar()
	{
		int i = 0;

		PlayerPrefs.SetInt("Car_"+CarID+"SelectedPaint", SelectedPaint);
		PlayerPrefs.SetInt("Car_"+CarID+"SelectedDecals", SelectedDecals);
		PlayerPrefs.SetInt("Car_"+CarID+"SelectedWheels", SelectedWheels);
		PlayerPrefs.SetInt("Car_"+CarID+"SelectedWheelsColor", SelectedWheelsColor);
		PlayerPrefs.SetInt("Car_"+CarID+"SelectedGlass", SelectedGlass);
		PlayerPrefs.SetInt("Car_"+CarID+"SelectedNeon", SelectedNeon);
		
		// Loop bounds must equal the field counts per group; GetField on a name that doesn't exist
		// returns null, and the cast then throws.
		for (i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_Paint_"+i, ((bool) this.GetType().GetField("Bought_Paint_"+i).GetValue(this))?1:0);
		}
		
		for (i = 1; i <= 13; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_Decals_"+i, ((bool) this.GetType().GetField("Bought_Decals_"+i).GetValue(this))?1:0);
		}
		
		for (i = 1; i <= 14; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_Wheels_"+i, ((bool) this.GetType().GetField("Bought_Wheels_"+i).GetValue(this))?1:0);
		}
		
		for (i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_WheelsColor_"+i, ((bool) this.GetType().GetField("Bought_WheelsColor_"+i).GetValue(this))?1:0);
		}

		for (i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_Glass_"+i, ((bool) this.GetType().GetField("Bought_Glass_"+i).GetValue(this))?1:0);
		}

		for (i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt("Car_"+CarID+"Bought_Neon_"+i, ((bool) this.GetType().GetField("Bought_Neon_"+i).GetValue(this))?1:0);
		}
	}

	/// <summary>
	/// Missing keys read as 0, so an unsaved car gets Selected* of 0 and no bought items; only a
	/// stored 1 counts as bought.
	/// </summary>
	public void LoadCar()
	{
		SelectedPaint = PlayerPrefs.GetInt("Car_"+CarID+"SelectedPaint");
		SelectedDecals = PlayerPrefs.GetInt("Car_"+CarID+"SelectedDecals");
		SelectedWheels = PlayerPrefs.GetInt("Car_"+CarID+"SelectedWheels");
		SelectedWheelsColor = PlayerPrefs.GetInt("Car_"+CarID+"SelectedWheelsColor");
		SelectedGlass =PlayerPrefs.GetInt("Car_"+CarID+"SelectedGlass");
		SelectedNeon =PlayerPrefs.GetInt("Car_"+CarID+"SelectedNeon");
			
		Bought_Paint_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_1") == 1)?true:false;
		Bought_Paint_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_2") == 1)?true:false;
		Bought_Paint_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_3") == 1)?true:false;
		Bought_Paint_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_4") == 1)?true:false;
		Bought_Paint_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_5") == 1)?true:false;
		Bought_Paint_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_6") == 1)?true:false;
		Bought_Paint_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_7") == 1)?true:false;
		Bought_Paint_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_8") == 1)?true:false;
		Bought_Paint_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_9") == 1)?true:false;
		Bought_Paint_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Paint_10") == 1)?true:false;
			
		Bought_Decals_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_1") == 1)?true:false;
		Bought_Decals_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_2") == 1)?true:false;
		Bought_Decals_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_3") == 1)?true:false;
		Bought_Decals_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_4") == 1)?true:false;
		Bought_Decals_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_5") == 1)?true:false;
		Bought_Decals_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_6") == 1)?true:false;
		Bought_Decals_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_7") == 1)?true:false;
		Bought_Decals_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_8") == 1)?true:false;
		Bought_Decals_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_9") == 1)?true:false;
		Bought_Decals_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_10") == 1)?true:false;
		Bought_Decals_11 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_11") == 1)?true:false;
		Bought_Decals_12 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_12") == 1)?true:false;
		Bought_Decals_13 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Decals_13") == 1)?true:false;
			
		Bought_Wheels_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_1") == 1)?true:false;
		Bought_Wheels_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_2") == 1)?true:false;
		Bought_Wheels_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_3") == 1)?true:false;
		Bought_Wheels_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_4") == 1)?true:false;
		Bought_Wheels_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_5") == 1)?true:false;
		Bought_Wheels_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_6") == 1)?true:false;
		Bought_Wheels_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_7") == 1)?true:false;
		Bought_Wheels_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_8") == 1)?true:false;
		Bought_Wheels_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_9") == 1)?true:false;
		Bought_Wheels_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_10") == 1)?true:false;
		Bought_Wheels_11 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_11") == 1)?true:false;
		Bought_Wheels_12 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_12") == 1)?true:false;
		Bought_Wheels_13 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_13") == 1)?true:false;
		Bought_Wheels_14 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Wheels_14") == 1)?true:false;
		
		Bought_WheelsColor_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_1") == 1)?true:false;
		Bought_WheelsColor_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_2") == 1)?true:false;
		Bought_WheelsColor_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_3") == 1)?true:false;
		Bought_WheelsColor_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_4") == 1)?true:false;
		Bought_WheelsColor_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_5") == 1)?true:false;
		Bought_WheelsColor_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_6") == 1)?true:false;
		Bought_WheelsColor_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_7") == 1)?true:false;
		Bought_WheelsColor_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_8") == 1)?true:false;
		Bought_WheelsColor_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_9") == 1)?true:false;
		Bought_WheelsColor_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_WheelsColor_10") == 1)?true:false;
		
		Bought_Glass_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_1") == 1)?true:false;
		Bought_Glass_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_2") == 1)?true:false;
		Bought_Glass_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_3") == 1)?true:false;
		Bought_Glass_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_4") == 1)?true:false;
		Bought_Glass_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_5") == 1)?true:false;
		Bought_Glass_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_6") == 1)?true:false;
		Bought_Glass_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_7") == 1)?true:false;
		Bought_Glass_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_8") == 1)?true:false;
		Bought_Glass_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_9") == 1)?true:false;
		Bought_Glass_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Glass_10") == 1)?true:false;
		
		Bought_Neon_1 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_1") == 1)?true:false;
		Bought_Neon_2 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_2") == 1)?true:false;
		Bought_Neon_3 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_3") == 1)?true:false;
		Bought_Neon_4 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_4") == 1)?true:false;
		Bought_Neon_5 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_5") == 1)?true:false;
		Bought_Neon_6 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_6") == 1)?true:false;
		Bought_Neon_7 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_7") == 1)?true:false;
		Bought_Neon_8 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_8") == 1)?true:false;
		Bought_Neon_9 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_9") == 1)?true:false;
		Bought_Neon_10 = (PlayerPrefs.GetInt("Car_"+CarID+"Bought_Neon_10") == 1)?true:false;
	}

	/// <summary>
	/// Type must be exactly "Paint", "Glass", "Decal", "Wheel", "WheelsColor" or "Neon"; an unknown
	/// type or an out-of-range ID changes nothing, but the save still runs.
	/// </summary>
	public void UnlockItem(string Type, int ID)
	{
		if (Type == "Paint")
		{
			if (ID == 1)			{				Bought_Paint_1 = true;			}
			if (ID == 2)			{				Bought_Paint_2 = true;			}
			if (ID == 3)			{				Bought_Paint_3 = true;			}
			if (ID == 4)			{				Bought_Paint_4 = true;			}
			if (ID == 5)			{				Bought_Paint_5 = true;			}
			if (ID == 6)			{				Bought_Paint_6 = true;			}
			if (ID == 7)			{				Bought_Paint_7 = true;			}
			if (ID == 8)			{				Bought_Paint_8 = true;			}
			if (ID == 9)			{				Bought_Paint_9 = true;			}
			if (ID == 10)			{				Bought_Paint_10 = true;			}
		}
		
		if (Type == "Glass")
		{
			if (ID == 1)			{				Bought_Glass_1 = true;			}
			if (ID == 2)			{				Bought_Glass_2 = true;			}
			if (ID == 3)			{				Bought_Glass_3 = true;			}
			if (ID == 4)			{				Bought_Glass_4 = true;			}
			if (ID == 5)			{				Bought_Glass_5 = true;			}
			if (ID == 6)			{				Bought_Glass_6 = true;			}
			if (ID == 7)			{				Bought_Glass_7 = true;			}
			if (ID == 8)			{				Bought_Glass_8 = true;			}
			if (ID == 9)			{				Bought_Glass_9 = true;			}
			if (ID == 10)			{				Bought_Glass_10 = true;			}
		}
		
		if (Type == "Decal")
		{
			if (ID == 1)			{				Bought_Decals_1 = true;			}
			if (ID == 2)			{				Bought_Decals_2 = true;			}
			if (ID == 3)			{				Bought_Decals_3 = true;			}
			if (ID == 4)			{				Bought_Decals_4 = true;			}
			if (ID == 5)			{				Bought_Decals_5 = true;			}
			if (ID == 6)			{				Bought_Decals_6 = true;			}
			if (ID == 7)			{				Bought_Decals_7 = true;			}
			if (ID == 8)			{				Bought_Decals_8 = true;			}
			if (ID == 9)			{				Bought_Decals_9 = true;			}
			if (ID == 10)			{				Bought_Decals_10 = true;			}
			if (ID == 11)			{				Bought_Decals_11 = true;			}
			if (ID == 12)			{				Bought_Decals_12 = true;			}
			if (ID == 13)			{				Bought_Decals_13 = true;			}
		}
		
		if (Type == "Wheel")
		{
			if (ID == 1)			{				Bought_Wheels_1 = true;			}
			if (ID == 2)			{				Bought_Wheels_2 = true;			}
			if (ID == 3)			{				Bought_Wheels_3 = true;			}
			if (ID == 4)			{				Bought_Wheels_4 = true;			}
			if (ID == 5)			{				Bought_Wheels_5 = true;			}
			if (ID == 6)			{				Bought_Wheels_6 = true;			}
			if (ID == 7)			{				Bought_Wheels_7 = true;			}
			if (ID == 8)			{				Bought_Wheels_8 = true;			}
			if (ID == 9)			{				Bought_Wheels_9 = true;			}
			if (ID == 10)			{				Bought_Wheels_10 = true;			}
			if (ID == 11)			{				Bought_Wheels_11 = true;			}
			if (ID == 12)			{				Bought_Wheels_12 = true;			}
			if (ID == 13)			{				Bought_Wheels_13 = true;			}
			if (ID == 14)			{				Bought_Wheels_14 = true;			}
		}
		
		if (Type == "WheelsColor")
		{
			if (ID == 1)			{				Bought_WheelsColor_1 = true;			}
			if (ID == 2)			{				Bought_WheelsColor_2 = true;			}
			if (ID == 3)			{				Bought_WheelsColor_3 = true;			}
			if (ID == 4)			{				Bought_WheelsColor_4 = true;			}
			if (ID == 5)			{				Bought_WheelsColor_5 = true;			}
			if (ID == 6)			{				Bought_WheelsColor_6 = true;			}
			if (ID == 7)			{				Bought_WheelsColor_7 = true;			}
			if (ID == 8)			{				Bought_WheelsColor_8 = true;			}
			if (ID == 9)			{				Bought_WheelsColor_9 = true;			}
			if (ID == 10)			{				Bought_WheelsColor_10 = true;			}
		}
		
		if (Type == "Neon")
		{
			if (ID == 1)			{				Bought_Neon_1 = true;			}
			if (ID == 2)			{				Bought_Neon_2 = true;			}
			if (ID == 3)			{				Bought_Neon_3 = true;			}
			if (ID == 4)			{				Bought_Neon_4 = true;			}
			if (ID == 5)			{				Bought_Neon_5 = true;			}
			if (ID == 6)			{				Bought_Neon_6 = true;			}
			if (ID == 7)			{				Bought_Neon_7 = true;			}
			if (ID == 8)			{				Bought_Neon_8 = true;			}
			if (ID == 9)			{				Bought_Neon_9 = true;			}
			if (ID == 10)			{				Bought_Neon_10 = true;			}
		}

		// SaveCar also writes the current Selected* values, so any previewed selection is
		// persisted too; LoadCar then reads back what was just written.
		SaveCar();
		LoadCar();
	}

	/// <summary>
	/// Flips the stored light state and mirrors it onto TempLight, so the two stay in step as long
	/// as only this method changes them.
	/// </summary>
	public void LightSwitch()
	{
		LightsOn = !LightsOn;
		TempLight.SetActive(LightsOn);
	}
}
