using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApertureCommands;
using GalmeRel;
using MelneNix;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Geom3D;
using Priteza.Wrapper3D.ViewpointsAnimation;
using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Viewer;

namespace View3DCore
{
	/// <summary>
	/// The operations of the viewer's main 3D view that the other parts call by signature: its
	/// pictures and panoramas, picking, hiding walls and elements, the camera's moves and tours, the
	/// animation of the elements' movable parts, the environment, the viewer file and the VRML file
	/// of the view.
	/// </summary>
	public static class View3DOperations
	{
		private static View3D View
		{
			get { return View3DManager.GetMainView(); }
		}

		/// <summary>The move that MoveCameraToViewpoint runs, while it runs.</summary>
		private static ViewpointsAnimator s_cameraMove;

		private static readonly ElementAnimator s_elementAnimator = new ElementAnimator();

		public static void Register()
		{
			// The main view, made here if the program has not made it yet, is the program's thumbnail maker.
			View3DManager.CreateMainView(false);
			ProjectThumbnailMaker.SetThMakerInstance(View);
			// Once the edition is loaded, the designer's work area shows it as its 3D view.
			Get.EditionManager.EditionLoadedEvent += RegisterMainViewPanel;
			OperationManager operations = Get.OperationManager;
			operations.Register(new Operation("View3D::bool IsDirectX11Available()", p => RealTime3DExportersFactory.Instance.Capabilities.IsDirectX11Available, "whether the 3D engine can run on Direct3D 11"));
			operations.Register(new Operation("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)", p => View.GetPicture((int)p[0], (int)p[1]), "picture of the 3D view"));
			operations.Register(new Operation("Bitamp[] View3D::CreateCubicPanorama(int width, int height, RenderQuality renderQuality, ProgressHandler progressHandler)", CreateCubicPanorama, "the six sides of a cubic panorama from the camera"));
			operations.Register(new Operation("View3D::Bitmap CreatePanoramaPreview(int width, int height, float tilt, float pan, float fov, RenderQuality renderQuality)", CreatePanoramaPreview, "preview picture of a panorama"));
			operations.Register(new Operation("View3D::object GetPickedObject(Point3D, Vector3D)", p => View.ViewAdapter.PickWithInfo((Point3D)p[0], (Vector3D)p[1])?.PickObject, "the object a ray hits in the 3D view"));
			operations.Register(new Operation("View3D::void HideWall()", p => Run(new HideWallsAction()), "hides the selected walls"));
			operations.Register(new Operation("View3D::void ShowHiddenWalls()", p => Run(new ShowHiddenWallsAction()), "shows the hidden walls"));
			operations.Register(new Operation("View3D::void UnhideLastWall()", p => Run(new RestoreWallAction()), "shows the wall hidden last"));
			operations.Register(new Operation("View3D::void HideElement()", HideElement, "hides the current element"));
			operations.Register(new Operation("View3D::void ShowHiddenObjects()", p => Run(new ShowAllHiddenCommand()), "shows the hidden elements"));
			operations.Register(new Operation("View3D::void UnhideLastElement()", p => Run(new ShowLastHiddenCommand()), "shows the element hidden last"));
			operations.Register(new Operation("View3D::void SetCurLevelCeilVisibility(bool visible)", SetCurLevelCeilVisibility, "shows or hides the current level's ceiling"));
			operations.Register(new Operation("DialogResult View3D::ShowPictureWatermarkForm(Image)", p => PictureWatermarkForm.ShowFor((Image)p[0]), "chooses the pictures' watermark"));
			operations.Register(new Operation("View3D.Controls::void SetEnvironment()", SetEnvironment, "sets the document's sky"));
			operations.Register(new Operation("View3D::void StartFastMode()", p => { View?.ViewAdapter.EnterFastOperationMode(); return null; }, "draws the view without its effects while the camera moves"));
			operations.Register(new Operation("View3D::void StopFastMode()", p => { View?.ViewAdapter.ExitFastOperationMode(); return null; }, "draws the view with its effects again"));
			// Stand-in: the video writer (FFMPEGWrapper's writer over the native FFmpeg, of which the commit holds only the codec
			// list) is not in the commit, so saving a video reports the format as not supported.
			operations.Register(new Operation("View3D.Controls::void SaveVideo()", p => { Priteza.Framework.UI.PritezaMessageBox.Show(FrameworkStrings.FORMAT_IS_NOT_SUPPORTED, Priteza.Framework.UI.PritezaMessageBoxTypes.Error); return null; }, "saves a video of the 3D view"));
			operations.Register(new Operation("void SavePictureWithDialog(void)", SavePictureWithDialog, "saves a picture of the 3D view to a chosen file"));
			operations.Register(new Operation("void SavePictureWithoutDialog(void)", SavePictureWithoutDialog, "saves a picture of the 3D view in the project's pictures"));
			operations.Register(new Operation("void ExportViewerFile()", ExportViewerFile, "writes the 3D view's scene in the viewer's format"));
			operations.Register(new Operation("void ExportToVRML()", ExportToVrml, "writes the 3D view's scene as a VRML file"));
			operations.Register(new Operation("void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)", MoveCameraToViewpoint, "moves the camera from one viewpoint to another"));
			operations.Register(new Operation("void FlyAroundRoom()", FlyAroundRoom, "flies the camera through the checked viewpoints"));
			operations.Register(new Operation("void AnimateElement(RoomElement roomElement)", p => { s_elementAnimator.Animate(RoomObjectsOf((RoomElement)p[0]), false); return null; }, "opens and closes the element's movable parts"));
			operations.Register(new Operation("void AnimateAllElements()", AnimateAllElements, "opens and closes the movable parts of the room's objects until stopped"));
			operations.Register(new Operation("void StopAnimator(void)", StopAnimator, "stops the camera's tours and moves and the elements' animation"));
			// The new engine asks the view to take its changed state.
			operations.Register(new Operation("OperationUpdateState3DView", p => { View?.ViewAdapter.InvalidateState(); return null; }, "the 3D view takes the engine's changed state"));
		}

