// Stand-in for Unity's Animator: an enabled Animator plays its default state (the first clip); the playing clip advances by deltaTime x speed / length and sends each AnimationEvent it passes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public struct AnimatorStateInfo { public float normalizedTime; }
	public struct AnimatorClipInfo { public AnimationClip clip; }

	public class Animator : Behaviour
	{
		internal static List<Animator> all = new List<Animator>();
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		public float speed = 1f;
		AnimationClip current;
		float normalized;

		public AnimationClip currentClip { get { return current; } }
		public float normalizedTime { get { return normalized; } }

		AnimationClip find(string name)
		{
			foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c.name == name) return c;
			return null;
		}

		public void Play(string stateName) { AnimationClip c = find(stateName); if (c != null && c != current) { current = c; normalized = 0; } }
		public void Play(string stateName, int layer, float normalizedTime = 0f)
		{
			AnimationClip c = find(stateName);
			if (c != null) { current = c; normalized = normalizedTime; }
		}
		/// <summary>A hash that names no clip (0 here) restarts the current clip, or the first one.</summary>
		public void Play(int stateNameHash, int layer = 0, float normalizedTime = 0f)
		{
			if (current == null && runtimeAnimatorController.animationClips.Length > 0) current = runtimeAnimatorController.animationClips[0];
			normalized = normalizedTime;
		}
		public void Rebind() { normalized = 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = normalized }; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
		{
			return current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current } };
		}

		internal static void stepAll()
		{
			all.RemoveAll(a => a.destroyed);
			foreach (Animator a in all.ToArray())
			{
				if (!a.enabled || !a.gameObject.live) continue;
				// An enabled Animator that no script has started plays its default state, the first clip.
				if (a.current == null && a.runtimeAnimatorController.animationClips.Length > 0) a.current = a.runtimeAnimatorController.animationClips[0];
				if (a.current == null || a.normalized >= 1f) continue;
				AnimationClip clip = a.current;
				float from = a.normalized * clip.length;
				a.normalized = System.Math.Min(1f, a.normalized + Time.deltaTime * a.speed / clip.length);
				float to = a.normalized * clip.length;
				foreach (AnimationEvent e in clip.events.ToArray())
					if (e.time > from && e.time <= to && a.current == clip) a.SendMessage(e.functionName);
			}
		}
	}
}
