// Stand-in for the Unity engine's services (UnityEngine): time, input set by the host, a fixed
// 1280 x 720 screen, a camera that draws nothing, textures that carry only their size, resources,
// application, PlayerPrefs in a text file, random numbers, math and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, smoothDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1;
	}

	public enum KeyCode { A, D, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host before a frame; the edges (key up, button down and up, touches) clear after it.</summary>
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Clear() {
			keysUp.Clear();
			mouseDown = mouseUp = false;
			touches.Clear();
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 0; } }	// not reported, as on some devices
	}

	public class Camera : Component {
		public RenderTexture targetTexture;

		/// <summary>The camera on the object tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>The screen centre is world (0, 0), one pixel to one unit.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
		}

		public void Render() {
		}
	}

	public enum TextureFormat { RGB24 }
	public enum TextAnchor { LowerCenter }

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) {
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}

	public class Animator : Component {
		public string state;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0) {
			state = stateName;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path) {
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Korean }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate;
		public static bool hasQuit;	// set by Quit: the host ends

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			hasQuit = true;
		}
	}

	/// <summary>Ints in a text file, key=value a line: PLAYERPREFS names it, else playerprefs.txt.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints;

		static string Path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, int> Ints {
			get {
				return ints ??= File.Exists(Path)
					? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Ints[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(Path, Ints.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Mathf {
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public void Normalize() {
			float length = Distance(this, new Vector3());
			this = length > 1e-5f ? this * (1 / length) : new Vector3();
		}

		public override string ToString() {
			return FormattableString.Invariant($"({x:F1}, {y:F1})");
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
