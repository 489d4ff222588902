/*
 * Drives a touch HUD for a vehicle game: a steering wheel widget, gas and brake paddles, gear,
 * light, pause and camera buttons, forklift arm controls, and scripted camera rotations. The lift,
 * gas, brake and steering press handlers mostly just set flags. Update turns the steering touch
 * into a clamped wheel angle and handles Escape pausing. FixedUpdate runs whichever camera
 * transitions are flagged, animates the button sprites, sets CarThrottle and moves the forklift
 * arms; each transition eases the Cam pivot's local Euler angles toward a fixed target and clears
 * its own flag on arrival. The PlayerPrefs key PopOpen is shared state: pausing sets it to 1, and
 * the gear, light, pause and camera buttons act only while it is 0.
 */
using UnityEngine;

public class HUD_CameraScript : MonoBehaviour {	
	/// <summary>
	/// Shared game state: this script reads Pause, Tutorial, level_comp and level_failed from it
	/// and writes Pause and CarVel.
	/// </summary>
	public Save_score saves;
	
	/// <summary>
	/// Fraction of the remaining angle a camera transition covers per FixedUpdate step, through
	/// Mathf.LerpAngle. At 0.15, a 54.5-degree pitch change first moves about 8.2 degrees, then 15%
	/// of the remaining 46.3, and so on. The start and finish transitions divide it by 3 and 6 to
	/// move more slowly.
	/// </summary>
	[HideInInspector]
	public float CamSpeed = 0.15f;
	
    /// <summary>
    /// Pivot whose localEulerAngles every transition rotates; Start overwrites any Inspector value
    /// with the object found by path under "Car".
    /// </summary>
    public GameObject Cam;
	/// <summary>
	/// Found by name in Start and may be null; FixedUpdate checks for that before reading
	/// GameSettings.
	/// </summary>
	GameObject GAMESETTINGS;
    /// <summary>
    /// Transition request flags, checked every FixedUpdate. Each block clears its own flag once all
    /// three angles are within 1.5 degrees of its target. If several are true at once, each block
    /// pushes the same pivot toward its own target in the same step.
    /// </summary>
    public bool GotoTop, GotoTopSide, GotoTrailerView;
    public bool GotoLeft;
    public bool GotoRight;
    public bool GotoBack;
    public bool GotoFront;
    public bool GotoPosFinish;
    public bool GotoStartBack;
	
	[HideInInspector]
	public Vector3 StartCamPosition = new Vector3(77, 180, 360);
	/// <summary>
	/// These targets are local Euler angles in degrees (x pitch, y yaw, z roll) applied to Cam, not
	/// positions. PosTop2 is PosTop with the roll turned by 180 degrees.
	/// </summary>
	Vector3 PosTop = new Vector3 (54.5f, 0, 0);
    Vector3 PosTop2 = new Vector3 (54.5f, 0, 180);
    Vector3 PosLeft = new Vector3 (30, 65, 320);
    Vector3 PosRight = new Vector3 (30, 290, 40);
    Vector3 PosBack = new Vector3 (0, 0, 0);
    Vector3 PosFront = new Vector3 (60, 180, 0);
    Vector3 PosFinish = new Vector3 (58, 92, -50);
	Vector3 PosTrailerView = new Vector3(5, 45, 332);
	Vector3 PosTrailerView2 = new Vector3(48, 243, 32);
	/// <summary>
	/// Car object taken from MainCarScript.TempCar. Most blocks fetch it again before use, but the
	/// trailer-view block fetches it only while it is still null.
	/// </summary>
	GameObject TempCar;
	public GameObject PauseMenu;
	public GameObject GearBoxO;
	bool CamTouch;
	bool GearTouch;
	/// <summary>
	/// Set every FixedUpdate: 1 while gas is held, -1 while only brake is held, 0 otherwise.
	/// </summary>
	public int CarThrottle;
	/// <summary>
	/// Screen-space pixel position of the steering touch, in the same space as wheelCenter.
	/// </summary>
	public Vector3 Tend;
	public GameObject NGUIwheel;
	public Camera UIcam;
	public GameObject GarageMiddleLayer;
	public GameObject GarageTopLayer;
	
	/// <summary>
	/// Steering output in the range -1 to 1. The sign is the inverse of wheelAngle, so turning the
	/// widget clockwise (negative z) gives a positive value.
	/// </summary>
	public float wheelAngleScaledToOne;
	
