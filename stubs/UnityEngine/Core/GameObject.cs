// Stand-in for Unity's GameObject: a named, tagged, layered holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool template;
		internal bool persistent;
		internal Transform transformValue;
		string tagValue = "Untagged";

		/// <summary>
		/// Any int is taken as the layer in this stub, unlike Unity, which logs an error for a
		/// layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool template, bool rect = false)
		{
			this.name = name;
			this.template = template;
			transformValue = rect ? new RectTransform() : new Transform();
			transformValue.go = this;
			components.Add(transformValue);
			if (!template) {
				Hosting.World.Register(this);
			}
		}

		public Transform transform
		{
			get
			{
				CheckAlive();
				return transformValue;
			}
		}

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws when the tag is not defined
		/// in the project's tag list, and its FindGameObjectWithTag also throws for such a tag,
		/// where this stub gives null.
		/// </summary>
		public string tag
		{
			get { return tagValue; }
			set { tagValue = value; }
		}

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || destroyed) {
					return false;
				}
				Transform p = transformValue.parentValue;
				return p == null || p.go.activeInHierarchy;
			}
		}

		internal bool live { get { return !template && !destroyed; } }

		public void SetActive(bool value)
		{
			CheckAlive();
			if (activeSelfValue == value) {
				return;
			}
			List<GameObject> before = Hosting.World.ActiveHierarchy(this);
			activeSelfValue = value;
			Hosting.World.ActivationChanged(this, before);
		}

		internal void SetTransform(Transform t)
		{
			int i = components.IndexOf(transformValue);
			components[i] = t;
			transformValue = t;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			CheckAlive();
			Component c = Hosting.World.CreateComponent(this, componentType);
			Hosting.World.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			CheckAlive();
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			CheckAlive();
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (!c.destroyed && c is T) {
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			CheckAlive();
			List<T> found = new List<T>();
			CollectInChildren(transformValue, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (t.go.destroyed || (!includeInactive && !t.go.template && !t.go.activeInHierarchy)) {
				return;
			}
			foreach (Component c in t.go.components) {
				if (!c.destroyed && c is T) {
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in t.children) {
				CollectInChildren(child, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			CheckAlive();
			for (Transform t = transformValue; t != null; t = t.parentValue) {
				if (!t.go.template && !t.go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in t.go.components) {
					if (!c.destroyed && c is T) {
						return (T)(object)c;
					}
				}
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Hosting.World.Objects) {
				if (go.activeInHierarchy && Hosting.World.MatchesPath(go, name)) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Hosting.World.Objects) {
				if (go.activeInHierarchy && go.tagValue == tag) {
					return go;
				}
			}
			return null;
		}
	}
}
