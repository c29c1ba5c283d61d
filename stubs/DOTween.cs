// Stand-in for DOTween: a tween is an engine component on its target that advances each frame on scaled
// time. Instance methods stand where DOTween has extension methods, but for DORotate.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public class Tween : Behaviour
	{
		internal float duration, elapsed;
		internal Action<float> apply;
		int loops = 1;
		bool playing = true;

		public bool IsPlaying() => playing;
		public float Duration() => duration;
		public void Play() => playing = true;
		public void Pause() => playing = false;
		public Tween SetLoops(int count) { loops = count; return this; }
		public Tween SetEase(Ease ease) => this;

		public float fullPosition
		{
			get => elapsed;
			set { elapsed = value; Apply(); }
		}

		void Update()
		{
			if (playing)
			{
				elapsed += Time.deltaTime;
				playing = loops < 0 || elapsed < duration * loops;
				Apply();
			}
		}

		void Apply() => apply(loops >= 0 && elapsed >= duration * loops ? duration : elapsed % duration);
	}

	public static class ShortcutExtensions
	{
		public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
		{
			var start = target.localEulerAngles;
			var tween = target.gameObject.AddComponent<Tween>();
			tween.duration = duration;
			tween.apply = s => target.localEulerAngles = start + (endValue - start) * (s / duration);
			return tween;
		}
	}
}
