/*
 * Base for toilet accessory commands. It stores the toilet and the construction face to place
 * against, as given to the constructor, for derived commands to read, and adds no placement logic
 * of its own.
 */
using Priteza;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal abstract class ToiletAccessoryCommand2 : AccessoryPlacementBase
    {
        protected ToiletAccessoryCommand2(AccessorySet accessorySet, RoomObject toilet, ConstructionFace connectorFace, string actionDisplayName) : base(accessorySet, actionDisplayName)
        {
            Toilet = toilet;
            ConnectorFace = connectorFace;
        }
        protected RoomObject Toilet { get; set; }
        protected ConstructionFace ConnectorFace { get; set; }
    }
}
