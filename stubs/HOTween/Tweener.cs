// A small working replacement for the HOTween tween library: one tween, moving one property
// of its target (read and written by reflection) from its value when the delay ends.
using System;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
	public class Tweener
	{
		object target;
		float duration;
		TweenParms parms;
		PropertyInfo prop;
		float time;
		bool started;
		bool paused;
		bool dead;
		Vector3 from;

		public bool isComplete { get; private set; }

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			prop = target.GetType().GetProperty(parms.propName);
		}

		public void Kill()
		{
			dead = true;
			HOTween.tweens.Remove(this);
		}

		public void Pause()
		{
			paused = true;
		}

		public void Play()
		{
			paused = false;
		}

		internal void Step(float dt)
		{
			if (dead || paused)
			{
				return;
			}
			time += dt;
			if (time < parms.delay)
			{
				return;
			}
			ABSTweenPlugin plug = parms.endValue as ABSTweenPlugin;
			if (!started)
			{
				started = true;
				from = plug != null ? (Vector3)prop.GetValue(target) : ((Quaternion)prop.GetValue(target)).eulerAngles;
			}
			float t = duration > 0 ? Math.Min(1f, (time - parms.delay) / duration) : 1f;
			float e = t >= 1 ? 1f : Easing.Get(parms.ease, t);
			if (plug != null)
			{
				// Only the plugin's axis moves; the others keep what other code gave them.
				Vector3 v = (Vector3)prop.GetValue(target);
				if (plug.axis == 0)
				{
					v.x = t >= 1 ? plug.end : from.x + (plug.end - from.x) * e;
				}
				else
				{
					v.y = t >= 1 ? plug.end : from.y + (plug.end - from.y) * e;
				}
				prop.SetValue(target, v);
			}
			else
			{
				Vector3 end = (Vector3)parms.endValue;
				Vector3 r = t >= 1 ? end : new Vector3(from.x + (end.x - from.x) * e, from.y + (end.y - from.y) * e, from.z + (end.z - from.z) * e);
				prop.SetValue(target, Quaternion.Euler(r.x, r.y, r.z));
			}
			if (t >= 1)
			{
				dead = true;
				isComplete = true;
				HOTween.tweens.Remove(this);
				if (parms.onComplete != null)
				{
					parms.onComplete();
				}
			}
		}
	}
}
