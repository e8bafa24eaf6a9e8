/*
 * Reshapes an edge border to follow a freely drawn path, replacing the border's geometry and then
 * realigning its chain of edge profiles to the path's points. The path's points, without control
 * points, become corners. Existing profiles are reused in order, surplus profiles are removed
 * together with their edges, and missing segments get new edges chained from the last reused
 * corner. Open borders map n points to n - 1 segments. Closed borders drop a repeated end point
 * and close the last segment back onto the first profile's start corner. Every step is invoked
 * with undo and collected in one undo cumulative command.
 */
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
namespace ApertureCommands
{
    /// <summary>
    /// Команда изменения края в новую фигуру
    /// </summary>
    internal class FreeBorderCommand : RegionCommandBase3
    {
        /// <summary>
        /// Border being reshaped; its IsClosedBorder flag decides which of the two update paths
        /// runs.
        /// </summary>
        private EdgeBorder oldBorder;
        private GeneralPath freeDrawPath;
        private readonly LightConstruction lightConstruction;

        /// <summary>
        /// transformedPath is the sketched shape whose points drive the new layout of the border's
        /// profiles.
        /// </summary>
        public FreeBorderCommand(string description, EdgeBorder oldBorder, GeneralPath transformedPath, LightConstruction lightConstruction) : base(description)
        {
            this.oldBorder = oldBorder;
            this.freeDrawPath = transformedPath;
            this.lightConstruction = lightConstruction;
        }

        protected override Command DoCommand()
        {
            if (oldBorder.IsClosedBorder)
                return UpdateFromSketchClosed();

            
            var result = new UndoCumulativeCommand(this);
            var profiles = oldBorder.GetProfiles(); // получение профилей, что лежат на краю грани
            var pointsEndFigure = ShapeTools.CreatePointsFromShape(freeDrawPath, skipControlPoints: true); // получение точек фигуры вместе со всеми начальными

            result.Add(new EditBorderCommand(oldBorder, freeDrawPath, this.lightConstruction, 
                oldBorder.Orientation).InvokeWithUndo(true));

            // число профилей, которые получают новые точки
            var countToRemove = Math.Min(profiles.Count, pointsEndFigure.Count - 1);

            // Profiles are reused in order, each taking one consecutive segment of the sketch:
            // with 3 profiles and 5 points (4 segments) they get p0–p1, p1–p2 and p2–p3.
            var firstPoint = pointsEndFigure[0];

            // у каждого профиля меняем точки в начале и конце

            var changetProps = new List<Tuple<PlaneEdgeProfile, Point2D, Point2D>>();

            for (int i = 0; i < countToRemove; i++)
            {
                changetProps.Add(new Tuple<PlaneEdgeProfile, Point2D, Point2D>(profiles[i], firstPoint, pointsEndFigure[i + 1]));
                firstPoint = pointsEndFigure[i + 1];
            }

            if (changetProps.Count > 0)
            {
                result.Insert(new EditEdgePointsCommand(
                    changetProps).InvokeWithUndo(true));
            }

            // Если профилей оказалось больше
            // то нужно их удалить на грани и на комманде
            if (profiles.Count > pointsEndFigure.Count - 1)
            {
                // Profiles beyond the sketch's segment count are detached from the border, and
                // their edges are removed as well.
                for (int i = countToRemove; i < profiles.Count; i++)
                {
                    result.Add(new RemoveEdgeBorderProfileCommand(oldBorder, profiles[i]).InvokeWithUndo(true));
                    result.Add(new RemoveEdgeCommand(profiles[i].Edge).InvokeWithUndo(true));
                }
            }
            else if (pointsEndFigure.Count - 1 > profiles.Count)
            {
                // Extra segments extend the chain from the end corner of the last reused profile's
                // edge; in the 3-profile, 5-point example one new edge ends at p4.
                firstPoint = pointsEndFigure[countToRemove];
                var previousCorner = profiles[countToRemove - 1].Edge.End;

                for (int i = countToRemove + 1; i < pointsEndFigure.Count; i++)
                {
                    // Each added edge gets a new profile built on the first profile's edge object.
                    var edgeProfile = new PlaneEdgeProfile(profiles[0].EdgeObject);
                    CornerEdge corner = new PlaneCornerEdge((PlaneSurface)oldBorder.Surface, pointsEndFigure[i]);
                    var newEdge = new Edge(previousCorner, corner, edgeProfile, null);

                    result.Add(new CreateEdgeCommand3(newEdge).InvokeWithUndo(true));
                    previousCorner = corner;
                    firstPoint = pointsEndFigure[i];

                    result.Add(new SetFreeBorderProfileCommand(edgeProfile, oldBorder).InvokeWithUndo(true));
                }
            }


            return result;
        }

