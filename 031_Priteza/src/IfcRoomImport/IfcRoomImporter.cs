using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BimImport.Import;
using BimLibrary;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.CylaRex;
using Priteza.CylaRex.Import;
using ApertureCommands;

namespace IfcRoomImport
{
	class IfcRoomImporter
	{
		private const int MaxWallHeight = 10000;
		private const int MaxWallLength = 100000;
		private static string selectedSpaceName = string.Empty;
		private static IfcImporter importer;

		public static bool IsObjectImport { get; set; }

		public static (bool? ok, bool? containsSpaces, int? importedElementsCount) GetBasicModelInformation(string pathToFile)
		{
			if (IsObjectImport)
			{
				return (false, false, 0);
			}

			BackgroundWorker worker = new BackgroundWorker()
			{
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true
			};

			worker.ProgressChanged += DialogController.Instance.IfcProgressForm.IfcCreatingGeometry_ProgressChanged;
			worker.RunWorkerCompleted += DialogController.Instance.IfcProgressForm.Worker_RunWorkerCompleted;

			// The importer is built on the worker thread while the modal progress dialog is shown.
			// The static field is read only after the dialog closes; the last file's importer is
			// cleared first, so a failed read leaves it null.
			importer = null;
			worker.DoWork += (sender, args) => { importer = new IfcImporter(pathToFile, worker); };
			worker.RunWorkerAsync();
			DialogController.Instance.IfcProgressForm.ShowDialog();

			// A null importer means the read failed, so every field is null.
			if (importer == null) return (null, null, null);
			return importer.GetBasicModelInformation(pathToFile);
		}

		#region ClosingIfcRoomSelector.Form
		public static void ImportRoom(string pathToFile)
		{
			using (new WaitCursor())
			{
				DialogController.Instance.IfcRoomSelectorForm.PathToFile = pathToFile;
				// Space selection is wired up only when the file has spaces. Otherwise the combo
				// box holds only the file name.
				if (importer.Spaces.Any())
				{
					DialogController.Instance.IfcRoomSelectorForm.LoadComboBox(importer.Spaces);
					DialogController.Instance.IfcRoomSelectorForm.OnSpaceSelectionChanged += IfcRoomSelectorForm_OnSpaceSelectionChanged;
				}
				else
				{
					DialogController.Instance.IfcRoomSelectorForm.LoadComboBox(Path.GetFileNameWithoutExtension(pathToFile));
				}
				DialogController.Instance.IfcRoomSelectorForm.Text = ImportExportStrings.IMPORT_IFC_ROOM + " - "+ pathToFile;
			}

			if (!DialogController.Instance.IfcRoomSelectorForm.CloseWindowAfterImport)
			{
				((Form)DialogController.Instance.IfcRoomSelectorForm).TopMost = true;
				DialogController.Instance.IfcRoomSelectorForm.Show();
			}
			else
			{
				DialogController.Instance.IfcRoomSelectorForm.ShowDialog();
			}
		}

		public static void OnIfcRoomSelectorForm_ButtonShowDiagnosticClicked(object sender, EventArgs e)
		{
			importer.DiagnosticForm = DialogController.Instance.IfcRoomSelectorForm.DiagnosticForm;

			string selectedSpace = null;
			if (importer.Spaces.Any())
			{
				selectedSpace = DialogController.Instance.IfcRoomSelectorForm.GetSelectedItem();
			}
			selectedSpaceName = selectedSpace;
			bool importObjects = DialogController.Instance.IfcRoomSelectorForm.IsImportObjects();
			bool importMurals = DialogController.Instance.IfcRoomSelectorForm.IsImportMurals();
			importer.Import(selectedSpace, importObjects, importMurals);
			importer.ClearObjects();
		}

		public static void OnIfcRoomSelectorForm_ImportRoomAsObjectClicked(object sender, EventArgs e)
		{
			string selectedSpace = null;
			if (importer.Spaces.Any())
			{
				selectedSpace = DialogController.Instance.IfcRoomSelectorForm.GetSelectedItem();
			}
			selectedSpaceName = selectedSpace;
			bool importObjects = true;
			bool importMurals = true;
			importer.Import(selectedSpace, importObjects, importMurals);

			//Making box container
			int xyCoordinateValueForBoxContainer = 10000;	
			int zCoordinateValueForBoxContainer = 10000;
			RoomOperations.ExecuteNewProjectCommand();

			new WallCreateCommand(CommandsStrings.BUILD_SINGLE_WALL, new Point2D(0, xyCoordinateValueForBoxContainer), Point2D.Zero, WallTypes.SimpleWallStroke).Execute(Get.CurLevel);
			new WallCreateCommand(CommandsStrings.BUILD_SINGLE_WALL, Point2D.Zero, new Point2D(zCoordinateValueForBoxContainer, 0), WallTypes.SimpleWallStroke).Execute(Get.CurLevel);

			RoomOperations.ExecuteSaveProjectCommand();
			// IsObjectImport is set only while the room object is read and added. During that time
			// GetBasicModelInformation returns without reading the file.
			IsObjectImport = true;
			try
			{
				Object3D object3D = importer.Read3DRoomObject();
				DialogController.Instance.Import3DObjectForm.AddObjectToRoomAfterClose = true;
				DialogController.Instance.Import3DObjectForm.Object3D = object3D;
				DialogController.Instance.Import3DObjectForm.AddObjectToRoom();
			}
			finally
			{
				IsObjectImport = false;
			}
			importer.ClearObjects();
		}

