/*
 * Sets the distance between a free region border and its region by offsetting the border path. It
 * acts only when the current region is a free border that is a region border, is not middle-axis
 * oriented, and the new thickness is a number that is not negative. The path is scaled by the
 * difference from the old distance, and the construction shape is rebuilt if present. The inverse
 * is another instance carrying the old distance.
 */
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
	class BorderOffsetCommand : Command
	{
		private readonly double definedThickness;

		public BorderOffsetCommand(string description, double thickness)
			: base(description)
		{
			this.definedThickness = thickness;
		}

		protected override Command DoCommand()
		{
			FreeBorderRegion border = RegionCommands.CurrentRegion as FreeBorderRegion;
			if(border == null)
				return Command.DoNothing;
			if(border.Orientation == CreatingTypes.MiddleAxis)
				return Command.DoNothing;
			if(!border.IsRegionBorder)
				return Command.DoNothing;
			if(double.IsNaN(definedThickness) || definedThickness < 0)
				return Command.DoNothing;

			var legacyThickness = border.DistanceToRegion;

			var originalShape = new Area(border.BorderPath);
			// Example: an old distance of 5 and a new one of 8 gives 3, and for ToTheExterior the
			// sign flips to -3.
			var distance = definedThickness - legacyThickness;
			if(border.Orientation == CreatingTypes.ToTheExterior)
				distance *= -1;

			var outsideShape = ShapeScaler.ScaleShapeProtected(originalShape, distance, false);
			outsideShape = RingTools.RemoveRepeatingPoints(outsideShape);
			// Offsets that shrink the shape below an area of 100 are refused and nothing changes.
			if(outsideShape.CalculateArea() < 100)
				return Command.DoNothing;

			border.BorderPath = new GeneralPath(outsideShape);
			border.SetRegionBorder(true, definedThickness);

			if(border.ConstructionShape != null)
			{
				var construction = Priteza.Framework.UI.Tools.Util.FacesHelper.BuildConstructionFromShapes(ShapeTools.GetSeparatedShapes(border.BorderPath), null);
				border.ConstructionShape = construction.GetConstruction();
			}

			TilingAligner.AlignRegionTiles(border);

			if(border.Surface != null)
				ChangeManager.Invalidate(border.Surface, ChangeAspect.AreaChanged);
			return new BorderOffsetCommand(Description, legacyThickness);
		}
	}
}
