// Stand-in for HOTween, a tween library: a working replacement that eases a property to its end value, a step each frame, then calls back.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { Linear, EaseOutCubic }

	public class TweenParms {
		internal string property;
		internal Vector3 endValue;
		internal EaseType easeType;
		internal Action onComplete;

		public TweenParms Prop(string propertyName, Vector3 endValue) {
			property = propertyName;
			this.endValue = endValue;
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			this.easeType = easeType;
			return this;
		}

		public TweenParms OnComplete(Action callback) {
			onComplete = callback;
			return this;
		}
	}

	public class Tweener {
		internal object target;
		internal PropertyInfo property;
		internal Vector3 from;
		internal float duration, elapsed;
		internal TweenParms parms;

		// Moves the property by the frame's time; true once it has reached the end value.
		internal bool Step(float deltaTime) {
			elapsed = Math.Min(elapsed + deltaTime, duration);
			float t = duration > 0 ? elapsed / duration : 1;
			if (parms.easeType == EaseType.EaseOutCubic) {
				t = 1 - (1 - t) * (1 - t) * (1 - t);
			}
			property.SetValue(target, from + (parms.endValue - from) * t);
			return elapsed >= duration;
		}
	}

	public static class HOTween {
		static HOTweenRunner runner;

		public static Tweener To(object target, float duration, TweenParms parms) {
			if (runner == null) {
				runner = new GameObject("HOTween").AddComponent<HOTweenRunner>();
			}
			PropertyInfo property = target.GetType().GetProperty(parms.property);
			Tweener tweener = new Tweener { target = target, property = property, from = (Vector3)property.GetValue(target), duration = duration, parms = parms };
			runner.tweens.Add(tweener);
			return tweener;
		}

		// Stops the target's tweens where they are, without their callbacks.
		public static void Kill(object target) {
			runner?.tweens.RemoveAll(tweener => tweener.target == target);
		}
	}

	public class HOTweenRunner : MonoBehaviour {
		internal List<Tweener> tweens = new List<Tweener>();

		void Update() {
			foreach (Tweener tweener in tweens.ToArray()) {
				if (tweener.Step(Time.deltaTime)) {
					tweens.Remove(tweener);
					tweener.parms.onComplete?.Invoke();
				}
			}
		}
	}
}
