// Stand-in for the Unity engine (UnityEngine.dll): objects, components and the messages between them.
// Only the members that src/, Player and the tests call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// Destroy happens at the end of the frame (Engine.Step), which calls OnDestroy.
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null && !Engine.pending.Contains(go))
				Engine.pending.Add(go);
		}

		// Makes a live copy of a view loaded by Resources.Load, named "<name>(Clone)".
		public static Object Instantiate(Object original) {
			GameObject go = View.Build(((GameObject)original).asset);
			go.name = original.name + "(Clone)";
			return go;
		}

		// The first active object's component of that type, or null.
		public static Object FindObjectOfType(Type type) {
			GameObject found = Engine.objects.Find(go => go.activeInHierarchy && go.GetComponent(type) != null);
			return found == null ? null : found.GetComponent(type);
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly string asset;
		internal bool destroyed;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name) : this(name, null) {
			Engine.objects.Add(this);
		}

		// A view as Resources.Load returns it: not in the scene until instantiated.
		internal GameObject(string name, string asset) {
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		internal Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = (T)AddComponent(typeof(T));
			Engine.Call(c, "Awake", null);
			return c;
		}

		internal Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method of that name, public or not, on every script of this object.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName, value);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		Transform parent_transform;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parent_transform; }
			set {
				if (parent_transform != null)
					parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string name) {
			return children.Find(t => t.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the routine to its first yield; Engine.Step resumes it on the next frame,
		// or once the AsyncOperation it yields is done.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}
}
