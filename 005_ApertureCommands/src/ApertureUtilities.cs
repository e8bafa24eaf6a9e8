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
using Priteza.Geom2D;

namespace ApertureCommands
{
	/// <summary>
	/// Aperture steps as the scripts, tools and importers call them: each runs the matching
	/// command on the current aperture with undo.
	/// </summary>
	internal static class ApertureUtilities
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
		public static void aav(Aperture aperture, bool append)
		{
			new ApertureSelectCommand2(aperture, append).Invoke(true);
		}

		/// <summary>
		/// Makes the dormer the current one.
		/// </summary>
		public static void aav(RoofDormer roofDormer)
		{
			new SelectDormerCommand(string.Empty, roofDormer).Invoke(true);
		}

		/// <summary>
		/// Makes the wall the current one.
		/// </summary>
		public static void aaz(Wall wall)
		{
			new SelectWall(string.Empty, wall).Invoke(true);
		}

		/// <summary>
		/// Deletes the aperture with undo.
		/// </summary>
		public static void aba(Aperture aperture)
		{
			new RemoveApertureCommand(aperture).Invoke(true);
		}

		/// <summary>
		/// Deletes the current aperture, with the selected ones, with undo.
		/// </summary>
		public static void abg()
		{
			new RemoveApertureCommand(CommandsStrings.REMOVE_APERTURE).Invoke(true);
		}

		/// <summary>
		/// The roof element being worked on (a roof corner mural or a dormer), or null.
		/// </summary>
		public static Construction aba()
		{
			return Get.CurRoofUIElement;
		}

		/// <summary>
		/// Deletes the current dormer with undo.
		/// </summary>
		public static void acd()
		{
			new DeleteDormerCommand(CommandsStrings.REMOVE_ROOFDORMER).Invoke(true);
		}

		/// <summary>
		/// Removes the roof bevel of the current wall with undo.
		/// </summary>
		public static void abm()
		{
			new RemoveRoofBevelCommand(CommandsStrings.REMOVE_ROOFBEVEL).Invoke(true);
		}

		/// <summary>
		/// Removes every roof bevel of the level with undo.
		/// </summary>
		public static void abn()
		{
			new ClearRoofBevelsCommand(CommandsStrings.CLEAR_ROOF).Invoke(true);
		}

		/// <summary>
		/// Shows the current dormer in its own view.
		/// </summary>
		public static void abl()
		{
			Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.RoofDormerView);
		}

		/// <summary>
		/// Closes the open wall chain of the current level by joining its free knots, with undo.
		/// </summary>
		public static void K()
		{
			new JoinKnotsCommand(CommandsStrings.CLOSE_ROOM).Invoke(true);
		}

		/// <summary>
		/// Starts the tool that defines a corridor along the walls.
		/// </summary>
		public static void abq()
		{
			Get.UIManager.SetCurrentToolType(ToolTypes.DefiningCorridor);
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
