using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The connection point views' move arrows (ConnectionTool): the plan view draws a point's axes on the
	/// X/Z plane, the front view on the X/Y plane, a fixed screen length long.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ConnectionArrowTests
	{
		private static readonly Pin Point = new Pin(null, new Point3D(100, 50, 200), new Vector3D(0, 0.6, 0.8), new Vector3D(1, 0, 0));

		[Fact]
		public void PlanArrowRunsAlongTheAxisOnTheXZPlane()
		{
			var view = new global::SanitaryBrowser.PlanView();
			double length = DpiCompensateHelper.CompensateDpi(55) / view.GetGraphics().Scale;
			Point2D tip = new global::SanitaryBrowser.PlanConnectionTool(null).CreateAxisXArrow(Point, view).GetFirstPoint();
			Assert.Equal(100, tip.X, 6);
			Assert.Equal(200 + 0.8 * length, tip.Y, 6);
		}

		[Fact]
		public void FrontArrowRunsAlongTheAxisOnTheXYPlane()
		{
			var view = new global::SanitaryBrowser.FrontView();
			double length = DpiCompensateHelper.CompensateDpi(55) / view.GetGraphics().Scale;
			Point2D tip = new global::SanitaryBrowser.FrontConnectionTool(null).CreateAxisXArrow(Point, view).GetFirstPoint();
			Assert.Equal(100, tip.X, 6);
			Assert.Equal(50 + 0.6 * length, tip.Y, 6);
		}
	}
}
