/*
 * Puts a given mural in place of a free mural in the free mural's room. The mural gets the
 * connector, takes over the free mural's faces and connected elements, and is inserted at the free
 * mural's old position before becoming current.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that replaces a free mural by the given mural.
	/// </summary>
	internal class MuralConnectorSwapCommand : UndoCommand
	{
		private FreeMural freeMural;
		private Mural mural;
		private AbstractConnector connector;

		public MuralConnectorSwapCommand(Command parent, FreeMural freeMural, Mural mural,
		                                 AbstractConnector connector)
			: base(parent)
		{
			this.freeMural = freeMural;
			this.mural = mural;
			this.connector = connector;
		}

		protected override Command DoCommand()
		{
			Room room = freeMural.Room;
			mural.Connector = connector;
			ConvertMuralToFreeCommand.TransferFaces(freeMural, mural);
			ConvertMuralToFreeCommand.RepointConnectedElements(freeMural, mural);
			// The index is read before removal so the replacement keeps the same slot: a free
			// mural at index 2 is replaced by a mural at index 2.
			int index = room.Murals.IndexOf(freeMural);
			freeMural.Connector = null;
			room.Murals.Remove(freeMural);
			ChangeManager.Invalidate(freeMural, ChangeAspect.ParentChild);
			room.Murals.Insert(index, mural);
			room.CurrentMural = mural;
			ChangeManager.Invalidate(mural, ChangeAspect.Creation);
			return base.DoCommand();
		}
	}
}
