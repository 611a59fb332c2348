// Stand-in for the Unity engine (not rebuilt): time, preferences, application, logging, sound,
// animation state, camera, textures, GUI and input, reduced to what the scripts call.
// A texture is a blank placeholder with a size, a sound only knows whether it plays, and an
// Animator only holds its parameters and a current state name that the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
	}

	/// <summary>Values by key, in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) => Host.pendingLevel = Host.SceneIndex(name);
		public static void LoadLevel(int index) => Host.pendingLevel = index;
		public static void Quit() { Host.quit = true; Host.Write("[quit]"); }
		public static void OpenURL(string url) => Host.Write("[url] " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write("[log] " + Convert.ToString(message, CultureInfo.InvariantCulture));
		public static void LogError(object message) => Host.Write("[error] " + Convert.ToString(message, CultureInfo.InvariantCulture));
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>Host-side: the clip last started by PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot, float volumeScale) => lastOneShot = oneShot;
	}

	public struct AnimatorStateInfo
	{
		internal string fullPath;
		/// <summary>Matches the full path ("Base Layer.Action") or the bare state name.</summary>
		public bool IsName(string name) => fullPath == name || fullPath == "Base Layer." + name;
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>Host-side: the state the animation is in; the host sets it as clips would play.</summary>
		public string state = "Base Layer.Entry";
		internal readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPath = state };
		public override string ToString() => state + " " + string.Join(" ", parameters);
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Texture : Object
	{
		public virtual int width { get; } = 64;
		public virtual int height { get; } = 64;
	}

	public class Texture2D : Texture
	{
		readonly int w, h;
		public Texture2D(int width, int height) { w = width; h = height; }
		public override int width => w;
		public override int height => h;
	}

	public static class Resources
	{
		/// <summary>A blank placeholder texture of that name.</summary>
		public static Object Load(string path) => new Texture2D(64, 64) { name = path };
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	/// <summary>Immediate-mode GUI: each call is recorded for the host's screen list; buttons answer the host's click.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		static void Draw(string kind, Rect r, string what, GUIStyle style)
		{
			Vector2 a = matrix.Apply(new Vector2(r.x, r.y)), b = matrix.Apply(new Vector2(r.x + r.width, r.y + r.height));
			Host.drawn.Add(new Host.Drawn { kind = kind, rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y), text = what, style = style?.name ?? "" });
		}

		static bool Inside(Rect r, Vector2? point) => point.HasValue && r.Contains(matrix.Unapply(point.Value));

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text, style);
		public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name ?? "(none)", null);

		/// <summary>True on the frame of a click, or of a touch's end, inside it; the first such button uses it up.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text, style);
			if (!Inside(position, Host.click)) return false;
			Host.click = null;
			return true;
		}

		/// <summary>True on every frame the point is held inside it.</summary>
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Draw("repeat-button", position, text, style);
			return Inside(position, Host.held);
		}
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the host feeds it for the current frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<string> keysHeld = new HashSet<string>();
		internal static bool mouseDown;
		internal static Touch[] currentTouches = new Touch[0];

		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches => (Touch[])currentTouches.Clone();
		public static int touchCount => currentTouches.Length;
		public static Touch GetTouch(int index) => currentTouches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(string name) => keysHeld.Contains(name);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

		/// <summary>"Horizontal" from the left and right keys: -1, 0 or 1.</summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0) : 0;
	}
}
