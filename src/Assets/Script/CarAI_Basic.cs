/*
 * Moves a traffic car without physics forces. Every physics step it rotates by dirNum times
 * TurnSpeed and translates backward along its own axis at Speed. Named trigger volumes set dirNum
 * and Turning when the car enters them, and FixedUpdate ends a turn after about 90°. Every 21st
 * step it checks whether the player car, the next parking spot or the trailer lies close in its
 * direction of travel; if so it marks itself Crashed and disables the component. All of this halts
 * while saves.Pause is set.
 */
using UnityEngine;

public class CarAI_Basic : MonoBehaviour
{
	public Save_score saves;
	private float h;
    private float v;
    public float Speed = 5f;
    public float MaxSpeed = 10f;

    public int CarID = 1;

    public Vector3 Target;
    public float TurnSpeed = 45f;
    [HideInInspector]
    public float dirNum;
   
    public bool SearchForList = true;

    public GameObject WaypointList;
    public int WaypointNumber = 0;

    float RespawnTimer = 0f;
    float StopTimer = 0f;

    public bool Crashed = false;

    public int WaitingTimeAfterCrash = 2;

    [HideInInspector]
    public bool Turning = false;
	GameObject Trailer;
    [HideInInspector]
    public float TurnedAmmount = 0f;

    [HideInInspector]
    public bool TakeWP;
    float TakeWPTimer;
	int distim=0;


	MainCarScript MCS;
    //Hiddens
    [HideInInspector]
    public Vector3 tmp;


	GameObject GameSettings;
	Vector3 diff;
	
	float curDistance;








    void Start()
    {
		// Scene objects are found by fixed names; FixedUpdate looks MCS up again if it is missing.
		Trailer = GameObject.Find ("Trailer_1");
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		GameSettings = GameObject.Find ("GAME_SETTINGS");

    }


    void FixedUpdate()
    {
		if (!saves.Pause) {
						if (MCS == null) {
								MCS = GameObject.Find ("Car").GetComponent<MainCarScript> ();
						}
						// distim counts up from 0 and the checks run when it reaches 21, so they
						// happen once every 21 fixed steps.
						distim++;
						if (distim > 20) {
								distim = 0;
								Vector3 diff = transform.position - MCS.TempCar.transform.position;
								float dist = diff.sqrMagnitude;
								// Limits are compared with squared distances: 200 is about 14.1
								// units, and 700 (used in CarMode 2) is about 26.5.
								int dim = 200;
								if (MCS.CarMode == 2) {
										dim = 700;
								}

								if (dist < dim) {
										Vector3 dirToMe = (MCS.TempCar.transform.position - transform.position).normalized;
										float dot = Vector3.Dot (dirToMe, transform.forward); //Dot of the dirToMe and my forward
										// A dot below −0.8 means the other object lies within
										// roughly 37° of the car's back axis, which is the way
										// Translate moves it.
										if (dot < -0.8f && dot > -1.2f) {
												Crashed = true;
										}
								}
								// The spot checked is the player's next one, numbered TimesParked
								// + 1 on the current level. The squared limit of 150 is about 12.2
								// units.
								if (GameObject.Find ("parking_spot_" + saves.current_lvl + "_" + (MCS.TimesParked + 1)) != null) {
										diff = transform.position - GameObject.Find ("parking_spot_" + saves.current_lvl + "_" + (MCS.TimesParked + 1)).transform.position;
										dist = diff.sqrMagnitude;
										if (dist < 150) {
												Vector3 dirToMe = (-diff).normalized;
												float dot = Vector3.Dot (dirToMe, transform.forward); //Dot of the dirToMe and my forward
												if (dot < -0.8f && dot > -1.2f) {
														Crashed = true;
												}
										}
								}

								if (MCS.HasTruck == true) {
										if (Trailer != null) {
												distim = 0;
												diff = transform.position - Trailer.transform.position;
												dist = diff.sqrMagnitude;
												if (dist < 700) {
														Vector3 dirToMe = (Trailer.transform.position - transform.position).normalized;
														float dot = Vector3.Dot (dirToMe, transform.forward); //Dot of the dirToMe and my forward
														if (dot < -0.8f && dot > -1.2f) {
																Crashed = true;
														}
												}
										} else {
												Trailer = GameObject.Find ("Trailer_1");
										}
								}
						}
						if (Crashed == true) {
								
								
								// Disabling the component stops FixedUpdate, so a crashed car
								// stays where it is. Nothing in this class enables it again.
								enabled = false;
								
						} else {
								
								
								// TakeWP starts false, so triggers are ignored for the first 3 s
								// and again for 3 s after each waypoint is taken.
								if (TakeWP == false) {
										TakeWPTimer += Time.deltaTime;
										if (TakeWPTimer > 3) {
												TakeWPTimer = 0f;
												TakeWP = true;
										}
								}
								
								float DistForFrame = Speed * Time.deltaTime;
								float turnAngles = dirNum * TurnSpeed * Time.deltaTime;
								tmp = transform.rotation.eulerAngles;
								// The last few degrees of a turn run at a quarter of the rate. At
								// 45°/s the car reaches 86° in about 1.9 s, then covers the last
								// 3.8° at 11.25°/s.
								if (TurnedAmmount > 86f || TurnedAmmount < -86f) {
										turnAngles /= 4;
								}
								tmp.y = transform.rotation.eulerAngles.y + turnAngles;
								if (Crashed == false) {
										transform.eulerAngles = tmp;
										transform.Translate (Vector3.back * DistForFrame);
								}
								
								if (Turning == true) {
										TurnedAmmount += turnAngles;
										
										
										// TurnedAmmount is signed, so a left turn ends at −89.8°.
										// Resetting it and dirNum makes the car drive straight
										// again.
										if (TurnedAmmount > 89.8f || TurnedAmmount < -89.8f) {
												TurnedAmmount = 0f;
												dirNum = 0f;
												Turning = false;
												
										}
								}
								
								
						}
				}
		}



    void OnTriggerEnter(Collider other)
    {
        if (TakeWP == true)
        {
            if (other.name == "WP_RF")
            {
                // Random.Range with int arguments excludes the maximum, so this returns 0 or 1,
                // giving an even chance of turning right or going straight.
                int RandomDir = Random.Range(0, 2);

                if (RandomDir == 1)
                {
                    Turning = true;
                    dirNum = 1f;
                }
                else
                {
                    Turning = false;
                    dirNum = 0f;
                }
                TakeWP = false;
            } //END RF
            else if (other.name == "WP_TR")
            {
                Turning = true;
                dirNum = 1f;
                TakeWP = false;
            }
            else if (other.name == "WP_TL")
            {

                Turning = true;
                dirNum = -1f;
                TakeWP = false;
            }
            else if (other.name == "WP_GF")
            {
                Turning = false;
                dirNum = 0f;
                TakeWP = false;
            }
        }
    }

}
