/*
 * Applies a stored corner type to a free border region as an undoable step. It then invalidates
 * the border's cached area and tells the change manager that the surface area changed.
 */
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
	class BorderCornerTypeCommand : UndoCommand
	{
		private FreeBorderRegion border;
		private CornerTypes newCornerType;

		public BorderCornerTypeCommand(Command cmd, FreeBorderRegion border, CornerTypes newType)
			: base(cmd)
		{
			this.border = border;
			this.newCornerType = newType;
		}


		protected override Command DoCommand()
		{
			border.CornerType = newCornerType;
			border.InvalidateArea();
			ChangeManager.Invalidate(border.Surface, ChangeAspect.AreaChanged);
			return base.DoCommand();
		}
	}
}
