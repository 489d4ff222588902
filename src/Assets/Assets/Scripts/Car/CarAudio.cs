using System;
using UnityEngine;

[RequireComponent(typeof(CarController))]
public class CarAudio : MonoBehaviour {
    // This script provides a simple but effective audio system for vehicles.
    // The pitch and volume of the throttle loop follow the speed of the car.
    // There are 2 styles, which see for specific notes on use.

    public enum EngineAudioOptions {
        Simple,                                     // Simple style audio
        FourChannel                                 // four Channel audio
    }

    public Save_score saves;
    public EngineAudioOptions engineSoundStyle = EngineAudioOptions.FourChannel;            // Set the default audio options to be four channel
    public AudioClip ThrottleClip;                  // Audio clip for throttle
    public AudioClip skidClip;                           // Audio clip for tyre skidding
    public AudioClip StartEngine;
    public AudioClip BrakeSound;                        // Audio clip for braking

    public float pitchMultiplier = 1f;                  // Used for altering the pitch of audio clips
    public float lowPitchMin = 1f;                      // The lowest possible pitch for the low sounds
    public float lowPitchMax = 6f;                      // The highest possible pitch for the low sounds
    public float highPitchMultiplier = 0.25f;           // Used for altering the pitch of high sounds
    public float maxRolloffDistance = 500;              // The maximum distance where rollof starts to take place
    public float dopplerLevel = 1;                      // The mount of doppler effect used in the audio
    public bool useDoppler = true;                      // Toggle for using doppler


    private AudioSource EngineSource;             // Source for the engine sounds
    private AudioSource BrakeSource;            // Source for the braking sounds
    private AudioSource ThrottleSource;              // Source for the throttle sounds
    private AudioSource skidSource;               // Source for the tyre skidding sounds

    private bool startedSound;                          // flag for knowing if we have started sounds
    private CarController carController;                     // Reference to car we are controlling
	bool EngineStarted=false;
	float EngineStartedtim;
	
	/// <summary>
	/// In any scene except "CustomizeMenu" this builds four looping sources; in that scene the
	/// component disables itself, so Update never runs there.
	/// </summary>
	void Start(){



	 if(Application.loadedLevelName!="CustomizeMenu")
		{

		
        carController = GetComponent<CarController>();

		// The start-engine source is made looping by the helper, so looping is switched off and it
		// is stopped before PlayOneShot plays the start clip once.
		EngineSource = SetUpEngineAudioSource(StartEngine);


		BrakeSource = SetUpEngineAudioSource(BrakeSound);

		skidSource = SetUpEngineAudioSource(skidClip);

		
		ThrottleSource = SetUpEngineAudioSource(ThrottleClip);

		ThrottleSource.volume =0f;
		BrakeSource.volume =0f;
        
		EngineSource.loop = false;
        
		EngineSource.Stop();
		
        EngineSource.volume =0.5f;
		EngineSource.PlayOneShot(StartEngine);


		startedSound = true;

           }
           else
           {
             this.enabled = false;
           }
		
     }


    void StopSound()
    {
        //Destroy all audio sources on this object:
        foreach (var source in GetComponents<AudioSource>())
        {
            Destroy(source);
        }

        startedSound = false;
    }