		/// <summary>
		/// Puts the main view into a 3D panel registered as MAINVIEW/3DVIEW where a MAINVIEW root stands (the designer's work area,
		/// which its main form registers when it is made) and holds none yet (the event comes again when the language changes).
		/// The viewer has no such root (the level editor's panels wait in a placeholder) and its form docks the view itself.
		/// </summary>
		private static void RegisterMainViewPanel()
		{
			ViewPanelContainer workArea = Get.ViewPanelManager.Containers["MAINVIEW"];
			if (workArea == null || workArea is ViewPanelGroup || workArea.Panels["3DVIEW"] != null)
				return;
			// The curtains, which nothing fills, are closed: the view takes the whole panel.
			var panel = new ViewPanel3DWithCurtains { TopCurtainHeight = 0, BottomCurtainHeight = 0, LeftCurtainWidth = 0, RightCurtainWidth = 0 };
			View.Dock = DockStyle.Fill;
			View.Parent = panel.GetInner3DPanel();
			Get.ViewPanelManager.RegisterViewPanel("MAINVIEW/3DVIEW", panel);
		}

		#region Pictures and panoramas

		/// <summary>The six sides, left, right, bottom, top, back, front; null when the engine gives none.</summary>
		private static object CreateCubicPanorama(params object[] p)
		{
			Bitmap nx, px, ny, py, nz, pz;
			bool done = View.ViewAdapter.GenerateCubicPanorama((int)p[0], (int)p[1], out nx, out px, out ny, out py, out nz, out pz, p[3] as ProgressHandler, p[2] as RenderQuality?);
			return done ? new[] { nx, px, ny, py, nz, pz } : null;
		}

		private static object CreatePanoramaPreview(params object[] p)
		{
			View.SyncViewpoint();
			Bitmap preview;
			return View.ViewAdapter.GeneratePanoramaPreview((int)p[0], (int)p[1], (float)p[2], (float)p[3], (float)p[4], p[5] as RenderQuality?, out preview) ? preview : null;
		}

		/// <summary>The size the user set for pictures, else the view's own.</summary>
		private static Size PictureSize()
		{
			Size size = Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize;
			return size.IsEmpty ? View.Size : size;
		}

