/*
 * Resizes a mural so its edges line up with the tiling of the construction surface it is attached
 * to, then re-optimizes the mural's own tiling. DoCommand finds the connection region on the
 * construction that faces one of the mural's regions and takes that region's bounding box. For the
 * box's left, top and right edges, it finds the tiled or textured region there and the distance to
 * its nearest parallel line. Each enabled side adjusts width, x distance or height by that
 * distance. The sub-commands are performed immediately and collected in one CumulativeCommand.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
	internal sealed class OptimizeMuralToTilingCommand : MuralCommandBase2
	{
		public OptimizeMuralToTilingCommand(Mural mural, bool optimizeLeft, bool optimizeTop, bool optimizeRight)
			: base(CommandsStrings.OPTIMIZE_MURAL_TO_TILING)
		{
			if (null == mural)
				throw new ArgumentNullException("mural");

			if (null == mural.Room)
				throw new ArgumentException("Mural is not connected to any room.", "mural");

			OptimizeLeft = optimizeLeft;
			OptimizeTop = optimizeTop;
			OptimizeRight = optimizeRight;

			Mural = mural;
		}

		Mural Mural { get; set; }

		bool OptimizeLeft { get; set; }

		bool OptimizeTop { get; set; }

		bool OptimizeRight { get; set; }

		protected override Command DoCommand()
		{
			// Uses the group's connector when the mural belongs to a group, otherwise the mural's
			// own connector; only side-face connectors are handled.
			var constructionConnector = null != Mural.Group ? Mural.Group.Connector as SideFaceConnector : Mural.Connector as SideFaceConnector;
			if (null == constructionConnector)
				return Command.DoNothing;

			// Murals with a positive DistanceY are left unchanged.
			if (Mural.DistanceY > 0)
				return Command.DoNothing;

			var construction = constructionConnector.Parent as Construction;

			if (null == construction)
				return Command.DoNothing;

			var result = new CumulativeCommand(Description);

			// thiz becomes the first construction connection region whose Opposite is a connection
			// region of any mural surface; every loop level breaks once it is set.
			ConnectionRegion thiz = null;
			foreach (var surface in construction.AllSurfaces)
			{
				if (null != surface.MainRegion)
				{
					if (null != thiz)
						break;

					foreach (Region region in surface.MainRegion.Connections)
					{
						var region1 = region as ConnectionRegion;
						if (null != region1)
						{
							if (null != thiz)
								break;

							foreach (var mSurface in Mural.AllSurfaces)
							{
								if (null != thiz)
									break;

								foreach (var subRegion in mSurface.MainRegion.Connections)
								{
									var region2 = subRegion as ConnectionRegion;
									if (null != region2 && region1.Opposite == region2)
									{
										thiz = region1;
										break;
									}
								}
							}
						}
					}
				}
			}

			if (null == thiz)
				return Command.DoNothing;

			// The corners are Min (MinX, MinY), pointMiddle (MinX, MaxY), pointRight (MaxX, MaxY)
			// and pointRightBottom (MaxX, MinY). thizLine runs along the left edge from MinY to
			// MaxY, lineTop runs from MinX to MaxX, and lineRight runs from MaxY down to MinY.
			var thizRectangle = thiz.Area.GetBounds();

			var surface2 = thiz.Surface;
			var surface3 = thizRectangle.Min;

            var pointMiddle = new Point2D(thizRectangle.MinX, thizRectangle.MaxY);
			var pointRight = new Point2D(thizRectangle.MaxX, thizRectangle.MaxY);
			var pointRightBottom = new Point2D(thizRectangle.MaxX, thizRectangle.MinY);

			var thizLine = new Line2D(surface3, pointMiddle);
			var lineTop = new Line2D(pointMiddle, pointRight);
			var lineRight = new Line2D(pointRight, pointRightBottom);

			// conn1, conn2 and conn3 are the regions found at the left, top and right edges.
			var conn1 = FindRegionAtLine(surface2, thizLine);
			var conn2 = FindRegionAtLine(surface2, lineTop);
			var conn3 = FindRegionAtLine(surface2, lineRight);

			// GetDist returns NaN when no region or no parallel line is found, and those sides are
			// skipped below.
			var distR = GetDist(conn3, lineRight);
			var distL = GetDist(conn1, thizLine);
			var distT = GetDist(conn2, lineTop);

			if (OptimizeRight && !double.IsNaN(distR))
			{
				var width = Mural.Width + distR;
				result.Insert(new SetWidthCommand(CommandsStrings.SET_ELEMENT_WIDTH, Mural, width).Perform());
			}

			// DistanceX falls by distL and Width grows by distL, so their sum stays fixed. For
			// example, DistanceX 100 and Width 50 with distL 10 become 90 and 60, and both pairs
			// sum to 150.
			if (OptimizeLeft && !double.IsNaN(distL))
			{
				var xDistance = Mural.DistanceX - distL;
				result.Insert(new SetDistanceXCommand(CommandsStrings.SET_ELEMENT_XDISTANCE, Mural, xDistance).Perform());

				var width = Mural.Width + distL;
				result.Insert(new SetWidthCommand(CommandsStrings.SET_ELEMENT_WIDTH, Mural, width).Perform());
			}

			if (OptimizeTop && !double.IsNaN(distT))
			{
				var height = Mural.Height + distT;
				result.Insert(new SetHeightCommand(CommandsStrings.SET_ELEMENT_WIDTH, Mural, height).Perform());
			}

			// Inserted after the size changes, which have already been performed.
			result.Insert(new OptimizeTilingCommand().CreateMuralCommand(Mural));

			return result;
		}

		#region Get tiling line approximation from available regions

		/// <summary>
		/// Builds candidate lines from the region: the outline lines of a textured region or the
		/// grid lines of a tiled region. Among lines parallel to the edge, it keeps the one whose
		/// first point is nearest (by squared distance), skipping lines whose centre has
		/// RelativeCCW 1, and returns the plain distance to that line.
		/// </summary>
		private double GetDist(Region region, Line2D line)
		{
			Line2DCollection regionLines = null;

			if (region is TexturedRegion)
				regionLines = ShapeTools.CreateLinesFromShape(region.Area, null, 5.0);

			if (region is TiledRegion)
				regionLines = TileTools.GetTilingGridLines((TiledRegion)region);

			if (null == regionLines || regionLines.Count == 0)
				return double.NaN;

			var lineVector = line.GetVector(false);
			var minDistance = double.MaxValue;
			var dist = double.NaN;

			Line2D subLine = null;
			foreach (var curLine in regionLines)
			{
				var curVector = curLine.GetVector(false);
				// A cross product of the direction vectors near zero means the lines are parallel;
				// for example, (0, 5) and (0, -3) give 0.
				if (Math.Abs(lineVector.X * curVector.Y - lineVector.Y * curVector.X) < 1e-5)
				{
					var distance = line.PtLineDistSq(curLine.GetP1());

					if (distance < minDistance && line.RelativeCCW(curLine.GetCenterPoint()) != 1)
					{
						minDistance = distance;
						dist = line.PtLineDist(curLine.GetP1());
						subLine = curLine;
					}
				}
			}

			if (null != subLine)
			{
				return line.RelativeCCW(subLine.GetCenterPoint()) != 1 ? dist : -dist;
			}

			return double.NaN;
		}

		/// <summary>
		/// Looks up the region at each endpoint of the line. If only one endpoint hits a region,
		/// that region is returned. A tiled region wins over a textured one, a shared region is
		/// returned as is, and otherwise the region with the larger area wins.
		/// </summary>
		private Region FindRegionAtLine(Surface surface, Line2D line)
		{
			var conn1 = surface.MainRegion.GetRegionAtPoint(line.GetP1());
			var conn2 = surface.MainRegion.GetRegionAtPoint(line.GetP2());

			if (null == conn1 && null == conn2)
				return null;

			if (null == conn1)
				return conn2;

			if (null == conn2)
				return conn1;

			if (conn1 is TexturedRegion && conn2 is TiledRegion)
				return conn2;

			if (conn1 is TiledRegion && conn2 is TexturedRegion)
				return conn1;

			if (conn1 == conn2)
				return conn1;

			return conn1.Area.CalculateArea() > conn2.Area.CalculateArea() ? conn1 : conn2;
		}

		#endregion
    }
}