		public static void OnIfcRoomSelectorForm_OkButtonClicked(object sender, EventArgs e)
		{
			try
			{
				if ((DialogResult)Get.OperationManager.Execute(
					"DialogResult MiroTo::NewProject(void)") == DialogResult.Cancel)
				{
					return;
				}

				RoomOperations.ExecuteNewProjectCommand();
				string selectedSpace = null;
				if (importer.Spaces.Any())
				{
					selectedSpace = DialogController.Instance.IfcRoomSelectorForm.GetSelectedItem();
				}
				selectedSpaceName = selectedSpace;
				bool importObjects = DialogController.Instance.IfcRoomSelectorForm.IsImportObjects();
				bool importMurals = DialogController.Instance.IfcRoomSelectorForm.IsImportMurals();

				CommonForms.Instance.ProcessStatusDialog.Show(FrameworkStrings.PROJECT_IS_LOADING, FrameworkStrings.PLEASE_WAIT, Get.EditionManager.CurrentEdtion.MainForm);
				CommonForms.Instance.ProcessStatusDialog.Refresh();
				importer.Import(selectedSpace, importObjects, importMurals);

				// 10000 equals MaxWallHeight. At or above this height the import stops before any
				// wall is built.
				if (importer.WallHeight >= 10000)
				{
					CommonForms.Instance.ProcessStatusDialog.Hide();
					PritezaMessageBox.Show(ImportExportStrings.OBJECT_TOO_BIG + " " + ImportExportStrings.CAN_NOT_LOAD_OBJECT, PritezaMessageBoxTypes.Error);
					return;
				}

				// Neither a space's wall lines nor walls closing one room (a file without spaces whose
				// walls make several rooms): the file holds no room shape to build.
				if ((importer.WallLinesUsingSpaceData == null || importer.WallLinesUsingSpaceData.Count == 0) && !importer.Walls.Any())
				{
					CommonForms.Instance.ProcessStatusDialog.Hide();
					PritezaMessageBox.Show(ImportExportStrings.BIM_FILE_CANNOT_BE_UPLOAD_NO_ROOM, PritezaMessageBoxTypes.Error);
					return;
				}

				Level level = Get.CurLevel;
				// The lowest Z of the selected space becomes the floor, and sanitary objects are
				// lowered by this value.
				double zShift = importer.GetExtremumPoints(selectedSpace).Item1.Z;
				Point2D shiftVector = Point2D.Zero;
				// Without space wall lines the walls come from the file's wall axes. Otherwise the
				// inner lines of the space are used.
				if ((importer.WallLinesUsingSpaceData == null || importer.WallLinesUsingSpaceData.Count == 0) && importer.Walls.Any())
				{
					var box2D = IfcGeometry.GetBoundingBox2D(importer.Walls.Values.SelectMany(a => new[] { a.GetP1(), a.GetP2() }));
					shiftVector = box2D.Center;
					// The shift is the negative centre of the walls' 2D bounding box, so the
					// imported room is centred on the origin. For example, a box from (2000, 1000)
					// to (6000, 5000) gives a shift of (-4000, -3000).
					shiftVector = new Point2D(-shiftVector.X, -shiftVector.Y);
					ImportWallsUsingIfcOpeningElements(importer, level, shiftVector.X, shiftVector.Y);

					// A count that differs from the file means some walls failed or were merged.
					// The user can keep the partial result; any answer other than OK clears the
					// project.
					if (importer.Walls.Count != Get.CurLevel.Walls.Count || Get.CurLevel.Walls.Count == 0)
					{
						if (PritezaMessageBox.Show(FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED, PritezaMessageBoxTypes.MessageEx) !=
							DialogResult.OK)
						{
							RoomOperations.ExecuteNewProjectCommand();
						}
					}
				}
				else
				{
					var box = IfcGeometry.GetBoundingBox2D(importer.WallLinesUsingSpaceData.SelectMany(a => new[] { a.InnerLine.GetP1(), a.InnerLine.GetP2() }));
					shiftVector = box.Center;
					double xShift = -shiftVector.X;
					double yShift = -shiftVector.Y;
					shiftVector = new Point2D(xShift, yShift);

					ImportWallsUsingSpaceData(importer, level, shiftVector.X, shiftVector.Y);
					FixJoints(level);
				}

				// Wall panels (murals) go before windows and doors. Slabs come last and are not
				// checked against the walls.
				ImportFreeMurals(importer, importer.Murals, level, shiftVector.X, shiftVector.Y, true);
				ImportWindows(importer, shiftVector.X, shiftVector.Y);
				ImportDoors(importer, shiftVector.X, shiftVector.Y);
				ImportSanitaryObjects(importer, level, shiftVector.X, shiftVector.Y, zShift);
				ImportFreeMurals(importer, importer.Slabs, level, shiftVector.X, shiftVector.Y, false);

				// This runs inside the try, so an exception raised earlier leaves the status
				// dialog showing.
				RoomOperations.ExecuteExitWithOutSavingCommand();
				RoomOperations.ExecuteEnd3dEditionCommand();
				importer.ClearObjects();
				CommonForms.Instance.ProcessStatusDialog.Hide();
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(FrameworkStrings.UNKNOWN_ERROR + "\n" + ex.Message, PritezaMessageBoxTypes.Error);
			}
		}

