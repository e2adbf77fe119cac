// A small working replacement for DOTween (a tweening package), not the package itself: linear tweens
// of floats and Vector3s, stepped by Time.deltaTime from a component that Init adds to the scene.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public class Tweener {
		readonly DOGetter<Vector3> getter;
		readonly DOSetter<Vector3> setter;
		readonly float duration;
		Vector3 start, end;
		float elapsed;
		bool relative, started;

		internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration) {
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
		}

		public Tweener SetRelative() {
			relative = true;
			return this;
		}

		/// <summary>
		/// Reads the start on the first step; true once the end is reached.
		/// </summary>
		internal bool Step(float deltaTime) {
			if (!started) {
				started = true;
				start = getter();
				if (relative) end = start + end;
			}
			elapsed += deltaTime;
			setter(Vector3.Lerp(start, end, duration > 0 ? elapsed / duration : 1));
			return elapsed >= duration;
		}
	}

	public class DOTweenComponent : MonoBehaviour {
		internal readonly List<Tweener> tweens = new List<Tweener>();

		void Update() {
			tweens.RemoveAll(tween => tween.Step(Time.deltaTime));
		}
	}

	public static class DOTween {
		static DOTweenComponent updater;

		public static void Init() {
			updater = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
			Tweener tween = new Tweener(getter, setter, endValue, duration);
			updater.tweens.Add(tween);
			return tween;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			return To(() => new Vector3(getter(), 0, 0), value => setter(value.x), new Vector3(endValue, 0, 0), duration);
		}

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) {
			return To(() => startValue, setter, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration) {
			return To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
		}
	}
}
