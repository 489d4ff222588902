/*
 * Acts on the end of a level as the shared Save_score flags describe it. A completed level saves
 * scores, counts one more finished level and shows the completion screen; a failed one shows the
 * flash-back screen and arms a click. Update takes that click, clears the car's flashback flag and
 * its stored setting, and advances the tutorial when the tutorial is on. SkipLevel spends a skip,
 * clears both flags, raises current_lvl and starts a load through the loading screen.
 */
using UnityEngine;

public class level_complete : MonoBehaviour
{
	public Save_score saves;
	public GameObject LevelCompleteScreen;
	public GameObject FlashBackScreen;
	public bool CanClick;

	public void ShowGameOverScreen()
	{
		// Completion is checked first, so when both flags are set the flash-back screen is not
		// shown.
		if (saves.level_comp)
		{
			saves.SaveScores();
			saves.TotalFinishedLevels++;
			saves.save_on_android();
			LevelCompleteScreen.SetActive(true);
		}
		else if (saves.level_failed)
		{
			FlashBackScreen.SetActive(true);
			CanClick = true;
		}
	}

	//A click on the flash-back screen ends an active flashback; the tutorial's step 5 waits for it
	void Update()
	{
		if (CanClick && FlashBackScreen.activeSelf && Input.GetMouseButtonDown(0))
		{
			MainCarScript MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
			if (MCS.ActivateFlashBack)
			{
				FlashBackScreen.SetActive(false);
				CanClick = false;
				MCS.ActivateFlashBack = false;
				PlayerPrefs.SetInt("ActivateFlashBack", 0);
				if (saves.Tutorial)
				{
					GameObject.Find("NGUI_Tutorial").GetComponent<TutorialScript>().NextTutorial();
				}
			}
		}
	}

	//Use one skip and go on to the next level
	public void SkipLevel()
	{
		saves.AddSkip(-1);
		saves.SkippingLevel();
		saves.level_comp = false;
		saves.level_failed = false;
		saves.current_lvl = saves.current_lvl + 1;
		PlayerPrefs.SetInt("current_lvl", saves.current_lvl);

		PlayerPrefs.SetString("PreviousScene", Application.loadedLevelName);
		PlayerPrefs.SetInt("LoadSceneNumber", 4);
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().LoadSceneFunction();
	}
}
