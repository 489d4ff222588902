using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// PlayerPrefs and Engine are shared by all tests, so the tests cannot run in parallel.
/// </summary>
public class SaveTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so every test starts from a reset engine.
	/// </summary>
	public SaveTests() { Engine.Reset(); }

	static Save_score NewSave()
	{
		Save_score saves = null;
		// The AudioSource is added in the same build, so it exists before the save's first frame.
		Engine.Build(() => { saves = Scenes.Add<Save_score>("SaveScore"); saves.gameObject.AddComponent<AudioSource>(); });
		Engine.Frames(1);
		return saves;
	}

	[Fact]
	public void AnExistingSaveIsLoadedAndMoneyIsSaved()
	{
		// Prefs are written before NewSave so the first frame loads them.
		PlayerPrefs.SetInt("Area_1_LevelsUnlocked", 3);
		PlayerPrefs.SetInt("Money", 250);
		Save_score saves = NewSave();
		Assert.Equal(3, saves.Area_1_LevelsUnlocked);
		Assert.Equal(250, saves.Money);
		saves.AddMoney(50);
		Assert.Equal(300, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void ANewPlayersSaveIsCreatedAndKeptByTheNextSave()
	{
		Save_score saves = NewSave();
		Assert.Equal("ZENMEREX", saves.LicensePlate);
		Assert.Equal(3, saves.Bought_FlashBack);
		Assert.True(saves.FirstSpend);
		saves.AddMoney(10);
		Assert.Equal("ZENMEREX", PlayerPrefs.GetString("LicensePlate"));
		Assert.Equal(3, PlayerPrefs.GetInt("Bought_FlashBack"));
		// Flags are stored as 2 for true: FirstSpend is true and is saved as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("FirstSpend"));
	}

	[Fact]
	public void ProgressUnlocksTheNextLevelOnlyFromTheLatestOneOfItsArea()
	{
		Save_score saves = NewSave();
		saves.PlayArea = 2;
		saves.current_lvl = 1;
		saves.save_progress();
		Assert.Equal(2, PlayerPrefs.GetInt("Area_2_LevelsUnlocked"));
		// Level 1 is no longer the latest unlocked, so a second save stays at 2 and area 1 keeps
		// its 1.
		saves.save_progress();
		Assert.Equal(2, saves.Area_2_LevelsUnlocked);
		Assert.Equal(1, saves.Area_1_LevelsUnlocked);
		Assert.True(saves.level_comp);
	}

	[Fact]
	public void OnlyABetterScoreIsKeptForTheAreaAndLevel()
	{
		Save_score saves = NewSave();
		saves.PlayArea = 3;
		saves.current_lvl = 7;
		saves.current_score = 300;
		saves.SaveScores();
		saves.current_score = 200;
		// 200 is below the kept 300, so it is dropped; other areas stay at 0.
		saves.SaveScores();
		Assert.Equal(300, saves.Area_3_Level_7_Score);
		Assert.Equal(0, saves.Area_4_Level_7_Score);
	}

	[Fact]
	public void StarsFlashbacksSkipsAndMoneyAddUp()
	{
		Save_score saves = NewSave();
		saves.AddStar(2);
		saves.AddFlashBack(1);
		saves.AddSkip(2);
		saves.AddMoney(500);
		saves.DecreaseMoney(120);
		Assert.Equal(2, PlayerPrefs.GetInt("StarsCollected"));
		Assert.Equal(2, PlayerPrefs.GetInt("StarsCollectedForFreeSpin"));
		// A new save starts with 3 flashbacks and 1 skip: 3+1=4, 1+2=3, money 500-120=380.
		Assert.Equal(4, PlayerPrefs.GetInt("Bought_FlashBack"));
		Assert.Equal(3, saves.Bought_SkipLevel);
		Assert.Equal(380, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void UnlockedCarsAndPlateAreSavedAsBought()
	{
		Save_score saves = NewSave();
		saves.UnlockItem("Car", 7, 0);
		saves.UnlockItem("LicensePlate", 1, 0);
		saves.save_on_android();
		Assert.Equal(2, PlayerPrefs.GetInt("Bought_Car_7"));
		// Car 8 is only saved as 1, not bought.
		Assert.Equal(1, PlayerPrefs.GetInt("Bought_Car_8"));
		Assert.Equal(2, PlayerPrefs.GetInt("CustomLicensePlate"));
	}

	[Fact]
	public void SkippingTheLatestLevelOpensTheNextOneOfItsArea()
	{
		Save_score saves = NewSave();
		saves.current_lvl = 1;
		saves.SkippingLevel();
		Assert.Equal(2, PlayerPrefs.GetInt("Area_1_LevelsUnlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("lvl_num"));
		saves.current_lvl = 1;
		// The same level again does not open level 3.
		saves.SkippingLevel();
		Assert.Equal(2, saves.Area_1_LevelsUnlocked);
		Assert.Equal(2, saves.lvl_num);
	}

	[Fact]
	public void ModeMoreGamesAndSound()
	{
		Save_score saves = NewSave();
		saves.mode_switch();
		Assert.Equal("high", saves.game_mode);
		// The mode toggles between the two values.
		saves.mode_switch();
		Assert.Equal("relax", saves.game_mode);
		saves.more_games_fun();
		Assert.Equal("market://search?q=pub:ZenmerexGames", Application.lastOpenedURL);
		saves.sound_fun();
		Assert.True(saves.GetComponent<AudioSource>().mute);
		saves.sound_fun();
		Assert.False(saves.GetComponent<AudioSource>().mute);
	}
}
