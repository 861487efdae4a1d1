// Stands in for the Unity engine: the members the scripts call, a frame loop (Engine.Frame), and a print,
// time first, of what a player would see or hear. The game is 2D: a Quaternion turns about z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2(float x, float y)
	{
		public float x = x, y = y;
		public static Vector2 zero => default;
		/// <summary>
		/// A zero vector gives NaN components in this stub, where Unity returns the zero vector.
		/// </summary>
		public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
		public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public static Vector3 zero => default;
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		internal float z;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new() { z = z };
		public static Quaternion Euler(Vector3 euler) => new() { z = euler.z };
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			(float sin, float cos) = MathF.SinCos(q.z * MathF.PI / 180);
			return new(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public static class Random
	{
		static System.Random random = new();
		public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static KeyCode[] held = [], before = [];
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
		/// <summary>
		/// Jumps straight to -1, 0 or 1 without Unity's smoothing, and any name but Horizontal
		/// reads the up and down arrows.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow) : Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow);
		static int Key(KeyCode key) => held.Contains(key) ? 1 : 0;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for the process only, where Unity saves values between runs.
		/// </summary>
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds(float seconds)
	{
		internal float seconds = seconds;
	}

	public class Object
	{
		public string name;
		public static void Destroy(GameObject obj, float t = 0) => obj.removeAt = Engine.now + t;
		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// The copy keeps the original name, where Unity appends (Clone), and each component is
			// only a shallow member-wise copy.
			GameObject copy = new(original.name) { tag = original.tag };
			copy.transform = new() { position = position, rotation = rotation };
			foreach (Component component in original.components)
				copy.Add((Component)component.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "";
		public Transform transform = new();
		internal List<Component> components = new();
		internal bool kept;
		internal float removeAt = float.MaxValue;

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T component) where T : Component
		{
			components.Add(component);
			component.gameObject = this;
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only logs here, while Unity would deactivate the object and stop its updates.
		/// </summary>
		public void SetActive(bool value) => Engine.Log(name + (value ? " shown" : " hidden"));
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public void Rotate(Vector3 eulers) => rotation.z += eulers.z;
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public class Collider2D : Component
	{
		public float radius;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume, pitch;
		public bool loop;
		public void Play() => Engine.Log("sound " + clip.name);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.waits.Add((Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), this, () => StartCoroutine(routine)));
		}

		public void Invoke(string methodName, float time) => Engine.waits.Add((Engine.now + time, this, () => Engine.Send(this, methodName)));
	}

	public static class Engine
	{
		internal static List<GameObject> scene = new();
		internal static List<(float at, MonoBehaviour owner, Action run)> waits = new();
		internal static float now;

		public static void Frame(float deltaTime, params KeyCode[] held)
		{
			(Input.before, Input.held) = (Input.held, held);
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>(scene))
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			Collider2D[] colliders = All<Collider2D>(scene);
			foreach (Collider2D a in colliders)
				foreach (Collider2D b in colliders)
				{
					Vector2 d = (Vector2)a.transform.position - b.transform.position;
					// An overlapping pair gets OnTriggerEnter2D on every frame it overlaps, not
					// only when contact begins as in Unity, and needs no Rigidbody2D.
					if (a != b && d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius))
						foreach (MonoBehaviour behaviour in All<MonoBehaviour>([a.gameObject]))
							Send(behaviour, "OnTriggerEnter2D", b);
				}
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>(scene))
				Send(behaviour, "Update");
			foreach (var wait in waits.FindAll(w => w.at <= now))
			{
				waits.Remove(wait);
				if (scene.Contains(wait.owner.gameObject))
					wait.run();
			}
			scene.RemoveAll(g => g.removeAt <= now);
		}

		static T[] All<T>(IEnumerable<GameObject> objects) => objects.SelectMany(g => g.components.OfType<T>()).ToArray();

		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			try
			{
				behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				Log(behaviour + "." + message + ": " + e.InnerException.Message);
			}
		}

		internal static void Log(string line) => Console.WriteLine($"{now:0.00} {line}");
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Action[] scenes;

		public static void LoadScene(int sceneBuildIndex)
		{
			// Clears and rebuilds at once, where Unity completes the load in the next frame.
			Engine.scene.RemoveAll(g => !g.kept);
			scenes[sceneBuildIndex]();
		}
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Component
	{
		public string text { set => UnityEngine.Engine.Log(gameObject.name + ": " + value); }
	}
}
