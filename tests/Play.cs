using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the game as the host does (example/Scenes.cs) and reads what the screen shows.
static class Play
{
	/// <summary>
	/// The save object is the one Scenes set up, so each Boot replaces it.
	/// </summary>
	public static Save_score Saves { get { return Scenes.Saves; } }

	// The persistent objects after their first frame: a new player's save exists.
	public static void Boot()
	{
		Engine.Reset();
		Scenes.Setup();
		// One frame lets the persistent objects run their first-frame setup, which creates a new
		// player's save.
		Engine.Frames(1);
	}

	// A level loaded and run until the start camera turn has handed control to the car.
	public static MainCarScript StartLevel(int level = 1, Action<GameSettings> settings = null, bool boot = true)
	{
		// Pass boot false to keep the current save and objects.
		if (boot) Boot();
		Saves.current_lvl = level;
		Engine.LoadLevelNow("GameLevel");
		// Settings are changed right after the load, before any frame runs the start camera turn.
		settings?.Invoke(Find<GameSettings>("GAME_SETTINGS"));
		var car = Find<MainCarScript>("Car");
		// Fails the test if the car never gets control, stays in the start turn, or the game stays
		// paused.
		Assert.True(Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Saves.Pause), "level did not start");
		return car;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string label) { return Find<UILabel>(label).text; }
	public static HUD_CameraScript Hud { get { return Find<HUD_CameraScript>("UI Root"); } }

	// Spots are hidden but the next one: found through the level's list.
	public static GameObject Spot(MainCarScript car, string name) { return car.ParkingSpotArray.First(s => s.name == name); }

	/// <summary>
	/// SendMessage calls the trigger handlers directly, so no physics overlap is needed.
	/// </summary>
	public static void Enter(GameObject vehicle, GameObject trigger) { vehicle.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>()); }
	public static void Exit(GameObject vehicle, GameObject trigger) { vehicle.SendMessage("OnTriggerExit", trigger.GetComponent<Collider>()); }

	// Into HIT1, HIT2 and the spot itself.
	public static void DriveInto(GameObject vehicle, GameObject spot)
	{
		Enter(vehicle, spot.transform.Find("HIT1").gameObject);
		Enter(vehicle, spot.transform.Find("HIT2").gameObject);
		Enter(vehicle, spot);
	}

	/// <summary>
	/// One frame lets the UI react before the test reads it.
	/// </summary>
	public static void Click(string button) { Scenes.Click(button); Engine.Frames(1); }
}
