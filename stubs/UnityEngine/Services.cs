// Stand-in for Unity's static services (Application, Time, Input, Physics, PlayerPrefs,
// Resources, Debug). Not Unity: plain C#. Input is set by the host for the next frame only;
// PlayerPrefs live in memory; Resources hands back what the host registered, else a blank
// placeholder (missing art); a raycast meets only box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string lastOpenedURL;
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Engine.BuildScene(name);
			return new AsyncOperation();
		}
		/// <summary>
		/// Only records the URL for the host to read; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { lastOpenedURL = url; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 seconds in this stub, whereas Unity reports the measured duration of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only the left button (0) is modelled here; any other button gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		// Host side: what the player does during the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); mouseDown = true; }
		public static void Touch(params Touch[] current) { touches = current; }
		internal static void EndFrame() { keysDown.Clear(); mouseDown = false; touches = new Touch[0]; }
	}

	public static class Physics
	{
		// The nearest active, enabled box collider that the ray meets (box = position + center, size x scale).
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
				foreach (BoxCollider box in go.GetComponents<BoxCollider>().Where(b => b.enabled))
				{
					Vector3 c = box.transform.TransformPoint(box.center), e = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
					float near = 0, far = float.MaxValue;
					if (!Slab(ray.origin.x, ray.direction.x, c.x - Math.Abs(e.x), c.x + Math.Abs(e.x), ref near, ref far)
						|| !Slab(ray.origin.y, ray.direction.y, c.y - Math.Abs(e.y), c.y + Math.Abs(e.y), ref near, ref far)
						|| !Slab(ray.origin.z, ray.direction.z, c.z - Math.Abs(e.z), c.z + Math.Abs(e.z), ref near, ref far)
						|| near >= hit.distance) continue;
					hit = new RaycastHit { collider = box, distance = near, point = ray.origin + ray.direction * near };
				}
			return hit.collider != null;
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(dir) < 1e-9f) return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host side: the asset at that path. A registered GameObject is a prefab, outside the scene.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.TakeOutOfScene(go);
			assets[path] = asset;
		}
		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object found) && type.IsInstanceOfType(found)) return found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object blank = type == typeof(Object) || type == typeof(GameObject) ? new GameObject(name) : (Object)Activator.CreateInstance(type);
			blank.name = name;
			Register(path, blank);
			return blank;
		}
		public static T[] LoadAll<T>(string folder) where T : Object
		{
			return assets.Where(a => a.Key.StartsWith(folder + "/")).OrderBy(a => a.Key).Select(a => a.Value).OfType<T>().ToArray();
		}
	}

	public static class Debug
	{
		public static readonly List<string> errors = new List<string>();
		/// <summary>
		/// Discards the message, so print and Log leave no trace; Unity writes it to the console.
		/// </summary>
		public static void Log(object message) { }
		public static void LogError(object message) { errors.Add(message + ""); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
