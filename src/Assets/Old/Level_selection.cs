/*
 * Runs the level-select screen: Start shows area 1, builds the level buttons and the money label,
 * and Update turns Escape and clicks into actions. Clicks are found by a physics raycast from the
 * UICamera and dispatched by the name of the hit object. Area windows switch the background and
 * saves.PlayArea and rebuild the buttons, and level buttons load their level if it is unlocked.
 * Navigation buttons write LoadSceneNumber and call OpenClose(2) on the LoadingScreen of
 * NGUI_LoadingUP. Progress is read by reflection, so Save_score needs int fields named
 * Area_{area}_LevelsUnlocked and Area_{area}_Level_{n}_Score.
 */
using UnityEngine;
using System.Collections;

public class Level_selection : MonoBehaviour {

	public Save_score saves;
	private GameObject UI_target;
	public UISprite yourSprite;
	public MenuSettings MS;
	
	public GameObject W1;
	public GameObject W2;
	public GameObject W3;
	public GameObject W4;
	public GameObject LTU1;
	public GameObject LTU2;
	
	public GameObject BackgroundPicture;
	
	public Texture2D Picture_1;
	public Texture2D Picture_2;
	public Texture2D Picture_3;
	public Texture2D Picture_4;
	
	public Camera cc;
	
	private int AreaNum = 1;
	
	public AudioClip ClickSound;
	public AudioClip TransitionSound;
	public AudioSource ClickSoundSource;