		/// <summary>Saves a picture of the view as a JPEG file in the project's Pictures folder, under the first free name.</summary>
		private static object SavePictureWithoutDialog(params object[] p)
		{
			string folder = Path.Combine(Get.Document.FolderPath ?? Get.PritezaSettings.ProjectsPath, ProjectRecord.PICTURES_FOLDER_NAME);
			Directory.CreateDirectory(folder);
			SavePicture(FileNameGenerator.GenerateNextFileName(Path.Combine(folder, ProjectRecord.PICTURES_FOLDER_NAME + " #.jpg"), '#'));
			return null;
		}

		private static object SavePictureWithDialog(params object[] p)
		{
			using (var dialog = new SaveFileDialog { Title = FrameworkStrings.SAVE_PICTURE, Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp" })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
					SavePicture(dialog.FileName);
			}
			return null;
		}

		/// <summary>A picture of the view in the format that the file's extension names.</summary>
		private static void SavePicture(string fileName)
		{
			Size size = PictureSize();
			using (Bitmap picture = View.GetPicture(size.Width, size.Height))
			{
				if (picture == null)
					return;
				string extension = Path.GetExtension(fileName).ToLowerInvariant();
				if (extension == ".png")
					picture.Save(fileName, ImageFormat.Png);
				else if (extension == ".bmp")
					picture.Save(fileName, ImageFormat.Bmp);
				else
					ImageUtil.SaveJpeg(fileName, picture, 90);
			}
		}

		#endregion

		#region Hiding

		/// <summary>Runs a command of the 3D view's menus, then shows in the view what it hid or showed.</summary>
		private static object Run(MenuCommand command)
		{
			command.OnClick(null, EventArgs.Empty);
			View?.UpdateVisibility();
			return null;
		}

		private static object HideElement(params object[] p)
		{
			RoomElement element = Get.GetCurrentRoomElement();
			if (element == null)
				return null;
			new HiddenVisibilityCommand(element, false).Invoke(true);
			View?.UpdateVisibility();
			return null;
		}

		private static object SetCurLevelCeilVisibility(params object[] p)
		{
			HideShowCeilCommand.SetCurrentLevelVisibility((bool)p[0]);
			View?.UpdateVisibility();
			return null;
		}

		#endregion

		/// <summary>The dropped sky becomes the document's, as the lighting commands set it, and the view shows it.</summary>
		private static object SetEnvironment(params object[] p)
		{
			var sky = p[0] as Sky;
			if (sky == null || Get.Document == null)
				return null;
			Get.Document.Sky = sky;
			ChangeManager.Invalidate(sky, ChangeAspect.Graphics);
			View?.UpdateAll();
			return null;
		}

		#region Files

		/// <summary>The file that the caller names, else the one the user chooses; null when cancelled.</summary>
		private static string FileName(object[] p, string filter)
		{
			if (p != null && p.Length > 0 && p[0] is string fileName)
				return fileName;
			using (var dialog = new SaveFileDialog { Filter = filter })
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
		}

		/// <summary>
		/// Writes the view's scene in the viewer's format, with the document's viewpoints: each is
		/// activated in turn, so the file records what it hides. The camera and the view are put
		/// back as they were.
		/// </summary>
		private static object ExportViewerFile(params object[] p)
		{
			string fileName = FileName(p, "Viewer files (*.scn)|*.scn");
			if (fileName == null)
				return null;
			Viewpoint current = ViewpointsUtil.GetCurrentViewpoint();
			try
			{
				ViewerFormatExporter.ToFile(fileName, View.ViewAdapter, Get.Document.Viewpoints.ToList(), viewpoint =>
				{
					if (Get.CurRoom != null)
						ViewpointManager.Instance.ActivateViewpoint(viewpoint, Get.CurRoom);
					View.UpdateVisibility();
				});
			}
			finally
			{
				if (Get.CurRoom != null)
					ViewpointManager.Instance.ActivateViewpoint(current, Get.CurRoom);
				View.UpdateVisibility();
				View.SyncViewpoint();
			}
			return null;
		}

