/*
 * Animates a two-panel shutter over an NGUI panel and picks the next scene from the PlayerPrefs
 * integer LoadSceneNumber. FixedUpdate acts on the private flags Closing, Opening and FadeLine. A
 * close slides the upper and lower textures together, fades in the child "Line" texture, then
 * calls LoadSceneFunction. An open first fades the line out, then slides the panels apart and
 * hides them. Other screens write LoadSceneNumber and call OpenClose(2), which loads the chosen
 * scene at once.
 */
using UnityEngine;

using SidarLoadingScreen;

public class LoadingScreen : MonoBehaviour {
	
	public AudioClip TransitionSound;
	public AudioSource TransitionSoundSource;
	private bool set0;
	private bool setlightout;
	private bool setlighton;
	private GameObject flareshow;
	
	/// <summary>
	/// Attaches a non-looping source to the main camera. Volume starts at 0, so the Play() here is
	/// silent; the transition branches raise it to 0.5 before each PlayOneShot.
	/// </summary>
	private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f) {
	   	 AudioSource newSource = Camera.main.gameObject.AddComponent< AudioSource >();
	   	 newSource.clip = clip;
	   	 newSource.volume = 0;
	   	 newSource.loop = false;
	   	 newSource.Play();
	   	 newSource.minDistance = 5;
	   	 newSource.dopplerLevel = 0;	   	 
	  	 return newSource;
	}

	void Start () {
		
		// The flare camera stays hidden while the shutter is up and is re-enabled once, when an
		// open finishes.
		if (GameObject.Find("FlareCamera")){
			flareshow = GameObject.Find ("FlareCamera");
			flareshow.camera.enabled = false;
		}
		
		TransitionSoundSource = SetUpEngineAudioSource(TransitionSound, 0.5f);
		
		SetPositionAndSize();
		if (Application.loadedLevelName != "GameLevel" && Application.loadedLevelName != "GameLevel2"){
			OpenClose(1);
		}
	}
	
	/// <summary>
	/// The stopping positions equal the laid-out panel positions, so a close ends with the panels
	/// snapped back to y 227 and -234. Because Start calls this, these values replace the field
	/// defaults of 225.
	/// </summary>
	public void SetPositionAndSize(){
		UpperScreen.transform.localPosition = new Vector3(0, 227, 0);
		UpperScreen.GetComponent<UITexture>().height = 443;
		LowerScreen.transform.localPosition = new Vector3(0, -234, 0);
		LowerScreen.GetComponent<UITexture>().height = 443;
		
		GameObject LineC = transform.Find("Line").gameObject;
		LineC.GetComponent<UITexture>().height = 100;
		
		UpperScreenStoppingPosition = 227;
		LowerScreenStoppingPosition = -234;
	}
	
	public void OpenClose(int num){
		if (num==2){
			LoadSceneFunction();			
		}
	}
	
	public GameObject UpperScreen;
	public GameObject LowerScreen;
	bool Closing, Opening, PlayOneSound, FadeLine, LineDone;
	float Speed = 16f;
	int UpperScreenStoppingPosition = 225, LowerScreenStoppingPosition = 225;
	
	void FixedUpdate(){
		// The open phase needs LineDone, so the line fade-out runs first. Each fixed step moves
		// the panels 16 units apart. From y 227 the upper panel passes 920 after 44 steps (227 +
		// 44 × 16 = 931); it is then clamped, both textures and the panel are hidden, and the
		// flare camera comes back once.
		if (LineDone && Opening){
			if (PlayOneSound) { PlayOneSound = false; TransitionSoundSource.volume = 0.5f; TransitionSoundSource.PlayOneShot(TransitionSound); }
			LowerScreen.GetComponent<UITexture>().enabled = true;
			UpperScreen.GetComponent<UITexture>().enabled = true;
			if (this.transform.GetComponent<UIPanel>() != null){ this.transform.GetComponent<UIPanel>().enabled = true; }
			UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y + Speed, -1);
			LowerScreen.transform.localPosition = new Vector3(0, LowerScreen.transform.localPosition.y - Speed, -1);
			
			if (UpperScreen.transform.localPosition.y > 920){
				UpperScreen.transform.localPosition = new Vector3(0, 920, -1);
				LowerScreen.GetComponent<UITexture>().enabled = false;
				UpperScreen.GetComponent<UITexture>().enabled = false;
				if (this.transform.GetComponent<UIPanel>() != null){ this.transform.GetComponent<UIPanel>().enabled = false; }
				if (!setlighton) { if (flareshow!=null){ flareshow.camera.enabled = true; } setlighton = true; }
				Opening = false;
			}
		}
		if (Closing && !FadeLine){
			if (this.transform.GetComponent<UIPanel>() != null){ this.transform.GetComponent<UIPanel>().enabled = true; }
			LowerScreen.GetComponent<UITexture>().enabled = true;
			UpperScreen.GetComponent<UITexture>().enabled = true;
			if (!setlightout) { if (flareshow!=null){ flareshow.camera.enabled = false; } setlightout = true; }
			if (PlayOneSound) { PlayOneSound = false; TransitionSoundSource.volume = 0.5f; TransitionSoundSource.PlayOneShot(TransitionSound); }
			UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y - Speed, -1);
			LowerScreen.transform.localPosition = new Vector3(0, LowerScreen.transform.localPosition.y + Speed, -1);
			
			// Only the upper panel is tested. Both panels are then snapped to their stopping
			// positions, which removes the overshoot of up to one 16-unit step.
			if (UpperScreen.transform.localPosition.y < UpperScreenStoppingPosition){
				UpperScreen.transform.localPosition = new Vector3(0, UpperScreenStoppingPosition, -1);
				LowerScreen.transform.localPosition = new Vector3(0, LowerScreenStoppingPosition, -1);
				FadeLine = true;
			}
		}
		
		// Alpha moves 0.04 per fixed step, so a full fade takes about 25 steps. Opening is checked
		// first, so with both flags set the line fades out. A close instead fades it in and
		// triggers the scene load when alpha reaches 1.
		if (FadeLine){
			GameObject Line = transform.Find("Line").gameObject;
			if (this.transform.GetComponent<UIPanel>() != null){ this.transform.GetComponent<UIPanel>().enabled = true; }
			Line.GetComponent<UITexture>().enabled = true;
			Color c = Line.GetComponent<UITexture>().color;	
			if (Opening) { 
				c.a -= 0.04f;
				Line.GetComponent<UITexture>().color = c;
				if (Line.GetComponent<UITexture>().color.a <= 0){
					LineDone = true;
					FadeLine = false;
					Line.GetComponent<UITexture>().enabled = false;
				}
			}else if (Closing) {
				c.a += 0.04f;
				Line.GetComponent<UITexture>().color = c;
				if (Line.GetComponent<UITexture>().color.a >= 1){
					LineDone = true;
					FadeLine = false;
					LoadSceneFunction();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the SidarLoadingScreen overlay, then maps LoadSceneNumber 1 to 9 to a scene. The value
	/// 4 returns to the scene name stored under PreviousScene, and any other value shows the
	/// overlay without loading anything.
	/// </summary>
	public void LoadSceneFunction(){
		SidarLoadingScreen.LoadingScreen.Instance.ShowLoadingScreen();
		if (PlayerPrefs.GetInt("LoadSceneNumber") == 1){
			Application.LoadLevel ("CustomizeMenu");
		}else if (PlayerPrefs.GetInt("LoadSceneNumber") == 2){
			Application.LoadLevel ("level_selection");
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 3){
			Application.LoadLevel ("GameLevel"); 
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 4){
			Application.LoadLevel (PlayerPrefs.GetString("PreviousScene"));
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 5){
			Application.LoadLevel ("menu");
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 6){
			Application.LoadLevel ("Shop");
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 7){
			Application.LoadLevel ("GameLevel2");
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 8){
			Application.LoadLevel ("GameLevel3");
		}else if(PlayerPrefs.GetInt("LoadSceneNumber") == 9){
			Application.LoadLevel ("GameLevel4");
		}
	}
}
