/*
 * Runs a wheel-of-fortune spin. The wheel unlocks on a new day of year or after ten collected
 * stars, and a click on it starts a spin that lights one piece at a time, slows down, and awards
 * the prize of the piece it stops on. Update only handles the click; FixedUpdate drives the spin,
 * the prize delay and the blinking stars, which all share one StarTimer. Piece timings and piece
 * objects are read by reflection from field names, so those public fields must keep their names.
 * saves.save_on_android is called as each spin starts.
 */
using UnityEngine;

public class WheelOfFortune : MonoBehaviour 
{
    public Save_score saves;
    public GameObject Stars_1, Stars_2, Stars_3;

    float RotatingTimer, StarTimer, BackTim; 
    bool Spinning, Finished;
    public bool AllowSpin;
    
    /// <summary>
    /// Must not exceed 10, because RotateNow looks up WheelPiece_1 to WheelPiece_N by name and no
    /// eleventh field exists.
    /// </summary>
    public int TotalPieces = 10;

    [HideInInspector]
    public GameObject WheelPiece_1, WheelPiece_2, WheelPiece_3, WheelPiece_4, WheelPiece_5, WheelPiece_6, WheelPiece_7, WheelPiece_8, WheelPiece_9, WheelPiece_10;
 
    /// <summary>
    /// Base seconds each piece stays lit, divided by the current speed. The value is read by
    /// reflection as "Piece_" + N + "_HoldingTime".
    /// </summary>
    public float Piece_1_HoldingTime = 0.2f, Piece_2_HoldingTime = 0.2f, Piece_3_HoldingTime = 0.2f, Piece_4_HoldingTime = 0.2f, Piece_5_HoldingTime = 0.2f, Piece_6_HoldingTime = 0.2f, Piece_7_HoldingTime = 0.2f, Piece_8_HoldingTime = 0.2f, Piece_9_HoldingTime = 0.2f, Piece_10_HoldingTime = 0.2f;
    public float RotatingSpeed = 1;
    /// <summary>
    /// Amount subtracted from RotatingSpeed on every FixedUpdate during a spin.
    /// </summary>
    float RotatingSpeedDecrease = 1; 
    /// <summary>
    /// 1-based index of the lit piece, which CheckPrice maps to a prize.
    /// </summary>
    int ActivatedPiece = 1;

    public AudioClip WheelOfFortuneSound, WheelOfFortuneFinishSound; 
    public AudioSource WheelOfFortuneSource;

    /// <summary>
    /// Each call adds another AudioSource to the main camera's object. The volume set here is
    /// overwritten before every play.
    /// </summary>
    AudioSource SetUpEngineAudioSource(AudioClip clip)
    {
        // create the new audio source component on the game object and set up its properties
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = 0.5f;
        source.loop = false;
        source.minDistance = 5;
        source.dopplerLevel = 0;
        return source;
    }
	
    void Start()
    {
        WheelOfFortuneSource = SetUpEngineAudioSource(WheelOfFortuneSound);
        ReturnToPos();
        AllowSpin = false;
        // PlayerPrefs.GetInt returns 0 for a missing key and DayOfYear runs from 1 to 366, so the
        // first run always allows a spin. Turning on Stars_1 starts the blinking cycle that
        // FixedUpdate keeps going.
        if ((PlayerPrefs.GetInt("LastDayOfSpin") != System.DateTime.Now.DayOfYear) || (saves.StarsCollectedForFreeSpin >= 10))
        {
            PlayerPrefs.SetInt("LastDayOfSpin", System.DateTime.Now.DayOfYear);
            AllowSpin = true; 
            Stars_1.SetActive(true);
        }  

        // Children must be named Piece_1 to Piece_10, or Find returns null and these lines throw.
        WheelPiece_1 = transform.Find("Piece_1").gameObject;
        WheelPiece_2 = transform.Find("Piece_2").gameObject;
        WheelPiece_3 = transform.Find("Piece_3").gameObject;
        WheelPiece_4 = transform.Find("Piece_4").gameObject;
        WheelPiece_5 = transform.Find("Piece_5").gameObject;
        WheelPiece_6 = transform.Find("Piece_6").gameObject;
        WheelPiece_7 = transform.Find("Piece_7").gameObject;
        WheelPiece_8 = transform.Find("Piece_8").gameObject;
        WheelPiece_9 = transform.Find("Piece_9").gameObject;
        WheelPiece_10 = transform.Find("Piece_10").gameObject;
    }
 
