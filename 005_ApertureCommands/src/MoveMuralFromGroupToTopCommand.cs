/*
 * Detaches a mural from its group and parents it directly to the effective room, deleting the
 * group once it has no children left. Undo is a ReattachMuralToGroupCommand, built before the
 * parent changes.
 */
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal class MoveMuralFromGroupToTopCommand : MuralCommandBase2
	{
		private readonly Mural mural;

		internal MoveMuralFromGroupToTopCommand(Mural mural)
			: base(CommandsStrings.MOVE_MURAL_FROM_GROUP_TO_TOP)
		{
			this.mural = mural;
		}

		protected override Command DoCommand()
		{
            if (null == EffectiveRoom)
                return Command.DoNothing;

			var revertCommand = new ReattachMuralToGroupCommand(this, mural);

			// The group is read before SetParent, while the mural still belongs to it.
			GroupObject group = mural.Group;
			mural.SetParent(EffectiveRoom);
			// The group is removed only when it is non-null and its entry in the room's group list
			// has no children remaining.
			if (null != group && 0 == EffectiveRoom.GroupObjects.Find(delegate(GroupObject obj) { return obj == group; }).Children.Count)
				EffectiveRoom.GroupObjects.Remove(group);

			ChangeManager.Invalidate(mural, ChangeAspect.Structure);
			return revertCommand;
		}
	}
}
