/*
 * Sets the thickness of the current region when it is a border that supports thickness, and
 * returns an instance carrying the old value as its inverse. For straight borders, the normal is
 * scaled to the thickness difference. Tiled regions on the crossed side then get their tiling
 * origin shifted, and regions along the border that are not fill regions have their tiling origin
 * moved back by the offset. Free border regions then have their tiles realigned.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
	class BorderThicknessCommand : Command
	{
		public BorderThicknessCommand(double value)
			: base(CommandsStrings.SET_BORDER_THICKNESS)
		{
			Value = value;
		}

		private double Value { get; set; }

		protected override Command DoCommand()
		{
			IBorder border = RegionCommands.CurrentRegion as IBorder;
			if(border == null)
				return Command.DoNothing;
			if(!border.SupportsThickness)
				return Command.DoNothing;

			double oldThickness = border.Thickness;
			border.Thickness = Value;

			StraightBorder straightBorder = RegionCommands.CurrentRegion as StraightBorder;
			if(straightBorder != null)
			{
				Vector2D offset = BorderCalculator.CalculateBorderNormal(straightBorder);
				offset.Normalize();
				// Example: going from thickness 10 to 14 scales the unit normal by 4, while
				// lowering it to 6 scales by -4 and flips the direction.
				offset *= border.Thickness - oldThickness;
				BorderCreatingTypeCommand.BuildMoveBordersCommand(string.Empty, straightBorder, offset, true);
				MoveRegionsAlongBorder(straightBorder, offset);
			}

			FreeBorderRegion freeBorder = RegionCommands.CurrentRegion as FreeBorderRegion;
			if(freeBorder != null)
				TilingAligner.AlignRegionTiles(freeBorder);

			ChangeManager.Invalidate(RegionCommands.CurrentRegion.Surface, ChangeAspect.AreaChanged);
			return new BorderThicknessCommand(oldThickness);
		}

		private void MoveRegionsAlongBorder(StraightBorder border, Vector2D offset)
		{
			foreach(Region region in BorderHelper.GetRegionsAlongBorder(border.Surface, border))
			{
				if(!region.IsFillRegion)
				{
					Vector2D direction = offset;
					direction.Normalize();
					List<Tuple<Region, Vector2D>> regionMoves;
					List<Tuple<TiledRegion, Point2D>> tilingMoves;
					BorderHelper.CalculateBorderMoves(border, region, direction, offset.Length(), out regionMoves, out tilingMoves);
					TiledRegion tiledRegion = region as TiledRegion;
					// Subtracts the offset, which is the opposite of the shift applied along the
					// normal.
					if(tiledRegion != null)
						tiledRegion.StartingPoint -= offset;
				}
			}
		}
	}
}
