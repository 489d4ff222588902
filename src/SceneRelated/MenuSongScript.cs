using UnityEngine;

public class MenuSongScript : MonoBehaviour {

	public AudioClip MenuSong;
	public AudioClip GameSong;

	public AudioSource MenuSongSoundSource;
	public AudioSource GameSongSoundSource;

	public float ran;
	int tt = 0;

	void Awake(){
		// Identifies this instance; Start compares it with the one found as "MenuSong" to tell if
		// this is a copy.
		ran = Random.Range(0, 100000);	//A RANDOM NUMBER
		//don't destroy this gameobject! we want to listen to it always
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(MenuSongSoundSource);
	}

	void Start () {
		//check if this is the only copy of MenuSong
		if (GameObject.Find ("MenuSong").GetComponent<MenuSongScript>().ran != ran) {
			Destroy(gameObject);
		}

		//Add an audio source and assign the clip we want to play
		MenuSongSoundSource = gameObject.AddComponent<AudioSource> ();
		MenuSongSoundSource.clip = MenuSong;
		// Starts silent; Update sets the real volume once its frame counter runs over.
		MenuSongSoundSource.volume = 0;
		MenuSongSoundSource.loop = true;
		MenuSongSoundSource.Play ();
		MenuSongSoundSource.minDistance = 5f;
		MenuSongSoundSource.dopplerLevel = 0.0f;

		//repeat for levels music!
		//Add an audio source and assign the clip we want to play
		GameSongSoundSource = gameObject.AddComponent<AudioSource> ();
		GameSongSoundSource.clip = GameSong;
		GameSongSoundSource.volume = 0;
		GameSongSoundSource.loop = true;
		// Both tracks always play and loop; switching between menu and game music is done by
		// volume alone.
		GameSongSoundSource.Play ();
		GameSongSoundSource.minDistance = 5f;
		GameSongSoundSource.dopplerLevel = 0.0f;
	}

	void Update(){

		// After a scene change, the camera follow and the volume can lag by up to seven frames.
		if (tt > 5) {//every seven frames
			tt = 0;
			//move the object along with the camera position to give a 3d effect!
			transform.position = Camera.main.transform.position;

			// In loading scenes both volumes keep their last values.
			if(Application.loadedLevelName != "LoadingScene" &&			//don't want to decrease volume
				Application.loadedLevelName != "LoadingScene_Empty" &&	//on these scenes cause they are
				Application.loadedLevelName != "LoadingSceneUp"){		//loading scenes before the game

				//if user is in level, use low volume for menu music
				if (Application.loadedLevelName == "GameLevel" || Application.loadedLevelName == "GameLevel2"|| Application.loadedLevelName == "GameLevel3"|| Application.loadedLevelName == "GameLevel4") {
					// A missing MuteMusic key reads as 0, so music plays unless muting was saved.
					if(PlayerPrefs.GetInt("MuteMusic")==1){
						MenuSongSoundSource.volume = 0;
						GameSongSoundSource.volume = 0;
					}else{
						MenuSongSoundSource.volume = 0.0f;
						GameSongSoundSource.volume = .2f;
					}
				}else{
					if(PlayerPrefs.GetInt("MuteMusic")==1){
						MenuSongSoundSource.volume = 0;
						GameSongSoundSource.volume = 0;
					}else{
						MenuSongSoundSource.volume = .5f;
						GameSongSoundSource.volume = 0.0f;
					}
				}
			}
		}else{
			tt++;
		}
	}
}
