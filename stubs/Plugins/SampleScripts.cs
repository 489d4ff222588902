// Stand-ins for Unity's sample scripts the game's prefabs carry (Standard Assets' AutoCam,
// ProtectCameraFromWallClip and Wheel, a touch orbit camera, a rotatable GUI item). Not the
// samples: only what the game's scripts touch.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	public Transform target;
	public void SetTarget(Transform newTransform) { target = newTransform; }

	// A rig stands at its target and faces its heading; no smoothing.
	void Update()
	{
		if (target == null) return;
		transform.position = target.position;
		transform.rotation = Quaternion.Euler(0, target.eulerAngles.y, 0);
	}
}

/// <summary>
/// Only the field exists here; Standard Assets' script pulls the camera in front of walls.
/// </summary>
public class ProtectCameraFromWallClip : MonoBehaviour
{
	public float originalDist = 7;
}

public class Wheel : MonoBehaviour { }

public class TouchCameraOrbit : MonoBehaviour { }

public class RotatableGuiItem : MonoBehaviour { }
