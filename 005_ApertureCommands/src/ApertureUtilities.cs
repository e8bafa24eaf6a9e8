using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Aperture steps as the scripts, tools and importers call them: each runs the matching
	/// command on the current aperture with undo.
	/// </summary>
	public static class ApertureUtilities
	{
		/// <summary>
		/// Places the aperture on the face at the given world point; it becomes the current
		/// aperture.
		/// </summary>
		public static void AddAperture(Aperture aperture, ConstructionFace face, Point2D position)
		{
			new CreateApertureCommand(aperture, face, position).Invoke(true);
		}

		/// <summary>
		/// Cuts a horizontal hollow shaped by the faces into the construction.
		/// </summary>
		public static void AddHorizontalHollow(LightFaceCollection lightFaces, Construction construction)
		{
			new FreeHollowApertureCommand(lightFaces, construction).Invoke(true);
		}

		/// <summary>
		/// Cuts a horizontal hole shaped by the faces into the mural.
		/// </summary>
		public static void AddHorizontalHole(LightFaceCollection lightFaces, Mural mural)
		{
			new HoleApertureCommand(lightFaces, mural).Invoke(true);
		}

		public static void SetApertureDistance(double distance)
		{
			new ApertureDistanceCommand(CommandsStrings.SET_APERTURE_DISTANCE, distance).Invoke(true);
		}

		public static void SetDistance(double distance)
		{
			SetApertureDistance(distance);
		}

		/// <summary>
		/// Reshapes the half (and its opposite) from the edited outline, with undo.
		/// </summary>
		public static void ApplyLightConstruction(HalfAperture half, Priteza.Framework.UI.Tools.Transform.LightConstruction construction)
		{
			new ApplyLightConstructionCommand(CommandsStrings.SET_APERTURE_WIDTH, half, construction).Invoke(true);
		}

		public static void SetApertureMountingHeight(double mountingHeight)
		{
			new ApertureMountingHeightCommand(CommandsStrings.SET_APERTURE_MOUNTINGHEIGHT, mountingHeight).Invoke(true);
		}

		public static void SetMountingHeight(double mountingHeight)
		{
			SetApertureMountingHeight(mountingHeight);
		}

		public static void SetWidth(double width)
		{
			new ApertureWidthCommand(CommandsStrings.SET_APERTURE_WIDTH, width).Invoke(true);
		}

		/// <summary>
		/// Sets the depth of the current aperture, a hollow or hole just cut.
		/// </summary>
		public static void SetHollowDepth(double depth)
		{
			new ApertureDepthCommand(CommandsStrings.SET_APERTURE_DEPTH, depth).Invoke(true);
		}

		/// <summary>
		/// The window of the current level whose sill the mural is, or null.
		/// </summary>
		public static Aperture FindAperture(WindowSillMural windowSill)
		{
			Level level = Get.CurLevel;
			if (windowSill == null || level == null)
			{
				return null;
			}
			foreach (Aperture aperture in level.Apertures)
			{
				if (ConstructionShell.GetDependentWidowSill(aperture) == windowSill)
				{
					return aperture;
				}
			}
			return null;
		}

		/// <summary>
		/// Makes the aperture the current one, added to the selection when <paramref name="append"/>.
		/// </summary>
		public static void SelectAperture(Aperture aperture, bool append)
		{
			new ApertureSelectCommand2(aperture, append).Invoke(true);
		}

		/// <summary>
		/// Makes the dormer the current one.
		/// </summary>
		public static void SelectRoofDormer(RoofDormer roofDormer)
		{
			new SelectDormerCommand(string.Empty, roofDormer).Invoke(true);
		}

		/// <summary>
		/// Makes the wall the current one.
		/// </summary>
		public static void SelectWall(Wall wall)
		{
			new SelectWall(string.Empty, wall).Invoke(true);
		}

		/// <summary>
		/// Deletes the aperture with undo.
		/// </summary>
		public static void DeleteAperture(Aperture aperture)
		{
			new RemoveApertureCommand(aperture).Invoke(true);
		}

		/// <summary>
		/// Deletes the current aperture, with the selected ones, with undo.
		/// </summary>
		public static void DeleteCurrentAperture()
		{
			new RemoveApertureCommand(CommandsStrings.REMOVE_APERTURE).Invoke(true);
		}

		/// <summary>
		/// The roof element being worked on (a roof corner mural or a dormer), or null.
		/// </summary>
		public static Construction GetCurrentRoofElement()
		{
			return Get.CurRoofUIElement;
		}

		/// <summary>
		/// Deletes the current dormer with undo.
		/// </summary>
		public static void DeleteCurrentRoofDormer()
		{
			new DeleteDormerCommand(CommandsStrings.REMOVE_ROOFDORMER).Invoke(true);
		}

		/// <summary>
		/// Removes the roof bevel of the current wall with undo.
		/// </summary>
		public static void RemoveRoofBevel()
		{
			new RemoveRoofBevelCommand(CommandsStrings.REMOVE_ROOFBEVEL).Invoke(true);
		}

		/// <summary>
		/// Removes every roof bevel of the level with undo.
		/// </summary>
		public static void ClearRoofBevels()
		{
			new ClearRoofBevelsCommand(CommandsStrings.CLEAR_ROOF).Invoke(true);
		}

		/// <summary>
		/// Shows the current dormer in its own view.
		/// </summary>
		public static void ShowRoofDormerView()
		{
			Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.RoofDormerView);
		}

		/// <summary>
		/// Closes the open wall chain of the current level by joining its free knots, with undo.
		/// </summary>
		public static void CloseRoom()
		{
			new JoinKnotsCommand(CommandsStrings.CLOSE_ROOM).Invoke(true);
		}

		/// <summary>
		/// Starts the tool that defines a corridor along the walls.
		/// </summary>
		public static void StartDefiningCorridor()
		{
			Get.UIManager.SetCurrentToolType(ToolTypes.DefiningCorridor);
		}

		/// <summary>
		/// Renames the current aperture with undo.
		/// </summary>
		public static void RenameAperture(string name)
		{
			Aperture aperture = Get.CurAperture;
			if (aperture != null)
			{
				new RenameApertureCommand(aperture, name).Invoke(true);
			}
		}

		/// <summary>
		/// Shows the current aperture in its own view.
		/// </summary>
		public static void ShowApertureView()
		{
			Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.ApertureView);
		}

		/// <summary>
		/// False for the openings cut out along an outline drawn in a flat face (holes, hollows,
		/// the holes of room objects and pipe shafts), which an arc wall cannot hold; doors and
		/// windows follow the arc.
		/// </summary>
		public static bool CanPlaceOnArc(ApertureTypes type)
		{
			return type != ApertureTypes.Hole && type != ApertureTypes.FreeHollow && type != ApertureTypes.RoomObjectHole && type != ApertureTypes.PipeShaftHole;
		}

		/// <summary>
		/// The horizontal extent of the aperture on the face: the placing point minus half of it is
		/// the aperture's distance from the face start.
		/// </summary>
		public static double GetApertureHorizontalExtent(ConstructionFace face, Aperture aperture)
		{
			return aperture.Width;
		}

		/// <summary>
		/// The greatest depth an opening of the width can have between the faces: in a wall the
		/// thickness of the wall less the frame, 0 when the frame alone is thicker; in a floor or
		/// ceiling the extent of the face across the width.
		/// </summary>
		public static double GetMaxApertureDepth(ConstructionFace frontSide, ConstructionFace backSide, double width, double frameThickness)
		{
			ConstructionFace face = frontSide ?? backSide;
			if (face == null)
			{
				return double.MaxValue;
			}
			if (IsHorizontal(face))
			{
				return GetFaceBounds(face)?.Height ?? double.MaxValue;
			}
			if (face.Construction == null)
			{
				return double.MaxValue;
			}
			return System.Math.Max(0.0, face.Construction.Thickness - frameThickness);
		}

		/// <summary>
		/// The greatest width an opening of the depth can have: the length of the shorter of the
		/// faces it passes through, or in a floor or ceiling the extent of the face.
		/// </summary>
		public static double GetMaxApertureWidth(ConstructionFace frontSide, ConstructionFace backSide, double depth, double frameThickness)
		{
			double maxWidth = double.MaxValue;
			foreach (ConstructionFace face in new[] { frontSide, backSide })
			{
				if (face == null)
				{
					continue;
				}
				double length = IsHorizontal(face) ? (GetFaceBounds(face)?.Width ?? double.MaxValue) : face.Length;
				maxWidth = System.Math.Min(maxWidth, length);
			}
			return maxWidth;
		}

		private static bool IsHorizontal(ConstructionFace face)
		{
			return face.Surface != null && face.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal;
		}

		private static Rectangle2D GetFaceBounds(ConstructionFace face)
		{
			Area area = face.Surface.MainRegion.FullArea ?? face.Surface.MainRegion.Area;
			return area?.GetBounds();
		}

		/// <summary>
		/// Fits a round opening between the faces: width and depth shrink together, keeping their
		/// ratio, until both fit.
		/// </summary>
		public static void FitRoundAperture(ConstructionFace frontSide, ConstructionFace backSide, double width, double depth, out double newWidth, out double newDepth)
		{
			double scale = 1.0;
			if (width > 0)
			{
				scale = System.Math.Min(scale, GetMaxApertureWidth(frontSide, backSide, depth, 0.0) / width);
			}
			if (depth > 0)
			{
				scale = System.Math.Min(scale, GetMaxApertureDepth(frontSide, backSide, width, 0.0) / depth);
			}
			newWidth = width * scale;
			newDepth = depth * scale;
		}

		/// <summary>
		/// A new window sill for an opening of the width and depth, shaped by the user settings: it
		/// reaches into the wall on both sides and stands out of it by the ledge.
		/// </summary>
		public static WindowSillMural CreateWindowSill(double width, double depth)
		{
			Priteza.Framework.Settings.UserSettings settings = Get.PritezaSettings.CurrentUserSettings;
			double cutIntoWidth = settings.WindowSillLengthCutIntoWall;
			double outerDepth = depth + settings.WindowSillLedgeFromWall;
			double fullWidth = width + 2 * cutIntoWidth;
			List<Shape> shapes = new List<Shape>
			{
				new Line2D(Point2D.Zero, new Point2D(0, outerDepth)),
				new Line2D(new Point2D(0, outerDepth), new Point2D(fullWidth, outerDepth)),
				new Line2D(new Point2D(fullWidth, outerDepth), new Point2D(fullWidth, 0)),
				new Line2D(new Point2D(fullWidth, 0), Point2D.Zero)
			};
			WindowSillMural windowSill = new WindowSillMural(shapes, settings.WindowSillThickness);
			windowSill.CutIntoWidth = cutIntoWidth;
			return windowSill;
		}

		/// <summary>
		/// Rebuilds every aperture of the current level against the walls as they are now.
		/// </summary>
		public static void UpdateApertures()
		{
			Level level = Get.CurLevel;
			if (level == null)
			{
				return;
			}
			foreach (Aperture aperture in level.Apertures)
			{
				aperture.Update();
				ChangeManager.Invalidate(aperture, ChangeAspect.Geometry);
			}
		}

		/// <summary>
		/// Lets the wall tile boards of every level build their regions again on the surfaces
		/// they now lie on, after the surfaces were replaced.
		/// </summary>
		public static void SetNewSurfaceToWallTilesInAllFloors()
		{
			foreach (Level level in Get.Document.CurrentBuilding.Levels)
			{
				foreach (Room room in level.Rooms)
				{
					foreach (Surface surface in room.IterateSurfaces())
					{
						foreach (Region region in surface.MainRegion.RegionsInHiererhy)
						{
							if (region is WallTileBoardRegion board)
							{
								board.RecreateRegionsIfNecessary();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Puts a roof bevel on the wall with undo; NaN height or angle take the defaults.
		/// </summary>
		public static void SetWallRoof(Wall wall, double mountingHeight, double angle)
		{
			new AddRoofBevelCommand(CommandsStrings.CREATE_ROOFBEVEL, wall, mountingHeight, angle).Invoke(true);
		}

		/// <summary>
		/// Places a new dormer of the type; it becomes the current dormer. In the wall view the
		/// point lies on the visible face (the face tool), elsewhere it is a plan point (the plan
		/// tool, the room importer) on the bevel below it.
		/// </summary>
		public static void CreateRoofDormer(RoofDormerTypes type, Point2D location)
		{
			if (Get.UIManager != null && Get.UIManager.ViewMode == ViewModes.Wall)
				new PlaceDormerCommand(CommandsStrings.CREATE_ROOFDORMER, type, location).Invoke(true);
			else
				new MoveDormerCommand(CommandsStrings.CREATE_ROOFDORMER, type, location).Invoke(true);
		}

		/// <summary>
		/// Puts the dormer at the point of the bevel (bevel coordinates) without a command, as the
		/// face tool's preview needs.
		/// </summary>
		public static void PlaceRoofDormerOnBevel(RoofDormer roofDormer, RoofBevel roofBevel, Point2D point)
		{
			PlaceDormerCommand.PlaceOnBevel(roofDormer, roofBevel, point);
		}

		public static void SetRoofDormerWidth(double width)
		{
			new DormerWidthCommand(CommandsStrings.SET_ROOFDORMER_WIDTH, width).Invoke(true);
		}

		public static void SetRoofDormerDistanceX(double distanceX)
		{
			new DormerOffsetCommand(CommandsStrings.SET_ROOFDORMER_XDISTANCE, distanceX).Invoke(true);
		}

		public static void SetRoofDormerHeight(double height)
		{
			new DormerHeightCommand(CommandsStrings.SET_ROOFDORMER_HEIGHT, height).Invoke(true);
		}

		public static void SetRoofDormerMountingHeight(double mountingHeight)
		{
			new DormerMountingHeightCommand(CommandsStrings.SET_ROOFDORMER_YDISTANCE, mountingHeight).Invoke(true);
		}

		/// <summary>
		/// The roof corner mural standing against the wall in a room of the current level, or null.
		/// </summary>
		public static RoofCornerMural FindRoofCornerMural(Wall wall)
		{
			Level level = Get.CurLevel;
			if (wall == null || level == null)
			{
				return null;
			}
			foreach (Room room in level.Rooms)
			{
				foreach (RoomElement element in ConnectorUtil.GetConnectedElements(wall, room))
				{
					if (element is RoofCornerMural roofCornerMural)
					{
						return roofCornerMural;
					}
				}
			}
			return null;
		}
	}
}
