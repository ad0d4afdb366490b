// Small working replacement for DOTween, not DOTween itself: only the tweens that the game's scripts call.
// A tween goes from the value at the call to the target over the duration, advanced each frame by Time.deltaTime
// by a MonoBehaviour of its own on a kept object; at the end it calls OnComplete. A tween whose object is gone is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	public delegate void TweenCallback ();

	public class Tweener {
		internal Component target;
		internal Action<float> set;
		internal float from, to, duration, elapsed;
		internal TweenCallback onComplete;

		public Tweener OnComplete (TweenCallback action) {
			onComplete = action;
			return this;
		}
	}

	public class DOTweenRunner : MonoBehaviour {
		internal List<Tweener> tweens = new List<Tweener> ();

		void Update () {
			foreach (var tween in tweens.ToArray ()) {
				tweens.Remove (tween);
				if (!Engine.objects.Contains (tween.target.gameObject))
					continue;
				tween.elapsed += Time.deltaTime;
				tween.set (tween.from + (tween.to - tween.from) * Math.Min (1, tween.elapsed / tween.duration));
				if (tween.elapsed < tween.duration)
					tweens.Add (tween);
				else if (tween.onComplete != null)
					tween.onComplete ();
			}
		}
	}

	public static class ShortcutExtensions {
		static DOTweenRunner runner;

		static Tweener Tween (Component target, float from, float to, float duration, Action<float> set) {
			if (runner == null) {
				var go = new GameObject ("DOTween");
				UnityEngine.Object.DontDestroyOnLoad (go);
				runner = go.AddComponent<DOTweenRunner> ();
			}
			var tween = new Tweener { target = target, from = from, to = to, duration = duration, set = set };
			runner.tweens.Add (tween);
			return tween;
		}

		public static Tweener DOScaleX (this Transform target, float to, float duration) => Tween (target, target.localScale.x, to, duration, v => target.localScale.x = v);
		public static Tweener DOScaleY (this Transform target, float to, float duration) => Tween (target, target.localScale.y, to, duration, v => target.localScale.y = v);
		public static Tweener DOFade (this CanvasGroup target, float to, float duration) => Tween (target, target.alpha, to, duration, v => target.alpha = v);
		public static Tweener DOFade (this Image target, float to, float duration) => Tween (target, target.color.a, to, duration, v => target.color.a = v);
		public static Tweener DOFade (this AudioSource target, float to, float duration) => Tween (target, target.volume, to, duration, v => target.volume = v);
	}
}
