// A small working replacement for the HOTween tween library: HOTween.To starts a tween,
// and a hidden updater object steps every live tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static Updater updater;
		internal static List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (!updater)
			{
				// The scene was cleared (or this is the first tween): old tweens go with it.
				tweens = new List<Tweener>();
				updater = new GameObject("HOTween").AddComponent<Updater>();
			}
			Tweener tweener = new Tweener(target, duration, parms);
			tweens.Add(tweener);
			return tweener;
		}
	}

	class Updater : MonoBehaviour
	{
		void Update()
		{
			// A copy, since OnComplete callbacks start new tweens.
			foreach (Tweener tweener in HOTween.tweens.ToArray())
			{
				tweener.Step(Time.deltaTime);
			}
		}
	}
}