    void Update()
    {

     if(Application.loadedLevelName!="CustomizeMenu")
     {

	if (PlayerPrefs.GetInt("PopOpen")==0 && !saves.Pause){
		if (!EngineStarted){
			// EngineStarted turns true only after the summed frame time exceeds the start clip
			// length, and Update holds back pitch and volume changes until then. The timer
			// advances only while unpaused with no popup open.
			if (EngineStartedtim>StartEngine.length){
				EngineStartedtim=0;
				EngineStarted=true;
			}
			else{
			EngineStartedtim+=Time.deltaTime;
			}
		}
	    // get the distance to main camera
	    float camDist = (Camera.main.transform.position - transform.position).sqrMagnitude;
	    
	    // stop sound if the object is beyond the maximum roll off distance
	    if (startedSound && camDist > maxRolloffDistance*maxRolloffDistance)
	    {
		StopSound();
	    }
	    
	    // start the sound again once the object is back within the maximum roll off distance
	    if (!startedSound && camDist < maxRolloffDistance*maxRolloffDistance)
	    {
		// Only the three looping sources are rebuilt here. StopSound destroyed every AudioSource,
		// and the start-engine source is not created again.
		BrakeSource = SetUpEngineAudioSource(BrakeSound);
		skidSource = SetUpEngineAudioSource(skidClip);
		ThrottleSource = SetUpEngineAudioSource(ThrottleClip);
		startedSound = true;
	    }
	    
	    if (startedSound && EngineStarted)
	    {
		// The pitch is interpolated between the min and max values, according to the car's revs.
		float pitch = ULerp(lowPitchMin, lowPitchMax, carController.SpeedFactor);
		
		// clamp to maximum pitch
		pitch = Mathf.Min(lowPitchMax, pitch);
		
		if (engineSoundStyle == EngineAudioOptions.Simple)
		{
		    // for 1 channel engine sound, it's oh so simple:
		    ThrottleSource.pitch = pitch*pitchMultiplier*highPitchMultiplier;
		    ThrottleSource.dopplerLevel = useDoppler ? dopplerLevel : 0;
		    ThrottleSource.volume = 0.5f;


		    // Car braking
		    if(GetComponent<CarUserControl>().v < 0 && carController.SpeedFactor > 0.2f)
		    {
			BrakeSource.volume = 0.25f;
		    }
		    else
		    {
			BrakeSource.volume = 0f;
		    }

		}
		else
		{
		    // for the more complex (lerping) engine sounds, we fade between sounds according to the car revs:
		    
		    ThrottleSource.pitch = pitch*highPitchMultiplier*pitchMultiplier;

		    // calculate the proportion of mid and low volumes to use, based on the proportion
		    // of accel and decel inputs
		    float accFade = Mathf.Abs(carController.AccelInput);
		    float decFade = 1 - accFade;
		    

		    // Exponential crossfading between samples
		    float highFade = Mathf.InverseLerp(0.2f, 0.8f, carController.RevsFactor);
		    float lowFade = 1 - highFade;
		    // This curve bends the fade upward: 0.5 becomes 1 - 0.25 = 0.75, while 0 and 1 stay
		    // fixed.
		    highFade = 1 - ((1 - highFade) * (1 - highFade));
		    lowFade = 1 - ((1 - lowFade) * (1 - lowFade));
		    accFade = 1 - ((1 - accFade) * (1 - accFade));
		    decFade = 1 - ((1 - decFade) * (1 - decFade));
		    
		    // apply the values to the audio sources
		    ThrottleSource.volume = highFade*accFade;
		  
                   
		    ThrottleSource.dopplerLevel = useDoppler ? dopplerLevel : 0;
		}
		
		// update skid sounds
		skidSource.volume = Mathf.Clamp01(carController.AvgSkid*3-1);
		skidSource.pitch = Mathf.Lerp(0.8f, 1.3f, carController.SpeedFactor);
		skidSource.dopplerLevel = useDoppler ? dopplerLevel : 0;
		
	   
	    }
	}
        else
		{
		   // Unity's null check is also true for a destroyed component, which covers the case
		   // where StopSound has removed the sources.
		   if(ThrottleSource != null)
		    {
		      ThrottleSource.volume = 0;
		    }
		}
	}
		
 }
	
	
	
	
	// sets up and adds new audio source to the gane object
	private AudioSource SetUpEngineAudioSource(AudioClip clip)
	{
		// create the new audio source component on the game object and set up its properties
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = 0;
		source.loop = true;
		
		// start the clip from a random point
		source.time = UnityEngine.Random.Range(0f, clip.length);
		source.Play();
		source.minDistance = 5;
		// Rolloff ends at the same distance Update uses to destroy and recreate the sources.
		source.maxDistance = maxRolloffDistance;
		source.dopplerLevel = 0;
		return source;
	}
	
	
	// unclamped versions of Lerp and Inverse Lerp, to allow value to exceed the from-to range
	private float ULerp(float from, float to, float value)
	{
		return (1.0f - value)*from + value*to;
	}
	
	
	private float UInverseLerp(float from, float to, float value)
	{
		// Equal bounds divide by zero and give infinity or NaN.
		return (value - from)/(to - from);
	}
}
