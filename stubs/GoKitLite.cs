// Stand-in for Prime31's GoKitLite tween library; not the library itself, only what Tweener calls:
// position and scale tweens run by a MonoBehaviour's Update, stopTween, completion handlers, and the
// easings as (elapsed, duration) -> progress by the standard formulas.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.GoKitLite
{
	public class GoKitLite : MonoBehaviour
	{
		private static GoKitLite current;

		private readonly List<Tween> tweens = new List<Tween>();

		private static int lastId;

		// Made when first asked for, and again after a level load destroyed it.
		public static GoKitLite instance
		{
			get
			{
				if (!current) current = new GameObject("GoKitLite").AddComponent<GoKitLite>();
				return current;
			}
		}

		public class Tween
		{
			internal int id;
			internal Transform transform;
			internal bool isScale, isRelative, started;
			internal float duration, delay, elapsed;
			internal Vector3 target, from, to;
			internal Func<float, float, float> ease;
			internal Action<Transform> onComplete;

			public int getId() { return id; }

			public Tween setCompletionHandler(Action<Transform> handler)
			{
				onComplete = handler;
				return this;
			}

			internal Vector3 Value
			{
				get { return isScale ? transform.localScale : transform.position; }
				set { if (isScale) transform.localScale = value; else transform.position = value; }
			}

			// Returns true when done.
			internal bool Advance(float deltaTime)
			{
				elapsed += deltaTime;
				if (elapsed < delay) return false;
				if (!started)
				{
					started = true;
					from = Value;
					to = isRelative ? from + target : target;
				}

				float t = elapsed - delay;
				if (t >= duration)
				{
					Value = to;
					return true;
				}

				Value = from + (to - from)*ease(t, duration);
				return false;
			}
		}

		public Tween positionTo(Transform transform, float duration, Vector3 target, float delay, Func<float, float, float> ease, bool isRelative)
		{
			return Add(new Tween { transform = transform, duration = duration, target = target, delay = delay, ease = ease, isRelative = isRelative });
		}

		public Tween scaleTo(Transform transform, float duration, Vector3 target, float delay, Func<float, float, float> ease, bool isRelative)
		{
			return Add(new Tween { isScale = true, transform = transform, duration = duration, target = target, delay = delay, ease = ease, isRelative = isRelative });
		}

		private Tween Add(Tween tween)
		{
			tween.id = ++lastId;
			tweens.Add(tween);
			return tween;
		}

		public void stopTween(int id, bool bringToCompletion)
		{
			Tween tween = tweens.Find(t => t.id == id);
			if (tween == null) return;
			tweens.Remove(tween);
			if (bringToCompletion && tween.transform) tween.Advance(tween.delay + tween.duration);
		}

		private void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tween.transform) tweens.Remove(tween);
				else if (tween.Advance(Time.deltaTime))
				{
					tweens.Remove(tween);
					if (tween.onComplete != null) tween.onComplete(tween.transform);
				}
			}
		}
	}

	public static class GoKitLiteEasing
	{
		public static class Linear
		{
			public static float EaseNone(float t, float d) { return t/d; }
		}

		public static class Cubic
		{
			public static float EaseIn(float t, float d) { return (t /= d)*t*t; }

			public static float EaseOut(float t, float d) { return (t = t/d - 1)*t*t + 1; }

			public static float EaseInOut(float t, float d)
			{
				return (t /= d/2) < 1 ? 0.5f*t*t*t : 0.5f*((t -= 2)*t*t + 2);
			}
		}

		public static class Elastic
		{
			private static float Wave(float t, float d, float p, int growth)
			{
				return (float) (Math.Pow(2, growth*10*t)*Math.Sin((t*d - p/4)*2*Math.PI/p));
			}

			public static float EaseIn(float t, float d)
			{
				if (t <= 0) return 0;
				if ((t /= d) >= 1) return 1;
				return -Wave(t - 1, d, d*0.3f, 1);
			}

			public static float EaseOut(float t, float d)
			{
				if (t <= 0) return 0;
				if ((t /= d) >= 1) return 1;
				return 1 - EaseIn(d - t*d, d);
			}

			public static float EaseInOut(float t, float d)
			{
				if (t <= 0) return 0;
				if ((t /= d/2) >= 2) return 1;
				float p = d*0.45f;
				return t < 1 ? -0.5f*Wave(t - 1, d, p, 1) : 1 + 0.5f*Wave(t - 1, d, p, -1);
			}

			// Shakes around the start and ends back on it.
			public static float Punch(float t, float d)
			{
				if (t <= 0 || (t /= d) >= 1) return 0;
				return (float) (Math.Pow(2, -10*t)*Math.Sin(t*2*Math.PI/0.3));
			}
		}

		public static class Bounce
		{
			public static float EaseOut(float t, float d)
			{
				if ((t /= d) < 1/2.75f) return 7.5625f*t*t;
				if (t < 2/2.75f) return 7.5625f*(t -= 1.5f/2.75f)*t + 0.75f;
				if (t < 2.5f/2.75f) return 7.5625f*(t -= 2.25f/2.75f)*t + 0.9375f;
				return 7.5625f*(t -= 2.625f/2.75f)*t + 0.984375f;
			}

			public static float EaseIn(float t, float d) { return 1 - EaseOut(d - t, d); }

			public static float EaseInOut(float t, float d)
			{
				return t < d/2 ? EaseIn(t*2, d)*0.5f : EaseOut(t*2 - d, d)*0.5f + 0.5f;
			}
		}
	}
}
