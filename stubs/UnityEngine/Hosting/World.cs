// Stand-in for Unity's player loop: the live objects, Awake and Start, the order of a frame, destroys and scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine.Hosting
{
	static class World
	{
		internal const float FrameTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		// counts every change of which objects, components and colliders are live, enabled and active
		internal static int version;
		internal static int frame;
		internal static double now;
		internal static float timeScale = 1f;
		internal static float deltaTime;
		internal static string pendingScene;

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed) {
					MarkDestroyed(go);
				}
			}
			objects.Clear();
			destroys.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Physics.Clear();
			Visibility.Clear();
			version++;
			frame = 0;
			now = 0;
			timeScale = 1f;
			deltaTime = 0f;
			pendingScene = null;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			version++;
		}

		// the live objects as they are now, for a loop that runs the game's code
		internal static List<GameObject> LiveObjects()
		{
			return new List<GameObject>(objects);
		}

		// the live objects themselves, for a search that runs none
		internal static List<GameObject> Objects { get { return objects; } }

		internal static bool MatchesPath(GameObject go, string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			Transform t = go.transformValue;
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t == null || t.go.name != parts[i]) {
					return false;
				}
				t = t.parentValue;
			}
			return !path.StartsWith("/") || t == null;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) {
				// a UI object's Transform becomes a RectTransform, as in Unity
				if (type == typeof(RectTransform) && !(go.transform is RectTransform)) {
					ToRect(go);
				}
				return go.transform;
			}
			if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) && !(go.transform is RectTransform)) {
				ToRect(go);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			version++;
			return c;
		}

		static void ToRect(GameObject go)
		{
			Transform old = go.transform;
			RectTransform rect = new RectTransform();
			rect.go = go;
			rect.localPosition = old.localPosition;
			rect.localRotation = old.localRotation;
			rect.localScale = old.localScale;
			rect.parentValue = old.parentValue;
			if (old.parentValue != null) {
				old.parentValue.children[old.parentValue.children.IndexOf(old)] = rect;
			}
			foreach (Transform child in old.children) {
				child.parentValue = rect;
				rect.children.Add(child);
			}
			go.SetTransform(rect);
		}

		// a component added while its object is live and active wakes at once, as in Unity
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.go.live && c.go.activeInHierarchy) {
				Awake(mb);
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) {
				return;
			}
			mb.awoken = true;
			System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), "Awake");
			if (m != null) {
				Messages.Call(mb, m, null);
			}
		}

		// wakes every script of the objects that are active now and weren't
		internal static void AwakeHierarchy(GameObject root)
		{
			foreach (GameObject go in Hierarchy(root)) {
				if (!go.live || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour) {
						Awake((MonoBehaviour)c);
					}
				}
			}
		}

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root.transformValue, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.go);
			foreach (Transform child in t.children.ToArray()) {
				Collect(child, all);
			}
		}

		internal static List<GameObject> ActiveHierarchy(GameObject root)
		{
			return Hierarchy(root).FindAll(o => o.activeInHierarchy);
		}

		// after SetActive or a new parent: scripts that became active wake, those that went inactive lose their coroutines
		internal static void ActivationChanged(GameObject root, List<GameObject> activeBefore)
		{
			version++;
			if (!root.live) {
				return;
			}
			foreach (GameObject go in Hierarchy(root)) {
				bool was = activeBefore.Contains(go);
				if (was && !go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is MonoBehaviour) {
							Coroutines.StopAll((MonoBehaviour)c);
						}
					}
				}
			}
			AwakeHierarchy(root);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void StartPass()
		{
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || !mb.awoken || !mb.enabled || mb.destroyed) {
						continue;
					}
					mb.started = true;
					System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), "Start");
					if (m != null) {
						object result = Messages.Call(mb, m, null);
						if (result is System.Collections.IEnumerator && go.activeInHierarchy) {
							Coroutines.Start(mb, (System.Collections.IEnumerator)result);
						}
					}
					if (!go.activeInHierarchy) {
						break;
					}
				}
			}
		}

		static void SendAll(string message)
		{
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.started || !mb.enabled || mb.destroyed) {
						continue;
					}
					System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), message);
					if (m != null) {
						Messages.Call(mb, m, null);
					}
					if (!go.activeInHierarchy) {
						break;
					}
				}
			}
		}

		internal static void Step(Action beforeFixedUpdate)
		{
			frame++;
			// Every frame lasts a fixed 0.02 seconds before timeScale, and FixedUpdate runs
			// exactly once per frame; in Unity deltaTime is the real frame time, and FixedUpdate
			// may run zero or several times in one frame.
			deltaTime = FrameTime * timeScale;
			now += deltaTime;
			StartPass();
			if (beforeFixedUpdate != null) {
				beforeFixedUpdate();
			}
			SendAll("FixedUpdate");
			Physics.Step(deltaTime);
			StartPass();
			SendAll("Update");
			Coroutines.Tick();
			Invokes.Tick();
			SendAll("LateUpdate");
			UI.Graphic.RebuildAll();
			Visibility.Check();
			DestroyPass();
		}

		static void DestroyPass()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray()) {
				if (now + 1e-6 < d.Value) {
					continue;
				}
				destroys.Remove(d);
				GameObject go = d.Key as GameObject;
				if (go != null) {
					if (go.template) {
						continue;
					}
					Transform t = go.transformValue;
					if (t.parentValue != null) {
						t.parentValue.children.Remove(t);
						t.parentValue = null;
					}
					MarkDestroyed(go);
				} else if (d.Key is Component && !(d.Key is Transform)) {
					Component c = (Component)d.Key;
					c.go.components.Remove(c);
					c.destroyed = true;
				}
				version++;
			}
			objects.RemoveAll(o => o.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject o in Hierarchy(go)) {
				o.destroyed = true;
				foreach (Component c in o.components) {
					c.destroyed = true;
				}
			}
		}

		// a scene load destroys every object that isn't kept with DontDestroyOnLoad
		internal static void ClearScene()
		{
			foreach (GameObject go in LiveObjects()) {
				if (go.transformValue.parentValue == null && !go.persistent) {
					MarkDestroyed(go);
				}
			}
			objects.RemoveAll(o => o.destroyed);
			destroys.RemoveAll(d => d.Key.destroyed);
			Visibility.Clear();
			version++;
		}
	}
}
