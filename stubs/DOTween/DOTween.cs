// Stand-in for the DOTween library (DG.Tweening): tweens, sequences and eases, moved by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only eight of DOTween's eases exist in this stub, and Evaluate treats any value without its
	/// own case as OutQuad, DOTween's default ease.
	/// </summary>
	public enum Ease { Linear, InSine, OutSine, OutQuad, InExpo, OutExpo, InBack, OutBack }

	public class Tween
	{
		internal float duration, delay, delayLeft, loopTime;
		internal int loops = 1, loopsDone;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal UnityEngine.Object target;
		internal bool started, done, killed;

		internal virtual void Startup() {}
		internal virtual void Render(float t) {}
		internal virtual void Rewind() {}

		internal void Reset()
		{
			delayLeft = delay; loopTime = 0; loopsDone = 0; done = false;
			Rewind();
		}

		// Moves the tween dt seconds on: delay, start values, loops, end value and OnComplete.
		internal void Advance(float dt)
		{
			if (done || killed) return;
			if ((object)target != null && target == null) { killed = true; return; }
			if (delayLeft > 0) {
				delayLeft -= dt;
				if (delayLeft > 0) return;
				dt = -delayLeft; delayLeft = 0;
			}
			if (!started) { started = true; Startup(); }
			loopTime += dt;
			while (loopTime >= duration) {
				Render(duration);
				if (killed) return;
				loopsDone++;
				if (loops >= 0 && loopsDone >= loops) {
					done = true;
					if (onComplete != null) onComplete();
					return;
				}
				loopTime -= duration;
				Rewind();
				if (duration <= 0) break;
			}
			Render(loopTime);
		}

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete && !done) {
				if (loops < 0) loops = loopsDone + 1;
				delayLeft = 0;
				Advance(float.PositiveInfinity);
			}
			killed = true;
		}

		internal static float Evaluate(Ease ease, float t)
		{
			const float s = 1.70158f;
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
				case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
				case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.InBack: return t * t * ((s + 1f) * t - s);
				case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
				default: return t * (2f - t);
			}
		}
	}

	public class Tweener : Tween
	{
		internal Action startup;
		internal Action<float> apply;

		internal override void Startup() { startup(); }

		internal override void Render(float t)
		{
			apply(t >= duration ? 1f : Evaluate(ease, t / duration));
		}
	}

	public class Sequence : Tween
	{
		class Item { public float at, local; public Tween tween; public TweenCallback call; public bool fired; }
		readonly List<Item> items = new List<Item>();

		internal Sequence() { ease = Ease.Linear; }

		public Sequence Append(Tween t)
		{
			DOTween.Remove(t);
			items.Add(new Item { at = duration, tween = t });
			duration += t.delay + t.duration * Math.Max(t.loops, 1);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			items.Add(new Item { at = duration, call = callback });
			return this;
		}

		internal override void Render(float t)
		{
			bool end = t >= duration;
			foreach (Item it in items) {
				if (killed) return;
				if (!end && t < it.at) break;
				if (it.call != null) {
					if (!it.fired) { it.fired = true; it.call(); }
					continue;
				}
				float to = end ? float.PositiveInfinity : t - it.at;
				if (to > it.local) {
					float d = to - it.local;
					it.local = to;
					it.tween.Advance(d);
				}
			}
		}

		internal override void Rewind()
		{
			foreach (Item it in items) {
				it.fired = false; it.local = 0;
				if (it.tween != null) it.tween.Reset();
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();
		static DOTweenComponent driver;

		internal static T Add<T>(T t) where T : Tween
		{
			if (driver == null) {
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			active.Add(t);
			return t;
		}

		internal static void Remove(Tween t) { active.Remove(t); }

		internal static void Step(float dt)
		{
			foreach (Tween t in active.ToArray()) t.Advance(dt);
			active.RemoveAll(t => t.done || t.killed);
		}

		internal static int KillTarget(UnityEngine.Object target, bool complete)
		{
			int n = 0;
			foreach (Tween t in active.ToArray()) {
				if (ReferenceEquals(t.target, target) && !t.killed) { t.Kill(complete); n++; }
			}
			active.RemoveAll(t => t.done || t.killed);
			return n;
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
		{
			return ShortcutExtensions.Fade(null, getter, setter, endValue, duration);
		}
	}

	class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Step(Time.deltaTime); }
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
		/// <summary>
		/// This stub's SetLoops takes only a count and every loop restarts from the start value;
		/// DOTween's SetLoops also takes a LoopType such as Yoyo or Incremental.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T Play<T>(this T t) where T : Tween { return t; }
	}
}