		/// <summary>
		/// Writes the visible objects of the view's scene as a VRML 2.0 file, one shape a drawing
		/// object (its triangles in world coordinates and its colour), as the VRML importer reads
		/// it.
		/// </summary>
		private static object ExportToVrml(params object[] p)
		{
			string fileName = FileName(p, "VRML (*.wrl)|*.wrl");
			if (fileName == null)
				return null;
			var scene = ((JalreVio)View.ViewAdapter.Exporter).SceneGraph;
			using (var writer = new StreamWriter(fileName))
			{
				writer.WriteLine("#VRML V2.0 utf8");
				foreach (var drawingObject in scene.DrawingObjects.Where(o => o.Visible && o.Points != null && o.Indices != null))
				{
					Float4x4 transform = drawingObject.TransformMatrix;
					Float3[] points = Float3.TransformCoordinate(drawingObject.Points, ref transform);
					Float4 color = drawingObject.Material.Color;
					writer.WriteLine("Shape {{ appearance Appearance {{ material Material {{ diffuseColor {0} }} }}", Numbers(color.X, color.Y, color.Z));
					writer.WriteLine("geometry IndexedFaceSet { coord Coordinate { point [");
					writer.WriteLine(string.Join(",\n", points.Select(point => Numbers(point.X, point.Y, point.Z))));
					writer.WriteLine("] } coordIndex [");
					for (int i = 0; i + 2 < drawingObject.Indices.Length; i += 3)
						writer.WriteLine("{0}, {1}, {2}, -1,", drawingObject.Indices[i], drawingObject.Indices[i + 1], drawingObject.Indices[i + 2]);
					writer.WriteLine("] } }");
				}
			}
			return null;
		}

		private static string Numbers(params float[] values)
		{
			return string.Join(" ", values.Select(value => value.ToString("R", CultureInfo.InvariantCulture)));
		}

		#endregion

		#region Camera and animations

		/// <summary>
		/// Moves the camera from one viewpoint to the other through the program's viewpoint
		/// animator, drawing the view at each step, and leaves it at the end viewpoint.
		/// </summary>
		private static object MoveCameraToViewpoint(params object[] p)
		{
			var start = (Viewpoint)p[0];
			var end = (Viewpoint)p[1];
			var frames = new ViewFrames();
			s_cameraMove = new ViewpointsAnimator(frames) { DrawController = frames, TimeController = new ViewpointsAnimatorSmoothMoveTimeController() };
			try
			{
				s_cameraMove.MoveToViewpoint(start, end);
			}
			finally
			{
				s_cameraMove = null;
			}
			end.Apply(Get.Camera);
			frames.Draw();
			return null;
		}

		/// <summary>The camera the viewpoint animator moves, and its frames drawn in the view.</summary>
		private class ViewFrames : ViewpointsAnimator.ICameraForUpdateProvider, IViewpointsAnimatorDrawController
		{
			public Camera Camera
			{
				get { return Get.Camera; }
			}

			public void Draw()
			{
				Updator.Invalidate(Get.Camera);
				Updator.FireUpdate();
				View?.SyncViewpoint();
				View?.Update();
			}
		}

		/// <summary>The fly-around of the viewer's animation panel, through the viewpoints checked there.</summary>
		private static object FlyAroundRoom(params object[] p)
		{
			ModuleImpl.MainForm?.ViewPoints.FlyAroundRoom();
			return null;
		}

		/// <summary>The movable parts of every object of the element's room, opened and closed until stopped.</summary>
		private static object AnimateAllElements(params object[] p)
		{
			Room room = Get.CurRoom ?? (p != null && p.Length > 0 ? (p[0] as RoomElement)?.Room : null);
			if (room != null)
				s_elementAnimator.Animate(room.RoomObjects.Cast<RoomObject>().ToList(), true);
			return null;
		}

		private static List<RoomObject> RoomObjectsOf(RoomElement element)
		{
			if (element is GroupObject group)
				return group.GetAllSubgroupsChildren().OfType<RoomObject>().ToList();
			return element is RoomObject roomObject ? new List<RoomObject> { roomObject } : new List<RoomObject>();
		}

		/// <summary>Stops the fly-around, a camera move and the animation of the elements.</summary>
		private static object StopAnimator(params object[] p)
		{
			if (ModuleImpl.MainForm != null)
				ModuleImpl.MainForm.ViewPoints.StopAnimation(null, EventArgs.Empty);
			else
				VisualAnimatorInitializer.Current.VisualAnimator.Stop();
			s_cameraMove?.BreakAnimation();
			s_elementAnimator.Stop();
			return null;
		}

		#endregion
	}
}
