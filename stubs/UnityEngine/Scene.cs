// A stand-in for the Unity engine, not the engine: the scene and its frame loop, time, input,
// level loading and the log, with only the members that the game's scripts call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>Holds the GameObjects of the loaded level and runs its frames.</summary>
	public static class Scene {
		public static List<GameObject> objects = new List<GameObject>();
		private static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		private static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		public static void Clear () {
			objects.Clear();
			awoken.Clear();
			started.Clear();
			overlaps.Clear();
		}

		/// <summary>
		/// Runs one frame: Awake for scripts new to the scene, Start for those not yet started, Update
		/// for all; then agents move, sounds play on, triggers are checked and a level asked for loads.
		/// </summary>
		public static void Frame (float deltaTime) {
			Input.NextFrame();
			Time.deltaTime = deltaTime;
			Time.smoothDeltaTime = deltaTime;
			List<MonoBehaviour> scripts = All<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				if (awoken.Add(script)) {
					Send(script, "Awake");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (started.Add(script)) {
					Send(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (objects.Contains(script.gameObject)) {
					Send(script, "Update");
				}
			}
			foreach (NavMeshAgent agent in All<NavMeshAgent>()) {
				agent.Move(deltaTime);
			}
			foreach (AudioSource source in All<AudioSource>()) {
				source.Advance(deltaTime);
			}
			CheckTriggers();
			Application.LoadAskedLevel();
		}

		private static List<T> All<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject o in objects.ToArray()) {
				found.AddRange(o.GetComponents<T>());
			}
			return found;
		}

		/// <summary>Calls the script's method of that name, private or inherited, if it has one.</summary>
		private static void Send (MonoBehaviour script, string message, params object[] args) {
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (System.Type type = script.GetType(); type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, flags);
				if (method != null) {
					if (method.GetParameters().Length == args.Length) {
						method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
					}
					return;
				}
			}
		}

		/// <summary>OnTriggerEnter and OnTriggerExit go to both objects when an overlap with a trigger starts or ends.</summary>
		private static void CheckTriggers () {
			List<Collider> colliders = All<Collider>();
			foreach (Collider a in colliders) {
				foreach (Collider b in colliders) {
					if (a == b || !(a.isTrigger || b.isTrigger)) {
						continue;
					}
					Vector3 apart = a.transform.position - b.transform.position;
					Vector3 size = a.size + b.size;
					bool touching = System.Math.Abs(apart.x) * 2 < size.x && System.Math.Abs(apart.y) * 2 < size.y
						&& System.Math.Abs(apart.z) * 2 < size.z;
					if (touching ? !overlaps.Add((a, b)) : !overlaps.Remove((a, b))) {
						continue;
					}
					foreach (MonoBehaviour script in a.gameObject.GetComponents<MonoBehaviour>()) {
						Send(script, touching ? "OnTriggerEnter" : "OnTriggerExit", b);
					}
				}
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
	}

	public enum KeyCode {
		X
	}

	/// <summary>
	/// The caller says which named inputs are held from the next frame on; a key's name is its KeyCode
	/// in lower case, the mouse's buttons are "mouse0", "mouse1" and so on.
	/// </summary>
	public static class Input {
		private static HashSet<string> held = new HashSet<string>();
		private static HashSet<string> now = new HashSet<string>();
		private static HashSet<string> before = new HashSet<string>();
		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Holds these inputs, and no others, from the next frame on; every axis goes back to 0.</summary>
		public static void Hold (params string[] names) {
			held = new HashSet<string>(names);
			axes.Clear();
		}

		public static void SetAxis (string name, float value) {
			axes[name] = value;
		}

		internal static void NextFrame () {
			before = now;
			now = new HashSet<string>(held);
		}

		public static bool GetButton (string name) {
			return now.Contains(name);
		}

		public static bool GetKeyDown (KeyCode key) {
			string name = key.ToString().ToLower();
			return now.Contains(name) && !before.Contains(name);
		}

		public static bool GetKeyUp (string name) {
			return before.Contains(name) && !now.Contains(name);
		}

		public static bool GetMouseButtonUp (int button) {
			return GetKeyUp("mouse" + button);
		}

		public static float GetAxis (string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}
	}

	public static class Application {
		private static Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
		private static string askedLevel;
		public static string loadedLevelName { get; private set; }

		/// <summary>What the build's levels are: the builder makes the level's objects in an empty scene.</summary>
		public static void AddLevel (string name, System.Action builder) {
			builders[name] = builder;
		}

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel (string name) {
			askedLevel = name;
		}

		internal static void LoadAskedLevel () {
			if (askedLevel == null) {
				return;
			}
			string name = askedLevel;
			askedLevel = null;
			Scene.Clear();
			loadedLevelName = name;
			builders[name]();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine(message);
		}
	}
}
