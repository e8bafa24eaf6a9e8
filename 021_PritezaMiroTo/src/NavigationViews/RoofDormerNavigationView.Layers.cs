/*
 * Extends the roof dormer view. The back layer draws the base layer and then the current level, if
 * one is set. RepresentedViewMode adds the RoofDormer flag to the base class's modes.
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
	public partial class RoofDormerNavigationView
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

		public override Framework.UI.ViewModes RepresentedViewMode
		{
			get
			{
				// The bitwise OR keeps every flag the base class reports and adds RoofDormer.
				return base.RepresentedViewMode | Framework.UI.ViewModes.RoofDormer;
			}
		}
	}
}
