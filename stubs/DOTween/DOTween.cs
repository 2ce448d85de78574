// Stand-in for DOTween (namespace DG.Tweening), not DOTween's code: only the members this game calls. Its tweens
// really run: DOTween's own updater, a behaviour on a GameObject of its own, advances them with the engine's game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, OutCirc }

	public class Tween {
		internal object target;
		float duration, elapsed;
		Ease ease;
		bool relative;
		Func<bool, Action<float>> startup;
		Action<float> step;
		Action complete;

		// startup reads the start value when the tween first runs and returns the step that sets the value at eased time 0..1.
		internal Tween(object target, float duration, Func<bool, Action<float>> startup) {
			this.target = target;
			this.duration = duration;
			this.startup = startup;
		}

		public Tween SetEase(Ease e) { ease = e; return this; }

		public Tween SetRelative() { relative = true; return this; }

		public Tween OnComplete(Action callback) { complete = callback; return this; }

		// Advances by dt; true once it has ended.
		internal bool update(float dt) {
			if (step == null) step = startup(relative);
			elapsed = Math.Min(elapsed + dt, duration);
			float t = elapsed / duration;
			step(ease == Ease.OutCirc ? (float)Math.Sqrt(1 - (t - 1) * (t - 1)) : t);
			if (elapsed < duration) return false;
			if (complete != null) complete();
			return true;
		}
	}

	public static class DOTween {
		static List<Tween> tweens;

		public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) {
			return to(null, getter, setter, endValue, duration);
		}

		internal static Tween to(object target, Func<float> getter, Action<float> setter, float endValue, float duration) {
			return add(target, duration, relative => {
				float a = getter(), b = relative ? a + endValue : endValue;
				return t => setter(a + (b - a) * t);
			});
		}

		internal static Tween add(object target, float duration, Func<bool, Action<float>> startup) {
			if (tweens == null) {
				tweens = new List<Tween>();
				new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			Tween tw = new Tween(target, duration, startup);
			tweens.Add(tw);
			return tw;
		}

		internal static void update() {
			foreach (Tween tw in tweens.ToArray()) {
				if (tweens.Contains(tw) && tw.update(Time.deltaTime)) tweens.Remove(tw);
			}
		}

		internal static void kill(object target) {
			if (tweens != null) tweens.RemoveAll(tw => tw.target == target);
		}
	}

	public class DOTweenComponent : MonoBehaviour {
		void Update() { DOTween.update(); }
	}

	public static class ShortcutExtensions {
		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration) {
			return DOTween.to(t, () => t.localPosition.x, x => t.localPosition.x = x, endValue, duration);
		}

		public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) {
			return DOTween.to(t, () => t.localPosition.y, y => t.localPosition.y = y, endValue, duration);
		}

		// Moves to endValue along numJumps arcs jumpPower high.
		public static Tween DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration) {
			return DOTween.add(t, duration, relative => {
				Vector3 a = t.localPosition, b = relative ? new Vector3(a.x + endValue.x, a.y + endValue.y, a.z + endValue.z) : endValue;
				return k => t.localPosition = new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k + jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * k)), a.z + (b.z - a.z) * k);
			});
		}

		// Stops the target's tweens without completing them.
		public static void DOKill(this Transform t) { DOTween.kill(t); }
	}
}
