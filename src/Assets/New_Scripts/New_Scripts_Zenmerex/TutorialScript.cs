/*
 * Runs an in-game tutorial as a step machine over six panels, a dim background and control
 * highlights, and sets saves.Pause while a panel is up. NextTutorial advances one step per call,
 * choosing its branch from which panel is active or from tuttim. Update runs the timed and
 * click-driven steps flagged by up1 to up4 and handles the skip button. The flashback step
 * restores the car's health and opens the flashback screen on objects found by name. Finishing
 * clears saves.Tutorial and sets TutorialFinished; skipping clears only Tutorial and deactivates
 * this object.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour 
{
    public Save_score saves;
	  
    public GameObject Tut_1, Tut_2, Tut_3, Tut_4, Tut_5, Tut_6, Tut_bg, SteerLIT, GasLIT, BrakeLIT, GearLIT, CamLIT;
    public GameObject SKIP;
    
    public bool Tut_PutGasGear, Tut_PutGas, Tut_DidChangeCam, Tut_DidFlashback, Tut_DidStar;
    public bool Once;
    /// <summary>
    /// Step number. NextTutorial branches on the values 4, 5 and 6.
    /// </summary>
    public int tuttim;
    /// <summary>
    /// Seconds elapsed in a timed step; it is reset to 0 whenever a step starts or ends.
    /// </summary>
    float tuttim2;
	
	/// <summary>
	/// Step flags polled by Update. up1 and up3 wait more than 2 seconds; up2 and up4 wait for any
	/// mouse press.
	/// </summary>
	bool up1, up2, up3, up4;

    void Start()
    {
        // Start shows Tut_1 and then calls NextTutorial at once, so the Tut_1 branch hides it and
        // the player first sees Tut_2. When the tutorial is off, the component disables itself and
        // Update never runs.
        if (saves.Tutorial)
        {
            Tut_1.SetActive(true);
            saves.Pause = true;
            Tut_bg.SetActive(true);
            NextTutorial();
        }
        else
        {
            enabled = false;
        }
    }

    void Update()
    {
         
		Camera cam = GameObject.Find("UICamera").camera;
        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		// Skipping needs a raycast hit on "SkipTutorial" and is refused while Tut_5 is showing. It
		// resets every flag, panel and highlight, unpauses, and deactivates this object, which
		// stops further Updates. Unlike finishing, it leaves TutorialFinished unchanged.
		if((Input.GetMouseButtonDown(0)) && (Physics.Raycast(ray, out hit)) && (hit.transform.name == "SkipTutorial") && (Tut_5.activeSelf == false)) 
		{
		    
				up1 = false;
				up2 = false;
				up3 = false;
				up4 = false;
				saves.Pause = false;
				Tut_1.SetActive(false); 
				Tut_2.SetActive(false); 
				Tut_3.SetActive(false);
				Tut_4.SetActive(false);
				Tut_5.SetActive(false);
				Tut_6.SetActive(false);
				Tut_bg.SetActive(false);
				GearLIT.GetComponent<UITexture>().enabled = false;
				SteerLIT.GetComponent<UITexture>().enabled = false;
				GasLIT.GetComponent<UITexture>().enabled = false;
				BrakeLIT.GetComponent<UITexture>().enabled = false; 
				CamLIT.GetComponent<UITexture>().enabled = false;
				tuttim = 0;
				tuttim2 = 0;
				saves.Tutorial = false;
				gameObject.SetActive(false);
				 
			 
		} 
		
		
		if(up1)
        {
            
			tuttim2 += Time.deltaTime;
   
			// After more than 2 seconds of play, the game pauses and shows the camera step with
			// its highlight.
			if(tuttim2 > 2)
			{
				up1 = false;
				saves.Pause = true;
				Tut_bg.SetActive(true);
				tuttim = 3 ;
				tuttim2 = 0;
				Tut_3.SetActive(true);
				CamLIT.GetComponent<UITexture>().enabled = true;
			}
		}
		
		if(up2)
		{
			// Any press anywhere ends this step, with no raycast needed, and starts the 2-second
			// wait before the flashback step.
			if((Input.GetMouseButtonDown(0)))
			{
				up2 = false;
				saves.Pause = false;
				Tut_bg.SetActive(false);
				tuttim2 = 0;
				Tut_4.SetActive(false);
				up3 = true;
			}
		}
		
		if(up3)
		{
			
			tuttim2 += Time.deltaTime;
   
			if(tuttim2 > 2)
			{
				// The skip button is hidden here, and the skip check already ignores Tut_5, so
				// from this point the tutorial can only be finished.
				SKIP.SetActive(false);
				up3 = false;
				saves.Pause = true;
				Tut_bg.SetActive(true);
				tuttim = 5;
				tuttim2 = 0;
				Tut_5.SetActive(true);
				// Refills TempCar's ParkingSpot health to its original value before the flashback
				// screen opens. Objects named "Car" and "UI Root" must exist, or these lines
				// throw.
				GameObject CarCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
		        CarCar.GetComponent<ParkingSpot>().HealthAmmount = CarCar.GetComponent<ParkingSpot>().HealthOriginal;
                CarCar.GetComponent<ParkingSpot>().ChangeHealthBarWidth(123456);
								
				CarCar = GameObject.Find("Car");
				CarCar.GetComponent<MainCarScript>().ActivateFlashBack = true;                 
                // Flashback is switched on both in MainCarScript and in PlayerPrefs, and
                // level_failed is cleared.
                PlayerPrefs.SetInt("ActivateFlashBack", 1);
                saves.level_failed = false;
                
                GameObject Head = GameObject.Find("UI Root");
                Head.GetComponent<level_complete>().FlashBackScreen.SetActive(true); 
                Head.GetComponent<level_complete>().CanClick = true;
				 
				saves.FlashBackUsed = true;
			}
		}

        if(up4)
        {
            if ((Input.GetMouseButtonDown(0)))
            {
                // Reaches the same end state as NextTutorial's tuttim 6 branch.
                up4 = false;
                saves.Pause = false;
                Tut_6.SetActive(false);
                Tut_bg.SetActive(false);
                GearLIT.GetComponent<UITexture>().enabled = false;
                tuttim = 0;
                tuttim2 = 0;
                saves.Tutorial = false;
				saves.TutorialFinished = true;
            }
        }
         
    } 

    public void NextTutorial()
    {
		SKIP.SetActive(true);
		// NextTutorial unpauses first; only the branches that show a panel set Pause back to true.
		saves.Pause = false;
		if(Tut_1.activeSelf == true)
        {
            saves.Pause = true;
            Tut_1.SetActive(false);
            Tut_2.SetActive(true);
			Tut_bg.SetActive(true);
			tuttim = 1;
			GearLIT.GetComponent<UITexture>().enabled = false;
			SteerLIT.GetComponent<UITexture>().enabled = true;
			GasLIT.GetComponent<UITexture>().enabled = true;
			BrakeLIT.GetComponent<UITexture>().enabled = true; 
		}
		else if(Tut_2.activeSelf == true)
		{
			Tut_2.SetActive(false);
			Tut_bg.SetActive(false);
			tuttim = 2;
			up1 = true;
			SteerLIT.GetComponent<UITexture>().enabled = false;
			GasLIT.GetComponent<UITexture>().enabled = false;
			BrakeLIT.GetComponent<UITexture>().enabled = false;
		} 
		else if(Tut_3.activeSelf == true)
		{ 
			tuttim = 4;
            Tut_3.SetActive(false);
            Tut_bg.SetActive(false);
            CamLIT.GetComponent<UITexture>().enabled = false;
		} 
		else if(tuttim == 4)
		{
			saves.Pause = true;
			Tut_bg.SetActive(true);
			Tut_4.SetActive(true);
			up2 = true;
		} 
		else if(tuttim == 5)
		{
			Tut_5.SetActive(false);
            Tut_bg.SetActive(false);
            tuttim = 6;
		}
        else if(tuttim == 6)
        {
            up4 = false;
            saves.Pause = false;
            Tut_6.SetActive(false);
            Tut_bg.SetActive(false);
            GearLIT.GetComponent<UITexture>().enabled = false;
            tuttim = 0;
            tuttim2 = 0;
            saves.Tutorial = false;
			saves.TutorialFinished = true;
        }
         
    }
}