        /// <summary>
        /// Re-checks closedness itself, so calling it for an open border does nothing.
        /// </summary>
        private Command UpdateFromSketchClosed()
        {
            if (!oldBorder.IsClosedBorder)
                return Command.DoNothing;
            
            var result = new UndoCumulativeCommand(this);
            var profiles = oldBorder.GetProfiles(); // получение профилей, что лежат на краю грани
            var pointsEndFigure = ShapeTools.CreatePointsFromShape(freeDrawPath, skipControlPoints: true); // получение точек фигуры вместе со всеми начальными

            result.Add(new EditBorderCommand(oldBorder, freeDrawPath, this.lightConstruction, 
                oldBorder.Orientation).InvokeWithUndo(true));

            //Корректирую количество точек

            //Если это едгомости, то они замкнуты, уберем последнюю точку
            if (pointsEndFigure.Count > 2)
            {
                // A closed sketch repeats its start point, so trailing points within 0.1 of the
                // first are dropped, always keeping at least two.
                while (pointsEndFigure.Count > 2 && pointsEndFigure[pointsEndFigure.Count - 1].Equals(pointsEndFigure[0],0.1))
                {
                    pointsEndFigure.RemoveAt(pointsEndFigure.Count - 1);
                }
            }

            
            int countToRemove = pointsEndFigure.Count;

            //Если в фигуре оказалось больше линий, то нужно их удалить, считаем сколько можно удалить и удаляем
            if (profiles.Count != (pointsEndFigure.Count)) {
                if (profiles.Count > countToRemove)
                {
                    // Removal runs down to index countToRemove - 1, leaving one profile fewer than
                    // points: 6 profiles and 4 points keep 3, and the loop at the end adds the
                    // closing edge.
                    for (int i = profiles.Count - 1; i >= countToRemove - 1; i--)
                    {
                        result.Add(new RemoveEdgeBorderProfileCommand(oldBorder, profiles[i]).InvokeWithUndo(true));
                        result.Add(new RemoveEdgeCommand(profiles[i].Edge).InvokeWithUndo(true));
                        profiles.RemoveAt(i);
                    }
                }
                else
                {
                    // With fewer profiles than points only the last profile is removed; the loop
                    // at the end then rebuilds the closing edge from the final point back to the
                    // first profile's start corner.
                    result.Add(new RemoveEdgeBorderProfileCommand(oldBorder, profiles[profiles.Count - 1]).InvokeWithUndo(true));
                    result.Add(new RemoveEdgeCommand(profiles[profiles.Count - 1].Edge).InvokeWithUndo(true));
                    profiles.RemoveAt(profiles.Count - 1);
                }
            }

            countToRemove = Math.Min(profiles.Count, pointsEndFigure.Count);
            var firstPoint = pointsEndFigure[0];
            // у каждого профиля меняем проперти в начале и конце и создаеться новый корнер для нового края
            var changetProps = new List<Tuple<PlaneEdgeProfile, Point2D, Point2D>>();


            // When counts match, the last profile wraps back to point 0 and no new edges are made:
            // 4 profiles over p0..p3 get p0–p1, p1–p2, p2–p3 and p3–p0.
            bool biyective = (pointsEndFigure.Count == profiles.Count) ? true : false;
            
            for (int i = 0; i < countToRemove; i++)
            {
                int b = biyective && i == countToRemove - 1 ? 0 : i + 1;
                changetProps.Add(new Tuple<PlaneEdgeProfile, Point2D, Point2D>(profiles[i], firstPoint, pointsEndFigure[b]));
                firstPoint = pointsEndFigure[b];
            }

            if (changetProps.Count > 0)
            {
                result.Insert(new EditEdgePointsCommand(
                    changetProps).InvokeWithUndo(true));
            }

            // Логика создания нового края от последней точки фигуры
            // до первой точки нашей определенной грани
            if (pointsEndFigure.Count > profiles.Count )
            {
                firstPoint = pointsEndFigure[countToRemove];
                var previousCorner = profiles[countToRemove-1].Edge.End;

                // Runs one step past the last point, and that final step connects to the first
                // profile's start corner instead of a new corner. With 3 profiles and 5 points,
                // one profile was removed, the two left take p0–p1 and p1–p2, and this loop adds
                // p2–p3, p3–p4 and p4 back to the start.
                for (int i = countToRemove + 1; i <= pointsEndFigure.Count; i++ )
                {
                    var edgeProfile = new PlaneEdgeProfile(profiles[0].EdgeObject);
                    CornerEdge corner = null;
                    if (i == pointsEndFigure.Count)
                    {
                        corner = profiles[0].Edge.Start; // замыкаем нашу грань до конца
                    } else { 
                        corner = new PlaneCornerEdge((PlaneSurface)oldBorder.Surface, pointsEndFigure[i]);
                    }
                    var newEdge = new Edge(previousCorner, corner, edgeProfile, null);

                    result.Insert(new CreateEdgeCommand3(newEdge).InvokeWithUndo(true));
                    previousCorner = corner;
                    if (i < pointsEndFigure.Count)
                    {
                        firstPoint = pointsEndFigure[i];
                    }
                    
                    result.Insert(new SetFreeBorderProfileCommand(edgeProfile, oldBorder).InvokeWithUndo(true));
                }
            }


            return result;
        }
    }

}
