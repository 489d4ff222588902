/*
 * Plays whole levels through the Play helpers: starting from level selection, parking in spots,
 * collecting stars, crashing, and the passenger walk. Tests boot the game, then either start level
 * 1 directly or click into it. The car is moved with DriveInto, Enter or Exit trigger calls, and
 * time passes through Engine.Frames or Engine.RunUntil. Labels are checked through Play.Text, and
 * progress through Play.Saves and PlayerPrefs. Tests that register replacement resources call
 * Play.Boot first and then pass boot: false to StartLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void ClickingLevelOneStartsItWithTheSelectedCarAtTheStartSpot()
	{
		// Booting, opening level_selection and clicking LevelButton_1 must load GameLevel.
		// RunUntil waits until the car exists, StartSwitch is cleared and the game is unpaused.
		Play.Boot();
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(1);
		Play.Click("LevelButton_1");
		Assert.Equal("GameLevel", Application.loadedLevelName);
		var car = Play.Find<MainCarScript>("Car");
		Assert.True(Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Play.Saves.Pause));

		// The spawned car is the Car_1 clone at (100,0,0). The labels show level 01, money 0 and
		// 0/0 stars, and only parking_spot_1_1 is active, which is also the target of the car's
		// Arrow.
		Assert.Equal("Car_1(Clone)", car.TempCar.name);
		Assert.Equal(new Vector3(100, 0, 0), car.TempCar.transform.position);
		Assert.Equal("01", Play.Text("LevelLabel"));
		Assert.Equal("0", Play.Text("MoneyLabel"));
		Assert.Equal("0/0", Play.Text("CollectedStarsLabel"));
		Assert.Equal(1, Play.Saves.TotalLevelsPlayed);
		Assert.Equal(new[] { "parking_spot_1_1" }, car.ParkingSpotArray.Where(s => s.activeSelf).Select(s => s.name));
		Assert.Equal("parking_spot_1_1", car.TempCar.transform.Find("Arrow").GetComponent<DirectionalArrow>().Target.name);
		Assert.True(Play.Find<TouchCameraOrbit>("Car/Car Camera Rig1/Pivot/Pivot").enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RandomLevelsPickTheNextUnfinishedLevelFirst()
	{
		Play.Boot();
		// With RandomLevels on, one finished level and current_lvl 3, loading GameLevel sets
		// current_lvl to 2, the first level past the finished one.
		GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>().RandomLevels = true;
		Play.Saves.TotalFinishedLevels = 1;
		Play.Saves.current_lvl = 3;
		Engine.LoadLevelNow("GameLevel");
		Engine.Frames(1);
		Assert.Equal(2, Play.Saves.current_lvl);
	}

	[Fact]
	public void ParkingCountsDownThenShowsTheNextSpotAndTheLastCompletesTheLevel()
	{
		MainCarScript car = Play.StartLevel();
		// Parking in the first spot shows 3, 2 and 1 in TimeLabel before TimesParked reaches 1.
		// After that only parking_spot_1_2 is active and Area_1_LevelsUnlocked is 1.
		Play.DriveInto(car.TempCar, Play.Spot(car, "parking_spot_1_1"));
		Engine.Frames(1);
		Assert.Equal("3", Play.Text("TimeLabel"));
		Assert.True(Engine.RunUntil(() => Play.Text("TimeLabel") == "2"));
		Assert.True(Engine.RunUntil(() => Play.Text("TimeLabel") == "1"));
		Assert.True(Engine.RunUntil(() => car.TimesParked == 1));
		Assert.Equal(new[] { "parking_spot_1_2" }, car.ParkingSpotArray.Where(s => s.activeSelf).Select(s => s.name));
		Assert.Equal(1, Play.Saves.Area_1_LevelsUnlocked);

		// Entering only HIT1 and HIT2 of the second spot, without DriveInto, leaves TimesParked at
		// 1 even after 200 frames.
		Play.Enter(car.TempCar, Play.Spot(car, "parking_spot_1_2").transform.Find("HIT1").gameObject);
		Play.Enter(car.TempCar, Play.Spot(car, "parking_spot_1_2").transform.Find("HIT2").gameObject);
		Engine.Frames(200);
		Assert.Equal(1, car.TimesParked);
		// Parking in the second spot completes the level: level_comp is set, Area_1_LevelsUnlocked
		// rises to 2 in both Saves and PlayerPrefs, one interstitial is requested and the complete
		// screen appears.
		Play.DriveInto(car.TempCar, Play.Spot(car, "parking_spot_1_2"));
		Assert.True(Engine.RunUntil(() => car.TimesParked == 2));
		Assert.True(Play.Saves.level_comp);
		Assert.Equal(2, Play.Saves.Area_1_LevelsUnlocked);
		Assert.Equal(2, PlayerPrefs.GetInt("Area_1_LevelsUnlocked"));
		Assert.Equal(1, AdmobAd.Instance().interstitialsRequested);
		GameObject endScreen = Play.Find<level_complete>("UI Root").LevelCompleteScreen;
		Assert.True(Engine.RunUntil(() => endScreen.activeSelf));
		Assert.Equal(1, Play.Saves.TotalFinishedLevels);

		// Escape, then select_btn and LevelButton_2, start the next level with the complete screen
		// hidden and TotalFinishedLevels still at 1.
		Input.PressKey(KeyCode.Escape);
		Engine.Frames(1);
		Play.Click("select_btn");
		Play.Click("LevelButton_2");
		car = Play.Find<MainCarScript>("Car");
		Assert.True(Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Play.Saves.Pause));
		Assert.False(Play.Find<level_complete>("UI Root").LevelCompleteScreen.activeSelf);
		Assert.Equal(1, Play.Saves.TotalFinishedLevels);
	}

	[Fact]
	public void LeavingTheSpotStopsTheCount()
	{
		// After 60 frames in the spot the label reads 2. Exiting the spot and HIT2, then
		// re-entering only HIT2, empties the label, and nothing is counted within 200 frames.
		MainCarScript car = Play.StartLevel();
		GameObject spot = Play.Spot(car, "parking_spot_1_1");
		Play.DriveInto(car.TempCar, spot);
		Engine.Frames(60);
		Assert.Equal("2", Play.Text("TimeLabel"));
		Play.Exit(car.TempCar, spot);
		Play.Exit(car.TempCar, spot.transform.Find("HIT2").gameObject);
		Play.Enter(car.TempCar, spot.transform.Find("HIT2").gameObject);
		Engine.Frames(200);
		Assert.Equal("", Play.Text("TimeLabel"));
		Assert.Equal(0, car.TimesParked);
	}

	[Fact]
	public void MovingInTheSpotDoesNotCount()
	{
		MainCarScript car = Play.StartLevel();
		// A car moving at 3 inside the spot is not counted within 200 frames.
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		Play.DriveInto(car.TempCar, Play.Spot(car, "parking_spot_1_1"));
		Engine.Frames(200);
		Assert.Equal(0, car.TimesParked);
	}

	[Fact]
	public void APassengerWalksToTheCarBeforeTheParkingCounts()
	{
		Play.Boot();
		// Registers Male_1 to Male_4 character resources, each with an Animation, before the level
		// starts.
		for (int i = 1; i <= 4; i++)
		{
			GameObject man = null;
			Engine.Build(() => { man = new GameObject("Male_" + i); man.AddComponent<Animation>(); });
			Resources.Register("Characters/Male_" + i, man);
		}
		// With FinishAnimation on, the first spot holds a single Male_ child at (104.5, 0.4, 40).
		MainCarScript car = Play.StartLevel(1, s => s.FinishAnimation = true, boot: false);
		GameObject spot = Play.Spot(car, "parking_spot_1_1");
		Transform passenger = spot.transform.Cast<Transform>().Single(t => t.name.StartsWith("Male_"));
		Assert.Equal(new Vector3(104.5f, 0.4f, 40), passenger.position);

		// Once ParkingAnimationTimer is set, the passenger plays walk and the parking is not yet
		// counted. 110 frames later the passenger object has been destroyed, which Unity's bool
		// conversion reports as false, and TimesParked is 1.
		Play.DriveInto(car.TempCar, spot);
		Assert.True(Engine.RunUntil(() => car.TempCar.GetComponent<ParkingSpot>().ParkingAnimationTimer, 200));
		Assert.Equal("walk", passenger.GetComponent<Animation>().playing);
		Assert.Equal(0, car.TimesParked);
		Engine.Frames(110);
		Assert.False(passenger);
		Assert.Equal(1, car.TimesParked);

		// At the second spot the passenger gets out beside it, also when it faces just short of north.
		GameObject second = Play.Spot(car, "parking_spot_1_2");
		// A yaw of 350, ten degrees short of north, must place the clone named by PassengerNumber
		// at (101, -6.744091, 80).
		second.transform.eulerAngles = new Vector3(0, 350, 0);
		Play.DriveInto(car.TempCar, second);
		Assert.True(Engine.RunUntil(() => car.TempCar.GetComponent<ParkingSpot>().ParkingAnimationTimer, 200));
		Assert.Equal(new Vector3(101, -6.744091f, 80), GameObject.Find("Male_" + PlayerPrefs.GetInt("PassengerNumber") + "(Clone)").transform.position);
	}

	[Fact]
	public void AStarAddsScoreAndCountsUntilAllAreCollected()
	{
		Play.Boot();
		// Level 1's objects are replaced by two stars, so TotalStars is 2 and the label starts at
		// 0/2.
		Resources.Register("Levels/Level_1/LevelObjects_1", Stars(2));
		MainCarScript car = Play.StartLevel(boot: false);
		Assert.Equal("0/2", Play.Text("CollectedStarsLabel"));
		Assert.Equal(2, Play.Saves.TotalStars);

		GameObject star = GameObject.FindGameObjectsWithTag("Coin")[0];
		// The star is renamed PickUpCoin before the car enters it. The first pickup adds 100 to
		// the score and one free-spin star, shows 1/2, leaves one Coin-tagged object and keeps
		// AllCoinsCollected at 0.
		star.name = "PickUpCoin";
		Play.Enter(car.TempCar, star);
		Engine.Frames(1);
		Assert.Equal("1/2", Play.Text("CollectedStarsLabel"));
		Assert.Equal(100, Play.Saves.current_score);
		Assert.Equal(1, Play.Saves.StarsCollectedForFreeSpin);
		Assert.Equal(0, PlayerPrefs.GetInt("AllCoinsCollected"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));

		// Picking up the last star sets AllCoinsCollected to 1 without any frame being run.
		GameObject last = GameObject.FindGameObjectsWithTag("Coin")[0];
		last.name = "PickUpCoin";
		Play.Enter(car.TempCar, last);
		Assert.Equal(1, PlayerPrefs.GetInt("AllCoinsCollected"));
	}

	/// <summary>
	/// Builds a LevelObjects_1 root holding count trigger boxes tagged Coin, spaced 20 apart on x
	/// at z 60.
	/// </summary>
	static GameObject Stars(int count)
	{
		GameObject level = null;
		Engine.Build(() =>
		{
			level = new GameObject("LevelObjects_1");
			for (int i = 0; i < count; i++)
			{
				GameObject star = Scenes.Obj("Coin", level.transform, 20 * i, 0, 60);
				star.tag = "Coin";
				star.AddComponent<BoxCollider>().isTrigger = true;
			}
		});
		return level;
	}

	[Fact]
	public void EachCrashCostsHealthAndAtNothingTheLevelFailsAfterASecond()
	{
		// With HealthAmmount 18, the first crash leaves 9, sets the health bar width to 100 and
		// plays the crash sound once.
		MainCarScript car = Play.StartLevel(1, s => s.HealthAmmount = 18);
		var parking = car.TempCar.GetComponent<ParkingSpot>();
		GameObject wall = Scenes.Obj("Wall");
		car.TempCar.SendMessage("OnCollisionEnter", new Collision(wall));
		Assert.Equal(9, parking.HealthAmmount);
		Assert.Equal(100, Play.Find<UITexture>("HealthBar").width);
		Assert.Single(Play.Hud.CarCrashSource.playedOneShots);

		// After the second crash the level has not failed by frame 45 but has by frame 55. It then
		// pauses, counts one crash in total and sets showadgameovern to 1.
		car.TempCar.SendMessage("OnCollisionEnter", new Collision(wall));
		Engine.Frames(45);
		Assert.False(Play.Saves.level_failed);
		Engine.Frames(10);
		Assert.True(Play.Saves.level_failed);
		Assert.True(Play.Saves.Pause);
		Assert.Equal(1, Play.Saves.TotalCarCrash);
		Assert.Equal(1, PlayerPrefs.GetInt("showadgameovern"));
		// The flash-back screen appears, and a click at (0,0) leaves it shown with CanClick still
		// true.
		GameObject flashBack = Play.Find<level_complete>("UI Root").FlashBackScreen;
		Assert.True(Engine.RunUntil(() => flashBack.activeSelf));
		Assert.True(Play.Find<level_complete>("UI Root").CanClick);
		Input.Click(0, 0);
		Engine.Frames(1);
		Assert.True(flashBack.activeSelf);
		Assert.True(Play.Find<level_complete>("UI Root").CanClick);
	}

	[Fact]
	public void GroundAndTrailerAreNoCrashButAnAICarHitStops()
	{
		MainCarScript car = Play.StartLevel();
		// Hitting ground plays no crash sound. Touching Trailer_1 sets OnTrailer and
		// GotoTrailerView, and leaving it sets GotoBack.
		car.TempCar.SendMessage("OnCollisionEnter", new Collision(Scenes.Obj("ground")));
		Assert.Empty(Play.Hud.CarCrashSource.playedOneShots);

		car.TempCar.SendMessage("OnCollisionEnter", new Collision(Scenes.Obj("Trailer_1")));
		Assert.True(car.TempCar.GetComponent<ParkingSpot>().OnTrailer);
		Assert.True(Play.Hud.GotoTrailerView);
		car.TempCar.SendMessage("OnCollisionExit", new Collision(GameObject.Find("Trailer_1")));
		Assert.True(Play.Hud.GotoBack);

		// Hitting an AI car marks it Crashed and plays the crash sound once.
		var ai = Scenes.Obj("AI_Car").AddComponent<CarAI_Basic>();
		ai.saves = Play.Saves;
		car.TempCar.SendMessage("OnCollisionEnter", new Collision(ai.gameObject));
		Assert.True(ai.Crashed);
		Assert.Single(Play.Hud.CarCrashSource.playedOneShots);
	}

	[Fact]
	public void WithoutHealthBarOneCrashFailsTheLevel()
	{
		// With HealthBar off the bar is hidden, and a single wall crash fails the level within 60
		// frames.
		MainCarScript car = Play.StartLevel(1, s => s.HealthBar = false);
		Assert.False(GameObject.Find("UI Root").transform.Find("HealthBar").gameObject.activeSelf);
		car.TempCar.SendMessage("OnCollisionEnter", new Collision(Scenes.Obj("Wall")));
		Assert.True(Engine.RunUntil(() => Play.Saves.level_failed, 60));
	}
}
