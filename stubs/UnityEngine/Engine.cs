// Stand-in for the Unity engine's player loop and scene management. Not Unity: the host (the
// example, the tests) registers scene builders and prefabs, then runs frames. Each frame runs
// Start where due, FixedUpdate once per physics step (one a frame, unless the host sets none or
// several, as Unity runs when frame and physics times differ), Update, then the coroutines, for
// enabled behaviours on active objects; at its end the destroyed objects go and a requested
// scene is loaded. Script exceptions are logged (Debug.errors) and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<GameObject> deferredWake;
		internal static string pendingLevel;
		public static int fixedStepsPerFrame = 1;

		// ---- host side ----
		public static void AddScene(string name, Action builder) { scenes[name] = builder; }

		// Runs a builder as a scene file loads: the objects it creates get Awake after it returns.
		public static void Build(Action builder)
		{
			var outer = deferredWake;
			deferredWake = new List<GameObject>();
			try { builder(); }
			finally
			{
				var created = deferredWake;
				deferredWake = outer;
				foreach (GameObject go in created) if (go.inScene) Wake(go);
			}
		}

		public static void LoadLevelNow(string name) { Application.LoadLevel(name); LoadPending(); }

		public static void Frames(int count = 1)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames && !done(); i++) Frame();
			return done();
		}

		// The editor's repaint of the scene view.
		public static void DrawGizmos() { ForEachBehaviour(mb => Call(mb, "OnDrawGizmos")); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) MarkDestroyed(go);
			objects.Clear(); toDestroy.Clear(); coroutines.Clear(); scenes.Clear();
			pendingLevel = null; deferredWake = null;
			Resources.Clear(); PlayerPrefs.DeleteAll(); Input.EndFrame(); Debug.errors.Clear();
			Application.loadedLevelName = ""; Application.lastOpenedURL = null;
			Time.time = 0; Time.frameCount = 0; AudioListener.volume = 1; fixedStepsPerFrame = 1;
			Random.InitState(Environment.TickCount);
			Unibiller.purchaseRequests.Clear(); UnityAdsHelper.shownZones.Clear(); Analytics.gua.hits.Clear();
			AdmobAd.Instance().interstitialsRequested = 0; SidarLoadingScreen.LoadingScreen.Instance.timesShown = 0;
		}

		// ---- the loop ----
		static void Frame()
		{
			Time.time += Time.deltaTime;
			ForEachBehaviour(EnsureStarted);
			for (int step = 0; step < fixedStepsPerFrame; step++) ForEachBehaviour(mb => { EnsureStarted(mb); Call(mb, "FixedUpdate"); });
			ForEachBehaviour(mb => { EnsureStarted(mb); Call(mb, "Update"); });
			foreach (Coroutine co in coroutines.ToList()) Step(co);
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			LoadPending();
			Time.frameCount++;
		}

		static void ForEachBehaviour(Action<MonoBehaviour> act)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.isDestroyed && mb.enabled && go.activeInHierarchy) act(mb);
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			Call(mb, "Start");
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			if (name == null) return;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			BuildScene(name);
		}

		internal static void BuildScene(string name)
		{
			if (scenes.TryGetValue(name, out Action builder)) Build(builder);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.isDestroyed) { co.done = true; return; }
			// Unlike Unity, a disabled behaviour's coroutines pause here instead of running on,
			// and an inactive object's coroutines pause and resume on reactivation instead of
			// being stopped for good.
			if (!co.owner.enabled || !co.owner.gameObject.activeInHierarchy) return;
			if (co.waiting is WaitForSeconds && Time.time < co.resumeAt - 1e-4f) return;
			if (co.waiting is Coroutine inner && !inner.done) return;
			Advance(co);
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				co.waiting = co.routine.Current;
				if (co.waiting is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			}
			catch (Exception e) { co.done = true; Report(e); }
		}

		// ---- messages ----
		internal static MethodInfo Method(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				methods[key] = m;
			}
			return m;
		}

		internal static void Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Method(mb.GetType(), name, withArg ? 1 : 0) ?? (withArg ? Method(mb.GetType(), name, 0) : null);
			if (m == null) return;
			try
			{
				// Any message whose method returns IEnumerator is started as a coroutine here,
				// Update and FixedUpdate included; Unity does this for messages such as Start but
				// reports an Update or FixedUpdate coroutine as a script error.
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		/// <summary>
		/// A message that no behaviour answers is dropped silently here, whereas Unity's
		/// SendMessage with its default options logs an error for a missing receiver.
		/// </summary>
		internal static void SendMessage(GameObject go, string name, object value)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.isDestroyed) Call(mb, name, value, true);
		}

		// ---- scene objects ----
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.isDestroyed).ToList(); }

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			deferredWake?.Add(go);
		}

		internal static void TakeOutOfScene(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) TakeOutOfScene(child.gameObject);
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in objects)
			{
				if (go.isDestroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.type) == null) AddComponent(go, req.type);
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour mb) InitSerialized(mb);
			go.Attach(c);
			if (c is MonoBehaviour b && go.inScene && deferredWake == null && go.activeInHierarchy) Wake(b);
			return c;
		}

		// As Unity's deserialisation: serialised strings, arrays, lists and [Serializable] classes are never null.
		static void InitSerialized(MonoBehaviour mb)
		{
			foreach (FieldInfo f in Fields(mb.GetType(), true))
			{
				if (f.GetValue(mb) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(mb, "");
				else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
				else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || (t.IsSerializable && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null))
					f.SetValue(mb, Activator.CreateInstance(t));
			}
		}

		// A component's own fields, below the engine's bookkeeping; of a script only those Unity serialises.
		static IEnumerable<FieldInfo> Fields(Type type, bool serialisedOnly)
		{
			for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (!serialisedOnly || (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))))
						yield return f;
		}

		static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.isDestroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.isDestroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			var subtree = Subtree(go).Where(g => g.activeInHierarchy != value).ToList();
			go.activeFlag = value;
			if (!go.inScene || deferredWake != null) return;
			foreach (GameObject g in subtree.Where(g => g.activeInHierarchy == value))
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!mb.awoken) { if (value) Wake(mb); }
					else if (mb.enabled) Call(mb, value ? "OnEnable" : "OnDisable");
				}
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void DestroyLater(Object o) { if (o) toDestroy.Add(o); }

		/// <summary>
		/// No OnDestroy message is sent here, though Unity sends OnDestroy to the scripts of a
		/// destroyed object; only OnDisable reaches them.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			// Destroying a Transform is ignored silently here; Unity refuses it too, but logs an
			// error.
			if (o is Transform) return;
			if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				c.isDestroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (o is GameObject go)
			{
				foreach (GameObject g in Subtree(go).ToList())
					if (g.activeInHierarchy)
						foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList()) Call(mb, "OnDisable");
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
				return;
			}
			o.isDestroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Subtree(go).ToList())
			{
				g.isDestroyed = true;
				foreach (Component c in g.components) c.isDestroyed = true;
				objects.Remove(g);
			}
		}

		// ---- Instantiate: a copy of the hierarchy, its inner references pointing at the copies ----
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// Other objects are copied shallowly here, so the arrays and lists in their fields
				// stay shared with the original; Unity's Instantiate copies an object's serialised
				// data, which gives the copy its own arrays and lists.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (deferredWake == null) foreach (GameObject g in Subtree(clone).ToList()) Wake(g);
			return original is Component oc ? map[oc] : clone;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			if (source.transform.localEulerAngles != source.transform.localRotation.eulerAngles) copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			foreach (FieldInfo f in Fields(from.GetType(), from is MonoBehaviour)) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