	/// <summary>
	/// The source is created without playing and serves only as the channel for PlayOneShot click
	/// sounds.
	/// </summary>
	private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f) {
	   	 AudioSource newSource = cc.gameObject.AddComponent< AudioSource >();
	   	 newSource.clip = clip;
	   	 newSource.volume = vol;
	   	 newSource.loop = false;
	   	 newSource.minDistance = 5;
	   	 newSource.dopplerLevel = 0;	   	 
	  	 return newSource;
	}

	void Start (){
		
		MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		
		saves.PlayArea = 1;
		
		ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);		
		
		detect_level();
		
		GameObject temp = GameObject.Find("MoneyLabel");
			temp.GetComponent<UILabel>().text = saves.Money.ToString();
	}
	
	void Update () {
		
		// Escape behaves like BackButton: LoadSceneNumber 1 sends the player to CustomizeMenu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ClickSoundSource.PlayOneShot(ClickSound);
				PlayerPrefs.SetInt("LoadSceneNumber",1);
				GameObject LS = GameObject.Find ("NGUI_LoadingUP");
				LS.GetComponent<LoadingScreen>().OpenClose(2);						
		}
		
		Camera cameraTier1 = GameObject.Find ("UICamera").camera;	
		
		Ray rayt = cameraTier1.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0)) {
			// Buttons need colliders to be hit, and only the first collider along the ray is
			// tested.
			if (Physics.Raycast(rayt, out hit)) {
					if (hit.transform.name == "more_btn") {
						ClickSoundSource.PlayOneShot(ClickSound);
						saves.more_games_fun();
					}
					if (hit.transform.name == "Shop_btn") {
						ClickSoundSource.PlayOneShot(ClickSound);
						PlayerPrefs.SetInt("LoadSceneNumber",6);
						GameObject LS = GameObject.Find ("NGUI_LoadingUP");
						LS.GetComponent<LoadingScreen>().OpenClose(2);
					}
					if (hit.transform.name == "BackButton") {
						ClickSoundSource.PlayOneShot(ClickSound);
						
						PlayerPrefs.SetInt("LoadSceneNumber",1);
						GameObject LS = GameObject.Find ("NGUI_LoadingUP");
						LS.GetComponent<LoadingScreen>().OpenClose(2);
					}
					if (hit.transform.name == "Window_1") {
						ClickSoundSource.PlayOneShot(ClickSound);
						BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_1;
						AreaNum = 1;
						saves.PlayArea = 1;
						detect_level();
					}
					if (hit.transform.name == "Window_2") {
						ClickSoundSource.PlayOneShot(ClickSound);
						BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_2;
						AreaNum = 2;
						saves.PlayArea = 2;
						detect_level();
					}
					if (hit.transform.name == "Window_3") {
						ClickSoundSource.PlayOneShot(ClickSound);
						BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_3;
						AreaNum = 3;
						saves.PlayArea = 3;
						detect_level();
					}
					if (hit.transform.name == "Window_4") {
						ClickSoundSource.PlayOneShot(ClickSound);
						BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_4;
						AreaNum = 4;
						saves.PlayArea = 4;
						detect_level();
					}
					// The length check keeps Substring(0, 11) from throwing on short names. The
					// number comes from the name's last two characters, falling back to the last
					// one. "LevelButton_12" gives 12, while "LevelButton_7" yields "_7", which
					// fails TryParse, so "7" is parsed instead.
					if (hit.transform.name.Length >= 11) {
						if (hit.transform.name.Substring(0,11) == "LevelButton") {	
							ClickSoundSource.PlayOneShot(ClickSound);
							int num = 0;
							int outint;
							if (int.TryParse(hit.transform.name.Substring(hit.transform.name.Length - 2), out outint))
							{
								num = outint;
							}
							else
							{
								num = int.Parse(hit.transform.name.Substring(hit.transform.name.Length - 1));
							}
							// A level opens only when the area's unlocked count is at least its
							// number. A locked button plays the click and does nothing else.
							if ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_LevelsUnlocked").GetValue(saves) >= num){
								level_selected(num);
							}
						}
					}
			}
		}
	}
	
	void detect_level(){
		
		// lv totals the unlocked levels over all four areas; area 3 opens at 32 and area 4 at 42.
		// With lv 20 and both areas locked, the labels read "12levels  to unlock" and "22levels
		// to unlock".
		int lv = saves.Area_1_LevelsUnlocked + saves.Area_2_LevelsUnlocked + saves.Area_3_LevelsUnlocked + saves.Area_4_LevelsUnlocked;
		if (lv < 32 && saves.Area_3_LevelsUnlocked == 0 && saves.Area_4_LevelsUnlocked == 0){
			LTU1.GetComponent<UILabel>().text = (32-lv)+"levels  to unlock";
			LTU2.GetComponent<UILabel>().text = (42-lv)+"levels  to unlock";
		}
		if (lv < 32 && saves.Area_3_LevelsUnlocked == 0){
			LTU1.GetComponent<UILabel>().text = (32-lv)+"levels  to unlock";
		}
		if (lv < 42 && saves.Area_4_LevelsUnlocked == 0){
			LTU2.GetComponent<UILabel>().text = (42-lv)+"levels  to unlock";
		}
		
		// Once the threshold is met or the area is already started, the area gets its first level.
		// The save is written only on that first unlock, and the countdown label is cleared.
		if (lv >= 32 || saves.Area_3_LevelsUnlocked > 0){
			if (saves.Area_3_LevelsUnlocked == 0){
				saves.Area_3_LevelsUnlocked = 1;
				saves.save_on_android();
			}
			LTU1.GetComponent<UILabel>().text = string.Empty;
		}
		if (lv >= 42 || saves.Area_4_LevelsUnlocked > 0){
			if (saves.Area_4_LevelsUnlocked == 0){
				saves.Area_4_LevelsUnlocked = 1;
				saves.save_on_android();
			}
			LTU2.GetComponent<UILabel>().text = string.Empty;
		}
		
		
		// Expects LevelButton_1 to LevelButton_25 in the scene. A missing one makes Find return
		// null, and the loop throws.
		for (int i=1; i<=25; i++) {
			GameObject temp = GameObject.Find ("LevelButton_"+i);
			
			int num = 0;
			int outint;
			if (int.TryParse(temp.transform.name.Substring(temp.transform.name.Length - 2), out outint))
			{
				num = outint;
			}
			else {
				num = int.Parse(temp.transform.name.Substring(temp.transform.name.Length - 1));
			}
			
			temp.transform.Find("LVL").GetComponent<UILabel>().text = num.ToString();
			
			string ScoreToShow = string.Empty;
			// Scores are zero-padded to four digits: 7 becomes "0007", 42 becomes "0042", and 1234
			// or more is shown as is.
			if ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves) < 10){
				ScoreToShow =  "000"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves)).ToString();
			}else if ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves) < 100){
				ScoreToShow =  "00"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves)).ToString();
			}else if ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves) < 1000){
				ScoreToShow =  "0"+((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves)).ToString();
			}else{
				ScoreToShow =  ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_Level_"+num+"_Score").GetValue(saves)).ToString();
			}
			
			
			temp.transform.Find("SCORE").GetComponent<UILabel>().text = ScoreToShow;
			
			if ((int)saves.GetType().GetField("Area_"+saves.PlayArea+"_LevelsUnlocked").GetValue(saves) >= num){
				temp.transform.Find("Lock").gameObject.SetActive(false);
			}else{
				temp.transform.Find("Lock").gameObject.SetActive(true);
			}	
			
		}
	}
	
	void level_selected(int num){	
		
		saves.Tutorial = false;

		saves.current_lvl = num;
		
		PlayerPrefs.SetInt("current_lvl", num);
		
		if (saves.PlayArea == 1){
			// The text tutorial is flagged only for area 1, level 1, when MenuSettings enables it.
			// Every other selection leaves it false.
			if (saves.PlayArea == 1 && num == 1 && MS.UseTextTutorial){ saves.Tutorial = true; }
			
			// Areas 1 to 4 map to LoadSceneNumber 3, 7, 8 and 9, which
			// LoadingScreen.LoadSceneFunction turns into GameLevel, GameLevel2, GameLevel3 and
			// GameLevel4. Any other PlayArea loads nothing.
			PlayerPrefs.SetInt("LoadSceneNumber",3);
			GameObject LS = GameObject.Find ("NGUI_LoadingUP");
			LS.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if (saves.PlayArea == 2){
			PlayerPrefs.SetInt("LoadSceneNumber",7);
			GameObject LS = GameObject.Find ("NGUI_LoadingUP");
			LS.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if (saves.PlayArea == 3){
			PlayerPrefs.SetInt("LoadSceneNumber",8);
			GameObject LS = GameObject.Find ("NGUI_LoadingUP");
			LS.GetComponent<LoadingScreen>().OpenClose(2);
		}
		if (saves.PlayArea == 4){
			PlayerPrefs.SetInt("LoadSceneNumber",9);
			GameObject LS = GameObject.Find ("NGUI_LoadingUP");
			LS.GetComponent<LoadingScreen>().OpenClose(2);
		}
	}
	
	IEnumerator LoadingLevel(string Name) {
		AsyncOperation async = Application.LoadLevelAdditiveAsync (Name);
		yield return async;
		Debug.Log("Loading complete");
	}
}
