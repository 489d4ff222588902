/*
 * Drives a shop screen by raycasting mouse clicks through the UI camera and matching the name of
 * the object hit. Each frame it copies the saved flashback and skip-level counts from the shared
 * Save_score into two labels. A click on an Item_N object plays a buy sound and starts a Unibiller
 * purchase with that slot's product ID; items 1 to 6 also store an amount under the "salecoins"
 * PlayerPrefs key first. Escape and the back button both store a scene number and ask the
 * LoadingScreen to change scene. Start has to run before any click, because it creates the two
 * audio sources the handlers play through.
 */
using UnityEngine;
using System.Collections;

public class ShopScript : MonoBehaviour 
{ 
    /// <summary>
    /// Shared save object that supplies Money, Bought_FlashBack and Bought_SkipLevel for the
    /// labels. It must be assigned in the Inspector, or every Update throws a
    /// NullReferenceException.
    /// </summary>
    public Save_score saves;

    /// <summary>
    /// Product IDs passed to Unibiller.initiatePurchase, one for each Item_N object name.
    /// </summary>
    public string Item_1_IapID, Item_2_IapID, Item_3_IapID, Item_4_IapID, Item_5_IapID, Item_6_IapID, Item_7_IapID, Item_8_IapID;

    /// <summary>
    /// Labels whose text is overwritten every frame with the flashback and skip-level counts.
    /// </summary>
    public GameObject FBA, SLA;
    GameObject MoneyLabel;

    public AudioClip ClickSound, BuySound, TransitionSound;
    public AudioSource ClickSoundSource, BuySoundSource;

    /// <summary>
    /// Each call adds another AudioSource to the main camera's object instead of reusing one. A
    /// camera tagged MainCamera must exist, or Camera.main is null and this throws.
    /// </summary>
    AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
    {
        // create the new audio source component on the game object and set up its properties
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = vol;
        source.loop = false;
        source.minDistance = 5;
        source.dopplerLevel = 0;
        return source;
    }

    void Start()
    {
        ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
        BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);

        // The label is looked up by name here and again after each click, so an object named
        // exactly "MoneyLabel" must exist in the scene.
        MoneyLabel = GameObject.Find("MoneyLabel");
        MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
    }
  
    void Update()
	{ 
        // Escape takes the same path as the BackButton click below.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
  	        ClickSoundSource.PlayOneShot(ClickSound);
            
			PlayerPrefs.SetInt("LoadSceneNumber", 5);
            GameObject BackAndNext = GameObject.Find("NGUI_LoadingUP");
            BackAndNext.GetComponent<LoadingScreen>().OpenClose(2);
          
            MoneyLabel = GameObject.Find("MoneyLabel");
            MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
        }
         
        // The camera lookup, the ray and the two label writes happen every frame, even without a
        // click, so "UICamera" must be findable at all times.
        Camera cam = GameObject.Find("UICamera").camera;
        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
         
        FBA.GetComponent<UILabel>().text = saves.Bought_FlashBack.ToString();
        SLA.GetComponent<UILabel>().text = saves.Bought_SkipLevel.ToString();
		
        // Physics.Raycast reports only the nearest collider, so an item behind another collider
        // cannot be clicked.
        if ((Input.GetMouseButtonDown(0)) && (Physics.Raycast(ray, out hit)))
        {
            // These name checks are separate ifs, but a hit object has one name, so at most one
            // branch runs per click.
            if (hit.transform.name == "more_btn")
            {
			    ClickSoundSource.PlayOneShot(ClickSound);
                saves.more_games_fun();
            }
			
			if (hit.transform.name == "BackButton")
            {
			    ClickSoundSource.PlayOneShot(ClickSound);
                PlayerPrefs.SetInt("LoadSceneNumber", 5);
                GameObject BackAndNext = GameObject.Find("NGUI_LoadingUP");
                 BackAndNext.GetComponent<LoadingScreen>().OpenClose(2);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                 MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }
 
 
  
            if (hit.transform.name == "Item_1")
            {
			    BuySoundSource.PlayOneShot(BuySound); 
                // The amount is stored before initiatePurchase is called, so it is already in
                // PlayerPrefs when the purchase starts; each of items 1 to 6 writes its own
                // amount.
                PlayerPrefs.SetInt("salecoins", 20000);
                Unibiller.initiatePurchase(Item_1_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                // The label shows saves.Money as it stands right after initiatePurchase returns.
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }

            if (hit.transform.name == "Item_2")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                PlayerPrefs.SetInt("salecoins", 40000);
                Unibiller.initiatePurchase(Item_2_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }

            if (hit.transform.name == "Item_3")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                PlayerPrefs.SetInt("salecoins", 100000);
                Unibiller.initiatePurchase(Item_3_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }

            if (hit.transform.name == "Item_4")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                PlayerPrefs.SetInt("salecoins", 260000);
                Unibiller.initiatePurchase(Item_4_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }

            if (hit.transform.name == "Item_5")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                PlayerPrefs.SetInt("salecoins", 1060000);
                Unibiller.initiatePurchase(Item_5_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }

            if (hit.transform.name == "Item_6")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                PlayerPrefs.SetInt("salecoins", 650000);
                Unibiller.initiatePurchase(Item_6_IapID);
                
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }
			
			if (hit.transform.name == "Item_7")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                Unibiller.initiatePurchase(Item_7_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }
			
			if (hit.transform.name == "Item_8")
            {
			    BuySoundSource.PlayOneShot(BuySound);  
                Unibiller.initiatePurchase(Item_8_IapID);
               
                MoneyLabel = GameObject.Find("MoneyLabel");
                MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
            }
        
        }
    }

    /// <summary>
    /// Coroutine that loads the named scene additively, which keeps the current scene's objects,
    /// and logs once the async load has finished. It runs only if started with StartCoroutine.
    /// </summary>
    IEnumerator LoadingLevel(string Name)
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
        yield return async;
        Debug.Log("Loading complete");
    }
     
}
