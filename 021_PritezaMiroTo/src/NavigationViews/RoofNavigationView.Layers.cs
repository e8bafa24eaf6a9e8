/*
 * Roof view back layer: the base layer draws first, then the current level is drawn on top. With
 * no level set, only the base layer appears.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.MiroTo.NavigationViews
{
	public partial class RoofNavigationView
	{
		protected override void DrawBackLayer()
		{
			base.DrawBackLayer();
			Level curLevel = Get.CurLevel;
			if (curLevel != null)
			{
				// Level area
				Graphic2D.DrawLevel(curLevel);
			}
		}
	}
}
