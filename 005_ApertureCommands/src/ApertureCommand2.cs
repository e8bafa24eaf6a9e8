/*
 * Holds an aperture and a placement for an undo step. It defines no DoCommand of its own, so
 * running it does only what UndoCommand does.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    internal class ApertureCommand2 : UndoCommand
    {
        private Aperture aperture;
        private PlacementInfo placement;

        public ApertureCommand2(Command parent, Aperture aperture, PlacementInfo save)
          : base(parent)
        {
            // A null aperture is rejected here, so TargetAperture never returns null; the
            // placement is not checked and may be null.
            if (aperture == null)
            {
                throw new ArgumentNullException("aperture");
            }
            this.aperture = aperture;
            this.placement = save;
        }

        private Aperture TargetAperture
        {
            get
            {
                return this.aperture;
            }
        }

        private PlacementInfo Placement
        {
            get
            {
                return this.placement;
            }
        }
    }
}
