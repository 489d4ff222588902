/*
 * Steers a wheel-collider car around a loop of named waypoints. Start adds a Rigidbody, enables
 * the four wheels, optionally finds this car's waypoint parent from the last digit of its name,
 * and picks the first target. Each physics step then respawns the car at its target if it has been
 * nearly stopped, counts down a crash pause, sets front-wheel torque and a steer angle of −1, 0 or
 * +1 times steeringSharpness, and moves to the next target once within 4 units.
 */
using UnityEngine;

public class CarAI_Advanced : MonoBehaviour
{

    public float steeringSharpness = 24;

    public Transform Target;
    public float EngineTorque = 30f;
    private float MaxEngineRPM = 30f;
    private float MinEngineRPM = 10f;
    public float dirNum;

    private float BrakePower;
    private float EngineRPM;
    public int CarID = 1;

    public bool SearchForList = true;

    //List Search and Waypoints
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public GameObject WaypointList;
    public int WaypointNumber = 0;

    float RespawnTimer = 0f;
    float StopTimer = 0f;
    public bool Crashed = false;
    //Waiting Times
    public int WaitingTimeAfterCrash = 2;

    void Start()
    {
        Debug.LogError("CarAI_Advanced is OUTDATED, please use CarAI_Basic or update this script.");
        gameObject.AddComponent<Rigidbody>();
        FrontLeftWheel.enabled = true;
        FrontRightWheel.enabled = true;
        RearLeftWheel.enabled = true;
        RearRightWheel.enabled = true;

        if (SearchForList == true)
        {
            GetWaypointList();
        }
        GetNextWaypoint();
    }


    void FixedUpdate()
    {
        // A total of more than 3 s below 0.5 speed (any faster step resets the timer) teleports
        // the car onto its current target, yawed 90° less than the target.
        if (rigidbody.velocity.magnitude < 0.5f)
        {
            RespawnTimer += Time.deltaTime;
            if (RespawnTimer > 3f)
            {
                RespawnTimer = 0f;
                transform.position = Target.position;
                transform.rotation = Quaternion.Euler(0f, Target.eulerAngles.y - 90f, 0f);
            }
        }
        else
        {
            RespawnTimer = 0f;
        }

        // While Crashed is set, the wheel block below is skipped, so torque and steering keep
        // their last values until WaitingTimeAfterCrash seconds have passed.
        if (Crashed)
        {
            StopTimer += Time.deltaTime;
            if (StopTimer > WaitingTimeAfterCrash)
            {
                StopTimer = 0f;
                Crashed = false;
            }
        }

        Vector3 forward = transform.TransformDirection(Vector3.forward) * 10;
        Debug.DrawRay(transform.position, forward, Color.green);


        Vector3 dirToMovePosition = (Target.position - transform.position);
        dirNum = AngleDir(transform.forward, dirToMovePosition, transform.up);
        if (Crashed == false)
        {
            FrontLeftWheel.motorTorque = EngineTorque;
            FrontRightWheel.motorTorque = EngineTorque;

            RearLeftWheel.brakeTorque = BrakePower;
            RearRightWheel.brakeTorque = BrakePower;

            FrontLeftWheel.steerAngle = steeringSharpness * dirNum;
            FrontRightWheel.steerAngle = steeringSharpness * dirNum;
        }

       
        float distance = Vector3.Distance(transform.position, Target.position);
        if (distance < 4f)
        {
            GetNextWaypoint();
        }

        
    }

    /// <summary>
    /// Crossing then dotting with up gives a signed value that is positive when the target lies to
    /// the right. targetDir is not normalized, so the value grows with distance: a target 10 units
    /// away and 10° to the right gives about 1.7, which is past the 0.8 dead zone and returns 1.
    /// </summary>
    float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);
        float ScanRange = 0.8f;

        if (dir > ScanRange)
        { //Right
            return 1.0f;
        }
        else if (dir < -ScanRange)
        { //Left
            return -1.0f;
        }
        else
        { //Center
            return 0.0f;
        }

    }

    /// <summary>
    /// Waypoint numbers run from 1 to the child count and wrap: with 5 children, 5 steps to 6 and
    /// resets to 1. If no child carries the new number's name, Target stays unchanged.
    /// </summary>
    public void GetNextWaypoint()
    {
        WaypointNumber++;
        if (WaypointNumber > WaypointList.transform.childCount)
        {
            WaypointNumber = 1;
        }
        for (int i = 0; i < WaypointList.transform.childCount; i++)
        {
            if (WaypointList.transform.GetChild(i).name == "AI_Waypoint_" + WaypointNumber)
            {
                Target = WaypointList.transform.GetChild(i).transform;
            }
        }
    }

    public void GetWaypointList()
    {
        // Only the last character of the name is parsed, so a name ending in "3" gives CarID 3 and
        // finds "AI_Waypoints_AI_3". A name ending in a non-digit makes int.Parse throw.
        CarID = int.Parse(transform.name.Substring(transform.name.Length - 1));
        WaypointList = GameObject.Find("AI_Waypoints_AI_" + CarID);
    }

}
