// Small working replacement for DOTween (DG.Tweening): the Transform tweens the scripts call. Each
// tween moves its value linearly from where it stands when it first runs to the end value over its
// duration, advanced by the engine's frames through a hidden runner object's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener
	{
		internal Transform target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 from, to;
		internal bool[] axes = { true, true, true };
		internal float duration, elapsed, jump;
		internal int jumps;
		internal bool begun, shortest;

		internal bool Advance(float dt)
		{
			if (!target) return false;
			if (!begun)
			{
				begun = true;
				from = get();
				// Turns the shortest way round on each axis, as DOTween's default rotate mode does.
				float Near(float a, float b) => shortest ? a + 360 * (float)Math.Round((b - a) / 360) : a;
				from = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
			}
			elapsed += dt;
			// Progress is linear in time, unlike DOTween, whose default ease is OutQuad.
			float k = elapsed + 1e-4f < duration ? elapsed / duration : 1;
			var v = get();
			var n = k < 1 ? from + (to - from) * k : to;
			if (jumps > 0 && k < 1) n.y += jump * Math.Abs((float)Math.Sin(Math.PI * jumps * k));
			set(new Vector3(axes[0] ? n.x : v.x, axes[1] ? n.y : v.y, axes[2] ? n.z : v.z));
			return k < 1;
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		internal static DOTweenComponent runner;
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		void Update()
		{
			foreach (var t in tweens.ToArray()) if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Start(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, int axis = -1)
		{
			if (!DOTweenComponent.runner)
			{
				DOTweenComponent.tweens.Clear();
				DOTweenComponent.runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			var tw = new Tweener { target = t, get = get, set = set, to = to, duration = duration };
			if (axis >= 0) tw.axes = new[] { axis == 0, axis == 1, axis == 2 };
			DOTweenComponent.tweens.Add(tw);
			return tw;
		}

		static Vector3 With(Vector3 v, int axis, float value) =>
			new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z);

		public static Tweener DOScale(this Transform t, Vector3 end, float duration) => Start(t, () => t.localScale, v => t.localScale = v, end, duration);
		public static Tweener DOScaleX(this Transform t, float end, float duration) => Start(t, () => t.localScale, v => t.localScale = v, With(t.localScale, 0, end), duration, 0);
		public static Tweener DOMove(this Transform t, Vector3 end, float duration) => Start(t, () => t.position, v => t.position = v, end, duration);
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) => Start(t, () => t.localPosition, v => t.localPosition = v, end, duration);
		public static Tweener DOLocalMoveX(this Transform t, float end, float duration) => DOLocalAxis(t, 0, end, duration);
		public static Tweener DOLocalMoveY(this Transform t, float end, float duration) => DOLocalAxis(t, 1, end, duration);
		public static Tweener DOLocalMoveZ(this Transform t, float end, float duration) => DOLocalAxis(t, 2, end, duration);
		static Tweener DOLocalAxis(Transform t, int axis, float end, float duration) =>
			Start(t, () => t.localPosition, v => t.localPosition = v, With(t.localPosition, axis, end), duration, axis);
		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration)
		{
			var tw = Start(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration);
			tw.shortest = true;
			return tw;
		}

		/// <summary>
		/// DOTween's DOJump returns a Sequence; here it is a single Tweener that lifts y by
		/// jumpPower times the absolute sine of the progress.
		/// </summary>
		public static Tweener DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration)
		{
			var tw = Start(t, () => t.position, v => t.position = v, end, duration);
			tw.jump = jumpPower;
			tw.jumps = numJumps;
			return tw;
		}

		/// <summary>Stops every tween of this transform where it stands.</summary>
		public static int DOKill(this Transform t) => DOTweenComponent.tweens.RemoveAll(tw => tw.target == t);
	}
}
