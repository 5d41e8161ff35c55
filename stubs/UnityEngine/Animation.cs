// Stand-in for Unity 4's legacy animation (Animation, AnimationState, AnimationClip): nothing is sampled, skinned
// or drawn. An Animation holds one state per clip; a playing state's time moves by game time times its speed,
// worked out when it is read (the core sends Update only to MonoBehaviours). A Once (or Default) state stops
// and rewinds when its time runs past either end of the clip; Loop, PingPong and ClampForever states run on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	/// <summary>An animation asset. Nothing is loaded: the host gives it a name, a length in seconds and a wrap mode.</summary>
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal Animation owner;
		internal AnimationClip clipValue;
		internal WrapMode wrapMode;
		internal bool playing;
		float timeValue, speedValue = 1f, lastUpdate;

		public AnimationBlendMode blendMode;

		public float length { get { return clipValue.length; } }
		public float time { get { Advance(); return timeValue; } set { Advance(); timeValue = value; } }
		public float speed { get { Advance(); return speedValue; } set { Advance(); speedValue = value; } }
		internal bool enabled { get { Advance(); return playing; } set { Advance(); playing = value; } }

		// Moves time by the game time passed since the last look, while the state plays and its Animation runs.
		internal void Advance()
		{
			float now = Time.time, dt = now - lastUpdate;
			lastUpdate = now;
			if (!playing || !owner.running || dt <= 0f || speedValue == 0f) return;
			timeValue += dt * speedValue;
			if (wrapMode == WrapMode.Once || wrapMode == WrapMode.Default)
				if (timeValue > length || timeValue < 0f) { playing = false; timeValue = 0f; }
		}

		internal void Restart() { lastUpdate = Time.time; }
	}

	public partial class Animation
	{
		// The clip list, as the scene or prefab holds it; states are made from it at run time.
		public AnimationClip clip;
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> names = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] internal bool running;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states != null) return states;
				states = new Dictionary<string, AnimationState>();
				for (int i = 0; i < clips.Count; i++) MakeState(clips[i], names[i]);
				return states;
			}
		}

		void MakeState(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState { owner = this, clipValue = c, wrapMode = c.wrapMode };
			s.Restart();
			states[name] = s;
		}

		/// <summary>The state of the clip added under this name, or null.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return name != null && States.TryGetValue(name, out s) ? s : null;
			}
		}

		/// <summary>Adds a clip under a name, as the component's clip list in the scene would hold it.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) { Debug.LogError("AddClip: clip is null"); return; }
			int i = names.IndexOf(newName);
			if (i >= 0) clips[i] = clip;
			else { clips.Add(clip); names.Add(newName); }
			if (states != null) MakeState(clip, newName);
		}

		/// <summary>Plays the default clip at once and stops the other states.</summary>
		public bool Play()
		{
			AnimationState s = clip != null ? this[clip.name] : null;
			if (s == null) { Debug.LogWarning("Default clip could not be found in attached animations list."); return false; }
			foreach (AnimationState o in States.Values)
				if (o != s) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			return true;
		}

		/// <summary>Starts the state without stopping others; its time goes on from where it is.</summary>
		public void Blend(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return; }
			s.enabled = true;
		}

		/// <summary>Stops every state and rewinds it.</summary>
		public void Stop()
		{
			foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0f; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		void OnEnable()
		{
			foreach (AnimationState s in States.Values) s.Restart();
			running = true;
		}

		void OnDisable()
		{
			foreach (AnimationState s in States.Values) s.Advance();
			running = false;
		}
	}
}
