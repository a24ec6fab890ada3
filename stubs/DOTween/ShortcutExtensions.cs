// Stand-in for DOTween's shortcut methods (DO...) on the engine stand-in's components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Make(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
		{
			return DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, apply = apply });
		}

		static float L(float a, float b, float e) { return e == 1f ? b : a + (b - a) * e; }
		static Vector3 L(Vector3 a, Vector3 b, float e) { return new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e)); }
		static Color L(Color a, Color b, float e) { return new Color(L(a.r, b.r, e), L(a.g, b.g, e), L(a.b, b.b, e), L(a.a, b.a, e)); }

		internal static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float end, float duration)
		{
			float s = 0;
			return Make(target, duration, () => s = get().a, e => { Color c = get(); c.a = L(s, end, e); set(c); });
		}

		static Tweener ToColor(UnityEngine.Object target, Func<Color> get, Action<Color> set, Color end, float duration)
		{
			Color s = default(Color);
			return Make(target, duration, () => s = get(), e => set(L(s, end, e)));
		}

		/// <summary>
		/// The snapping argument is ignored here and in the other move shortcuts of this stub,
		/// whereas DOTween rounds the tweened values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
		{
			Vector3 s = default(Vector3);
			return Make(t, duration, () => s = t.position, e => t.position = L(s, end, e));
		}

		public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
		{
			float s = 0;
			return Make(t, duration, () => s = t.position.x, e => { Vector3 p = t.position; p.x = L(s, end, e); t.position = p; });
		}

		public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
		{
			float s = 0;
			return Make(t, duration, () => s = t.localPosition.x, e => { Vector3 p = t.localPosition; p.x = L(s, end, e); t.localPosition = p; });
		}

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
		{
			float s = 0;
			return Make(t, duration, () => s = t.localPosition.y, e => { Vector3 p = t.localPosition; p.y = L(s, end, e); t.localPosition = p; });
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			Vector3 s = default(Vector3);
			return Make(t, duration, () => s = t.localScale, e => t.localScale = L(s, end, e));
		}

		public static Tweener DOScale(this Transform t, float end, float duration)
		{
			return t.DOScale(new Vector3(end, end, end), duration);
		}

		public static Tweener DOScaleY(this Transform t, float end, float duration)
		{
			float s = 0;
			return Make(t, duration, () => s = t.localScale.y, e => { Vector3 v = t.localScale; v.y = L(s, end, e); t.localScale = v; });
		}

		public static Tweener DOColor(this SpriteRenderer r, Color end, float duration)
		{
			return ToColor(r, () => r.color, c => r.color = c, end, duration);
		}

		public static Tweener DOColor(this Image i, Color end, float duration)
		{
			return ToColor(i, () => i.color, c => i.color = c, end, duration);
		}

		public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
		{
			return Fade(r, () => r.color, c => r.color = c, end, duration);
		}

		public static Tweener DOFade(this Image i, float end, float duration)
		{
			return Fade(i, () => i.color, c => i.color = c, end, duration);
		}

		public static Tweener DOFade(this Text x, float end, float duration)
		{
			return Fade(x, () => x.color, c => x.color = c, end, duration);
		}

		public static Tweener DOFade(this CanvasGroup g, float end, float duration)
		{
			float s = 0;
			return Make(g, duration, () => s = g.alpha, e => g.alpha = L(s, end, e));
		}

		public static Tweener DOFade(this AudioSource a, float end, float duration)
		{
			float s = 0;
			return Make(a, duration, () => s = a.volume, e => a.volume = L(s, end, e));
		}

		// The new text replaces the old one from the left, a character at a time.
		public static Tweener DOText(this Text x, string end, float duration)
		{
			string s = "";
			return Make(x, duration, () => s = x.text ?? "", e => {
				int n = Math.Clamp((int)Math.Round(end.Length * e), 0, end.Length);
				x.text = e >= 1f ? end : end.Substring(0, n) + (s.Length > n ? s.Substring(n) : "");
			});
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.KillTarget(target, complete);
		}
	}
}