	#region Speed Button Moving
	GameObject GasButton;
	/// <summary>
	/// Full sprite heights read in Start. A held paddle shrinks to three quarters of this height
	/// and grows back to it when released.
	/// </summary>
	int GasPaddleHeight;
	GameObject BrakeButton;
	int BrakePaddleHeight;
	#endregion
	#region CAMERA BUTTON
	GameObject CamObject;
	/// <summary>
	/// Full camera-button size read in Start; the click animation shrinks to four fifths of it and
	/// grows back.
	/// </summary>
	int CamHeight;
	int CamWidth;
	/// <summary>
	/// True while the camera button shrinks after a click. It is cleared when either dimension
	/// reaches the minimum, and the button then grows back.
	/// </summary>
	bool CamMovingCenter;
	#endregion
	
	#region Steering Wheel
	/// <summary>
	/// Screen-pixel centre of the wheel widget; touch angles and distances are measured from here.
	/// </summary>
	Vector3 wheelCenter;

    /// <summary>
    /// wheelAngle accumulates rotation in degrees, so it can pass 180 until it is clamped to plus
    /// or minus wheelAngleMax. wheelOldAngle holds the previous frame's unsigned 0 to 180 angle of
    /// the touch.
    /// </summary>
    float wheelAngle;
    float wheelOldAngle;
    /// <summary>
    /// Set once the wheel has settled at zero after release, and cleared while steering.
    /// </summary>
    bool isReset;
	#endregion
	
	#region Leads To Button Pressed
	bool NotOnWheel;
    bool IsBraking;
    bool IsGas;
	
    bool IsSteering;
	#endregion
	
	bool isSwiping;
	
	/// <summary>
	/// Guards the game-over screen so it is shown only on the first step the finish transition gets
	/// close enough.
	/// </summary>
	bool ShowEndScreenOnce;
	
	/// <summary>
	/// Held-button flags for raising and lowering the forklift arms, consumed every FixedUpdate.
	/// </summary>
	bool FL_Up;
	bool FL_Down;
	/// <summary>
	/// Blocks only lowering; raising still works while it is true.
	/// </summary>
	[HideInInspector]
	public bool ForkLiftPrevention;
	
	#region SOUNDS & AUDIO SOURCES
	//SOUNDS
	public AudioClip StarSound;
	public AudioClip POPSound;
	public AudioClip ClickSound;
	public AudioClip SwitchGear;
	public AudioClip SwitchGearCrack;
	public AudioClip CarCrash;
	public AudioClip BuySound;
	public AudioClip TransitionSound;
	
	public AudioClip FinishSound1;
	public AudioClip FinishSound2;
	public AudioClip FinishSound3;
	
	//SOUND SOURCES
	public AudioSource StarSoundSource;
	public AudioSource POPSoundSource;
	public AudioSource ClickSoundSource;
	public AudioSource CarCrashSource;
	public AudioSource BuySoundSource;
	AudioSource SwitchGearSource;
	AudioSource SwitchGearCrackSource;
	
	public AudioSource FinishSoundSource1;
	public AudioSource FinishSoundSource2;
	public AudioSource FinishSoundSource3;
	
	/// <summary>
	/// Adds a new AudioSource to the main camera object on each call, so every clip gets its own
	/// non-looping source. Doppler is turned off so motion does not shift the pitch. Sounds are
	/// later played through PlayOneShot.
	/// </summary>
	AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
	{
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		
		return source;
	}
	/// <summary>
	/// Must run before the input handlers, since it creates the audio sources and looks up every
	/// scene object they use. If a named object is missing, the chained lookups throw.
	/// </summary>
	void Start () {
		BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
		ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
		POPSoundSource = SetUpEngineAudioSource(POPSound, 0.5f);
		StarSoundSource = SetUpEngineAudioSource(StarSound, 0.5f);
		SwitchGearSource = SetUpEngineAudioSource(SwitchGear, 0.5f);
		// The gear-crack sound is set much quieter than the others.
		SwitchGearCrackSource = SetUpEngineAudioSource(SwitchGearCrack, 0.1f);
		CarCrashSource = SetUpEngineAudioSource(CarCrash, 0.5f);
		
		FinishSoundSource1 = SetUpEngineAudioSource(FinishSound1, 0.5f);
		FinishSoundSource2 = SetUpEngineAudioSource(FinishSound2, 0.5f);
		FinishSoundSource3 = SetUpEngineAudioSource(FinishSound3, 0.5f);
	#endregion
		
		#region SETUP
		// determine the initial wheel center based upon device resolution
        wheelCenter = UIcam.WorldToScreenPoint(NGUIwheel.GetComponent<UIWidget>().worldCenter);
	
		
		// Walks a fixed hierarchy path to the inner "Pivot"; renaming any link in Car's rig breaks
		// this lookup.
		Cam = GameObject.Find("Car").transform.Find("Car Camera Rig1").transform.Find("Pivot").transform.Find("Pivot").gameObject;
		
		GasButton = GameObject.Find ("gasbg");
		// The heights and widths are captured once here, so the animations always return to the
		// sprites' starting sizes.
		GasPaddleHeight = GasButton.GetComponent<UISprite>().height;
		BrakeButton = GameObject.Find ("brakebg");
		BrakePaddleHeight = BrakeButton.GetComponent<UISprite>().height;
		
		CamObject = GameObject.Find ("CamTop").transform.Find("bg").gameObject;
		CamHeight = CamObject.GetComponent<UISprite>().height;
		CamWidth = CamObject.GetComponent<UISprite>().width;
		GAMESETTINGS = GameObject.Find ("GAME_SETTINGS");
		#endregion
    }
	