		private static void FixJoints(Level level)
		{
			// Only knots that join exactly two walls are looked at. When both walls have the same
			// direction they lie on one line and are merged into one wall.
			List<WallKnot> wallKnots = new List<WallKnot>(Get.CurLevel.Knots.Where(a => a.Walls.Count() == 2));
			for (int i = 0; i < wallKnots.Count(); i++)
			{
				WallKnot wallKnot = wallKnots.ElementAt(i);
				if (wallKnot.Walls[0].Direction == wallKnot.Walls[1].Direction)
				{
					new JoinWallsCommand(CommandsStrings.JOIN_WALLS, wallKnot).Execute(level);
				}
			}
		}
		#endregion

		#region Import from .ifc

		#region 3DObjects


		public static Object3D Read3DObjects()
		{
			return importer.Read3DObject();
		}

		public static Object3D Read3DObjects(string pathToFile)
		{
			importer = new IfcImporter(pathToFile, null);
			return importer.Read3DObject();
		}
#if IFC_TEST2 // IfcTest2 is BimLibrary's importer of another version, left out of its build; nothing calls this method
		public static Object3D ReadTest3DObjects(string pathToFile)
		{
			IfcTest2 ifcTest2 = new IfcTest2();
			return ifcTest2.Import(pathToFile, null);
		}
#endif
		#endregion

		public static void IfcRoomSelectorForm_OnSpaceSelectionChanged(object sender, EventArgs e)
		{
			string selectedSpace = DialogController.Instance.IfcRoomSelectorForm.GetSelectedItem();
			if (selectedSpace == null)
			{
				return;
			}

			List<BasicWall> spaceWalls = importer.ImportUsingSpaceCoordinates(selectedSpace);
			GeneralPath areaPath = new GeneralPath();  //vytvaranie viacnasobnej cesty plochy miestnosti

			foreach (BasicWall iw in spaceWalls)
			{
				areaPath.Append(iw.InnerLine, false);
			}

			if (areaPath == null)
			{
				return;
			}
			var (lowestZPointOfWall, highestZPointOfWall) = importer.GetExtremumPoints(selectedSpace);
			double wallHeight = highestZPointOfWall.Z - lowestZPointOfWall.Z;

			if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
			{
				areaPath = importer.GetSpaceProjection(selectedSpace);
			}

			AffineTransform affineTransform = new AffineTransform();
			// The preview is turned by 180° before it is shown.
			affineTransform.Rotate(-Math.PI);
			areaPath.Transform(affineTransform);
			DialogController.Instance.IfcRoomSelectorForm.LoadGeneralPathsToPreview(areaPath, wallHeight);
		}

