/*
 * Moves the start and end corners of given plane edges to new surface locations and returns a
 * command of the same class holding their former locations as its reverse. Each tuple holds the
 * edge profile, the new start and the new end.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class EditEdgePointsCommand 
        : RoomCommand
    {
        private List<Tuple<PlaneEdgeProfile, Point2D, Point2D>> _selectionsEdgesLocations;

        public EditEdgePointsCommand(List<Tuple<PlaneEdgeProfile, Point2D, Point2D>> edgesWithLocations)
        {
            Description = CommandsStrings.EDIT;
            _selectionsEdgesLocations = edgesWithLocations;
        }

        public override Command BuildCommand(Room room)
        {
            List<Tuple<PlaneEdgeProfile, Point2D, Point2D>> oldState = new List<Tuple<PlaneEdgeProfile, Point2D, Point2D>>();
            // All old locations are recorded before any move, so if two edges share a corner
            // object, the snapshot still holds positions from before this command; in that case
            // the later tuple's location wins.
            foreach (Tuple<PlaneEdgeProfile, Point2D, Point2D> selctions in _selectionsEdgesLocations)
            {
                Edge edge = selctions.Item1.Edge;
                // Both ends must be PlaneCornerEdge; any other corner type throws
                // InvalidCastException.
                Point2D start = ((PlaneCornerEdge)edge.Start).LocationOnSurface;
                Point2D end = ((PlaneCornerEdge)edge.End).LocationOnSurface;
                oldState.Add(new Tuple<PlaneEdgeProfile, Point2D, Point2D>(selctions.Item1, start, end));
            }

            foreach (Tuple<PlaneEdgeProfile, Point2D, Point2D> selctions in _selectionsEdgesLocations)
            {
              
                    Edge edge = selctions.Item1.Edge;
                    PlaneCornerEdge start = (PlaneCornerEdge)edge.Start;
                    start.LocationOnSurface = selctions.Item2;
                    PlaneCornerEdge end = (PlaneCornerEdge)edge.End;
                    end.LocationOnSurface = selctions.Item3;
                    // The corners and the edge are invalidated with ChangeAll so that everything
                    // depending on them recomputes.
                    ChangeManager.Invalidate(start, ChangeAspect.ChangeAll);
                    ChangeManager.Invalidate(end, ChangeAspect.ChangeAll);
                    ChangeManager.Invalidate(edge, ChangeAspect.ChangeAll);

            }

            return new EditEdgePointsCommand(oldState);
        }
    }
}
