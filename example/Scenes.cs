// The host's part: what the game's scene files and prefabs hold, built in code with the real
// scripts wired as the inspector wires them. Engine scenes are not written as files.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every scene builder resets the buttons counter, so screen places for buttons restart at the
/// first slot in each scene while Saves is shared by all of them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Levels sizes the per-level arrays of GAME_SETTINGS; each level gets TimesToPark + 1 parking
	/// spots, numbered 0 to TimesToPark, so 3 per level and 9 in all with these values.
	/// </summary>
	public const int Levels = 3, TimesToPark = 2;
	/// <summary>
	/// Set inside Setup's Build callback and copied into the saves fields of scene scripts and the
	/// car prefab's scripts, so Setup has to run before any scene is built.
	/// </summary>
	public static Save_score Saves;
	static int buttons;

	// The persistent objects, the scenes and the prefabs the game loads.
	public static void Setup()
	{
		// The names registered here are what a level load asks for, as Program does with
		// "level_selection".
		Engine.AddScene("level_selection", LevelSelection);
		Engine.AddScene("GameLevel", GameLevel);
		Engine.Build(() =>
		{
			Saves = Add<Save_score>("SaveScore");
			Saves.gameObject.AddComponent<AudioSource>();
			Add<MenuSettings>("MENU_SETTINGS");
			// The prefab is built after Saves is assigned above, because CarPrefab copies Saves
			// into three of its scripts; built earlier, they would hold null.
			Resources.Register("Cars/Car_1", CarPrefab());
			// i.ToString("00") pads to two digits: i = 1 gives "Decals/Car_1/Decal_01" and i = 12
			// gives "Decals/Car_1/Decal_12", with each texture named like the last part of its
			// path.
			for (int i = 1; i <= 12; i++) Resources.Register("Decals/Car_1/Decal_" + i.ToString("00"), new Texture2D { name = "Decal_" + i.ToString("00") });
		});
	}

	// A click at the collider of an active button.
	public static void Click(string name)
	{
		// The object's own x and y serve as the screen point, since the Camera stub maps screen x
		// and y straight to world x and y and looks along +z from far in front.
		Vector3 p = GameObject.Find(name).transform.position;
		Input.Click(p.x, p.y);
	}

	/// <summary>
	/// The new object has no parent unless one is given and stands at the origin, because Obj is
	/// called with its default coordinates.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The position is assigned after the parent, so x, y and z are the value given to position
	/// rather than an offset from the parent.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// UI buttons stand in front of the world, each at its own screen place.
	public static GameObject Button(string name, Transform parent)
	{
		buttons++;
		// The slot comes from the running count, 20 to a row, 100 apart: the first button (count
		// 1) sits at (2100, 2000) and the 21st at (2100, 2100); z = -1000 puts it in front of the
		// world objects, whose z is 0 or more.
		GameObject b = Obj(name, parent, 2000 + 100 * (buttons % 20), 2000 + 100 * (buttons / 20), -1000);
		// An 80 by 80 collider on a 100 spacing leaves a 20 gap, so a click at one button's centre
		// cannot land on its neighbour's box.
		b.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		return b;
	}

	static UILabel Label(string name, Transform parent) { return Add<UILabel>(name, parent); }
	/// <summary>
	/// Every sound the scenes wire comes from the "Sounds/" folder, under the clip's bare name.
	/// </summary>
	static AudioClip Clip(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }
	/// <summary>
	/// The object is returned so a call can deactivate an object and assign it in one expression.
	/// </summary>
	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	static Camera Cameras()
	{
		// The tag is what Camera.main looks for, so scripts asking for the main camera get this
		// one and not UICamera.
		Add<Camera>("Main Camera").tag = "MainCamera";
		return Add<Camera>("UICamera");
	}

	/// <summary>
	/// Both scenes build this object under the name "NGUI_LoadingUP", which
	/// level_complete.SkipLevel finds by name to start a load.
	/// </summary>
	static void LoadingScreenObject()
	{
		var ls = Add<LoadingScreen>("NGUI_LoadingUP");
		ls.gameObject.AddComponent<UIPanel>();
		ls.UpperScreen = Add<UITexture>("UpperScreen", ls.transform).gameObject;
		ls.LowerScreen = Add<UITexture>("LowerScreen", ls.transform).gameObject;
		Add<UITexture>("Line", ls.transform);
	}

	public static void LevelSelection()
	{
		// With the count reset, Window_1 to Window_4 take slots 1 to 4, so LevelButton_1 is button
		// 5 at (2500, 2000, -1000), the place Program's click on it goes to.
		buttons = 0;
		Camera ui = Cameras();
		var ls = Add<Level_selection>("LevelSelection");
		ls.saves = Saves;
		ls.cc = ui;
		ls.ClickSound = Clip("Click");
		ls.W1 = Button("Window_1", null);
		ls.W2 = Button("Window_2", null);
		ls.W3 = Button("Window_3", null);
		ls.W4 = Button("Window_4", null);
		ls.LTU1 = Label("LTU1", null).gameObject;
		ls.LTU2 = Label("LTU2", null).gameObject;
		ls.BackgroundPicture = Add<UITexture>("BackgroundPicture").gameObject;
		ls.Picture_1 = Resources.Load<Texture2D>("Areas/Area_1");
		ls.Picture_2 = Resources.Load<Texture2D>("Areas/Area_2");
		ls.Picture_3 = Resources.Load<Texture2D>("Areas/Area_3");
		ls.Picture_4 = Resources.Load<Texture2D>("Areas/Area_4");
		// Twenty-five level buttons are built whatever Levels says; each gets LVL and SCORE labels
		// and a Lock sprite as children.
		for (int i = 1; i <= 25; i++)
		{
			Transform b = Button("LevelButton_" + i, null).transform;
			Label("LVL", b);
			Label("SCORE", b);
			Add<UISprite>("Lock", b);
		}
		Button("BackButton", null);
		Button("Shop_btn", null);
		Button("more_btn", null);
		Label("MoneyLabel", null);
		LoadingScreenObject();
	}

	public static void GameLevel()
	{
		buttons = 0;
		Add<MenuSettings>("MENU_SETTINGS");
		var settings = Add<GameSettings>("GAME_SETTINGS");
		settings.HealthBar = true;
		settings.ChangeViewWhenGearSwitch = true;
		// Both per-level lists hold Levels entries, one per level, with level n at index n - 1.
		settings.TimesToPark = new int[Levels];
		settings.StartAsVehicle = new List<MenuSettings.StartingVehicle>();
		for (int level = 1; level <= Levels; level++)
		{
			settings.TimesToPark[level - 1] = TimesToPark;
			settings.StartAsVehicle.Add(new MenuSettings.StartingVehicle { v = new[] { 1, 1, 1 } });
			for (int spot = 0; spot <= TimesToPark; spot++)
			{
				// Level L's spot s stands at (100 * L, 0, 40 * s): parking_spot_1_0 at (100, 0, 0)
				// and parking_spot_2_1 at (200, 0, 40), so the levels lie 100 apart along x.
				GameObject s = Obj("parking_spot_" + level + "_" + spot, null, 100 * level, 0, 40 * spot);
				s.tag = "ParkingSpot";
				s.AddComponent<BoxCollider>().size = new Vector3(3, 2, 5);
				// HIT1 and HIT2 sit 2 units ahead of and behind their spot's centre along z,
				// within the spot's own 5-long box.
				Obj("HIT1", s.transform, 100 * level, 0, 40 * spot + 2).AddComponent<BoxCollider>();
				Obj("HIT2", s.transform, 100 * level, 0, 40 * spot - 2).AddComponent<BoxCollider>();
			}
		}

		var car = Add<MainCarScript>("Car");
		car.saves = Saves;
		GameObject rig = Obj("Car Camera Rig1", car.transform);
		rig.AddComponent<ProtectCameraFromWallClip>();
		rig.AddComponent<AutoCam>();
		// Two objects named Pivot are nested, and TouchCameraOrbit goes on the inner one, which
		// also parents the main camera.
		Transform pivot = Obj("Pivot", Obj("Pivot", rig.transform).transform).transform;
		pivot.gameObject.AddComponent<TouchCameraOrbit>();
		Camera main = Add<Camera>("Main Camera", pivot);
		main.tag = "MainCamera";

		Transform root = Obj("UI Root").transform;
		Camera ui = Add<Camera>("UICamera", root);
		// These labels are direct children of the UI root; Program reads MoneyLabel, LevelLabel
		// and CollectedStarsLabel by name once the level has started.
		foreach (string label in new[] { "MoneyLabel", "LevelLabel", "CollectedStarsLabel", "TimeLabel", "HealthText" }) Label(label, root);
		Add<UITexture>("HealthBar", root).width = 200;
		Add<UISprite>("gasbg", root);
		Add<UISprite>("brakebg", root);
		Add<UISprite>("bg", Obj("CamTop", root).transform);
		Add<score_counter>("ScoreCounterScript", root);
		var steering = Add<NGUI_Steering>("SteeringWheel", root);
		steering.gameObject.AddComponent<UIWidget>();
		steering.camera = ui;

		GameObject pauseMenu = Obj("PauseMenu", root);
		// The pause and settings buttons draw on the same counter as every other button in this
		// scene, so each gets its own screen place.
		foreach (string b in new[] { "Resume_btn", "Skip_btn", "select_btn", "more_btn", "customize_btn", "replay_btn", "Settings_btn" }) Button(b, pauseMenu.transform);
		GameObject ays = Obj("AYS", pauseMenu.transform);
		Transform aysbg = Obj("aysbg", ays.transform).transform;
		Label("Label1", aysbg);
		Label("Label2", aysbg);
		Button("AYS_Yes", ays.transform);
		Button("AYS_No", ays.transform);
		GameObject settingsMenu = Obj("SettingsMenu", root);
		foreach (string b in new[] { "DoneButton", "QualityButton", "MuteSound", "MuteMusic" }) Button(b, settingsMenu.transform);

		var hud = root.gameObject.AddComponent<HUD_CameraScript>();
		hud.saves = Saves;
		hud.UIcam = ui;
		hud.NGUIwheel = steering.gameObject;
		hud.PauseMenu = pauseMenu;
		hud.GearBoxO = Add<UISprite>("GearBox", root).gameObject;
		hud.ClickSound = Clip("Click");
		hud.CarCrash = Clip("CarCrash");
		hud.StarSound = Clip("Star");
		hud.SwitchGear = Clip("SwitchGear");
		hud.SwitchGearCrack = Clip("SwitchGearCrack");
		hud.BuySound = Clip("Buy");

		var pause = root.gameObject.AddComponent<PauseMenuScript>();
		// The pause script starts disabled.
		pause.enabled = false;
		pause.saves = Saves;
		pause.PauseMenu = pauseMenu;
		pause.SettingsMenu = settingsMenu;
		pause.AYS = ays;
		pause.S1 = Add<UITexture>("S1", settingsMenu.transform).gameObject;
		pause.S2 = Add<UITexture>("S2", settingsMenu.transform).gameObject;
		pause.S3 = Add<UITexture>("S3", settingsMenu.transform).gameObject;

		var complete = root.gameObject.AddComponent<level_complete>();
		complete.saves = Saves;
		// Both end screens start inactive; level_complete.ShowGameOverScreen switches one of them
		// on.
		complete.LevelCompleteScreen = Hidden(Obj("LevelCompleteScreen", root));
		complete.FlashBackScreen = Hidden(Obj("FlashBackScreen", root));

		var tutorial = Add<TutorialScript>("NGUI_Tutorial", root);
		tutorial.saves = Saves;
		tutorial.Tut_1 = Hidden(Obj("Tut_1", tutorial.transform));
		tutorial.Tut_2 = Hidden(Obj("Tut_2", tutorial.transform));
		tutorial.Tut_3 = Hidden(Obj("Tut_3", tutorial.transform));
		tutorial.Tut_4 = Hidden(Obj("Tut_4", tutorial.transform));
		tutorial.Tut_5 = Hidden(Obj("Tut_5", tutorial.transform));
		tutorial.Tut_6 = Hidden(Obj("Tut_6", tutorial.transform));
		tutorial.Tut_bg = Hidden(Obj("Tut_bg", tutorial.transform));
		tutorial.SteerLIT = Add<UITexture>("SteerLIT", tutorial.transform).gameObject;
		tutorial.GasLIT = Add<UITexture>("GasLIT", tutorial.transform).gameObject;
		tutorial.BrakeLIT = Add<UITexture>("BrakeLIT", tutorial.transform).gameObject;
		tutorial.GearLIT = Add<UITexture>("GearLIT", tutorial.transform).gameObject;
		tutorial.CamLIT = Add<UITexture>("CamLIT", tutorial.transform).gameObject;
		tutorial.SKIP = Button("SkipTutorial", tutorial.transform);

		// The three menus are deactivated only after their children are built and wired, which
		// leaves those children inactive in the hierarchy until a menu is shown.
		Hidden(pauseMenu);
		Hidden(ays);
		Hidden(settingsMenu);
		LoadingScreenObject();
	}

	// The prefab "Cars/Car_1", with what its scripts look up.
	public static GameObject CarPrefab()
	{
		GameObject car = Obj("Car_1");
		car.AddComponent<Rigidbody>();
		var control = car.AddComponent<CarUserControl>();
		var audio = car.AddComponent<CarAudio>();
		var parking = car.AddComponent<ParkingSpot>();
		// The chained assignment gives all three scripts the same Save_score, which is why this
		// prefab is built only after Saves exists.
		control.saves = audio.saves = parking.saves = Saves;
		audio.ThrottleClip = Clip("Throttle");
		audio.skidClip = Clip("Skid");
		audio.StartEngine = Clip("StartEngine");
		audio.BrakeSound = Clip("Brake");
		// The hub names match the children that CarController.Wheels looks up, in the same order:
		// front left, front right, back left, back right.
		foreach (string hub in new[] { "Front Left", "Front Right", "Back Left", "Back Right" })
		{
			GameObject h = Obj("Wheel Hub " + hub, car.transform);
			h.AddComponent<WheelCollider>();
			h.AddComponent<Wheel>();
		}
		control.Body = Obj("Body", car.transform);
		// Index 0 of this array holds Materials/Body_1 and index 1 Materials/Glass_1, the values
		// BodyShaderNum and GlassShaderNum are given below.
		control.Body.AddComponent<MeshRenderer>().materials = new[] { Resources.Load<Material>("Materials/Body_1"), Resources.Load<Material>("Materials/Glass_1") };
		control.Body.AddComponent(typeof(RenderCubemapReflection));
		control.BodyShaderNum = 0;
		control.GlassShaderNum = 1;
		for (int w = 1; w <= 4; w++)
		{
			GameObject wheel = Obj("Wheel_" + w, car.transform);
			Obj("Hub", wheel.transform);
			// Each of the four wheels gets a Hub and 14 children named Wheel_1 to Wheel_14, 56 of
			// those in all, so a wheel named Wheel_1 also has a child named Wheel_1.
			for (int kind = 1; kind <= 14; kind++)
			{
				GameObject k = Obj("Wheel_" + kind, wheel.transform);
				k.AddComponent<MeshRenderer>();
				k.AddComponent(typeof(RenderCubemapReflection));
			}
			Add<MeshRenderer>("NeonLight_" + w, car.transform);
		}
		// Front and back plates each get a child named "TXT" holding a TextMesh.
		Add<TextMesh>("TXT", Obj("LicensePlateFront", car.transform).transform);
		Add<TextMesh>("TXT", Obj("LicensePlateBack", car.transform).transform);
		control.LenseFlare_1 = Obj("LenseFlare_1", car.transform);
		control.LenseFlare_2 = Obj("LenseFlare_2", car.transform);
		control.TempLight = Obj("Lights", car.transform);
		var arrow = Add<DirectionalArrow>("Arrow", car.transform);
		arrow.gameObject.AddComponent<MeshRenderer>();
		arrow.saves = Saves;
		return car;
	}
}