		private static void ImportWallsUsingSpaceData(IfcImporter ifcImporter, Level level, double xShift, double yShift)
		{
			level.Height = ifcImporter.WallHeight;
			foreach (var wall in ifcImporter.WallLinesUsingSpaceData)
			{
				if (wall.InnerLine.Length > MaxWallLength)
				{
					PritezaMessageBox.Show(ImportExportStrings.OBJECT_TOO_BIG + " " + ImportExportStrings.CAN_NOT_LOAD_OBJECT, PritezaMessageBoxTypes.Error, false);
					// As with the other wall import, returning here leaves the walls built so far
					// and skips closing the loop. It also skips the normalize step and the roofs.
					return;
				}
				try
				{
					Point2D startP;
					Point2D endP;
					startP = new Point2D(wall.InnerLine.GetP1().X + xShift, wall.InnerLine.GetP1().Y + yShift);
					endP = new Point2D(wall.InnerLine.GetP2().X + xShift, wall.InnerLine.GetP2().Y + yShift);
					new WallCreateCommand(CommandsStrings.BUILD_SINGLE_WALL, startP, endP, WallTypes.SimpleWallStroke).Execute(level);
					new SetWallThickness(CommandsStrings.SET_WALL_THICKNESS, ifcImporter.GetWallThickness()).Execute(level);

					// The built wall is stored on the space wall line so the roof pass below can
					// find its ground shape.
					wall.PritezaWall = Get.CurLevel.Walls.ElementAt(Get.CurLevel.Walls.Count - 1);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("ImportRoomHelper::ImportWallsUsingSpaceData", "Import IFC Wall", ex);
				}
			}

			//remove wallKnot on last wall's endpoint
			WallKnot wallKnot = level.Walls.LastOrDefault()?.EndKnot;
			// This closes the wall loop the same way as the import from opening elements.
			// LastOrDefault() with no walls would throw on the next line.
			Get.CurLevel.Knots.Remove(wallKnot);
			level.Walls.LastOrDefault().EndKnot = level.Walls.FirstOrDefault()?.StartKnot;
			// Roofs are added only after the loop is closed and normalized, because the bevel is
			// placed at a wall's middle point on the ground.
			new ReverseWallsCommand("Normalize Level", false).Execute(level);
			ChangeManager.Invalidate(Get.Document, ChangeAspect.Area);
			RoomOperations.ExecuteEnd3dEditionCommand();


			foreach (var wall in ifcImporter.WallLinesUsingSpaceData)
			{
				if (wall.InnerLine.Length > MaxWallLength)
				{
					PritezaMessageBox.Show(ImportExportStrings.OBJECT_TOO_BIG + " " + ImportExportStrings.CAN_NOT_LOAD_OBJECT, PritezaMessageBoxTypes.Error, false);
					return;
				}
				try
				{
					//Procedura, ktora najde a vytvori tvary striech
					if (wall.Roof == null)
					{
						continue;
					}

					double angle = wall.Roof.Angle;
					Point2D wallMiddlePoint = ((RectangularShape)wall.PritezaWall.GetShapeOnGround().GetBounds()).Center;

					new AddRoofBevelCommand("CreateRoofBevel", wallMiddlePoint).Execute(level);
					new RoofBevelMountingHeightCommand("SetRoofBevelMountingHeight", wall.Roof.MountingHeight).Execute(level);
					// The file's roof angle is in degrees and is measured the other way round from
					// the bevel angle. The value is turned to (90 - angle) and then to radians.
					// For example, 30° becomes 60°, about 1.047 rad.
					new RoofBevelAngleCommand("SetRoofBevelAngle", ((90 - angle) * Math.PI) / 180.0).Execute(level);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("ImportRoomHelper::ImportWallsUsingSpaceData", "Import IFC Roof", ex);
				}
			}
		}

		private static void ImportWallsUsingIfcOpeningElements(IfcImporter ifcImporter, Level level, double xShift, double yShift)
		{
			level.Height = ifcImporter.WallHeight;
			// ToDictionary throws on a duplicate GlobalId in m_wallsInfo, and the lookup below
			// throws if a key in Walls has no matching entry.
			Dictionary<string, WallInfo> dictionaryOfWallInfo = ifcImporter.m_wallsInfo.ToDictionary(a => a.GlobalId);

			foreach (var wall in ifcImporter.Walls)
			{
				if (wall.Value.Length > MaxWallLength)
				{
					PritezaMessageBox.Show(ImportExportStrings.OBJECT_TOO_BIG + " " + ImportExportStrings.CAN_NOT_LOAD_OBJECT, PritezaMessageBoxTypes.Error, false);
					// Returning at the first wall over MaxWallLength stops the loop but not the
					// caller, so walls built before it stay in the level and the joint and knot
					// steps below are skipped.
					return;
				}

				Point2D start = new Point2D(wall.Value.GetP1().X + xShift, wall.Value.GetP1().Y + yShift);
				Point2D end = new Point2D(wall.Value.GetP2().X + xShift, wall.Value.GetP2().Y + yShift);
				new WallCreateCommand(CommandsStrings.BUILD_SINGLE_WALL, start, end, WallTypes.SimpleWallStroke).Execute(level);
				// The command appends the new wall to the end of the level's wall list, so the
				// last element is the wall just built. Storing it lets windows find their parent
				// wall by GlobalId later.
				dictionaryOfWallInfo[wall.Key].PriteZaWall = Get.CurLevel.Walls.ElementAt(Get.CurLevel.Walls.Count - 1);
			}

			//remove wallKnot on last wall's endpoint
			new AddRoofBevelCommand("RoofBevel", Point2D.Zero).Execute(level);
			// The walls are built one at a time and each gets its own end knot. The last end knot
			// is dropped and the last wall is pointed at the first wall's start knot, which closes
			// the outline into a loop.
			WallKnot wallKnot = level.Walls.LastOrDefault()?.EndKnot;
			Get.CurLevel.Knots.Remove(wallKnot);
			level.Walls.LastOrDefault().EndKnot = level.Walls.FirstOrDefault()?.StartKnot;
			ChangeManager.Invalidate(Get.Document, ChangeAspect.Structure);
			ChangeManager.PerformUpdate();
			// Curved walls are joined only after the structure update, because the matching below
			// relies on the inner and outer points of the built walls.
			FixJoints(ifcImporter);
		}

