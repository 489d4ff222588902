using UnityEngine;

/// <summary>
/// Turns a drag around this widget into a wheel angle clamped to ±wheelAngleMax, and turns the
/// wheel back to zero once released.
/// </summary>
public class NGUI_Steering : MonoBehaviour
{

	//floats
	public float wheelAngleMax = 500.0f;
	public float speedRotateBack = 1000.0f;
	public float wheelAngleScaledToOne;

	//camera
	public Camera camera;
	
	//references
	private UIWidget uiWidget;

	//variables
	private Vector3 wheelCenter;
    private float wheelAngle;
	private float wheelOldAngle;
	private bool isReset;


    private Vector3 Tend;
    private GameObject HUD;
    private bool isPressed = false; //this variable is used to set IsPressed
    public bool Pressing = false;

	void Start()
	{
        HUD = GameObject.Find("UI Root");
        uiWidget = GetComponent<UIWidget>();
        wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
        log("Widget Center: " + wheelCenter.ToString());
	}

	void Update()
    {
       
        Tend = HUD.GetComponent<HUD_CameraScript>().Tend;

        
        
		if(!isPressed && !isReset) //if the joystick is not pressed, and is not in IsReset (returning to idle position) we will reset it back to center
        {
			resetWheel(); //this just returns the wheel to the center
		}

    }

	
	
	// Touch methods
	private void OnPress(bool isPressed)
	{
		this.isPressed = isPressed;
		// Sets the baseline at press time so the first drag measures change from here rather than
		// from an earlier touch.
		wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
		isReset = false;
	}

	
	private void OnDrag(Vector2 delta)
	{
		if(isPressed) //if we are pressing the Joystick we want to do Steering
        {
			doSteeringCalculations();
			doSteeringWidgetRotation();
		}
	}
	
	
	
	// Calculations
	private void doSteeringCalculations()
	{
		float wheelTouchAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));

        // Within 10 pixels of the centre the touch angle swings wildly, so no change is added
        // there; the baseline at 101 still updates.
        if (Vector2.Distance(new Vector2(Tend.x, Tend.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10.0f) 
        {
			// Vector2.Angle is unsigned (0 to 180 from up), so the side of the centre decides the
			// sign of the change.
			if(Tend.x > wheelCenter.x)
            {
				wheelAngle -= (wheelTouchAngle - wheelOldAngle);
			}
            else
            {
				wheelAngle += (wheelTouchAngle - wheelOldAngle);
			}
		}
		
		if(wheelAngle > wheelAngleMax)
        {
			wheelAngle = wheelAngleMax;
		}

        else if(wheelAngle < -wheelAngleMax)
        {
			wheelAngle = -wheelAngleMax;
		}
		
		wheelOldAngle = wheelTouchAngle;
		log("Wheel Angle: "+wheelAngle);
	}




    private void doSteeringWidgetRotation()
    {
         transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
        
        if(wheelAngle != 0.0f)
        {
            // Example: wheelAngle -250 with max 500 gives 0.5, so the value lies in [-1, 1] with
            // its sign flipped from the rotation.
            wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
        }
        else
        {
            wheelAngleScaledToOne = 0.0f;
        }
           

        log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
    }

	
	
	
	private void resetWheel()
	{
		if(!Mathf.Approximately(0.0f, wheelAngle)) //if the wheelangle is not 0.0f
        {
			
			log("Resetting wheel angle: " + wheelAngle);

            doSteeringWidgetRotation();

			
			// Example: 1000 degrees per second at deltaTime 0.0167 gives a step of about 16.7
			// degrees.
			float steeringStep = speedRotateBack * Time.deltaTime; //increment
			
			// Snaps to zero instead of stepping past it and swinging back.
			if(Mathf.Abs(steeringStep) > Mathf.Abs(wheelAngle)) //if step is > than the angle
            {
				wheelAngle = 0.0f;
			}
            else
            {
				if(wheelAngle > 0.0f) //if wheel angle is positive
                {
					wheelAngle -= steeringStep;
				}
                else //if wheel angle is negative
                {
					wheelAngle += steeringStep;
				}
			}
		}
        else //if the wheel angle is 0, set it to 0 and rotate it
        {
			wheelAngle = 0.0f;
			wheelAngleScaledToOne = 0.0f;
			doSteeringWidgetRotation();
			// Stops Update calling resetWheel again until the next press clears this flag.
			isReset = true;
		}
	}
	
	
	
	public void reset() //reset the values of the script
	{
		wheelAngleScaledToOne = 0.0f;
		wheelAngle = 0.0f;
		wheelOldAngle = 0.0f;
		isReset = false;
		isPressed = false;
	}
	
	
	private void log(string info)
	{
	}
}
