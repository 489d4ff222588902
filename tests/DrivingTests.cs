/*
 * Drives the game's car, truck, forklift arms and camera through HUD button handlers, simulated
 * touches and key presses, then checks wheel torques, gear, lights, camera rig and audio. Each
 * test starts a level with Play.StartLevel, which returns the MainCarScript whose TempCar is the
 * driven car. Time is advanced with Engine.Frames or Engine.RunUntil before wheel, steering and
 * audio assertions, while gear and light changes are checked straight after the handler call.
 * TruckAndTrailer builds a second vehicle with a trailer for the space-key switching tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	/// <summary>
	/// GetComponentsInChildren also finds the colliders on nested hub objects, so the torque
	/// assertions cover every wheel at once.
	/// </summary>
	static WheelCollider[] Wheels(GameObject car) { return car.GetComponentsInChildren<WheelCollider>(); }

	[Fact]
	public void GasBrakeAndSteeringTouchDriveTheWheels()
	{
		MainCarScript car = Play.StartLevel();
		HUD_CameraScript hud = Play.Hud;
		// Gas press followed by one frame: every wheel is expected at 1500 motor torque, and
		// LenseFlare_1 stays inactive while driving forward.
		hud.OnGasPress();
		Engine.Frames(1);
		Assert.All(Wheels(car.TempCar), w => Assert.Equal(1500, w.motorTorque));
		Assert.False(car.TempCar.GetComponent<CarUserControl>().LenseFlare_1.activeSelf);

		// Gas is released before braking, and the assertion expects motor torque back at 0 while
		// brake torque reaches 3000; LenseFlare_1 turns on under braking.
		hud.OnGasRelease();
		hud.OnBrakePress();
		Engine.Frames(2);
		Assert.All(Wheels(car.TempCar), w => { Assert.Equal(0, w.motorTorque); Assert.Equal(3000, w.brakeTorque); });
		Assert.True(car.TempCar.GetComponent<CarUserControl>().LenseFlare_1.activeSelf);

		// Finger 3 touches down at (0,100) before the wheel press, then moves to (100,0) with the
		// same fingerId so the drag is read as one touch; after two frames the scaled wheel angle
		// is expected at 0.18.
		Input.Touch(new Touch { fingerId = 3, position = new Vector2(0, 100), phase = TouchPhase.Began });
		hud.OnPressSteeringWheel();
		Engine.Frames(1);
		Input.Touch(new Touch { fingerId = 3, position = new Vector2(100, 0), phase = TouchPhase.Moved });
		Engine.Frames(2);
		Assert.Equal(0.18f, hud.wheelAngleScaledToOne, 3);
		// Only the front hub steers: the front left collider is expected at 4.5 degrees while the
		// back left stays at 0.
		WheelCollider front = car.TempCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>();
		Assert.Equal(4.5f, front.steerAngle, 3);
		Assert.Equal(0, car.TempCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>().steerAngle);

		// After release the scaled wheel angle must be back at exactly 0 within six frames.
		hud.OnReleaseSteeringWheel();
		Engine.Frames(6);
		Assert.Equal(0, hud.wheelAngleScaledToOne);
	}

	[Fact]
	public void TheGearChangesOnlyNearStandstillAndReverseLightsUp()
	{
		MainCarScript car = Play.StartLevel();
		HUD_CameraScript hud = Play.Hud;
		var controller = car.TempCar.GetComponent<CarController>();
		// At forward speed 2 the gear click is refused, so GearMode stays 1, yet the crack sound
		// still plays once.
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
		hud.OnClickGear();
		Assert.Equal(1, controller.GearMode);
		AudioSource crack = Camera.main.GetComponents<AudioSource>().Single(a => a.clip == hud.SwitchGearCrack);
		Assert.Single(crack.playedOneShots);

		// At standstill the click switches GearMode to 2, shows the gearboxBack sprite and sets
		// GotoFront on the HUD.
		car.TempCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
		hud.OnClickGear();
		Assert.Equal(2, controller.GearMode);
		Assert.Equal("gearboxBack", hud.GearBoxO.GetComponent<UISprite>().spriteName);
		Assert.True(hud.GotoFront);
		// In gear 2, gas gives -1500 motor torque on each wheel and lights LenseFlare_2.
		hud.OnGasPress();
		Engine.Frames(1);
		Assert.True(car.TempCar.GetComponent<CarUserControl>().LenseFlare_2.activeSelf);
		Assert.All(Wheels(car.TempCar), w => Assert.Equal(-1500, w.motorTorque));

		// Moving backwards at 0.5, the click leaves GearMode at 2; across the three clicks the
		// crack has played twice.
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -0.5f);
		hud.OnClickGear();
		Assert.Equal(2, controller.GearMode);
		Assert.Equal(2, crack.playedOneShots.Count);
	}

	[Fact]
	public void ThePauseButtonFreezesTheCarAndStoresItsVelocity()
	{
		MainCarScript car = Play.StartLevel();
		// The velocity is set before pausing so the test can check that Saves.CarVel holds exactly
		// (0,0,4). Gas pressed while paused must leave every wheel at zero torque, with the
		// rigidbody fully frozen and PauseMenu under UI Root active.
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
		Play.Hud.OnClickPause();
		Play.Hud.OnGasPress();
		Engine.Frames(1);
		Assert.True(Play.Saves.Pause);
		Assert.Equal(new Vector3(0, 0, 4), Play.Saves.CarVel);
		Assert.Equal(RigidbodyConstraints.FreezeAll, car.TempCar.GetComponent<Rigidbody>().constraints);
		Assert.All(Wheels(car.TempCar), w => Assert.Equal(0, w.motorTorque));
		Assert.True(GameObject.Find("UI Root").transform.Find("PauseMenu").gameObject.activeSelf);
	}

	[Fact]
	public void TheSteeringWidgetTurnsWithTheDragAndReturnsToCentre()
	{
		Play.StartLevel();
		var wheel = Play.Find<NGUI_Steering>("SteeringWheel");
		// Hud.Tend is set to (0,100,0) with one frame run before the press, then moved to
		// (-100,0,0) before the drag; the drag is expected to give -0.18 and to turn the widget to
		// 90 degrees around z.
		Play.Hud.Tend = new Vector3(0, 100, 0);
		Engine.Frames(1);
		wheel.SendMessage("OnPress", true);
		Play.Hud.Tend = new Vector3(-100, 0, 0);
		Engine.Frames(1);
		wheel.SendMessage("OnDrag", new Vector2(-100, -100));
		Assert.Equal(-0.18f, wheel.wheelAngleScaledToOne, 3);
		Assert.Equal(90, wheel.transform.eulerAngles.z, 1);
		// OnPress false releases the widget; six frames bring the scaled angle back to 0.
		wheel.SendMessage("OnPress", false);
		Engine.Frames(6);
		Assert.Equal(0, wheel.wheelAngleScaledToOne);
	}

	[Fact]
	public void TheLightButtonTurnsTheLightsOffAndOn()
	{
		MainCarScript car = Play.StartLevel();
		GameObject light = car.TempCar.GetComponent<CarUserControl>().TempLight;
		// TempLight starts active; the first click turns it off and the second turns it back on.
		Play.Hud.OnClickLightSwitch();
		Assert.False(light.activeSelf);
		Play.Hud.OnClickLightSwitch();
		Assert.True(light.activeSelf);
	}

	// The scene's truck and trailer, wired like the car prefab.
	static void TruckAndTrailer()
	{
		// Truck_1 stands at x 300 and Trailer_1 ten units behind it on z. Both get rigidbodies,
		// but only the truck gets the control, audio and parking components, all sharing
		// Play.Saves.
		GameObject truck = Scenes.Obj("Truck_1", null, 300, 0, 0);
		truck.AddComponent<Rigidbody>();
		var control = truck.AddComponent<CarUserControl>();
		var audio = truck.AddComponent<CarAudio>();
		var parking = truck.AddComponent<ParkingSpot>();
		control.saves = audio.saves = parking.saves = Play.Saves;
		// A single AudioClip instance fills all four audio slots, so CarAudio has a clip in each.
		audio.ThrottleClip = audio.skidClip = audio.StartEngine = audio.BrakeSound = new AudioClip();
		control.LenseFlare_1 = Scenes.Obj("LenseFlare_1", truck.transform);
		control.LenseFlare_2 = Scenes.Obj("LenseFlare_2", truck.transform);
		Scenes.Add<MeshRenderer>("Arrow", truck.transform);
		GameObject trailer = Scenes.Obj("Trailer_1", null, 300, 0, -10);
		trailer.AddComponent<Rigidbody>();
		// The Ramp under the trailer gets a BoxCollider, which the switching test expects to be
		// disabled once the truck is driven.
		GameObject ramp = Scenes.Obj("Ramp", trailer.transform);
		ramp.AddComponent<MeshRenderer>();
		ramp.AddComponent<BoxCollider>();
		// Each vehicle gets four hubs named like the car's, such as "Wheel Hub Front Left", each
		// carrying a WheelCollider and a Wheel.
		foreach (GameObject vehicle in new[] { truck, trailer })
			foreach (string hub in new[] { "Front Left", "Front Right", "Back Left", "Back Right" })
			{
				GameObject h = Scenes.Obj("Wheel Hub " + hub, vehicle.transform);
				h.AddComponent<WheelCollider>();
				h.AddComponent<Wheel>();
			}
	}

	[Fact]
	public void SpaceSwitchesBetweenCarAndTruckWithItsTrailer()
	{
		// TruckAndTrailer is passed as the callback to StartLevel, so the truck and trailer exist
		// when the test looks them up by name.
		MainCarScript car = Play.StartLevel(1, s => TruckAndTrailer());
		GameObject truck = GameObject.Find("Truck_1"), trailer = GameObject.Find("Trailer_1"), myCar = car.TempCar;
		var rig = GameObject.Find("Car/Car Camera Rig1");
		// The truck starts with its control disabled, leaving only the car driven.
		Assert.False(truck.GetComponent<CarUserControl>().enabled);

		// First space: CarMode 2, the truck drives and the car's control is off. The trailer
		// hinges to the truck's rigidbody, the car becomes a child of the trailer, the ramp
		// collider is off, and the rig follows the truck at wall-clip distance 25.
		Input.PressKey(KeyCode.Space);
		Engine.Frames(1);
		Assert.Equal(2, car.CarMode);
		Assert.True(truck.GetComponent<CarUserControl>().enabled);
		Assert.False(myCar.GetComponent<CarUserControl>().enabled);
		Assert.Same(truck.GetComponent<Rigidbody>(), trailer.GetComponent<HingeJoint>().connectedBody);
		Assert.Same(trailer.transform, myCar.transform.parent);
		Assert.False(trailer.transform.Find("Ramp").GetComponent<BoxCollider>().enabled);
		Assert.Equal(25, rig.GetComponent<ProtectCameraFromWallClip>().originalDist);
		Assert.Same(truck.transform, rig.GetComponent<AutoCam>().target);

		// Second space returns to CarMode 1: the car is unparented and still has a rigidbody, the
		// truck is fully frozen, and the rig distance is back to 7.
		Input.PressKey(KeyCode.Space);
		Engine.Frames(1);
		Assert.Equal(1, car.CarMode);
		Assert.True(myCar.GetComponent<CarUserControl>().enabled);
		Assert.NotNull(myCar.GetComponent<Rigidbody>());
		Assert.Null(myCar.transform.parent);
		Assert.Equal(RigidbodyConstraints.FreezeAll, truck.GetComponent<Rigidbody>().constraints);
		Assert.Equal(7, rig.GetComponent<ProtectCameraFromWallClip>().originalDist);

		// With no fixed steps per frame, a third switch must still reach CarMode 2, and after
		// being hitched a second time the trailer must carry exactly one HingeJoint.
		Engine.fixedStepsPerFrame = 0;
		Input.PressKey(KeyCode.Space);
		Engine.Frames(1);
		Assert.Equal(2, car.CarMode);
		Assert.Single(trailer.GetComponents<HingeJoint>());
	}

	[Fact]
	public void WithoutATruckSpaceKeepsTheCar()
	{
		// With no truck in the scene, space still sets CarMode to 2, yet the car keeps its control
		// enabled.
		MainCarScript car = Play.StartLevel();
		Input.PressKey(KeyCode.Space);
		Engine.Frames(1);
		Assert.Equal(2, car.CarMode);
		Assert.True(car.TempCar.GetComponent<CarUserControl>().enabled);
	}

	[Fact]
	public void TheForkliftArmsGoUpAndDown()
	{
		// FLarm2 starts at y 0.9 with FLarm3 as its child. 200 frames of lift-up bring FLarm3 to
		// 0.8 and FLarm2 to 2.55; 300 frames of lift-down return FLarm2 to 0.9 with FLarm3 at
		// -0.8.
		Play.StartLevel(1, s =>
		{
			GameObject arm2 = Scenes.Obj("FLarm2");
			arm2.transform.localPosition = new Vector3(0, 0.9f, 0);
			Scenes.Obj("FLarm3", arm2.transform);
		});
		Transform arm2t = GameObject.Find("FLarm2").transform, arm3t = GameObject.Find("FLarm3").transform;
		Play.Hud.OnLiftUpPress();
		Engine.Frames(200);
		Assert.Equal(0.8f, arm3t.localPosition.y, 3);
		Assert.Equal(2.55f, arm2t.localPosition.y, 3);
		Play.Hud.OnLiftUpRelease();
		Play.Hud.OnLiftDownPress();
		Engine.Frames(300);
		Assert.Equal(0.9f, arm2t.localPosition.y, 3);
		Assert.Equal(-0.8f, arm3t.localPosition.y, 3);
	}

	[Fact]
	public void TheRigFollowsTheCarAndTheCameraButtonTogglesTopAndBackView()
	{
		MainCarScript car = Play.StartLevel();
		// The car is moved and turned to 45 degrees yaw; after one frame the rig must match its
		// position and yaw.
		car.TempCar.transform.position = new Vector3(5, 0, 30);
		car.TempCar.transform.eulerAngles = new Vector3(0, 45, 0);
		Engine.Frames(1);
		Transform rig = car.transform.Find("Car Camera Rig1");
		Assert.Equal(car.TempCar.transform.position, rig.position);
		Assert.Equal(45, rig.eulerAngles.y, 1);

		HUD_CameraScript hud = Play.Hud;
		// After the first camera click, once GotoTop and GotoBack have both cleared, the camera
		// pitch is expected between 53 and 56 degrees.
		hud.OnClickCarCam();
		Assert.True(Engine.RunUntil(() => !hud.GotoTop && !hud.GotoBack));
		Assert.InRange(hud.Cam.transform.localEulerAngles.x, 53, 56);
		// The second click sets GotoBack; once it clears, the pitch must lie within 1.5 degrees of
		// level.
		hud.OnClickCarCam();
		Assert.True(hud.GotoBack);
		Assert.True(Engine.RunUntil(() => !hud.GotoBack));
		Assert.InRange(hud.Cam.transform.localEulerAngles.x, -1.5f, 1.5f);
	}

	[Fact]
	public void TheFieldOfViewWidensWhenTheCameraLooksSteeplyDown()
	{
		// With ChangeFieldOfViewSwitch on, a 70 degree pitch gives a field of view of 120 and a 30
		// degree pitch gives 60, each applied after one frame.
		Play.StartLevel(1, s => s.ChangeFieldOfViewSwitch = true);
		HUD_CameraScript hud = Play.Hud;
		hud.Cam.transform.localEulerAngles = new Vector3(70, 0, 0);
		Engine.Frames(1);
		Assert.Equal(120, Camera.main.fieldOfView);
		hud.Cam.transform.localEulerAngles = new Vector3(30, 0, 0);
		Engine.Frames(1);
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void TheEngineStartsAndTheThrottleFollowsTheCarUntilPaused()
	{
		MainCarScript car = Play.StartLevel();
		var audio = car.TempCar.GetComponent<CarAudio>();
		AudioSource[] sources = car.TempCar.GetComponents<AudioSource>();
		// StartEngine must have been played as a one-shot on one of the car's sources; the
		// throttle source is the one whose clip is ThrottleClip.
		Assert.Contains(audio.StartEngine, sources.SelectMany(s => s.playedOneShots));
		AudioSource throttle = sources.Single(s => s.clip == audio.ThrottleClip);

		// At forward speed 15 with gas held, two frames give a throttle pitch of 0.875 and a
		// volume of 0.75.
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
		Play.Hud.OnGasPress();
		Engine.Frames(2);
		Assert.Equal(0.875f, throttle.pitch, 3);
		Assert.Equal(0.75f, throttle.volume, 3);

		// Moving the camera to -600 on z removes every AudioSource from the car after a frame.
		// Bringing it back creates a new throttle source, which must be looked up again, at volume
		// 0.75.
		Camera.main.transform.localPosition = new Vector3(0, 0, -600);
		Engine.Frames(1);
		Assert.Empty(car.TempCar.GetComponents<AudioSource>());
		Camera.main.transform.localPosition = Vector3.zero;
		Engine.Frames(1);
		throttle = car.TempCar.GetComponents<AudioSource>().Single(s => s.clip == audio.ThrottleClip);
		Assert.Equal(0.75f, throttle.volume, 3);

		// Pausing mutes the throttle to 0 within a frame.
		Play.Hud.OnClickPause();
		Engine.Frames(1);
		Assert.Equal(0, throttle.volume);
	}

	[Fact]
	public void TheThrottleWaitsForTheWholeEngineStartSound()
	{
		// Stretching the StartEngine clip to 60 seconds keeps the throttle volume at 0 after two
		// frames, even though the car moves at 15 with gas held.
		MainCarScript car = Play.StartLevel(1, s => Resources.Load<AudioClip>("Sounds/StartEngine").length = 60);
		AudioSource throttle = car.TempCar.GetComponents<AudioSource>().Single(s => s.clip == car.TempCar.GetComponent<CarAudio>().ThrottleClip);
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
		Play.Hud.OnGasPress();
		Engine.Frames(2);
		Assert.Equal(0, throttle.volume);
	}

	[Fact]
	public void InTheCustomizeMenuTheCarIsSilentAndOutOfPlay()
	{
		Play.Boot();
		Engine.AddScene("CustomizeMenu", () => Scenes.Add<Camera>("Main Camera").tag = "MainCamera");
		Engine.LoadLevelNow("CustomizeMenu");
		// The car prefab is spawned in a CustomizeMenu scene that holds only a tagged main camera.
		// After two frames no errors are logged, CarAudio and ParkingSpot are disabled, no
		// AudioSource exists and the rigidbody is unconstrained.
		var car = (GameObject)Object.Instantiate(Resources.Load("Cars/Car_1"));
		Engine.Frames(2);
		Assert.Empty(Debug.errors);
		Assert.False(car.GetComponent<CarAudio>().enabled);
		Assert.False(car.GetComponent<ParkingSpot>().enabled);
		Assert.Empty(car.GetComponents<AudioSource>());
		Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
	}
}