		private static void ImportFreeMurals(IfcImporter ifcImporter,
			Dictionary<string, Line2DCollection> mapOfExtrudedMurals, Level level, double xShift, double yShift, bool checkIfInsideWalls)
		{
			double xShifting = xShift;
			double yShifting = yShift;

			foreach (var mural in mapOfExtrudedMurals)
			{
				var sortedLinesByAngle = mural.Value;

				sortedLinesByAngle = new Line2DCollection(sortedLinesByAngle.Select(a =>
					new Line2D(a.GetP1().X + xShifting, a.GetP1().Y + yShifting, a.GetP2().X + xShifting,
						a.GetP2().Y + yShifting)));
				var (relativeHeightPoint, height1) = ifcImporter.GetExtremumPoints(mural.Key);
				// The mounting height is measured from the lowest wall Z, which comes from the
				// static importer rather than the ifcImporter parameter.
				double mountingHeight = relativeHeightPoint.Z - importer.MinimumWallZ;
				double height = height1.Z - relativeHeightPoint.Z;

				// Pieces lower than 1 or taller than the level are skipped.
				if (height >= 1 && height <= level.Height)
				{
					DefaultConnector defaultConnector = new DefaultConnector();

					FreeMural freeMural = new FreeMural(new Area(sortedLinesByAngle.ToGeneralPath(true))) { Connector = defaultConnector, MountingHeight = mountingHeight, Height = height };
					// When checkIfInsideWalls is set, a panel whose bounding-box centre lies
					// inside a wall's shape is not placed.
					if (!checkIfInsideWalls || !level.Walls.Any(a => a.Shape.ApproximateContains(freeMural.GetBoundingBox().CenterPoint.ToPointXY()))) 
					{
						new CreateMuralFromConnectorCommand(freeMural, defaultConnector).PerformInRoom(level.CurrentRoom);
					}

				}
			}
		}

		public static void ImportObject(string pathToFile)
		{
			Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(bool)", true, pathToFile);
		}

