// Stand-ins for Unity's sample scripts the game's prefabs carry (Standard Assets' AutoCam,
// ProtectCameraFromWallClip and Wheel, a touch orbit camera, a rotatable GUI item). Not the
// samples: only what the game's scripts touch.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	public Transform target;
	public void SetTarget(Transform newTransform) { target = newTransform; }
}

public class ProtectCameraFromWallClip : MonoBehaviour
{
	public float originalDist = 7;
}

public class Wheel : MonoBehaviour { }

public class TouchCameraOrbit : MonoBehaviour { }

public class RotatableGuiItem : MonoBehaviour { }
