// Stand-in for Unity's scene loading: builds the objects of a plain-text scene file and keeps its `at` lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Hosting
{
	class SceneFile
	{
		class ObjectLine
		{
			internal string name;
			internal Dictionary<string, string> options = new Dictionary<string, string>();
			internal List<KeyValuePair<string, List<string>>> components = new List<KeyValuePair<string, List<string>>>();
			internal GameObject go;
			internal int line;
		}

		internal class At
		{
			internal int frame;
			internal string verb;
			internal List<string> words;
			internal int line;
		}

		readonly List<ObjectLine> objects = new List<ObjectLine>();
		internal readonly List<At> actions = new List<At>();
		readonly string source;

		SceneFile(string source)
		{
			this.source = source;
		}

		internal static SceneFile Parse(string text, string source)
		{
			SceneFile scene = new SceneFile(source);
			ObjectLine current = null;
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int n = 0; n < lines.Length; n++) {
				string raw = lines[n];
				List<string> words = Words(raw);
				if (words.Count == 0) {
					continue;
				}
				bool indented = raw.Length > 0 && char.IsWhiteSpace(raw[0]);
				if (indented) {
					if (current == null) {
						throw scene.Error(n + 1, "a component line needs an object line above it");
					}
					current.components.Add(new KeyValuePair<string, List<string>>(words[0], words.GetRange(1, words.Count - 1)));
				} else if (words[0] == "object" && words.Count >= 2) {
					current = new ObjectLine { name = words[1], line = n + 1 };
					foreach (string w in words.GetRange(2, words.Count - 2)) {
						int eq = w.IndexOf('=');
						current.options[eq < 0 ? w : w.Substring(0, eq)] = eq < 0 ? "" : w.Substring(eq + 1);
					}
					scene.objects.Add(current);
				} else if (words[0] == "at" && words.Count >= 3) {
					int frame;
					if (!int.TryParse(words[1], out frame)) {
						throw scene.Error(n + 1, "`at` needs a frame number");
					}
					scene.actions.Add(new At { frame = frame, verb = words[2], words = words.GetRange(3, words.Count - 3), line = n + 1 });
				} else {
					throw scene.Error(n + 1, "expected `object`, `at` or an indented component line");
				}
			}
			return scene;
		}

		Exception Error(int line, string message)
		{
			return new FormatException(source + ":" + line + ": " + message);
		}

		// words split on blanks; "quoted text" is one word; # starts a comment
		static List<string> Words(string line)
		{
			List<string> words = new List<string>();
			System.Text.StringBuilder word = null;
			bool quoted = false;
			foreach (char ch in line) {
				if (quoted) {
					if (ch == '"') {
						quoted = false;
					} else {
						word.Append(ch);
					}
				} else if (ch == '"') {
					quoted = true;
					word = word ?? new System.Text.StringBuilder();
				} else if (ch == '#') {
					break;
				} else if (char.IsWhiteSpace(ch)) {
					if (word != null) {
						words.Add(word.ToString());
						word = null;
					}
				} else {
					word = word ?? new System.Text.StringBuilder();
					word.Append(ch);
				}
			}
			if (word != null) {
				words.Add(word.ToString());
			}
			return words;
		}

		internal void Build()
		{
			foreach (ObjectLine o in objects) {
				bool template = o.options.ContainsKey("prefab");
				string parent;
				if (o.options.TryGetValue("parent", out parent)) {
					ObjectLine p = objects.Find(x => x.name == parent && x.go != null);
					if (p == null) {
						throw Error(o.line, "no object " + parent + " above this one");
					}
					template |= p.go.template;
				}
				bool rect = o.components.Exists(c => Type(c.Key, o.line) == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(Type(c.Key, o.line)));
				o.go = new GameObject(o.name, template, rect);
				Transform t = o.go.transform;
				if (parent != null) {
					Transform p = objects.Find(x => x.name == parent && x.go != null).go.transform;
					t.parentValue = p;
					p.children.Add(t);
				}
				string value;
				if (o.options.TryGetValue("tag", out value)) {
					o.go.tag = value;
				}
				if (o.options.TryGetValue("layer", out value)) {
					o.go.layer = int.Parse(value, CultureInfo.InvariantCulture);
				}
				if (o.options.TryGetValue("pos", out value)) {
					t.localPosition = (Vector3)Convert(value, typeof(Vector3), o.line);
				}
				if (o.options.TryGetValue("scale", out value)) {
					t.localScale = (Vector3)Convert(value, typeof(Vector3), o.line);
				}
				o.go.activeSelfValue = !o.options.ContainsKey("inactive");
			}
			List<KeyValuePair<Component, List<string>>> settings = new List<KeyValuePair<Component, List<string>>>();
			foreach (ObjectLine o in objects) {
				foreach (KeyValuePair<string, List<string>> c in o.components) {
					Type type = Type(c.Key, o.line);
					Component component = World.CreateComponent(o.go, type);
					settings.Add(new KeyValuePair<Component, List<string>>(component, c.Value));
				}
			}
			foreach (KeyValuePair<Component, List<string>> s in settings) {
				ObjectLine o = objects.Find(x => x.go == s.Key.go);
				foreach (string setting in s.Value) {
					int eq = setting.IndexOf('=');
					if (eq <= 0) {
						throw Error(o.line, "expected field=value, got " + setting);
					}
					Set(s.Key, setting.Substring(0, eq), setting.Substring(eq + 1), o.line);
				}
			}
			foreach (ObjectLine o in objects) {
				if (o.go.transform.parentValue == null) {
					World.AwakeHierarchy(o.go);
				}
			}
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		Type Type(string name, int line)
		{
			Type found;
			if (!types.TryGetValue(name, out found)) {
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					foreach (Type t in SafeTypes(a)) {
						if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) {
							found = t;
						}
					}
				}
				types[name] = found;
			}
			if (found == null) {
				throw Error(line, "no component type " + name);
			}
			return found;
		}

		static Type[] SafeTypes(Assembly a)
		{
			try {
				return a.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		void Set(Component target, string member, string text, int line)
		{
			Type type = target.GetType();
			FieldInfo f = type.GetField(member, BindingFlags.Instance | BindingFlags.Public);
			if (f != null) {
				f.SetValue(target, Convert(text, f.FieldType, line));
				return;
			}
			PropertyInfo p = type.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.CanWrite) {
				p.SetValue(target, Convert(text, p.PropertyType, line));
				return;
			}
			throw Error(line, type.Name + " has no public field " + member);
		}

		internal object Convert(string text, Type type, int line)
		{
			try {
				return Value(text, type, line);
			} catch (FormatException) {
				throw Error(line, "can't read `" + text + "` as " + type.Name);
			}
		}

		object Value(string text, Type type, int line)
		{
			if (text == "null" && !type.IsValueType) {
				return null;
			}
			if (text.StartsWith("@")) {
				return Reference(text.Substring(1), type, line);
			}
			// A clip: or sprite: value gives a new object of that type that carries only the name,
			// where a Unity scene refers to an imported asset.
			if ((text.StartsWith("clip:") && type == typeof(AudioClip)) || (text.StartsWith("sprite:") && type == typeof(Sprite))) {
				Object placeholder = (Object)Activator.CreateInstance(type, true);
				placeholder.name = text.Substring(text.IndexOf(':') + 1);
				return placeholder;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) {
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string inner = text.Trim();
				if (!inner.StartsWith("[") || !inner.EndsWith("]")) {
					throw new FormatException();
				}
				inner = inner.Substring(1, inner.Length - 2);
				List<object> items = new List<object>();
				foreach (string item in inner.Length == 0 ? new string[0] : inner.Split(';')) {
					items.Add(Value(item.Trim(), element, line));
				}
				if (type.IsArray) {
					Array array = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++) {
						array.SetValue(items[i], i);
					}
					return array;
				}
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in items) {
					list.Add(item);
				}
				return list;
			}
			if (type == typeof(string)) {
				return text;
			}
			if (type == typeof(bool)) {
				return bool.Parse(text);
			}
			if (type == typeof(int)) {
				return int.Parse(text, CultureInfo.InvariantCulture);
			}
			if (type == typeof(float)) {
				return float.Parse(text, CultureInfo.InvariantCulture);
			}
			if (type == typeof(double)) {
				return double.Parse(text, CultureInfo.InvariantCulture);
			}
			if (type == typeof(LayerMask)) {
				return (LayerMask)int.Parse(text, CultureInfo.InvariantCulture);
			}
			if (type.IsEnum) {
				return Enum.Parse(type, text);
			}
			float[] n = Numbers(text);
			if (type == typeof(Vector2)) {
				return new Vector2(n[0], n[1]);
			}
			if (type == typeof(Vector3)) {
				return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
			}
			if (type == typeof(Color)) {
				return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			}
			if (type == typeof(Color32)) {
				return new Color32((byte)n[0], (byte)n[1], (byte)n[2], n.Length > 3 ? (byte)n[3] : (byte)255);
			}
			throw new FormatException();
		}

		static float[] Numbers(string text)
		{
			string[] parts = text.Split(',');
			float[] n = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				n[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			}
			if (n.Length < 2) {
				throw new FormatException();
			}
			return n;
		}

		object Reference(string text, Type type, int line)
		{
			ObjectLine o = objects.Find(x => x.name == text);
			GameObject go = o != null ? o.go : GameObject.Find(text);
			if (go == null) {
				throw Error(line, "no object " + text);
			}
			if (type == typeof(GameObject) || type == typeof(Object)) {
				return go;
			}
			Component c = go.GetComponent(type);
			if (c == null) {
				throw Error(line, text + " has no " + type.Name);
			}
			return c;
		}
	}
}
