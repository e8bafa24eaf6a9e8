/*
 * Undo step that swaps a region inside a container. It either sets the container's fill region, in
 * which case the container must be a FilledRegion, or puts the new region at the old region's
 * index among the cosmetic regions. Afterwards the given region becomes current and the surface is
 * notified.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class RegionReplaceUndoCommand : UndoCommand
	{
		protected Region OldRegion;
		protected Region NewRegion;
		protected Region regionToSelect;
		private bool replaceFillRegion;
		protected ContainerRegion Container;

		public RegionReplaceUndoCommand(Command cmd, Region newRegion, Region oldRegion, ContainerRegion container, bool replaceFillRegion, Region regionToSelect)
			: base(cmd)
		{
			OldRegion = oldRegion;
			NewRegion = newRegion;
			Container = container;
			this.replaceFillRegion = replaceFillRegion;
			this.regionToSelect = regionToSelect;
		}

		protected ContainerRegion TargetContainer
		{
			get { return Container; }
		}

		protected override Command DoCommand()
		{
			if(replaceFillRegion)
			{
				((FilledRegion)TargetContainer).FillRegion = NewRegion;
			}
			else
			{
				// The index is read before removal so the new region takes the old region's
				// position.
				int index = TargetContainer.CosmeticRegions.IndexOf(OldRegion);
				TargetContainer.CosmeticRegions.Remove(OldRegion);
				TargetContainer.CosmeticRegions.Insert(index, NewRegion);
			}

			RegionCommands.CurrentRegion = regionToSelect;
			ChangeManager.Invalidate(TargetContainer.Surface, ChangeAspect.ObjectAdded);
			return base.DoCommand();
		}
	}
}
