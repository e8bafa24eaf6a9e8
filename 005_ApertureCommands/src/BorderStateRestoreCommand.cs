/*
 * Undo step that restores a free border's saved state. This covers a clone of the saved border
 * path, its cosmetic regions, the original path, the construction shape and the orientation.
 * Cosmetic regions are unhidden as they are added back. When a surface region was saved, it
 * becomes the current region again and its surface is notified of an area change.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
	class BorderStateRestoreCommand : UndoCommand
	{
		private FreeBorderRegion border;
		private GeneralPath borderPath;
		private List<Region> cosmeticRegions;
		private GeneralPath originalPath;
		private Region surface;
		private CreatingTypes type;
		private List<Shape> constructionShape;

		public BorderStateRestoreCommand(Command cmd, FreeBorderRegion border, List<Shape> constructionShape, GeneralPath borderPath, List<Region> cosmeticRegions, GeneralPath originalPath, Region surface, CreatingTypes type)
			: base(cmd)
		{
			this.border = border;
			this.constructionShape = constructionShape;
			this.borderPath = borderPath;
			this.cosmeticRegions = cosmeticRegions;
			this.originalPath = originalPath;
			this.surface = surface;
			this.type = type;
		}

		protected override Command DoCommand()
		{
			border.BorderPath = borderPath.Clone();
			border.InvalidateArea();
			// The list is cleared and then refilled, so regions added after the saved state are
			// dropped.
			border.CosmeticRegions.Clear();
			foreach(Region region in cosmeticRegions)
			{
				if(region.IsHidden)
					region.IsHidden = false;
				border.CosmeticRegions.Add(region);
			}

			border.InvalidateArea();
			// Requires border.Surface to be non-null; the saved surface is checked separately
			// below.
			border.Surface.Invalidate();

			border.OriginalPath = originalPath;
			border.ConstructionShape = constructionShape;
			border.Orientation = type;
			if(surface != null)
			{
				RegionCommands.CurrentRegion = surface;
				ChangeManager.Invalidate(surface.Surface, ChangeAspect.AreaChanged);
			}
			return base.DoCommand();
		}
	}
}
