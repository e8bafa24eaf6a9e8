/*
 * Changes the creating type of the current free border region and returns a cumulative undo. If
 * the border is a region border, its distance to the region is set to zero first and the old value
 * is kept. For straight borders, the tiled regions that the border created or changed get their
 * tiling origin shifted along the border normal. After that the tiles are realigned and the
 * surface is invalidated. The undo holds the results of those shifts plus a
 * BorderCreatingTypeUndoCommand that restores type and thickness. BuildMoveBordersCommand is also
 * called from thickness changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
	class BorderCreatingTypeCommand : Command
	{
		private readonly CreatingTypes definedType;

		public BorderCreatingTypeCommand(string description, CreatingTypes type)
			: base(description)
		{
			definedType = type;
		}

		protected override Command DoCommand()
		{
			FreeBorderRegion border = RegionCommands.CurrentRegion as FreeBorderRegion;
			if(border == null)
				return Command.DoNothing;

			var originalType = border.CreatingType;
			// The property is read back after assignment, so an unchanged type returns DoNothing
			// and records no undo.
			border.CreatingType = definedType;
			//nothing changed
			if(border.CreatingType == originalType)
				return Command.DoNothing;
			
			//set thickness to prevent incorrect resize
			double oldThickness = double.NaN;
			if(border.IsRegionBorder)
			{
				oldThickness = border.DistanceToRegion;
				border.SetRegionBorder(true, 0);
			}

			//all regions of surface must be fit after border changes
			var straightBorder = border as StraightBorder;
			Command fitCommand = null;
			if(straightBorder != null)
			{
				fitCommand = FitRegionsOnStraightLigne(straightBorder, originalType);
			}

			TilingAligner.AlignRegionTiles(border);
			
			ChangeManager.Invalidate(border.Surface, ChangeAspect.All);

			var cmd = new CumulativeCommand(Description);
			if(fitCommand != null) { cmd.Insert(fitCommand); }
			cmd.Insert(new BorderCreatingTypeUndoCommand(this, border, originalType, oldThickness));
			return cmd;
		}

		private Command FitRegionsOnStraightLigne(StraightBorder border, CreatingTypes originalType)
		{
			// Worked cases: when Orientation is MiddleAxis the normal is halved, and it is also
			// reversed if the original type was ToTheInterior. When the original type was
			// MiddleAxis it is halved, or halved again.
			Vector2D normal = BorderCalculator.CalculateBorderNormal(border);

			if(border.Orientation == CreatingTypes.MiddleAxis)
			{
				normal /= 2;
				//default edit from interior to middle axis works in another way that other variants
				if(originalType == CreatingTypes.ToTheInterior)
					normal *= -1;
			}

			if(originalType == CreatingTypes.MiddleAxis)
				normal /= 2;
			return BuildMoveBordersCommand(Description, border, normal, false);
		}

		/// <summary>
		/// Gathers created regions and the regions of changed-region entries, keeps only tiled
		/// regions that have a surface, and shifts each tiling origin by the normal. A region
		/// listed in both collections is visited twice. The result may be an empty cumulative
		/// command.
		/// </summary>
		internal static Command BuildMoveBordersCommand(string description, StraightBorder border, Vector2D normal, bool fitOnlyCrossedRegions)
		{
			CumulativeCommand command = new CumulativeCommand(description);

			var regions = new List<Region>(border.CreatedRegions.Count + border.ChangedRegions.Count);
			regions.AddRange(border.CreatedRegions);
			regions.AddRange(border.ChangedRegions.Select(cr => cr.Region));

			foreach(TiledRegion region in regions.OfType<TiledRegion>())
			{
				if(region.Surface == null)
					continue;
				var localCmd = FitRegionsOnStraightLigne(region, border, normal, fitOnlyCrossedRegions);
				if(localCmd != null)
					command.Insert(localCmd);
			}
			return command;
		}

		/// <summary>
		/// With fitOnlyCrossedRegions set, only regions for which IsTurnNeeds is true are moved.
		/// For a MiddleAxis creating type the filter is dropped instead. The normal is then halved
		/// and reversed when IsTurnNeeds is true, and left unchanged otherwise, because the two
		/// negations cancel.
		/// </summary>
		private static Command FitRegionsOnStraightLigne(TiledRegion region, StraightBorder border, Vector2D normal, bool fitOnlyCrossedRegions)
		{
			//if creating type in "MiddleAxis" and "fitOnlyCrossedRegions" is true - than normal must be turned round
			if((border.CreatingType == CreatingTypes.MiddleAxis) && fitOnlyCrossedRegions)
			{
				normal /= 2;
				fitOnlyCrossedRegions = false;
				if(!IsTurnNeeds(region, border))
					normal *= -1;
				normal *= -1;
			}

			if(fitOnlyCrossedRegions && !IsTurnNeeds(region, border))
				return null;

			// Execute applies the shift at once, and its returned command is what the caller
			// collects.
			return new SetTilingOriginCommand(region, region.StartingPoint + normal).Execute();
		}

		/// <summary>
		/// Uses RelativeCCW of the region's bounding-box center against the border line. For
		/// ToTheInterior the result is true unless RelativeCCW gives -1; for other orientations it
		/// is true unless it gives 1. A center lying on the line (0) therefore always counts.
		/// </summary>
		private static bool IsTurnNeeds(Region region, StraightBorder border)
		{
			Point2D regionCenter = region.Area.GetBounds().Center;
			var relativePostion = BorderCalculator.GetBorderLine(border).RelativeCCW(regionCenter);
			return border.Orientation == CreatingTypes.ToTheInterior ? relativePostion != -1 : relativePostion != 1;
		}
	}
}
