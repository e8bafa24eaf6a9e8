using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Geom3D;
using Priteza.Wrapper3D;
using VeltaZa.Exporter;

namespace View3DCore
{
	/// <summary>
	/// The viewer's 3D view: the level it shows is handed to the 3D engine through a level view of
	/// the engine (LevelViewAdapter), which draws it in this control from the current camera
	/// (Get.Camera) and takes pictures of it. Its context menu holds the view's own entries that
	/// the viewer takes out again (highlighting the selection, properties). The main view is the
	/// program's thumbnail maker (ProjectThumbnailMaker).
	/// </summary>
	public class View3D : Control, IThumbnailMaker3D
	{
		private readonly LevelViewAdapter m_viewAdapter = new LevelViewAdapter(true);

		private readonly LevelWrapper m_levelWrapper;

		public View3D()
		{
			m_levelWrapper = new LevelWrapper { Acceptor = m_viewAdapter };
			ContextMenu = new ContextMenu(new[]
			{
				new MenuItem(FrameworkStrings.HIGHLIGHT_SELECTED_ITEM), new MenuItem("-"), new MenuItem(FrameworkStrings.PROPERTIES),
			});
		}

		/// <summary>The level shown.</summary>
		public Level Level { get; private set; }

		/// <summary>The engine's view of the level.</summary>
		public LevelViewAdapter ViewAdapter
		{
			get
			{
				// The engine draws into this control, so it starts with the view's first use.
				if (!m_viewAdapter.IsInitialized)
					m_viewAdapter.Initialize(this);
				return m_viewAdapter;
			}
		}

		/// <summary>Hands the level, with its lights, sun and sky, to the engine in place of the one shown.</summary>
		public void SetLevel(Level level)
		{
			Level = level;
			// The engine starts with the view's first level.
			LevelViewAdapter engineView = ViewAdapter;
			m_levelWrapper.RemoveAll();
			if (level != null)
				m_levelWrapper.ProcessLevel(level);
			SyncViewpoint();
		}

		/// <summary>Takes the current camera (Get.Camera) into the view.</summary>
		public void SyncViewpoint()
		{
			// A copy: the engine's picture taking changes the camera it holds for a while.
			m_levelWrapper.SetCamera(Get.Camera.Clone());
			Invalidate();
		}

		/// <summary>Hands the whole level to the engine again.</summary>
		public void UpdateAll()
		{
			SetLevel(Level);
		}

		/// <summary>
		/// Shows or hides in the engine what the level shows or hides now (walls, ceilings, room
		/// elements), leaving the engine's objects as they are. Room elements go through the level
		/// wrapper: shown when visible and not hidden, a construction with its faces.
		/// </summary>
		public void UpdateVisibility()
		{
			if (Level == null)
				return;
			var children = new ArrayList { Level.Ceil };
			foreach (object aperture in Level.Apertures)
				children.Add(aperture);
			ViewAdapter.CheckVisibility(children);
			foreach (Wall wall in Level.Walls)
				m_levelWrapper.UpdateObjectVisibility(wall);
			foreach (Room room in Level.Rooms)
			{
				m_levelWrapper.UpdateObjectVisibility(room.Ceil);
				foreach (RoomElement roomObject in room.RoomObjects)
					m_levelWrapper.UpdateObjectVisibility(roomObject);
				foreach (RoomElement mural in room.Murals)
					m_levelWrapper.UpdateObjectVisibility(mural);
			}
			Invalidate();
		}

		/// <summary>Moves the element and its movable parts in the engine to where they stand now.</summary>
		public void Transform(RoomElement element)
		{
			m_levelWrapper.Transform(element);
		}

		/// <summary>A picture of the view from the current camera, of the given size; null when the engine gives none.</summary>
		public Bitmap GetPicture(int width, int height, int aax = 1, int aay = 1, ProgressHandler progressHandler = null)
		{
			SyncViewpoint();
			Bitmap picture;
			return ViewAdapter.GetBitmap(width, height, aax, aay, progressHandler, out picture) ? picture : null;
		}

		#region IThumbnailMaker3D

		public bool IsCreatingThumbnail { get; private set; }

		/// <summary>
		/// A picture of the design's current level (asked with useSetLevel, of ProjectThumbnailMaker.SetLevel while it
		/// is set), which the view shows from then on, from the viewpoint (an automatic one fitted to the level's
		/// current room, as ViewpointManager fits it); the camera is put back afterwards. An empty size takes the view's own.
		/// </summary>
		public Image GetThumbnail(Size size, Viewpoint viewpoint, bool resetRenderingStyle, bool useFastestEffectsQuality = true, bool useSetLevel = false)
		{
			SetLevel(useSetLevel && ProjectThumbnailMaker.SetLevel != null ? ProjectThumbnailMaker.SetLevel : Get.CurLevel);
			if (size.IsEmpty)
				size = Size;
			var autoViewpoint = viewpoint as AutoViewpoint;
			if (autoViewpoint != null && Level?.CurrentRoom != null)
			{
				autoViewpoint.FitToMax = Get.PritezaSettings.FitViewpointToMaxView;
				autoViewpoint.Recreate(Level.CurrentRoom, size);
			}
			Camera camera = Get.Camera.Clone();
			IsCreatingThumbnail = true;
			try
			{
				viewpoint.Apply(Get.Camera);
				return GetPicture(size.Width, size.Height);
			}
			finally
			{
				Get.Camera.Assign(camera);
				SyncViewpoint();
				IsCreatingThumbnail = false;
			}
		}

		public Image GetThumbnail3DView(Size previewSize, Viewpoint viewpoint, bool resetRenderingStyle = false)
		{
			return GetThumbnail(previewSize, viewpoint, resetRenderingStyle);
		}

		public Image GetCurrent3DViewImage()
		{
			return GetPicture(Width, Height);
		}

		public Image GetCurrent3DViewImage(Size size)
		{
			return GetPicture(size.Width, size.Height);
		}

		public Image GetCurrent3DViewImage(Size size, int aax, int aay, ProgressHandler progressHandler)
		{
			return GetPicture(size.Width, size.Height, aax, aay, progressHandler);
		}

		public void BeginMultipleThumbnailsRendering(int viewWidth, int viewHeight)
		{
			ViewAdapter.StartImageGeneration(viewWidth, viewHeight);
		}

		public void EndMultipleThumbnailsRendering()
		{
			ViewAdapter.FinishImageGeneration();
		}

		/// <summary>The size grown to the view's proportions; the size itself while the view has none.</summary>
		public Size GetViewProportionalSize(Size size)
		{
			return Width > 0 && Height > 0 ? Size.Round(Priteza.Framework.Util.Util.ScaleBySize(Size, size)) : size;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_viewAdapter.IsInitialized)
				m_viewAdapter.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>The viewer's one main 3D view, the program's thumbnail maker.</summary>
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
