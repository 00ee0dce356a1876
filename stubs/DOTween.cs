// Replacement of the DOTween library: tweens, sequences, loops, eases and the shortcuts the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo }
	/// <summary>
	/// Only these four of DOTween's eases exist here, and ease() treats any value it does not name
	/// as OutQuad.
	/// </summary>
	public enum Ease { Linear, OutQuad, InBack, OutBack }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal int m_i_loops = 1;
		internal LoopType m_loop_type;
		internal Ease m_ease = Ease.OutQuad;
		internal bool m_b_relative, m_b_started;
		internal TweenCallback m_on_complete;
		internal float m_f_elapsed;

		/// <summary>One loop's length.</summary>
		internal abstract float length { get; }
		internal abstract void startup();
		internal abstract void go_to(float position);

		public float Duration(bool includeLoops = true)
		{
			return !includeLoops ? length : m_i_loops < 0 ? float.PositiveInfinity : length * m_i_loops;
		}

		/// <summary>Shows the tween at a time counted over all its loops; true once it is complete.</summary>
		internal bool render(float elapsed)
		{
			if (!m_b_started)
			{
				m_b_started = true;
				startup();
			}
			float d = length;
			bool complete = m_i_loops >= 0 && elapsed >= d * m_i_loops;
			int loop = complete ? Math.Max(0, m_i_loops - 1) : d <= 0 ? 0 : (int)(elapsed / d);
			float local = complete ? d : elapsed - loop * d;
			go_to(m_loop_type == LoopType.Yoyo && loop % 2 == 1 ? d - local : local);
			return complete;
		}

		internal static float ease(Ease e, float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
				default: return 1f - (1f - t) * (1f - t);
			}
		}
	}

	/// <summary>Tweens a value (held as a Vector3) from where it is when it starts to its end.</summary>
	public class Tweener : Tween
	{
		readonly Func<Vector3> m_get;
		readonly Action<Vector3> m_set;
		readonly Vector3 m_end;
		readonly float m_f_duration;
		Vector3 m_start, m_to;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			m_get = getter;
			m_set = setter;
			m_end = endValue;
			m_f_duration = duration;
			DOTween.play(this);
		}

		internal override float length { get { return m_f_duration; } }

		internal override void startup()
		{
			m_start = m_get();
			m_to = m_b_relative ? m_start + m_end : m_end;
		}

		internal override void go_to(float position)
		{
			float t = m_f_duration <= 0 ? 1f : ease(m_ease, position / m_f_duration);
			m_set(m_start + (m_to - m_start) * t);
		}
	}

	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> m_items = new List<(float, Tween)>();
		float m_f_last_at;

		internal Sequence() { DOTween.play(this); }

		internal override float length
		{
			get
			{
				float d = 0;
				foreach ((float at, Tween tween) in m_items) d = Math.Max(d, at + tween.Duration());
				return d;
			}
		}

		public Sequence Append(Tween t) { return Insert(length, t); }
		public Sequence Join(Tween t) { return Insert(m_f_last_at, t); }

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.g_tweens.Remove(t);
			m_items.Add((atPosition, t));
			m_f_last_at = atPosition;
			return this;
		}

		/// <summary>Every nested tween takes its start value when the sequence starts.</summary>
		internal override void startup() { go_to(0); }

		internal override void go_to(float position)
		{
			foreach ((float at, Tween tween) in m_items) tween.render(Math.Clamp(position - at, 0, tween.Duration()));
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> g_tweens = new List<Tween>();
		static DOTweenComponent g_runner;

		/// <summary>
		/// All three arguments are ignored in this stub, which only creates the runner object;
		/// DOTween's Init applies the recycling, safe mode and log settings.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { play(null); }

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return new Tweener(getter, setter, endValue, duration);
		}

		public static Sequence Sequence() { return new Sequence(); }

		/// <summary>Tweens run on a kept, hidden object that advances them every frame.</summary>
		internal static void play(Tween t)
		{
			if (!g_runner)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				g_runner = go.AddComponent<DOTweenComponent>();
			}
			if (t != null) g_tweens.Add(t);
		}

		internal static void update(float deltaTime)
		{
			foreach (Tween t in g_tweens.ToArray())
			{
				if (!g_tweens.Contains(t)) continue;
				t.m_f_elapsed += deltaTime;
				if (!t.render(t.m_f_elapsed)) continue;
				g_tweens.Remove(t);
				t.m_on_complete?.Invoke();
			}
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.update(Time.deltaTime); }
		void OnDestroy() { DOTween.g_tweens.Clear(); }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetRelative<T>(this T t) where T : Tween { t.m_b_relative = true; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.m_i_loops = loops; t.m_loop_type = loopType; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_ease = ease; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_on_complete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return new Tweener(() => t.position, v => t.position = v, endValue, duration);
		}
		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return new Tweener(() => new Vector3(t.position.x, 0, 0), v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration);
		}
		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return new Tweener(() => new Vector3(0, t.position.y, 0), v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);
		}
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			// The Euler angles are tweened one component at a time here, so a turn from 350 to 10
			// degrees runs the long way through 180; DOTween's DORotate takes the shortest way by
			// default.
			return new Tweener(() => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration);
		}
		public static Tweener DOScaleY(this Transform t, float endValue, float duration)
		{
			return new Tweener(() => new Vector3(0, t.localScale.y, 0), v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0, endValue, 0), duration);
		}
		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
		{
			return new Tweener(() => new Vector3(t.anchoredPosition.x, 0, 0), v => t.anchoredPosition = new Vector2(v.x, t.anchoredPosition.y), new Vector3(endValue, 0, 0), duration);
		}
	}
}
