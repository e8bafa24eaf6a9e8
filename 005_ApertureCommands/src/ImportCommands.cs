/*
 * Static factory methods that build command objects for an import and return them without invoking
 * them, so the caller decides when to run or group each one. The methods cover clearing the level,
 * creating walls and setting their height, murals, roof bevels, rooms, normalizing, apertures,
 * room objects, surface regions and joins, and edges. Most pass their arguments straight to a
 * single command and, where the command takes one, add a fixed display name. One method combines
 * two edge commands into a single cumulative command.
 */
using Priteza.Framework.Command;


namespace ApertureCommands
{
    public static class ImportCommands
    {
        public static Command CreateClearLevelCommand()
        {
            // The display name is fixed here, so every clear-level command built by this factory
            // carries the same name.
            return new RemoveWallsCommand("WebPlanner import clear level");
        }

        public static Command CreateWallImportCommand(Priteza.Geom2D.Point2D p1, Priteza.Geom2D.Point2D p2)
        {
            return new WallCreateCommand("Importing wall", p1, p2);
        }

        /// <summary>
        /// The height argument is passed to LevelHeightCommand as given, with the same "Importing
        /// wall" name as wall creation.
        /// </summary>
        public static Command CreateWallHeightCommand(double height)
        {
            return new LevelHeightCommand("Importing wall", height);
        }

        public static Command CreateMuralImportCommand(
          Priteza.Datamodel.Architect.Murals.Mural mural,
          Priteza.Datamodel.Architect.Connectors.AbstractConnector con,
          bool updateConnector)
        {
            return new CreateMuralCommand(mural, con, updateConnector);
        }

        public static Command CreateRoofBevelCommand(Priteza.Datamodel.Architect.Wall roofBevelWall)
        {
            return new EnableRoofBevelCommand("Import roof bevel", roofBevelWall);
        }

        public static Command CreateRoomImportCommand(
          Priteza.Geom2D.Shapes.Area area,
          double percent,
          double heightLimit,
          bool hollow,
          double minDistance)
        {
            // The argument order differs from this method's parameters: minDistance is passed
            // before hollow, so a caller must not reorder these to match the constructor.
            return new CreateSanitaryMuralCommand(area, percent, heightLimit, minDistance, hollow);
        }

        public static Command CreateCloseRoomCommand()
        {
            return new JoinKnotsCommand("Close imported room");
        }

        public static Command CreateNormalizeImportCommand(bool normalizeOnImport)
        {
            // The flag is passed on unchecked, so a command object is returned even when
            // normalizeOnImport is false.
            return new ReverseWallsCommand("Normalize after import", normalizeOnImport);
        }

        public static Command CreateApertureCommand(
          Priteza.Datamodel.Architect.Apertures.Aperture ap,
          Priteza.Datamodel.Architect.IAperturable aperturable,
          Priteza.Geom2D.Point2D offset)
        {
            // ApertureLayout is returned as a Command, so the caller can invoke it or add it to a
            // cumulative command like the other factories' results.
            return new ApertureLayout(ap, aperturable, offset);
        }

        public static Command CreateRoomObjectConnectCommand(
          Priteza.Datamodel.Architect.RoomObject roomObject,
          Priteza.Datamodel.Architect.Connectors.AbstractConnector connector)
        {
            return new AddRoomObjectCommand(roomObject, connector);
        }

        public static Command CreateSurfaceRegionCommand(
          Priteza.Datamodel.Architect.Surface surface,
          Priteza.Datamodel.Regions.Region region,
          bool keepMaterials)
        {
            return new AddRegionCommand(surface, region, keepMaterials);
        }

        public static Command CreateJoinChangeCommand(Priteza.Datamodel.Architect.Surface surface, bool joiningChange)
        {
            return new SetSurfaceJoinCommand("Web planner import join change", surface, joiningChange);
        }

        public static Command CreateSurfaceLineCommand(
          Priteza.Datamodel.Architect.Surface surface,
          Priteza.Geom2D.Shapes.Line2D line,
          Priteza.Datamodel.Architect.Edges.EdgeObject edge)
        {
            return new CreateEdgeCommand(surface, line, edge);
        }

        /// <summary>
        /// Both edge settings go into one cumulative command, so the caller treats them as a single
        /// step.
        /// </summary>
        public static Command CreateEdgeStartLengthCommand(Priteza.Datamodel.Architect.Edges.Edge edge, double start, double length)
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand("Edge start/length command");
            Command command1 = new SetEdgeStartDistanceCommand(edge, start);
            // The start-distance command is added before the length command, and the cumulative
            // command keeps them in that order.
            cumulativeCommand.Add(command1);
            Command command2 = new SetEdgeLengthCommand(edge, length);
            cumulativeCommand.Add(command2);
            return cumulativeCommand;
        }
    }
}
