/*
 * Replaces one window sill mural with another as a single undoable edit. The new sill takes the
 * old one's ID and name, and the old sill is placed and then removed. The new sill is then created
 * at a connector built from the given aperture, or from the current aperture when none is given,
 * using the new sill's cut-in width and height. The undo of each step is collected in order into
 * one cumulative undo command.
 */
using System;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Framework.UI.Tools.Util;
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public class EditWindowSillCommand : MuralCommandBase2
    {
        private WindowSillMural oldWindowSill;

        private WindowSillMural newWindowSill;

        private Aperture aperture;

        public EditWindowSillCommand(WindowSillMural oldWindowSill, WindowSillMural newWindowSill, Aperture aperture)
            : base(FrameworkStrings.EDIT)
        {
            // Both sills must be given, while the aperture may be null.
            if (oldWindowSill == null || newWindowSill == null)
            {
                throw new ArgumentNullException();
            }
            this.oldWindowSill = oldWindowSill;
            this.newWindowSill = newWindowSill;
            this.aperture = aperture;
        }

        /// <summary>
        /// Leaves the aperture null, so DoCommand falls back to Get.CurAperture.
        /// </summary>
        public EditWindowSillCommand(WindowSillMural oldWindowSill, WindowSillMural newWindowSill)
            : this(oldWindowSill, newWindowSill, null)
        {
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // The replacement keeps the old sill's ID and name, so it carries the same identity.
            newWindowSill.SetID_(oldWindowSill.ID);
            newWindowSill.Name = oldWindowSill.Name;
            undoCumulativeCommand.Add(new PlaceMuralCommand(oldWindowSill).InvokeWithUndo(true));
            undoCumulativeCommand.Add(new RemoveMuralCommand(oldWindowSill).InvokeWithUndo(true));
            SideFaceConnector connector = ConnectorsHelper.GetConnectorForWindowSill(aperture ?? Get.CurAperture, newWindowSill.CutIntoWidth, newWindowSill.Height);
            newWindowSill.SetGlobalProperties(connector);
            // The connector's Z rotation is added to the global connector's current rotation
            // rather than replacing it.
            newWindowSill.GlobalConnector.RotationZ += connector.RotationZ;
            undoCumulativeCommand.Add(new CreateMuralCommand(newWindowSill, connector, true).InvokeWithUndo(true));
            return undoCumulativeCommand;
        }

    }
}
