/*
 * Snaps a mural's edges onto the tile grid of the wall it stands against. DoCommand picks a side
 * of the mural whose main region is fully connected and hands it, with its two neighbouring sides,
 * to FitToWall. FitToWall takes the mural's footprint on the wall, finds the tiled wall regions
 * just past each edge, and moves each edge onto a joint when the shift stays within the user's
 * maximum fit distance. All moves and size changes go into one cumulative command that runs with
 * undo.
 */
#region

using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

#endregion

namespace ApertureCommands
{
	//! Setzt Mural möglichst auf Tile-Grid
	public class FitTileGridOnWallCommand : MuralCommandBase2
	{
		private readonly StandardMural _mural;

		public FitTileGridOnWallCommand(StandardMural mural) : base(CommandsStrings.FIT_TO_TILE_GRID_ON_WALL)
		{
			if (mural == null)
				throw new ArgumentNullException("mural");
			_mural = mural;
		}

		/// <summary>
		/// Read from the current user settings on every access. An edge is moved only when its
		/// shift is at most this distance.
		/// </summary>
		private double MaxFitDistance
		{
			get { return Get.PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid; }
		}

		/// <summary>
		/// Sides are tried in the order back, front, left, right, and the first fully connected one
		/// wins. If none is connected, nothing happens.
		/// </summary>
		protected override Command DoCommand()
		{
			if (_mural.BackSide.Surface.MainRegion.IsFullConnected())
				return FitToWall(_mural.BackSide, _mural, _mural.LeftSide, _mural.RightSide);
			if (_mural.FrontSide.Surface.MainRegion.IsFullConnected())
				return FitToWall(_mural.FrontSide, _mural, _mural.RightSide, _mural.LeftSide);
			if (_mural.LeftSide.Surface.MainRegion.IsFullConnected())
				return FitToWall(_mural.LeftSide, _mural, _mural.BackSide, _mural.FrontSide);
			if (_mural.RightSide.Surface.MainRegion.IsFullConnected())
				return FitToWall(_mural.RightSide, _mural, _mural.FrontSide, _mural.BackSide);
			return Command.DoNothing;
		}

