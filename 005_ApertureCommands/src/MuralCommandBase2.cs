/*
 * Holds a common abstract base for mural commands that adds nothing to PlacementCommand beyond
 * passing the description.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public abstract class MuralCommandBase2 : PlacementCommand
    {
        public MuralCommandBase2(string description) : base(description)
        {
        }
    }
}
