/*
 * Rebuilds automatic edges for a room: it first clears the auto-created edges, then, for each
 * visible plane surface holding both textured and tiled content, traces the straight borders of
 * each region of one kind against regions of the other kind and creates edge borders along the
 * stretches found inside them. The reverses of the clear and of every border creation are gathered
 * into one UndoCumulativeCommand. GetRegionsByType supplies the region lists, GetOverlapByRegion
 * clips single borders, and CreateEdgesBySplittingArea chooses between one closed edge path and
 * separate line edges and picks their corner style.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using CornerTypes = Priteza.Geom2D.Shapes.BorderTools.CornerTypes;
using CreatingTypes = Priteza.Geom2D.Shapes.BorderTools.CreatingTypes;

namespace ApertureCommands
{
    internal class CreateEdgeCommand4 : RoomCommand
    {
        private EdgeObject _edgeObject = null;

        public CreateEdgeCommand4(EdgeObject edgeObject = null)
        {
            Description = CommandsStrings.CREATE_EDGE;
            _edgeObject = edgeObject;
        }

        public override Command BuildCommand(Room walterRoom)
        {
            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);

            // The clear runs before any creation, so edges made below are never removed by it, and
            // its reverse is inserted first into the undo list.
            Command clearAllEdgesCommand = new ClearAllEdgesCommand().InvokeWithUndo(true);
            if (clearAllEdgesCommand != null && clearAllEdgesCommand != Command.DoNothing)
            {
                undoCommand.Insert(clearAllEdgesCommand);
            }

            AutocreateEdges(walterRoom, undoCommand);

            return undoCommand.Commands != null && undoCommand.Commands.Count > 0 ? undoCommand : Command.DoNothing;
        }

        /// <summary>
        /// Splits the surface's cosmetic regions into textured and tiled lists. Regions whose fill is
        /// hidden and regions with a null or empty area are left out of both.
        /// </summary>
        private (List<Region> TexturedRegions, List<Region> TiledRegions) GetRegionsByType(Surface surface)
        {
            List<Region> texturedRegions = new List<Region>();
            List<Region> tiledRegions = new List<Region>();
            foreach (Region region in surface.MainRegion.CosmeticRegions)
            {
                FilledRegion filledRegion = region as FilledRegion;
                if (filledRegion != null) 
                {
                    Region filRegion = filledRegion.FillRegion;
                    if (filRegion != null && filRegion.IsHidden)
                    {
                        continue;
                    } 
                }
                Area regionArea = region.Area;
                if (regionArea != null && !regionArea.IsEmpty())
                {
                    if (region is TexturedRegion)
                    {
                        texturedRegions.Add(region);    
                    }
                    else if (region is TiledRegion)
                    {
                        tiledRegions.Add(region);
                    }
                }
            }
            return (texturedRegions, tiledRegions);
        }

        /// <summary>
        /// Returns the part of border whose probe points fall in region: the border instance itself
        /// when both ends probe inside, a new Line2D from the inside endpoint to the crossing point
        /// when only one does, and null when neither does or the piece is shorter than maxDistance.
        /// Callers compare the result to border by reference to tell a full match from a partial
        /// one.
        /// </summary>
        private Line2D GetOverlapByRegion(Region region, Line2D border, Vector2D inVector, Vector2D normalVector)
        {
            Point2D P1 = border.GetP1();
            Point2D P2 = border.GetP2();

            double maxDistance = 10;
            double tolerance = 3;//if the intersection with the filled region is lower than this value, lines that are on the edge will mess up the generation

            // Each probe moves tolerance units along the border away from its end and tolerance
            // units against normalVector, so the sign of normalVector picks the side tested;
            // callers pass only borders of at least 10 units, so the two probes never pass each
            // other.
            Point2D Po1 = P1 + inVector * tolerance - tolerance * normalVector;//offset to the inside
            Point2D Po2 = P2 - inVector * tolerance - tolerance * normalVector;

            if (region.Area.Contains(Po1))
            {

                if (region.Area.Contains(Po2))
                {
                    return border;
                }

                Point2D temp3 = Po1;
                Point2D temp4 = Po2;
                // Bisection between the inside and outside probes keeps the half that straddles
                // the region border and stops once two successive midpoints are within 1 unit; for
                // probes 100 units apart the steps shrink 50, 25, 12.5 and so on, about seven
                // steps. If the probes start within 1 unit, the loop never runs and temp4 stays at
                // the outside probe.
                while (!temp3.Equals(temp4, 1))
                {
                    temp3 = temp4;
                    temp4 = Point2D.GetMiddlePoint(Po1, Po2);

                    if (region.Area.Contains(temp4))
                    {
                        Po1 = temp4;
                    }
                    else
                    {
                        Po2 = temp4;
                    }
                }
                // The piece runs from the unshifted endpoint P1 to the crossing point, which
                // itself lies tolerance units off the border line against normalVector.
                if (P1.Distance(temp4) < maxDistance)
                {
                    return null;
                }
                return new Line2D(P1, temp4);

            }
            else if (region.Area.Contains(Po2))
            {

                Point2D temp3 = Po2;
                Point2D temp4 = Po1;
                while (!temp3.Equals(temp4, 1))
                {
                    temp3 = temp4;
                    temp4 = Point2D.GetMiddlePoint(Po1, Po2);

                    if (region.Area.Contains(temp4))
                    {
                        Po2 = temp4;
                    }
                    else
                    {
                        Po1 = temp4;
                    }
                }
                if (P2.Distance(temp4) < maxDistance)
                {
                    return null;
                }
                return new Line2D(temp4, P2);
            }

            return null;
        }

        private void AutocreateEdges(Room room, UndoCumulativeCommand undoCommand)
        {
            // Edge object fallback order: the one passed to the constructor, then the last one
            // selected from the database, then the one named by the user's edge profile setting;
            // with none, nothing is created.
            EdgeObject edgeObject = _edgeObject;
            if (edgeObject == null)
            {
                edgeObject = EdgeCommander2.LastSelectedEdgeObjectFromDB;
            }
            if (edgeObject == null)
            {
                edgeObject = EdgeDBManager.GetEdgeObjectByID(PritezaSettings.CurrentUserSettings.EdgeProfileId);
            }
            if (edgeObject == null)
            {
                return;
            }

            foreach (Surface surface in room.AllSurfaces)
            {
                if (!surface.MainRegion.IsHidden)
                {
                    PlaneSurface planeSurface = surface as PlaneSurface;
                    if (planeSurface != null)
                    {
                        var surfaceRegions = GetRegionsByType(planeSurface);
                        if (surfaceRegions.TexturedRegions.Count == 0 && surfaceRegions.TiledRegions.Count == 0)
                        {
                            continue;
                        }

                        TiledRegion tiledRegion = planeSurface.MainRegion.FillRegion as TiledRegion;
                        TexturedRegion texturedRegion = planeSurface.MainRegion.FillRegion as TexturedRegion;

                        // A surface continues only when it has both a textured source and a tiled
                        // source, each being either the main fill or a cosmetic region; e.g. a
                        // tiled main fill with only tiled cosmetic regions is skipped here.
                        if (texturedRegion == null && surfaceRegions.TexturedRegions.Count == 0)
                        {
                            continue;
                        }

                        if (tiledRegion == null && surfaceRegions.TiledRegions.Count == 0)
                        {
                            continue;
                        }

                        Area filledRegionArea = planeSurface.MainRegion.FillRegion?.Area;
                        // A main fill under 50 area units counts as absent; with both types then
                        // null, neither branch below runs and the surface gets no edges.
                        if (filledRegionArea != null && filledRegionArea.CalculateArea() < 50)
                        {
                            texturedRegion = null;
                            tiledRegion = null;
                        }

                        //Main region is tiled region, sum area of each textured region 
                        if (tiledRegion != null && surfaceRegions.TexturedRegions.Count > 0)
                        {
                            // Each textured cosmetic region is traced against the tiled main fill
                            // first and the tiled cosmetic regions second; the else branch swaps
                            // the roles for a textured main fill.
                            foreach (Region textureRegion in surfaceRegions.TexturedRegions)
                            {
                                CreateEdgesBySplittingArea(undoCommand, textureRegion, tiledRegion, surfaceRegions.TiledRegions, planeSurface, edgeObject);
                            }
                        }
                        //Main region is textured region, sum area of each tiled region
                        else if (texturedRegion != null && surfaceRegions.TiledRegions.Count > 0)
                        {
                            foreach (Region tilRegion in surfaceRegions.TiledRegions)
                            {
                                CreateEdgesBySplittingArea(undoCommand, tilRegion, texturedRegion, surfaceRegions.TexturedRegions, planeSurface, edgeObject);
                            }
                        }
                    }
                }
            }
        }

        /*
         * Creates an edge for the border region that is checked to not be a overlap with the secondary region.
         */
        private void CreateEdgesBySplittingArea(UndoCumulativeCommand undoCommand, Region borderRegion, Region secondaryRegion, List<Region> secondaryRegions, PlaneSurface surface, EdgeObject edgeObject)
        {
            if (borderRegion.Area == null)
            {
                return;
            }

            // The index i of each separated part later selects the probe side and the corner
            // style, with the last part treated differently.
            List<Area> areas = AreaTools.SeparateArea(borderRegion.Area);
            if (areas.Count == 0)
            {
                areas.Add(borderRegion.Area); // at least 1 polygon must be added => no splitting was possible
            }

            for (int i = 0; i < areas.Count; i++)
            {
                List<Shape> splittedShapes = ShapeTools.GetSeparatedShapes(areas[i]);
                // requiresSeparateEdges stays true only while every piece of this part is a line
                // of at least 10 units whose full length was matched; when it is true and there
                // are more than two matches, the matches are joined into one closed path,
                // otherwise each becomes its own edge.
                bool requiresSeparateEdges = true;
                List<ShapePart> remainingBorders = new List<ShapePart>();

                foreach (Shape shape in splittedShapes)
                {
                    Line2D border = shape as Line2D;
                    if (border == null) 
                    {
                        //there is a non-straight line in the border => need to draw separate lines, not multiple lines into one edge
                        requiresSeparateEdges = false;
                        continue;
                    }

                    Point2D P1 = border.GetP1();
                    Point2D P2 = border.GetP2();
                    Vector2D inVector = new Vector2D(P1, P2);

                    inVector.Normalize();
                    Vector2D normalVector = inVector.Normal();

                    // Dropping lines under 10 units also keeps GetOverlapByRegion's 3-unit probes
                    // from crossing.
                    if (P1.Distance(P2) < 10)
                    {
                        requiresSeparateEdges = false;
                        continue;
                    }
                    Line2D overlapBorder = null;
                    if (secondaryRegion != null)
                    {
                        overlapBorder = GetOverlapByRegion(secondaryRegion, border, inVector, normalVector);
                    }

                    // Cosmetic secondary regions are probed with +normal for the last part and
                    // with −normal for earlier parts, while the main secondary region is always
                    // probed with +normal.
                    int k = i == areas.Count - 1 ? 1 : -1;

                    if (overlapBorder != null)
                    {
                        remainingBorders.Add(overlapBorder);
                        // A clipped piece is a new Line2D, so only a full match keeps the
                        // joined-path option.
                        if (overlapBorder != border)
                        {
                            requiresSeparateEdges = false;
                        }

                    }
                    else
                    {
                        foreach (Region otherRegion in secondaryRegions)
                        {
                            // Only the first cosmetic region with any match is used; later ones
                            // are not tried for this line.
                            overlapBorder = GetOverlapByRegion(otherRegion, border, inVector, k * normalVector);

                            if (overlapBorder != null)
                            {
                                remainingBorders.Add(overlapBorder);
                                if (overlapBorder == border)
                                {
                                    break;
                                }
                                else
                                {
                                    requiresSeparateEdges = false;
                                    break;
                                }
                            }
                        }
                    }

                    //Eine border erzeugt, die komplett in einer Fläche liegt
                    if (requiresSeparateEdges && !remainingBorders.Contains(border))
                    {
                        requiresSeparateEdges = false;
                    }
                }

                // A textured region gets Mitered only when joined and on the last part; a tiled
                // region gets Mitered except when joined and on the last part, where it keeps
                // Round.
                CreatingTypes cornerTypes = CreatingTypes.Round; //default creating type
                if (requiresSeparateEdges && borderRegion is TexturedRegion && i == areas.Count - 1)
                {
                    cornerTypes = CreatingTypes.Mitered;
                }
                if (requiresSeparateEdges && borderRegion is TiledRegion && i < areas.Count - 1) 
                {
                    cornerTypes = CreatingTypes.Mitered;
                } 
                else if (!requiresSeparateEdges && borderRegion is TiledRegion) 
                {
                    cornerTypes = CreatingTypes.Mitered;
                }
                JointSettings jointSettings = JointSelector.CreateJointSettings();
                // The closed path relies on the matches following each other end to start: it
                // moves to the first match's P1, draws to each match's P2 and closes back, so the
                // four sides of a rectangle give one closed edge.
                if (requiresSeparateEdges && remainingBorders.Count > 2)
                {
                    GeneralPath path = new GeneralPath();
                    path.MoveTo(remainingBorders[0].GetP1());
                    for (int index = 0; index < remainingBorders.Count; index++)
                    {
                        path.LineTo(remainingBorders[index].GetP2());
                    }
                    path.ClosePath();
                    BorderCreationParams creationParams = new BorderCreationParams(path, CornerTypes.Sharp, cornerTypes, true, true, surface.Reversed, jointSettings, null, null);
                    Command command = new PlaneEdgeBorderCommand(CommandsStrings.CREATE_EDGE, creationParams, surface, edgeObject, true).InvokeWithUndo(true);
                    if (command != null && command != Command.DoNothing)
                    {
                        undoCommand.Insert(command);
                    }
                }
                else if (remainingBorders.Count > 0)
                {
                    // Otherwise each match, full or clipped, becomes a single-line edge border
                    // with the same corner style and joint settings.
                    foreach (ShapePart border in remainingBorders)
                    {
                        BorderCreationParams creationParams = new BorderCreationParams(new GeneralPath(new Line2D(border.GetP1(), border.GetP2())), CornerTypes.Sharp, cornerTypes, false, true, surface.Reversed, jointSettings, null, null);
                        Command command = new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, creationParams, surface, edgeObject, false, true).InvokeWithUndo(true);
                        if (command != null && command != Command.DoNothing)
                        {
                            undoCommand.Insert(command);
                        }
                    }
                }

            }
        }

    }
}
