/*
 * Runs the parking round for the vehicle object this component sits on, which also carries a
 * Rigidbody and a CarController. Trigger contacts set three flags; once all three hold, a
 * three-second countdown runs while the vehicle is nearly still, then CarParked either finishes
 * the level or moves on to the next spot. Collisions with anything outside a name allow-list
 * either drain health or start a one-second delay that ends in Crash. MainCarScript fields
 * (TimesParked, FlashBackCrash, ActivateFlashBack) and the save object's Pause, level_comp and
 * level_failed flags decide which of these paths Update runs each frame.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {

	public Save_score saves;
	private MainCarScript MCS; 
	[HideInInspector]public MenuSettings MS;

	public int CoinsCollected;
	private GameObject HealthBar;
	private GameObject HealthBarText;
	private GameObject HealthBarObject;
	/// <summary>
	/// Remaining health; DamageCar lowers it, and it starts at the GameSettings value when the
	/// health bar is on.
	/// </summary>
	public int HealthAmmount = 1;
	[HideInInspector]public int HealthOriginal = 1;
	/// <summary>
	/// Full pixel width of the health bar, captured in Start and used to shrink the bar in
	/// proportion to damage.
	/// </summary>
	private float HealthXScale = 1;
	public bool Crashed;
	public bool OnTrailer;
	[HideInInspector]public GameObject[] CoinArray;
	/// <summary>
	/// True while the vehicle overlaps both markers and the expected spot; Update runs the
	/// countdown only while this holds and speed is below 1.
	/// </summary>
	private bool TempParked = false;
    private GameObject TempParkingSpot;

	public GameObject wheel_obj;
	
	private GameObject PickupShowObject;
	/// <summary>
	/// Seconds left on the settle countdown; Update puts it back to 3 only when neither TempParked
	/// nor ObjectParked is set.
	/// </summary>
	public float targetTime = 3.0f;
	private GameObject UI_target;
	private UISprite yourSprite;
	private bool CarParkedFinal = false;
	/// <summary>
	/// Latch so the finish step in ParkingCountDownFunction fires once per expiry instead of every
	/// frame after the timer reaches zero.
	/// </summary>
	private bool AddParkedSwitch = false;
	
	/// <summary>
	/// Set by entering the colliders named HIT1 and HIT2; hitspot is set by entering the spot whose
	/// name matches the next expected park.
	/// </summary>
	private bool hit1;
	private bool hit2;
	private bool hitspot;
	
	private GameObject GameSettings;
	
	/// <summary>
	/// Crash delay: once set, Update counts one second and then calls Crash.
	/// </summary>
	private bool CrashTimerBool;
	private float CrashTimer;
	
	public int StarsFound = 1;
	
	private GameObject CountG;
	
	
	/// <summary>
	/// Set after a finish with FinishAnimation; Update then walks TempChar for two seconds before
	/// calling CarParked.
	/// </summary>
	[HideInInspector]public bool ParkingAnimationTimer;
	[HideInInspector]public float ParkingAnimationTime;
	
	/// <summary>
	/// When ObjectParked is set and ForkLiftCarryingPackage is clear, the countdown runs with no
	/// speed check; CarParked clears both.
	/// </summary>
	[HideInInspector]public bool ObjectParked;
	[HideInInspector]public bool ForkLiftCarryingPackage;
	
	[HideInInspector]public GameObject TempChar;

	void Awake ( )
	{
		// In these scenes the component is disabled, so Start and Update do not run there.
		if(Application.loadedLevelName == "CustomizeMenu" || Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu")
		{
			this.enabled = false;
		};
	}

	void Start () 
	{

		if ( Analytics.gua != null  && Application.loadedLevelName != "CustomizeMenu")
		{
	        Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" +  saves.current_lvl, "Start", 0 );
		};
	
		CountG = GameObject.Find("TimeLabel");
		GameSettings = GameObject.Find("GAME_SETTINGS");
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();

		// Copies the park count into PlayerPrefs and resets the per-level keys that other scripts
		// read.
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);

		PlayerPrefs.SetInt("EnableRadar",1);
		PlayerPrefs.SetInt("AllCoinsCollected",0);
		PlayerPrefs.SetInt("PopOpen",0);

        PlayerPrefs.SetInt("current_lvl", saves.current_lvl);

		if(GameSettings.GetComponent<GameSettings>().ChangeItemWhenParked)
		{
			saves.PickupShowObject_on = false;
		}
		
		HealthBar = GameObject.Find("HealthBar");
		HealthBarText = GameObject.Find("HealthText");
		// In health mode the bar's starting width becomes the full scale; otherwise the bar and
		// its text are hidden and collisions go straight to the crash delay.
		if(GameSettings.GetComponent<GameSettings>().HealthBar)
		{
			HealthAmmount = GameSettings.GetComponent<GameSettings>().HealthAmmount;
			HealthOriginal = HealthAmmount;
			HealthXScale = HealthBar.GetComponent<UITexture>().width;
		}
		else
		{
			HealthBar.gameObject.SetActive(false);
			HealthBarText.gameObject.SetActive(false);
		}
		CountG.GetComponent<UILabel>().text = string.Empty;
    }
	
	void Update () 
	{
		
		if(!saves.Pause)
		{
			// Moves the spawned character forward 0.025 units per frame; after more than 2 seconds
			// it is destroyed and the park is counted.
			if(ParkingAnimationTimer)
			{
				ParkingAnimationTime += Time.deltaTime;
					
				TempChar.transform.Translate(0,0,0.025f);	
					
				if(ParkingAnimationTime > 2.0f)
				{
					ParkingAnimationTime = 0;
					ParkingAnimationTimer = false;
					
					
					Destroy(TempChar);
					
					CarParked();
				}
				

			}
		}
			
		if(MCS != null)
		{
			// A flashback cancels the current park; on the next pass the reset branch below
			// restores targetTime to 3.
			if(MCS.ActivateFlashBack == true)
			{
				TempParked = false;
			}
		}
		
		// This runs even while paused, so a pending crash still completes one second after it was
		// triggered.
		if(CrashTimerBool)
		{
			CrashTimer += Time.deltaTime;
			if(CrashTimer > 1.0f)
			{
				CrashTimer = 0;
				CrashTimerBool = false;
				Crash();
				MCS.FlashBackCrash = false;
			}
		}
		
		// Countdowns only run while the level is neither won nor lost; Crash sets level_failed,
		// which stops them.
		if(saves.level_comp == false && saves.level_failed == false)
		{
			if(ObjectParked && ForkLiftCarryingPackage == false && saves.Pause == false)
			{
				ParkingCountDownFunction();
			}
			
			
			if(TempParked == true)
			{
				// Below 1 unit per second the timer counts down. Moving faster freezes it at its
				// current value without resetting it.
				if(GetComponent<Rigidbody>().velocity.magnitude < 1f && saves.Pause == false)
				{
					ParkingCountDownFunction();
				}
			}
			
			if(TempParked == false && ObjectParked == false)
			{
				targetTime= 3.0f;
				AddParkedSwitch = false;
			}
		}
		
	}
	
	/// <summary>
	/// Counts a completed park. The trigger flags are cleared so the next spot needs a fresh
	/// overlap of all three, and CheckFinalParking decides whether the level ends or the next spot
	/// is shown.
	/// </summary>
	public void CarParked()
	{
		MCS.TimesParked++;
		
		TempParked = false;
		hit1 = false;
		hit2 = false;
		hitspot = false;
		
		ObjectParked = false;
		ForkLiftCarryingPackage = false;
		
		if(GameObject.Find ("PlayerCrate") != null)
		{		
			GameObject.Find ("PlayerCrate").GetComponent<ParkingObjectScript>().RESET();
		}
		
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar",1);
		
		GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Target = null;
		
		MCS.HideParkingSpots();
		
		if(!CheckFinalParking())
		{
			CheckNextParkingSpot();
		}
	}

	/// <summary>
	/// In fixed levels, StartAsVehicle[current_lvl-1].v[TimesParked] names the vehicle mode for the
	/// next leg. For example, on level 3 after one park it reads StartAsVehicle[2].v[1] and
	/// switches only if that differs from CarMode. The guard checks the outer index only, so v
	/// needs an entry for each park count.
	/// </summary>
	public void CheckNextParkingSpot()
	{
		MCS.ShowParkingSpot();
		if(!MS.RandomLevels){
			if(saves.current_lvl-1 < GameSettings.GetComponent<GameSettings>().StartAsVehicle.Count && GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl-1].v[MCS.TimesParked] != MCS.CarMode){
				MCS.SwitchCarMode(GameSettings.GetComponent<GameSettings>().StartAsVehicle[saves.current_lvl-1].v[MCS.TimesParked]);
			};
		}
	}
	
	/// <summary>
	/// Plays a finish sound and reports whether this park completes the level. On completion it
	/// saves, preloads an interstitial ad unless DisableAds is 1, and sends analytics.
	/// </summary>
	private bool CheckFinalParking()
	{
		bool Final = false;
		
		GameObject UI = GameObject.Find("UI Root");
		// Random.Range with ints returns 0 to 3. Values 0 and 3 both play the first sound, so it
		// comes up twice as often.
		int Sound_Rand = Random.Range(0,4);
		
		if(Sound_Rand == 0)
		{
			UI.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI.GetComponent<HUD_CameraScript>().FinishSound1);
		}
		else if(Sound_Rand == 1)
		{
			UI.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI.GetComponent<HUD_CameraScript>().FinishSound2);
		}
		else if(Sound_Rand == 2)
		{
			UI.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(UI.GetComponent<HUD_CameraScript>().FinishSound3);
		}
		else if(Sound_Rand == 3)
		{
			UI.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(UI.GetComponent<HUD_CameraScript>().FinishSound1);
		}
		else
		{
			UI.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(UI.GetComponent<HUD_CameraScript>().FinishSound2);
		}
		
		print("saves.current_lvl: "+saves.current_lvl);
		// Random levels finish after two parks. Fixed levels use TimesToPark indexed by the
		// 1-based level, so level 4 with TimesToPark[3] = 3 ends on the third park.
		if(MS.RandomLevels)
		{
			if(MCS.TimesParked >= 2)
			{
				Final = true;
			}
		}
		else
		{
			if(MCS.TimesParked >= GameSettings.GetComponent<GameSettings>().TimesToPark[saves.current_lvl-1])
			{
				Final = true;
			}
		}
		
		if(Final == true)
		{
			
			saves.save_progress();
			if (PlayerPrefs.GetInt("DisableAds") != 1) {
                AdmobAd.Instance().Init(saves.AdmobAdCode);
                AdmobAd.Instance().LoadInterstitialAd();
            }
			CarParkedFinal = true;
			
			
			// Counts completions. The increment that takes it from 9 to 10 resets it to 0 and sets
			// saletime to sale.GetUnixTime() plus 600, which happens on every tenth completion.
			PlayerPrefs.SetInt("nextspecialofftime", PlayerPrefs.GetInt("nextspecialofftime") + 1);
			if (PlayerPrefs.GetInt("nextspecialofftime") > 9) {
                PlayerPrefs.SetInt("nextspecialofftime", 0);
                PlayerPrefs.SetInt("saletime",(sale.GetUnixTime()+600));
            }

            if(GameObject.Find("FlareCamera") != null)
            {
            	GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;
            }
			
			if ( Analytics.gua != null)
			{
        		Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" +  saves.current_lvl, "Completed", 20);
			}
		}
		
		return Final;
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(other.name == "HIT1")
		{
			hit1 = true;
		}
		if(other.name == "HIT2")
		{
			hit2 = true;
		}
		
		// MCS and GameSettings are looked up here if still unset, because the spot-name check
		// below reads MCS.
		if(MCS == null)
		{
			MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		}
		if(GameSettings == null)
		{
			GameSettings = GameObject.Find("GAME_SETTINGS");
		}
		// The expected spot is named parking_spot_{level}_{park number}. For example, level 5
		// after one park matches parking_spot_5_2.
		if(MCS.TimesParked >= 0 && other.name == ("parking_spot_"+ saves.current_lvl+"_" + (MCS.TimesParked + 1)))
		{	
			hitspot = true;
		}
		
		if(hit1 && hit2 && hitspot)
		{
			hitspot = true;
			
			TempParked = true;
			// other is whichever collider completed the set, so this may be a HIT marker rather
			// than the spot. Leaving that collider is what cancels the park in OnTriggerExit.
			TempParkingSpot = other.gameObject;

			PlayerPrefs.SetInt("EnableRadar",0);
			
			if(saves.Tutorial)
			{
				GameObject NGUI_Tutorial = GameObject.Find("NGUI_Tutorial");
				// Once makes the tutorial advance only on the first valid overlap.
				if(NGUI_Tutorial.GetComponent<TutorialScript>().Once == false)
				{
					NGUI_Tutorial.GetComponent<TutorialScript>().Once = true;
					NGUI_Tutorial.GetComponent<TutorialScript>().NextTutorial();
				}
			}

		}
		
		if(other.name == "PickUpCoin")
		{
			CoinsCollected++;
			
			GameObject ScoreCounterScript = GameObject.Find("ScoreCounterScript");
			
			// Each coin adds 100 to the saved score. The score counter fields then get the new
			// total plus another 100, so from 200 the save holds 300 and the counter holds 400.
			saves.current_score = saves.current_score + 100;
			
			ScoreCounterScript.GetComponent<score_counter>().tim1 = saves.current_score + 100;
			ScoreCounterScript.GetComponent<score_counter>().current_score = saves.current_score + 100;
			
			saves.AddStar( 1 );
			
			// All coins count as collected when CoinsCollected reaches CoinArray.Length.
			if(CoinsCollected >= CoinArray.Length)
			{
				PlayerPrefs.SetInt("AllCoinsCollected",1);
			}
			GameObject UI = GameObject.Find("UI Root");
			UI.GetComponent<HUD_CameraScript>().StarSoundSource.PlayOneShot(UI.GetComponent<HUD_CameraScript>().StarSound);
			
			
			GameObject CollectedStarsLabel = GameObject.Find("CollectedStarsLabel");
			CollectedStarsLabel.GetComponent<UILabel>().text = saves.StarsCollected.ToString() + "/" + CoinArray.Length;
			
			if(saves.Tutorial)
			{
				GameObject NGUI_Tutorial = GameObject.Find("NGUI_Tutorial");
				NGUI_Tutorial.GetComponent<TutorialScript>().NextTutorial();
			}
			
			// Removes the coin so it cannot be collected again.
			Destroy(other.gameObject);
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if(other.name == "HIT1")
		{
			hit1 = false;
		}
		if(other.name == "HIT2")
		{
			hit2 = false;
		}
		if(other.name == ("parking_spot_"+ saves.current_lvl+"_" + (MCS.TimesParked + 1)))
		{
			hitspot = false;
		}
		
		// Leaving the collider recorded at park time clears the countdown label and TempParked and
		// turns the radar back on. Update then resets targetTime unless ObjectParked is set.
		if(TempParkingSpot != null)
		{
			if(other.name == TempParkingSpot.name)
			{
				UI_target = GameObject.Find("TimeLabel");
				UI_target.GetComponent<UILabel>().text = string.Empty;
				TempParked = false;
				PlayerPrefs.SetInt("EnableRadar",1);
			}

		}
		
		
	}
	
	void OnCollisionEnter(Collision other)
	{
		
		// Collisions are ignored while paused or before GameSettings has been found.
		if(GameSettings != null && saves.Pause == false)
		{
			if(other.gameObject.name == "Trailer_1")
			{
				// Touching the trailer switches the HUD to the trailer view, but only while
				// MCS.StartSwitch is false.
				if(MCS.StartSwitch == false)
				{
					OnTrailer = true;
					GameObject UI = GameObject.Find("UI Root");
					UI.GetComponent<HUD_CameraScript>().GotoBack = false;
			        UI.GetComponent<HUD_CameraScript>().GotoFront = false;
			        UI.GetComponent<HUD_CameraScript>().GotoLeft = false;
			        UI.GetComponent<HUD_CameraScript>().GotoRight = false;
			        UI.GetComponent<HUD_CameraScript>().GotoTop = false;
			        UI.GetComponent<HUD_CameraScript>().GotoTrailerView = true;
				}
			}
			
			
			print(other.gameObject.name);
			if(other.gameObject.name == "AI_Car")
			{
				other.gameObject.GetComponent<CarAI_Basic>().Crashed = true;
			}
			
			// Any name not in this list counts as a crash, including AI_Car after it has been
			// flagged above.
			if(other.gameObject.name != "Car_1(Clone)" && other.gameObject.name != "Car_2(Clone)" && other.gameObject.name != "Car_3(Clone)" && other.gameObject.name != "Car_4(Clone)" && 
				other.gameObject.name != "Car_5(Clone)" && other.gameObject.name != "Car_6(Clone)" && other.gameObject.name != "Car_7(Clone)" && other.gameObject.name != "Car_8(Clone)" && 
				other.gameObject.name != "Car_9(Clone)" && other.gameObject.name != "Car_10(Clone)" && other.gameObject.name != "Car_11(Clone)" && other.gameObject.name != "Car_12(Clone)" && 
				other.gameObject.name != "Car_13(Clone)" && other.gameObject.name != "Car_14(Clone)" && other.gameObject.name != "Car_15(Clone)" && other.gameObject.name != "Car_16(Clone)" && 
				other.gameObject.name != "Car_17(Clone)" && other.gameObject.name != "Car_18(Clone)" && other.gameObject.name != "Car_19(Clone)" && other.gameObject.name != "Car_20(Clone)" && 
				other.gameObject.name != "Car_21(Clone)" && other.gameObject.name != "Car_22(Clone)" && other.gameObject.name != "Car_23(Clone)" && other.gameObject.name != "Car_24(Clone)"&&
				other.gameObject.name != "Trailer_1" && other.gameObject.name != "TrailerBody" && other.gameObject.name != "Plane" && other.gameObject.name != "Terrain" && 
				other.gameObject.name != "platform" && other.gameObject.name != "rack_platform" && other.gameObject.name != "WoodCrate" && other.gameObject.name != "LevelGround" && 
				other.gameObject.name != "LevelGroundinvis" && other.gameObject.name != "PlayerCrate" && other.gameObject.name != "PlayerCrate_Col" && other.gameObject.name != "ground"  && 
				other.gameObject.name != "Car_4(Clone)"  && other.gameObject.name != "ground_collision_b"  && other.gameObject.name != "GarageTopLayer")
			{
				GameObject UI = GameObject.Find("UI Root");
				UI.GetComponent<HUD_CameraScript>().CarCrashSource.PlayOneShot(UI.GetComponent<HUD_CameraScript>().CarCrash);
				if(GameSettings.GetComponent<GameSettings>().HealthBar)
				{
					// Health mode removes 9 per hit. Without health, one hit starts the one-second
					// crash delay and marks the flashback crash.
					DamageCar(9);
				}
				else
				{	
					
					CrashTimerBool = true;
					if(MCS.FlashBackCrash == false)
					{
						MCS.FlashBackCrash = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Leaving the trailer turns every view off, then picks the front view for GearMode 2 or the
	/// back view for GearMode 1. Any other gear leaves no view selected.
	/// </summary>
	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name == "Trailer_1")
		{
			OnTrailer = false;
			
			
			
			GameObject UI = GameObject.Find("UI Root");
			UI.GetComponent<HUD_CameraScript>().GotoBack = false;
	        UI.GetComponent<HUD_CameraScript>().GotoFront = false;
	        UI.GetComponent<HUD_CameraScript>().GotoLeft = false;
	        UI.GetComponent<HUD_CameraScript>().GotoRight = false;
	        UI.GetComponent<HUD_CameraScript>().GotoTop = false;
	        UI.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
	        
	        if(GetComponent<CarController>().GearMode == 2)
	        {
				UI.GetComponent<HUD_CameraScript>().GotoFront = true;
	        }
	        else if(GetComponent<CarController>().GearMode == 1)
	        {
				UI.GetComponent<HUD_CameraScript>().GotoBack = true;
	        }
		}
	}
	
	public void ChangeHealthBarWidth(int Precent)
	{
		if(HealthBar == null)
		{
			HealthBar = GameObject.Find("HealthBar");
		}
		
		// 123456 is a sentinel that restores the full width instead of shrinking the bar.
		if(Precent == 123456)
		{
			HealthBar.GetComponent<UITexture>().width = Mathf.RoundToInt(HealthXScale);	
		}
		else
		{
			// Shrinks the current width by this damage's share of the original health. For
			// example, a width of 300 with HealthOriginal 100 and damage 9 removes 27 px. The
			// width is reduced cumulatively, not recomputed from HealthAmmount.
			int Amount = Mathf.RoundToInt(HealthXScale/HealthOriginal*Precent);
			HealthBar.GetComponent<UITexture>().width -= Amount;
		}
	}
	
	public void DamageCar(int Precent)
	{
		HealthAmmount -= Precent;

		ChangeHealthBarWidth(Precent);

		// At zero or below, the crash delay starts. Further hits during that second keep lowering
		// health.
		if(HealthAmmount <= 0)
		{
			CrashTimerBool = true;
		}
	}
	
	private void Crash()
	{
		
		print("Crashed");

        saves.TotalCarCrash++;

		// Unless ads are disabled, every second failure resets the counter and preloads an
		// interstitial ad.
		if (PlayerPrefs.GetInt("DisableAds") != 1) {
            PlayerPrefs.SetInt("showadgameovern", PlayerPrefs.GetInt("showadgameovern") + 1);
            if (PlayerPrefs.GetInt("showadgameovern") >= 2) {
                PlayerPrefs.SetInt("showadgameovern", 0);
                AdmobAd.Instance().Init(saves.AdmobAdCode);
                AdmobAd.Instance().LoadInterstitialAd();
            }
		}

        if (GameObject.Find("FlareCamera") != null) {
            GameObject.Find("FlareCamera").GetComponent<Camera>().enabled = false;
        }
        if ( Analytics.gua != null)
		{
			Analytics.gua.sendEventHit("Levels", saves.PlayArea + "_" +  saves.current_lvl, "Failed", 0);
		}
        Crashed = true;
        // Pausing and marking the level failed stops the countdowns in Update and makes
        // OnCollisionEnter ignore further hits.
        saves.Pause = true;
        saves.level_failed = true;
		
	}
	
	void GameOver(){}
	
	
	
	/// <summary>
	/// Counts targetTime down by frame time and shows 3 above 2 seconds, 2 for (1, 2] and 1 for (0,
	/// 1]. For example, 1.5 seconds at rest leaves 1.5 and shows 2. At zero or below, the label
	/// clears and the park finishes once.
	/// </summary>
	private void ParkingCountDownFunction()
	{
		targetTime -= Time.deltaTime;
		if(CountG == null)
		{
			CountG = GameObject.Find("TimeLabel");
		}
		
		if(targetTime > 2.0f)
		{
			CountG.GetComponent<UILabel>().text = "3";
		}
		else if(targetTime > 1.0f && targetTime <= 2.0f)
		{
			CountG.GetComponent<UILabel>().text = "2";
		}
		else if(targetTime <= 1.0f && targetTime > 0.0f)
		{
			CountG.GetComponent<UILabel>().text = "1";
		}
		else
		{
			CountG.GetComponent<UILabel>().text = string.Empty;
			
			if(AddParkedSwitch == false)
			{
				AddParkedSwitch = true;
				
				if(GameSettings.GetComponent<GameSettings>().FinishAnimation)
				{
					// TimesParked has not been incremented yet, so this spawns the passenger on
					// the park after the first one.
					if(MCS.TimesParked == 1)
					{
						TempChar = (GameObject)Instantiate(Resources.Load("Characters/Male_"+PlayerPrefs.GetInt("PassengerNumber"),typeof(GameObject)));
						Transform ParkingSpotPoint = GameObject.Find("parking_spot_"+ saves.current_lvl+"_" + (MCS.TimesParked + 1)).transform;
						// The character is placed 1 unit beside the spot and faces away from it,
						// based on the spot's yaw band: about 180°, about 0°, 70–110° or 250–290°.
						// A yaw outside these bands leaves it where it spawned.
						if(ParkingSpotPoint.transform.eulerAngles.y > 160)
						{
							if(ParkingSpotPoint.transform.eulerAngles.y <= 200)
							{
								print ("1");
								TempChar.transform.position = new Vector3(ParkingSpotPoint.transform.position.x -1f, -6.744091f, ParkingSpotPoint.transform.position.z);
								TempChar.transform.LookAt(new Vector3(ParkingSpotPoint.transform.position.x - 4.5f, ParkingSpotPoint.transform.position.y, ParkingSpotPoint.transform.position.z));
							}
						}
						if(Mathf.DeltaAngle(0, ParkingSpotPoint.transform.eulerAngles.y) > -20)
						{
							if(Mathf.DeltaAngle(0, ParkingSpotPoint.transform.eulerAngles.y) <= 20)
							{
								print ("2");
								TempChar.transform.position = new Vector3(ParkingSpotPoint.transform.position.x +1f, -6.744091f, ParkingSpotPoint.transform.position.z);
								TempChar.transform.LookAt(new Vector3(ParkingSpotPoint.transform.position.x + 4.5f, ParkingSpotPoint.transform.position.y, ParkingSpotPoint.transform.position.z));
							}
						}
						if(ParkingSpotPoint.transform.eulerAngles.y > 70)
						{
							if(ParkingSpotPoint.transform.eulerAngles.y <= 110)
							{
								print ("3");
								TempChar.transform.position = new Vector3(ParkingSpotPoint.transform.position.x, -6.744091f, ParkingSpotPoint.transform.position.z-1f);							
								TempChar.transform.LookAt(new Vector3(ParkingSpotPoint.transform.position.x, ParkingSpotPoint.transform.position.y, ParkingSpotPoint.transform.position.z-4.5f));
							}
						}
						if(ParkingSpotPoint.transform.eulerAngles.y > 250)
						{
							if(ParkingSpotPoint.transform.eulerAngles.y <= 290)
							{
								print ("4");
								TempChar.transform.position = new Vector3(ParkingSpotPoint.transform.position.x, -6.744091f, ParkingSpotPoint.transform.position.z+1f);
								TempChar.transform.LookAt(new Vector3(ParkingSpotPoint.transform.position.x, ParkingSpotPoint.transform.position.y, ParkingSpotPoint.transform.position.z+4.5f));
							}
						}
					}
					
					// CarParked is not called here in this branch; Update calls it once the
					// two-second walk ends.
					ParkingAnimationTimer = true;
					
					TempChar.GetComponent<Animation>()["walk"].wrapMode = WrapMode.Loop;
					TempChar.GetComponent<Animation>().Play("walk");
				}
				else
				{
					CarParked();
				}
			}
			
			
		}
	}
}
