// A plain stand-in for the Unity engine: renderers, materials, text, animators and particles. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		[NonSerialized] bool ownMaterials;

		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get; set; } = new Material[0];

		/// <summary>
		/// The renderer's own copies of its materials, made on first use.
		/// </summary>
		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					sharedMaterials = sharedMaterials.Select(m => m ? new Material(m) : m).ToArray();
					ownMaterials = true;
				}
				return sharedMaterials;
			}
		}
		public Material material { get { return materials[0]; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	/// <summary>
	/// The host's state machine for an Animator: the first state, the state that each trigger leads
	/// to (by default the trigger's own name), the method sent as a message on entering a state and
	/// the length in seconds of a state whose message comes at its end.
	/// </summary>
	public class AnimatorTable
	{
		public string defaultState = "";
		public Dictionary<string, string> triggers = new Dictionary<string, string>();
		public Dictionary<string, string> events = new Dictionary<string, string>();
		public Dictionary<string, float> lengths = new Dictionary<string, float>();
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public AnimatorTable table;
		[NonSerialized] string state;
		[NonSerialized] List<string> pendingTriggers = new List<string>();
		[NonSerialized] List<string> entered = new List<string>();
		[NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized] string lasting;
		[NonSerialized] float enteredAt;

		public string currentState { get { return state ?? (table != null ? table.defaultState : ""); } }

		public void Play(string stateName) { Enter(stateName); }
		public void SetTrigger(string name) { pendingTriggers.Add(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = currentState }; }

		void Enter(string stateName)
		{
			state = stateName;
			enteredAt = Time.time;
			entered.Add(stateName);
		}

		/// <summary>
		/// The animator's update: pending triggers move the state, then the events of the states
		/// entered since the last update are sent; a state with a length sends its event once it
		/// has lasted that long, and none if it was left before.
		/// </summary>
		internal void Tick()
		{
			List<string> triggers = pendingTriggers;
			pendingTriggers = new List<string>();
			foreach (string t in triggers)
			{
				string next;
				Enter(table != null && table.triggers.TryGetValue(t, out next) ? next : t);
			}
			List<string> states = entered;
			entered = new List<string>();
			foreach (string s in states)
			{
				if (table != null && table.lengths.ContainsKey(s)) lasting = s;
				else Send(s);
			}
			if (lasting != state) lasting = null;
			else if (lasting != null && Time.time + Engine.Epsilon >= enteredAt + table.lengths[lasting])
			{
				lasting = null;
				Send(state);
			}
		}

		void Send(string stateName)
		{
			string method;
			if (table != null && table.events.TryGetValue(stateName, out method))
				gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Animation : Behaviour
	{
		public string playedClip;
		public void Play(string clip) { playedClip = clip; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing, paused;
		public bool isPlaying { get { return playing; } }
		public bool isPaused { get { return paused; } }
		public void Play() { playing = true; paused = false; }
		public void Pause() { playing = false; paused = true; }
		public void Stop() { playing = paused = false; }
	}

	public static class Gizmos
	{
		/// <summary>
		/// Editor-only in Unity: it does nothing here.
		/// </summary>
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}
}
