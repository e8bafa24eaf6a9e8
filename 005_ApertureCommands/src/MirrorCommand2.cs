/*
 * Mirrors a whole level across an axis through the centre of its bounding rectangle, with
 * subclasses supplying the point reflection and the command returned as the undo. A level with no
 * walls yields Command.DoNothing, and a single wall is passed to MirrorSingleWall. Otherwise,
 * arc-wall centres are captured first, every knot is reflected, and the walls are reversed. Each
 * arc centre is then restored from its reflected snapshot. Finally, murals on corner connectors
 * are reattached to their other face, with width and thickness swapped.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public abstract class MirrorCommand2 : LevelEditCommand
    {
        protected MirrorCommand2(string description) : base(description)
        {
        }

        /// <summary>
        /// Maps v to its mirror image across the axis through invertPoint; every knot and stored
        /// arc centre passes through it.
        /// </summary>
        protected abstract Point2D ReflectPoint(Point2D v, Point2D invertPoint);

        /// <summary>
        /// Returned by BuildCommand after a multi-wall mirror.
        /// </summary>
        protected abstract Command ResultCommand { get; }

        /// <summary>
        /// Handles the one-wall case alone; none of the bounding-centre steps below run for it.
        /// </summary>
        protected abstract Command MirrorSingleWall(Level level);

        /// <summary>
        /// Work is done in place on the level; the returned command is what the caller keeps.
        /// </summary>
        public override Command BuildCommand(Level level)
        {
            if (level.Walls.Count == 0)
            {
                return Command.DoNothing;
            }

            if (level.Walls.Count == 1)
            {
                return MirrorSingleWall(level);
            }

            Point2D invertPoint = level.BoundingRectangle.Center;

            // Read before any knot moves, so Item2 holds each arc centre in its unreflected
            // position.
            IEnumerable<Tuple<Wall, Point2D, double, Command>> arcEditCommands = MirrorLevelOperation.GetArcWallCenters(level);

            foreach (WallKnot knot in level.Knots)
            {
                knot.Point = ReflectPoint(knot.Point, invertPoint);
                ChangeManager.Invalidate(knot, ChangeAspect.Geometry);
            }

            // Run for its effect on the level only; the command it builds is not kept.
            new ReverseWallsCommand(string.Empty, false).BuildCommand(level);

            foreach (Tuple<Wall, Point2D, double, Command> tuple in arcEditCommands)
            {
                // Item4 is invoked before the centre is set, and the centre comes from the
                // pre-move snapshot reflected once.
                tuple.Item4.BlankInvoke();
                tuple.Item1.SetArcCenter(ReflectPoint(tuple.Item2, invertPoint), false);
            }

            foreach (Room room in level.Rooms)
            {
                foreach (Mural mural in room.Murals)
                {
                    CornerConnector c = mural.Connector as CornerConnector;

                    if (c != null)
                    {
                        ConstructionFace face = c.AdditionalFace;

                        ((WallFace)face).Wall.UpdateConnections();

                        // The connector is rebuilt on the face that was the corner's additional
                        // face. Width and thickness then trade places, so width 30 and thickness
                        // 10 become width 10 and thickness 30.
                        mural.Connector = new CornerConnector(face);
                        double w = mural.Width;
                        mural.Width = mural.Thickness;
                        mural.Thickness = w;
                        ChangeManager.Invalidate(mural, ChangeAspect.Size);
                    }
                }
            }

            return ResultCommand;
        }
    }
}
