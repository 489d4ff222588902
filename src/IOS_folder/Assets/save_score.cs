/*
 * Keeps the player's progress, currency, car ownership and customization in one object that
 * survives scene loads. Each public field mirrors a PlayerPrefs key of the same name. On Start, a
 * stored Area_1_LevelsUnlocked of 0 means no save exists, so assign_vars first seeds every key
 * with defaults; in either case load_game then copies the stored values into the fields. During
 * play, AddStar, AddMoney, save_progress and SkippingLevel write some keys directly, while
 * save_on_android (also called by SaveScores, AddFlashBack and AddSkip) writes most fields back in
 * one pass. Booleans are stored as 2 for true and 1 for false, so a missing key, which reads as 0,
 * counts as false.
 */
using UnityEngine;
using System;

/// <summary>
/// All methods work on this instance's fields. A field changed by other code reaches storage only
/// when one of the writing methods runs afterwards, either save_on_android or a method that calls
/// PlayerPrefs.SetInt or SetString for that key directly.
/// </summary>
public class Save_score : MonoBehaviour {
	
	/// <summary>
	/// Compared with current_lvl in SkippingLevel and advanced by one when they match. It is
	/// written to the lvl_num key there, but load_game does not read that key, so the field begins
	/// each run at its initializer of 1.
	/// </summary>
	public int lvl_num = 1;	
	/// <summary>
	/// The money balance. AddMoney and DecreaseMoney write the new total to the Money key and then
	/// read it back into this field. load_game and save_on_android copy it in each direction.
	/// </summary>
	public int Money;
	public string AdmobAdCode = string.Empty;
	public string HouseAdsCode = string.Empty;
	/// <summary>
	/// Every save_on_android call writes this field to the DisableAds key, but load_game does not
	/// read that key. Whatever the field holds when a save runs therefore becomes the stored value.
	/// assign_vars seeds the key with 0.
	/// </summary>
	public int DisableAds;
	/// <summary>
	/// Round-tripped through the key of the same name by load_game and save_on_android. assign_vars
	/// seeds it with 0.
	/// </summary>
	public int TotalFinishedLevels;
	/// <summary>
	/// Set to true by save_progress and by SkippingLevel, which goes through save_progress. No
	/// method in this class sets it back to false.
	/// </summary>
	public bool level_comp;
	public bool level_failed;
	/// <summary>
	/// Tracks the mute state that sound_fun applies to the attached AudioSource. It has no
	/// PlayerPrefs key here, so each run starts with the initializer value false.
	/// </summary>
	public bool mute;	
	public bool PickupShowObject_on;
	
	public bool UnlockSwitch;
	public bool Pause;
	/// <summary>
	/// Cleared by mode_switch on every call.
	/// </summary>
	public bool LoginSwitch;
	/// <summary>
	/// Round-tripped by load_game and save_on_android. assign_vars seeds it with 0.
	/// </summary>
	public int GoldMoney;
	/// <summary>
	/// The score of the level just played. SaveScores compares it with the best stored score for
	/// the level picked by PlayArea and current_lvl.
	/// </summary>
	public int current_score;
	/// <summary>
	/// Level number within the current area, counting from 1. SaveScores matches only 1 to 25.
	/// save_progress and SkippingLevel write it to the current_lvl key, and assign_vars seeds that
	/// key with 1.
	/// </summary>
	public int current_lvl = 1;
	public bool FlashBackUsed;
	public int CarDamage;
	/// <summary>
	/// Picks which area's unlock counter and score fields save_progress and SaveScores update. Only
	/// the values 1 to 4 match a branch; any other value leaves all of them unchanged.
	/// </summary>
	public int PlayArea = 1;
	/// <summary>
	/// Advanced by AddStar, which writes the new sum to the StarsCollected key and reads it back.
	/// save_on_android has no line for this field.
	/// </summary>
	public int StarsCollected;
	/// <summary>
	/// A second star counter that AddStar advances by the same amount as StarsCollected. Unlike
	/// that one, it is also loaded by load_game, saved by save_on_android, and seeded with 0 by
	/// assign_vars.
	/// </summary>
	public int StarsCollectedForFreeSpin;
	/// <summary>
	/// Only the exact string "high" is treated specially. mode_switch flips between "high" and
	/// "relax", and save_progress looks up GoogleGamesManager again only in "high" mode.
	/// </summary>
	public string game_mode = "relax";	
	public int Difficulty = 1;
	public int TotalStars;
	public bool Tutorial;
	public Vector3 CarVel;
	/// <summary>
	/// Round-tripped by load_game and save_on_android. assign_vars seeds it with 0.
	/// </summary>
	public int TotalStarsCollected;
	/// <summary>
	/// Stored as 2 for true and 1 for false. assign_vars seeds 1, so a fresh save loads this as
	/// false.
	/// </summary>
	public bool TutorialFinished;
	/// <summary>
	/// Uses the same 2/1 encoding. assign_vars seeds 2, so a fresh save loads this as true.
	/// </summary>
	public bool FirstSpend;
	/// <summary>
	/// This counter and the next three are plain integers that load_game reads and save_on_android
	/// writes. assign_vars seeds each with 0.
	/// </summary>
	public int TotalLevelsPlayed;
	public int TotalUsedFlashback;
	public int TotalUsedLevelSkip;
	public int TotalCarCrash;
	
	/// <summary>
	/// The area 3 and 4 counters have no initializer, and assign_vars stores 0 for both. Areas 1
	/// and 2 start at 1 instead.
	/// </summary>
	public int Area_3_LevelsUnlocked;
	public int Area_4_LevelsUnlocked;
	
	/// <summary>
	/// Highest level of area 1 the player has reached, counting from 1. save_progress raises it by
	/// one only when the finished level equals it, so replaying an earlier level never moves it.
	/// Start also treats a stored 0 here as meaning no save exists.
	/// </summary>
	public int Area_1_LevelsUnlocked = 1;
	//Score Board
	public int Area_1_Level_1_Score, Area_1_Level_2_Score, Area_1_Level_3_Score, Area_1_Level_4_Score, Area_1_Level_5_Score, 
	Area_1_Level_6_Score, Area_1_Level_7_Score, Area_1_Level_8_Score, Area_1_Level_9_Score, Area_1_Level_10_Score,
	Area_1_Level_11_Score, Area_1_Level_12_Score, Area_1_Level_13_Score, Area_1_Level_14_Score, Area_1_Level_15_Score,
	Area_1_Level_16_Score, Area_1_Level_17_Score, Area_1_Level_18_Score, Area_1_Level_19_Score, Area_1_Level_20_Score,
	Area_1_Level_21_Score, Area_1_Level_22_Score, Area_1_Level_23_Score, Area_1_Level_24_Score, Area_1_Level_25_Score;
	
	/// <summary>
	/// Same rule as Area_1_LevelsUnlocked, for area 2. assign_vars seeds it with 1.
	/// </summary>
	public int Area_2_LevelsUnlocked = 1;
	//Score Board
	public int Area_2_Level_1_Score, Area_2_Level_2_Score, Area_2_Level_3_Score, Area_2_Level_4_Score, Area_2_Level_5_Score, 
	Area_2_Level_6_Score, Area_2_Level_7_Score, Area_2_Level_8_Score, Area_2_Level_9_Score, Area_2_Level_10_Score,
	Area_2_Level_11_Score, Area_2_Level_12_Score, Area_2_Level_13_Score, Area_2_Level_14_Score, Area_2_Level_15_Score,
	Area_2_Level_16_Score, Area_2_Level_17_Score, Area_2_Level_18_Score, Area_2_Level_19_Score, Area_2_Level_20_Score,
	Area_2_Level_21_Score, Area_2_Level_22_Score, Area_2_Level_23_Score, Area_2_Level_24_Score, Area_2_Level_25_Score;
	
	/// <summary>
	/// Best score per level for area 3. Each field maps to the PlayerPrefs key of the same name and
	/// is raised only by SaveScores, which keeps the maximum.
	/// </summary>
	public int Area_3_Level_1_Score, Area_3_Level_2_Score, Area_3_Level_3_Score, Area_3_Level_4_Score, Area_3_Level_5_Score, 
	Area_3_Level_6_Score, Area_3_Level_7_Score, Area_3_Level_8_Score, Area_3_Level_9_Score, Area_3_Level_10_Score,
	Area_3_Level_11_Score, Area_3_Level_12_Score, Area_3_Level_13_Score, Area_3_Level_14_Score, Area_3_Level_15_Score,
	Area_3_Level_16_Score, Area_3_Level_17_Score, Area_3_Level_18_Score, Area_3_Level_19_Score, Area_3_Level_20_Score,
	Area_3_Level_21_Score, Area_3_Level_22_Score, Area_3_Level_23_Score, Area_3_Level_24_Score, Area_3_Level_25_Score;
	
	/// <summary>
	/// Best score per level for area 4, with the same key mapping and maximum-only update as the
	/// other areas.
	/// </summary>
	public int Area_4_Level_1_Score, Area_4_Level_2_Score, Area_4_Level_3_Score, Area_4_Level_4_Score, Area_4_Level_5_Score, 
	Area_4_Level_6_Score, Area_4_Level_7_Score, Area_4_Level_8_Score, Area_4_Level_9_Score, Area_4_Level_10_Score,
	Area_4_Level_11_Score, Area_4_Level_12_Score, Area_4_Level_13_Score, Area_4_Level_14_Score, Area_4_Level_15_Score,
	Area_4_Level_16_Score, Area_4_Level_17_Score, Area_4_Level_18_Score, Area_4_Level_19_Score, Area_4_Level_20_Score,
	Area_4_Level_21_Score, Area_4_Level_22_Score, Area_4_Level_23_Score, Area_4_Level_24_Score, Area_4_Level_25_Score;
	
	//Car Customization
	public int SelectedCar = 1, SelectedWheels = 1, SelectedPaint = 1, SelectedPaint2 = 1, SelectedPaint3 = 1,Selected_CarPaint = 1,SelectedPaint4 = 1, SelectedPaint5 = 1, SelectedDecals = 1, 
		SelectedGlass = 1, SelectedWheelColor = 1;
	/// <summary>
	/// load_game reads it with GetString, which returns an empty string for a missing key.
	/// assign_vars seeds a fixed default text, and save_on_android writes the field back unchanged.
	/// </summary>
	public string LicensePlate = string.Empty;
	
	/// <summary>
	/// Found by object name in Start, and again in save_progress when game_mode is "high".
	/// GameObject.Find returns null when no active object has that name.
	/// </summary>
	GameObject GoogleGamesManager;
	
