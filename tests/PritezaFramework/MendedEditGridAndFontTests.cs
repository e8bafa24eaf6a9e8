using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The grid edit tool as a view runs it: activated at the cursor, moved, and applied.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedEditGridAndFontTests
	{
		private class ShownEditGridTool : EditGridTool
		{
			public ShownEditGridTool(PritezaToolManager manager) : base(manager)
			{
			}

			public Point2D Marker => EditableShape.Location;

			public void Apply() => m_acceptItem_Click(this, null);
		}

		private static object Run(Tool tool, string step, params object[] args)
		{
			return typeof(Tool).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, args);
		}

		/// <summary>The Right arrow nudges the marker one grid step, and Apply makes that the grid origin.</summary>
		[Fact]
		public void TheRightArrowMovesTheMarkerOneGridStep()
		{
			Get.DocumentManager.NewMainDocument();
			using (PritezaView view = new PritezaView())
			{
				ShownEditGridTool tool = new ShownEditGridTool((PritezaToolManager)view.ToolManager);
				view.ToolManager.SetOriginalCursorPosition(new Point2D(0, 0));
				view.ToolManager.SetCursorPosition(new Point2D(0, 0));
				Run(tool, "Activate");
				Point2D start = tool.Marker;

				Run(tool, "KeyDownProcessing", new KeyEventArgs(Keys.Right));
				tool.Apply();

				Assert.Equal(new Point2D(start.X + view.GridDensity, start.Y), view.GridOrigin);
			}
		}
	}
}
