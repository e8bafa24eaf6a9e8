/*
 * Swaps an old mural for a new one in the current room. Connector state is carried over from the
 * old mural, and when it has a local connector the new mural gets a copy of it. The old mural is
 * removed through a RemoveMuralCommand, and the new one is added, made current and registered.
 * Undo is another ReplaceCurrentMuralCommand that swaps back.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class ReplaceCurrentMuralCommand : MuralCommandBase2
	{
		private readonly Mural oldMural;
		private readonly Mural newMural;

		public ReplaceCurrentMuralCommand(string description, Mural oldMural, Mural newMural) : base(description)
		{
			this.oldMural = oldMural;
			this.newMural = newMural;
		}

		protected override Command DoCommand()
		{
			// Read before the connector is replaced and written back after it, so the new mural
			// ends with the mounting height it had on entry.
			var distance = newMural.MountingHeight;

			oldMural.GlobalConnector.SetParametersTo(newMural.GlobalConnector);

			if (null != oldMural.Connector)
			{
				newMural.Connector = oldMural.Connector.Copy();
				newMural.MountingHeight = distance;
			}

		    new RemoveMuralCommand(oldMural).BlankInvoke();

			var construction = Get.CurRoom;

			construction.Murals.Add(newMural);
			construction.Murals.Current = newMural;

			Enumerator.RegisterNewInstance(newMural);

            construction.SetParentFaceAsCurrent(newMural);

			// Get.CurMural is read after newMural became current, so undo replaces it with
			// oldMural.
			return new ReplaceCurrentMuralCommand("Replace current mural", Get.CurMural, oldMural);
		}
	}
}
