// Stand-in for the Unity engine (UnityEngine.dll): the frame loop that the Unity player runs,
// and the small engine classes that src/ calls. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	// What the Unity player does between frames; Player and the tests step it.
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pending = new List<GameObject>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly List<Action> posted = new List<Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Set by Application.Quit: the host ends.
		public static bool quit;

		public static void Reset() {
			objects.Clear();
			pending.Clear();
			coroutines.Clear();
			posted.Clear();
			quit = false;
			Time.timeScale = 1f;
		}

		// Runs at the start of the next frame, as a message sent from the Java side does.
		public static void Post(Action action) {
			posted.Add(action);
		}

		public static void Step() {
			KeyValuePair<MonoBehaviour, IEnumerator>[] resumed = coroutines.ToArray();
			Action[] actions = posted.ToArray();
			posted.Clear();
			foreach (Action a in actions)
				a();
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour)
							live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in live)
				if (b.enabled && !b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in live)
				if (b.enabled && b.started && !b.gameObject.destroyed)
					Call(b, "Update", null);
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> co in resumed) {
				AsyncOperation wait = co.Value.Current as AsyncOperation;
				if (co.Key.gameObject.destroyed || (wait == null || wait.isDone) && !co.Value.MoveNext())
					coroutines.Remove(co);
			}
			Input.released.Clear();
			while (pending.Count > 0) {
				GameObject go = pending[0];
				pending.RemoveAt(0);
				DestroyNow(go);
			}
		}

		static void DestroyNow(GameObject go) {
			if (go.destroyed)
				return;
			while (go.transform.childCount > 0)
				DestroyNow(go.transform.GetChild(0).gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, "OnDestroy", null);
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		// Calls a method by name, public or not, with the value or with no argument.
		internal static void Call(object target, string name, object value) {
			Type type = target.GetType();
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1)
							m = mi;
				methods[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public static class Time {
		static readonly Stopwatch clock = Stopwatch.StartNew();
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

		// The host lets go of a key: GetKeyUp is true during the next frame.
		public static void Release(KeyCode key) {
			released.Add(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return released.Contains(key);
		}
	}

	public class AsyncOperation {
		public bool isDone = true;
	}

	// No engine scenes exist: a level load is recorded and done at once.
	public static class Application {
		public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TankGame");
		public static int loadedLevel;
		public static string loadedLevelName = string.Empty;

		public static AsyncOperation LoadLevelAsync(int index) {
			loadedLevel = index;
			return new AsyncOperation();
		}

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Mathf {
		public static float Ceil(float f) {
			return (float)Math.Ceiling(f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public class BoxCollider : Behaviour {
	}

	// No sound device: playing is silent.
	public class AudioSource : Behaviour {
		public void Play() {
		}
	}

	// Reaches the C# class of the Java class's full name and calls its static methods, as JNI would.
	public class AndroidJavaClass {
		readonly Type type;

		public AndroidJavaClass(string className) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? a.GetType(className);
		}

		public void CallStatic(string methodName, params object[] args) {
			type.GetMethod(methodName).Invoke(null, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return (T)type.GetMethod(methodName).Invoke(null, args);
		}
	}
}
