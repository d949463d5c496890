// Stand-in for the Unity engine: the types and members of UnityEngine, UnityEngine.UI and
// UnityEngine.SceneManagement that the game's scripts call, and EngineHost, which runs the frames
// as the engine would for the host (the example and the tests). It renders, plays and shows nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null check; Unity's bool conversion also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }

		public static void DontDestroyOnLoad (GameObject target) { target.kept = true; }

		/// <summary>
		/// Copies only the components, shallowly, onto a new active object; Unity also copies child
		/// objects and keeps the original's active state.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in original.components)
				copy.Attach (c.Clone ());
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, inScene, kept;

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			if (inScene) EngineHost.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T ();
			Attach (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (inScene && active && !EngineHost.building) EngineHost.Wake (c);
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		/// <summary>
		/// No OnDisable is sent and a parent's state doesn't hide its children here, unlike Unity;
		/// deactivating stops the object's coroutines, and activating sends OnEnable, with Awake
		/// the first time.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value) return;
			active = value;
			if (!inScene || EngineHost.building) return;
			if (!value) EngineHost.routines.RemoveAll (r => r.owner.gameObject == this);
			else foreach (var c in components.ToArray ()) if (active) EngineHost.Wake (c);
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (var m in GetComponents<MonoBehaviour> ()) EngineHost.Send (m, methodName, value);
		}

		public static GameObject Find (string name) { return EngineHost.Live ().FirstOrDefault (o => o.name == name); }

		public static GameObject FindWithTag (string tag) { return EngineHost.Live ().FirstOrDefault (o => o.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return EngineHost.Live ().Where (o => o.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component Clone () { return (Component) MemberwiseClone (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add (new EngineHost.Call { owner = this, method = methodName, at = EngineHost.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName) { EngineHost.invokes.RemoveAll (i => i.owner == this && i.method == methodName); }

		public void StartCoroutine (IEnumerator routine)
		{
			var r = new EngineHost.Routine { owner = this, it = routine };
			EngineHost.routines.Add (r);
			EngineHost.Step (r);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 forward { get { return new Vector3 (N.Vector3.Transform (N.Vector3.UnitZ, rotation.q)); } }
	}

	public struct Vector2
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }

		public float magnitude { get { return new N.Vector3 (x, y, z).Length (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0f, 1f)) };
		}

		// Turns +z to face forward, with y up.
		public static Quaternion LookRotation (Vector3 forward)
		{
			float yaw = MathF.Atan2 (forward.x, forward.z), pitch = -MathF.Asin (forward.y / forward.magnitude);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (yaw, pitch, 0f) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static readonly Color red = new Color { r = 1f, a = 1f };
	}

	public struct RaycastHit
	{
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera);
	}

	public class Camera : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying never turns false again here; in Unity it does when the clip ends or is
		/// stopped.
		/// </summary>
		public void Play () { isPlaying = true; }

		public void PlayOneShot (AudioClip clip) { isPlaying = true; }
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }

		public bool GetBool (string name) { return bools.TryGetValue (name, out var value) && value; }
	}

	public class Animation : Component
	{
		string playing;

		/// <summary>
		/// IsPlaying stays true for the last name played; Unity's turns false once a clip that
		/// doesn't loop ends.
		/// </summary>
		public void Play (string animation) { playing = animation; }

		public bool IsPlaying (string name) { return playing == name; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in memory and emptied by EngineHost.Reset; Unity saves these between runs.
		/// </summary>
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out var value) ? value : 0; }

		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }

		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
	}

	public enum RuntimePlatform { Android, LinuxPlayer }

	public enum KeyCode { Escape }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer here, whatever the machine.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Only raises the flag that the host's loop checks; unlike Unity, the process goes on.
		/// </summary>
		public static void Quit () { EngineHost.quit = true; }

		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		public static void LoadLevel (string name) { EngineHost.pending = name; }

		/// <summary>
		/// Returns no AsyncOperation, unlike Unity, and loads just as LoadLevel does, at the end of
		/// the current frame.
		/// </summary>
		public static void LoadLevelAsync (string name) { EngineHost.pending = name; }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Input
	{
		/// <summary>
		/// True only during the one frame after the host's KeyUp; no real input is read.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) { return EngineHost.keyUp == key; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	/// <summary>
	/// The engine's part for the host: scenes built by registered builders, frames, keys, native
	/// plugin messages and a reset to a fresh launch.
	/// </summary>
	public static class EngineHost
	{
		internal class Call { public MonoBehaviour owner; public string method; public float at, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float until; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(string target, string method, string arg)> messages = new List<(string, string, string)> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static float time;
		internal static int frame;
		internal static bool building;
		internal static string pending;
		internal static KeyCode? keyUp;
		public static bool quit;

		public static IReadOnlyDictionary<string, int> Prefs { get { return PlayerPrefs.ints; } }

		internal static IEnumerable<GameObject> Live () { return objects.Where (o => o.active).ToList (); }

		public static IEnumerable<GameObject> Objects { get { return Live (); } }

		public static void Register (string scene, Action build) { scenes [scene] = build; }

		/// <summary>A prefab: an object that only Instantiate copies, not itself in the scene.</summary>
		public static GameObject Prefab (string name) { return new GameObject (name, false); }

		public static void KeyUp (KeyCode key) { keyUp = key; }

		/// <summary>A native plugin's message to a named object, delivered at the next frame.</summary>
		public static void SendNativeMessage (string target, string method, string arg) { messages.Add ((target, method, arg)); }

		/// <summary>Drops every object but those kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
		public static void LoadScene (string scene)
		{
			if (!scenes.TryGetValue (scene, out var build)) {
				Debug.LogWarning ("Scene '" + scene + "' couldn't be loaded");
				return;
			}
			objects.RemoveAll (o => !o.kept);
			invokes.RemoveAll (i => !objects.Contains (i.owner.gameObject));
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
			building = true;
			try { build (); } finally { building = false; }
			foreach (var m in objects.ToArray ().SelectMany (o => o.GetComponents<MonoBehaviour> ()))
				if (!m.awoken && m.gameObject.active) Wake (m);
		}

		public static void Run (float seconds, float step)
		{
			for (float t = 0f; t < seconds - step / 2f; t += step) Frame (step);
		}

		public static void Frame (float step)
		{
			frame++;
			var queued = messages.ToArray ();
			messages.Clear ();
			foreach (var (target, method, arg) in queued) {
				var go = GameObject.Find (target);
				if (go) go.SendMessage (method, arg);
			}
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			var scripts = Live ().SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var m in scripts)
				if (!m.started && m.gameObject.active) {
					m.started = true;
					Send (m, "Start", null);
				}
			foreach (var m in scripts)
				if (m.started && m.gameObject.active) Send (m, "Update", null);
			foreach (var i in invokes.ToArray ())
				if (i.at <= time && invokes.Contains (i)) {
					if (i.repeat < 0f) invokes.Remove (i); else i.at += i.repeat;
					Send (i.owner, i.method, null);
				}
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && r.until <= time && routines.Contains (r)) Step (r);
			keyUp = null;
			if (pending != null) {
				var scene = pending;
				pending = null;
				LoadScene (scene);
			}
		}

		/// <summary>A fresh launch: no objects, scenes or saved prefs, and the scripts' statics as at start.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			messages.Clear ();
			scenes.Clear ();
			PlayerPrefs.ints.Clear ();
			time = 0f;
			frame = 0;
			pending = null;
			keyUp = null;
			quit = false;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Advertisements.Advertisement.isInitialized = false;
			Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
			if (launchStatics != null)
				foreach (var field in launchStatics) field.Key.SetValue (null, field.Value);
		}

		// The scripts' statics as they are before any script runs, taken when the first one wakes.
		static Dictionary<FieldInfo, object> launchStatics;

		static Dictionary<FieldInfo, object> Statics ()
		{
			var stubs = typeof (EngineHost).Assembly.GetName ().Name;
			return AppDomain.CurrentDomain.GetAssemblies ()
				.Where (a => a.GetReferencedAssemblies ().Any (n => n.Name == stubs))
				.SelectMany (a => a.GetTypes ()).Where (t => t.IsSubclassOf (typeof (MonoBehaviour)))
				.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));
		}

		internal static void Wake (Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			launchStatics ??= Statics ();
			if (!m.awoken) {
				m.awoken = true;
				Send (m, "Awake", null);
			}
			Send (m, "OnEnable", null);
		}

		internal static void Send (MonoBehaviour m, string method, object arg)
		{
			var info = m.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1));
			try {
				info?.Invoke (m, arg == null ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}

		internal static void Step (Routine r)
		{
			try {
				if (!r.it.MoveNext ()) {
					routines.Remove (r);
					return;
				}
			} catch (Exception e) {
				routines.Remove (r);
				Console.WriteLine (e);
				return;
			}
			r.frame = frame;
			r.until = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0f);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public float fadeAlpha = 1f, fadeDuration;

		/// <summary>
		/// Only records the target alpha and duration; nothing fades over time, unlike Unity.
		/// </summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			fadeAlpha = alpha;
			fadeDuration = duration;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Application.LoadLevel (sceneName); }
	}
}

namespace UnityEngine.Analytics
{
	// Placeholder: the scripts import this namespace and use nothing from it.
	public static class Analytics
	{
	}
}
