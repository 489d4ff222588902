// Stand-in for Unity's built-in components and assets (Camera, Rigidbody, colliders, joints,
// audio, renderers, materials, textures, animation, text). Not Unity: data-only C# classes that
// hold what the scripts set and read. Nothing is rendered, heard or simulated; a camera renders
// nothing and a wheel finds no ground.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, aspect = 16f / 9f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		// Screen and world share x and y: a screen point looks along +z from in front of everything.
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1e5f), Vector3.forward); }
		/// <summary>
		/// Returns the point unchanged, so z is world z; in Unity, z is the distance from the
		/// camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public bool RenderToCubemap(RenderTexture target, int faceMask) { return false; }
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera cam)
		{
			Transform t = cam.transform;
			Vector3 pos = t.position, f = t.forward, u = t.up, r = t.right;
			float v = cam.fieldOfView / 2 * Mathf.Deg2Rad, h = (float)System.Math.Atan(System.Math.Tan(v) * cam.aspect);
			float cv = (float)System.Math.Cos(v), sv = (float)System.Math.Sin(v), ch = (float)System.Math.Cos(h), sh = (float)System.Math.Sin(h);
			return new[] {
				new Plane(r * ch + f * sh, pos), new Plane(-r * ch + f * sh, pos),
				new Plane(u * cv + f * sv, pos), new Plane(-u * cv + f * sv, pos),
				new Plane(f, pos + f * cam.nearClipPlane), new Plane(-f, pos + f * cam.farClipPlane) };
		}
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 e = bounds.extents, n = p.normal;
				Vector3 corner = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (p.GetDistanceToPoint(corner) < 0) return false;
			}
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public struct WheelHit
	{
		public float forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return false; }
	}

	// Physics contacts are not simulated: the host builds this for an OnCollision* message.
	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}

	public struct JointSpring { public float spring, damper; }
	public struct JointLimits { public float min, max; }

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis;
		public bool useSpring, useLimits;
		public JointSpring spring;
		public JointLimits limits;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, dopplerLevel = 1, time;
		public bool loop, mute, isPlaying;
		public readonly List<AudioClip> playedOneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays true until Stop, even after a clip would have ended; in Unity it turns
		/// false when a clip finishes playing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { playedOneShots.Add(oneShot); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Cubemap : Texture { }
	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public bool isPowerOfTwo, isCubemap;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool HasProperty(string property) { return textures.ContainsKey(property); }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
	}

	public class Renderer : Behaviour
	{
		Material[] mats = new Material[0];
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		/// <summary>
		/// This returns the same copy as materials does; in Unity, materials gives per-renderer
		/// copies while sharedMaterials gives the assets themselves.
		/// </summary>
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public Material material
		{
			get { if (mats.Length == 0) mats = new[] { new Material() }; return mats[0]; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		// A unit box around the object: nothing is rendered, so there is no mesh to measure.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string clip]
		{
			// An unknown clip name creates a new state here, where Unity gives null.
			get { if (!states.ContainsKey(clip)) states[clip] = new AnimationState(); return states[clip]; }
		}
		/// <summary>
		/// Returns true for any name here; Unity returns false when the clip cannot be played.
		/// </summary>
		public bool Play(string clip) { playing = clip; return true; }
	}
}
