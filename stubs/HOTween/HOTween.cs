// Stand-in for the HOTween tween library: HOTween.To tweens Vector3 and Quaternion properties of a target,
// found by reflection, with real eases, Yoyo loops (every second leg runs back) and an OnComplete callback. Tweens advance by
// Time.deltaTime from the Update of a hidden object kept across loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public delegate void TweenCallback ();
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad, EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseOutSine, EaseOutBounce }
	public enum LoopType { Yoyo }
	public enum CallbackType { OnComplete }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>> ();
		internal EaseType ease;
		internal int loops = 1;

		public TweenParms Prop (string property, object endValue) { props.Add (new KeyValuePair<string, object> (property, endValue)); return this; }
		public TweenParms Ease (EaseType easeType) { ease = easeType; return this; }
		/// <summary>
		/// A count below 1 runs the tween once here, whereas HOTween takes -1 as looping without
		/// end.
		/// </summary>
		public TweenParms Loops (int count, LoopType type) { loops = Math.Max (count, 1); return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal readonly List<KeyValuePair<PropertyInfo, object>> from = new List<KeyValuePair<PropertyInfo, object>> ();
		internal TweenCallback onComplete;

		public void ApplyCallback (CallbackType type, TweenCallback callback) { onComplete = callback; }

		// Sets every property for the time passed; true once all loops are done.
		internal bool Advance (float dt)
		{
			elapsed += dt;
			float total = duration * parms.loops;
			bool done = elapsed >= total;
			float t = 1;
			if (duration > 0) {
				int leg = done ? parms.loops - 1 : (int)(elapsed / duration);
				t = done ? 1 : (elapsed - leg * duration) / duration;
				t = Ease (parms.ease, t);
				if (leg % 2 == 1) {
					t = 1 - t;
				}
			}
			for (int i = 0; i < from.Count; i++) {
				object start = from [i].Value, end = parms.props [i].Value;
				object value;
				if (start is Quaternion) {
					Vector3 a = ((Quaternion)start).eulerAngles, b = ((Quaternion)end).eulerAngles;
					value = Quaternion.Euler (Vector3.Lerp (a, b, t));
				} else {
					value = Vector3.Lerp ((Vector3)start, (Vector3)end, t);
				}
				from [i].Key.SetValue (target, value);
			}
			return done;
		}

		static float Ease (EaseType ease, float t)
		{
			switch (ease) {
			case EaseType.EaseInQuad:
				return t * t;
			case EaseType.EaseInQuint:
				return t * t * t * t * t;
			case EaseType.EaseOutQuint:
				return 1 - (float)Math.Pow (1 - t, 5);
			case EaseType.EaseInOutQuint:
				return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow (-2 * t + 2, 5) / 2;
			case EaseType.EaseOutSine:
				return (float)Math.Sin (t * Math.PI / 2);
			case EaseType.EaseOutBounce:
				if (t < 1 / 2.75f) {
					return 7.5625f * t * t;
				} else if (t < 2 / 2.75f) {
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				} else if (t < 2.5f / 2.75f) {
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t;
			}
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener> ();
		static GameObject runner;

		public static Tweener To (object target, float duration, TweenParms parms)
		{
			if (runner == null) {
				tweens.Clear ();
				runner = new GameObject ("HOTween");
				runner.AddComponent<Runner> ();
				UnityEngine.Object.DontDestroyOnLoad (runner);
			}
			Tweener tween = new Tweener { target = target, duration = duration, parms = parms };
			foreach (KeyValuePair<string, object> prop in parms.props) {
				// Only properties are looked up here, so a field name leaves p null and the
				// GetValue call throws; HOTween also tweens public fields.
				PropertyInfo p = target.GetType ().GetProperty (prop.Key);
				tween.from.Add (new KeyValuePair<PropertyInfo, object> (p, p.GetValue (target)));
			}
			tweens.Add (tween);
			return tween;
		}

		class Runner : MonoBehaviour
		{
			void Update ()
			{
				foreach (Tweener tween in tweens.ToArray ()) {
					UnityEngine.Object o = tween.target as UnityEngine.Object;
					if (o == null) {
						tweens.Remove (tween);
					} else if (tween.Advance (Time.deltaTime)) {
						tweens.Remove (tween);
						if (tween.onComplete != null) {
							tween.onComplete ();
						}
					}
				}
			}
		}
	}
}
