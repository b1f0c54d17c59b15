// A small working replacement for the HOTween tween library: the plugins that move a single
// axis of a Vector3 property.
namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal float end;
		internal int axis;

		internal ABSTweenPlugin(float end, int axis)
		{
			this.end = end;
			this.axis = axis;
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	using Holoville.HOTween.Plugins.Core;

	public class PlugVector3X : ABSTweenPlugin
	{
		public PlugVector3X(float endValue) : base(endValue, 0)
		{
		}
	}

	public class PlugVector3Y : ABSTweenPlugin
	{
		public PlugVector3Y(float endValue) : base(endValue, 1)
		{
		}
	}
}
