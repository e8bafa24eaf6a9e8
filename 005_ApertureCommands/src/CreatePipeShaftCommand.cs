/*
 * Places a pipe shaft mural in the effective room at the given connector. The mural gets the
 * user's configured side thickness and the room's height. It is added as the room's current mural,
 * registered and invalidated for its sanitary aspects. DoCommand returns a RemoveMuralCommand for
 * the new mural as its undo.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public sealed class CreatePipeShaftCommand : MuralCommandBase2
    {
        private double width;
        private double depth;
        private SideFaceConnector connector;

        public CreatePipeShaftCommand(double width, double depth, SideFaceConnector connector)
            : base(CommandsStrings.CREATE_MURAL)
		{
			this.width = width;
			this.depth = depth;
			this.connector = connector;
		}
		protected override Command DoCommand()
		{
			// The caller's connector object is changed in place: its Z rotation and its Y and Z
			// location are reset, and only its X position is kept.
			connector.RotationZ = 0;
			connector.Location = new Point3D(connector.Location.X, 0, 0);

			PipeShaftMural mural = new PipeShaftMural(width, depth, Get.PritezaSettings.CurrentUserSettings.PipeShaftSideThickness);
			mural.Height = EffectiveRoom.Height;
			mural.Connector = connector;
			mural.SetGlobalProperties(connector);
			EffectiveRoom.Murals.Add(mural);
			EffectiveRoom.CurrentMural = mural;
			mural.SetHoleProperties();
			Enumerator.RegisterNewInstance(mural);
			ChangeManager.Invalidate(mural, ChangeAspect.AllSANI);
			return new RemoveMuralCommand(mural);
		}
	}

}
