// Stand-in for DOTween (DG.Tweening): DOAnchorPos moves a RectTransform's anchoredPosition to the
// target over the duration on game time, with the chosen ease. One tween at a time per target.
using UnityEngine;

namespace DG.Tweening {

	public enum Ease { Linear, InOutBack }

	public class Tweener : MonoBehaviour {
		Vector2 from, to;
		float duration, elapsed;
		Ease ease;

		public Tweener SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		internal void Begin(Vector2 endValue, float seconds) {
			from = GetComponent<RectTransform>().anchoredPosition;
			to = endValue;
			duration = seconds;
			elapsed = 0;
			enabled = true;
		}

		void Update() {
			elapsed += Time.deltaTime;
			float t = duration <= 0 || elapsed >= duration ? 1 : elapsed / duration;
			float k = ease == Ease.InOutBack ? InOutBack(t) : t;
			GetComponent<RectTransform>().anchoredPosition = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
			if (t >= 1) {
				enabled = false;
			}
		}

		static float InOutBack(float t) {
			const float s = 1.70158f * 1.525f;
			t *= 2;
			if (t < 1) {
				return 0.5f * (t * t * ((s + 1) * t - s));
			}
			t -= 2;
			return 0.5f * (t * t * ((s + 1) * t + s) + 2);
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping) {
			Tweener tween = target.GetComponent<Tweener>() ?? target.gameObject.AddComponent<Tweener>();
			tween.Begin(endValue, duration);
			return tween;
		}
	}
}
