using System.Drawing;
using System.Reflection;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The set-distance tools as a view runs them: activated, pressed and painted.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedSetDistanceToolTests
	{
		/// <summary>A set-distance tool that keeps the base's defaults: no main object and no control points.</summary>
		private class PlainSetDistanceTool : SetDistanceBaseTool
		{
			public PlainSetDistanceTool(PritezaToolManager manager) : base(manager)
			{
			}

			public Point2D StartPoint => FutureDimension.StartPoint;
		}

		private static void Run(Tool tool, string step)
		{
			typeof(Tool).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, null);
		}

		/// <summary>With no control points the tool is activated and the view repaints before any press: it paints.</summary>
		[Fact]
		public void WithoutControlPoints_TheViewRepaintsAfterActivation()
		{
			using (PritezaView view = new PritezaView())
			using (Bitmap bitmap = new Bitmap(100, 100))
			using (PritezaGraphic2D graphic = new PritezaGraphic2D { Graphics = Graphics.FromImage(bitmap) })
			{
				PlainSetDistanceTool tool = new PlainSetDistanceTool((PritezaToolManager)view.ToolManager);
				Run(tool, "Activate");

				tool.Draw(graphic);
			}
		}

		/// <summary>With no control points a press at (200, 300) starts the distance there.</summary>
		[Fact]
		public void WithoutControlPoints_APressStartsTheDistanceAtThePressedPoint()
		{
			using (PritezaView view = new PritezaView())
			{
				PlainSetDistanceTool tool = new PlainSetDistanceTool((PritezaToolManager)view.ToolManager);
				Run(tool, "Activate");
				view.ToolManager.SetCursorPosition(new Point2D(200, 300));

				Run(tool, "StartOperation");

				Assert.Equal(new Point2D(200, 300), tool.StartPoint);
			}
		}
	}
}
