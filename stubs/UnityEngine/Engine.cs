// Plain stand-in for the game engine's services (the engine cannot run here): time, saved settings, input,
// application, audio, physics components, GUI labels, attributes and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Starts at a fixed 0.02, where Unity measures each frame's time.
		/// </summary>
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	// Kept in memory; the host reads and writes them as lines "key = value".
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string value) ? value : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void DeleteAll() => values.Clear();

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		internal static void Load(string path)
		{
			if (File.Exists(path))
				foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split(" = ", 2)).Where(p => p.Length == 2))
					values[pair[0]] = pair[1];
		}

		internal static void Save(string path)
		{
			File.WriteAllLines(path, values.Select(p => p.Key + " = " + p.Value));
		}
	}

	public enum KeyCode { A, D, E, Q, S, W, LeftArrow, RightArrow, Escape, LeftShift, LeftControl }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Runtime.held.Contains(key) || Runtime.pressed.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Runtime.pressed.Contains(key);
		public static int touchCount => Runtime.touches.Count;
		public static Touch GetTouch(int index) => new Touch { position = Runtime.touches[index] };

		public static float GetAxis(string axisName)
		{
			// Only Horizontal answers here, and it jumps at once to -1, 0 or 1. Unity smooths
			// keyboard axes over time and reads each axis from its input settings.
			if (axisName != "Horizontal")
				return 0f;
			return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static void Quit()
		{
			Runtime.quit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 whatever the window, while Unity reports the real screen size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	// Sound is blank here: a clip is only a name and a length.
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// The pitch is stored but isPlaying ignores it, whereas in Unity a higher pitch plays a
		/// clip faster.
		/// </summary>
		public float pitch = 1f;
		[NonSerialized] double start;
		[NonSerialized] float playing;

		public void Play() => Begin(clip);
		public void PlayOneShot(AudioClip shot) => Begin(shot);
		public bool isPlaying => Runtime.realTime < start + playing;

		void Begin(AudioClip playedClip)
		{
			start = Runtime.realTime;
			playing = playedClip?.length ?? 0f;
		}
	}

	public class Mesh : Object
	{
		internal Vector3 size = new Vector3(1, 1, 1);
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }

		public void Pause()
		{
			isPaused = true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Vector3 Size => new Vector3(1, 1, 1);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Size => size;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override Vector3 Size => sharedMesh?.size ?? base.Size;
	}

	public class Rigidbody : Component
	{
		Vector3 moving;
		public bool isKinematic;

		public Vector3 velocity
		{
			get => isKinematic ? Vector3.zero : moving;
			set => moving = value;
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
			// Only the text is kept, in Runtime.labels; position and style are ignored and nothing
			// is drawn, unlike Unity.
			Runtime.labels.Add(text);
		}
	}
}