    void StartSpin()
    {
        RotatingTimer = 0;
        ActivatedPiece = 1;
        // Example: a speed of 4.5 with a decrease of 0.007 drops below zero after 643 fixed steps,
        // about 12.9 s at 50 steps per second. The two ranges give roughly 334 to 1200 steps.
        RotatingSpeed = Random.Range(3.0f, 6.0f);
        RotatingSpeedDecrease = Random.Range(0.005f, 0.009f);
        // The star count is cleared and saved before any prize is awarded.
        saves.StarsCollectedForFreeSpin = 0;
        saves.save_on_android();
        Spinning = true;
    }

    void StopSpin()
    {
		// The finish sound plays at full volume; RotateNow sets the volume back to 0.4 for the
		// tick sounds.
		WheelOfFortuneSource.volume = 1.0f;
        WheelOfFortuneSource.PlayOneShot(WheelOfFortuneFinishSound);
        Spinning = false;
        CheckPrice();
        Finished = true;
    } 

    void Update()
    {
        if (AllowSpin)
        {
            Camera cam = GameObject.Find("UICamera").camera;
            RaycastHit hit;
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            if ((Input.GetMouseButtonDown(0)) && (Physics.Raycast(ray, out hit)) && (hit.transform.name == "WheelOfFortune"))
            {
                // AllowSpin is cleared before StartSpin, so a second click during the spin cannot
                // restart it.
                AllowSpin = false;
                StartSpin();
            }
        }
    }

