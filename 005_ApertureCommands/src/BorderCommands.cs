/*
 * Turns each border operation into one framework command object and runs it at once with
 * Invoke(true), so callers never build border commands themselves. Most methods wrap a single
 * command; CreateStraightBorders instead gathers one StraightBorderCommand per place into a
 * CumulativeCommand, so the batch runs as one named operation. The class keeps no state of its
 * own, so calls can come in any order. MirrorFreeBorder is the only method that reads shared
 * state: when no region is passed in, it uses the current region from Get.CurRegion.
 */
using System.Collections.Generic;

using DralaVan;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.BorderSnapping;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
	public class BorderCommands
	{
		/// <summary>
		/// Static-only holder; the private constructor keeps it from being instantiated.
		/// </summary>
		private BorderCommands () {}

		/// <summary>
		/// The single-border path anchors the border at the caller's linkedPoint, while the batch
		/// version below uses each place's own MousePosition.
		/// </summary>
		public static void CreateStraightBorderAt (StraightBorderPlace borderPlace, Point2D linkedPoint, TilingSchema tilingSchema, JointSettings jointSettings, bool doPlaceTiles)
		{
			(
				new StraightBorderCommand (borderPlace, linkedPoint, tilingSchema, jointSettings, doPlaceTiles)
				)
				.Invoke (true);
		}

		public static void CreateStraightBorders (List<StraightBorderPlace> borderPlaces, TilingSchema tilingSchema, JointSettings jointSettings, bool doPlaceTiles)
		{
			// One cumulative command under the CREATE_STRAIGHT_BORDER label wraps the whole batch;
			// an empty list still reaches Invoke with nothing inserted.
			CumulativeCommand cumulative = new CumulativeCommand (CommandsStrings.CREATE_STRAIGHT_BORDER);

			foreach (StraightBorderPlace place in borderPlaces)
			{
				// Tiling schema, joint settings and the tile flag are shared by every border in
				// the batch; only the place and its point vary.
				cumulative.Insert (new StraightBorderCommand (place, place.MousePosition, tilingSchema, jointSettings, doPlaceTiles));
			}

			cumulative.Invoke (true);
		}

		public static void SetBorderValue (double distance)
		{
			(
				new BorderThicknessCommand (distance)
				)
				.Invoke (true);
		}

		public static void ChangeBorderPosition (CreatingTypes position)
		{
			(
				new BorderCreatingTypeCommand (CommandsStrings.CHANGE_BORDER_POSITION, position)
				)
				.Invoke (true);
		}

		public static void ChangeCornerType (CornerTypes cornerType)
		{
			(
				new ChangeCornerTypeCommand (CommandsStrings.CHANGE_CORNER_TYPE, cornerType)
				)
				.Invoke (true);
		}

		/// <summary>
		/// double.NaN fills the fourth constructor argument, which callers of this method cannot
		/// set.
		/// </summary>
		public static void ChangeBorderTile (Tile earthTile, Tile anotherTile)
		{
			(
				new ApplyBorderTilesCommand (CommandsStrings.CHANGE_BORDER_TILE, earthTile, anotherTile, double.NaN)
				)
				.Invoke (true);
		}

		public static void SetBorderDistance (double newDistance)
		{
			(
				new BorderOffsetCommand (CommandsStrings.SET_BORDER_DISTANCE, newDistance)
				)
				.Invoke (true);
		}

		public static void CreateFreeBorder (BorderCreationParams contractInfo, LightConstruction construction, RegionInView regionInView)
		{
			(
				new CreateFreeBorderCommand (CommandsStrings.CREATE_FREE_BORDER, contractInfo, construction, regionInView)
				)
				.Invoke (true);
		}

		public static void CreateEdge (BorderCreationParams contractInfo, Priteza.Framework.UI.Auxiliary.RegionInView regionInView,
			Priteza.Datamodel.Architect.Edges.EdgeObject edge)
		{
			(
				new CreateEdgeBorderCommand (CommandsStrings.CREATE_EDGE, contractInfo, regionInView, edge)
				)
				.Invoke (true);
		}

		/// <summary>
		/// Same command class as CreateEdge, but built from a Surface with two false flags instead
		/// of from a RegionInView.
		/// </summary>
		public static void CreateEdgeOnSurface(BorderCreationParams contractInfo, Priteza.Datamodel.Architect.Surface horizontalSurface, Priteza.Datamodel.Architect.Edges.EdgeObject edge)
		{
			(
				new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, contractInfo, horizontalSurface, edge, false, false)
				)
				.Invoke(true);
		}

		/// <summary>
		/// This method and CreateEdgeOnPlane differ from the two above in using
		/// PlaneEdgeBorderCommand; the plane variant passes a single false flag.
		/// </summary>
		public static void CreateEdgeInView (BorderCreationParams contractInfo, 
			Priteza.Framework.UI.Auxiliary.RegionInView regionInView,
			Priteza.Datamodel.Architect.Edges.EdgeObject edge)
		{
			(
				new PlaneEdgeBorderCommand (CommandsStrings.CREATE_EDGE, contractInfo, regionInView, edge)
				)
				.Invoke (true);
		}

		public static void CreateEdgeOnPlane  (BorderCreationParams contractInfo, 
			Priteza.Datamodel.Architect.PlaneSurface surface,
			Priteza.Datamodel.Architect.Edges.EdgeObject edge) 
		{
			(
				new PlaneEdgeBorderCommand (CommandsStrings.CREATE_EDGE, contractInfo, surface, edge, false)
				)
				.Invoke (true);
		}

		/// <summary>
		/// zOffset and the position type go straight to the snapping command together with the
		/// edge.
		/// </summary>
		public static void CreateEdgeWithOffset (StraightBorderPlace borderPlace, CreatingTypes positionType, Priteza.Datamodel.Architect.Edges.EdgeObject edge, double zOffset)
		{
			(
				new StraightBorderSnapCommand (CommandsStrings.CREATE_EDGE, borderPlace, positionType, 
				zOffset, edge))
				.Invoke (true);
		}

		public static void EditFreeBorder (GeneralPath borderPath, LightConstruction lightConstruction, CreatingTypes creatingPosition)
		{
			(
				new EditBorderCommand (CommandsStrings.EDIT_FREE_BORDER, borderPath, lightConstruction, creatingPosition)
				)
				.Invoke (true);
		}

		/// <summary>
		/// Unlike EditFreeBorder, this builds a FreeBorderCommand from an existing EdgeBorder and
		/// the new path, under the same EDIT_FREE_BORDER label.
		/// </summary>
		public static void EditEdgeBorder (EdgeBorder edgeBorder, GeneralPath newEdgePath, LightConstruction lightConstruction)
		{
			(
				new FreeBorderCommand (CommandsStrings.EDIT_FREE_BORDER, edgeBorder, newEdgePath, lightConstruction)
				)
				.Invoke (true);
		}

		public static void MirrorFreeBorder (Vector2D axis, FreeBorderRegion curFreeBorderRegion = null)
		{
			// An explicit region wins; otherwise the current region is used only if it is a
			// FreeBorderRegion, else the as-cast gives null.
			FreeBorderRegion region = curFreeBorderRegion ?? Get.CurRegion as FreeBorderRegion;

			// With no free border region available the method does nothing: no command is built or
			// invoked.
			if (region != null)
			{
				(
					new FreeBorderShiftCommand (CommandsStrings.MIRROR, region, axis)
					)
					.Invoke (true);
			}
		}
	}
}
