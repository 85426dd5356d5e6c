// Engine stand-in: rendering as visibility only, animation states with clip events, and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		/// <summary>
		/// The bytes are kept raw and nothing is decoded, so width and height stay as constructed.
		/// Unity's LoadImage decodes PNG or JPG data and resizes the texture.
		/// </summary>
		public byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Keeps the bytes; false when there are none.</summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Mesh : Object { }

	public class MeshFilter : Component { public Mesh mesh; }

	public class TextMesh : Component { public string text = ""; }

	/// <summary>Visible while its box lies in the main camera's view.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		Material mat;
		internal bool visible;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		internal override void Reset(GameObject owner) { base.Reset(owner); mat = null; visible = false; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 30;

		public static Camera main { get { return Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x + HalfWidth) / (2 * HalfWidth) * Screen.width, (p.y - c.y + orthographicSize) / (2 * orthographicSize) * Screen.height, p.z - c.z);
		}

		bool Sees(Renderer r)
		{
			Vector3 c = transform.position, p = r.transform.position;
			return Math.Abs(p.x - c.x) < HalfWidth + r.size.x / 2 && Math.Abs(p.y - c.y) < orthographicSize + r.size.y / 2;
		}

		internal static void UpdateVisibility()
		{
			Camera cam = main;
			foreach (Renderer r in Host.objects.SelectMany(o => o.components.OfType<Renderer>()).ToList())
			{
				bool now = cam != null && r.enabled && r.gameObject.activeInHierarchy && cam.Sees(r);
				if (now == r.visible) continue;
				r.visible = now;
				if (r.gameObject.activeInHierarchy) r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1;
		public WrapMode wrapMode;
		public int layer;
		public bool enabled;
		/// <summary>Function names that the clip sends to its object at given times.</summary>
		public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		/// <summary>What the clip moves, given the time in the clip.</summary>
		public Action<float> sample;
	}

	/// <summary>A state for each clip name; a clip that the scene did not give is a blank one-second one.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The default clip, played when the object becomes active.</summary>
		public string clip;
		public bool playAutomatically = true;

		void OnEnable() { if (playAutomatically && clip != null) Play(clip); }

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name makes a new blank state here, while Unity's indexer returns null
				// for a clip the object lacks.
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public void Play(string name)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o.layer == s.layer) o.enabled = false;
			s.enabled = true;
			s.time = 0;
		}
		public void CrossFade(string name) { if (!IsPlaying(name)) Play(name); }
		/// <summary>
		/// fadeLength is ignored and nothing blends; the named clip simply starts as with Play.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { CrossFade(name); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { this[name].enabled = false; this[name].time = 0; }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].enabled; }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values.Where(s => s.enabled).ToList())
			{
				float from = s.time, to = s.time + dt * s.speed;
				// PingPong wraps forward like Loop here, where Unity plays it back and forth.
				bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
				foreach (var e in s.events.ToList())
					if ((e.Key > from && e.Key <= to) || (loop && e.Key + s.length > from && e.Key + s.length <= to))
						gameObject.SendMessage(e.Value);
				if (loop) s.time = s.length > 0 ? to % s.length : 0;
				else if (to >= s.length && s.wrapMode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
				else s.time = Math.Min(to, s.length);
				if (s.sample != null) s.sample(s.time);
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		/// <summary>Tells the host what was played, unless muted.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (!mute) Host.Event("sound " + (clip == null ? "(none)" : clip.name));
		}
	}
}
