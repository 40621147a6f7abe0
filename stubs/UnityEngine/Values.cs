// Stand-in for the Unity engine's values and services that the scripts call: vectors, time, saved
// preferences (kept in memory), the application, resources (blank placeholders), audio, input and the log.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };

		/// <summary>Rotates by z degrees around z, then x around x, then y around y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			double r = Math.PI / 360;
			double sx = Math.Sin(x * r), cx = Math.Cos(x * r), sy = Math.Sin(y * r), cy = Math.Cos(y * r), sz = Math.Sin(z * r), cz = Math.Cos(z * r);
			return new Quaternion {
				x = (float)(sx * cy * cz + cx * sy * sz),
				y = (float)(cx * sy * cz - sx * cy * sz),
				z = (float)(cx * cy * sz - sx * sy * cz),
				w = (float)(cx * cy * cz + sx * sy * sz)
			};
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}
	}

	public static class Mathf {
		/// <summary>Eases from one value to the other, t clamped to 0..1.</summary>
		public static float SmoothStep(float from, float to, float t) {
			t = Math.Clamp(t, 0, 1);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.TryGetValue(key, out var value) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return prefs.TryGetValue(key, out var value) ? (float)value : defaultValue;
		}

		public static void DeleteAll() {
			prefs.Clear();
		}
	}

	public static class Application {
		public static int loadedLevel { get { return PlayerLoop.current; } }

		/// <summary>The scene is loaded at the start of the next frame.</summary>
		public static void LoadLevel(int index) {
			PlayerLoop.pending = index;
		}

		public static void LoadLevel(string name) {
			LoadLevel(Array.IndexOf(PlayerLoop.scenes, name));
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Quit");
			PlayerLoop.quit = true;
		}
	}

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientSkyColor;
	}

	public static class Resources {
		/// <summary>A blank placeholder asset of the asked type and name, kept out of the scene.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			var asset = systemTypeInstance == typeof(GameObject) ? new GameObject(path) : (Object)Activator.CreateInstance(systemTypeInstance);
			PlayerLoop.objects.Remove(asset as GameObject);
			asset.name = path;
			return asset;
		}
	}

	public class Material : Object {
	}

	public class Collider : Component {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return PlayerLoop.down == key;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement {
}

namespace UnityEngine.EventSystems {
}
