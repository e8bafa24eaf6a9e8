// Stand-in for the viewer's 3D view (View3DCore.View3D), which renders the scene through the 3D
// engine; neither is in the tree. It keeps the level it shows and takes the viewer's calls, but
// draws nothing. Its context menu holds the view's own entries that the viewer takes out again
// (highlighting the selection, properties).
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace View3DCore
{
	public class View3D : Control
	{
		public View3D()
		{
			ContextMenu = new ContextMenu(new[]
			{
				new MenuItem(FrameworkStrings.HIGHLIGHT_SELECTED_ITEM), new MenuItem("-"), new MenuItem(FrameworkStrings.PROPERTIES),
			});
		}

		/// <summary>The level shown.</summary>
		public Level Level { get; private set; }

		public void SetLevel(Level level)
		{
			Level = level;
			Invalidate();
		}

		/// <summary>Takes the current camera (Get.Camera) into the view.</summary>
		public void SyncViewpoint()
		{
			Invalidate();
		}

		public void UpdateAll()
		{
			Invalidate();
		}
	}

	/// <summary>The viewer's one main 3D view.</summary>
	public static class View3DManager
	{
		private static View3D mainView;

		/// <summary>Makes the main view; an existing one is kept unless a new one is asked for.</summary>
		public static void CreateMainView(bool createNew)
		{
			if (mainView == null || createNew)
				mainView = new View3D();
		}

		public static View3D GetMainView()
		{
			return mainView;
		}
	}
}
