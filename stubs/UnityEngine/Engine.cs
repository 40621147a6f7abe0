// Stand-in for the Unity engine's objects and player loop: scenes are built by the host, and each
// frame runs Start, Update and the due Invokes of the active scripts, as the Unity player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>Puts a copy of a GameObject into the scene.</summary>
		public static Object Instantiate(Object original) {
			return new GameObject(original.name + "(Clone)");
		}

		public static T FindObjectOfType<T>() where T : Object {
			return PlayerLoop.Active.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active; } }

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) {
			return PlayerLoop.Active.FirstOrDefault(o => o.name == name);
		}

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (PlayerLoop.loading || !PlayerLoop.objects.Contains(this)) return;
			if (value) Wake();
			else SendMessage("OnDisable");
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method of that name on every script of this object.</summary>
		public void SendMessage(string methodName, params object[] args) {
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) PlayerLoop.Call(script, methodName, args);
		}

		internal IEnumerable<MonoBehaviour> Scripts { get { return components.OfType<MonoBehaviour>(); } }

		internal void Wake() {
			foreach (var script in Scripts.ToList()) {
				if (!script.awoken) {
					script.awoken = true;
					PlayerLoop.Call(script, "Awake");
				}
				PlayerLoop.Call(script, "OnEnable");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print(object message) {
			Debug.Log(message);
		}

		/// <summary>Calls the method after the delay in scaled time; a method the script lacks logs an error.</summary>
		public void Invoke(string methodName, float time) {
			if (GetType().GetMethod(methodName, PlayerLoop.Methods) == null)
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else
				PlayerLoop.invokes.Add(Tuple.Create(this, methodName, PlayerLoop.time + time));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		/// <summary>The rotation as degrees around x, y and z, each from 0 to 360, as Unity gives them.</summary>
		public Vector3 eulerAngles {
			get {
				Quaternion q = rotation;
				double degrees = 180 / Math.PI;
				double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
				double y = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				double z = Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3((float)(x * degrees + 360) % 360, (float)(y * degrees + 360) % 360, (float)(z * degrees + 360) % 360);
			}
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Turns to face the target with the world's up kept up.</summary>
		public void LookAt(Transform target) {
			float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			double degrees = 180 / Math.PI;
			rotation = Quaternion.Euler((float)(-Math.Atan2(y, Math.Sqrt(x * x + z * z)) * degrees), (float)(Math.Atan2(x, z) * degrees), 0);
		}
	}

	/// <summary>
	/// The player's loop: the scene list, the host's scene builder, loading and frames.
	/// </summary>
	public static class PlayerLoop {
		public static string[] scenes = { "MainMenu", "Level1", "ImpossibleLevel1" };
		public static Action<string> builder;
		public static bool quit;
		public static KeyCode? pressed;
		internal static KeyCode? down;
		internal static int current, pending = -1;
		internal static float time;
		internal static bool loading;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static IEnumerable<GameObject> Active { get { return objects.Where(o => o.activeSelf).ToList(); } }

		/// <summary>Destroys the scene's objects and pending Invokes, builds the scene, then wakes its active objects.</summary>
		public static void Load(int index) {
			foreach (var o in Active) o.SendMessage("OnDisable");
			objects.Clear();
			invokes.Clear();
			pending = -1;
			current = index;
			loading = true;
			builder(scenes[index]);
			loading = false;
			foreach (var o in Active) o.Wake();
		}

		/// <summary>Runs one frame: a pending load, Start once, Update, then the Invokes that are due.</summary>
		public static void Frame(float deltaTime) {
			if (pending >= 0) Load(pending);
			down = pressed;
			pressed = null;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			var scripts = Active.SelectMany(o => o.Scripts).ToList();
			foreach (var script in scripts.Where(s => s.enabled && !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in scripts.Where(s => s.enabled && s.started && s.gameObject.activeSelf)) Call(script, "Update");
			foreach (var due in invokes.Where(i => i.Item3 <= time).ToList()) {
				invokes.Remove(due);
				Call(due.Item1, due.Item2);
			}
			down = null;
		}

		/// <summary>Calls a script's method by name, as Unity calls its messages; an exception is logged.</summary>
		internal static void Call(MonoBehaviour script, string methodName, params object[] args) {
			try {
				script.GetType().GetMethod(methodName, Methods)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
