// Stand-in for the Unity engine (not Unity's code): renderers, materials, textures, lights, particles,
// animation and sound. Nothing is drawn or heard: each keeps the state the scripts set and read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Both bodies are empty, so the texture never gets pixels here; in Unity ReadPixels copies
		/// the screen rectangle into the texture and Apply uploads it.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
	public class Sprite : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { matrices[propertyName] = matrix; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class SpriteRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Light : Behaviour { public float intensity = 1; }
	public static class RenderSettings { public static bool fog; }

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		/// <summary>
		/// Tied to emission in this stub; in Unity isStopped follows playback, so turning emission
		/// off does not stop the system.
		/// </summary>
		public bool isStopped { get { return !enableEmission; } }
	}
	/// <summary>The old particle emitter.</summary>
	public class ParticleEmitter : Component { public bool emit; }

	/// <summary>A 2D image on screen: pixelInset is offset from the object's position (viewport units, y up).</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
	}

	public struct WebCamDevice { public string name { get; internal set; } }
	/// <summary>A device camera; the host lists the devices in Engine.WebCams.</summary>
	public class WebCamTexture : Texture
	{
		public string deviceName = "";
		public bool isPlaying { get; private set; }
		public static WebCamDevice[] devices { get { return Engine.WebCams.Select(n => new WebCamDevice { name = n }).ToArray(); } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
		internal float[] samples = new float[0];
		public bool isReadyToPlay { get { return true; } }
		/// <summary>Copies samples from offsetSamples on, wrapping round the clip.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			if (samples.Length == 0) return false;
			for (int i = 0; i < data.Length; i++) data[i] = samples[((offsetSamples + i) % samples.Length + samples.Length) % samples.Length];
			return true;
		}
	}

	/// <summary>Remembers what it played; a clip plays for its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1, volume = 1;
		public List<AudioClip> played = new List<AudioClip>();
		float until;
		public bool isPlaying { get { return Time.time < until; } }
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (!enabled) return;
			played.Add(c);
			// Pitch is ignored, so a clip counts as playing for its full length; in Unity pitch
			// changes playback speed and thus how long the clip plays.
			if (c != null) until = Math.Max(until, Time.time + c.length);
		}
		public void Stop() { until = 0; }
	}

	/// <summary>The microphone: it records what the host feeds with Engine.Speak.</summary>
	public static class Microphone
	{
		static AudioClip recording;
		static int position;
		public static string[] devices { get { return new[] { "Microphone" }; } }
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = new AudioClip { length = lengthSec, samples = new float[lengthSec * frequency] };
			position = 0;
			return recording;
		}
		public static int GetPosition(string deviceName) { return position; }
		internal static void Write(float[] data)
		{
			if (recording == null) return;
			// Writes wrap to the start whatever loop Start was given; in Unity a recording started
			// with loop false stops at the clip's end.
			foreach (float s in data) { recording.samples[position] = s; position = (position + 1) % recording.samples.Length; }
		}
		internal static void Clear() { recording = null; position = 0; }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public int tagHash;
	}

	/// <summary>Bool and float parameters; the current state follows Engine.AnimatorStates.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public bool applyRootMotion;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// Always false here; Unity reports whether the layer is in a transition.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			foreach (var s in Engine.AnimatorStates)
				if (GetBool(s.Key)) return new AnimatorStateInfo { nameHash = StringToHash(s.Value) };
			return new AnimatorStateInfo { nameHash = StringToHash("BaseLayer.Idle") };
		}
		/// <summary>Deterministic: FNV-1a of the name.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char ch in name) { h ^= ch; h *= 16777619; }
			return (int)h;
		}
	}

	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public AnimationClip clip;
	}
	/// <summary>The legacy animation: CrossFade plays a clip for its length.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		float until;
		public string playing;
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		public void CrossFade(string animation)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == animation);
			playing = animation;
			until = Time.time + (s == null ? 0 : s.clip.length / Math.Max(s.speed, 1e-3f));
		}
		public bool isPlaying { get { return Time.time < until; } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}
}
