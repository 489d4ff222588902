/*
 * Shows Unity Ads rewarded videos and runs a stored callback when one completes. The component
 * registers itself as a static instance and survives scene loads. Reward is the default callback
 * and acts on the "SupersonicReward" PlayerPrefs value: 1 skips to the next level, 2 adds 1000
 * money, and any other value does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoAdHandler : MonoBehaviour 
{
	public static VideoAdHandler instance;
	
	/// <summary>
	/// Holds a single callback, so a second ShowAdvertisement call before the first video completes
	/// replaces it.
	/// </summary>
	System.Action callBack;
   	public Save_score saves;


    private void OnEnable()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    { 
		Advertisement.Initialize(vg_interstitial.unityAdsid);
    } 

    public void ShowAdvertisement()
    {
		callBack = Reward ;
		UnityAdsHelper.ShowAd("rewardedVideoZone",OnVideoCompleted);
    }

    public void ShowAdvertisement(System.Action cb)
    {
		callBack =  cb;
		UnityAdsHelper.ShowAd("rewardedVideoZone",OnVideoCompleted); 
    }

	private void OnVideoCompleted()
	{
		callBack();
    }
   	
	
	
    public void Reward()
    { 
	  if(PlayerPrefs.GetInt("SupersonicReward") == 1)
	  {
	     saves.SkippingLevel();	  
         saves.level_comp = false;
         saves.level_failed = false;
         saves.current_lvl = saves.current_lvl + 1;  
         PlayerPrefs.SetInt("current_lvl", saves.current_lvl);
         
         PlayerPrefs.SetString("PreviousScene", Application.loadedLevelName);
         PlayerPrefs.SetInt("LoadSceneNumber", 4);
         GameObject BackAndNext = GameObject.Find("NGUI_LoadingUP");
         BackAndNext.GetComponent<LoadingScreen>().LoadSceneFunction();
      }
	  if(PlayerPrefs.GetInt("SupersonicReward") == 2)
	  {
	     saves.AddMoney(1000);	  
		 GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySoundSource.PlayOneShot(GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySound); 
      }
    }
}
