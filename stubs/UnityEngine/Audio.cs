// Stand-in for Unity 4's audio (AudioSource, AudioClip, AudioListener): nothing is heard. A source keeps its
// settings and its playing state: it plays from Play (or from being enabled when playOnAwake is set) until
// Stop, until it is disabled, or until a non-looping clip's length has passed in game time (Time.time).
using System;

namespace UnityEngine
{
	public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }

	/// <summary>A sound asset. Nothing is loaded: the host gives it a name and, if it matters, a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioListener : Behaviour
	{
		static bool paused;

		/// <summary>Pauses every source: their play positions stand still until it is cleared.</summary>
		public static bool pause
		{
			get { return paused; }
			set
			{
				if (paused == value) return;
				foreach (Object o in FindObjectsOfType(typeof(AudioSource))) ((AudioSource)o).Advance();
				paused = value;
			}
		}

		/// <summary>For Host.Reset: a new run starts unpaused.</summary>
		internal static void Reset() { paused = false; }
	}

	public partial class AudioSource
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public AudioVelocityUpdateMode velocityUpdateMode;
		float volumeValue = 1f, pitchValue = 1f;

		// Runtime state: not copied by Instantiate.
		[NonSerialized] bool playing;
		[NonSerialized] float position, lastUpdate, oneShotLeft;

		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public float pitch { get { return pitchValue; } set { Advance(); pitchValue = Mathf.Clamp(value, -3f, 3f); } }

		public bool isPlaying { get { Advance(); return playing || oneShotLeft > 0f; } }

		/// <summary>The play position in the clip, in seconds.</summary>
		public float time
		{
			get { Advance(); return position; }
			set
			{
				Advance();
				position = Mathf.Max(0f, value);
				if (clip != null && clip.length > 0f) position = Mathf.Min(position, clip.length);
			}
		}

		public void Play()
		{
			if (!CanPlay("Play")) return;
			if (clip == null) return;
			Advance();
			playing = true;
			position = 0f;
		}

		public void Stop()
		{
			Advance();
			playing = false;
			position = 0f;
			oneShotLeft = 0f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!CanPlay("PlayOneShot")) return;
			if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
			Advance();
			oneShotLeft = Mathf.Max(oneShotLeft, clip.length);
		}

		bool CanPlay(string what)
		{
			if (enabled && gameObject != null && gameObject.activeInHierarchy) return true;
			Debug.LogWarning("Can not " + what + " a disabled audio source");
			return false;
		}

		// The play position moves with game time, at the source's pitch, unless AudioListener.pause holds it.
		internal void Advance()
		{
			float now = Time.time, dt = now - lastUpdate;
			lastUpdate = now;
			if (AudioListener.pause || dt <= 0f) return;
			float played = dt * Mathf.Abs(pitchValue);
			if (oneShotLeft > 0f) oneShotLeft = Mathf.Max(0f, oneShotLeft - played);
			if (!playing) return;
			position += dt * pitchValue;
			float length = clip != null ? clip.length : 0f;
			if (length <= 0f) { position = Mathf.Max(0f, position); return; }
			if (loop) position = Mathf.Repeat(position, length);
			else if (position >= length || position < 0f) { playing = false; position = 0f; }
		}

		void OnEnable()
		{
			lastUpdate = Time.time;
			if (playOnAwake && clip != null) Play();
		}

		void OnDisable()
		{
			playing = false;
			position = 0f;
			oneShotLeft = 0f;
		}
	}
}