    void FixedUpdate()
    {
        // After a spin, the stars blink every 0.25 s for 6 s, then the wheel returns. ReturnToPos
        // hides all three stars, which stops the cycle, since each branch needs one star already
        // active.
        if(Finished)
        {
            BackTim = BackTim + Time.deltaTime; 
            if (BackTim > 6)
            {
                BackTim = 0; 
                Finished = false;
                ReturnToPos();
            }
            StarTimer = StarTimer + Time.deltaTime;
			
            if (StarTimer > 0.25f)
            {
                StarTimer = 0;
                if (Stars_1.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_2.SetActive(true);
                    Stars_3.SetActive(false);
                }
                else if (Stars_2.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_3.SetActive(true);
                    Stars_2.SetActive(false);
                }
                else if (Stars_3.activeSelf == true)
                {
                    Stars_2.SetActive(false);
                    Stars_1.SetActive(true);
                    Stars_3.SetActive(false);
                }
            }
        }

        if (AllowSpin)
        {
            StarTimer = StarTimer + Time.deltaTime;
            if (StarTimer > 0.5f)
            {
                StarTimer = 0;
                if (Stars_1.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_2.SetActive(true);
                    Stars_3.SetActive(false);
                }
                else if (Stars_2.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_3.SetActive(true);
                    Stars_2.SetActive(false);
                }
                else if (Stars_3.activeSelf == true)
                {
                    Stars_2.SetActive(false);
                    Stars_1.SetActive(true);
                    Stars_3.SetActive(false);
                }
            }
        }
         
        if (Spinning)
        {
            // The wheel is re-centred and scaled up on every fixed step while spinning;
            // ReturnToPos puts it back.
            transform.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
            transform.parent.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 0.05f);
            transform.localPosition = new Vector3(0,0,0);
            transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			
            RotatingTimer = RotatingTimer + Time.deltaTime;
            // Example: a hold time of 0.2 at speed 4 moves on after 0.05 s, and at speed 0.5 after
            // 0.4 s, so the light slows as the speed falls.
            if (RotatingTimer > (float)this.GetType().GetField("Piece_" + ActivatedPiece + "_HoldingTime").GetValue(this) / RotatingSpeed)
            {
                RotatingTimer = 0;
                RotateNow();
            }

            // The decrement is applied per fixed step, not per second, so the spin length depends
            // on the fixed timestep.
            RotatingSpeed = RotatingSpeed - RotatingSpeedDecrease;
            if (RotatingSpeed < 0)
            {
                RotatingSpeed = 0;
                // The prize comes from the piece lit at this moment. StopSpin clears Spinning, so
                // the division above does not run again.
                StopSpin();
            }

            StarTimer = StarTimer + Time.deltaTime;
            if (StarTimer > 0.25f)
            {
                StarTimer = 0;
                if (Stars_1.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_2.SetActive(true);
                    Stars_3.SetActive(false);
                }
                else if (Stars_2.activeSelf == true)
                {
                    Stars_1.SetActive(false);
                    Stars_3.SetActive(true);
                    Stars_2.SetActive(false);
                }
                else if (Stars_3.activeSelf == true)
                {
                    Stars_2.SetActive(false);
                    Stars_1.SetActive(true);
                    Stars_3.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Puts the wheel back in the bottom-right corner at half scale, with all stars hidden.
    /// </summary>
    void ReturnToPos()
    {
        transform.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomRight;
        transform.localPosition = new Vector3(-141, 296, 0);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Stars_1.SetActive(false);
        Stars_2.SetActive(false);
        Stars_3.SetActive(false);
    }

    void RotateNow()
    {
		WheelOfFortuneSource.volume = 0.4f;
        WheelOfFortuneSource.PlayOneShot(WheelOfFortuneSound);  
        // Wraps from TotalPieces back to 1; with the default of 10, piece 10 is followed by piece
        // 1.
        ActivatedPiece = ActivatedPiece + 1;
        if (ActivatedPiece > TotalPieces)
        {
            ActivatedPiece = 1;
        }
        for(int i = 1; i <= TotalPieces; i++)
        {
            // Only the lit piece is left active. A missing field makes GetField return null, and
            // GetValue then throws.
            GameObject IdNeeded = (GameObject)this.GetType().GetField("WheelPiece_" + i).GetValue(this);
                if (i == ActivatedPiece)
                {
                    IdNeeded.SetActive(true); 
                }else{
                    IdNeeded.SetActive(false);
                }
        }
    }


    public void CheckPrice()
    { 
        // Prize table: pieces 1, 3, 4, 6, 7, 8 and 9 add 200, 150, 50, 500, 1000, 100 and 10
        // money. Piece 2 adds a flashback, piece 5 adds a skip and a flashback, and piece 10 adds
        // a skip.
        if(ActivatedPiece == 1)
        { 
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(200);
        }
        if(ActivatedPiece == 2)
        {
            Debug.Log("Price: " + ActivatedPiece); 
            saves.AddFlashBack(1);
        }
        if(ActivatedPiece == 3)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(150);
        }
        if(ActivatedPiece == 4)
        {
            Debug.Log("Price: " + ActivatedPiece); 
            saves.AddMoney(50); 
        }
        if(ActivatedPiece == 5)
        {
            Debug.Log("Price: " + ActivatedPiece); 
            saves.AddSkip(1); 
            saves.AddFlashBack(1);
        }
        if(ActivatedPiece == 6)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(500);
        }
        if(ActivatedPiece == 7)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(1000);
        }
        if(ActivatedPiece == 8)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(100);
        }
        if(ActivatedPiece == 9)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddMoney(10);
        }
        if(ActivatedPiece == 10)
        {
            Debug.Log("Price: " + ActivatedPiece);
            saves.AddSkip(1);
        }

        // The shared money label is refreshed after every prize, including prizes that give no
        // money.
        GameObject MoneyLabel = GameObject.Find("MoneyLabel");
        MoneyLabel.GetComponent<UILabel>().text = saves.Money.ToString();
    }
}
