// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced every frame by the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);
	/// <summary>
	/// Only four of DOTween's eases exist here.
	/// </summary>
	public enum Ease { Unset, Linear, OutQuad, OutBack }

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal bool unscaled, done;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onUpdate, onComplete;
		internal UnityEngine.Object target;

		internal abstract void apply(float t);

		internal float eased(float t)
		{
			if (ease == Ease.Linear) return t;
			if (ease == Ease.OutBack) { float c1 = 1.70158f, u = t - 1; return 1 + (c1 + 1) * u * u * u + c1 * u * u; }
			return 1 - (1 - t) * (1 - t);
		}

		/// <summary>Moves the tween on by dt; true once it has completed.</summary>
		internal bool advance(float dt)
		{
			if (done) return true;
			if (!ReferenceEquals(target, null) && !target) { done = true; return true; }
			elapsed += dt;
			apply(duration <= 0 ? 1 : Math.Min(1f, elapsed / duration));
			if (onUpdate != null) onUpdate();
			if (elapsed >= duration - 1e-5f) finish();
			return done;
		}

		internal void finish()
		{
			if (done) return;
			done = true;
			if (onComplete != null) onComplete();
		}

		public void Kill(bool complete = false)
		{
			if (done) return;
			if (complete) { apply(1); finish(); }
			done = true;
		}
	}

	public class Tweener : Tween
	{
		internal Action<float> set;
		internal Func<float> get;
		internal float to;
		float from;
		bool begun;
		internal override void apply(float t)
		{
			if (!begun) { begun = true; from = get(); }
			set(from + (to - from) * eased(t));
		}
	}

	public class Sequence : Tween
	{
		List<(float start, Tween tween, TweenCallback call)> items = new List<(float, Tween, TweenCallback)>();
		public Sequence() { ease = Ease.Linear; }

		public Sequence Append(Tween t) { DOTween.active.Remove(t); items.Add((duration, t, null)); duration += t.duration; return this; }
		public Sequence AppendInterval(float seconds) { duration += seconds; return this; }
		public Sequence AppendCallback(TweenCallback call) { items.Add((duration, null, call)); return this; }

		internal override void apply(float t)
		{
			float at = t * duration;
			foreach ((float start, Tween tween, TweenCallback call) in items.ToArray())
			{
				if (at < start || (tween != null && tween.done)) continue;
				if (call != null) { call(); items.Remove((start, tween, call)); }
				else tween.advance(at - start - tween.elapsed);
			}
		}
	}

	public static class DOTween
	{
		internal static List<Tween> active = new List<Tween>();
		static bool hooked;

		internal static T add<T>(T t) where T : Tween
		{
			if (!hooked)
			{
				hooked = true;
				Player.onFrame += tick;
				Player.resetHooks.Add(() => active.Clear());
			}
			active.Add(t);
			return t;
		}

		static void tick()
		{
			foreach (Tween t in active.ToArray())
				if (t.advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) active.Remove(t);
		}

		public static Sequence Sequence() { return add(new Sequence()); }
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return add(new Tweener { get = () => getter(), set = v => setter(v), to = endValue, duration = duration });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener make(Transform tr, Func<float> get, Action<float> set, float to, float duration)
		{
			return DOTween.add(new Tweener { target = tr, get = get, set = set, to = to, duration = duration });
		}
		/// <summary>
		/// Starts from localScale.x alone, so a non-uniform scale turns uniform on the first step,
		/// whereas DOTween's DOScale tweens each axis from its own start.
		/// </summary>
		public static Tweener DOScale(this Transform tr, float endValue, float duration)
		{
			return make(tr, () => tr.localScale.x, v => tr.localScale = new Vector3(v, v, v), endValue, duration);
		}
		public static Tweener DOMoveX(this Transform tr, float endValue, float duration)
		{
			return make(tr, () => tr.position.x, v => tr.position = new Vector3(v, tr.position.y, tr.position.z), endValue, duration);
		}
		public static Tweener DOMoveY(this Transform tr, float endValue, float duration)
		{
			return make(tr, () => tr.position.y, v => tr.position = new Vector3(tr.position.x, v, tr.position.z), endValue, duration);
		}
	}
}
