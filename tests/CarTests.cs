using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
	[Fact]
	public void ACarIsFirstSavedThenLoadedAndCustomized()
	{
		MainCarScript car = Play.StartLevel();
		var control = car.TempCar.GetComponent<CarUserControl>();
		// A first-save flag of 0 together with paint 1 recorded as bought shows that the first
		// start has already saved the car.
		Assert.Equal(0, PlayerPrefs.GetInt("Car_1_FirstSave"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car_1Bought_Paint_1"));
		Assert.Equal("ZENMEREX", control.transform.Find("LicensePlateBack/TXT").GetComponent<TextMesh>().text);

		// UnlockItem is expected to set both the script's Bought_ flag and a PlayerPrefs key made
		// of the car prefix, Bought_, the item and its number; Neon 2 gives Car_1Bought_Neon_2.
		control.UnlockItem("Paint", 3);
		control.UnlockItem("Neon", 2);
		Assert.True(control.Bought_Paint_3);
		Assert.Equal(1, PlayerPrefs.GetInt("Car_1Bought_Neon_2"));

		control.SelectedPaint = 3;
		control.SelectedGlass = 2;
		control.SelectedDecals = 3;
		control.SelectedNeon = 2;
		control.SelectedWheels = 5;
		// Applies the five Selected values set above. The asserts check each one: paint 3 as
		// material Body_3, glass 2 as Glass_2, decals 3 as texture Decal_02 on the first material,
		// neon 2 as material Neon_2, and wheels 5 as the one active wheel model.
		control.SetCarCustomization();
		Material[] body = control.Body.GetComponent<MeshRenderer>().materials;
		Assert.Equal(new[] { "Body_3", "Glass_2" }, body.Select(m => m.name));
		Assert.Equal("Decal_02", body[0].GetTexture("_DecalMap").name);
		Assert.True(control.transform.Find("NeonLight_1").GetComponent<MeshRenderer>().enabled);
		Assert.Equal("Neon_2", control.transform.Find("NeonLight_4").GetComponent<MeshRenderer>().material.name);
		Transform wheel = control.transform.Find("Wheel_3");
		// Wheel_3 holds one child per wheel model, and only Wheel_5 may be active.
		Assert.Equal(new[] { "Wheel_5" }, wheel.Cast<Transform>().Where(t => t.name.StartsWith("Wheel_") && t.gameObject.activeSelf).Select(t => t.name));

		// BackToOriginal is expected to return the car to Body_1 with its neon off, even though
		// paint 3 and neon 2 were selected and unlocked above.
		control.BackToOriginal();
		Assert.Equal("Body_1", control.Body.GetComponent<MeshRenderer>().materials[0].name);
		Assert.False(control.transform.Find("NeonLight_1").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void ASavedCarIsLoadedNotSavedAgain()
	{
		Play.Boot();
		// A first-save flag of 0 marks this car as already saved, so these keys are what the level
		// must load.
		PlayerPrefs.SetInt("Car_1_FirstSave", 0);
		PlayerPrefs.SetInt("Car_1SelectedPaint", 4);
		PlayerPrefs.SetInt("Car_1SelectedWheels", 2);
		PlayerPrefs.SetInt("Car_1Bought_Paint_4", 1);
		MainCarScript car = Play.StartLevel(boot: false);
		var control = car.TempCar.GetComponent<CarUserControl>();
		Assert.Equal(4, control.SelectedPaint);
		Assert.True(control.Bought_Paint_4);
		// Bought_Paint_1 stays false, which shows that no first save ran; in the test above, it is
		// that save which marks paint 1 as bought.
		Assert.False(control.Bought_Paint_1);
		Assert.Equal("Body_4", control.Body.GetComponent<MeshRenderer>().materials[0].name);
	}

	/// <summary>
	/// Builds a material that declares _Cube with no texture in it, giving the reflection script a
	/// slot to fill; a plain Material has no such property.
	/// </summary>
	static Material CubeMaterial()
	{
		var m = new Material();
		m.SetTexture("_Cube", null);
		return m;
	}

	[Fact]
	public void HighQualityFeedsTheCubeMaterialsFromACubemapCamera()
	{
		Play.Boot();
		RenderCubemapReflection reflection = null;
		Material cube = CubeMaterial(), plain = new Material();
		// The materials and the reflection component are all in place before Awake, because
		// objects built here wake only when the builder returns.
		Engine.Build(() =>
		{
			GameObject body = Scenes.Obj("Body", null, 5, 1, 0);
			body.AddComponent<MeshRenderer>().materials = new[] { cube, plain };
			reflection = body.AddComponent<RenderCubemapReflection>();
		});
		// After one frame, the _Cube slot should hold a 128-wide cubemap RenderTexture, the plain
		// material should stay untouched, and a disabled CubemapCamera should stand at the body's
		// position (5, 1, 0).
		Engine.Frames(1);
		var texture = (RenderTexture)cube.GetTexture("_Cube");
		Assert.True(texture.isCubemap);
		Assert.Equal(128, texture.width);
		Assert.False(plain.HasProperty("_Cube"));
		Camera cubeCam = GameObject.Find("CubemapCamera").camera;
		Assert.False(cubeCam.enabled);
		Assert.Equal(new Vector3(5, 1, 0), cubeCam.transform.position);
		// With CreateOnce off, the camera follows the body from frame to frame, but the same
		// texture stays in the slot.
		reflection.CreateOnce = false;
		reflection.transform.position = new Vector3(9, 1, 0);
		Engine.Frames(1);
		Assert.Equal(new Vector3(9, 1, 0), cubeCam.transform.position);
		Assert.Same(texture, cube.GetTexture("_Cube"));

		// Regenerate puts a new texture and a new camera in place. The old camera then tests
		// false, as a destroyed object does, and disabling the component alone, with no frame run,
		// leaves no CubemapCamera to find.
		reflection.Regenerate();
		Assert.NotSame(texture, cube.GetTexture("_Cube"));
		Assert.False(cubeCam);
		Assert.True(GameObject.Find("CubemapCamera").camera);
		reflection.enabled = false;
		Assert.Null(GameObject.Find("CubemapCamera"));
	}

	[Fact]
	public void LowQualityRendersNoReflection()
	{
		Play.Boot();
		// A HighQualityCars value of 0 is the setting under which the component is expected to
		// switch itself off in its first frame and never fill the slot or make a camera.
		PlayerPrefs.SetInt("HighQualityCars", 0);
		RenderCubemapReflection reflection = null;
		Material cube = CubeMaterial();
		Engine.Build(() =>
		{
			GameObject body = Scenes.Obj("Body");
			body.AddComponent<MeshRenderer>().material = cube;
			reflection = body.AddComponent<RenderCubemapReflection>();
		});
		Engine.Frames(1);
		Assert.False(reflection.enabled);
		Assert.Null(cube.GetTexture("_Cube"));
		Assert.Null(GameObject.Find("CubemapCamera"));
	}

	[Fact]
	public void TheCrateOnTheFirstSpotParksTheForklift()
	{
		// The extra builder adds a PlayerCrate carrying ParkingObjectScript, wired to the shared
		// saves before the level wakes.
		MainCarScript car = Play.StartLevel(1, s => Scenes.Add<ParkingObjectScript>("PlayerCrate").saves = Play.Saves);
		GameObject crate = GameObject.Find("PlayerCrate");
		GameObject spot = Play.Spot(car, "parking_spot_1_1");
		// The crate in HIT1 of the first spot should mark the car's ParkingSpot as holding an
		// object and set the time label to 3; taking it out should clear the mark.
		Play.Enter(crate, spot.transform.Find("HIT1").gameObject);
		Engine.Frames(2);
		Assert.True(car.TempCar.GetComponent<ParkingSpot>().ObjectParked);
		Assert.Equal("3", Play.Text("TimeLabel"));
		Play.Exit(crate, spot.transform.Find("HIT1").gameObject);
		Engine.Frames(1);
		Assert.False(car.TempCar.GetComponent<ParkingSpot>().ObjectParked);

		// Entering HIT2 afterwards is expected to raise TimesParked to 1 within 400 frames.
		Play.Enter(crate, spot.transform.Find("HIT2").gameObject);
		Assert.True(Engine.RunUntil(() => car.TimesParked == 1, 400));
	}

	[Fact]
	public void TheCrateOnAnotherSpotDoesNotCount()
	{
		MainCarScript car = Play.StartLevel(1, s => Scenes.Add<ParkingObjectScript>("PlayerCrate").saves = Play.Saves);
		// Spot 1_2 is not the next spot while TimesParked is 0, because the next one is numbered
		// TimesParked + 1, so a crate there must leave ObjectParked false.
		Play.Enter(GameObject.Find("PlayerCrate"), Play.Spot(car, "parking_spot_1_2").transform.Find("HIT1").gameObject);
		Engine.Frames(2);
		Assert.False(car.TempCar.GetComponent<ParkingSpot>().ObjectParked);
	}

	static MainCarScript TutorialLevel()
	{
		Play.Boot();
		// Tutorial is set between Boot and StartLevel so that the level starts with the tutorial
		// on.
		Play.Saves.Tutorial = true;
		return Play.StartLevel(boot: false);
	}

	[Fact]
	public void TheTutorialGoesThroughGasCameraParkingAndFlashbackToAStar()
	{
		MainCarScript car = TutorialLevel();
		var tutorial = Play.Find<TutorialScript>("NGUI_Tutorial");
		Assert.True(tutorial.Tut_2.activeSelf);
		// Step 2 waits for gas; one frame with gas held, then the release, hides it.
		Play.Hud.OnGasPress();
		Engine.Frames(1);
		Play.Hud.OnGasRelease();
		Assert.False(tutorial.Tut_2.activeSelf);
		// Step 3 should show within 150 frames and pause the game until the car camera button is
		// pressed, which moves tuttim to 4.
		Assert.True(Engine.RunUntil(() => tutorial.Tut_3.activeSelf, 150));
		Assert.True(Play.Saves.Pause);
		Play.Hud.OnClickCarCam();
		Assert.False(tutorial.Tut_3.activeSelf);
		Assert.Equal(4, tutorial.tuttim);
		GameObject spot = Play.Spot(car, "parking_spot_1_1");
		Play.DriveInto(car.TempCar, spot);
		Assert.True(tutorial.Tut_4.activeSelf);

		// Once the first spot is parked in, step 4 shows; a click anywhere is then expected to
		// unpause the game.
		Input.Click(0, 0);
		Engine.Frames(1);
		Assert.False(Play.Saves.Pause);
		// Step 5 comes with the flashback screen and pauses again; the next click hides both, sets
		// tuttim to 6, unpauses and leaves ActivateFlashBack at 0.
		Assert.True(Engine.RunUntil(() => tutorial.Tut_5.activeSelf, 150));
		var flashBack = Play.Find<level_complete>("UI Root");
		Assert.True(flashBack.FlashBackScreen.activeSelf);
		Assert.True(Play.Saves.Pause);
		Input.Click(0, 0);
		Engine.Frames(1);
		Assert.False(tutorial.Tut_5.activeSelf);
		Assert.False(flashBack.FlashBackScreen.activeSelf);
		Assert.Equal(6, tutorial.tuttim);
		Assert.False(Play.Saves.Pause);
		Assert.Equal(0, PlayerPrefs.GetInt("ActivateFlashBack"));

		// Leaving and driving into the spot again gives it a fresh entry now that the tutorial has
		// passed its parking steps, and this time the parking must count.
		Play.Exit(car.TempCar, spot);
		Play.DriveInto(car.TempCar, spot);
		Assert.True(Engine.RunUntil(() => car.TimesParked == 1));
		// A trigger named PickUpCoin stands for the star; touching it is expected to end the
		// tutorial, with TutorialFinished set and Tutorial cleared.
		GameObject star = Scenes.Obj("PickUpCoin");
		star.AddComponent<BoxCollider>().isTrigger = true;
		Play.Enter(car.TempCar, star);
		Assert.True(Play.Saves.TutorialFinished);
		Assert.False(Play.Saves.Tutorial);
	}

	[Fact]
	public void TheTutorialCanBeSkippedBeforeItsFlashback()
	{
		TutorialLevel();
		var tutorial = Play.Find<TutorialScript>("NGUI_Tutorial");
		// Skipping before the flashback should turn the tutorial off, unpause the game and
		// deactivate the whole tutorial object, step 2 included.
		Play.Click("SkipTutorial");
		Assert.False(Play.Saves.Tutorial);
		Assert.False(Play.Saves.Pause);
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.False(tutorial.Tut_2.activeSelf);
	}

	[Fact]
	public void WithoutTheTutorialItsScriptSleeps()
	{
		Play.StartLevel();
		Assert.False(Play.Find<TutorialScript>("NGUI_Tutorial").enabled);
	}

	/// <summary>
	/// Places an AI-tagged car with a renderer and CarAI_Basic at (x, 0, z). Inside a builder it
	/// wakes only after saves is set; outside one it wakes as the script is added, before saves is
	/// set.
	/// </summary>
	static CarAI_Basic AICar(string name, float x, float z)
	{
		GameObject ai = Scenes.Obj(name, null, x, 0, z);
		ai.tag = "AI";
		ai.AddComponent<MeshRenderer>();
		var script = ai.AddComponent<CarAI_Basic>();
		script.saves = Play.Saves;
		return script;
	}

	[Fact]
	public void AnAICarDrivesTurnsAtAWaypointAndStopsBehindThePlayer()
	{
		MainCarScript car = Play.StartLevel();
		CarAI_Basic ai = AICar("AI_Car", 0, 300);
		Engine.Frames(10);
		// After ten frames, the car's z should round to 299, one unit along -z from its start at
		// 300.
		Assert.Equal(299, ai.transform.position.z, 0);
		Engine.Frames(150);
		Assert.True(ai.TakeWP);
		GameObject turn = Scenes.Obj("WP_TR");
		turn.AddComponent<BoxCollider>();
		// Entering a WP_TR trigger once TakeWP is set should start a turn, which has to end within
		// 200 frames at heading 90.
		Play.Enter(ai.gameObject, turn);
		Assert.True(ai.Turning);
		Assert.True(Engine.RunUntil(() => !ai.Turning, 200));
		Assert.Equal(90, ai.transform.eulerAngles.y, 0);

		// Placed 5 units beside the player's car, it should crash and disable itself within 25
		// frames.
		ai.transform.position = car.TempCar.transform.position + new Vector3(5, 0, 0);
		Engine.Frames(25);
		Assert.True(ai.Crashed);
		Assert.False(ai.enabled);

		// Heading (along -forward) for the next spot, with the player off to the side: it stops too.
		CarAI_Basic nearSpot = AICar("AI_Car", 108, 40);
		nearSpot.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Frames(25);
		Assert.True(nearSpot.Crashed);
	}

	[Fact]
	public void OutOfViewWaypointsRespawnTheAICars()
	{
		CarAI_Basic ai = null;
		// The builder turns Traffic on and places one Waypoint facing 90 degrees at (100, 0, -60),
		// an AI car far off at z -500, and a rendered object at z 50.
		MainCarScript car = Play.StartLevel(1, s =>
		{
			s.Traffic = true;
			GameObject wp = Scenes.Obj("Waypoint", null, 100, 0, -60);
			wp.tag = "Waypoint";
			wp.AddComponent<MeshRenderer>();
			wp.transform.eulerAngles = new Vector3(0, 90, 0);
			ai = AICar("AI_Car", 0, -500);
			Scenes.Obj("InView", null, 0, 0, 50).AddComponent<MeshRenderer>();
		});
		// By the time StartLevel returns, the AI car should stand within 5 units of the waypoint,
		// facing 270, which is the reverse of the waypoint's 90, and should not have crashed.
		Assert.True(Vector3.Distance(new Vector3(100, 0, -60), ai.transform.position) < 5);
		Assert.Equal(270, ai.transform.eulerAngles.y, 0);
		Assert.False(ai.Crashed);
	}

	[Fact]
	public void TheAdvancedAIFollowsItsNumberedWaypoints()
	{
		Play.Boot();
		CarAI_Advanced ai = null;
		Engine.Build(() =>
		{
			// Waypoint 2 is added before waypoint 1, so child order is not number order. Waypoint
			// 1 sits 2 units from the car at the origin, so after two frames the target should
			// already be waypoint 2.
			GameObject list = Scenes.Obj("AI_Waypoints_AI_1");
			Scenes.Obj("AI_Waypoint_2", list.transform, 20, 0, 20);
			Scenes.Obj("AI_Waypoint_1", list.transform, 0, 0, 2);
			ai = Scenes.Obj("AI_Car_1").AddComponent<CarAI_Advanced>();
			ai.FrontLeftWheel = Scenes.Add<WheelCollider>("FL", ai.transform);
			ai.FrontRightWheel = Scenes.Add<WheelCollider>("FR", ai.transform);
			ai.RearLeftWheel = Scenes.Add<WheelCollider>("RL", ai.transform);
			ai.RearRightWheel = Scenes.Add<WheelCollider>("RR", ai.transform);
		});
		Engine.Frames(2);
		Assert.Equal("AI_Waypoint_2", ai.Target.name);
		// The expected drive values are a torque of 30 on the front-left wheel and a steer angle
		// of 24 on the front-right. A Rigidbody must be present, though the test never adds one.
		Assert.Equal(30, ai.FrontLeftWheel.motorTorque);
		Assert.Equal(24, ai.FrontRightWheel.steerAngle);
		Assert.NotNull(ai.GetComponent<Rigidbody>());

		// The last waypoint is turned to 90 degrees. After 150 frames the car should sit exactly
		// on it, but at heading 0 to one decimal, so its heading does not come from the waypoint.
		Transform stuckAt = ai.Target;
		stuckAt.eulerAngles = new Vector3(0, 90, 0);
		Engine.Frames(150);
		Assert.Equal(stuckAt.position, ai.transform.position);
		Assert.Equal(0, ai.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void DecorationsTurn()
	{
		Play.Boot();
		RotatingScript spinner = null; RotatingScript2 back = null; RotationArroundY y = null; Rotate_platform platform = null;
		RandomYRotation randomY = null; RandomYRotationCar randomCar = null; RandomCarTexture texture = null;
		// Every script is added in one builder, so all of them wake together; RandomCarTexture
		// also gets a renderer and five textures to pick from.
		Engine.Build(() =>
		{
			spinner = Scenes.Add<RotatingScript>("A");
			back = Scenes.Add<RotatingScript2>("B");
			y = Scenes.Add<RotationArroundY>("C");
			platform = Scenes.Add<Rotate_platform>("D");
			randomY = Scenes.Add<RandomYRotation>("E");
			randomCar = Scenes.Add<RandomYRotationCar>("F");
			texture = Scenes.Add<RandomCarTexture>("G");
			texture.gameObject.AddComponent<MeshRenderer>();
			texture.Tex1 = new Texture2D(); texture.Tex2 = new Texture2D(); texture.Tex3 = new Texture2D(); texture.Tex4 = new Texture2D(); texture.Tex5 = new Texture2D();
		});
		// Angles come back in the range 0..360, so a turn of -10 degrees after ten frames reads
		// 350.
		Engine.Frames(10);
		Assert.Equal(20, spinner.transform.eulerAngles.z, 2);
		Assert.Equal(350, back.transform.eulerAngles.z, 2);
		Assert.Equal(10, y.transform.eulerAngles.y, 2);
		Assert.Equal(3, platform.transform.eulerAngles.y, 2);
		Assert.InRange(randomY.transform.eulerAngles.y, 0, 360);
		// RandomYRotationCar should face one of two opposite ways, 0 or 180 after rounding.
		Assert.Contains(System.Math.Round(randomCar.transform.eulerAngles.y), new[] { 0.0, 180.0 });
		Assert.Contains(texture.renderer.material.mainTexture, new[] { texture.Tex1, texture.Tex2, texture.Tex3, texture.Tex4, texture.Tex5 });
	}
}