		private Command FitToWall(ConstructionFace face, StandardMural mural, ConstructionFace startSide, ConstructionFace endSide)
		{
			if (face == null || mural == null)
				return Command.DoNothing;

			// Exactly one connection is required. With no connection or with several, the mural is
			// left unchanged.
			if (face.Surface.MainRegion.Connections == null || face.Surface.MainRegion.Connections.Count != 1)
				return Command.DoNothing;

			if (face.Surface.MainRegion.FullArea == null)
				return Command.DoNothing;

			var connection = face.Surface.MainRegion.Connections[0] as ConnectionRegion;

			// The footprint of the opposite region on the wall. It is changed edge by edge below,
			// so each later edge works from the rectangle the earlier edges left.
			var bounds = connection.Opposite.FullArea.GetBounds();
			var wallFace = connection.Opposite.ParentRegion.Surface.Face;

			if (wallFace == null)
				return Command.DoNothing;

			// An untouched copy of the starting rectangle, used at the end to turn the fitted
			// bounds into deltas.
			var original = new Rectangle2D(bounds.X, bounds.Y, bounds.Width, bounds.Height);

			var limits = wallFace.Surface.MainRegion.FullArea.GetBounds();

			// Each probe point sits 5 units outside the middle of one edge. FindTiledRegions uses
			// these points to report the wall's tiled region beside each edge.
			const double probeOffset = 5d;
			var leftProbe = new Point2D(bounds.MinX - probeOffset, bounds.CenterY);
			var rightProbe = new Point2D(bounds.MaxX + probeOffset, bounds.CenterY);
			var topProbe = new Point2D(bounds.CenterX, bounds.MaxY + probeOffset);
			var bottomProbe = new Point2D(bounds.CenterX, bounds.MinY - probeOffset);

			TiledRegion leftRegion = null;
			TiledRegion rightRegion = null;
			TiledRegion topRegion = null;
			TiledRegion bottomRegion = null;

			ApertureFitCommand.FindTiledRegions(wallFace.Surface.MainRegion, leftProbe, rightProbe, topProbe, bottomProbe, out leftRegion, out rightRegion, out topRegion, out bottomRegion);

			// The tile thickness on the mural's neighbouring faces is added to the joint gap, so
			// those faces' own tiles fit. A top or bottom face that is fully connected counts as
			// zero thickness.
			var startSideRegion = startSide == null ? null : FitMuralToTileGridCommand.FindLowestTiledRegion(startSide);
			var endSideRegion = endSide == null ? null : FitMuralToTileGridCommand.FindLowestTiledRegion(endSide);
			var topFaceRegion = mural.TopFace.Surface.MainRegion.IsFullConnected() ? null : FitMuralToTileGridCommand.FindLowestTiledRegion(mural.TopFace);
			var bottomFaceRegion = mural.BottomFace.Surface.MainRegion.IsFullConnected() ? null : FitMuralToTileGridCommand.FindLowestTiledRegion(mural.BottomFace);

			var command = new CumulativeCommand(Description);

			// The mural's local X axis in plan. Its dot product with the wall direction is near ±1
			// when the mural runs along the wall.
			var direction = mural.GetMatrix2D().Transform(Vector2D.OrtX);
			var normal = -direction.Normal();
			var alignment = direction * wallFace.GlobalDirection;

			if (leftRegion != null)
			{
				var tileWidth = leftRegion.SizeOfRotatedTileWithJoints.Width;
				var innerJoint = leftRegion.JointSettings.CalculateInnerJoint(leftRegion.TilingSchema.MainTile);
				var outerJoint = leftRegion.JointSettings.CalculateOuterJoint(leftRegion.TilingSchema.MainTile);

				var range = ApertureFitCommand.GetTileRange(leftRegion, bounds.MinX, innerJoint, tileWidth);

				var tileStart = range.Item1;
				var tileEnd = range.Item2;
				// If the tile range found ends before the edge, step one tile forward so that the
				// tile spans the edge.
				if (tileEnd < bounds.MinX)
				{
					tileStart = tileEnd + innerJoint;
					tileEnd = tileStart + tileWidth - innerJoint;
				}
				var tileSize = tileWidth - innerJoint;
				var overhang = bounds.MinX - tileStart;
				var newMinX = bounds.MinX;
				var sideThickness = startSideRegion == null ? 0f : startSideRegion.TilingSchema.MainTile.Thickness;
				// The gap is the larger of side thickness plus inner joint and the outer joint.
				// For example, thickness 8, inner 3 and outer 10 give a gap of 11.
				var gap = sideThickness + innerJoint >= outerJoint ? sideThickness + innerJoint : outerJoint;

				// Example: tile width 303 and inner joint 3 give a tile size of 300; tile start 0,
				// tile end 300, gap 11. With MinX 200 the overhang of 200 is more than half a
				// tile, so the edge moves to 311. With MinX 100 it moves back to 8.
				if (overhang > tileSize / 2 && bounds.Width > tileSize - overhang)
					newMinX = tileEnd + gap;
				else
					newMinX = (tileStart - innerJoint) + gap;

				if (Math.Abs(bounds.MinX - newMinX) <= MaxFitDistance)
				{
					// The edge is clamped to the wall's minimum X. The width grows by the shift,
					// so the right edge stays where it was.
					newMinX = Math.Max(limits.MinX, newMinX);
					var shift = bounds.MinX - newMinX;
					bounds.X = newMinX;
					bounds.Width += shift;
				}
			}
			if (rightRegion != null)
			{
				var tileWidth = rightRegion.SizeOfRotatedTileWithJoints.Width;
				var innerJoint = rightRegion.JointSettings.CalculateInnerJoint(rightRegion.TilingSchema.MainTile);
				var outerJoint = rightRegion.JointSettings.CalculateOuterJoint(rightRegion.TilingSchema.MainTile);

				var range = ApertureFitCommand.GetTileRange(rightRegion, bounds.MaxX, innerJoint, tileWidth);

				var tileStart = range.Item1;
				var tileEnd = range.Item2;

				// This mirrors the left edge: if the tile found starts beyond the edge, step back
				// one tile.
				if (tileStart > bounds.MaxX)
				{
					tileEnd = tileStart - innerJoint;
					tileStart = tileEnd - tileWidth + innerJoint;
				}

				var sideThickness = endSideRegion == null ? 0f : endSideRegion.TilingSchema.MainTile.Thickness;
				var gap = sideThickness + innerJoint >= outerJoint ? sideThickness + innerJoint : outerJoint;

				var tileSize = tileWidth - innerJoint;
				var overhang = bounds.MaxX - tileStart;
				var newWidth = bounds.Width;

				// newWidth first holds an absolute X position. Subtracting MinX below turns it
				// into a width.
				if (overhang < tileSize / 2 && overhang < bounds.Width)
					newWidth = tileStart - gap;
				else
					newWidth = tileEnd + innerJoint - gap;
				newWidth -= bounds.MinX;

				if (Math.Abs(bounds.Width - newWidth) <= MaxFitDistance)
				{
					bounds.Width = newWidth;
					// The right edge may not pass the wall's maximum X.
					if (bounds.MaxX > limits.MaxX)
						bounds.Width = limits.MaxX - bounds.MinX;
				}
			}

			// The bottom edge is fitted the same way as the left edge, using tile heights and the
			// wall's minimum Y.
			if (bottomRegion != null)
			{
				var tileHeight = bottomRegion.SizeOfRotatedTileWithJoints.Height;
				var innerJoint = bottomRegion.JointSettings.CalculateInnerJoint(bottomRegion.TilingSchema.MainTile);

				var range = ApertureFitCommand.GetTileRangeVertical(bottomRegion, bounds.MinY, innerJoint, tileHeight);

				var outerJoint = bottomRegion.JointSettings.CalculateOuterJoint(bottomRegion.TilingSchema.MainTile);
				var tileStart = range.Item1;
				var tileEnd = range.Item2;

				if (tileEnd < bounds.MinY)
				{
					tileStart = tileEnd + innerJoint;
					tileEnd = tileStart + tileHeight - innerJoint;
				}

				var tileSize = tileHeight - innerJoint;
				var overhang = bounds.MinY - tileStart;

				var newMinY = bounds.MinY;

				var sideThickness = bottomFaceRegion == null ? 0f : bottomFaceRegion.TilingSchema.MainTile.Thickness;
				var gap = sideThickness + innerJoint >= outerJoint ? sideThickness + innerJoint : outerJoint;

				if (overhang > tileSize / 2 && bounds.Height > tileSize - overhang)
					newMinY = tileEnd + gap;
				else
					newMinY = tileStart - innerJoint + gap;

				if (Math.Abs(bounds.MinY - newMinY) <= MaxFitDistance)
				{
					newMinY = Math.Max(limits.MinY, newMinY);
					var shift = bounds.MinY - newMinY;
					bounds.Y = newMinY;
					bounds.Height += shift;
				}
			}
			// The top edge mirrors the right edge but is not clamped to the wall's limits.
			if (topRegion != null)
			{
				var tileHeight = topRegion.SizeOfRotatedTileWithJoints.Height;
				var innerJoint = topRegion.JointSettings.CalculateInnerJoint(topRegion.TilingSchema.MainTile);
				var outerJoint = topRegion.JointSettings.CalculateOuterJoint(topRegion.TilingSchema.MainTile);

				var range = ApertureFitCommand.GetTileRangeVertical(topRegion, bounds.MaxY, innerJoint, tileHeight);
				var tileStart = range.Item1;
				var tileEnd = range.Item2;

				if (tileStart > bounds.MaxY)
				{
					tileEnd = tileStart - innerJoint;
					tileStart = tileEnd - tileHeight + innerJoint;
				}

				var tileSize = tileHeight - innerJoint;
				var overhang = bounds.MaxY - tileStart;
				var newHeight = bounds.Height;

				var sideThickness = topFaceRegion == null ? 0f : topFaceRegion.TilingSchema.MainTile.Thickness;
				var gap = sideThickness + innerJoint >= outerJoint ? sideThickness + innerJoint : outerJoint;

				if (overhang < tileSize / 2 && overhang < bounds.Height)
					newHeight = tileStart - gap;
				else
					newHeight = tileEnd + innerJoint - gap;
				newHeight -= bounds.MinY;

				if (Math.Abs(bounds.Height - newHeight) <= MaxFitDistance)
					bounds.Height = newHeight;
			}

			var elements = new List<RoomElement> { mural };

			// When the mural runs along the wall, the wall-space width is its width. The sign of
			// the alignment decides whether the left or the right edge gives the translation.
			if (Math.Abs(Math.Abs(alignment) - 1) < 0.001)
			{
				var delta = alignment > 0 ? bounds.MinX - original.MinX : original.MaxX - bounds.MaxX;
				if (Math.Abs(delta) > 0)
					command.Add(new TranslateElementsCommand("setLocation", elements, new Vector3D(direction * delta, 0), WorkModes.XWall, false));

				delta = bounds.Width - original.Width;
				if (Math.Abs(delta) > 0)
					command.Add(new SetWidthCommand("setWidth", mural, bounds.Width));
			}
			else
			{
				// When the mural stands across the wall, the wall-space width is its thickness,
				// and it moves along the normal.
				var delta = normal * wallFace.GlobalDirection > 0 ? bounds.MinX - original.MinX : original.MaxX - bounds.MaxX;
				if (Math.Abs(delta) > 0)
					command.Add(new TranslateElementsCommand("setLocation", elements, new Vector3D(normal * delta, 0), WorkModes.XWall, false));

				delta = bounds.Width - original.Width;
				if (Math.Abs(delta) > 0)
					command.Add(new SetThicknessCommand("setThickness", mural, bounds.Width));
			}

			// Bounds Y is relative to the wall, so the wall construction's global mounting height
			// is added.
			if (Math.Abs(bounds.MinY - original.MinY) > 0)
				command.Add(new SetMountingHeightCommand("setMH", WorkModes.XWall, bounds.MinY + wallFace.Construction.GlobalMountingHeight, true));

			if (Math.Abs(bounds.Height - original.Height) > 0)
				command.Add(new SetHeightCommand("setHeight", mural, bounds.Height));

			// Only when something changed: the mural is placed if it is not the current one, and
			// tiling is optimized last.
			if (command.Commands.Count > 0)
			{
				if (!ReferenceEquals(_mural, Get.CurMural))
					command.Insert(new PlaceMuralCommand(_mural));
				command.Add(new OptimizeTilingCommand(_mural));
			}

			// This runs even when the cumulative command holds no sub-commands.
			return command.InvokeWithUndo(true);
		}
	}
}
