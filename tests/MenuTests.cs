/*
 * Drives the menu scenes through the Play and Engine helpers. Every test starts from Play.Boot,
 * either directly or through LevelSelection or StartLevel. It then loads or builds a scene, clicks
 * named buttons or presses keys, and advances frames. Finally it asserts on the save object,
 * PlayerPrefs, label texts and the loaded scene name. The scene builders LevelSelection, Shop,
 * Wheel and Garage step one frame after loading, so the scene's start-up code has run before the
 * test reads anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The tutorial flag is set on the persistent settings object before the load, so level
	/// selection sees it from its first frame.
	/// </summary>
	static Level_selection LevelSelection(bool tutorial = false)
	{
		Play.Boot();
		GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>().UseTextTutorial = tutorial;
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(1);
		return Play.Find<Level_selection>("LevelSelection");
	}

	/// <summary>
	/// Level buttons are found as "LevelButton_" plus the number; Text reads a named label child
	/// such as LVL or SCORE.
	/// </summary>
	static Transform Button(int level) { return GameObject.Find("LevelButton_" + level).transform; }
	static string Text(Transform button, string child) { return button.Find(child).GetComponent<UILabel>().text; }

	[Fact]
	public void ButtonsShowNumberPaddedScoreAndLock()
	{
		Play.Boot();
		// The score is stored before loading so the buttons are filled from it: 75 shows as
		// "0075", and level 2 with no score shows "0000".
		Play.Saves.Area_1_Level_1_Score = 75;
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(1);
		Assert.Equal("1", Text(Button(1), "LVL"));
		Assert.Equal("0075", Text(Button(1), "SCORE"));
		Assert.Equal("0000", Text(Button(2), "SCORE"));
		Assert.Equal("25", Text(Button(25), "LVL"));
		Assert.False(Button(1).Find("Lock").gameObject.activeSelf);
		Assert.True(Button(2).Find("Lock").gameObject.activeSelf);
		// A new save stands 30 levels short of the third area and 40 short of the fourth; the
		// expected texts keep their double space.
		Assert.Equal("30levels  to unlock", Play.Text("LTU1"));
		Assert.Equal("40levels  to unlock", Play.Text("LTU2"));
	}

	[Fact]
	public void ALockedLevelIgnoresTheClick()
	{
		LevelSelection();
		// Level 2 is locked on a new save, so the click neither loads a scene nor changes
		// current_lvl from 1.
		Play.Click("LevelButton_2");
		Engine.Frames(1);
		Assert.Equal("level_selection", Application.loadedLevelName);
		Assert.Equal(1, Play.Saves.current_lvl);
	}

	[Fact]
	public void WindowsSwitchAreaAndPictureAndAreaThreeStaysLocked()
	{
		Level_selection ls = LevelSelection();
		// Window_2 sets PlayArea to 2 and swaps the background texture to Picture_2.
		Play.Click("Window_2");
		Assert.Equal(2, Play.Saves.PlayArea);
		Assert.Same(ls.Picture_2, ls.BackgroundPicture.GetComponent<UITexture>().mainTexture);
		// The third area is still locked here, so its level 1 shows a lock and clicking it stays
		// in level selection.
		Play.Click("Window_3");
		Assert.Equal(3, Play.Saves.PlayArea);
		Assert.True(Button(1).Find("Lock").gameObject.activeSelf);
		Play.Click("LevelButton_1");
		Assert.Equal("level_selection", Application.loadedLevelName);
	}

	[Fact]
	public void AreasThreeAndFourUnlockAtThirtyTwoAndFortyTwoLevels()
	{
		Play.Boot();
		Play.Saves.Area_1_LevelsUnlocked = 25;
		// 25 + 7 = 32 unlocked levels reach the third area's threshold, leaving 42 - 32 = 10 for
		// the fourth. Loading sets Area_3_LevelsUnlocked to 1 and leaves the fourth area at 0.
		Play.Saves.Area_2_LevelsUnlocked = 7;
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(1);
		Assert.Equal(1, Play.Saves.Area_3_LevelsUnlocked);
		Assert.Equal(0, Play.Saves.Area_4_LevelsUnlocked);
		Assert.Equal("", Play.Text("LTU1"));
		Assert.Equal("10levels  to unlock", Play.Text("LTU2"));
		// The fourth area is still locked; after switching to the third, its level 1 loads
		// GameLevel3 directly.
		Play.Click("Window_4");
		Play.Click("Window_3");
		Play.Click("LevelButton_1");
		Assert.Equal("GameLevel3", Application.loadedLevelName);
	}

	[Fact]
	public void TheFirstLevelStartsTheTutorialAndAreaTwoItsOwnScene()
	{
		// With the text tutorial on, level 1 of the first area sets Tutorial and stores scene
		// number 3 for the loading screen.
		LevelSelection(tutorial: true);
		Play.Click("LevelButton_1");
		Assert.True(Play.Saves.Tutorial);
		Assert.Equal(3, PlayerPrefs.GetInt("LoadSceneNumber"));

		LevelSelection(tutorial: true);
		// Two levels of the second area are unlocked after the load and before the area is chosen;
		// level 2 there clears Tutorial and loads GameLevel2 directly.
		Play.Saves.Area_2_LevelsUnlocked = 2;
		Play.Click("Window_2");
		Play.Click("LevelButton_2");
		Assert.False(Play.Saves.Tutorial);
		Assert.Equal(2, Play.Saves.current_lvl);
		Assert.Equal("GameLevel2", Application.loadedLevelName);
	}

	[Fact]
	public void BackShopAndMoreButtons()
	{
		LevelSelection();
		// The more button opens a store search address, read back through lastOpenedURL.
		Play.Click("more_btn");
		Assert.Equal("market://search?q=pub:ZenmerexGames", Application.lastOpenedURL);
		Play.Click("Shop_btn");
		Assert.Equal("Shop", Application.loadedLevelName);
		LevelSelection();
		// Escape in level selection leads to CustomizeMenu.
		Input.PressKey(KeyCode.Escape);
		Engine.Frames(1);
		Assert.Equal("CustomizeMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoadingScreenLoadsTheSceneByNumber()
	{
		LevelSelection();
		var loading = Play.Find<LoadingScreen>("NGUI_LoadingUP");
		// The upper loading texture is sized to 443 in height when the scene starts.
		Assert.Equal(443, loading.UpperScreen.GetComponent<UITexture>().height);
		PlayerPrefs.SetInt("LoadSceneNumber", 5);
		// OpenClose(2) with scene number 5 loads "menu" and counts one showing of the loading
		// screen.
		loading.OpenClose(2);
		Engine.Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, SidarLoadingScreen.LoadingScreen.Instance.timesShown);

		LevelSelection();
		// Scene number 4 goes back to the scene named in PreviousScene. OpenClose(1) keeps level
		// selection, and the later OpenClose(2) loads GameLevel4.
		PlayerPrefs.SetString("PreviousScene", "GameLevel4");
		PlayerPrefs.SetInt("LoadSceneNumber", 4);
		Play.Find<LoadingScreen>("NGUI_LoadingUP").OpenClose(1);
		Engine.Frames(1);
		Assert.Equal("level_selection", Application.loadedLevelName);
		Play.Find<LoadingScreen>("NGUI_LoadingUP").OpenClose(2);
		Engine.Frames(1);
		Assert.Equal("GameLevel4", Application.loadedLevelName);
	}

	/// <summary>
	/// Each scene gets its own song object plus a camera tagged MainCamera.
	/// </summary>
	static MenuSongScript Song()
	{
		var song = Scenes.Add<MenuSongScript>("MenuSong");
		Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
		return song;
	}

	[Fact]
	public void OneMenuSongSurvivesAndPlaysLowInLevels()
	{
		Play.Boot();
		MenuSongScript first = null, second = null;
		Engine.AddScene("menu", () => first = Song());
		Engine.AddScene("GameLevel2", () => second = Song());
		Engine.LoadLevelNow("menu");
		// Seven frames give the volumes time to settle: 0.5 for menu music, 0 for game music in
		// the menu.
		Engine.Frames(7);
		Assert.Equal(0.5f, first.MenuSongSoundSource.volume);
		Assert.Equal(0, first.GameSongSoundSource.volume);

		Engine.LoadLevelNow("GameLevel2");
		Engine.Frames(7);
		// Unity's bool conversion is false for a destroyed object. The copy made by the level
		// scene is gone, while the first song survives the load and switches to 0.2 game volume.
		Assert.False(second);
		Assert.True(first);
		Assert.Equal(0, first.MenuSongSoundSource.volume);
		Assert.Equal(0.2f, first.GameSongSoundSource.volume);

		// Muting music through PlayerPrefs drops the game volume to 0 within seven frames, with no
		// scene change.
		PlayerPrefs.SetInt("MuteMusic", 1);
		Engine.Frames(7);
		Assert.Equal(0, first.GameSongSoundSource.volume);
	}

	[Fact]
	public void ASecondMenuSettingsIsDestroyed()
	{
		Play.Boot();
		MenuSettings original = Play.Find<MenuSettings>("MENU_SETTINGS"), copy = null;
		Engine.AddScene("menu", () => copy = Scenes.Add<MenuSettings>("MENU_SETTINGS"));
		Engine.LoadLevelNow("menu");
		Engine.Frames(1);
		// The copy added by the menu scene is destroyed, and the name still finds the object made
		// at boot.
		Assert.False(copy);
		Assert.True(original);
		Assert.Same(original, Play.Find<MenuSettings>("MENU_SETTINGS"));
	}

	/// <summary>
	/// Builds a minimal Shop scene: the save object, the FBA and SLA labels, product id "coins_3"
	/// for item 3, three buttons and a loading screen.
	/// </summary>
	static ShopScript Shop()
	{
		ShopScript shop = null;
		Engine.AddScene("Shop", () =>
		{
			Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
			Scenes.Add<Camera>("UICamera");
			shop = Scenes.Add<ShopScript>("Shop");
			shop.saves = Play.Saves;
			shop.FBA = Scenes.Add<UILabel>("FBA").gameObject;
			shop.SLA = Scenes.Add<UILabel>("SLA").gameObject;
			shop.Item_3_IapID = "coins_3";
			Scenes.Add<UILabel>("MoneyLabel");
			foreach (string b in new[] { "Item_3", "BackButton", "more_btn" }) Scenes.Button(b, null);
			Scenes.Add<LoadingScreen>("NGUI_LoadingUP").UpperScreen = Scenes.Obj("Upper");
		});
		Engine.LoadLevelNow("Shop");
		Engine.Frames(1);
		return shop;
	}

	[Fact]
	public void AShopItemAsksTheBillingAndStaysUnpaid()
	{
		Play.Boot();
		Play.Saves.AddMoney(70);
		Shop();
		Assert.Equal("70", Play.Text("MoneyLabel"));
		Assert.Equal("3", Play.Text("FBA"));
		Assert.Equal("1", Play.Text("SLA"));
		// The click only sends a purchase request for "coins_3" and writes 100000 under
		// "salecoins". With no purchase completed, money and its label stay at 70.
		Play.Click("Item_3");
		Assert.Equal(new[] { "coins_3" }, Unibiller.purchaseRequests);
		Assert.Equal(100000, PlayerPrefs.GetInt("salecoins"));
		Assert.Equal(70, Play.Saves.Money);
		Assert.Equal("70", Play.Text("MoneyLabel"));
		// Escape in the shop returns to "menu".
		Input.PressKey(KeyCode.Escape);
		Engine.Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// The wheel sits on a button under an anchor, with ten Piece children whose active one marks
	/// the prize.
	/// </summary>
	static WheelOfFortune Wheel()
	{
		WheelOfFortune wheel = null;
		Engine.AddScene("menu", () =>
		{
			Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
			Scenes.Add<Camera>("UICamera");
			Scenes.Add<UILabel>("MoneyLabel");
			Transform anchor = Scenes.Add<UIAnchor>("Anchor").transform;
			GameObject button = Scenes.Button("WheelOfFortune", anchor);
			wheel = button.AddComponent<WheelOfFortune>();
			wheel.saves = Play.Saves;
			wheel.Stars_1 = Scenes.Obj("Stars_1");
			wheel.Stars_2 = Scenes.Obj("Stars_2");
			wheel.Stars_3 = Scenes.Obj("Stars_3");
			for (int i = 1; i <= 10; i++) Scenes.Obj("Piece_" + i, button.transform);
		});
		Engine.LoadLevelNow("menu");
		Engine.Frames(1);
		return wheel;
	}

	[Fact]
	public void TheWheelSpinsWithTenStarsAndGivesThePrizeOfItsPiece()
	{
		Play.Boot();
		Play.Saves.AddStar(10);
		WheelOfFortune wheel = Wheel();
		Assert.True(wheel.AllowSpin);
		// With no fixed steps, the frame runs only the click, so the star count can be seen reset
		// to 0 before the spin moves on physics steps.
		Engine.fixedStepsPerFrame = 0;
		Scenes.Click("WheelOfFortune");
		Engine.Frames(1);
		Assert.Equal(0, Play.Saves.StarsCollectedForFreeSpin);
		Engine.fixedStepsPerFrame = 1;
		Engine.Frames(1);
		// Once spinning, the wheel's anchor is moved to the centre; the spin may take up to 3000
		// frames to stop.
		Assert.Equal(UIAnchor.Side.Center, wheel.transform.parent.GetComponent<UIAnchor>().side);
		Assert.True(Engine.RunUntil(() => wheel.RotatingSpeed == 0, 3000));

		// Exactly one piece stays active, and the arrays are indexed by piece - 1. For piece 5:
		// money 0, flashbacks 3 + 1 = 4, skips 1 + 1 = 2.
		int piece = Enumerable.Range(1, 10).Single(i => wheel.transform.Find("Piece_" + i).gameObject.activeSelf);
		int[] money = { 200, 0, 150, 50, 0, 500, 1000, 100, 10, 0 }, flashBacks = { 0, 1, 0, 0, 1, 0, 0, 0, 0, 0 }, skips = { 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
		Assert.Equal(money[piece - 1], Play.Saves.Money);
		Assert.Equal(3 + flashBacks[piece - 1], Play.Saves.Bought_FlashBack);
		Assert.Equal(1 + skips[piece - 1], Play.Saves.Bought_SkipLevel);
		Assert.Equal(Play.Saves.Money.ToString(), Play.Text("MoneyLabel"));
	}

	[Fact]
	public void NoSpinTwiceADayWithoutStars()
	{
		Play.Boot();
		WheelOfFortune wheel = Wheel();
		// A new save without stars cannot spin; the click and 400 frames pay nothing.
		Assert.False(wheel.AllowSpin);
		Scenes.Click("WheelOfFortune");
		Engine.Frames(400);
		Assert.Equal(0, Play.Saves.Money);
		// Setting the last spin day to yesterday lets a freshly built wheel spin again.
		PlayerPrefs.SetInt("LastDayOfSpin", System.DateTime.Now.DayOfYear - 1);
		Assert.True(Wheel().AllowSpin);
	}

	[Fact]
	public void ARewardedSkipLoadsTheNextLevel()
	{
		MainCarScript car = Play.StartLevel(2);
		var ads = Scenes.Add<VideoAdHandler>("VideoAdHandler");
		ads.saves = Play.Saves;
		// Reward type 1 is a level skip. After one frame, level 2 becomes level 3 in a reloaded
		// GameLevel, and the label shows "03".
		PlayerPrefs.SetInt("SupersonicReward", 1);
		ads.ShowAdvertisement();
		Assert.Equal(new[] { "rewardedVideoZone" }, UnityAdsHelper.shownZones);
		Engine.Frames(1);
		Assert.Equal(3, Play.Saves.current_lvl);
		Assert.Equal("GameLevel", Application.loadedLevelName);
		Assert.True(Engine.RunUntil(() => Play.Find<MainCarScript>("Car").HasCar));
		Assert.Equal("03", Play.Text("LevelLabel"));
	}

	[Fact]
	public void ARewardedVideoInTheGarageAddsMoneyWithTheBuySound()
	{
		Play.Boot();
		CustomizeMenu menu = null;
		Engine.AddScene("CustomizeMenu", () =>
		{
			Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
			Scenes.Add<UILabel>("MoneyLabel");
			menu = Scenes.Add<CustomizeMenu>("CustomizeMenuScript");
			menu.BuySound = new AudioClip();
			Scenes.Add<VideoAdHandler>("VideoAdHandler").saves = Play.Saves;
		});
		Engine.LoadLevelNow("CustomizeMenu");
		Engine.Frames(1);
		// Reward type 2 adds 1000 money, updates the label and plays the buy sound exactly once
		// through the menu's sound source.
		PlayerPrefs.SetInt("SupersonicReward", 2);
		VideoAdHandler.instance.ShowAdvertisement();
		Assert.Equal(1000, Play.Saves.Money);
		Assert.Equal("1000", Play.Text("MoneyLabel"));
		Assert.Equal(new[] { menu.BuySound }, menu.BuySoundSource.playedOneShots);
	}

	static Cam_script Garage()
	{
		Cam_script cam = null;
		Engine.AddScene("menu", () =>
		{
			Scenes.Add<Camera>("UICamera");
			cam = Scenes.Add<Cam_script>("GarageCamera");
			cam.saves = Play.Saves;
			Transform[] pos = Enumerable.Range(1, 6).Select(i => Scenes.Obj("Pos_" + i).transform).ToArray();
			// The six positions face 0, 60, ..., 300 degrees about the vertical axis; the garage
			// camera turns toward the selected one.
			for (int i = 0; i < 6; i++) pos[i].eulerAngles = new Vector3(0, 60 * i, 0);
			cam.pos1 = pos[0]; cam.pos2 = pos[1]; cam.pos3 = pos[2]; cam.pos4 = pos[3]; cam.pos5 = pos[4]; cam.pos6 = pos[5];
			foreach (string b in new[] { "next_btn", "prev_btn", "select_btn", "sound_btn", "menu_btn" }) Scenes.Button(b, null);
			foreach (string s in new[] { "Lock", "select_s", "unlock_num" }) Scenes.Add<UISprite>(s);
		});
		Engine.LoadLevelNow("menu");
		Engine.Frames(1);
		return cam;
	}

	[Fact]
	public void TheGarageCyclesCarsAndSelectStoresThePaint()
	{
		Play.Boot();
		Cam_script cam = Garage();
		// Previous from the first car wraps to 6; two nexts go 6 to 1 to 2.
		Play.Click("prev_btn");
		Assert.Equal(6, cam.cam_pos);
		Play.Click("next_btn");
		Play.Click("next_btn");
		Assert.Equal(2, cam.cam_pos);
		Assert.Equal("selectlvlt_btn", Play.Find<UISprite>("select_s").spriteName);
		// After 150 frames the camera has turned to position 2's 60 degrees.
		Engine.Frames(150);
		Assert.Equal(60, cam.transform.eulerAngles.y, 0);
		Play.Click("sound_btn");
		// The sound button mutes the AudioSource on the save object.
		Assert.True(Play.Saves.GetComponent<AudioSource>().mute);
		// Select stores the current position, 2, as the car paint and opens level selection.
		Play.Click("select_btn");
		Assert.Equal(2, Play.Saves.Selected_CarPaint);
		Assert.Equal("level_selection", Application.loadedLevelName);
	}
}
