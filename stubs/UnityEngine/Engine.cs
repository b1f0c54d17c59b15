// A plain stand-in for the Unity engine: the host's frame loop, time, input, screen, application and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: it runs the frames, holds the scene, the assets and the
	/// resources, and feeds the input of the next frame.
	/// </summary>
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public double at; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static int frameCount;
		internal const double Epsilon = 1e-4;

		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Vector3 mousePosition;
		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static Touch[] touches = new Touch[0];

		public static bool quitRequested;

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void SetMouse(Vector3 position, bool down, bool held, bool up)
		{
			mousePosition = position;
			mouseDown = down;
			mouseHeld = held;
			mouseUp = up;
		}
		public static void SetTouches(params Touch[] next) { touches = next; }

		public static void MakeAsset(GameObject root)
		{
			root.isAsset = true;
			foreach (Transform child in root.transform.children) MakeAsset(child.gameObject);
		}

		public static void AddResource(string path, Object asset) { resources.Add(new KeyValuePair<string, Object>(path, asset)); }
		internal static IEnumerable<KeyValuePair<string, Object>> Resources { get { return resources; } }

		public static void Clear()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			resources.Clear();
			touching.Clear();
			ClearInput();
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			quitRequested = false;
		}

		static void ClearInput()
		{
			keys.Clear();
			mouseDown = mouseHeld = mouseUp = false;
			touches = new Touch[0];
		}

		internal static bool Live(Component c)
		{
			return Object.Alive(c) && !c.gameObject.isAsset && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		static List<T> LiveComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in objects.ToArray())
				if (!g.isAsset && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t && Live(t)) list.Add(t);
			return list;
		}

		static void Message(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour m in behaviours)
				if (Live(m)) Messages.Call(m, method, false, null);
		}

		/// <summary>
		/// One frame: Awake then Start for new behaviours, FixedUpdate, the 2D triggers, Update, due
		/// coroutines and invokes, animators and audio, LateUpdate. The input set for it is then
		/// cleared.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			List<MonoBehaviour> fresh = LiveComponents<MonoBehaviour>().Where(m => !m.started).ToList();
			foreach (MonoBehaviour m in fresh)
				if (!m.awoken && Live(m)) { m.awoken = true; Messages.Call(m, "Awake", false, null); }
			foreach (MonoBehaviour m in fresh)
				if (!m.started && Live(m)) { m.started = true; Messages.Call(m, "Start", false, null); }

			List<MonoBehaviour> running = LiveComponents<MonoBehaviour>().Where(m => m.started).ToList();
			// FixedUpdate runs exactly once a frame with the frame's own delta here, while Unity
			// runs it on a fixed timestep, zero or more times a frame.
			Message(running, "FixedUpdate");
			Triggers();
			Message(running, "Update");

			foreach (Routine r in routines.ToArray())
			{
				if (!Live(r.owner)) routines.Remove(r);
				else if (frameCount >= r.frame && Time.time + Epsilon >= r.at) Step(r);
			}
			foreach (Invocation i in invokes.ToArray())
				if (Time.time + Epsilon >= i.at && invokes.Remove(i) && Object.Alive(i.owner))
					Messages.Call(i.owner, i.method, false, null);

			foreach (Animator a in LiveComponents<Animator>()) a.Tick();
			foreach (AudioSource s in LiveComponents<AudioSource>()) s.Tick(deltaTime);

			Message(running, "LateUpdate");
			ClearInput();
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.at = Time.time + (wait != null ? wait.seconds : 0);
		}

		/// <summary>
		/// Enter on the first frame that two boxes overlap, Stay on the next ones; at least one of
		/// the two must be a trigger.
		/// </summary>
		static void Triggers()
		{
			List<BoxCollider2D> boxes = LiveComponents<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					// Trigger messages need no Rigidbody2D here, unlike Unity, and no
					// OnTriggerExit2D is ever sent when a pair parts.
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					now.Add((a, b));
				}
			foreach ((BoxCollider2D a, BoxCollider2D b) in now)
			{
				string method = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				if (Live(a) && Live(b))
				{
					Messages.Send(a.gameObject, method, true, b);
					Messages.Send(b.gameObject, method, true, a);
				}
			}
			touching = now;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>
		/// Only button 0 is known to this stub, while Unity also reports the other buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable here with fixed defaults, while in Unity they are read-only and give
		/// the real window size.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

	public static class Application
	{
		/// <summary>
		/// A player platform, not an editor: the game reads touch swipes, not mouse swipes.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer");

		/// <summary>
		/// The folder is there whenever it is read, as on a device.
		/// </summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
		/// <summary>
		/// Only raises a flag for the host to read, while Unity ends the player here.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Engine.Resources.Where(r => r.Key == path).Select(r => r.Value as T).FirstOrDefault(o => o != null);
		}

		public static Object[] LoadAll(string path)
		{
			return Engine.Resources.Where(r => r.Key.StartsWith(path + "/")).Select(r => r.Value).ToArray();
		}
	}
}
