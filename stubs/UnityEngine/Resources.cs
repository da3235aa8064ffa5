// Stand-in for the Unity engine (UnityEngine.dll): Resources.Load of text assets and views
// from the Resources folder beside the program. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine {

	public class TextAsset : Object {
		/// <summary>
		/// A writable public field in this stub, whereas in Unity TextAsset.text is a read-only
		/// property.
		/// </summary>
		public string text;
	}

	public static class Resources {
		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		// A ".view" file is a view (a GameObject to instantiate); any other file is a TextAsset.
		public static Object Load(string path, Type systemTypeInstance) {
			// The type argument is ignored in this stub, so the first file that matches the name
			// comes back whatever its kind. Unity instead returns only an asset of the requested
			// type, or null.
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(Path.GetDirectoryName(full)))
				return null;
			foreach (string file in Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*")) {
				string text = File.ReadAllText(file);
				if (file.EndsWith(".view"))
					return new GameObject(Path.GetFileName(path), text);
				TextAsset asset = new TextAsset();
				asset.name = Path.GetFileName(path);
				asset.text = text;
				return asset;
			}
			return null;
		}
	}

	// Builds a view: one object a line, children indented by tabs, as
	//   Name: Component Component(field=value, field=value) @field
	// A GameObject value names another object of the view; "@field" binds the object, or its
	// component of the field's type, to the public field of the root's script (arrays in order).
	static class View {
		static readonly Regex token = new Regex(@"@(\w+)|(\w+)(?:\(([^)]*)\))?");

		internal static GameObject Build(string text) {
			List<GameObject> made = new List<GameObject>();
			List<GameObject> stack = new List<GameObject>();
			List<object[]> values = new List<object[]>();
			List<object[]> binds = new List<object[]>();
			foreach (string line in text.Split('\n')) {
				string body = line.Trim();
				if (body.Length == 0 || body.StartsWith("#"))
					continue;
				int depth = line.Length - line.TrimStart('\t').Length;
				int colon = body.IndexOf(':');
				GameObject go = new GameObject(colon < 0 ? body : body.Substring(0, colon));
				if (depth > 0)
					go.transform.parent = stack[depth - 1].transform;
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				made.Add(go);
				if (colon < 0)
					continue;
				foreach (Match m in token.Matches(body.Substring(colon + 1))) {
					if (m.Groups[1].Success) {
						binds.Add(new object[] { go, m.Groups[1].Value });
						continue;
					}
					Component c = go.AddComponent(FindType(m.Groups[2].Value));
					if (m.Groups[3].Success)
						foreach (string pair in m.Groups[3].Value.Split(','))
							values.Add(new object[] { c, pair.Substring(0, pair.IndexOf('=')).Trim(), pair.Substring(pair.IndexOf('=') + 1).Trim() });
				}
			}
			foreach (object[] v in values)
				Set(v[0], (string)v[1], (string)v[2], made);
			Bind(made[0], binds);
			foreach (GameObject go in made)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour)
						Engine.Call(c, "Awake", null);
			return made[0];
		}

		static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null)
					return t;
			}
			throw new ArgumentException("No component " + name);
		}

		static void Set(object target, string member, string text, List<GameObject> made) {
			FieldInfo f = target.GetType().GetField(member);
			PropertyInfo p = target.GetType().GetProperty(member);
			Type type = f != null ? f.FieldType : p.PropertyType;
			object value = type == typeof(GameObject) ? made.Find(go => go.name == text)
				: Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (f != null)
				f.SetValue(target, value);
			else
				p.SetValue(target, value);
		}

		static void Bind(GameObject root, List<object[]> binds) {
			Dictionary<FieldInfo, ArrayList> arrays = new Dictionary<FieldInfo, ArrayList>();
			Dictionary<FieldInfo, Component> owners = new Dictionary<FieldInfo, Component>();
			foreach (object[] b in binds) {
				GameObject go = (GameObject)b[0];
				Component owner = root.components.Find(c => c.GetType().GetField((string)b[1]) != null);
				FieldInfo f = owner.GetType().GetField((string)b[1]);
				Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				object value = type == typeof(GameObject) ? go : (object)go.GetComponent(type);
				if (!f.FieldType.IsArray) {
					f.SetValue(owner, value);
					continue;
				}
				if (!arrays.ContainsKey(f))
					arrays[f] = new ArrayList();
				arrays[f].Add(value);
				owners[f] = owner;
			}
			foreach (KeyValuePair<FieldInfo, ArrayList> a in arrays)
				a.Key.SetValue(owners[a.Key], a.Value.ToArray(a.Key.FieldType.GetElementType()));
		}
	}
}
