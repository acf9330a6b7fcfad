// Stand-in for the Unity engine's animation, sound, particle and sprite components (Animator,
// AudioSource, AudioClip, ParticleSystem, Renderer, SpriteRenderer, Sprite). Nothing is drawn,
// heard or animated: each keeps the state the scripts set, so that it can be read.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public sealed class Sprite : Object { }

	public class Animator : Behaviour
	{
		internal string lastTrigger;
		internal readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { lastTrigger = name; triggers.Add(name); }

		public void SetFloat(string name, float value) { }

		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		internal bool isPlaying;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public void Play() { isPlaying = true; }
	}

	public sealed class ParticleSystem : Component
	{
		internal float duration = 1f;
		internal bool playing = true;
		[NonSerialized] internal float startedAt = Engine.Now;

		public bool IsAlive(bool withChildren) { return playing && Engine.Now - startedAt < duration; }

		public void Play(bool withChildren) { playing = true; startedAt = Engine.Now; }

		public void Stop(bool withChildren) { playing = false; }

		public void Clear(bool withChildren) { }
	}

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
	}

	public class ParticleSystemRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}
}
