// Stand-in for Unity's Instantiate: copies an object, its children and its components' serialized fields;
// references inside the copied hierarchy point at the copy, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.destroyed) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Component component = original as Component;
			GameObject source = component != null ? component.go : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CopyObject(source.transform, null, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			root.transform.localScale = source.transform.lossyScale;
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
				if (pair.Key is Component) {
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			World.AwakeHierarchy(root);
			return component != null ? (Object)map[component] : root;
		}

		static GameObject CopyObject(Transform source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.go.name, false, source is RectTransform);
			go.tag = source.go.tag;
			go.layer = source.go.layer;
			go.activeSelfValue = source.go.activeSelfValue;
			map[source.go] = go;
			Transform t = go.transform;
			map[source] = t;
			t.parentValue = parent;
			if (parent != null) {
				parent.children.Add(t);
			}
			t.localPosition = source.localPosition;
			t.localRotation = source.localRotation;
			t.localScale = source.localScale;
			foreach (Component c in source.go.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.children) {
				if (!child.go.destroyed) {
					CopyObject(child, t, map);
				}
			}
			return go;
		}

		static readonly HashSet<string> identity = new HashSet<string> { "destroyed", "objectName", "go", "awoken", "started", "parentValue", "children", "localPosition", "localRotation", "localScale" };

		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || identity.Contains(f.Name)) {
						continue;
					}
					// From script classes this stub copies only public fields of the types that
					// Serialized accepts. Unity also copies private fields marked [SerializeField]
					// and fields of [Serializable] classes, and it skips public fields marked
					// [NonSerialized].
					if (!engine && (!f.IsPublic || !Serialized(f.FieldType))) {
						continue;
					}
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
		}

		// what Unity's serializer keeps: plain values, Unity's structs, object references, and arrays or lists of them
		internal static bool Serialized(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) {
				return true;
			}
			if (type.IsValueType && type.Assembly == typeof(Object).Assembly) {
				return true;
			}
			if (type.IsArray) {
				return type.GetArrayRank() == 1 && !type.GetElementType().IsArray && Serialized(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return Serialized(type.GetGenericArguments()[0]);
			}
			return false;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) {
				return null;
			}
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) {
				return mapped;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