		private static void FixJoints(IfcImporter ifcImporter)
		{
			foreach (var curvedWall in ifcImporter.RoundRadiuses)
			{
				if (ifcImporter.Walls.ContainsKey(curvedWall.Key))
				{
					// The match tolerance is the material offset plus 1, so a wall offset by its
					// material layer still matches. For example, an offset of -40 gives a
					// tolerance of 41.
					var materialOffset = Math.Abs(ifcImporter.GetMaterialOffset(curvedWall.Key)) + 1;

					var ifcWall = ifcImporter.Walls[curvedWall.Key];
					// A built wall matches when its inner or its outer edge has the same two end
					// points as the file's wall, in either direction.
					var pritezaWall = Get.CurLevel.Walls.FirstOrDefault(a => a.InnerStartPoint.Distance(ifcWall.GetP1()) <= materialOffset && a.InnerEndPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP2()) <= materialOffset ||
						   a.InnerStartPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP2()) <= materialOffset && a.InnerEndPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP1()) <= materialOffset ||
						   a.OuterStartPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP1()) <= materialOffset && a.OuterEndPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP2()) <= materialOffset ||
						   a.OuterStartPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP2()) <= materialOffset && a.OuterEndPoint.Distance(ifcImporter.Walls[curvedWall.Key].GetP1()) <= materialOffset);
					if (pritezaWall != null)
					{
						RoomOperations.CleanIntersectionForAWall(pritezaWall);
						// The radius from the file is reduced by the material offset before the
						// shape is glued on the node.
						RoomOperations.GlueShapeOnNode(curvedWall.Value - Math.Abs(ifcImporter.GetMaterialOffset(curvedWall.Key)));
					}
				}
			}
		}

		private static void ImportSanitaryObjects(IfcImporter ifcImporter, Level level, double xShift, double yShift, double zShift)
		{
			List<SanitaryObjectType> sanitaryObjectTypes = SanitaryObjectTypeManager.Instance.GetCategories().SelectMany(a => a.SubCategories.SelectMany(b => b.ObjectTypes)).ToList();
			List<Tuple<string, string>> namesAndTypes = new List<Tuple<string, string>>();

			if (!ifcImporter.Objects.Any())
			{
				return;
			}

			string ifcFileName = Path.GetFileNameWithoutExtension(ifcImporter.GetIfcFilePath());
			string executableFileDir = AllUsersDataPaths.IFCDirectoryPath;
			// The default mapping file is created from the catalogue types only when it is
			// missing. The user file starts as a copy of it, so edits to the user file survive
			// later imports.
			string matchTypesFile = Path.Combine(executableFileDir, "IfcTypesMatch.xml");
			string userMatchPath = Path.Combine(executableFileDir, "IfcUserTypesMatch.xml");
			IfcTypeMatcher ifcTypeMatcher = new IfcTypeMatcher();
			if (!File.Exists(matchTypesFile))
			{
				IfcTypeMatcher.CreateTypesMatchXml(matchTypesFile, sanitaryObjectTypes);
			}
			if (!File.Exists(userMatchPath))
			{
				File.Copy(matchTypesFile, userMatchPath);
			}
			if (File.Exists(userMatchPath))
			{
				ifcTypeMatcher.Load(userMatchPath);
			}
			else if (File.Exists(matchTypesFile))
			{
				ifcTypeMatcher.Load(matchTypesFile);
			}


			foreach (var item in ifcImporter.Objects)
			{
				string type = ifcImporter.GetObjectType(item.Key);
				string name = ifcImporter.GetObjectName(item.Key);
				namesAndTypes.Add(new Tuple<string, string>(name, type));
			}
			DialogController.Instance.IfcObjectReplacementForm.AddCategories(sanitaryObjectTypes);
			DialogController.Instance.IfcObjectReplacementForm.AddObjectType(namesAndTypes, ifcTypeMatcher);
			DialogController.Instance.IfcObjectReplacementForm.Location = DialogController.Instance.IfcRoomSelectorForm.Location;
			Form owner = DialogController.Instance.IfcRoomSelectorForm;
			if (DialogController.Instance.IfcRoomSelectorForm.CloseWindowAfterImport)
			{
				owner = Get.EditionManager.CurrentEdtion.MainForm;
			}

			DialogController.Instance.IfcObjectReplacementForm.ShowDialog(owner);
			List<Tuple<string, SanitaryObjectType>> results = DialogController.Instance.IfcObjectReplacementForm.GetResult().ToList();

			foreach (var item in ifcImporter.Objects)
			{
				try
				{
					string ifcType = ifcImporter.GetObjectType(item.Key);

					string ifcName = ifcImporter.GetObjectName(item.Key);

					var (startPoint, endPoint) = ifcImporter.GetExtremumPoints(item.Key);

					// The form's result key is the object's name joined directly to its type. With
					// no match the object ID stays 0.
					var selectedObject = results.FirstOrDefault(a => a.Item1 == ifcName + ifcType)?.Item2;

					uint objectId = 0;
					if (selectedObject != null)
					{
						objectId = selectedObject.ObjectTypeID;
					}

					Point3D maximum = new Point3D(endPoint.X + xShift, endPoint.Y + yShift, endPoint.Z - zShift);
					Point3D minimum = new Point3D(startPoint.X + xShift, startPoint.Y + yShift, startPoint.Z - zShift);
					Point2D centerOfObject = new Line2D(minimum.ToPointXY(), maximum.ToPointXY()).GetCenterPoint();

					SaniDBInfo saniDbInfo = new SaniDBInfo("IFC-dummy-db", ifcFileName, "IFC import", true, new Version(1, 0), DateTime.Now, DateTime.Now, "", "", "");

					SaniObjectData saniObjData =
						new SaniObjectData(new SaniObject(0, Guid.NewGuid().ToString(), new SaniSeries(0, "IFC-dummy", saniDbInfo), "", "IFC import", "", objectId));
					AbstractConnector connector = ConnectorUtil.GetNearestConnectorWithoutTops(Get.CurRoom, centerOfObject, false, true).Copy();

					AbstractConnector abstractConnector = new FreeObjectConnector(connector.OrtX, connector.OrtY, connector.OrtZ);

					var objBb = item.Value.CalculateBoundingBox();
					// The mesh is first moved so its bounding-box minimum is at the origin. It is
					// then put into the connector's frame, and the new minimum is used to offset
					// the placement.
					item.Value.Transform = Matrix4D.BuildTranslation(-objBb.MinX, -objBb.MinY, -objBb.MinZ);
					item.Value.CompileTransform();
					item.Value.Transform = abstractConnector.Matrix.Inverse;
					item.Value.CompileTransform();
					objBb = item.Value.CalculateBoundingBox();
					Point3D minimumConnectorNew = new Point3D(objBb.MinX, objBb.MinY, objBb.MinZ);
					connector.InvalidateMatrix();

					RoomObject roomObject = new RoomObject(item.Value, saniObjData)
					{
						Connector = connector
					};

					Point3D alignLocation = connector.Matrix.Inverse.Transform(minimum);
					Vector3D moveVector = new Vector3D(Point3D.Zero, minimumConnectorNew);
					// The object's world minimum corner, given in connector coordinates and moved
					// by the mesh's own minimum, becomes the connector location.
					connector.Location = alignLocation + moveVector;
					roomObject.SetRotateFlip(new List<RotateFlipStep> { new RotateFlipStep(RotateFlipStepType.Rotate90, Vector3D.OrtX, 0) });
					RoomObjectOperations.BuildObject(roomObject, roomObject.Connector);
				}
				catch (Exception)
				{

				}
			}
		}

		private static void ImportDoors(IfcImporter ifcImporter, double xShift, double yShift)
		{
			foreach (var door in ifcImporter.Doors)
			{
				string parentWallGlobalId = ifcImporter.GetWallAssociatedWithOpening(door.GlobalId);
				Point2D doorCenterPoint = new Point2D(0, 0);
				Wall parentWall = null;
				double distanceFromProjectOriginToOpeningStartNode = double.NaN;
				if (parentWallGlobalId == null)
				{
					parentWall = ifcImporter.GetConnectedWallForOpeningElementBySpaceWalls(door);
				}
				if (parentWall == null && parentWallGlobalId != null)
				{
					// Walls are looked up by nearness to the opening only when the opening has a
					// parent wall ID. With no ID, only the space-wall lookup above is used.
					double minDistance = Get.CurLevel.Walls.Min(a => new Line2D(a.Line.P1, a.Line.P2).GetDistanceFromPoint(new Point2D(door.InnerLine.X1 + xShift, door.InnerLine.Y1 + yShift)));
					parentWall = Get.CurLevel.Walls.FirstOrDefault(a => new Line2D(a.Line.P1, a.Line.P2).GetDistanceFromPoint(new Point2D(door.InnerLine.X1 + xShift, door.InnerLine.Y1 + yShift)) == minDistance);
				}
				if (parentWall == null)
				{
					continue;
				}

				distanceFromProjectOriginToOpeningStartNode = ifcImporter.GetOpeningDistance(door.GlobalId, parentWall.StartPoint, xShift, yShift);

				// This list is taken before the door is added, so the new door is compared only
				// with earlier doors.
				List<DoorAperture> listOfDoorAperture = new List<DoorAperture>(Get.CurLevel.Apertures.OfType<DoorAperture>());
				Vector2D doorDirection = ifcImporter.GetObjectDirection(door.GlobalId);
				Size doorDimensions = ifcImporter.GetOpeningSize(door.GlobalId);
				// Doors always get the inverted RED direction; unlike windows, the direction is
				// not taken from the file.
				OpeningDirections openingDirection = ~OpeningDirections.RED;

				DoorAperture toAdd = new StandardDoor(doorDimensions.Width, doorDimensions.Height, openingDirection) { MountingHeight = door.MountingHeight };
				// Doors wider than 1250 become double doors.
				if (doorDimensions.Width > 1250)
				{
					toAdd = new DoubleDoor(doorDimensions.Width, doorDimensions.Height, openingDirection) { MountingHeight = door.MountingHeight };
				}

				RoomOperations.ExecuteAddAperture(toAdd, parentWall, doorCenterPoint, true);
				RoomOperations.ExecuteSetAperture(distanceFromProjectOriginToOpeningStartNode);
				DoorAperture previouslyAdded = Get.CurLevel.Apertures.OfType<DoorAperture>().LastOrDefault();
				BoundingBox previouslyAddedBoundingBox = previouslyAdded.CalculateBoundingBox();
				Vector2D previouslyAddedDirection = new Line2D(previouslyAdded.InnerStartPoint, previouslyAdded.InnerEndPoint).GetVector(true);
				bool doorOverLaps = false;
				// A door whose axis differs from the file's direction is treated as overlapping
				// and removed. The absolute values make opposite directions count as the same.
				if (!IfcGeometry.GetVectorAbs(previouslyAddedDirection).Equals(IfcGeometry.GetVectorAbs(doorDirection), 0.0001f))
				{
					doorOverLaps = true;
				}

				foreach (DoorAperture doorApertureTmp in listOfDoorAperture)
				{
					BoundingBox doorApertureTmpBoundingBox = doorApertureTmp.CalculateBoundingBox();
					if ((doorApertureTmpBoundingBox.Intersects(previouslyAddedBoundingBox) || doorApertureTmpBoundingBox.Contains(previouslyAddedBoundingBox.CenterPoint)) | doorOverLaps)
					{
						doorOverLaps = true;
						break;
					}
				}

				if (doorOverLaps)
				{
					RoomOperations.ExecuteDeleteAperture(previouslyAdded);
				}
				else if (ifcImporter.IsAllDataAvailable() && !double.IsNaN(distanceFromProjectOriginToOpeningStartNode))
				{
					RoomOperations.ExecuteSetAperture(distanceFromProjectOriginToOpeningStartNode);
				}
			}
		}

		private static void ImportWindows(IfcImporter ifcImporter, double xShift, double yShift)
		{
			var previousRequianckState = Get.PritezaSettings.CurrentUserSettings.WindowSillEnabled;
			try
			{
				// The window sill setting is turned off while windows are added, and the finally
				// block puts back the user's value.
				Get.PritezaSettings.CurrentUserSettings.WindowSillEnabled = false;
				foreach (var window in ifcImporter.Windows)
				{
					string parentWallGlobalId = ifcImporter.GetWallAssociatedWithOpening(window.GlobalId);

					Wall parentWall = new Wall();

					double distanceFromProjectOriginToOpeningStartNode = double.NaN;
					if (parentWallGlobalId == null)
					{
						// Min throws when the level has no walls. Since Min returns a distance of
						// one of the walls, FirstOrDefault finds a wall whenever any wall exists.
						double minDistance = Get.CurLevel.Walls.Min(a => new Line2D(a.Line.P1, a.Line.P2).GetDistanceFromPoint(new Point2D(window.InnerLine.X1 + xShift, window.InnerLine.Y1 + yShift)));
						parentWall = Get.CurLevel.Walls.FirstOrDefault(a => new Line2D(a.Line.P1, a.Line.P2).GetDistanceFromPoint(new Point2D(window.InnerLine.X1 + xShift, window.InnerLine.Y1 + yShift)) == minDistance);
						if (parentWall == null)
						{
							parentWall = ifcImporter.GetConnectedWallForOpeningElementBySpaceWalls(window);
						}

						if (parentWall == null)
						{
							continue;
						}
						distanceFromProjectOriginToOpeningStartNode = ifcImporter.GetOpeningDistance(window.GlobalId, parentWall.StartPoint, xShift, yShift);
					}
					else
					{
						Point2D startP = new Point2D(ifcImporter.Walls[parentWallGlobalId].GetP1().X + xShift,
							ifcImporter.Walls[parentWallGlobalId].GetP1().Y + yShift);
						Point2D endP = new Point2D(ifcImporter.Walls[parentWallGlobalId].GetP2().X + xShift,
							ifcImporter.Walls[parentWallGlobalId].GetP2().Y + yShift);
						var line = new Line2D(startP, endP);
						// The exact line match fails when the walls were rebuilt from space data.
						// In that case the wall stored in m_wallsInfo under the GlobalId is used.
						parentWall = Get.CurLevel.Walls.FirstOrDefault(a => new Line2D(a.Line.P1, a.Line.P2).Equals(line));
						if (parentWall == null)
						{
							if (parentWallGlobalId != null)
							{
								if (ifcImporter.m_wallsInfo != null && ifcImporter.m_wallsInfo.Count > 0)
								{
									parentWall = ifcImporter.m_wallsInfo.ToDictionary(a => a.GlobalId)[parentWallGlobalId]
										.PriteZaWall;
								}
							}


							if (parentWall == null)
							{
								continue;
							}
						}

						distanceFromProjectOriginToOpeningStartNode = ifcImporter.GetOpeningDistance(window.GlobalId, parentWall.StartPoint, xShift, yShift);
					}

					List<WindowAperture> listOfWindowAperture = new List<WindowAperture>(Get.CurLevel.Apertures.OfType<WindowAperture>());
					Vector2D windowDirection = ifcImporter.GetObjectDirection(window.GlobalId);
					Size windowDimensions = ifcImporter.GetOpeningSize(window.GlobalId);
					OpeningDirections openingDirection;

					// When the window's direction differs in sign from the wall front face on
					// either axis, the window opens to the RED side.
					if (parentWall == null || Vector2D.IsNaN(windowDirection) || (Math.Sign(windowDirection.X) >= 0 != Math.Sign(parentWall.FrontFace.Direction.X) >= 0 || Math.Sign(windowDirection.Y) >= 0 != Math.Sign(parentWall.FrontFace.Direction.Y) >= 0))
					{
						openingDirection = OpeningDirections.RED;
					}
					else
					{
						openingDirection = ~OpeningDirections.RED;
					}

					WindowAperture toAdd = new StandardWindow(windowDimensions.Width, windowDimensions.Height) { MountingHeight = window.MountingHeight, OpeningDirection = openingDirection };
					// Windows wider than 1900 become double windows.
					if (windowDimensions.Width > 1900)
					{
						toAdd = new DoubleWindow(windowDimensions.Width, windowDimensions.Height) { MountingHeight = window.MountingHeight, OpeningDirection = openingDirection };
					}

					// The window is placed by its middle: at its sill height that keeps the mounting
					// height read from the file; the distance along the wall is set next.
					Point2D windowCenterPoint = new Point2D(0, toAdd.MountingHeight + toAdd.Height / 2);
					RoomOperations.ExecuteAddAperture(toAdd, parentWall, windowCenterPoint, true);
					RoomOperations.ExecuteSetAperture(distanceFromProjectOriginToOpeningStartNode);

					WindowAperture previouslyAdded = Get.CurLevel.Apertures.OfType<WindowAperture>().LastOrDefault();
					if (previouslyAdded != null)
					{
						BoundingBox windowApertureBoundingBox = previouslyAdded.CalculateBoundingBox();
						bool windowOverLaps = false;
						foreach (WindowAperture doorApertureTmp in listOfWindowAperture)
						{
							BoundingBox doorApertureTmpBoundingBox = doorApertureTmp.CalculateBoundingBox();
							if (doorApertureTmpBoundingBox.Intersects(windowApertureBoundingBox) || doorApertureTmpBoundingBox.Contains(windowApertureBoundingBox.CenterPoint))
							{
								windowOverLaps = true;
								break;
							}
						}

						if (windowOverLaps)
						{
							RoomOperations.ExecuteDeleteAperture(previouslyAdded);
							continue;
						}
					}

					if (ifcImporter.IsAllDataAvailable() && !double.IsNaN(distanceFromProjectOriginToOpeningStartNode))
					{
						RoomOperations.ExecuteSetAperture(distanceFromProjectOriginToOpeningStartNode);
					}
				}
			}
			finally
			{
				Get.PritezaSettings.CurrentUserSettings.WindowSillEnabled = previousRequianckState;
			}
		}
		#endregion
	}
}
