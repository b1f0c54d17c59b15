// A small working replacement for the HOTween tween library: the eases, with Robert Penner's
// standard formulas over a time t from 0 to 1.
using System;

namespace Holoville.HOTween
{
	/// <summary>
	/// This stub lists nine eases; HOTween's EaseType has more, such as EaseInQuad and
	/// EaseInOutBack.
	/// </summary>
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseOutBack,
		EaseInBack,
		EaseOutExpo,
		EaseInCubic,
		EaseInOutQuad,
		EaseInOutCubic,
		EaseOutSine
	}

	static class Easing
	{
		const float S = 1.70158f;

		internal static float Get(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.EaseOutQuad:
					return -t * (t - 2);
				case EaseType.EaseOutBack:
					t -= 1;
					return t * t * ((S + 1) * t + S) + 1;
				case EaseType.EaseInBack:
					return t * t * ((S + 1) * t - S);
				case EaseType.EaseOutExpo:
					return t >= 1 ? 1f : 1 - (float)Math.Pow(2, -10 * t);
				case EaseType.EaseInCubic:
					return t * t * t;
				case EaseType.EaseInOutQuad:
					t *= 2;
					if (t < 1)
					{
						return 0.5f * t * t;
					}
					t -= 1;
					return -0.5f * (t * (t - 2) - 1);
				case EaseType.EaseInOutCubic:
					t *= 2;
					if (t < 1)
					{
						return 0.5f * t * t * t;
					}
					t -= 2;
					return 0.5f * (t * t * t + 2);
				case EaseType.EaseOutSine:
					return (float)Math.Sin(t * Math.PI / 2);
				default:
					return t;
			}
		}
	}
}
