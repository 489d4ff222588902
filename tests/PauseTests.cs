/*
 * Checks the in-level pause menu. Each test starts a level with Play.StartLevel, pauses through
 * the HUD and lets one frame build the menu. It then clicks through resume, the skip confirmation
 * dialog, the settings toggles and the exits to other scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests
{
	/// <summary>
	/// The skip count is written to both the save object and PlayerPrefs, so either source holds
	/// the same number when the menu reads it.
	/// </summary>
	static MainCarScript Paused(int skips = 1)
	{
		MainCarScript car = Play.StartLevel();
		Play.Saves.Bought_SkipLevel = skips;
		PlayerPrefs.SetInt("Bought_SkipLevel", skips);
		Play.Hud.OnClickPause();
		Engine.Frames(1);
		return car;
	}

	/// <summary>
	/// The confirmation dialog's labels sit under AYS/aysbg.
	/// </summary>
	static string Label(string name) { return GameObject.Find("AYS/aysbg/" + name).GetComponent<UILabel>().text; }

	[Fact]
	public void ResumeRestoresTheVelocityAndUnfreezes()
	{
		MainCarScript car = Play.StartLevel();
		car.TempCar.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 2);
		Play.Hud.OnClickPause();
		Engine.Frames(1);
		// The velocity is zeroed while paused to show that resume restores the value stored at
		// pause, (1, 0, 2). The constraints are released one frame later.
		car.TempCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Play.Click("Resume_btn");
		Assert.False(Play.Saves.Pause);
		Assert.Equal(0, PlayerPrefs.GetInt("PopOpen"));
		Assert.Null(GameObject.Find("PauseMenu"));
		Assert.Equal(new Vector3(1, 0, 2), car.TempCar.GetComponent<Rigidbody>().velocity);
		Engine.Frames(1);
		Assert.Equal(RigidbodyConstraints.None, car.TempCar.GetComponent<Rigidbody>().constraints);

		Engine.fixedStepsPerFrame = 2;
		// Escape during play pauses again.
		Input.PressKey(KeyCode.Escape);
		Engine.Frames(1);
		Assert.True(Play.Saves.Pause);
	}

	[Fact]
	public void SkippingAsksThenUsesASkipAndLoadsTheNextLevel()
	{
		Paused(2);
		Play.Click("Skip_btn");
		// With 2 skips the text uses the plural; after one is removed it reads "1 more time".
		Assert.Equal("You can skip 2 more times.", Label("Label2"));
		Play.Click("AYS_No");
		Assert.Null(GameObject.Find("AYS"));
		Play.Saves.AddSkip(-1);
		Play.Click("Skip_btn");
		Assert.Equal("Are you sure you want to skip the level?", Label("Label1"));
		Assert.Equal("You can skip 1 more time.", Label("Label2"));

		// Yes spends the last skip, counts it as used, records GameLevel as the previous scene and
		// restarts GameLevel at level 2. Level selection then shows level 2 open and level 3 still
		// locked.
		Play.Click("AYS_Yes");
		Assert.Equal(0, Play.Saves.Bought_SkipLevel);
		Assert.Equal(1, Play.Saves.TotalUsedLevelSkip);
		Assert.Equal(2, Play.Saves.current_lvl);
		Assert.Equal("GameLevel", PlayerPrefs.GetString("PreviousScene"));
		Assert.Equal("GameLevel", Application.loadedLevelName);
		var car = Play.Find<MainCarScript>("Car");
		Assert.True(Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Play.Saves.Pause));
		Assert.Equal("02", Play.Text("LevelLabel"));
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(1);
		Assert.False(GameObject.Find("LevelButton_2").transform.Find("Lock").gameObject.activeSelf);
		Assert.True(GameObject.Find("LevelButton_3").transform.Find("Lock").gameObject.activeSelf);
	}

	[Fact]
	public void WithoutSkipsItOffersToBuyAndNothingIsBought()
	{
		Paused(0);
		Play.Click("Skip_btn");
		Assert.Equal("You cannot skip the level", Label("Label1"));
		Assert.Equal("Would you like to buy 5?", Label("Label2"));
		// With no skips, Yes only requests pack_8. Skips, money and level stay as they were, and
		// the dialog stays open for another try.
		Play.Click("AYS_Yes");
		Assert.Equal(new[] { "pack_8" }, Unibiller.purchaseRequests);
		Assert.Equal(0, Play.Saves.Bought_SkipLevel);
		Assert.Equal(0, Play.Saves.Money);
		Assert.Equal(1, Play.Saves.current_lvl);
		Engine.Frames(1);
		Assert.Equal("GameLevel", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("AYS"));
		Play.Click("AYS_Yes");
		Assert.Equal(new[] { "pack_8", "pack_8" }, Unibiller.purchaseRequests);
		Assert.Equal(0, Play.Saves.Bought_SkipLevel);
		Assert.Equal(0, Play.Saves.TotalUsedLevelSkip);
		Assert.Equal(1, Play.Saves.current_lvl);
		Assert.NotNull(GameObject.Find("AYS"));
		// Once a skip exists, the same Yes uses it and advances to level 2.
		Play.Saves.AddSkip(1);
		Play.Click("AYS_Yes");
		Assert.Equal(0, Play.Saves.Bought_SkipLevel);
		Assert.Equal(2, Play.Saves.current_lvl);
	}

	[Fact]
	public void SettingsToggleQualitySoundAndMusicWithTheirMarks()
	{
		Paused();
		Play.Click("Settings_btn");
		// Each setting's mark is a texture whose alpha is 1 when shown and 0 when hidden.
		Assert.Equal(1, Play.Find<UITexture>("S1").color.a);
		Play.Click("QualityButton");
		Play.Click("MuteSound");
		Play.Click("MuteMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("HighQualityCars"));
		Assert.Equal(0, Play.Find<UITexture>("S1").color.a);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Play.Find<UITexture>("S2").color.a);
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		Assert.Equal(1, Play.Find<UITexture>("S3").color.a);
		// Unmuting sound brings the listener volume back to 1.
		Play.Click("MuteSound");
		Assert.Equal(1, AudioListener.volume);
		// Resume while settings are open leaves the game paused; DoneButton closes the settings
		// menu.
		Play.Click("Resume_btn");
		Assert.True(Play.Saves.Pause);
		Play.Click("DoneButton");
		Assert.Null(GameObject.Find("SettingsMenu"));
	}

	[Fact]
	public void SelectAndCustomizeLoadThroughTheLoadingScreen()
	{
		Paused();
		// Leaving for level selection passes through the loading screen, shown once.
		Play.Click("select_btn");
		Assert.Equal("level_selection", Application.loadedLevelName);
		Assert.Equal(1, SidarLoadingScreen.LoadingScreen.Instance.timesShown);
		Paused();
		Play.Click("customize_btn");
		Assert.Equal("CustomizeMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AfterReplayTheNextLevelsCarDrives()
	{
		Paused();
		// Replay reloads GameLevel. After the start sequence, seven frames of gas give every wheel
		// 1500 motor torque and leave the body unconstrained.
		Play.Click("replay_btn");
		Assert.Equal("GameLevel", Application.loadedLevelName);
		var car = Play.Find<MainCarScript>("Car");
		Assert.True(Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Play.Saves.Pause));
		Play.Hud.OnGasPress();
		Engine.Frames(7);
		Assert.All(car.TempCar.GetComponentsInChildren<WheelCollider>(), w => Assert.Equal(1500, w.motorTorque));
		Assert.Equal(RigidbodyConstraints.None, car.TempCar.GetComponent<Rigidbody>().constraints);
	}
}
