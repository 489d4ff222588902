using UnityEngine;

public class MenuSettings : MonoBehaviour {

	/// <summary>
	/// Serializable so Unity shows this nested class in the Inspector.
	/// </summary>
	[System.Serializable]
	public class GModes{
		public bool Nothing = false;
		public string _0 = "Text";
	}

	[System.Serializable]
	public class StartingVehicle{
		public int[] v = new int[3]{0,0,0};
	}

	/// <summary>
	/// The _N strings only label the flag below them in the Inspector.
	/// </summary>
	public string _0 = "If the game has a garage to choose cars etc";
	public bool HasGarage;

	public string _1 = "Play a level before going to other scene.";
	public bool StartLevelFirst;

	public string _2 = "if StartLevelFirst continue to play after level 1";
	public string _2_1 = "otherwise it goes to garage or levelselect.";
	public bool ContinueAfterFristLevel= false;

	public string _3 = "Use 2d NGUI text Tutorial [text on screen]";
	public bool UseTextTutorial;

	public string _4 = "No Level Selection And Random levels";
	public bool RandomLevels = false;

	public string _5 = "Use Google Services";
	public bool UseGoogleServices;

	[SerializeField] GModes GameModes;


	// Initializing Variables
	void Awake () {
		// Only the object found first under this name is kept. Destroy takes effect at the end of
		// the frame, so the lines below still run for a copy.
		if(GameObject.Find("MENU_SETTINGS") != gameObject){ //if another one exist eg. because we are back in play
			//or because the user came from another level so basically a copy
			Destroy(gameObject);							//so this copy will be removed
		}
		DontDestroyOnLoad(transform.gameObject);			//dont destroy on load
		SetAllVariables();									//set all variables
	}

	void SetAllVariables(){
	}

}