	//Bought Car Status
	public bool Bought_Car_1 = true, Bought_Car_2 = false, Bought_Car_3 = false, Bought_Car_4 = false, Bought_Car_5 = false, 
		Bought_Car_6 = false, Bought_Car_7 = false, Bought_Car_8 = false, Bought_Car_9 = false, Bought_Car_10 = false,
		Bought_Car_11 = false, Bought_Car_12 = false, Bought_Car_13 = false, Bought_Car_14 = false, Bought_Car_15 = false,
		Bought_Car_16 = false, Bought_Car_17 = false, Bought_Car_18 = false, Bought_Car_19 = false, Bought_Car_20 = false,
		Bought_Car_21 = false, Bought_Car_22 = false, Bought_Car_23 = false, Bought_Car_24 = false, Bought_Car_25 = false,
		Bought_Car_26 = false, Bought_Car_27 = false, Bought_Car_28 = false, Bought_Car_29 = false, Bought_Car_30 = false,
		Bought_Car_31 = false, Bought_Car_32 = false, Bought_Car_33 = false, Bought_Car_34 = false, Bought_Car_35 = false,
		Bought_Car_36 = false, Bought_Car_37 = false, Bought_Car_38 = false, Bought_Car_39 = false, Bought_Car_40 = false,
	CustomLicensePlate = false, FirstTimePlaying;
	/// <summary>
	/// Owned counts of flashback and level-skip items, stored as plain integers rather than 2/1
	/// flags. A first run stores 3 and 1 through assign_vars, and load_game then replaces these
	/// initializers with the stored counts.
	/// </summary>
	public int Bought_FlashBack = 1, Bought_SkipLevel = 1;	
	
	
	/// <summary>
	/// Runs before Start, so the object is already kept alive across scenes when the save is read.
	/// </summary>
	void Awake(){
		// transform.gameObject is this component's own GameObject. DontDestroyOnLoad keeps it from
		// being unloaded when a new scene loads, which lets the fields carry over between menus
		// and levels. The call only takes effect on a root object, so this GameObject must have no
		// parent.
		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	/// <summary>
	/// Runs once for this component, after Awake. PlayerPrefs.GetInt returns 0 for a key that was
	/// never written, and assign_vars always stores 1 for Area_1_LevelsUnlocked. A stored 0 there
	/// is therefore read as a missing save.
	/// </summary>
	void Start(){
		
		// Returns null if no active object with this name exists in the loaded scene when Start
		// runs.
		GoogleGamesManager = GameObject.Find("GoogleGamesManager");
		
		if(PlayerPrefs.GetInt("Area_1_LevelsUnlocked") == 0){
			Debug.Log("Creating Save");
			// Seeding must come before load_game. Otherwise load_game would read 0 or an empty
			// string for every key; for example, SelectedCar would load as 0 instead of 1.
			assign_vars();
			// Runs right after seeding, so the fields take the seeded defaults: Bought_FlashBack
			// becomes 3 and Area_2_LevelsUnlocked becomes 1.
			load_game();
			
		}else{					
			// An existing save is loaded as it is, and assign_vars is skipped so stored progress
			// is not overwritten with defaults.
			load_game();
			Debug.Log("Save Exist");
		}
	}
	
	/// <summary>
	/// Adds Ammount to both star counters; a negative amount subtracts. Each sum is computed from
	/// the field, written to its key, and then read back so the field and key match. Example:
	/// StarsCollectedForFreeSpin 4 with Ammount 3 stores 7 and the field reads back 7.
	/// </summary>
	public void AddStar(int Ammount){
		
		// The sum starts from the field value, not from the stored key.
		PlayerPrefs.SetInt("StarsCollected", StarsCollected+Ammount);
		StarsCollected = PlayerPrefs.GetInt("StarsCollected");
		
		PlayerPrefs.SetInt("StarsCollectedForFreeSpin", StarsCollectedForFreeSpin+Ammount);
		StarsCollectedForFreeSpin = PlayerPrefs.GetInt("StarsCollectedForFreeSpin");
		
		// Writes the rest of the field set. This rewrites StarsCollectedForFreeSpin with the same
		// value just stored, while the StarsCollected key is written only by the line above.
		save_on_android();
		
	}
	
	/// <summary>
	/// Example: Money 250 with Ammount 100 stores 350 and the field reads back 350. save_on_android
	/// then writes the same 350 again along with the other fields.
	/// </summary>
	public void AddMoney(int Ammount){		
		PlayerPrefs.SetInt("Money", Money+Ammount);
		Money = PlayerPrefs.GetInt("Money");
		save_on_android();
		// Application.loadedLevelName is the name of the current scene, and on CustomizeMenu the
		// on-screen balance is refreshed at once. That scene needs an object named MoneyLabel with
		// a UILabel component, because GameObject.Find returns null otherwise and the next line
		// would throw.
		if(Application.loadedLevelName == "CustomizeMenu"){
			GameObject mLabel = GameObject.Find("MoneyLabel");
			mLabel.GetComponent<UILabel>().text = Money.ToString();
		}
	}
	
	/// <summary>
	/// Follows the same write-then-read pattern as AddMoney, but subtracts. It writes only the
	/// Money key and does not refresh any label. Example: Money 500 with Ammount 120 stores 380.
	/// </summary>
	public void DecreaseMoney(int Ammount){		
		PlayerPrefs.SetInt("Money", Money-Ammount);
		Money = PlayerPrefs.GetInt("Money");
	}
	
	/// <summary>
	/// Starts from the stored count rather than the field, so the key decides the result. Example:
	/// key 3 with Ammount 2 stores 5, and the field reads back 5. save_on_android then writes the
	/// field, which by then equals the key.
	/// </summary>
	public void AddFlashBack(int Ammount){
		PlayerPrefs.SetInt("Bought_FlashBack", PlayerPrefs.GetInt("Bought_FlashBack")+Ammount);
		Bought_FlashBack = PlayerPrefs.GetInt("Bought_FlashBack");
		save_on_android();
	}
	
	/// <summary>
	/// Same pattern as AddFlashBack, for the level-skip count. Example: key 1 with Ammount 1 gives
	/// 2.
	/// </summary>
	public void AddSkip(int Ammount){
		PlayerPrefs.SetInt("Bought_SkipLevel", PlayerPrefs.GetInt("Bought_SkipLevel")+Ammount);
		Bought_SkipLevel = PlayerPrefs.GetInt("Bought_SkipLevel");
		save_on_android();
	}
		
	/// <summary>
	/// Treats a skipped level as completed. save_progress advances the area's unlock counter when
	/// current_lvl is the frontier, and lvl_num then advances by the same rule. Example:
	/// current_lvl 4 with lvl_num 4 gives lvl_num 5. current_lvl itself is not changed.
	/// </summary>
	public void SkippingLevel(){		
		
		level_comp = true;		
		// Must run before the lvl_num check below. It sets level_comp, writes current_lvl and
		// moves the unlock counter of the area selected by PlayArea.
		save_progress();
		
		if(current_lvl == lvl_num){
			lvl_num = lvl_num + 1;
		}
		
		// current_lvl was already written inside save_progress; this writes the same value again
		// next to the lvl_num key.
		PlayerPrefs.SetInt("current_lvl", current_lvl);
		PlayerPrefs.SetInt("lvl_num", lvl_num);		
	}
	
	/// <summary>
	/// Records that current_lvl in area PlayArea was finished. It writes current_lvl and the area's
	/// unlock counter directly to PlayerPrefs rather than through save_on_android, which does not
	/// cover those keys.
	/// </summary>
	public void save_progress(){
		
		// Set here as well, so a direct call marks the level complete just as SkippingLevel does.
		level_comp = true;
		if(game_mode == "high"){						
			// Looks the object up by name again, replacing the reference found in Start.
			// GameObject.Find returns null if no active object has that name.
			GoogleGamesManager =  GameObject.Find("GoogleGamesManager");			
		}		
		
		// Written in every case, even when PlayArea matches none of the branches below.
		PlayerPrefs.SetInt("current_lvl", current_lvl);
		
		// Only finishing the frontier level opens the next one. With Area_1_LevelsUnlocked 3,
		// finishing level 3 makes it 4, while finishing level 2 leaves it at 3. The counter is
		// written to storage either way.
		if(PlayArea == 1){
			if(current_lvl == Area_1_LevelsUnlocked){
				Area_1_LevelsUnlocked = Area_1_LevelsUnlocked+1;
			}
			PlayerPrefs.SetInt("Area_1_LevelsUnlocked", Area_1_LevelsUnlocked);	
		}
		
		// Same frontier rule for area 2.
		if(PlayArea == 2){
			if(current_lvl == Area_2_LevelsUnlocked){
				Area_2_LevelsUnlocked = Area_2_LevelsUnlocked+1;
			}
			PlayerPrefs.SetInt("Area_2_LevelsUnlocked", Area_2_LevelsUnlocked);
		}
		
		// Same frontier rule for area 3, whose counter is seeded with 0 by assign_vars.
		if(PlayArea == 3){
			if(current_lvl == Area_3_LevelsUnlocked){
				Area_3_LevelsUnlocked = Area_3_LevelsUnlocked+1;
			}
			PlayerPrefs.SetInt("Area_3_LevelsUnlocked", Area_3_LevelsUnlocked);	
		}
		
		// Same frontier rule for area 4, also seeded with 0.
		if(PlayArea == 4){
			if(current_lvl == Area_4_LevelsUnlocked){
				Area_4_LevelsUnlocked = Area_4_LevelsUnlocked+1;
			}
			PlayerPrefs.SetInt("Area_4_LevelsUnlocked", Area_4_LevelsUnlocked);	
		}
	}
	
	/// <summary>
	/// Copies every stored key into its field. A key that was never written gives 0 from GetInt and
	/// an empty string from GetString, so the result is meaningful only after assign_vars has
	/// seeded the keys or a save exists. Flag keys count as true only when they hold 2.
	/// </summary>
	public void load_game(){
		
		Money = PlayerPrefs.GetInt("Money");
		GoldMoney = PlayerPrefs.GetInt("GoldMoney");	
		TotalStarsCollected = PlayerPrefs.GetInt("TotalStarsCollected");
		StarsCollectedForFreeSpin = PlayerPrefs.GetInt("StarsCollectedForFreeSpin");
		TotalFinishedLevels = PlayerPrefs.GetInt("TotalFinishedLevels");
		// The unlock counters are loaded only here and written only by save_progress and
		// assign_vars; save_on_android does not write them.
		Area_1_LevelsUnlocked = PlayerPrefs.GetInt("Area_1_LevelsUnlocked");
		Area_2_LevelsUnlocked = PlayerPrefs.GetInt("Area_2_LevelsUnlocked");
		Area_3_LevelsUnlocked = PlayerPrefs.GetInt("Area_3_LevelsUnlocked");
		Area_4_LevelsUnlocked = PlayerPrefs.GetInt("Area_4_LevelsUnlocked");
		
		// Best scores, 25 keys per area, all named in the Area_N_Level_M_Score pattern that
		// SaveScores and save_on_android also use.
		Area_1_Level_1_Score = PlayerPrefs.GetInt("Area_1_Level_1_Score");
		Area_1_Level_2_Score = PlayerPrefs.GetInt("Area_1_Level_2_Score");
		Area_1_Level_3_Score = PlayerPrefs.GetInt("Area_1_Level_3_Score");
		Area_1_Level_4_Score = PlayerPrefs.GetInt("Area_1_Level_4_Score");
		Area_1_Level_5_Score = PlayerPrefs.GetInt("Area_1_Level_5_Score");
		Area_1_Level_6_Score = PlayerPrefs.GetInt("Area_1_Level_6_Score");
		Area_1_Level_7_Score = PlayerPrefs.GetInt("Area_1_Level_7_Score");
		Area_1_Level_8_Score = PlayerPrefs.GetInt("Area_1_Level_8_Score");
		Area_1_Level_9_Score = PlayerPrefs.GetInt("Area_1_Level_9_Score");
		Area_1_Level_10_Score = PlayerPrefs.GetInt("Area_1_Level_10_Score");
		Area_1_Level_11_Score = PlayerPrefs.GetInt("Area_1_Level_11_Score");
		Area_1_Level_12_Score = PlayerPrefs.GetInt("Area_1_Level_12_Score");
		Area_1_Level_13_Score = PlayerPrefs.GetInt("Area_1_Level_13_Score");
		Area_1_Level_14_Score = PlayerPrefs.GetInt("Area_1_Level_14_Score");
		Area_1_Level_15_Score = PlayerPrefs.GetInt("Area_1_Level_15_Score");
		Area_1_Level_16_Score = PlayerPrefs.GetInt("Area_1_Level_16_Score");
		Area_1_Level_17_Score = PlayerPrefs.GetInt("Area_1_Level_17_Score");
		Area_1_Level_18_Score = PlayerPrefs.GetInt("Area_1_Level_18_Score");
		Area_1_Level_19_Score = PlayerPrefs.GetInt("Area_1_Level_19_Score");
		Area_1_Level_20_Score = PlayerPrefs.GetInt("Area_1_Level_20_Score");
		Area_1_Level_21_Score = PlayerPrefs.GetInt("Area_1_Level_21_Score");
		Area_1_Level_22_Score = PlayerPrefs.GetInt("Area_1_Level_22_Score");
		Area_1_Level_23_Score = PlayerPrefs.GetInt("Area_1_Level_23_Score");
		Area_1_Level_24_Score = PlayerPrefs.GetInt("Area_1_Level_24_Score");
		Area_1_Level_25_Score = PlayerPrefs.GetInt("Area_1_Level_25_Score");
		
		Area_2_Level_1_Score = PlayerPrefs.GetInt("Area_2_Level_1_Score");
		Area_2_Level_2_Score = PlayerPrefs.GetInt("Area_2_Level_2_Score");
		Area_2_Level_3_Score = PlayerPrefs.GetInt("Area_2_Level_3_Score");
		Area_2_Level_4_Score = PlayerPrefs.GetInt("Area_2_Level_4_Score");
		Area_2_Level_5_Score = PlayerPrefs.GetInt("Area_2_Level_5_Score");
		Area_2_Level_6_Score = PlayerPrefs.GetInt("Area_2_Level_6_Score");
		Area_2_Level_7_Score = PlayerPrefs.GetInt("Area_2_Level_7_Score");
		Area_2_Level_8_Score = PlayerPrefs.GetInt("Area_2_Level_8_Score");
		Area_2_Level_9_Score = PlayerPrefs.GetInt("Area_2_Level_9_Score");
		Area_2_Level_10_Score = PlayerPrefs.GetInt("Area_2_Level_10_Score");
		Area_2_Level_11_Score = PlayerPrefs.GetInt("Area_2_Level_11_Score");
		Area_2_Level_12_Score = PlayerPrefs.GetInt("Area_2_Level_12_Score");
		Area_2_Level_13_Score = PlayerPrefs.GetInt("Area_2_Level_13_Score");
		Area_2_Level_14_Score = PlayerPrefs.GetInt("Area_2_Level_14_Score");
		Area_2_Level_15_Score = PlayerPrefs.GetInt("Area_2_Level_15_Score");
		Area_2_Level_16_Score = PlayerPrefs.GetInt("Area_2_Level_16_Score");
		Area_2_Level_17_Score = PlayerPrefs.GetInt("Area_2_Level_17_Score");
		Area_2_Level_18_Score = PlayerPrefs.GetInt("Area_2_Level_18_Score");
		Area_2_Level_19_Score = PlayerPrefs.GetInt("Area_2_Level_19_Score");
		Area_2_Level_20_Score = PlayerPrefs.GetInt("Area_2_Level_20_Score");
		Area_2_Level_21_Score = PlayerPrefs.GetInt("Area_2_Level_21_Score");
		Area_2_Level_22_Score = PlayerPrefs.GetInt("Area_2_Level_22_Score");
		Area_2_Level_23_Score = PlayerPrefs.GetInt("Area_2_Level_23_Score");
		Area_2_Level_24_Score = PlayerPrefs.GetInt("Area_2_Level_24_Score");
		Area_2_Level_25_Score = PlayerPrefs.GetInt("Area_2_Level_25_Score");
		
		Area_3_Level_1_Score = PlayerPrefs.GetInt("Area_3_Level_1_Score");
		Area_3_Level_2_Score = PlayerPrefs.GetInt("Area_3_Level_2_Score");
		Area_3_Level_3_Score = PlayerPrefs.GetInt("Area_3_Level_3_Score");
		Area_3_Level_4_Score = PlayerPrefs.GetInt("Area_3_Level_4_Score");
		Area_3_Level_5_Score = PlayerPrefs.GetInt("Area_3_Level_5_Score");
		Area_3_Level_6_Score = PlayerPrefs.GetInt("Area_3_Level_6_Score");
		Area_3_Level_7_Score = PlayerPrefs.GetInt("Area_3_Level_7_Score");
		Area_3_Level_8_Score = PlayerPrefs.GetInt("Area_3_Level_8_Score");
		Area_3_Level_9_Score = PlayerPrefs.GetInt("Area_3_Level_9_Score");
		Area_3_Level_10_Score = PlayerPrefs.GetInt("Area_3_Level_10_Score");
		Area_3_Level_11_Score = PlayerPrefs.GetInt("Area_3_Level_11_Score");
		Area_3_Level_12_Score = PlayerPrefs.GetInt("Area_3_Level_12_Score");
		Area_3_Level_13_Score = PlayerPrefs.GetInt("Area_3_Level_13_Score");
		Area_3_Level_14_Score = PlayerPrefs.GetInt("Area_3_Level_14_Score");
		Area_3_Level_15_Score = PlayerPrefs.GetInt("Area_3_Level_15_Score");
		Area_3_Level_16_Score = PlayerPrefs.GetInt("Area_3_Level_16_Score");
		Area_3_Level_17_Score = PlayerPrefs.GetInt("Area_3_Level_17_Score");
		Area_3_Level_18_Score = PlayerPrefs.GetInt("Area_3_Level_18_Score");
		Area_3_Level_19_Score = PlayerPrefs.GetInt("Area_3_Level_19_Score");
		Area_3_Level_20_Score = PlayerPrefs.GetInt("Area_3_Level_20_Score");
		Area_3_Level_21_Score = PlayerPrefs.GetInt("Area_3_Level_21_Score");
		Area_3_Level_22_Score = PlayerPrefs.GetInt("Area_3_Level_22_Score");
		Area_3_Level_23_Score = PlayerPrefs.GetInt("Area_3_Level_23_Score");
		Area_3_Level_24_Score = PlayerPrefs.GetInt("Area_3_Level_24_Score");
		Area_3_Level_25_Score = PlayerPrefs.GetInt("Area_3_Level_25_Score");
		
		Area_4_Level_1_Score = PlayerPrefs.GetInt("Area_4_Level_1_Score");
		Area_4_Level_2_Score = PlayerPrefs.GetInt("Area_4_Level_2_Score");
		Area_4_Level_3_Score = PlayerPrefs.GetInt("Area_4_Level_3_Score");
		Area_4_Level_4_Score = PlayerPrefs.GetInt("Area_4_Level_4_Score");
		Area_4_Level_5_Score = PlayerPrefs.GetInt("Area_4_Level_5_Score");
		Area_4_Level_6_Score = PlayerPrefs.GetInt("Area_4_Level_6_Score");
		Area_4_Level_7_Score = PlayerPrefs.GetInt("Area_4_Level_7_Score");
		Area_4_Level_8_Score = PlayerPrefs.GetInt("Area_4_Level_8_Score");
		Area_4_Level_9_Score = PlayerPrefs.GetInt("Area_4_Level_9_Score");
		Area_4_Level_10_Score = PlayerPrefs.GetInt("Area_4_Level_10_Score");
		Area_4_Level_11_Score = PlayerPrefs.GetInt("Area_4_Level_11_Score");
		Area_4_Level_12_Score = PlayerPrefs.GetInt("Area_4_Level_12_Score");
		Area_4_Level_13_Score = PlayerPrefs.GetInt("Area_4_Level_13_Score");
		Area_4_Level_14_Score = PlayerPrefs.GetInt("Area_4_Level_14_Score");
		Area_4_Level_15_Score = PlayerPrefs.GetInt("Area_4_Level_15_Score");
		Area_4_Level_16_Score = PlayerPrefs.GetInt("Area_4_Level_16_Score");
		Area_4_Level_17_Score = PlayerPrefs.GetInt("Area_4_Level_17_Score");
		Area_4_Level_18_Score = PlayerPrefs.GetInt("Area_4_Level_18_Score");
		Area_4_Level_19_Score = PlayerPrefs.GetInt("Area_4_Level_19_Score");
		Area_4_Level_20_Score = PlayerPrefs.GetInt("Area_4_Level_20_Score");
		Area_4_Level_21_Score = PlayerPrefs.GetInt("Area_4_Level_21_Score");
		Area_4_Level_22_Score = PlayerPrefs.GetInt("Area_4_Level_22_Score");
		Area_4_Level_23_Score = PlayerPrefs.GetInt("Area_4_Level_23_Score");
		Area_4_Level_24_Score = PlayerPrefs.GetInt("Area_4_Level_24_Score");
		Area_4_Level_25_Score = PlayerPrefs.GetInt("Area_4_Level_25_Score");
		
		//customization		
		SelectedCar = PlayerPrefs.GetInt("SelectedCar");		
		// These customization slots are seeded to 1 by assign_vars. Selected_CarPaint and
		// SelectedWheelColor have no key here and keep their initializers.
		SelectedWheels = PlayerPrefs.GetInt("SelectedWheels");
		SelectedPaint = PlayerPrefs.GetInt("SelectedPaint");
		SelectedPaint2 = PlayerPrefs.GetInt("SelectedPaint2");
		SelectedPaint3 = PlayerPrefs.GetInt("SelectedPaint3");
		SelectedPaint4 = PlayerPrefs.GetInt("SelectedPaint4");
		SelectedPaint5 = PlayerPrefs.GetInt("SelectedPaint5");
		SelectedDecals = PlayerPrefs.GetInt("SelectedDecals");
		SelectedGlass = PlayerPrefs.GetInt("SelectedGlass");
		
		// Loads as an empty string if the key was never written.
		LicensePlate = PlayerPrefs.GetString("LicensePlate");
		// A stored 2 means true; 1, 0 or any other value reads as false.
		TutorialFinished = PlayerPrefs.GetInt("TutorialFinished")==2?true:false;
		FirstSpend = PlayerPrefs.GetInt("FirstSpend")==2?true:false;
		// Plain counters, loaded as stored and 0 if missing.
		TotalLevelsPlayed = PlayerPrefs.GetInt("TotalLevelsPlayed");
		TotalUsedFlashback = PlayerPrefs.GetInt("TotalUsedFlashback");
		TotalUsedLevelSkip = PlayerPrefs.GetInt("TotalUsedLevelSkip");
		TotalCarCrash = PlayerPrefs.GetInt("TotalCarCrash");
				
		if(!PlayerPrefs.HasKey("Car_15_FirstSave")){
		}
		
		
		
		// Car 1 is owned whatever is stored, and save_on_android likewise always writes 2 for it.
		Bought_Car_1 = true;
		// Each remaining car counts as owned only if its key holds 2. assign_vars stores 1 for
		// cars 2 to 40, and UnlockItem sets the field to true for save_on_android to write as 2.
		Bought_Car_2 = PlayerPrefs.GetInt("Bought_Car_2")==2?true:false;
		Bought_Car_3 = PlayerPrefs.GetInt("Bought_Car_3")==2?true:false;
		Bought_Car_4 = PlayerPrefs.GetInt("Bought_Car_4")==2?true:false;
		Bought_Car_5 = PlayerPrefs.GetInt("Bought_Car_5")==2?true:false;
		Bought_Car_6 = PlayerPrefs.GetInt("Bought_Car_6")==2?true:false;
		Bought_Car_7 = PlayerPrefs.GetInt("Bought_Car_7")==2?true:false;
		Bought_Car_8 = PlayerPrefs.GetInt("Bought_Car_8")==2?true:false;
		Bought_Car_9 = PlayerPrefs.GetInt("Bought_Car_9")==2?true:false;
		Bought_Car_10 = PlayerPrefs.GetInt("Bought_Car_10")==2?true:false;
		Bought_Car_11 = PlayerPrefs.GetInt("Bought_Car_11")==2?true:false;
		Bought_Car_12 = PlayerPrefs.GetInt("Bought_Car_12")==2?true:false;
		Bought_Car_13 = PlayerPrefs.GetInt("Bought_Car_13")==2?true:false;
		Bought_Car_14 = PlayerPrefs.GetInt("Bought_Car_14")==2?true:false;
		Bought_Car_15 = PlayerPrefs.GetInt("Bought_Car_15")==2?true:false;
		Bought_Car_16 = PlayerPrefs.GetInt("Bought_Car_16")==2?true:false;
		Bought_Car_17 = PlayerPrefs.GetInt("Bought_Car_17")==2?true:false;
		Bought_Car_18 = PlayerPrefs.GetInt("Bought_Car_18")==2?true:false;
		Bought_Car_19 = PlayerPrefs.GetInt("Bought_Car_19")==2?true:false;
		Bought_Car_20 = PlayerPrefs.GetInt("Bought_Car_20")==2?true:false;
		Bought_Car_21 = PlayerPrefs.GetInt("Bought_Car_21")==2?true:false;
		Bought_Car_22 = PlayerPrefs.GetInt("Bought_Car_22")==2?true:false;
		Bought_Car_23 = PlayerPrefs.GetInt("Bought_Car_23")==2?true:false;
		Bought_Car_24 = PlayerPrefs.GetInt("Bought_Car_24")==2?true:false;
		Bought_Car_25 = PlayerPrefs.GetInt("Bought_Car_25")==2?true:false;
		Bought_Car_26 = PlayerPrefs.GetInt("Bought_Car_26")==2?true:false;
		Bought_Car_27 = PlayerPrefs.GetInt("Bought_Car_27")==2?true:false;
		Bought_Car_28 = PlayerPrefs.GetInt("Bought_Car_28")==2?true:false;
		Bought_Car_29 = PlayerPrefs.GetInt("Bought_Car_29")==2?true:false;
		Bought_Car_30 = PlayerPrefs.GetInt("Bought_Car_30")==2?true:false;
		Bought_Car_31 = PlayerPrefs.GetInt("Bought_Car_31")==2?true:false;
		Bought_Car_32 = PlayerPrefs.GetInt("Bought_Car_32")==2?true:false;
		Bought_Car_33 = PlayerPrefs.GetInt("Bought_Car_33")==2?true:false;
		Bought_Car_34 = PlayerPrefs.GetInt("Bought_Car_34")==2?true:false;
		Bought_Car_35 = PlayerPrefs.GetInt("Bought_Car_35")==2?true:false;
		Bought_Car_36 = PlayerPrefs.GetInt("Bought_Car_36")==2?true:false;
		Bought_Car_37 = PlayerPrefs.GetInt("Bought_Car_37")==2?true:false;
		Bought_Car_38 = PlayerPrefs.GetInt("Bought_Car_38")==2?true:false;
		Bought_Car_39 = PlayerPrefs.GetInt("Bought_Car_39")==2?true:false;
		Bought_Car_40 = PlayerPrefs.GetInt("Bought_Car_40")==2?true:false;
		
		// Uses the same 2/1 flag encoding as the car keys.
		CustomLicensePlate = PlayerPrefs.GetInt("CustomLicensePlate")==2?true:false;
		// Item counts are loaded as plain integers, so here 2 is simply two items, not a flag.
		Bought_FlashBack = PlayerPrefs.GetInt("Bought_FlashBack");
		Bought_SkipLevel = PlayerPrefs.GetInt("Bought_SkipLevel");
		
	}
	
	/// <summary>
	/// Writes default values for a fresh save and overwrites whatever those keys held before. This
	/// is why Start calls it only when Area_1_LevelsUnlocked reads 0. It writes keys only and
	/// leaves the fields alone, so load_game must follow to bring the defaults into memory.
	/// </summary>
	public void assign_vars(){
		Debug.Log("ASSINGING VARS");
		// Audio, quality and ad settings get their starting values. The ad setting is later
		// overwritten from the DisableAds field by every save_on_android call.
		PlayerPrefs.SetInt("MuteSound", 0);
		PlayerPrefs.SetInt("MuteMusic", 0);
		
		PlayerPrefs.SetInt("HighQualityCars", 1);
		PlayerPrefs.SetInt("DisableAds", 0);		
		PlayerPrefs.SetInt("Money", 0);
		PlayerPrefs.SetInt("GoldMoney", 0);
		PlayerPrefs.SetInt("current_lvl", 1);
		PlayerPrefs.SetInt("TotalStarsCollected", 0);
		
		// In the 2/1 encoding, TutorialFinished starts as false (1) and FirstSpend as true (2).
		PlayerPrefs.SetInt("TutorialFinished", 1);
		PlayerPrefs.SetInt("FirstPlay", 1);			
		PlayerPrefs.SetInt("FirstSpend", 2);			
		PlayerPrefs.SetInt("TotalLevelsPlayed", 0);
		PlayerPrefs.SetInt("TotalUsedFlashback", 0);
		PlayerPrefs.SetInt("TotalUsedLevelSkip", 0);
		PlayerPrefs.SetInt("TotalCarCrash", 0);
		PlayerPrefs.SetInt("StarsCollectedForFreeSpin", 0);
		PlayerPrefs.SetInt("TotalFinishedLevels", 0);			
		
		//Cars BUYSTATUS
		PlayerPrefs.SetInt("Car_1_FirstSave", 1);
		PlayerPrefs.SetInt("Car_2_FirstSave", 1);
		PlayerPrefs.SetInt("Car_3_FirstSave", 1);
		PlayerPrefs.SetInt("Car_4_FirstSave", 1);
		PlayerPrefs.SetInt("Car_5_FirstSave", 1);
		PlayerPrefs.SetInt("Car_6_FirstSave", 1);
		PlayerPrefs.SetInt("Car_7_FirstSave", 1);
		PlayerPrefs.SetInt("Car_8_FirstSave", 1);
		PlayerPrefs.SetInt("Car_9_FirstSave", 1);
		PlayerPrefs.SetInt("Car_10_FirstSave", 1);
		PlayerPrefs.SetInt("Car_11_FirstSave", 1);
		PlayerPrefs.SetInt("Car_12_FirstSave", 1);
		PlayerPrefs.SetInt("Car_13_FirstSave", 1);
		PlayerPrefs.SetInt("Car_14_FirstSave", 1);
		PlayerPrefs.SetInt("Car_15_FirstSave", 1);
		PlayerPrefs.SetInt("Car_16_FirstSave", 1);
		PlayerPrefs.SetInt("Car_17_FirstSave", 1);
		PlayerPrefs.SetInt("Car_18_FirstSave", 1);
		PlayerPrefs.SetInt("Car_19_FirstSave", 1);
		PlayerPrefs.SetInt("Car_20_FirstSave", 1);
		PlayerPrefs.SetInt("Car_21_FirstSave", 1);
		PlayerPrefs.SetInt("Car_22_FirstSave", 1);
		PlayerPrefs.SetInt("Car_23_FirstSave", 1);
		PlayerPrefs.SetInt("Car_24_FirstSave", 1);
		PlayerPrefs.SetInt("Car_25_FirstSave", 1);
		PlayerPrefs.SetInt("Car_26_FirstSave", 1);
		PlayerPrefs.SetInt("Car_27_FirstSave", 1);
		PlayerPrefs.SetInt("Car_28_FirstSave", 1);
		PlayerPrefs.SetInt("Car_29_FirstSave", 1);
		PlayerPrefs.SetInt("Car_30_FirstSave", 1);
		PlayerPrefs.SetInt("Car_31_FirstSave", 1);
		PlayerPrefs.SetInt("Car_32_FirstSave", 1);
		PlayerPrefs.SetInt("Car_33_FirstSave", 1);
		PlayerPrefs.SetInt("Car_34_FirstSave", 1);
		PlayerPrefs.SetInt("Car_35_FirstSave", 1);
		PlayerPrefs.SetInt("Car_36_FirstSave", 1);
		PlayerPrefs.SetInt("Car_37_FirstSave", 1);
		PlayerPrefs.SetInt("Car_38_FirstSave", 1);
		PlayerPrefs.SetInt("Car_39_FirstSave", 1);
		PlayerPrefs.SetInt("Car_40_FirstSave", 1);
		
		// DayOfYear is 1 to 366 for the current local date, so these keys hold a day number within
		// the year, not a full date. For example, 1 February is day 32.
		PlayerPrefs.SetInt("LastDayOfSpin", System.DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt("DailyReward", 0);
		
		PlayerPrefs.SetInt("FirstDay", System.DateTime.Now.DayOfYear);
		
		PlayerPrefs.SetInt("AskForRating", 0);
		PlayerPrefs.SetInt("LikedOnFacebook", 0);
		
		
		//Unlocked Levels
		PlayerPrefs.SetInt("Area_1_LevelsUnlocked", 1);
		// Areas 1 and 2 start with one level open, and areas 3 and 4 with 0. Area_1_LevelsUnlocked
		// holding 1 after this call is what lets Start find a save on the next launch.
		PlayerPrefs.SetInt("Area_2_LevelsUnlocked", 1);
		PlayerPrefs.SetInt("Area_3_LevelsUnlocked", 0);
		PlayerPrefs.SetInt("Area_4_LevelsUnlocked", 0);
		
		//HighScores Current Scores
		PlayerPrefs.SetInt("Area_1_Level_1_Score", 0);
		// Every score key starts at 0, so any positive score passed to SaveScores beats it.
		PlayerPrefs.SetInt("Area_1_Level_2_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_3_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_4_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_5_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_6_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_7_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_8_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_9_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_10_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_11_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_12_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_13_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_14_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_15_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_16_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_17_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_18_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_19_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_20_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_21_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_22_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_23_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_24_Score", 0);
		PlayerPrefs.SetInt("Area_1_Level_25_Score", 0);
		
		PlayerPrefs.SetInt("Area_2_Level_1_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_2_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_3_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_4_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_5_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_6_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_7_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_8_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_9_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_10_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_11_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_12_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_13_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_14_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_15_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_16_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_17_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_18_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_19_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_20_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_21_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_22_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_23_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_24_Score", 0);
		PlayerPrefs.SetInt("Area_2_Level_25_Score", 0);
		
		PlayerPrefs.SetInt("Area_3_Level_1_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_2_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_3_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_4_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_5_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_6_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_7_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_8_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_9_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_10_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_11_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_12_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_13_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_14_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_15_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_16_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_17_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_18_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_19_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_20_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_21_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_22_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_23_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_24_Score", 0);
		PlayerPrefs.SetInt("Area_3_Level_25_Score", 0);
		
		PlayerPrefs.SetInt("Area_4_Level_1_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_2_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_3_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_4_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_5_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_6_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_7_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_8_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_9_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_10_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_11_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_12_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_13_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_14_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_15_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_16_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_17_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_18_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_19_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_20_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_21_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_22_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_23_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_24_Score", 0);
		PlayerPrefs.SetInt("Area_4_Level_25_Score", 0);
		
		
		// Customization slots start at option 1, matching the field initializers.
		PlayerPrefs.SetInt("SelectedCar", 1);
		PlayerPrefs.SetInt("SelectedWheels", 1);
		PlayerPrefs.SetInt("SelectedPaint", 1);
		PlayerPrefs.SetInt("SelectedPaint2", 1);
		PlayerPrefs.SetInt("SelectedPaint3", 1);
		PlayerPrefs.SetInt("SelectedPaint4", 1);
		PlayerPrefs.SetInt("SelectedPaint5", 1);
		PlayerPrefs.SetInt("SelectedDecals", 1);
		PlayerPrefs.SetInt("SelectedGlass", 1);
		
		
		//License plate
		PlayerPrefs.SetString("LicensePlate", "ZENMEREX");
				
		//Car Purchase
		PlayerPrefs.SetInt("Bought_Car_1", 2);
		// Car 1 was stored as 2 (owned) just above; cars 2 to 40 are stored as 1 (not owned).
		PlayerPrefs.SetInt("Bought_Car_2", 1);
		PlayerPrefs.SetInt("Bought_Car_3", 1);
		PlayerPrefs.SetInt("Bought_Car_4", 1);
		PlayerPrefs.SetInt("Bought_Car_5", 1);
		PlayerPrefs.SetInt("Bought_Car_6", 1);
		PlayerPrefs.SetInt("Bought_Car_7", 1);
		PlayerPrefs.SetInt("Bought_Car_8", 1);
		PlayerPrefs.SetInt("Bought_Car_9", 1);
		PlayerPrefs.SetInt("Bought_Car_10", 1);
		PlayerPrefs.SetInt("Bought_Car_11", 1);
		PlayerPrefs.SetInt("Bought_Car_12", 1);
		PlayerPrefs.SetInt("Bought_Car_13", 1);
		PlayerPrefs.SetInt("Bought_Car_14", 1);
		PlayerPrefs.SetInt("Bought_Car_15", 1);
		PlayerPrefs.SetInt("Bought_Car_16", 1);
		PlayerPrefs.SetInt("Bought_Car_17", 1);
		PlayerPrefs.SetInt("Bought_Car_18", 1);
		PlayerPrefs.SetInt("Bought_Car_19", 1);
		PlayerPrefs.SetInt("Bought_Car_20", 1);
		PlayerPrefs.SetInt("Bought_Car_21", 1);
		PlayerPrefs.SetInt("Bought_Car_22", 1);
		PlayerPrefs.SetInt("Bought_Car_23", 1);
		PlayerPrefs.SetInt("Bought_Car_24", 1);
		PlayerPrefs.SetInt("Bought_Car_25", 1);
		PlayerPrefs.SetInt("Bought_Car_26", 1);
		PlayerPrefs.SetInt("Bought_Car_27", 1);
		PlayerPrefs.SetInt("Bought_Car_28", 1);
		PlayerPrefs.SetInt("Bought_Car_29", 1);
		PlayerPrefs.SetInt("Bought_Car_30", 1);
		PlayerPrefs.SetInt("Bought_Car_31", 1);
		PlayerPrefs.SetInt("Bought_Car_32", 1);
		PlayerPrefs.SetInt("Bought_Car_33", 1);
		PlayerPrefs.SetInt("Bought_Car_34", 1);
		PlayerPrefs.SetInt("Bought_Car_35", 1);
		PlayerPrefs.SetInt("Bought_Car_36", 1);
		PlayerPrefs.SetInt("Bought_Car_37", 1);
		PlayerPrefs.SetInt("Bought_Car_38", 1);
		PlayerPrefs.SetInt("Bought_Car_39", 1);
		PlayerPrefs.SetInt("Bought_Car_40", 1);		
		
		//license plates BUYSTATUS
		PlayerPrefs.SetInt("CustomLicensePlate", 1);		
		
		
		//Flash Back Amount
		PlayerPrefs.SetInt("Bought_FlashBack", 3);
		
		//skip level Amount
		PlayerPrefs.SetInt("Bought_SkipLevel", 1);
	}	
	
	/// <summary>
	/// Writes the current field values back under their keys: money, counters, scores,
	/// customization, car ownership and item counts. It does not write the area unlock counters,
	/// current_lvl, lvl_num or StarsCollected, which save_progress, SkippingLevel and AddStar write
	/// directly. It only calls PlayerPrefs setters, and Unity flushes PlayerPrefs to disk on a
	/// normal quit or on PlayerPrefs.Save.
	/// </summary>
	public void save_on_android(){
		// load_game never fills this field, so the stored value always follows whatever the field
		// holds at the time of this call.
		PlayerPrefs.SetInt("DisableAds", DisableAds);
		PlayerPrefs.SetInt("Money", Money);
		PlayerPrefs.SetInt("GoldMoney", GoldMoney);
		PlayerPrefs.SetInt("TotalStarsCollected", TotalStarsCollected);
		PlayerPrefs.SetInt("StarsCollectedForFreeSpin", StarsCollectedForFreeSpin);
		PlayerPrefs.SetInt("TotalFinishedLevels", TotalFinishedLevels);
		// Each best score is written as held in memory. SaveScores has already applied the
		// higher-wins rule before calling here.
		PlayerPrefs.SetInt("Area_1_Level_1_Score", Area_1_Level_1_Score);
		PlayerPrefs.SetInt("Area_1_Level_2_Score", Area_1_Level_2_Score);
		PlayerPrefs.SetInt("Area_1_Level_3_Score", Area_1_Level_3_Score);
		PlayerPrefs.SetInt("Area_1_Level_4_Score", Area_1_Level_4_Score);
		PlayerPrefs.SetInt("Area_1_Level_5_Score", Area_1_Level_5_Score);
		PlayerPrefs.SetInt("Area_1_Level_6_Score", Area_1_Level_6_Score);
		PlayerPrefs.SetInt("Area_1_Level_7_Score", Area_1_Level_7_Score);
		PlayerPrefs.SetInt("Area_1_Level_8_Score", Area_1_Level_8_Score);
		PlayerPrefs.SetInt("Area_1_Level_9_Score", Area_1_Level_9_Score);
		PlayerPrefs.SetInt("Area_1_Level_10_Score", Area_1_Level_10_Score);
		PlayerPrefs.SetInt("Area_1_Level_11_Score", Area_1_Level_11_Score);
		PlayerPrefs.SetInt("Area_1_Level_12_Score", Area_1_Level_12_Score);
		PlayerPrefs.SetInt("Area_1_Level_13_Score", Area_1_Level_13_Score);
		PlayerPrefs.SetInt("Area_1_Level_14_Score", Area_1_Level_14_Score);
		PlayerPrefs.SetInt("Area_1_Level_15_Score", Area_1_Level_15_Score);
		PlayerPrefs.SetInt("Area_1_Level_16_Score", Area_1_Level_16_Score);
		PlayerPrefs.SetInt("Area_1_Level_17_Score", Area_1_Level_17_Score);
		PlayerPrefs.SetInt("Area_1_Level_18_Score", Area_1_Level_18_Score);
		PlayerPrefs.SetInt("Area_1_Level_19_Score", Area_1_Level_19_Score);
		PlayerPrefs.SetInt("Area_1_Level_20_Score", Area_1_Level_20_Score);
		PlayerPrefs.SetInt("Area_1_Level_21_Score", Area_1_Level_21_Score);
		PlayerPrefs.SetInt("Area_1_Level_22_Score", Area_1_Level_22_Score);
		PlayerPrefs.SetInt("Area_1_Level_23_Score", Area_1_Level_23_Score);
		PlayerPrefs.SetInt("Area_1_Level_24_Score", Area_1_Level_24_Score);
		PlayerPrefs.SetInt("Area_1_Level_25_Score", Area_1_Level_25_Score);
		
		PlayerPrefs.SetInt("Area_2_Level_1_Score", Area_2_Level_1_Score);
		PlayerPrefs.SetInt("Area_2_Level_2_Score", Area_2_Level_2_Score);
		PlayerPrefs.SetInt("Area_2_Level_3_Score", Area_2_Level_3_Score);
		PlayerPrefs.SetInt("Area_2_Level_4_Score", Area_2_Level_4_Score);
		PlayerPrefs.SetInt("Area_2_Level_5_Score", Area_2_Level_5_Score);
		PlayerPrefs.SetInt("Area_2_Level_6_Score", Area_2_Level_6_Score);
		PlayerPrefs.SetInt("Area_2_Level_7_Score", Area_2_Level_7_Score);
		PlayerPrefs.SetInt("Area_2_Level_8_Score", Area_2_Level_8_Score);
		PlayerPrefs.SetInt("Area_2_Level_9_Score", Area_2_Level_9_Score);
		PlayerPrefs.SetInt("Area_2_Level_10_Score", Area_2_Level_10_Score);
		PlayerPrefs.SetInt("Area_2_Level_11_Score", Area_2_Level_11_Score);
		PlayerPrefs.SetInt("Area_2_Level_12_Score", Area_2_Level_12_Score);
		PlayerPrefs.SetInt("Area_2_Level_13_Score", Area_2_Level_13_Score);
		PlayerPrefs.SetInt("Area_2_Level_14_Score", Area_2_Level_14_Score);
		PlayerPrefs.SetInt("Area_2_Level_15_Score", Area_2_Level_15_Score);
		PlayerPrefs.SetInt("Area_2_Level_16_Score", Area_2_Level_16_Score);
		PlayerPrefs.SetInt("Area_2_Level_17_Score", Area_2_Level_17_Score);
		PlayerPrefs.SetInt("Area_2_Level_18_Score", Area_2_Level_18_Score);
		PlayerPrefs.SetInt("Area_2_Level_19_Score", Area_2_Level_19_Score);
		PlayerPrefs.SetInt("Area_2_Level_20_Score", Area_2_Level_20_Score);
		PlayerPrefs.SetInt("Area_2_Level_21_Score", Area_2_Level_21_Score);
		PlayerPrefs.SetInt("Area_2_Level_22_Score", Area_2_Level_22_Score);
		PlayerPrefs.SetInt("Area_2_Level_23_Score", Area_2_Level_23_Score);
		PlayerPrefs.SetInt("Area_2_Level_24_Score", Area_2_Level_24_Score);
		PlayerPrefs.SetInt("Area_2_Level_25_Score", Area_2_Level_25_Score);
		
		PlayerPrefs.SetInt("Area_3_Level_1_Score", Area_3_Level_1_Score);
		PlayerPrefs.SetInt("Area_3_Level_2_Score", Area_3_Level_2_Score);
		PlayerPrefs.SetInt("Area_3_Level_3_Score", Area_3_Level_3_Score);
		PlayerPrefs.SetInt("Area_3_Level_4_Score", Area_3_Level_4_Score);
		PlayerPrefs.SetInt("Area_3_Level_5_Score", Area_3_Level_5_Score);
		PlayerPrefs.SetInt("Area_3_Level_6_Score", Area_3_Level_6_Score);
		PlayerPrefs.SetInt("Area_3_Level_7_Score", Area_3_Level_7_Score);
		PlayerPrefs.SetInt("Area_3_Level_8_Score", Area_3_Level_8_Score);
		PlayerPrefs.SetInt("Area_3_Level_9_Score", Area_3_Level_9_Score);
		PlayerPrefs.SetInt("Area_3_Level_10_Score", Area_3_Level_10_Score);
		PlayerPrefs.SetInt("Area_3_Level_11_Score", Area_3_Level_11_Score);
		PlayerPrefs.SetInt("Area_3_Level_12_Score", Area_3_Level_12_Score);
		PlayerPrefs.SetInt("Area_3_Level_13_Score", Area_3_Level_13_Score);
		PlayerPrefs.SetInt("Area_3_Level_14_Score", Area_3_Level_14_Score);
		PlayerPrefs.SetInt("Area_3_Level_15_Score", Area_3_Level_15_Score);
		PlayerPrefs.SetInt("Area_3_Level_16_Score", Area_3_Level_16_Score);
		PlayerPrefs.SetInt("Area_3_Level_17_Score", Area_3_Level_17_Score);
		PlayerPrefs.SetInt("Area_3_Level_18_Score", Area_3_Level_18_Score);
		PlayerPrefs.SetInt("Area_3_Level_19_Score", Area_3_Level_19_Score);
		PlayerPrefs.SetInt("Area_3_Level_20_Score", Area_3_Level_20_Score);
		PlayerPrefs.SetInt("Area_3_Level_21_Score", Area_3_Level_21_Score);
		PlayerPrefs.SetInt("Area_3_Level_22_Score", Area_3_Level_22_Score);
		PlayerPrefs.SetInt("Area_3_Level_23_Score", Area_3_Level_23_Score);
		PlayerPrefs.SetInt("Area_3_Level_24_Score", Area_3_Level_24_Score);
		PlayerPrefs.SetInt("Area_3_Level_25_Score", Area_3_Level_25_Score);
		
		PlayerPrefs.SetInt("Area_4_Level_1_Score", Area_4_Level_1_Score);
		PlayerPrefs.SetInt("Area_4_Level_2_Score", Area_4_Level_2_Score);
		PlayerPrefs.SetInt("Area_4_Level_3_Score", Area_4_Level_3_Score);
		PlayerPrefs.SetInt("Area_4_Level_4_Score", Area_4_Level_4_Score);
		PlayerPrefs.SetInt("Area_4_Level_5_Score", Area_4_Level_5_Score);
		PlayerPrefs.SetInt("Area_4_Level_6_Score", Area_4_Level_6_Score);
		PlayerPrefs.SetInt("Area_4_Level_7_Score", Area_4_Level_7_Score);
		PlayerPrefs.SetInt("Area_4_Level_8_Score", Area_4_Level_8_Score);
		PlayerPrefs.SetInt("Area_4_Level_9_Score", Area_4_Level_9_Score);
		PlayerPrefs.SetInt("Area_4_Level_10_Score", Area_4_Level_10_Score);
		PlayerPrefs.SetInt("Area_4_Level_11_Score", Area_4_Level_11_Score);
		PlayerPrefs.SetInt("Area_4_Level_12_Score", Area_4_Level_12_Score);
		PlayerPrefs.SetInt("Area_4_Level_13_Score", Area_4_Level_13_Score);
		PlayerPrefs.SetInt("Area_4_Level_14_Score", Area_4_Level_14_Score);
		PlayerPrefs.SetInt("Area_4_Level_15_Score", Area_4_Level_15_Score);
		PlayerPrefs.SetInt("Area_4_Level_16_Score", Area_4_Level_16_Score);
		PlayerPrefs.SetInt("Area_4_Level_17_Score", Area_4_Level_17_Score);
		PlayerPrefs.SetInt("Area_4_Level_18_Score", Area_4_Level_18_Score);
		PlayerPrefs.SetInt("Area_4_Level_19_Score", Area_4_Level_19_Score);
		PlayerPrefs.SetInt("Area_4_Level_20_Score", Area_4_Level_20_Score);
		PlayerPrefs.SetInt("Area_4_Level_21_Score", Area_4_Level_21_Score);
		PlayerPrefs.SetInt("Area_4_Level_22_Score", Area_4_Level_22_Score);
		PlayerPrefs.SetInt("Area_4_Level_23_Score", Area_4_Level_23_Score);
		PlayerPrefs.SetInt("Area_4_Level_24_Score", Area_4_Level_24_Score);
		PlayerPrefs.SetInt("Area_4_Level_25_Score", Area_4_Level_25_Score);
		
		
		// Selected_CarPaint and SelectedWheelColor are not part of this save.
		PlayerPrefs.SetInt("SelectedCar", SelectedCar);
		PlayerPrefs.SetInt("SelectedWheels", SelectedWheels);
		PlayerPrefs.SetInt("SelectedPaint", SelectedPaint);
		PlayerPrefs.SetInt("SelectedPaint2", SelectedPaint2);
		PlayerPrefs.SetInt("SelectedPaint3", SelectedPaint3);
		PlayerPrefs.SetInt("SelectedPaint4", SelectedPaint4);
		PlayerPrefs.SetInt("SelectedPaint5", SelectedPaint5);
		PlayerPrefs.SetInt("SelectedDecals", SelectedDecals);
		PlayerPrefs.SetInt("SelectedGlass", SelectedGlass);
		
		PlayerPrefs.SetInt("TotalCarCrash", TotalCarCrash);
		PlayerPrefs.SetInt("TotalUsedFlashback", TotalUsedFlashback);
		PlayerPrefs.SetInt("TotalUsedLevelSkip", TotalUsedLevelSkip);
		PlayerPrefs.SetInt("TotalLevelsPlayed", TotalLevelsPlayed);
		// The plate text is stored as is, including an empty string.
		PlayerPrefs.SetString("LicensePlate", LicensePlate);
		// Booleans are encoded as 2 for true and 1 for false, the same rule load_game uses when
		// reading them.
		PlayerPrefs.SetInt("TutorialFinished", TutorialFinished?2:1);
		PlayerPrefs.SetInt("FirstSpend", FirstSpend?2:1);
		
		
		// Car 1 is always written as owned, regardless of Bought_Car_1.
		PlayerPrefs.SetInt("Bought_Car_1", 2);
		PlayerPrefs.SetInt("Bought_Car_2", Bought_Car_2?2:1);
		PlayerPrefs.SetInt("Bought_Car_3", Bought_Car_3?2:1);
		PlayerPrefs.SetInt("Bought_Car_4", Bought_Car_4?2:1);
		PlayerPrefs.SetInt("Bought_Car_5", Bought_Car_5?2:1);
		PlayerPrefs.SetInt("Bought_Car_6", Bought_Car_6?2:1);
		PlayerPrefs.SetInt("Bought_Car_7", Bought_Car_7?2:1);
		PlayerPrefs.SetInt("Bought_Car_8", Bought_Car_8?2:1);
		PlayerPrefs.SetInt("Bought_Car_9", Bought_Car_9?2:1);
		PlayerPrefs.SetInt("Bought_Car_10", Bought_Car_10?2:1);
		PlayerPrefs.SetInt("Bought_Car_11", Bought_Car_11?2:1);
		PlayerPrefs.SetInt("Bought_Car_12", Bought_Car_12?2:1);
		PlayerPrefs.SetInt("Bought_Car_13", Bought_Car_13?2:1);
		PlayerPrefs.SetInt("Bought_Car_14", Bought_Car_14?2:1);
		PlayerPrefs.SetInt("Bought_Car_15", Bought_Car_15?2:1);
		PlayerPrefs.SetInt("Bought_Car_16", Bought_Car_16?2:1);
		PlayerPrefs.SetInt("Bought_Car_17", Bought_Car_17?2:1);
		PlayerPrefs.SetInt("Bought_Car_18", Bought_Car_18?2:1);
		PlayerPrefs.SetInt("Bought_Car_19", Bought_Car_19?2:1);
		PlayerPrefs.SetInt("Bought_Car_20", Bought_Car_20?2:1);
		PlayerPrefs.SetInt("Bought_Car_21", Bought_Car_21?2:1);
		PlayerPrefs.SetInt("Bought_Car_22", Bought_Car_22?2:1);
		PlayerPrefs.SetInt("Bought_Car_23", Bought_Car_23?2:1);
		PlayerPrefs.SetInt("Bought_Car_24", Bought_Car_24?2:1);
		PlayerPrefs.SetInt("Bought_Car_25", Bought_Car_25?2:1);
		PlayerPrefs.SetInt("Bought_Car_26", Bought_Car_26?2:1);
		PlayerPrefs.SetInt("Bought_Car_27", Bought_Car_27?2:1);
		PlayerPrefs.SetInt("Bought_Car_28", Bought_Car_28?2:1);
		PlayerPrefs.SetInt("Bought_Car_29", Bought_Car_29?2:1);
		PlayerPrefs.SetInt("Bought_Car_30", Bought_Car_30?2:1);
		PlayerPrefs.SetInt("Bought_Car_31", Bought_Car_31?2:1);
		PlayerPrefs.SetInt("Bought_Car_32", Bought_Car_32?2:1);
		PlayerPrefs.SetInt("Bought_Car_33", Bought_Car_33?2:1);
		PlayerPrefs.SetInt("Bought_Car_34", Bought_Car_34?2:1);
		PlayerPrefs.SetInt("Bought_Car_35", Bought_Car_35?2:1);
		PlayerPrefs.SetInt("Bought_Car_36", Bought_Car_36?2:1);
		PlayerPrefs.SetInt("Bought_Car_37", Bought_Car_37?2:1);
		PlayerPrefs.SetInt("Bought_Car_38", Bought_Car_38?2:1);
		PlayerPrefs.SetInt("Bought_Car_39", Bought_Car_39?2:1);
		PlayerPrefs.SetInt("Bought_Car_40", Bought_Car_40?2:1);
		
		// Uses the same 2/1 flag encoding as the cars.
		PlayerPrefs.SetInt("CustomLicensePlate", CustomLicensePlate?2:1);
		// Item counts are written as plain integers, matching AddFlashBack, AddSkip and load_game.
		PlayerPrefs.SetInt("Bought_FlashBack", Bought_FlashBack);
		PlayerPrefs.SetInt("Bought_SkipLevel", Bought_SkipLevel);
	}
	
	/// <summary>
	/// Sets an ownership field in memory only; it reaches storage on the next save_on_android call,
	/// for example through SaveScores or AddMoney. Type is compared case-sensitively. "Car" with ID
	/// 1 to 40 sets that car's flag, "LicensePlate" with ID 1 sets CustomLicensePlate, and any
	/// other Type or ID changes nothing. Flags only go to true here.
	/// </summary>
	public void UnlockItem(string Type, int ID, int Car){
		if(Type == "Car"){			
			// The ifs are independent rather than chained, but ID holds one value, so at most one
			// of them matches.
			if(ID == 1){ Bought_Car_1 = true; }
			if(ID == 2){ Bought_Car_2 = true; }
			if(ID == 3){ Bought_Car_3 = true; }
			if(ID == 4){ Bought_Car_4 = true; }
			if(ID == 5){ Bought_Car_5 = true; }
			if(ID == 6){ Bought_Car_6 = true; }
			if(ID == 7){ Bought_Car_7 = true; }
			if(ID == 8){ Bought_Car_8 = true; }
			if(ID == 9){ Bought_Car_9 = true; }
			if(ID == 10){ Bought_Car_10 = true; }
			if(ID == 11){ Bought_Car_11 = true; }
			if(ID == 12){ Bought_Car_12 = true; }
			if(ID == 13){ Bought_Car_13 = true; }
			if(ID == 14){ Bought_Car_14 = true; }
			if(ID == 15){ Bought_Car_15 = true; }
			if(ID == 16){ Bought_Car_16 = true; }
			if(ID == 17){ Bought_Car_17 = true; }
			if(ID == 18){ Bought_Car_18 = true; }
			if(ID == 19){ Bought_Car_19 = true; }
			if(ID == 20){ Bought_Car_20 = true; }
			if(ID == 21){ Bought_Car_21 = true; }
			if(ID == 22){ Bought_Car_22 = true; }
			if(ID == 23){ Bought_Car_23 = true; }
			if(ID == 24){ Bought_Car_24 = true; }
			if(ID == 25){ Bought_Car_25 = true; }
			if(ID == 26){ Bought_Car_26 = true; }
			if(ID == 27){ Bought_Car_27 = true; }
			if(ID == 28){ Bought_Car_28 = true; }
			if(ID == 29){ Bought_Car_29 = true; }
			if(ID == 30){ Bought_Car_30 = true; }
			if(ID == 31){ Bought_Car_31 = true; }
			if(ID == 32){ Bought_Car_32 = true; }
			if(ID == 33){ Bought_Car_33 = true; }
			if(ID == 34){ Bought_Car_34 = true; }
			if(ID == 35){ Bought_Car_35 = true; }
			if(ID == 36){ Bought_Car_36 = true; }
			if(ID == 37){ Bought_Car_37 = true; }
			if(ID == 38){ Bought_Car_38 = true; }
			if(ID == 39){ Bought_Car_39 = true; }
			if(ID == 40){ Bought_Car_40 = true; }
		}
		
		// The plate unlock ignores every ID except 1.
		if(Type == "LicensePlate" && ID == 1){ CustomLicensePlate = true; }
		
	}	
	
	/// <summary>
	/// Keeps the best score per level: for the area in PlayArea and the level in current_lvl, the
	/// stored field is replaced only when current_score is strictly greater. Example: best 1200
	/// with current_score 1500 becomes 1500, while 900 or 1200 leaves it at 1200. A PlayArea
	/// outside 1 to 4 or a current_lvl outside 1 to 25 changes no score, but save_on_android still
	/// runs.
	/// </summary>
	public void SaveScores(){
		
		// Area 1 block: only the branch whose number equals current_lvl can match.
		if(PlayArea == 1){
			if(current_lvl == 1){
				if(current_score > Area_1_Level_1_Score){ Area_1_Level_1_Score = current_score; }
			}
			
			if(current_lvl == 2){
				if(current_score > Area_1_Level_2_Score){ Area_1_Level_2_Score = current_score; }
			}
			if(current_lvl == 3){
				if(current_score > Area_1_Level_3_Score){ Area_1_Level_3_Score = current_score; }
			}
			if(current_lvl == 4){
				if(current_score > Area_1_Level_4_Score){ Area_1_Level_4_Score = current_score; }
			}
			if(current_lvl == 5){
				if(current_score > Area_1_Level_5_Score){ Area_1_Level_5_Score = current_score; }
			}
			if(current_lvl == 6){
				if(current_score > Area_1_Level_6_Score){ Area_1_Level_6_Score = current_score; }
			}
			if(current_lvl == 7){
				if(current_score > Area_1_Level_7_Score){ Area_1_Level_7_Score = current_score; }
			}
			if(current_lvl == 8){
				if(current_score > Area_1_Level_8_Score){ Area_1_Level_8_Score = current_score; }
			}
			if(current_lvl == 9){
				if(current_score > Area_1_Level_9_Score){ Area_1_Level_9_Score = current_score; }
			}
			if(current_lvl == 10){
				if(current_score > Area_1_Level_10_Score){ Area_1_Level_10_Score = current_score; }
			}
			if(current_lvl == 11){
				if(current_score > Area_1_Level_11_Score){ Area_1_Level_11_Score = current_score; }
			}
			if(current_lvl == 12){
				if(current_score > Area_1_Level_12_Score){ Area_1_Level_12_Score = current_score; }
			}
			if(current_lvl == 13){
				if(current_score > Area_1_Level_13_Score){ Area_1_Level_13_Score = current_score; }
			}
			if(current_lvl == 14){
				if(current_score > Area_1_Level_14_Score){ Area_1_Level_14_Score = current_score; }
			}
			if(current_lvl == 15){
				if(current_score > Area_1_Level_15_Score){ Area_1_Level_15_Score = current_score; }
			}
			if(current_lvl == 16){
				if(current_score > Area_1_Level_16_Score){ Area_1_Level_16_Score = current_score; }
			}
			if(current_lvl == 17){
				if(current_score > Area_1_Level_17_Score){ Area_1_Level_17_Score = current_score; }
			}
			if(current_lvl == 18){
				if(current_score > Area_1_Level_18_Score){ Area_1_Level_18_Score = current_score; }
			}
			if(current_lvl == 19){
				if(current_score > Area_1_Level_19_Score){ Area_1_Level_19_Score = current_score; }
			}
			if(current_lvl == 20){
				if(current_score > Area_1_Level_20_Score){ Area_1_Level_20_Score = current_score; }
			}
			if(current_lvl == 21){
				if(current_score > Area_1_Level_21_Score){ Area_1_Level_21_Score = current_score; }
			}
			if(current_lvl == 22){
				if(current_score > Area_1_Level_22_Score){ Area_1_Level_22_Score = current_score; }
			}
			if(current_lvl == 23){
				if(current_score > Area_1_Level_23_Score){ Area_1_Level_23_Score = current_score; }
			}
			if(current_lvl == 24){
				if(current_score > Area_1_Level_24_Score){ Area_1_Level_24_Score = current_score; }
			}
			if(current_lvl == 25){
				if(current_score > Area_1_Level_25_Score){ Area_1_Level_25_Score = current_score; }
			}
		}
		
		// Area 2 block, with the same strictly-greater rule.
		if(PlayArea == 2){
			
			
			if(current_lvl == 1){
				if(current_score > Area_2_Level_1_Score){ Area_2_Level_1_Score = current_score; }
			}
			
			if(current_lvl == 2){
				if(current_score > Area_2_Level_2_Score){ Area_2_Level_2_Score = current_score; }
			}
			if(current_lvl == 3){
				if(current_score > Area_2_Level_3_Score){ Area_2_Level_3_Score = current_score; }
			}
			if(current_lvl == 4){
				if(current_score > Area_2_Level_4_Score){ Area_2_Level_4_Score = current_score; }
			}
			if(current_lvl == 5){
				if(current_score > Area_2_Level_5_Score){ Area_2_Level_5_Score = current_score; }
			}
			if(current_lvl == 6){
				if(current_score > Area_2_Level_6_Score){ Area_2_Level_6_Score = current_score; }
			}
			if(current_lvl == 7){
				if(current_score > Area_2_Level_7_Score){ Area_2_Level_7_Score = current_score; }
			}
			if(current_lvl == 8){
				if(current_score > Area_2_Level_8_Score){ Area_2_Level_8_Score = current_score; }
			}
			if(current_lvl == 9){
				if(current_score > Area_2_Level_9_Score){ Area_2_Level_9_Score = current_score; }
			}
			if(current_lvl == 10){
				if(current_score > Area_2_Level_10_Score){ Area_2_Level_10_Score = current_score; }
			}
			if(current_lvl == 11){
				if(current_score > Area_2_Level_11_Score){ Area_2_Level_11_Score = current_score; }
			}
			if(current_lvl == 12){
				if(current_score > Area_2_Level_12_Score){ Area_2_Level_12_Score = current_score; }
			}
			if(current_lvl == 13){
				if(current_score > Area_2_Level_13_Score){ Area_2_Level_13_Score = current_score; }
			}
			if(current_lvl == 14){
				if(current_score > Area_2_Level_14_Score){ Area_2_Level_14_Score = current_score; }
			}
			if(current_lvl == 15){
				if(current_score > Area_2_Level_15_Score){ Area_2_Level_15_Score = current_score; }
			}
			if(current_lvl == 16){
				if(current_score > Area_2_Level_16_Score){ Area_2_Level_16_Score = current_score; }
			}
			if(current_lvl == 17){
				if(current_score > Area_2_Level_17_Score){ Area_2_Level_17_Score = current_score; }
			}
			if(current_lvl == 18){
				if(current_score > Area_2_Level_18_Score){ Area_2_Level_18_Score = current_score; }
			}
			if(current_lvl == 19){
				if(current_score > Area_2_Level_19_Score){ Area_2_Level_19_Score = current_score; }
			}
			if(current_lvl == 20){
				if(current_score > Area_2_Level_20_Score){ Area_2_Level_20_Score = current_score; }
			}
			if(current_lvl == 21){
				if(current_score > Area_2_Level_21_Score){ Area_2_Level_21_Score = current_score; }
			}
			if(current_lvl == 22){
				if(current_score > Area_2_Level_22_Score){ Area_2_Level_22_Score = current_score; }
			}
			if(current_lvl == 23){
				if(current_score > Area_2_Level_23_Score){ Area_2_Level_23_Score = current_score; }
			}
			if(current_lvl == 24){
				if(current_score > Area_2_Level_24_Score){ Area_2_Level_24_Score = current_score; }
			}
			if(current_lvl == 25){
				if(current_score > Area_2_Level_25_Score){ Area_2_Level_25_Score = current_score; }
			}
		}
		// Area 3 block, with the same strictly-greater rule.
		if(PlayArea == 3){
			if(current_lvl == 1){
				if(current_score > Area_3_Level_1_Score){ Area_3_Level_1_Score = current_score; }
			}			
			if(current_lvl == 2){
				if(current_score > Area_3_Level_2_Score){ Area_3_Level_2_Score = current_score; }
			}
			if(current_lvl == 3){
				if(current_score > Area_3_Level_3_Score){ Area_3_Level_3_Score = current_score; }
			}
			if(current_lvl == 4){
				if(current_score > Area_3_Level_4_Score){ Area_3_Level_4_Score = current_score; }
			}
			if(current_lvl == 5){
				if(current_score > Area_3_Level_5_Score){ Area_3_Level_5_Score = current_score; }
			}
			if(current_lvl == 6){
				if(current_score > Area_3_Level_6_Score){ Area_3_Level_6_Score = current_score; }
			}
			if(current_lvl == 7){
				if(current_score > Area_3_Level_7_Score){ Area_3_Level_7_Score = current_score; }
			}
			if(current_lvl == 8){
				if(current_score > Area_3_Level_8_Score){ Area_3_Level_8_Score = current_score; }
			}
			if(current_lvl == 9){
				if(current_score > Area_3_Level_9_Score){ Area_3_Level_9_Score = current_score; }
			}
			if(current_lvl == 10){
				if(current_score > Area_3_Level_10_Score){ Area_3_Level_10_Score = current_score; }
			}
			if(current_lvl == 11){
				if(current_score > Area_3_Level_11_Score){ Area_3_Level_11_Score = current_score; }
			}
			if(current_lvl == 12){
				if(current_score > Area_3_Level_12_Score){ Area_3_Level_12_Score = current_score; }
			}
			if(current_lvl == 13){
				if(current_score > Area_3_Level_13_Score){ Area_3_Level_13_Score = current_score; }
			}
			if(current_lvl == 14){
				if(current_score > Area_3_Level_14_Score){ Area_3_Level_14_Score = current_score; }
			}
			if(current_lvl == 15){
				if(current_score > Area_3_Level_15_Score){ Area_3_Level_15_Score = current_score; }
			}
			if(current_lvl == 16){
				if(current_score > Area_3_Level_16_Score){ Area_3_Level_16_Score = current_score; }
			}
			if(current_lvl == 17){
				if(current_score > Area_3_Level_17_Score){ Area_3_Level_17_Score = current_score; }
			}
			if(current_lvl == 18){
				if(current_score > Area_3_Level_18_Score){ Area_3_Level_18_Score = current_score; }
			}
			if(current_lvl == 19){
				if(current_score > Area_3_Level_19_Score){ Area_3_Level_19_Score = current_score; }
			}
			if(current_lvl == 20){
				if(current_score > Area_3_Level_20_Score){ Area_3_Level_20_Score = current_score; }
			}
			if(current_lvl == 21){
				if(current_score > Area_3_Level_21_Score){ Area_3_Level_21_Score = current_score; }
			}
			if(current_lvl == 22){
				if(current_score > Area_3_Level_22_Score){ Area_3_Level_22_Score = current_score; }
			}
			if(current_lvl == 23){
				if(current_score > Area_3_Level_23_Score){ Area_3_Level_23_Score = current_score; }
			}
			if(current_lvl == 24){
				if(current_score > Area_3_Level_24_Score){ Area_3_Level_24_Score = current_score; }
			}
			if(current_lvl == 25){
				if(current_score > Area_3_Level_25_Score){ Area_3_Level_25_Score = current_score; }
			}
		}
		
		// Area 4 block, with the same strictly-greater rule.
		if(PlayArea == 4){
			if(current_lvl == 1){
				if(current_score > Area_4_Level_1_Score){ Area_4_Level_1_Score = current_score; }
			}			
			if(current_lvl == 2){
				if(current_score > Area_4_Level_2_Score){ Area_4_Level_2_Score = current_score; }
			}
			if(current_lvl == 3){
				if(current_score > Area_4_Level_3_Score){ Area_4_Level_3_Score = current_score; }
			}
			if(current_lvl == 4){
				if(current_score > Area_4_Level_4_Score){ Area_4_Level_4_Score = current_score; }
			}
			if(current_lvl == 5){
				if(current_score > Area_4_Level_5_Score){ Area_4_Level_5_Score = current_score; }
			}
			if(current_lvl == 6){
				if(current_score > Area_4_Level_6_Score){ Area_4_Level_6_Score = current_score; }
			}
			if(current_lvl == 7){
				if(current_score > Area_4_Level_7_Score){ Area_4_Level_7_Score = current_score; }
			}
			if(current_lvl == 8){
				if(current_score > Area_4_Level_8_Score){ Area_4_Level_8_Score = current_score; }
			}
			if(current_lvl == 9){
				if(current_score > Area_4_Level_9_Score){ Area_4_Level_9_Score = current_score; }
			}
			if(current_lvl == 10){
				if(current_score > Area_4_Level_10_Score){ Area_4_Level_10_Score = current_score; }
			}
			if(current_lvl == 11){
				if(current_score > Area_4_Level_11_Score){ Area_4_Level_11_Score = current_score; }
			}
			if(current_lvl == 12){
				if(current_score > Area_4_Level_12_Score){ Area_4_Level_12_Score = current_score; }
			}
			if(current_lvl == 13){
				if(current_score > Area_4_Level_13_Score){ Area_4_Level_13_Score = current_score; }
			}
			if(current_lvl == 14){
				if(current_score > Area_4_Level_14_Score){ Area_4_Level_14_Score = current_score; }
			}
			if(current_lvl == 15){
				if(current_score > Area_4_Level_15_Score){ Area_4_Level_15_Score = current_score; }
			}
			if(current_lvl == 16){
				if(current_score > Area_4_Level_16_Score){ Area_4_Level_16_Score = current_score; }
			}
			if(current_lvl == 17){
				if(current_score > Area_4_Level_17_Score){ Area_4_Level_17_Score = current_score; }
			}
			if(current_lvl == 18){
				if(current_score > Area_4_Level_18_Score){ Area_4_Level_18_Score = current_score; }
			}
			if(current_lvl == 19){
				if(current_score > Area_4_Level_19_Score){ Area_4_Level_19_Score = current_score; }
			}
			if(current_lvl == 20){
				if(current_score > Area_4_Level_20_Score){ Area_4_Level_20_Score = current_score; }
			}
			if(current_lvl == 21){
				if(current_score > Area_4_Level_21_Score){ Area_4_Level_21_Score = current_score; }
			}
			if(current_lvl == 22){
				if(current_score > Area_4_Level_22_Score){ Area_4_Level_22_Score = current_score; }
			}
			if(current_lvl == 23){
				if(current_score > Area_4_Level_23_Score){ Area_4_Level_23_Score = current_score; }
			}
			if(current_lvl == 24){
				if(current_score > Area_4_Level_24_Score){ Area_4_Level_24_Score = current_score; }
			}
			if(current_lvl == 25){
				if(current_score > Area_4_Level_25_Score){ Area_4_Level_25_Score = current_score; }
			}
		}		
		// Persists the updated best score together with the rest of the field set; without it, the
		// new best would exist only in memory until another save.
		save_on_android();
	}
	
	
	
	/// <summary>
	/// Flips between the two modes. "high" becomes "relax", and any other value, including "relax"
	/// or an unexpected string, becomes "high". LoginSwitch is cleared on every call.
	/// </summary>
	public void mode_switch(){
		LoginSwitch = false;
		if(game_mode == "high"){			
			game_mode = "relax";
		}else{
			game_mode = "high";
		}
	}
	
	/// <summary>
	/// Sets the mode directly without toggling, so repeated calls leave it at "relax".
	/// </summary>
	public void mode_relax(){
		game_mode = "relax";
	}
	
	/// <summary>
	/// Sets the mode directly, so repeated calls leave it at "high".
	/// </summary>
	public void mode_high(){
		game_mode = "high";
	}
	
	/// <summary>
	/// Opens a store search link through Application.OpenURL. If that call throws, the catch block
	/// opens an https web page for the same listing instead.
	/// </summary>
	public void more_games_fun(){
		try{
			Application.OpenURL("market://search?q=pub:ZenmerexGames");
		}catch{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=ZenmerexGames");
		}
	}
	
	/// <summary>
	/// Flips the mute field and the AudioSource returned by the component's audio shortcut
	/// together, so they stay in step. The state is not written to PlayerPrefs. The GameObject
	/// needs an AudioSource, because the shortcut yields null without one and the assignment would
	/// throw.
	/// </summary>
	public void sound_fun(){
		if(!mute){
			mute = true;
			audio.mute = true;			
		}else{
			mute = false;
			audio.mute = false;			
		}
	}
}
