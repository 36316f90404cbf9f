// Stand-in for the Unity engine's built-in components and assets (UnityEngine): renderers, text,
// materials, textures, meshes, particles, animation, audio, fonts, cursor. They hold the state that
// the scripts set and read; no sound and no pixels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		/// <summary>
		/// Any non-empty data counts as a loaded image and nothing is decoded, unlike Unity, which
		/// decodes PNG or JPG bytes and returns false for data it cannot read.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
	}
	public class Font : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; }
		/// <summary>
		/// The offset is ignored in this stub, while Unity moves the texture on the material.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { }
		internal override Object CloneAsset() => new Material(this) { name = name + " (Instance)" };
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		public Mesh mesh { get => shared ??= new Mesh(); set => shared = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;
		public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
		/// <summary>The first use makes this renderer's own copy of the shared material, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared == null ? new Material() : (Material)shared.CloneAsset(); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 p)
		{
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = p;
		}
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float lifetime, startLifetime;
		}
		public bool enableEmission = true;
		public float emissionRate = 10;
		public float startLifetime = 1, startSpeed = 1, startDelay;
		/// <summary>Seconds since the system started playing.</summary>
		public float time => Time.time - playedAt;
		public bool loop = true;
		public float duration = 1;
		bool playing = true;
		[NonSerialized] float playedAt = Time.time;
		Particle[] particles = new Particle[0];
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() => playing = false;
		public void Clear() => particles = new Particle[0];
		/// <summary>A system that does not loop lives for its duration and its particles' lifetime.</summary>
		public bool IsAlive() => playing && (loop || Time.time < playedAt + startDelay + duration + startLifetime);
		public int GetParticles(Particle[] into)
		{
			int n = Math.Min(into.Length, particles.Length);
			System.Array.Copy(particles, into, n);
			return n;
		}
		public void SetParticles(Particle[] from, int size) => particles = from.Take(size).ToArray();
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState State(string n)
		{
			var s = states.FirstOrDefault(x => x.name == n);
			if (s == null) { s = new AnimationState { name = n }; states.Add(s); }
			return s;
		}
		public bool Play() => true;
		public bool Play(string n) { State(n).enabled = true; State(n).time = 0; return true; }
		public void Stop() { foreach (var s in states) s.enabled = false; }
		public void Rewind() { foreach (var s in states) s.time = 0; }
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
	}

	/// <summary>Animations are not simulated: the calls change nothing that the scripts read.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		public void SetBool(string n, bool v) { }
		public void SetTrigger(string n) { }
		public void Play(string state, int layer, float normalizedTime) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		bool playing;
		public bool isPlaying => playing;
		/// <summary>
		/// Once started with a clip, isPlaying stays true until Stop, even for a clip that does not
		/// loop, whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { playing = clip != null; Audio.Played(this, clip); }
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip c) => Audio.Played(this, c);
		/// <summary>
		/// volumeScale is dropped here, so the audio log shows only the source's volume times the
		/// listener's, while Unity scales the one-shot by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) => Audio.Played(null, c);
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => Audio.Played(null, c);
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	/// <summary>What plays: each clip started goes to standard error, with its volume under the listener's, when GAME_AUDIO_LOG is set.</summary>
	static class Audio
	{
		internal static void Played(AudioSource source, AudioClip clip)
		{
			if (clip == null || Environment.GetEnvironmentVariable("GAME_AUDIO_LOG") == null) return;
			float volume = (source?.volume ?? 1) * AudioListener.volume;
			Console.Error.WriteLine($"play {clip.name}" + (source != null ? $" on {source.name}" : "") + $" at volume {volume:0.##}");
		}
	}

	public enum CursorMode { Auto }
	/// <summary>The pointer is not drawn, so its look is not kept.</summary>
	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
	}
}
