// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only what src/ and example/ call.
// There is no renderer, sound device, browser or store here; the start in example/ plays the
// engine's part of building scenes and calling Start and Update.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		// The objects of the loaded scene; a new GameObject joins it, as in Unity.
		internal static List<GameObject> scene = new List<GameObject>();

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in scene)
			{
				foreach (Component component in go.components)
				{
					if (type.IsInstanceOfType(component))
						return component;
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return new Vector3(x / length, y / length, z / length);
			}
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Transform target)
		{
			forward = (target.position - position).normalized;
		}
	}

	public class AudioClip : Object
	{
	}

	// No sound device: the clip settings are kept and nothing plays.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	// Saved as key=value lines in the working folder, so values survive a restart.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		// Read from the file once, then kept in memory; SetInt writes them back.
		static Dictionary<string, int> Load()
		{
			if (values == null)
				values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
			return values;
		}

		public static int GetInt(string key)
		{
			int value;
			Load().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Load()[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// The key held down in this frame, and the key that went down in this frame.
		public static KeyCode held;
		public static KeyCode down;

		public static bool GetKey(KeyCode key)
		{
			return key != KeyCode.None && key == held;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == down;
		}
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor;
		public static string loadedLevelName;
		// Set by LoadLevel; the start loads it at the end of the frame.
		public static string levelToLoad;
		public static bool quit;

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static void Quit()
		{
			quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}
}