	/// <summary>
	/// Uses a plain absolute difference with no 360-degree wraparound, so 359 and 0 count as 359
	/// apart. Angle targets are compared in raw 0 to 360 terms.
	/// </summary>
	bool RoughlyEqual (float a, float b, float num = 1.5f)
	{
		if(Mathf.Abs(a - b) < num)
			{return true;	}
		else {return false;}
	}
	
	void Update () 
    {
		// Only the touch whose fingerId matches the one recorded on press moves Tend. If no touch
		// matches, Tend keeps its last value.
		if (IsSteering)
        {
            foreach (Touch touch in Input.touches)
            {   
			    if (touch.fingerId == SteeringWheelTouchID)
                {
                    Tend = touch.position;
                }
            }
			NotOnWheel = false;
            // The order matters: doSteeringCalculations uses last frame's wheelOldAngle, so it has
            // to run before the old angle is refreshed below.
            doSteeringCalculations();
            doSteeringWidgetRotation();

            isReset = false;    //no longer in reset phase
            wheelOldAngle =  Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
        }
        else
        {
            // Runs every frame the wheel is not held, easing it back to centre.
            resetWheel();
        }
		
	// Toggles pause. The car's velocity is saved into saves.CarVel before pausing, and PopOpen
	// mirrors the pause state for the other buttons.
	if (Input.GetKeyDown(KeyCode.Escape)) // if you press Escape ( or the 'Back' button on Android )
		{
			if (saves.Pause == true) {
				saves.Pause = false;
				PlayerPrefs.SetInt ("PopOpen", 0);
				this.GetComponent<PauseMenuScript>().enabled = false;
				PauseMenu.SetActive(false);
			}
			else {
				TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
				saves.CarVel = TempCar.rigidbody.velocity;
				saves.Pause = true;
				PlayerPrefs.SetInt ("PopOpen", 1);
				this.GetComponent<PauseMenuScript>().enabled = true;
				PauseMenu.SetActive(true);
			}
		ClickSoundSource.PlayOneShot(ClickSound);
		}
    }
	
