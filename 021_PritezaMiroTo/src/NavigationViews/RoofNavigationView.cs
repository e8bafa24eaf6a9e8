/*
 * Roof view whose tool manager is built with a roof element select tool and null in the second
 * tool slot.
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
	public partial class RoofNavigationView : BaseNavigationView
	{
		public RoofNavigationView()
		{
			this.ToolManager = new DefaultToolManager(this, new ApertureCommands.RoofElementSelectTool(null),null );
		}
	}
}
