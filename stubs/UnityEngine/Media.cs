// Stand-in for the Unity engine (not Unity's code): animation, sound, materials and particles,
// with placeholder clips that have a name and a length and nothing to show or hear. The host
// prints each clip that starts playing and each sound that starts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		internal float fade = -1; // seconds left before a cross-fade stops it, -1 when none
		public float time, speed = 1;
		internal string name { get { return clip.name; } }
		internal float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
		internal bool Loops { get { return clip.wrapMode == WrapMode.Loop; } }
	}

	/// <summary>A cross-fade starts the new clip and lets the others play on until it has passed.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { clip = clip };
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play(string name) { return Play(name, 0); }
		public void CrossFade(string name) { Play(name, 0.3f); }

		// A clip already playing goes on from where it is; the others stop at once, or play on for fadeLength.
		bool Play(string name, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			queue.Clear();
			foreach (AnimationState o in states.Values)
				if (o == s) continue;
				else if (fadeLength <= 0) Stop(o);
				else if (o.playing && o.fade < 0) o.fade = fadeLength;
			Start(s, false);
			return true;
		}

		// PlayNow starts the clip from its beginning at once; CompleteOthers once all others have stopped.
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			if (mode == QueueMode.PlayNow)
			{
				Play(name);
				s.time = 0;
			}
			else if (!queue.Contains(s)) queue.Add(s);
			Next();
			return s;
		}

		void Start(AnimationState s, bool rewind)
		{
			if (rewind) s.time = 0;
			s.fade = -1;
			if (s.playing) return;
			s.playing = true;
			Player.Print("anim " + gameObject.name + ": " + s.name);
		}

		static void Stop(AnimationState s)
		{
			s.playing = false;
			s.fade = -1;
			s.time = 0;
		}

		void Next()
		{
			if (queue.Count == 0) return;
			foreach (AnimationState o in states.Values) if (o.playing && !queue.Contains(o)) return;
			AnimationState s = queue[0];
			queue.RemoveAt(0);
			Start(s, true);
		}

		internal override void Tick(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (!s.Loops && (s.time >= s.length || s.time < 0) || s.fade >= 0 && (s.fade -= dt) <= 0) Stop(s);
			}
			Next();
		}

		internal override void Cloned(Component original)
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
				copy[p.Key] = new AnimationState { clip = p.Value.clip, time = p.Value.time, speed = p.Value.speed, playing = p.Value.playing, fade = p.Value.fade };
			states = copy;
			queue = new List<AnimationState>();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float left;

		public bool isPlaying { get { return left > 0; } }

		public void Play()
		{
			if (clip == null) return;
			left = clip.length;
			Player.Print("sound " + gameObject.name + ": " + clip.name);
		}

		public void Stop() { left = 0; }

		internal override void Tick(float dt) { left -= dt; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Material() { name = "placeholder"; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property)
		{
			Color c;
			return colors.TryGetValue(property, out c) ? c : new Color(0, 0, 0, 0);
		}
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool own;

		// The first read gives this renderer its own copy of the shared material, as in Unity.
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
		}

		internal override void Cloned(Component original) { own = false; }
	}

	/// <summary>
	/// While its object is active and it plays, its particles fly along its forward and reach the
	/// first collider there, whose object gets OnParticleCollision each frame.
	/// </summary>
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;

		public void Play() { }

		internal override void Tick(float dt)
		{
			RaycastHit hit;
			if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit))
				Player.SendTo(hit.collider.gameObject, "OnParticleCollision", gameObject);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;
	}
}
