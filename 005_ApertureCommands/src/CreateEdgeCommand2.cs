/*
 * Turns the outline of a planar region into a new edge border, run as one undoable command.
 * DoCommand splits the region's area into straight segments and keeps the run of segments that do
 * not lie on the surface's main outline. CheckBorderPath then adjusts that path for a connection
 * region facing a mural, using ExecuteIntersections to offset sides that meet tiled, perpendicular
 * mural faces. GetCreatingType picks add or subtract, existing plane edges whose ends match a face
 * of the new path are removed, and a PlaneEdgeBorderCommand builds the border. All of these steps
 * are gathered in one UndoCumulativeCommand so they undo together.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Linq;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
    /// <summary>
    /// The base receives the CREATE_EDGE string, which DoCommand later passes on as Description to
    /// the border command.
    /// </summary>
    public class CreateEdgeCommand2 : RegionCommandBase3
    {
        /// <summary>
        /// Region whose outline becomes the border; its Surface must be a PlaneSurface or the
        /// command does nothing.
        /// </summary>
        private readonly Region _mainR;
        /// <summary>
        /// Edge object handed to PlaneEdgeBorderCommand for the new border.
        /// </summary>
        private readonly EdgeObject _edgeObject;

        public CreateEdgeCommand2(Region r, EdgeObject obj) :
            base(CommandsStrings.CREATE_EDGE)
        {
            // Either argument being null throws, without naming which one.
            if (r==null ||
                obj == null)
                throw new ArgumentNullException();

            _mainR = r;
            _edgeObject = obj;
        }




        protected override Command DoCommand()
        {
            if (!(_mainR.Surface is PlaneSurface planeSurface ))
                return Command.DoNothing;

            var res = new UndoCumulativeCommand(this);
            var area = _mainR.Area;

            // For a main region the fill region's area is used instead, reduced to its first outer
            // ring so that inner holes add no segments.
            if (_mainR is MainRegion)
            {
                area = ((FilledRegion)_mainR).FillRegion.Area;
                var outterRings = RingTools.GetOutterRings(ShapeTools.CreateSegmentsFromShape(area, AffineTransform.Empty, 10));
                if (outterRings.Count > 0) area = RingTools.RingToArea(outterRings[0]);
            }

            var path = new GeneralPath();
            // Each separated shape is copied into path, which is used as it is when every segment
            // is kept; any non-line piece aborts the command because the code below casts every
            // shape to Line2D.
            var shapes = ShapeTools.GetSeparatedShapes(area, true);
            foreach (var s in shapes)
            {
                path.Append(s.Copy(), true);
            }
            path.ClosePath();
            if (shapes.FindAll(a => !(a is Line2D)).Count > 0) return DoNothing;

            // deletingLines collects consecutive segments that do not lie on the main outline;
            // isClosed becomes true once that run is ended by an outline segment, and later marks
            // that only part of the outline is kept.
            var deletingLines = new List<Line2D>();
            var isClosed = false;
            if (planeSurface.MainRegion.FullArea!=null)
            {
                // A main region is compared against an empty list, so none of its segments count
                // as lying on the outline and all of them are collected.
                var mainShapes = _mainR is MainRegion?new List<Shape>(): ShapeTools.GetSeparatedShapes(planeSurface.MainRegion.FullArea.ToGeneralPath(), true).FindAll(a=>a is Line2D);
                var startIndex = -1;
                var endIndex = -1;
                for (int i = 0; i < shapes.Count; i++)
                {
                    var l = (Line2D)shapes[i];
                    var p1 = l.GetP1();
                    var p2 = l.GetP2();
                    // A segment on the outline ends the current run; a further outline segment
                    // after the run has ended stops the scan.
                    if (CheckShapesGeom(mainShapes, p1,p2))
                    {
                        if (deletingLines.Count != 0)
                        {
                            if (isClosed)
                                break;
                            isClosed = true;
                        }
                    }
                    else
                    {
                        if (isClosed)
                        {
                            // After the run ends, a following free segment is kept only if its end
                            // meets the start of the first collected line within 1e-6. Placing it
                            // at the front keeps path order, and clearing startIndex disables the
                            // wrap-around pass below.
                            if (deletingLines[0].GetP1().Equals(p2,1e-06))
                            {
                                deletingLines.Insert(0,l);
                                startIndex = -1;
                            }
                            else
                            {
                                endIndex = i;
                                break;
                            }
                        }
                        else
                        {
                            if (startIndex < 0)
                                startIndex = i;

                            deletingLines.Add(l);
                        }
                    }
                }

                // When the run began at the first segment and was cut at endIndex, segments at the
                // end of the list may continue it backwards across the list's start. Example: with
                // shapes [B, C, D on outline, E, F], B and C are collected and D ends the run. E
                // does not meet B, so endIndex is set to 3. This pass then walks F and E,
                // prepending each one whose end meets the current first line, and stops at an
                // outline segment.
                if (isClosed && startIndex == 0 && endIndex > 0)
                {
                    for (int i = shapes.Count - 1; i >= endIndex; i--)
                    {
                        var l = (Line2D)shapes[i];
                        var p1 = l.GetP1();
                        var p2 = l.GetP2();
                        if (CheckShapesGeom(mainShapes, p1, p2))
                        {
                            break;
                        }
                        if (deletingLines[0].GetP1().Equals(p2, 1e-06))
                            deletingLines.Insert(0, l);
                    }
                }
            }
            // When nothing ended the run but some segments were skipped, for example outline
            // segments ahead of the run, only part of the outline is kept.
            if (!isClosed && deletingLines.Count < shapes.Count) isClosed = true;

            // With no free segment, including when the surface has no FullArea, there is nothing
            // to build.
            if (deletingLines.Count == 0)
                return DoNothing;
            if (isClosed)
            {
                // Only the collected run is kept; ClosePath joins its last end back to its first
                // start.
                path = new GeneralPath();
                foreach (var g in deletingLines)
                {
                    path.Append(g, true);
                }
                path.ClosePath();
            }
            
            path = CheckBorderPath(_mainR, path);
            // isClosed serves as the outer flag of GetCreatingType and, negated, as a flag of
            // BorderCreationParams.
            var creatingTypes = GetCreatingType(_mainR, isClosed);
            var param = new BorderCreationParams(path, BorderTools.CornerTypes.MITER, creatingTypes, !isClosed, true, planeSurface.Reversed, null, null, null);
            var facesCollection = FacesHelper.GetFacesFrom(path);

            // Walking the edge list from the end keeps the remaining indices valid if a removal
            // shrinks it.
            for (int i = Get.CurRoom.EdgeManager.Edges.Count-1; i >=0; i--)
            {
	            var e = Get.CurRoom.EdgeManager.Edges[i];
	            // Only plane edges whose Left side is this surface are compared; their corners are
	            // cast to PlaneCornerEdge to read 2D locations on the surface.
	            if (e.Profile is PlaneEdgeProfile && e.Left == planeSurface)
	            {
		            var start = ((PlaneCornerEdge)e.Start).LocationOnSurface;
		            var end = ((PlaneCornerEdge)e.End).LocationOnSurface;
					foreach (var face in facesCollection.Faces)
					{
						// An edge matches a face when its start and end coincide with the face's
						// end points within 0.01, in either direction. A matched edge is removed
						// once, and the face loop then stops.
						if (!face.StartPoint.Equals(start, 0.01) ||
						    !face.EndPoint.Equals(end, 0.01))
						{
							if(!face.StartPoint.Equals(end, 0.01))
								continue;
							if (!face.EndPoint.Equals(start, 0.01))
								continue;
						}
						res.Add(new RemoveEdgeCommand(e).InvokeWithUndo(true));
						break;
					}
	            }
            }

			// The border command is added last, after any edge removals, inside the same
			// cumulative command.
			res.Add(new PlaneEdgeBorderCommand(Description, param, planeSurface, _edgeObject, false).InvokeWithUndo(true));

            return res;
        }

        /// <summary>
        /// Gets the border path and checks if border's type is ConnectionRegion. 
        /// If so, make sure that the path is the same with the border on the other side.
        /// </summary>
        /// <param name="r"> the region that is going to take the border </param>
        /// <param name="path"> the original path of the border </param>
        /// <returns></returns>
        private GeneralPath CheckBorderPath(Region r, GeneralPath path)
        {
            // Other region kinds, and connection regions whose opposite side is not part of a
            // mural, get their path back unchanged.
            if (!(r is ConnectionRegion))
                return path;

            var s = (PlaneSurface)r.Surface;
            var constr = ((ConnectionRegion)_mainR).Opposite?.Surface?.Construction;
            if (!(constr is Mural))
                return path;

            var mainNormal = s.GlobalPlane.Normal;

            //κoitάμε το path
            var lineCollection = ShapeTools.CreateLinesFromShape(path,AffineTransform.Empty,5);
            
            lineCollection.RemoveAt(lineCollection.Count-1);
            var foundLines = new List<Tuple<PlaneSurface,Line2D>>();
            foreach (var f in ((Mural)constr).AllFaces)
            {
                // Only the mural's other faces whose fill is tiled and whose surface is planar are
                // considered.
                if (f.Surface == s || !(((FilledRegion)f.Surface.MainRegion).FillRegion is TiledRegion))
                    continue;
                if( !(f.Surface is PlaneSurface surface) )
                    continue;
                
                // The absolute dot products of the face's X and Y axes with this surface's normal
                // reach 1 only when one of those axes is parallel to the normal, so only faces
                // standing perpendicular to this surface pass.
                var oldProjection = Math.Abs(surface.GlobalPlane.OrtX * mainNormal);
                var newProjection = Math.Abs(surface.GlobalPlane.OrtY * mainNormal);
                if (Math.Abs(oldProjection - 1) >=1e-5 && Math.Abs(newProjection - 1)>=1e-5) continue;
                
                s.Project(surface.MainRegion.FillRegion.Area, surface, true);

                // The first outline line of the face whose end points both survive projection onto
                // this surface and back to 3D within a distance of 1 lies in this plane. Its
                // projected 2D form is recorded with the face.
                foreach (var l in ShapeTools.CreateLinesFromShape(surface.MainRegion.FullArea, AffineTransform.Empty, 5))
                {
                    var p1 = surface.TransformTo3D(l.GetP1());
                    var pr1 = s.Project(p1);
                    var tr1 = s.TransformTo3D(pr1);
                    if (tr1.Distance(p1) > 1) continue;
                    
                    p1 = surface.TransformTo3D(l.GetP2());
                    var pr2 = s.Project(p1);
                    var tr2 = s.TransformTo3D(pr2);
                    if (tr2.Distance(p1) > 1) continue;

                    foundLines.Add(new Tuple<PlaneSurface, Line2D>(surface, new Line2D(pr1,pr2)));
                    break;
                }
            }

            // Each path line is paired with a result line that is either the same line or one
            // offset by tile thickness.
            var finalLines = ExecuteIntersections(lineCollection, foundLines);
            
            for(var i = 0;i<finalLines.Count;i++)
            {
                //παίρνω το προηγούμενο στοιχείο σαν να ήταν κυκλικό
                var previousIndex = i == 0 ? finalLines.Count - 1 : i - 1; 

                var previousLine = finalLines[previousIndex].Item1;
                var currentLine = finalLines[i].Item1;

                var previousLineEnd = previousLine.GetP2();
                var currentLineStart = currentLine.GetP1();
                // Pairs where neither line was changed are left alone. Where the previous end
                // meets the current start within 0.01, both result lines are cut or extended to
                // their crossing point so the offset sides stay joined. For example, if a square's
                // right side moves inward by 2, the top and bottom sides then end on the moved
                // line.
                if (finalLines[previousIndex].Item1 == finalLines[previousIndex].Item2 &&
                    finalLines[i].Item1 == finalLines[i].Item2)
                    continue;
                if (!currentLineStart.Equals(previousLineEnd, 0.01)) continue;
                {
                    var sp = finalLines[previousIndex].Item2.CalculateCrossPoint(finalLines[i].Item2);
                    finalLines[previousIndex].Item2.SetP2(sp);
                    finalLines[i].Item2.SetP1(sp);
                }
            }

            path = new GeneralPath();
            foreach (var l in finalLines)
            {
                path.Append(l.Item2,true);
            }

            path.ClosePath();
            return path;
        }

        /// <summary>
        /// find the intersection point for lines creates the final line collection
        /// </summary>
        /// <param name="lineCollection"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        private List<Tuple<Line2D,Line2D>> ExecuteIntersections(Line2DCollection lineCollection,List<Tuple<PlaneSurface,Line2D>> prms)
        {
            const double precision = 0.01;
            var finalResult = new List<Tuple<Line2D, Line2D>>();
            foreach (var l in lineCollection)
            {
                bool found = false;
                var p1 = l.GetP1();
                var p2 = l.GetP2();
                // A found line matches a path line when its end points coincide with the path
                // line's, in either order, within precision.
                for (var i = 0; i < prms.Count; i++)
                {
                    var p3 = prms[i].Item2.GetP1();
                    var p4 = prms[i].Item2.GetP2();
                    if (!(p3.Equals(p1,precision) && p4.Equals(p2,precision)) &&
                        !(p3.Equals(p2,precision) && p4.Equals(p1,precision))) continue;
                    
                    
                    // The unit normal of the path line gives the offset direction.
                    var originalLine = new Vector2D(p1,p2);
                    var originalNormalLine = originalLine.Normal();
                    originalNormalLine.Normalize();
                    
                    // A tiled face with a tiling schema moves the line against the normal by the
                    // main tile's thickness; a thickness of 2 shifts both end points by -2 times
                    // the unit normal. Other faces pair the line with itself.
                    if (prms[i].Item1.MainRegion.FillRegion is TiledRegion region && region.TilingSchema!=null)
                    {
                        var delt = (-1.0)*region.TilingSchema.MainTile.Thickness*originalNormalLine;
                        finalResult.Add(new Tuple<Line2D, Line2D>(l, new Line2D(p1+delt, p2+delt)));
                    }
                    else
                    {
                        finalResult.Add(new Tuple<Line2D,Line2D>(l,l));
                    }
					// Removing the match means each found line is used for at most one path line.
					prms.RemoveAt(i);
                    found = true;
                    break;
                }

                // Unmatched path lines are paired with themselves, so the result holds one pair
                // per input line, in input order.
                if (!found)
                {
                    finalResult.Add(new Tuple<Line2D, Line2D>(l,l));
                }
            }

            return finalResult;
        }

        /// <summary>
        /// gets the suggested creation type
        /// </summary>
        /// <param name="r"></param>
        /// <param name="outer"></param>
        /// <returns></returns>
        private BorderTools.CreatingTypes GetCreatingType(Region r,bool outer)
        {
            // A connection region reverses the main-region rule: subtract when outer, add
            // otherwise.
            if (r is ConnectionRegion)
            {
                return outer?BorderTools.CreatingTypes.SUBTRACT:BorderTools.CreatingTypes.ADD;
            }
            
            if(r is MainRegion) 
                return outer?BorderTools.CreatingTypes.ADD:BorderTools.CreatingTypes.SUBTRACT;

            // Any other region follows the main-region rule: add when outer, subtract otherwise.
            var defaultCreatingType = outer ? BorderTools.CreatingTypes.ADD : BorderTools.CreatingTypes.SUBTRACT;
            if (r is TiledRegion && r is ConnectionRegion)
                defaultCreatingType = defaultCreatingType == BorderTools.CreatingTypes.ADD
                    ? BorderTools.CreatingTypes.SUBTRACT
                    : BorderTools.CreatingTypes.ADD;

            return defaultCreatingType;
        }


        /// <summary>
        /// Reports whether both end points lie within a distance of 1 of one and the same shape. An
        /// empty list always gives false, which is how a main region keeps every segment.
        /// </summary>
        private bool CheckShapesGeom(List<Shape> shapes, Point2D p1, Point2D p2)
        {
            foreach (var s in shapes)
            {
                if (s.GetDistanceFromPoint(p1) < 1 &&
                    s.GetDistanceFromPoint(p2) < 1)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// creates a new edge object from a line
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="l"></param>
        /// <param name="selectIt"></param>
        /// <returns></returns>
        private Edge Create(PlaneSurface plane, Line2D l, bool selectIt)
        {
			var p1 = l.GetP1();
			var p2 = l.GetP2();

			var room = Get.CurRoom;
			var s = room.EdgeManager.GetCornerEdge(plane, p1, _edgeObject);
			var e = Get.CurRoom.EdgeManager.GetCornerEdge(plane, p2, _edgeObject);

			var newEdge = new Edge(s, e, new PlaneEdgeProfile(_edgeObject), null) {Length = l.Length, StartDistance = 0};

			var cornersShared = s.Edges.Count >= 2 || !(e.Edges.Count < 2);
			var edgExt = room.EdgeManager.Edges.ExistsEdgeWithCorners(s, e);
			if(!cornersShared && !edgExt) 
				room.EdgeManager.Edges.Add(newEdge);

			room.EdgeManager.Edges.DeselectAll();

			if (selectIt)
				EdgeCommander2.SelectedEdge = newEdge;
			RoomCommand.InvalidateEdge(newEdge, ChangeAspect.Alignment);            
			return newEdge;	
		}
    }
}
