/*
 * Handles clicks on the in-game pause menu and its settings panel. Each frame while enabled,
 * Update stores PopOpen as 1 in PlayerPrefs and, on a left click, casts a ray from the UICamera
 * and acts on the name of the object it hits. Pause buttons are handled only while the settings
 * panel is hidden, and settings buttons only while it is shown. Settings toggles flip 0/1
 * PlayerPrefs keys, and SetSettingsButtons redraws the matching indicator.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour {

	public Save_score saves;
	private GameObject TempCar;
	public GameObject PauseMenu;
	public GameObject SettingsMenu;
	public GameObject AYS;

	public GameObject S1;
	public GameObject S2;
	public GameObject S3;

	/// <summary>
	/// Set by Skip_btn and cleared by AYS_No or by a completed skip; AYS_Yes acts only while it is
	/// true.
	/// </summary>
	private bool SkipButtonPressed=false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Written every frame, so PopOpen stays 1 while this component is enabled; only the Resume
		// branch sets it back to 0.
		PlayerPrefs.SetInt("PopOpen",1);


		Camera CameraUI = GameObject.Find("UICamera").camera;
		RaycastHit toDeal;
		Ray rayUI = (CameraUI.ScreenPointToRay(Input.mousePosition));

		
		if (Input.GetMouseButtonDown(0)){
			if (Physics.Raycast(rayUI, out toDeal)){
				// Pause-menu buttons respond only while the settings panel is hidden.
				if(!SettingsMenu.activeSelf){
					
					if (toDeal.transform.name == "Resume_btn"){
						saves.Pause = false;
						PlayerPrefs.SetInt("PopOpen",0);
						PauseMenu.SetActive(false);
						// Turning this component off stops Update, so no more clicks are handled
						// here and PopOpen keeps the 0 just written.
						enabled = false;

						TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
						// Restores the velocity kept in saves.CarVel, so the car carries on at its
						// earlier speed.
						TempCar.rigidbody.velocity = saves.CarVel;
						TempCar.GetComponent<CarUserControl>().SetCarCustomization();

					}

					if(toDeal.transform.name == "Skip_btn"){
						AYS.SetActive(true);
						// Example: Bought_SkipLevel 1 gives "1 more time", 3 gives "3 more times";
						// 0 or below offers a purchase instead.
						if(saves.Bought_SkipLevel >=1){
							AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text="Are you sure you want to skip the level?";
							if(saves.Bought_SkipLevel==1){
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more time.";
							}
							else{
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+saves.Bought_SkipLevel+" more times.";
							}
						}
						else{
							AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text="You cannot skip the level";
							AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 5?";

						}
	
						SkipButtonPressed = true;
					}

					if(toDeal.transform.name == "AYS_Yes" && SkipButtonPressed == true){
						if(saves.Bought_SkipLevel >=1){
							SkipButtonPressed = false;
							AYS.SetActive(false);
							saves.TotalUsedLevelSkip++;
							// The skip itself is done by the level_complete component on this same
							// GameObject.
							GetComponent<level_complete>().SkipLevel();
						}
						else{
							GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GetComponent<HUD_CameraScript>().BuySound);
							// With no skips left, Yes starts a Unibiller purchase of "pack_8"
							// instead of skipping, and the dialog stays open.
							Unibiller.initiatePurchase("pack_8", "");
						}

					}
					
					if(toDeal.transform.name == "AYS_No"){
						AYS.SetActive(false);
						SkipButtonPressed = false;
					}

					if (toDeal.transform.name == "select_btn"){
						// The LoadingScreen on NGUI_LoadingUP does the scene change; the number in
						// LoadSceneNumber (2 here, 1 for customize, 4 for replay) selects the
						// target.
						PlayerPrefs.SetInt("LoadSceneNumber",2);
						GameObject NGUI_Loading = GameObject.Find("NGUI_LoadingUP");
						NGUI_Loading.GetComponent<LoadingScreen>().OpenClose(2);
					}

					if (toDeal.transform.name == "more_btn"){
						saves.more_games_fun();
					}

					if(toDeal.transform.name == "customize_btn"){
						PlayerPrefs.SetInt("LoadSceneNumber",1);
						GameObject NGUI_Loading = GameObject.Find("NGUI_LoadingUP");
						NGUI_Loading.GetComponent<LoadingScreen>().OpenClose(2);
					}

					if(toDeal.transform.name == "replay_btn"){
						// Replay stores the current scene name so it can be loaded again.
						PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
						PlayerPrefs.SetInt("LoadSceneNumber",4);
						GameObject NGUI_Loading = GameObject.Find("NGUI_LoadingUP");
						NGUI_Loading.GetComponent<LoadingScreen>().OpenClose(2);
					}

					if(toDeal.transform.name == "Settings_btn"){
						if(!SettingsMenu.activeSelf){
							SettingsMenu.SetActive(true);
							// Opening the panel redraws all three indicators from the saved prefs.
							SetSettingsButtons(1);
							SetSettingsButtons(2);
							SetSettingsButtons(3);
						}
						else{
							SettingsMenu.SetActive(false);
						}
					}

				}

				// Checked after the block above, so a click on Settings_btn that has just opened
				// the panel reaches here too but matches none of these names.
				if(SettingsMenu.activeSelf){
					if(toDeal.transform.name == "DoneButton"){
						SettingsMenu.SetActive(false);
					}
					if(toDeal.transform.name == "QualityButton"){
						// Any value other than 1, including an unset key read as 0, switches the
						// setting to 1.
						if(PlayerPrefs.GetInt("HighQualityCars")==1){
							PlayerPrefs.SetInt("HighQualityCars",0);
						}
						else{
							PlayerPrefs.SetInt("HighQualityCars",1);
						}
						SetSettingsButtons(1);
					}
					if(toDeal.transform.name == "MuteSound"){
						
						if(PlayerPrefs.GetInt("MuteSound")==1){
							PlayerPrefs.SetInt("MuteSound",0);
							// Muting sound takes effect at once through the global AudioListener
							// volume; the music toggle only stores its pref here.
							AudioListener.volume = 1;

						}
						else{
							PlayerPrefs.SetInt("MuteSound",1);
							AudioListener.volume = 0;
						}
						SetSettingsButtons(2);
					}
					if(toDeal.transform.name == "MuteMusic"){
						if(PlayerPrefs.GetInt("MuteMusic")==1){
							
							PlayerPrefs.SetInt("MuteMusic",0);
						}
						else{
							PlayerPrefs.SetInt("MuteMusic",1);
						}
						SetSettingsButtons(3);
					}
				}



			}

		}
	}
	
	/// <summary>
	/// num selects the indicator: 1 is S1 for quality, 2 is S2 for sound, 3 is S3 for music. Alpha
	/// becomes 1 when the key is 1 and 0 when it is 0; any other stored value leaves it unchanged.
	/// </summary>
	private void SetSettingsButtons(int num){
		//High Quality 
		Color myColor;
		if(PlayerPrefs.GetInt("HighQualityCars")==1 && num==1){
			myColor = S1.GetComponent<UITexture>().color;
			myColor.a = 1.0f;
			S1.GetComponent<UITexture>().color = myColor;
		}
		else if(PlayerPrefs.GetInt("HighQualityCars")==0 && num==1){
			myColor = S1.GetComponent<UITexture>().color; 
			myColor.a = 0.0f; 
			S1.GetComponent<UITexture>().color = myColor;
		}
		
		if(PlayerPrefs.GetInt("MuteSound")==1 && num==2){
			myColor = S2.GetComponent<UITexture>().color; 
			myColor.a = 1.0f; 
			S2.GetComponent<UITexture>().color = myColor;
		}
		else if(PlayerPrefs.GetInt("MuteSound")==0 && num==2){
			myColor = S2.GetComponent<UITexture>().color; 
			myColor.a = 0.0f; 
			S2.GetComponent<UITexture>().color = myColor;
		}
		
		if(PlayerPrefs.GetInt("MuteMusic")==1 && num==3){
			myColor = S3.GetComponent<UITexture>().color; 
			myColor.a = 1.0f; 
			S3.GetComponent<UITexture>().color = myColor;
		}
		else if(PlayerPrefs.GetInt("MuteMusic")==0 && num==3){
			myColor = S3.GetComponent<UITexture>().color; 
			myColor.a = 0.0f; 
			S3.GetComponent<UITexture>().color = myColor;
		}
	}

	
	/// <summary>
	/// Loads the named scene additively without blocking; the coroutine resumes once loading has
	/// finished, then logs.
	/// </summary>
	IEnumerator LoadingLevel(string Name) 
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
		yield return async;
		Debug.Log("Loading complete");
	}	
	
}
