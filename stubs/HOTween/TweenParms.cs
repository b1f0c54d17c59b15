// A small working replacement for the HOTween tween library: the fluent settings of a tween.
using System;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal string propName;
		internal object endValue;
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal Action onComplete;

		// endValue: a PlugVector3X/PlugVector3Y for a Vector3 property, or a Vector3 of euler
		// angles for a Quaternion property.
		public TweenParms Prop(string propertyName, object endValue)
		{
			propName = propertyName;
			this.endValue = endValue;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		public TweenParms OnComplete(Action callback)
		{
			onComplete = callback;
			return this;
		}
	}
}
