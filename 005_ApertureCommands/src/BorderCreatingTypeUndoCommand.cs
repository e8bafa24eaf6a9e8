/*
 * Undo step for a creating-type change: it restores the saved creating type. When a thickness was
 * saved (not NaN), it reapplies it as the region-border distance and keeps the current
 * region-border flag. The surface is fully invalidated before the thickness is restored, and
 * invalidated for an area change after it.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
	class BorderCreatingTypeUndoCommand : UndoCommand
	{
		private FreeBorderRegion border;
		private CreatingTypes definedType;
		private double thickness;

		public BorderCreatingTypeUndoCommand(Command cmd, FreeBorderRegion border, CreatingTypes type, double thickness)
			: base(cmd)
		{
			this.border = border;
			definedType = type;
			this.thickness = thickness;
		}

		protected override Command DoCommand()
		{
			border.CreatingType = definedType;
			ChangeManager.Invalidate(border.Surface, ChangeAspect.All);

			//setting border need for correct generate shape
			if(!double.IsNaN(thickness))
			{
				border.SetRegionBorder(border.IsRegionBorder, thickness);
			}

			ChangeManager.Invalidate(border.Surface, ChangeAspect.AreaChanged);
			return base.DoCommand();
		}
	}
}
