/*
 * Turns steering and pedal input into wheel-collider settings, and reports speed and skid from the
 * rigidbody and the wheels. The wheel colliders are found once by child name and cached. Move
 * steers the two front wheels, then ProcessWheels applies drive to all four for a positive accel
 * and brake for a negative one; gear 2 flips the drive, so accel 0.5 gives a motor torque of -750.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	public int GearMode = 1;	//1 forward, 2 reverse
	public float MaxSteerAngle = 25f;
	public float MaxMotorTorque = 1500f;
	public float MaxBrakeTorque = 3000f;
	public float TopSpeed = 30f;

	public float AccelInput;
	private WheelCollider[] wheels;

	public bool GoReverse { get { return GearMode == 2; } }
	public float CurrentSpeed { get { return rigidbody != null ? rigidbody.velocity.magnitude : 0; } }
	public float SpeedFactor { get { return Mathf.Clamp01(CurrentSpeed / TopSpeed); } }
	public float RevsFactor { get { return SpeedFactor; } }

	public float AvgSkid
	{
		get
		{
			float skid = 0;
			foreach (WheelCollider wheel in Wheels())
			{
				WheelHit hit;
				if (wheel.GetGroundHit(out hit))
				{
					skid += Mathf.Abs(hit.forwardSlip) + Mathf.Abs(hit.sidewaysSlip);
				}
			}
			// The total is divided by all four wheels, even those without a ground hit, so wheels
			// in the air pull the average down.
			return skid / Wheels().Length;
		}
	}

	//Front Left, Front Right, Back Left, Back Right
	WheelCollider[] Wheels()
	{
		if (wheels == null)
		{
			wheels = new WheelCollider[] {
				transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>(),
				transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>(),
				transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>(),
				transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>() };
		}
		return wheels;
	}

	public void Move(float steer, float accel)
	{
		Wheels()[0].steerAngle = steer * MaxSteerAngle;
		Wheels()[1].steerAngle = steer * MaxSteerAngle;
		ProcessWheels(accel);
	}

	public void ProcessWheels(float accel)
	{
		AccelInput = accel;
		float direction = GoReverse ? -1 : 1;
		foreach (WheelCollider wheel in Wheels())
		{
			wheel.motorTorque = accel > 0 ? accel * MaxMotorTorque * direction : 0;
			wheel.brakeTorque = accel < 0 ? -accel * MaxBrakeTorque : 0;
		}
	}
}