	#region CAMERA UPDATE
	/// <summary>
	/// Runs the camera transitions and button animations at the physics rate. Inside FixedUpdate,
	/// Time.deltaTime returns the fixed step, so the forklift speeds below are per second of fixed
	/// time.
	/// </summary>
	void FixedUpdate(){ 
		
		//ENACTS CAMERA CHANGE BECAUSE OF USER OPTIONS
		if(GAMESETTINGS != null && GAMESETTINGS.GetComponent<GameSettings>().ChangeFieldOfViewSwitch){
			ChangeCameraFieldOfView();
		}
		
		//CAMERA TRANSITION TO FINISH THE GAME
		if (saves.level_comp == true || saves.level_failed == true){ 
		TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x, PosFinish.x))
               { Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFinish.x,CamSpeed/6), Cam.transform.localEulerAngles.y, Cam.transform.localEulerAngles.z);
				}
            if (!RoughlyEqual(Cam.transform.localEulerAngles.y, PosFinish.y))
               { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x, Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFinish.y,CamSpeed/6), Cam.transform.localEulerAngles.z);
				}
            if(!RoughlyEqual(Cam.transform.localEulerAngles.z, PosFinish.z))
               { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y, Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFinish.z,CamSpeed/6));
				}
			// The game-over screen opens as soon as any one axis is within 3 degrees, without
			// waiting for the others.
			if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosFinish.x, 3) || RoughlyEqual(Cam.transform.localEulerAngles.y, PosFinish.y, 3) || RoughlyEqual(Cam.transform.localEulerAngles.z, PosFinish.z, 3))
			{
				
			if (ShowEndScreenOnce == false) {
			ShowEndScreenOnce = true;
			transform.GetComponent<level_complete>().ShowGameOverScreen();
				}
			}
		}
		
		//CAMERA TRANSITION TO BEGIN THE GAME
		if (GotoStartBack) {
			// Keeps TouchCameraOrbit disabled on every step of the opening move.
			var mouseOrbit1 = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
			mouseOrbit1.enabled = false;
			if(!RoughlyEqual(Cam.transform.localEulerAngles.x, PosBack.x))
               { Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosBack.x,CamSpeed/3), Cam.transform.localEulerAngles.y, Cam.transform.localEulerAngles.z);
				}
            if (!RoughlyEqual(Cam.transform.localEulerAngles.y, PosBack.y))
               { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x, Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3), Cam.transform.localEulerAngles.z);
				Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x, Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed/3), Cam.transform.localEulerAngles.z);
			}
            if(!RoughlyEqual(Cam.transform.localEulerAngles.z, PosBack.z))
               { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y, Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosBack.z,CamSpeed/3));
				}
			// On arrival the opening move hands over to GotoBack, turns orbit back on and starts
			// the car.
			if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosBack.x) ) {
				if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosBack.y) ) {
					if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosBack.z) ) {
						GotoStartBack = false;
						GotoBack = true;
						var mouseOrbit2 = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
						mouseOrbit2.enabled = true;
						GameObject.Find ("Car").GetComponent<MainCarScript>().StartCarFunction ();
						
					}
				}
			}
		}
		//CAMERA TRANSITION TO TOPDOWN
		if (GotoTop) {
		// Refetches the car because arrival checks its reverse state.
		TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
         if (!RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop.x))
            { Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTop.x,CamSpeed), Cam.transform.localEulerAngles.y, Cam.transform.localEulerAngles.z);
            }
         if (!RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop.y))
            { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x, Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTop.y,CamSpeed), Cam.transform.localEulerAngles.z);
            }
         if (!RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop.z))
            { Cam.transform.localEulerAngles = new Vector3(Cam.transform.localEulerAngles.x,Cam.transform.localEulerAngles.y, Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTop.z,CamSpeed));
            }
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop.z) ) {
            		GotoTop = false;
            		// When the car is in reverse, the top view continues into the rolled PosTop2
            		// view, and orbit is only re-enabled once that second move finishes.
            		if (TempCar.GetComponent<CarController>().GoReverse == true) {
						GotoTopSide = true;
					 }
					 else {
						var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
						mouseOrbit.enabled = true;
					 }
            		
               }
            }
         }
		}
		//CAMERA TRANSITION TO TOP (FROM ANOTHER POSITION VIEW)
		if (GotoTopSide) {
         // Unlike the per-axis blocks, this and the following views lerp all three axes together
         // every step.
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTop2.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTop2.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTop2.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop2.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop2.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop2.z) ) {
            		GotoTopSide = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		//CAMERA TRANSITION TO TRAILERVIEW
		if (GotoTrailerView) {
		// The target depends on gear: PosTrailerView in gear 1 and PosTrailerView2 in gear 2. In
		// any other gear mode this block does nothing, and the flag stays set.
		if (TempCar == null){TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;}
		if (TempCar.GetComponent<CarController>().GearMode == 1) {
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTrailerView.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTrailerView.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTrailerView.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosTrailerView.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosTrailerView.z) ) {
            		GotoTrailerView = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		else if (TempCar.GetComponent<CarController>().GearMode == 2) {
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosTrailerView2.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosTrailerView2.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosTrailerView2.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTrailerView2.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosTrailerView2.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosTrailerView2.z) ) {
            		GotoTrailerView = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		}
		//CAMERA TRANSITION TO POSITION LEFT
		if (GotoLeft) {
         // Left, right, back and front views follow the same pattern: ease all axes, then clear
         // the flag and re-enable orbit on arrival.
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosLeft.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosLeft.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosLeft.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosLeft.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosLeft.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosLeft.z) ) {
            		GotoLeft = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		//CAMERA TRANSITION TO POSITION RIGHT
		if (GotoRight) {
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosRight.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosRight.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosRight.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosRight.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosRight.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosRight.z) ) {
            		GotoRight = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		//CAMERA TRANSITION TO BACK VIEW
		if (GotoBack) {
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosBack.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosBack.z,CamSpeed));
		 Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosBack.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosBack.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosBack.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosBack.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosBack.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosBack.z) ) {
            		GotoBack = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
		//CAMERA TRANSITION TO FRONT VIEW
		if (GotoFront) {
         Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFront.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFront.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFront.z,CamSpeed));
		 Cam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(Cam.transform.localEulerAngles.x,PosFront.x,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.y,PosFront.y,CamSpeed), Mathf.LerpAngle(Cam.transform.localEulerAngles.z,PosFront.z,CamSpeed));
         if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosFront.x) ) {
            if ( RoughlyEqual(Cam.transform.localEulerAngles.y, PosFront.y) ) {
               if ( RoughlyEqual(Cam.transform.localEulerAngles.z, PosFront.z) ) {
            		GotoFront = false;
					var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
					mouseOrbit.enabled = true;
						
               }
            }
         }
		}
	#endregion
	
	#region BUTTONS
	// Click animation. With CamHeight 100, the minimum is 100 - 20 = 80; the height goes 94, 88,
	// 82, then 76 is clamped to 80 and the flag clears. The grow block below runs in the same
	// step, so the button starts growing right away.
	if (CamMovingCenter == true){
		CamObject.GetComponent<UISprite>().height -= 6;
			if (CamObject.GetComponent<UISprite>().height < (CamHeight - (CamHeight/5)))
			{ //This is how many pixels small the bar will be
			CamObject.GetComponent<UISprite>().height = (CamHeight - (CamHeight/5));
			CamMovingCenter = false;
			}
		CamObject.GetComponent<UISprite>().width -= 6;
			if (CamObject.GetComponent<UISprite>().width < (CamWidth - (CamWidth/5)))
			{
			CamObject.GetComponent<UISprite>().width = (CamWidth - (CamWidth/5));
			CamMovingCenter = false;
			}
	}
	
	// This runs every step while idle and only clamps at full size, so it does nothing once the
	// button is full size. It also sets the pivot to Center so the resize stays centred.
	if (CamMovingCenter == false)
	{
		CamObject.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
		CamObject.GetComponent<UISprite>().height += 6;
			if (CamObject.GetComponent<UISprite>().height > CamHeight)
			{
			CamObject.GetComponent<UISprite>().height = CamHeight;
			}
		CamObject.GetComponent<UISprite>().width += 6;
			if (CamObject.GetComponent<UISprite>().width > CamWidth)
			{
			CamObject.GetComponent<UISprite>().width = CamWidth;
			}
	}

	// Gas wins if both paddles are held. The held paddle shrinks by 6 pixels per step to three
	// quarters of its height (integer division: 100 becomes 75), and the other paddle grows back.
	if (IsGas == true)
	{
		GasButton.GetComponent<UISprite>().height -= 6;
		{
			if (GasButton.GetComponent<UISprite>().height < (GasPaddleHeight - (GasPaddleHeight/4)))
			{ //This is how many pixels small the bar will be
			GasButton.GetComponent<UISprite>().height = ((GasPaddleHeight - (GasPaddleHeight/4)));
			}
		}
		BrakeButton.GetComponent<UISprite>().height += 6;
		{
			if (BrakeButton.GetComponent<UISprite>().height > BrakePaddleHeight)
			{
			BrakeButton.GetComponent<UISprite>().height = BrakePaddleHeight;
			}
		}
		CarThrottle = 1;
		// Holding gas advances the tutorial while its second step is showing.
		if (saves.Tutorial)
		{
			GameObject TUT = GameObject.Find("NGUI_Tutorial");
			if (TUT.GetComponent<TutorialScript>().Tut_2.activeSelf == true) {
				TUT.GetComponent<TutorialScript>().NextTutorial();
			}
		}
	}
	else if (IsBraking == true)
	{
		// Braking sets CarThrottle to -1 and shrinks the brake paddle the same way gas does.
		BrakeButton.GetComponent<UISprite>().height -= 6;
		{
			CarThrottle = -1;
			if (BrakeButton.GetComponent<UISprite>().height < (BrakePaddleHeight - (BrakePaddleHeight/4)))
			{ //This is how many pixels small the bar will be
			BrakeButton.GetComponent<UISprite>().height = ((BrakePaddleHeight - (BrakePaddleHeight/4)));
			}
		}
		GasButton.GetComponent<UISprite>().height += 6;
		{
			if (GasButton.GetComponent<UISprite>().height > GasPaddleHeight)
			{
			GasButton.GetComponent<UISprite>().height = GasPaddleHeight;
			}
		}
	}
	else
	{	
		// With neither paddle held, both paddles grow back and the throttle is zero.
		CarThrottle = 0;
		GasButton.GetComponent<UISprite>().height += 6;
		{
			if (GasButton.GetComponent<UISprite>().height > GasPaddleHeight)
			{
			GasButton.GetComponent<UISprite>().height = GasPaddleHeight;
			}
		}
		BrakeButton.GetComponent<UISprite>().height += 6;
		{
			if (BrakeButton.GetComponent<UISprite>().height > BrakePaddleHeight)
			{
			BrakeButton.GetComponent<UISprite>().height = BrakePaddleHeight;
			}
		}
	}
	
	// Raising moves FLarm3 first at one unit per second until it reaches 0.8, and only then lifts
	// FLarm2, up to 2.55. The objects are looked up by name on every step.
	if (FL_Up == true)
	{
		GameObject FLarm3 = GameObject.Find("FLarm3");
		GameObject FLarm2 = GameObject.Find("FLarm2");
		FLarm3.transform.Translate(Vector3.up * Time.deltaTime);
		if (FLarm3.transform.localPosition.y >= 0.8f)
		{
			FLarm3.transform.localPosition = new Vector3(0, 0.8f, 0);
			FLarm2.transform.Translate(Vector3.up * Time.deltaTime);
			if (FLarm2.transform.localPosition.y > 2.55f)
			{
			FLarm2.transform.localPosition = new Vector3(0, 2.55f, 0.09987152f);
			}
		}
	}
	// Lowering runs in reverse order: FLarm2 comes down to 0.9 first, then FLarm3 down to -0.8.
	if (FL_Down == true && ForkLiftPrevention == false)
	{
		GameObject FLarm3 = GameObject.Find("FLarm3");
		GameObject FLarm2 = GameObject.Find("FLarm2");
		if (FLarm2.transform.localPosition.y > 0.9f)
		{
			FLarm2.transform.Translate(Vector3.down * Time.deltaTime);
		}
		if (FLarm2.transform.localPosition.y <= 0.9f)
		{
			FLarm2.transform.localPosition = new Vector3(0, 0.9f, 0.09987152f);
			FLarm3.transform.Translate(Vector3.down * Time.deltaTime);
			if (FLarm3.transform.localPosition.y < -0.8f)
			{
			FLarm3.transform.localPosition = new Vector3(0, -0.8f, 0);
			}
		}
	}
	#endregion
    }
	/// <summary>
	/// Lift button handlers only toggle the held flags; the movement happens in FixedUpdate.
	/// </summary>
	public void OnLiftUpPress()
	{
		FL_Up = true;
	}
	
	public void OnLiftUpRelease()
	{
		FL_Up = false;
	}
	
	public void OnLiftDownPress()
	{
		FL_Down = true;
	}
	
	public void OnLiftDownRelease()
	{
		FL_Down = false;
	}
	
	/// <summary>
	/// Paddle press and release handlers; FixedUpdate turns these flags into the throttle and the
	/// paddle animation.
	/// </summary>
	public void OnGasPress(){
        IsGas = true;
	}
	
    public void OnGasRelease(){
        IsGas = false;
    }
    public void OnBrakePress(){
        IsBraking = true;
    }
    public void OnBrakeRelease(){
        IsBraking = false;
    }
	
	/// <summary>
	/// -1 means no finger is tracked.
	/// </summary>
	int SteeringWheelTouchID = -1;
	/// <summary>
	/// wheelAngleMax is the largest wheel rotation in degrees each way. speedRotateBack is the
	/// centring speed in degrees per second.
	/// </summary>
	public float wheelAngleMax = 500;
	public float speedRotateBack = 1000;
    /// <summary>
    /// Records the fingerId of a touch that began this frame. If several began, the last one in the
    /// list wins; if none did, the ID keeps its previous value.
    /// </summary>
    public void OnPressSteeringWheel(){
        IsSteering = true;
		foreach(Touch touch in Input.touches){
			if (touch.phase == TouchPhase.Began)
					{
						SteeringWheelTouchID = touch.fingerId;
					}
		}
    }
    /// <summary>
    /// Clearing the ID stops Update from matching any touch.
    /// </summary>
    public void OnReleaseSteeringWheel(){
        IsSteering = false;
		SteeringWheelTouchID = -1;
    }
	
	
	/// <summary>
	/// Gear shifts are accepted only near standstill and while no popup is open; otherwise the
	/// crack sound plays and the gear stays. A successful shift moves the camera unless it is
	/// already in top view, the car is on a trailer, or the setting is off.
	/// </summary>
	public void OnClickGear(){
		if (PlayerPrefs.GetInt ("PopOpen") == 0) {
			TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			if (TempCar.GetComponent<CarController>().GearMode == 1) {
				// Leaving gear 1 for gear 2 is allowed between -0.9 and 0.9 speed; the reverse
				// shift needs the tighter window of plus or minus 0.3.
				if (TempCar.GetComponent<CarController>().CurrentSpeed < 0.9F && TempCar.GetComponent<CarController>().CurrentSpeed > -0.9F) {
				TempCar.GetComponent<CarController>().GearMode = 2;
				GearBoxO.GetComponent<UISprite>().spriteName = "gearboxBack";
				if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop.x) && RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop.y) && RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop.z) ) { //TopCam if from topdown view
				}
				else if (TempCar.GetComponent<ParkingSpot>().OnTrailer == false && GAMESETTINGS.GetComponent<GameSettings>().ChangeViewWhenGearSwitch){  //Don't switch to other views when on trailer
						GotoTop = false;
						GotoLeft = false;
						GotoRight = false;
						GotoBack = false;
						// Switching into gear 2 sends the camera to the front view.
						GotoFront = true;
						GotoTrailerView = false;
					}
				SwitchGearSource.PlayOneShot(SwitchGear);
				} else {
					SwitchGearCrackSource.PlayOneShot(SwitchGearCrack);
				}
			}
			else {
				// This branch handles any gear mode other than 1 and sets it to 1.
				if (TempCar.GetComponent<CarController>().CurrentSpeed < 0.3F && TempCar.GetComponent<CarController>().CurrentSpeed > -0.3F) {
						TempCar.GetComponent<CarController>().GearMode = 1;
						GearBoxO.GetComponent<UISprite>().spriteName = "gearboxGo";
						if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop.x) && RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop.y) && RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop.z) ) { //TopCam if from topdown view
						}
					else if (TempCar.GetComponent<ParkingSpot>().OnTrailer == false && GAMESETTINGS.GetComponent<GameSettings>().ChangeViewWhenGearSwitch){  //Don't switch to other views when on trailer
							GotoTop = false;
							GotoLeft = false;
							GotoRight = false;
							// Switching into gear 1 sends the camera to the back view.
							GotoBack = true;
							GotoFront = false;
							GotoTrailerView = false;
						}
						SwitchGearSource.PlayOneShot(SwitchGear);
					// A successful shift into gear 1 advances the tutorial while its first step is
					// showing.
					if (saves.Tutorial)
					{
						GameObject TUT = GameObject.Find("NGUI_Tutorial");
						if (TUT.GetComponent<TutorialScript>().Tut_1.activeSelf == true) {
							TUT.GetComponent<TutorialScript>().NextTutorial();
						}
					}
					
					} else {
						SwitchGearCrackSource.PlayOneShot(SwitchGearCrack);
					}
			}
		}
	}
	
	public void OnClickMoreGames(){
		ClickSoundSource.PlayOneShot(ClickSound);
		// Plays the click and forwards to the shared game-state object.
		saves.more_games_fun();
	}
	
	/// <summary>
	/// Ignored while a popup is open.
	/// </summary>
	public void OnClickLightSwitch(){
		if (PlayerPrefs.GetInt ("PopOpen") == 0) {
			TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			TempCar.GetComponent<CarUserControl>().LightSwitch ();
		}
	}
	
	/// <summary>
	/// Same toggle as Escape in Update, but it runs only while PopOpen is 0.
	/// </summary>
	public void OnClickPause(){
		if (PlayerPrefs.GetInt ("PopOpen") == 0) {
			if (saves.Pause == true) {
				saves.Pause = false;
				PlayerPrefs.SetInt ("PopOpen", 0);
				this.GetComponent<PauseMenuScript>().enabled = false;
				PauseMenu.SetActive(false);
			}
			else {
				TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
				saves.CarVel = TempCar.rigidbody.velocity;
				saves.Pause = true;
				PlayerPrefs.SetInt ("PopOpen", 1);
				this.GetComponent<PauseMenuScript>().enabled = true;
				PauseMenu.SetActive(true);
			}
		ClickSoundSource.PlayOneShot(ClickSound);
		}
	}
	
    /// <summary>
    /// Toggles between top view and back view. Leaving top view disables orbit until the back move
    /// finishes; entering top view leaves orbit as it is until the GotoTop block re-enables it.
    /// </summary>
    public void OnClickCarCam(){
		if (PlayerPrefs.GetInt ("PopOpen") == 0) {
			if ( RoughlyEqual(Cam.transform.localEulerAngles.x, PosTop.x) && RoughlyEqual(Cam.transform.localEulerAngles.y, PosTop.y) && RoughlyEqual(Cam.transform.localEulerAngles.z, PosTop.z) ) { //TopCam if from topdown view
						GotoTop = false;
						GotoLeft = false;
						GotoRight = false;
						GotoBack = true;
						GotoFront = false;
						
			CamMovingCenter = true;
			var mouseOrbit = Camera.main.transform.parent.GetComponent("TouchCameraOrbit") as MonoBehaviour;
			mouseOrbit.enabled = false;
			} else {
						GotoTop = true;
						GotoLeft = false;
						GotoRight = false;
						GotoBack = false;
						GotoFront = false;
						
				CamMovingCenter = true;
				}
			ClickSoundSource.PlayOneShot(ClickSound);
			if(saves.Tutorial)
			{
				GameObject TUT = GameObject.Find("NGUI_Tutorial");
				// The third tutorial step advances on a camera click.
				if (TUT.GetComponent<TutorialScript>().Tut_3.activeSelf == true) {
					TUT.GetComponent<TutorialScript>().NextTutorial();
				}
			}
		}
    }
	
	/// <summary>
	/// Turns the change in the touch's angle around wheelCenter into wheel rotation and clamps it
	/// to plus or minus wheelAngleMax.
	/// </summary>
	private void doSteeringCalculations()
    //get the angle between two points and there subsequent change in angle.
    {
        // Vector2.Angle is unsigned (0 to 180) measured from straight up, so which side of centre
        // the touch is on supplies the direction.
        float tempWheelAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));

        // Touches within 10 pixels of centre are ignored, because the angle there swings wildly
        // with tiny movements.
        if (Vector2.Distance(new Vector2(Tend.x, Tend.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10)
        {
            // Example: on the right side, the angle grows from 30 to 40, so wheelAngle drops by 10
            // and the widget turns clockwise. On the left side, the same growth adds 10.
            if (Tend.x > wheelCenter.x)
            {
                wheelAngle = wheelAngle - (tempWheelAngle - wheelOldAngle);
            }
            else
            {
                wheelAngle = wheelAngle + (tempWheelAngle - wheelOldAngle);
            }
        }

        //limit the wheel rotation angle
        if (wheelAngle > wheelAngleMax)
        {
            wheelAngle = wheelAngleMax;
        }
        else if (wheelAngle < -wheelAngleMax)
        {
            wheelAngle = -wheelAngleMax;
        }
        
        wheelOldAngle = tempWheelAngle;
        return;
    }
	
	/// <summary>
	/// Sets the widget's z rotation directly from wheelAngle, then derives the normalised steering
	/// value.
	/// </summary>
	private void doSteeringWidgetRotation() 
    //rotate the wheel and adjust its scale
    {
        NGUIwheel.transform.rotation = Quaternion.Euler(0, 0, wheelAngle);

        if (wheelAngle != 0)
        {
            // Example: wheelAngle -250 with a maximum of 500 gives 0.5; wheelAngle 500 gives -1.
            wheelAngleScaledToOne = -(wheelAngle / wheelAngleMax);
        }
        else
        {
            wheelAngleScaledToOne = 0;
        }

        return;
    }

    /// <summary>
    /// Rotates the wheel toward zero at speedRotateBack degrees per second. The widget is drawn
    /// before the step, so it shows the previous angle for one frame.
    /// </summary>
    private void resetWheel()
    //rotate the wheel back to center and set all associated values.
    {
         if(Mathf.Approximately(0, wheelAngle) == false)
         {
            doSteeringWidgetRotation();

            var step = speedRotateBack * Time.deltaTime;        //smooth reset
            // If one step would pass zero, the angle snaps to 0 and returns. The next call then
            // takes the else branch, which zeroes the output and redraws the widget. At 1000
            // degrees per second and 60 frames, the step is about 16.7 degrees.
            if (Mathf.Abs(step) > Mathf.Abs(wheelAngle))        //overshoot
            {                                                   
                wheelAngle = 0;
                return;
            }
            
            if (wheelAngle > 0)
            {
                wheelAngle -= step;
            }
            else
            {
                wheelAngle += step;
            }
        }
        else{
            wheelAngle = 0;
            wheelAngleScaledToOne = 0;
            doSteeringWidgetRotation();
			isReset = true;
        }
    }

    /// <summary>
    /// Zeroes all wheel state without redrawing the widget; the next resetWheel or steering frame
    /// updates it.
    /// </summary>
    public void reset()
    {
        wheelAngleScaledToOne = 0;
        wheelAngle = 0;
        wheelOldAngle = 0;
        isReset = false;
    }
	
	/// <summary>
	/// Switches between two fixed fields of view based on the pivot's world pitch. eulerAngles
	/// reads 0 to 360, so a slight upward tilt reads as about 350 and also gets 120.
	/// </summary>
	public void ChangeCameraFieldOfView(){
		
		if(Cam.transform.eulerAngles.x > 60){
		Camera.main.fieldOfView = 120;} else{Camera.main.fieldOfView = 60;}
	}
}
