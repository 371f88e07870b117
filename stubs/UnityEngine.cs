// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI.Text), which is not rebuilt here: only the
// members the game's scripts call, plus the few the example host needs to build scenes and deliver
// messages (marked "host"). No rendering, physics or audio: draws are recorded, sounds and loads printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ExecuteInEditMode : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3();
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(MathF.Min(a.x, b.x), MathF.Min(a.y, b.y), MathF.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(MathF.Max(a.x, b.x), MathF.Max(a.y, b.y), MathF.Max(a.z, b.z));
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => FormattableString.Invariant($"{x:0.#} {y:0.#} {width:0.#} {height:0.#}");
	}

	public class Texture2D { public string name; }

	public class GUIStyle { }

	public enum KeyCode { None = 0, Escape = 27 }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time; // host: game time at this frame's start, advanced at each frame's end
		// The host's frame lasts 0.1 s of game time, scaled.
		public static float deltaTime => 0.1f * timeScale;
	}

	public static class Screen
	{
		public static int width = 1000, height = 600;
	}

	public static class Input
	{
		public static KeyCode keyDown; // host: the key that goes down in this frame
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Application
	{
		public static string loadedLevelName; // host: set when a scene opens
		public static object levelToLoad; // host: an index or a name, taken at the frame's end
		public static event Action quitting;
		public static void LoadLevel(int index) => levelToLoad = index;
		public static void LoadLevel(string name) => levelToLoad = name;
		public static void OpenURL(string url) => Console.WriteLine("url " + url);
		public static void Quit()
		{
			Console.WriteLine("quit");
			PlayerPrefs.Save();
			quitting?.Invoke();
		}
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
		public static string file; // host: where Save writes; none keeps them in memory

		public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
		public static void SetString(string key, string value) => values[key] = value;

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}

		// host: reads the file Save writes to
		public static void Open(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					var pair = line.Split('\t', 2);
					values[pair[0]] = pair[1];
				}
		}
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static Vector2? click; // host: the click this frame's buttons take
		public static float rotation; // host: what RotateAroundPivot turned, reset for each OnGUI
		public static readonly List<string> drawn = new List<string>(); // host: this frame's draws

		public static void DrawTexture(Rect position, Texture2D image) =>
			drawn.Add(image.name + " " + position + (rotation != 0 ? " rotated " + rotation : ""));

		public static bool Button(Rect position, string text, GUIStyle style) =>
			click is Vector2 c && c.x >= position.x && c.x < position.x + position.width
				&& c.y >= position.y && c.y < position.y + position.height;
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.rotation += angle;
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method, public or not, on every component that has it; an exception is printed, as Unity logs it.
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToArray())
				try
				{
					component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
				}
				catch (TargetInvocationException e)
				{
					Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent)
		{
			parent = newParent;
			newParent.children.Add(this);
		}

		public Transform GetChild(int index) => children[index];
		public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		List<(IEnumerator routine, float resumeAt)> running = new List<(IEnumerator, float)>();

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				running.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// host: resumes, once a frame, each coroutine whose wait is over
		public void StepCoroutines()
		{
			var due = running;
			running = new List<(IEnumerator, float)>();
			foreach (var (routine, resumeAt) in due)
				if (Time.time < resumeAt - 1e-4f)
					running.Add((routine, resumeAt));
				else
					StartCoroutine(routine);
		}
	}

	public class MeshRenderer : Component { public bool enabled = true; }

	public class Animation : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("sound " + gameObject.name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}
