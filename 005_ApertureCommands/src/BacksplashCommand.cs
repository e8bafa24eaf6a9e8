/*
 * Builds kitchen backsplash regions on wall faces and issues them as one undoable command.
 * DoCommand first picks the faces: either every sink in the current room, or the faces found from
 * a given room object, a given face list, or both. It projects each sink's width edge onto its
 * face, deletes the kitchen BIS regions already on those faces, and chains touching sink segments
 * of a face into runs. Each run is traced into a closed outline whose lower edge follows the sink
 * tops; its upper edge follows the back-wall objects on that face, or sits a fixed offset above
 * the tallest sink when the face has none. The static helpers and DoCommand return null or do
 * nothing unless the current document enables kitchen backsplash regions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Geom3D;

using IDMWorktopObject = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
using RegionTypes = Priteza.Datamodel.Regions.RegionTypes;
using IDMObject = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject;
using IDMTypeKeyClass = Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeyClass;
using VisibleRegion = Priteza.Datamodel.Regions.VisibleRegion;
using WallTileBoardRegion = Priteza.Datamodel.Regions.WallTileBoardRegion;

namespace ApertureCommands
{
    public class BacksplashCommand : RegionCommandBase3
    {
        #region Variables

        /// <summary>
        /// Anchor object whose connected wall faces, found by GetConnectedFaces, are used by
        /// DoCommand. It is null in whole-room mode.
        /// </summary>
        private RoomObject roomObject;
        /// <summary>
        /// Extra faces supplied by the caller. DoCommand merges them with the anchor's faces, or
        /// uses them alone when no anchor is set.
        /// </summary>
        private List<ConstructionFace> faces;
        /// <summary>
        /// True only after the description-only constructor. Sinks are then searched against any
        /// face of the current room instead of a face list, and an empty face list does not stop
        /// the command.
        /// </summary>
        private bool useWholeRoom;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public BacksplashCommand(string description) : base(description)
        {
            // Whole-room mode: there is no anchor and no face list, so DoCommand relies on
            // GetSinkSegments over the current room.
            this.useWholeRoom = true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BacksplashCommand(string description, RoomObject roomObject) : this(description)
        {
            // Chains to the description constructor, so useWholeRoom is first set true and then
            // switched off here.
            this.roomObject = roomObject;
            this.useWholeRoom = false;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BacksplashCommand(string description, List<ConstructionFace> faces, RoomObject roomObject) : this(description, roomObject)
        {
            // The anchor's own faces are still looked up in DoCommand; these faces are appended to
            // them, skipping duplicates.
            this.faces = faces;
            this.useWholeRoom = false;
        }
        #endregion

        /// <summary>
        /// Returns the first room object of the group, in the group's own order, whose IDM object
        /// is a back-wall object or a sink. Null for a null group, a missing document, a disabled
        /// backsplash setting, or when no object qualifies.
        /// </summary>
        public static RoomObject FindBacksplashRoomObject(GroupObject group)
        {
            if (group == null)
                return null;

            if (Get.Document == null || !Get.Document.CreateKitchenBacksplashRegion)
                return null;

            foreach (var ro in group.RoomObjects)
            {
                // The null-conditional chain skips objects lacking sanitary data, IDM data or an
                // IDM object. The null test below is required because IsBackWallObject reads
                // BaseType without a check.
                IDMObject obj = ro.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (obj != null)
                {
                    if (IsBackWallObject(obj))
                        return ro;

                    if (IsSink(obj))
                        return ro;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the one or two wall faces that GetConnectedFaces finds for the object. Returns
        /// null when the backsplash setting is off or no face is connected.
        /// </summary>
        public static List<ConstructionFace> GetBacksplashFaces(RoomObject roomObject)
        {
            if (Get.Document == null || !Get.Document.CreateKitchenBacksplashRegion)
                return null;

            return GetConnectedFaces(roomObject);
        }

        #region Method
        /// <summary>
        /// Returns Command.DoNothing when the setting is off, or when a face-based call ends up
        /// with no faces. Returns only the executed deletions when no sink segment is found.
        /// Otherwise returns delRegionCommand, which holds the deletions and the creations.
        /// </summary>
        protected override Command DoCommand()
        {
            if (Get.Document == null || !Get.Document.CreateKitchenBacksplashRegion)
                return Command.DoNothing;

            List<ConstructionFace> cfs = null;
            if (this.roomObject != null)
            {
                cfs = GetConnectedFaces(this.roomObject);
                // An anchor that touches no face, with no supplied faces, leaves nothing to work
                // on.
                if (cfs == null && this.faces == null)
                    return Command.DoNothing;

                if (this.faces != null)
                {
                    if (cfs == null)
                        cfs = this.faces;
                    else
                    {
                        // GetConnectedFaces builds a new list on each call, so appending here
                        // leaves this.faces unchanged; Contains keeps a face from being processed
                        // twice.
                        foreach (var cf in this.faces)
                        {
                            if (!cfs.Contains(cf))
                                cfs.Add(cf);
                        }
                    }
                }
            }
            else if (this.faces != null)
                cfs = this.faces;

            // In whole-room mode cfs may stay null; it is rebuilt later from the faces that carry
            // sink segments.
            if (!this.useWholeRoom)
            {
                if (cfs == null || cfs.Count == 0)
                    return Command.DoNothing;
            }

            // Maps each face to pairs of (sink object, sink edge projected onto the face).
            // Whole-room mode accepts any face connected to a sink; the other modes accept only
            // faces in cfs.
            var faceRegionDict = this.useWholeRoom ? GetSinkSegments() : GetSinkSegmentsOnFaces(cfs);

            // Collects the deletions, which are executed right away, and at the end the executed
            // creations, so one undo reverts both.
            var delRegionCommand = new UndoCumulativeCommand(this);

            // Delete after define regions
            var regions = GetKitchenRegions(cfs ?? faceRegionDict.Keys.ToList());
            // regions keeps the kitchen regions being deleted, per face; the loop below reads it
            // to copy tiling settings onto the replacement. It is null when no face had kitchen
            // regions.
            var delCommand = CreateDeleteCommand(regions);
            if (delCommand != null && delCommand.Commands.Count > 0)
                delRegionCommand.Add(delCommand.InvokeWithUndo(true));

            // No sink lies on the chosen faces, so only the removal of old kitchen regions, if
            // any, is returned.
            if (faceRegionDict.Count == 0)
            {
                return delRegionCommand.Commands.Count > 0 ? delRegionCommand : Command.DoNothing;
            }

            if (cfs == null)
            {
                // In whole-room mode the faces that carry sink segments become the face list,
                // which GetBackWallSegments enumerates.
                cfs = new List<ConstructionFace>();
                foreach (var kv in faceRegionDict)
                    cfs.Add(kv.Key);
            }

            // Turns each face's segments into runs of touching segments. This empties the lists
            // held in faceRegionDict, so those lists cannot be read for segments afterwards.
            var restrPoints = GroupConnectedSegments(faceRegionDict);
            var cmd = new CumulativeCommand(Description);

            if (restrPoints.Count == 0)
            {
                return delRegionCommand.Commands.Count > 0 ? delRegionCommand : Command.DoNothing;
            }

            // Back-wall objects on the same faces, reduced to (segment, height) pairs per face;
            // these bound the top of each outline.
            var regionObjDict = GetBackWallSegments(cfs);
            var regionObjDictC = MergeBackWallSegments(regionObjDict);

            // Loop faces
            foreach (var restrPts in restrPoints)
            {
                // The outline starts at the first segment's start point, at the top of its sink
                // (global mounting height plus IDM height). toH later holds the tallest sink top
                // of the run, and curH the height of the current lower edge.
                var fromPt = restrPts.Item2[0].Item2.P1;
                var toPt = restrPts.Item2[0].Item2.P2;
                var h = restrPts.Item2[0].Item1.SanitaryObject.GetIDMObjectData().IDMObject.Height;
                var toH = restrPts.Item2[0].Item1.GlobalMountingHeight + h;
                var curH = toH;

                // Points are 3D (a position in the face plane plus a height) projected into the
                // surface's 2D coordinates, so the path shares the space of the surface's regions.
                var gp = new GeneralPath();
                var p1 = restrPts.Item1.Surface.Project(new Point3D(fromPt, curH));
                gp.MoveTo(p1);

                // Loop points
                for (int i = 1; i < restrPts.Item2.Count; i++)
                {
                    // A sink whose top differs from curH by less than 1 only lengthens the current
                    // stretch. Example: with curH 900, a next top of 900.4 just moves toPt to that
                    // sink's end. A next top of 1050 draws to the old end at 900, rises to 1050 at
                    // the next segment's start, and continues from there.
                    var newH = restrPts.Item2[i].Item1.GlobalMountingHeight + restrPts.Item2[i].Item1.SanitaryObject.GetIDMObjectData().IDMObject.Height;
                    // Avoid a small step
                    if (Math.Abs(newH - curH) < 1)
                    {
                        toPt = restrPts.Item2[i].Item2.P2;
                    }
                    else
                    {
                        // toH only grows, so the fixed-offset top below clears the tallest sink of
                        // the run.
                        if (newH > toH) toH = newH;
                        var p2 = restrPts.Item1.Surface.Project(new Point3D(toPt, curH));
                        gp.LineTo(p2);
                        curH = newH;
                        gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(restrPts.Item2[i].Item2.P1, curH)));
                        toPt = restrPts.Item2[i].Item2.P2;
                    }
                }

                // Finishes the lower edge at the end of the last segment, at the height of the
                // last step.
                gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(toPt, curH)));
                if (regionObjDictC == null || !regionObjDictC.ContainsKey(restrPts.Item1))
                {
                    // No back-wall data on this face: the top is a straight edge 559 above the
                    // tallest sink top, drawn from the run's end back to its start. Example: a
                    // tallest top of 900 puts the top edge at 1459.
                    var h1 = toH + 559;
                    var sp = restrPts.Item1.Surface.Project(new Point3D(fromPt, h1));
                    var ep = restrPts.Item1.Surface.Project(new Point3D(toPt, h1));

                    gp.LineTo(ep);
                    gp.LineTo(sp);
                    gp.ClosePath();
                }
                else
                {
                    // list holds the merged back-wall (segment, height) pairs of this face.
                    // direction is the face direction used in the dot-product tests below.
                    var list = regionObjDictC[restrPts.Item1];
                    var direction = restrPts.Item1.GlobalDirection;
                    var isContinue = true;
                    var isCreateH = true;
                    // Fallback top height, used when no segment sets one.
                    var hh = list[0].Item2;
                    var isBreakLoop = false;

                    var n1 = list.Count;
                    // Walks the upper edge from the run's end back toward fromPt, one back-wall
                    // segment at a time. isContinue means fromPt has not been reached yet.
                    // isBreakLoop stays true only when a pass found no spanning segment; that ends
                    // the walk after the nearest-segment fallback.
                    while (isContinue && !isBreakLoop)
                    {
                        isBreakLoop = true;
                        for (int i = 0; i < n1; i++)
                        {
                            // A segment is taken only when, measured along direction from toPt's
                            // projection, its P1 and P2 give dot products of opposite sign, with
                            // P1's not within 1E-06 of zero. Otherwise the next segment is tried.
                            var pj = list[i].Item1.Project(toPt);
                            var t1 = new Vector2D(pj, list[i].Item1.P1) * direction;
                            if (t1 >= 0 || Math.Abs(t1) < 1E-06 || new Vector2D(pj, list[i].Item1.P2) * direction < 0)
                                continue;

                            // Rises at toPt to the segment's height, then tests whether the same
                            // segment also covers fromPt.
                            gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(toPt, list[i].Item2)));
                            isContinue = false;
                            pj = list[i].Item1.Project(fromPt);
                            hh = list[i].Item2;
                            // When the sign test puts the segment's P1 at or past fromPt, the top
                            // runs at that height straight to fromPt and the path is closed here.
                            // isCreateH = false then skips the closing steps after the loop.
                            if (new Vector2D(pj, list[i].Item1.P1) * direction <= 0)
                            {
                                gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(fromPt,
                                        list[i].Item2)));
                                gp.ClosePath();
                                isCreateH = false;
                                break;
                            }
                            else
                            {
                                // Otherwise the top follows the segment to its P1, which becomes
                                // toPt for the next pass.
                                gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(list[i].Item1.P1, list[i].Item2)));
                                toPt = list[i].Item1.P1;
                                isContinue = true;
                                isBreakLoop = false;
                                break;
                            }
                        }

                        if (isContinue && isBreakLoop)
                        {
                            // No segment spans toPt, so the segment whose P2
                            // FindNearestSegmentIndex picks sets the height, unless toPt already
                            // equals its P1. Depending on the sign test of fromPt against that
                            // segment's P1, the walk either continues from P1 or ends and is
                            // closed at hh below.
                            var k = FindNearestSegmentIndex(toPt, list);
                            if (k >= 0 && !(toPt.Equals(list[k].Item1.P1)))
                            {
                                gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(toPt, list[k].Item2)));
                                isContinue = false;
                                hh = list[k].Item2;
                                if (new Vector2D(list[k].Item1.Project(fromPt), list[k].Item1.P1) *
                                    list[k].Item1.Vector > 0)
                                {
                                    gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(list[k].Item1.P1, list[k].Item2)));
                                    toPt = list[k].Item1.P1;
                                    isContinue = true;
                                    isBreakLoop = false;
                                }
                            }

                        }
                    }


                    if (isContinue)
                    {
                        // The last pass set no new height: rise at toPt to hh, which is the last
                        // height picked or the first entry's height, then run across to fromPt and
                        // close.
                        gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(toPt, hh)));
                        gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(fromPt, hh)));
                        gp.ClosePath();
                    }
                    else if (isCreateH)
                    {
                        // The upper edge has already risen at toPt, so only the run to fromPt and
                        // the close remain.
                        gp.LineTo(restrPts.Item1.Surface.Project(new Point3D(fromPt, hh)));
                        gp.ClosePath();
                    }
                }

                // Check regions of faces
                // The first case: the face has regions by customer, we only update its borders
                if (regions != null && regions.ContainsKey(restrPts.Item1))
                {
                    // The face had kitchen regions: if the matched one is tiled, its tiling is
                    // reused for the new area and the loop moves on. Otherwise control falls
                    // through to a new region.
                    var tile = CreateTiledRegion(restrPts.Item1, new Area(gp), regions[restrPts.Item1]);
                    // Keep the region of face
                    if (tile != null)
                    {
                        cmd.Add(new AddRegionCommand(restrPts.Item1.Surface, tile, false));
                        continue;
                    }
                }

                // The second case: the face has no region or doesn't have the neccessary regions, we need to assign a new different region for it
                cmd.Add(new CreateRegionCommand(new Area(gp), restrPts.Item1.Surface, ViewModes.ViewModeKitchenRegion, RegionAllocationTypes.KitchenBISRegion));
            }

            // The creations are executed and placed in the same cumulative command as the
            // deletions, so the returned command carries both.
            delRegionCommand.Insert(cmd.InvokeWithUndo(true));
            return delRegionCommand;
        }

        /// <summary>
        /// Builds the replacement tiled region for area a. Returns null when the face has no
        /// regions or no surface, or when the region chosen by FindMatchingRegion is not tiled.
        /// Tiling schema, joint settings, grid angle and starting point come from that region;
        /// area, allocation and region type are set for a kitchen BIS region.
        /// </summary>
        private TiledRegion CreateTiledRegion(ConstructionFace cface, Area a, List<Region> regionList)
        {
            if (regionList == null || regionList.Count == 0)
                return null;

            if (cface?.Surface == null)
                return null;

            Region region = FindMatchingRegion(a, regionList);
            if (region == null)
                return null;

            if (!(region is TiledRegion tiled))
                return null;

            TiledRegion tiledRegion = new TiledRegion(
                tiled.TilingSchema.Clone(),
                tiled.JointSettings.Clone())
            {
                TileGridAngle = tiled.TileGridAngle,
            };

            tiledRegion.AllocationType = RegionAllocationTypes.KitchenBISRegion;
            tiledRegion.RegionType = RegionTypes.TiledRegion;
            tiledRegion.FullArea = a;
            tiledRegion.StartingPoint = tiled.StartingPoint;

            return tiledRegion;
        }

        /// <summary>
        /// Get tile face from bounds.
        /// </summary>
        private Region FindMatchingRegion(Area area, List<Region> faceRegion)
        {
            // Picks the first region whose bounds intersect the new area, or whose X extent
            // touches it within 10 on either side; otherwise it falls back to the first region. It
            // returns null only for an empty list. Example: area X 0..600 and region X 605..1200
            // match, since |600 - 605| < 10.
            var bounds1 = area.GetBounds();
            foreach (var fr in faceRegion)
            {
                var bounds2 = fr.Area.GetBounds();
                if (bounds1.Intersects(bounds2))
                    return fr;
                else if ((Math.Abs(bounds1.MaxX - bounds2.MinX) < 10) ||
                    (Math.Abs(bounds1.MinX - bounds2.MaxX) < 10))
                {
                    return fr;
                }
            }
            if (faceRegion.Count > 0)
                return faceRegion[0];

            return null;
        }

        /// <summary>
        /// Collect the kitchen regions of the faces.
        /// ConstructionFace: Key.
        /// Regions: Value.
        /// </summary>
        private Dictionary<ConstructionFace, List<Region>> GetKitchenRegions(List<ConstructionFace> cfs)
        {
            // Only faces with a construction are read. A face can contribute its main fill region
            // and any cosmetic regions whose allocation is kitchen BIS. Cosmetic regions are read
            // from the end, so they are stored in reverse order. Returns null rather than an empty
            // dictionary when nothing qualifies.
            if (cfs == null || cfs.Count == 0)
                return null;

            CumulativeCommand delCommand = new CumulativeCommand("Delete kitchen regions");

            // Get dictionary of regions
            var faceRegionDict = new Dictionary<ConstructionFace, List<Region>>();
            foreach (var cf in cfs)
            {
                if (cf.Construction == null)
                    continue;

                Surface s = cf.Surface;
                // Check is kind of kitchen BIS region
                if (IsKitchenRegion(s.MainRegion.FillRegion))
                {
                    if (faceRegionDict.ContainsKey(cf))
                        faceRegionDict[cf].Add(s.MainRegion.FillRegion);
                    else
                        faceRegionDict.Add(cf, new List<Region>() { s.MainRegion.FillRegion });
                }
                delCommand.Add(new DeleteRegionCommand2(s.MainRegion.FillRegion,
                        false, false));


                var list = s.MainRegion.CosmeticRegions;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var region = list[i];
                    if (IsKitchenRegion(region))
                    {
                        if (faceRegionDict.ContainsKey(cf))
                            faceRegionDict[cf].Add(region);
                        else
                            faceRegionDict.Add(cf, new List<Region>() { region });
                    }
                }
            }

            if (faceRegionDict.Count == 0)
                return null;

            return faceRegionDict;
        }

        /// <summary>
        /// Delete the regions that are created by this command.
        /// </summary>
        private CumulativeCommand CreateDeleteCommand(Dictionary<ConstructionFace, List<Region>> dict)
        {
            // One DeleteRegionCommand2 per collected region, built but not executed; DoCommand
            // executes it. Returns null for a null or empty dictionary.
            if (dict == null || dict.Count == 0)
                return null;

            CumulativeCommand delCommand = new CumulativeCommand("Delete kitchen regions");

            foreach (var kv in dict)
            {
                foreach (var region in kv.Value)
                {
                    delCommand.Add(new DeleteRegionCommand2(region, false, false));
                }
            }

            return delCommand;
        }

        /// <summary>
        /// Finds the wall faces that a sink, a back-wall object or an object of base type Mirror
        /// stands against. The first face touches the object's edge from local (0,0) to (Width,0).
        /// The second touches a side edge taken from the worktop connection (sinks) or from the
        /// carcase handedness (back-wall objects). Returns the faces found, or null when the object
        /// lacks data, has another type, or touches no face.
        /// </summary>
        private static List<ConstructionFace> GetConnectedFaces(RoomObject first)
        {
            if (first == null)
                return null;

            var ro = first;
            if (ro.SanitaryObject == null)
                return null;

            IDMObjectData curIDMObjectData = ro.SanitaryObject.GetIDMObjectData();
            if (curIDMObjectData == null)
                return null;

            IDMObject curIDMObject = curIDMObjectData.IDMObject;
            if (curIDMObject == null)
                return null;
            bool isSink = IsSink(curIDMObject);
            bool isBackWall = IsBackWallObject(curIDMObject);
            // Objects that are neither sinks, back-wall objects nor of base type Mirror get no
            // faces.
            if (!isSink && !isBackWall &&
                curIDMObject.BaseType != IDMTypeKeys.Mirror)
                return null;

            var wall = ro.Object3D;

            // The object's 2D matrix maps local coordinates to global ones; (0,0) to (Width,0) is
            // the edge along the object's width at local y = 0.
            AffineTransform m = ro.GetMatrix2D();
            var cFrom = m.Transform(Point2D.Zero);
            var cTo = m.Transform(new Point2D(ro.Width, 0));

            ConstructionFace cfFromW = null;
            SideFaceConnector sfc = ro.Connector as SideFaceConnector;
            // The object's own height and a tolerance of 20 are passed to every face test in this
            // method.
            double h = ro.Height;
            double d = 20;

            // We must check firstly
            if (sfc != null && sfc.Face != null &&
                ConnectorsHelper.IsConnectedFace(sfc.Face, new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, h, d))
            {
                // The connector's face is preferred while it still touches the edge; only
                // otherwise is a face searched through ConnectorsHelper.GetConnectedFace.
                cfFromW = sfc.Face;
            }

            if (cfFromW == null)
                cfFromW = ConnectorsHelper.GetConnectedFace(new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, h, d);

            // The carcase and worktop checks use the parent IDM object when there is one, and the
            // object itself otherwise.
            IDMObject idmObj = (curIDMObject.Parent != null) ? curIDMObject.Parent : curIDMObject;

            var isGlueOnWorktop = CabinetPlacementBase.IsStandardCarcaseShape(idmObj);
            ConstructionFace cfFromBackG = null;
            // Without a wall face, the object is still accepted only when its carcase is a
            // standard shape with a worktop connection, since a side face may then be found.
            if (cfFromW == null)
            {
                // Check the group
                if (!isGlueOnWorktop)
                    return null;

                // if the bottom kitchen is gued with worktop
                if (idmObj == null ||
                    idmObj.WorktopConnectionType == IDMWorktopConnectionTypes.ConnectionNone)
                {
                    return null;
                }
            }

            IDMWorktopObject idm = curIDMObject as IDMWorktopObject;
            var cIdmFrom = Point2D.NaN;
            var cIdmTo = Point2D.NaN;
            // Side edge: a sink in a worktop takes its points from GetIDMWorktopPoints. A
            // back-wall object takes its x = Width edge when right-handed, else its x = 0 edge,
            // spanning the thickness. If both cases apply, the back-wall edge wins because it is
            // assigned last.
            if (isGlueOnWorktop)
            {
                // Pick from idm
                if (isSink && idm != null && curIDMObject.Parent != null &&
                    curIDMObject.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
                {
                    var r1 = GetIDMWorktopPoints(idm, ro, m);
                    cIdmFrom = r1.Item1;
                    cIdmTo = r1.Item2;
                }

                // Pick from its self
                if (isBackWall)
                {
                    if (CabinetPlacementBase.IsRightHandedCarcaseShape(curIDMObject))
                    {
                        cIdmFrom = m.Transform(new Point2D(ro.Width, 0));
                        cIdmTo = m.Transform(new Point2D(ro.Width, ro.Thickness));
                    }
                    else
                    {
                        cIdmFrom = m.Transform(new Point2D(0, ro.Thickness));
                        cIdmTo = m.Transform(Point2D.Zero);
                    }
                }

                // An edge left with a NaN end produces no side face.
                if (!cIdmFrom.IsNaN() && !cIdmTo.IsNaN())
                {
                    cfFromBackG = ConnectorsHelper.GetConnectedFace(new Segment2D(cIdmFrom, cIdmTo), ro.GlobalMountingHeight, h, d);
                }
            }

            // The wall face comes first in the result, then the side face.
            List<ConstructionFace> temp = new List<ConstructionFace>();
            if (cfFromW != null)
                temp.Add(cfFromW);
            if (cfFromBackG != null)
                temp.Add(cfFromBackG);
            if (temp.Count == 0)
                return null;

            return temp;
        }

        /// <summary>
        /// A sink has base type Sink and a type key class other than furnished radiator; null is
        /// not a sink.
        /// </summary>
        private static bool IsSink(IDMObject ido)
        {
            if ((ido == null) || ((ido.BaseType != IDMTypeKeys.Sink)))
                return false;

            if (ido.TypeKeyClass == IDMTypeKeyClass.TtkFurnishedRadiator)
                return false;

            return true;
        }

        // Back wall
        private static bool IsBackWallObject(IDMObject ido)
        {
            // Back-wall objects are sideboards, and furniture carrying mirror or special-mirror
            // equipment. The argument must not be null, since BaseType is read unchecked; each
            // caller here tests for null first.
            if ((ido.BaseType == IDMTypeKeys.Sideboard))
                return true;

            if (ido.BaseType != IDMTypeKeys.Furniture)
                return false;

            if (ido.HasEquipmentsAny(new List<IDMEquipmentTypes>() {
                            IDMEquipmentTypes.Mirror,
                            IDMEquipmentTypes.MirrorSpecial})
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check is kind of kitchen BIS region.
        /// </summary>
        private static bool IsKitchenRegion(Region region)
        {
            // Only visible regions and wall tile board regions can qualify, and only with the
            // kitchen BIS allocation; null and other region kinds return false.
            if (region == null)
                return false;

            VisibleRegion vr = region as VisibleRegion;
            if (vr != null)
                return vr.AllocationType == RegionAllocationTypes.KitchenBISRegion;

            WallTileBoardRegion wtr = region as WallTileBoardRegion;
            if (wtr != null)
                return wtr.AllocationType == RegionAllocationTypes.KitchenBISRegion;

            return false;
        }
        #endregion

        #region Method of the second case
        /// <summary>
        /// Whole-room scan. For every sink in the current room, it finds the face against its width
        /// edge, trying the connector first and then a global search. When the parent is a standard
        /// carcase with a worktop connection, it also finds the face against the worktop side edge.
        /// Each face found gets (sink, edge projected onto the face). Returns an empty dictionary
        /// when there is no current room or no sink.
        /// </summary>
        private Dictionary<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>> GetSinkSegments()
        {
            var dict = new Dictionary<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>>();
            Room r = Get.CurRoom;
            if (r == null)
                return dict;

            // Check every object
            foreach (RoomObject ro in r.RoomObjects)
            {
                if (ro.SanitaryObject == null)
                    continue;

                IDMObjectData curIDMObjectData = ro.SanitaryObject.GetIDMObjectData();
                if (curIDMObjectData == null)
                    continue;

                IDMObject curIDMObject = curIDMObjectData.IDMObject;
                if (!IsSink(curIDMObject))
                    continue;

                var wall = ro.Object3D;
                AffineTransform m = ro.GetMatrix2D();
                var cFrom = m.Transform(Point2D.Zero);
                var cTo = m.Transform(new Point2D(ro.Width, 0));

                ConstructionFace cfFromW = null;
                SideFaceConnector sfc = ro.Connector as SideFaceConnector;
                // The face tests here use the IDM height, while GetConnectedFaces uses the room
                // object's height.
                double elementHeight = curIDMObject.Height;
                double d = 20;

                //// We must be firstly checked
                if (sfc != null && sfc.Face != null &&
                    ConnectorsHelper.IsConnectedFace(sfc.Face, new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, elementHeight, d))
                {
                    cfFromW = sfc.Face;
                }

                if (cfFromW == null)
                    cfFromW = ConnectorsHelper.GetConnectedFace(new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, elementHeight, d);

                var isGlueOnWorktop = CabinetPlacementBase.IsStandardCarcaseShape(curIDMObject.Parent);
                ConstructionFace cfFromBackG = null;
                // A sink with no wall face is still processed when its parent is a standard
                // carcase with a worktop connection, because the side face alone can then carry a
                // segment.
                if ((cfFromW != null) || isGlueOnWorktop && curIDMObject.Parent != null &&
                    curIDMObject.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
                {
                    IDMWorktopObject idm = curIDMObject as IDMWorktopObject;
                    var cIdmFrom = Point2D.NaN;
                    var cIdmTo = Point2D.NaN;
                    // Check top worktop
                    if (isGlueOnWorktop && idm != null &&
                        curIDMObject.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
                    {
                        var r1 = GetIDMWorktopPoints(idm, ro, m);
                        cIdmFrom = r1.Item1;
                        cIdmTo = r1.Item2;

                        if (!cIdmFrom.IsNaN() && !cIdmTo.IsNaN())
                        {
                            cfFromBackG = ConnectorsHelper.GetConnectedFace(new Segment2D(cIdmFrom, cIdmTo), ro.GlobalMountingHeight, elementHeight, d);
                        }
                    }

                    if (cfFromW != null)
                    {
                        // ProjectToFace lays the edge on the face line and snaps it to the face
                        // ends before it is stored, so segments on one face can later be chained
                        // by their endpoints.
                        var segment = ProjectToFace(cfFromW, cFrom, cTo);
                        var tuple = new ValueTuple<RoomObject, Segment2D>(ro, segment);
                        if (dict.ContainsKey(cfFromW))
                        {
                            dict[cfFromW].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromW,
                                    new List<ValueTuple<RoomObject, Segment2D>>() { tuple });
                        }
                    }

                    if (cfFromBackG != null)
                    {
                        var segment = ProjectToFace(cfFromBackG, cIdmFrom, cIdmTo);
                        var tuple = new ValueTuple<RoomObject, Segment2D>(ro, segment);
                        if (dict.ContainsKey(cfFromBackG))
                        {
                            dict[cfFromBackG].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromBackG,
                                    new List<ValueTuple<RoomObject, Segment2D>>() { tuple });
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Check geometry of rooms furniture.
        /// Dictionary of ConstructionFace.
        /// </summary>
        private Dictionary<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>> GetSinkSegmentsOnFaces(List<ConstructionFace> cfs)
        {
            // Works like GetSinkSegments, except that both faces are taken from cfs: the first
            // face, in list order, that passes IsConnectedFace. cfs must not be null since it is
            // enumerated unchecked; DoCommand calls this only with a non-empty list.
            var dict = new Dictionary<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>>();
            Room r = Get.CurRoom;
            if (r == null)
                return dict;

            // Check every object
            foreach (RoomObject ro in r.RoomObjects)
            {
                if (ro.SanitaryObject == null)
                    continue;

                IDMObjectData curIDMObjectData = ro.SanitaryObject.GetIDMObjectData();
                if (curIDMObjectData == null)
                    continue;

                IDMObject curIDMObject = curIDMObjectData.IDMObject;
                if (!IsSink(curIDMObject))
                    continue;

                var wall = ro.Object3D;
                AffineTransform m = ro.GetMatrix2D();
                var cFrom = m.Transform(Point2D.Zero);
                var cTo = m.Transform(new Point2D(ro.Width, 0));

                ConstructionFace cfFromW = null;
                double elementHeight = curIDMObject.Height;
                double d = 20;
                foreach (var cfst in cfs)
                {
                    if (ConnectorsHelper.IsConnectedFace(cfst, new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, elementHeight, d))
                    {
                        cfFromW = cfst;
                        break;
                    }
                }

                var isGlueOnWorktop = CabinetPlacementBase.IsStandardCarcaseShape(curIDMObject.Parent);
                ConstructionFace cfFromBackG = null;
                if (cfFromW != null || isGlueOnWorktop && curIDMObject.Parent != null &&
                    curIDMObject.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
                {
                    IDMWorktopObject idm = curIDMObject as IDMWorktopObject;

                    var cIdmFrom = Point2D.NaN;
                    var cIdmTo = Point2D.NaN;
                    if (isGlueOnWorktop && idm != null &&
                        curIDMObject.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
                    {
                        var r1 = GetIDMWorktopPoints(idm, ro, m);
                        cIdmFrom = r1.Item1;
                        cIdmTo = r1.Item2;

                        if (!cIdmFrom.IsNaN() && !cIdmTo.IsNaN())
                        {
                            foreach (var cfst in cfs)
                            {
                                if (ConnectorsHelper.IsConnectedFace(cfst, new Segment2D(cIdmFrom, cIdmTo), ro.GlobalMountingHeight, elementHeight, d))
                                {
                                    cfFromBackG = cfst;
                                    break;
                                }
                            }
                        }
                    }

                    if (cfFromW != null)
                    {
                        var segment = ProjectToFace(cfFromW, cFrom, cTo);
                        var tuple = new ValueTuple<RoomObject, Segment2D>(ro, segment);
                        if (dict.ContainsKey(cfFromW))
                        {
                            dict[cfFromW].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromW,
                                    new List<ValueTuple<RoomObject, Segment2D>>() { tuple });
                        }
                    }

                    if (cfFromBackG != null)
                    {
                        var segment = ProjectToFace(cfFromBackG, cIdmFrom, cIdmTo);
                        var tuple = new ValueTuple<RoomObject, Segment2D>(ro, segment);
                        if (dict.ContainsKey(cfFromBackG))
                        {
                            dict[cfFromBackG].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromBackG,
                                    new List<ValueTuple<RoomObject, Segment2D>>() { tuple });
                        }
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Returns a sink's worktop side edge in global coordinates, or NaN points when none
        /// applies; idm.Parent must not be null. With a nobble connection, an L-shaped worktop, or
        /// a double-sided one in a right-handed carcase, gives the edge at x = Width from y = 0 to
        /// y = Thickness. With a squares connection, an I-shaped worktop, or a double-sided one in
        /// a carcase that is not right-handed, gives (0, Thickness) to (0, 0).
        /// </summary>
        private static ValueTuple<Point2D, Point2D> GetIDMWorktopPoints(IDMWorktopObject idm, RoomObject ro, AffineTransform m)
        {
            if (idm == null)
                return new ValueTuple<Point2D, Point2D>(Point2D.NaN, Point2D.NaN);

            Point2D cIdmFrom = Point2D.NaN;
            Point2D cIdmTo = Point2D.NaN;
            if (idm.Parent.WorktopConnectionType != IDMWorktopConnectionTypes.ConnectionNone)
            {
                bool isGroupL = CabinetPlacementBase.IsRightHandedCarcaseShape(idm.Parent);
                if (idm.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.ConnectionNobble)
                {
                    // L Shape
                    if (idm.WorktopType == IDMWorktopObject.WorktopTypes.LShaped ||
                        ((idm.WorktopType == IDMWorktopObject.WorktopTypes.DoubleSided) && isGroupL))
                    {
                        cIdmFrom = m.Transform(new Point2D(ro.Width, 0));
                        cIdmTo = m.Transform(new Point2D(ro.Width,
                            ro.Thickness));
                    }
                }
                else if (idm.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.ConnectionSquares)
                {
                    // I Shape
                    if (idm.WorktopType == IDMWorktopObject.WorktopTypes.IShaped ||
                        ((idm.WorktopType == IDMWorktopObject.WorktopTypes.DoubleSided) && !isGroupL))
                    {
                        cIdmFrom = m.Transform(new Point2D(0, ro.Thickness));
                    }
                    // Under the squares connection the end point is set for every worktop type,
                    // but callers need both points, so other types still yield no edge.
                    cIdmTo = m.Transform(Point2D.Zero);
                }
            }

            return new ValueTuple<Point2D, Point2D>(cIdmFrom, cIdmTo);
        }

        /// <summary>
        /// Project the points onto the face.
        /// </summary>
        private Segment2D ProjectToFace(ConstructionFace cf, Point2D from, Point2D to)
        {
            // Projects both points onto the infinite line through the face and snaps them to the
            // face ends within 31. Only from is compared with the start, and only to with the end.
            // Example: for a face from (0,0) to (3000,0), from (25,-50) projects to (25,0) and
            // snaps to (0,0), while to (2900,-50) stays at (2900,0).
            double bind = 31;
            var os = cf.GlobalStartPoint;
            var oe = cf.GlobalEndPoint;
            Line2D line = new Line2D(os, oe);
            from = line.GetProjection(from);
            to = line.GetProjection(to);
            if (from.Distance(os) < bind)
                from = os;
            if (to.Distance(oe) < bind)
                to = oe;

            return new Segment2D(from, to);
        }

        /// <summary>
        /// Group the connected segments of each face.
        /// </summary>
        private List<ValueTuple<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>>> GroupConnectedSegments(Dictionary<ConstructionFace,
                    List<ValueTuple<RoomObject, Segment2D>>> regionPoints)
        {
            // Splits each face's segments into runs of touching segments, each run ordered from
            // start to end. Example: A 0..600, B 600..1200 and C 1500..2100 give the runs [A, B]
            // and [C]. The input lists are emptied, since each segment taken is removed.
            var result = new List<ValueTuple<ConstructionFace, List<ValueTuple<RoomObject, Segment2D>>>>();
            foreach (var pair in regionPoints)
            {
                var list = pair.Value;
                while (list.Count > 0)
                {
                    var newGroup = new List<ValueTuple<RoomObject, Segment2D>>();

                    var firstTuple = list[0];
                    var firstSt = firstTuple.Item2.P1;
                    var firstEt = firstTuple.Item2.P2;

                    // pair.Value and list are the same list, so this removal is what ends the
                    // while loop.
                    pair.Value.RemoveAt(0);
                    newGroup.Add(firstTuple);
                    var node1 = CollectBackward(firstSt, pair.Value);
                    if (node1.Count > 0)
                        newGroup.InsertRange(0, node1);
                    var node2 = CollectForward(firstEt, pair.Value);
                    if (node2.Count > 0)
                        newGroup.AddRange(node2);

                    result.Add(new ValueTuple<ConstructionFace,
                            List<ValueTuple<RoomObject, Segment2D>>>(pair.Key, newGroup));
                }
            }
            return result;
        }

        /// <summary>
        /// Follows segments whose P1 equals the current end within 40, appending each one and
        /// moving the end to its P2. Matches are removed from left, and the scan restarts at index
        /// 0 after each match, so the order of left does not matter.
        /// </summary>
        private List<ValueTuple<RoomObject, Segment2D>> CollectForward(Point2D pt, List<ValueTuple<RoomObject, Segment2D>> left)
        {
            List<ValueTuple<RoomObject, Segment2D>> node = new List<ValueTuple<RoomObject, Segment2D>>();
            if (left == null || left.Count == 0)
                return node;

            // Find node for the region
            Point2D curET = pt;
            int n = left.Count;
            for (int i = 0; i < n; i++)
            {
                if (left[i].Item2.P1.Equals(curET, 40))
                {
                    curET = left[i].Item2.P2;
                    node.Add(left[i]);
                    left.RemoveAt(i);
                    n = left.Count;
                    // With -1 here, the loop increment restarts the scan at 0.
                    i = -1;
                }
            }
            return node;
        }

        /// <summary>
        /// Works in the opposite direction to CollectForward: follows segments whose P2 equals the
        /// current start within 40. Each match is inserted at the front, so the result stays in
        /// path order, and is removed from left.
        /// </summary>
        private List<ValueTuple<RoomObject, Segment2D>> CollectBackward(Point2D pt, List<ValueTuple<RoomObject, Segment2D>> left)
        {
            List<ValueTuple<RoomObject, Segment2D>> node = new List<ValueTuple<RoomObject, Segment2D>>();
            if (left == null || left.Count == 0)
                return node;

            // Find node for the region
            Point2D curET = pt;
            for (int i = left.Count - 1; i >= 0; i--)
            {
                if (left[i].Item2.P2.Equals(curET, 40))
                {
                    curET = left[i].Item2.P1;
                    node.Insert(0, left[i]);
                    left.RemoveAt(i);
                    // With Count here, the loop decrement restarts the scan at the last element.
                    i = left.Count;
                }
            }
            return node;
        }

        /// <summary>
        /// For every back-wall object in the current room, finds the face in cfs against its width
        /// edge. When its carcase is a standard shape, it also finds the face in cfs against its
        /// handed side edge. Entries hold (object, IDM object, projected segment, sort height), and
        /// each face's list is sorted by sort height, lowest first. cfs must not be null.
        /// </summary>
        private Dictionary<ConstructionFace, List<ValueTuple<RoomObject, IDMObject, Segment2D, double>>>
            GetBackWallSegments(List<ConstructionFace> cfs)
        {
            var dict = new Dictionary<ConstructionFace, List<ValueTuple<RoomObject, IDMObject, Segment2D, double>>>();
            Room r = Get.CurRoom;
            if (r == null)
                return dict;

            // Check every object
            foreach (RoomObject ro in r.RoomObjects)
            {
                if (ro.SanitaryObject == null)
                    continue;

                IDMObjectData curIDMObjectData = ro.SanitaryObject.GetIDMObjectData();
                if (curIDMObjectData == null)
                    continue;

                IDMObject curIDMObject = curIDMObjectData.IDMObject;
                if (curIDMObject == null || !IsBackWallObject(curIDMObject))
                    continue;

                // Wall entries of objects other than sideboards get sort height 0. Sideboards, and
                // every side-face entry, use the global mounting height; MergeBackWallSegments
                // treats 0 differently.
                bool isZero = curIDMObject.BaseType != IDMTypeKeys.Sideboard;

                var wall = ro.Object3D;
                AffineTransform m = ro.GetMatrix2D();
                var cFrom = m.Transform(Point2D.Zero);
                var cTo = m.Transform(new Point2D(ro.Width, 0));

                ConstructionFace cfFromW = null;
                double elementHeight = ro.Height;
                double d = 20;
                foreach (var cfst in cfs)
                {
                    if (ConnectorsHelper.IsConnectedFace(cfst, new Segment2D(cFrom, cTo), ro.GlobalMountingHeight, elementHeight, d))
                    {
                        cfFromW = cfst;
                        break;
                    }
                }

                // Back wall
                var isGlueOnWorktop = CabinetPlacementBase.IsStandardCarcaseShape(curIDMObject);
                ConstructionFace cfFromBackG = null;
                if (cfFromW != null || isGlueOnWorktop)
                {
                    Point2D cIdmFrom = Point2D.NaN;
                    Point2D cIdmTo = Point2D.NaN;
                    if (isGlueOnWorktop)
                    {
                        if (CabinetPlacementBase.IsRightHandedCarcaseShape(curIDMObject))
                        {
                            cIdmFrom = m.Transform(new Point2D(ro.Width, 0));
                            cIdmTo = m.Transform(new Point2D(ro.Width, ro.Thickness));
                        }
                        else
                        {
                            cIdmFrom = m.Transform(new Point2D(0, ro.Thickness));
                            cIdmTo = m.Transform(Point2D.Zero);
                        }

                        foreach (var cfst in cfs)
                        {
                            if (ConnectorsHelper.IsConnectedFace(cfst, new Segment2D(cIdmFrom, cIdmTo), ro.GlobalMountingHeight, elementHeight, d))
                            {
                                cfFromBackG = cfst;
                                break;
                            }
                        }
                    }

                    if (cfFromW != null)
                    {
                        var segment = ProjectToFace(cfFromW, cFrom, cTo);
                        var tuple = new ValueTuple<RoomObject, IDMObject, Segment2D, double>(ro, curIDMObject, segment, isZero ? 0 : ro.GlobalMountingHeight);

                        if (dict.ContainsKey(cfFromW))
                        {
                            dict[cfFromW].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromW,
                                    new List<ValueTuple<RoomObject, IDMObject, Segment2D, double>>() { tuple });
                        }
                    }

                    if (cfFromBackG != null)
                    {
                        var segment = ProjectToFace(cfFromBackG, cIdmFrom, cIdmTo);
                        var tuple = new ValueTuple<RoomObject, IDMObject, Segment2D, double>(ro, curIDMObject, segment, ro.GlobalMountingHeight);
                        if (dict.ContainsKey(cfFromBackG))
                        {
                            dict[cfFromBackG].Add(tuple);
                        }
                        else
                        {
                            dict.Add(cfFromBackG,
                                    new List<ValueTuple<RoomObject, IDMObject, Segment2D, double>>() { tuple });
                        }
                    }
                }
            }

            // Sort by height the idm objects list of each element
            foreach (var p in dict)
            {
                // List.Sort is not stable, so entries with equal sort heights may change their
                // relative order.
                p.Value.Sort(delegate (ValueTuple<RoomObject, IDMObject, Segment2D, double> z1,
                    ValueTuple<RoomObject, IDMObject, Segment2D, double> z2)
                {
                    return z1.Item4.CompareTo(z2.Item4);
                });
            }
            return dict;
        }

        /// <summary>
        /// Turns each face's back-wall entries into (segment, top-edge height) pairs for DoCommand.
        /// Phase one uses ExtendSegment to merge touching entries of equal sort height into
        /// (segment, sort height, P1-side height, P2-side height). Phase two keeps a nonzero sort
        /// height as the top height, and widens each zero-height entry to its nearest nonzero
        /// neighbours. The input lists are emptied.
        /// </summary>
        private Dictionary<ConstructionFace, List<ValueTuple<Segment2D, double>>> MergeBackWallSegments(
            Dictionary<ConstructionFace, List<ValueTuple<RoomObject, IDMObject, Segment2D, double>>> dict)
        {
            // Convert to tmp
            var tmpDict = new Dictionary<ConstructionFace, List<ValueTuple<Segment2D, double, double, double>>>();
            foreach (var pair in dict)
            {
                var list = pair.Value;
                if (list.Count == 0)
                    continue;

                List<ValueTuple<Segment2D, double, double, double>> newGroup
                    = new List<ValueTuple<Segment2D, double, double, double>>();
                while (list.Count > 0)
                {
                    double h1 = list[0].Item4;
                    // For sort height 0 the starting side height is the object's mounting height;
                    // otherwise it is the object's height. Example: a sideboard mounted at 1400
                    // with height 700 starts as (seg, 1400, 700, 700).
                    double toH = (h1 == 0) ? list[0].Item1.GlobalMountingHeight
                        : list[0].Item1.Height;
                    Segment2D seg1 = list[0].Item3;

                    list.RemoveAt(0);
                    var newData = ExtendSegment(seg1, h1, toH, list);
                    newGroup.Add(newData);
                }
                tmpDict.Add(pair.Key, newGroup);
            }

            // Extend segments with zero mounting height
            var regionPoints = new Dictionary<ConstructionFace, List<ValueTuple<Segment2D, double>>>();
            foreach (var pair in tmpDict)
            {
                var li = pair.Value;
                if (li.Count == 0)
                    continue;

                List<ValueTuple<Segment2D, double>> newLi = new List<ValueTuple<Segment2D, double>>();
                var n3 = li.Count;

                // Loop
                for (int n = 0; n < n3; n++)
                {
                    // A nonzero sort height is a mounting height, and the top edge is placed at
                    // it.
                    if (li[n].Item2 != 0)
                    {
                        newLi.Add(new ValueTuple<Segment2D, double>(li[n].Item1, li[n].Item2));
                        continue;
                    }

                    // Find the nearest two points from Segment2D
                    int from = -1, to = -1;
                    double fDis = double.MaxValue, tDis = double.MaxValue;
                    // v is the segment's unit direction; neighbours are searched on each side of
                    // the segment along v.
                    var v = li[n].Item1.Vector;
                    v.Normalize();
                    var fromPt = li[n].Item1.P1;
                    var toPt = li[n].Item1.P2;
                    // Index 0 is never a candidate, since the loop starts at 1 and the checks
                    // below require an index above 0; zero-height entries are skipped. An entry
                    // becomes a from candidate when Vector2D(fromPt, P2)·v <= 0, otherwise a to
                    // candidate when Vector2D(toPt, P1)·v >= 0. The nearest of each kind wins.
                    for (int i = 1; i < n3; i++)
                    {
                        if (li[i].Item2 == 0)
                            continue;

                        // Find the nearest two points
                        if (new Vector2D(fromPt, li[i].Item1.P2) * v <= 0)
                        {
                            var tdis = fromPt.Distance(li[i].Item1.P2);
                            if (tdis < fDis)
                            {
                                fDis = tdis;
                                from = i;
                            }
                        }
                        else if (new Vector2D(toPt, li[i].Item1.P1) * v >= 0)
                        {
                            var tdis = toPt.Distance(li[i].Item1.P1);
                            if (tdis < tDis)
                            {
                                tDis = tdis;
                                to = i;
                            }
                        }
                    }

                    double fH = li[n].Item3, tH = li[n].Item4;
                    if (from > 0)
                    {
                        // The segment grows by the gap to the neighbour and takes that neighbour's
                        // top on this side: its side height plus its mounting height. Example: P1
                        // at x 1000 and a neighbour ending at 900, mounted at 1400 with height
                        // 700, move P1 to 900 and set fH to 2100.
                        li[n].Item1.P1 -= v * fDis;
                        fH = (li[from].Item4 + li[from].Item2);
                    }
                    if (to > 0)
                    {
                        li[n].Item1.P2 += v * tDis;
                        tH = li[to].Item3 + li[to].Item2;
                    }

                    // The higher of the two side heights becomes the top edge of the widened
                    // segment.
                    newLi.Add(
                            new ValueTuple<Segment2D, double>(li[n].Item1, Math.Max(fH, tH)));
                }

                regionPoints.Add(pair.Key, newLi);
            }

            return regionPoints;
        }

        /// <summary>
        /// Merges into s the list entries whose sort height is not above h1 and whose segment
        /// touches s within 40, first extending P1 backward and then P2 forward; merged entries are
        /// removed. The list is sorted and h1 was its lowest value, so only equal heights merge,
        /// and the first higher entry stops each pass. The third item is the height of the last
        /// object merged at P1, the fourth that at P2; both are h2 when none merged.
        /// </summary>
        private ValueTuple<Segment2D, double, double, double> ExtendSegment(Segment2D s, double h1, double h2,
                    List<ValueTuple<RoomObject, IDMObject, Segment2D, double>> list)
        {
            if (list == null || list.Count == 0)
                return new ValueTuple<Segment2D, double, double, double>(s, h1, h2, h2);

            var n = list.Count;
            // To
            double toH = h2, fromH = h2;
            for (int i = 0; i < n; i++)
            {
                // Check first
                if (list[i].Item4 > h1)
                    break;

                if (list[i].Item3.P2.Equals(s.P1, 40))
                {
                    s.P1 = list[i].Item3.P1;
                    toH = list[i].Item1.Height;
                    list.RemoveAt(i);
                    // Loop again
                    i = -1;
                    n = list.Count;
                }
            }

            // From
            n = list.Count;
            for (int i = 0; i < n; i++)
            {
                // Check first
                if (list[i].Item4 > h1)
                    return new ValueTuple<Segment2D, double, double, double>(s, h1, toH, fromH);

                if (list[i].Item3.P1.Equals(s.P2, 40))
                {
                    s.P2 = list[i].Item3.P2;
                    fromH = list[i].Item1.Height;
                    list.RemoveAt(i);
                    // Loop again
                    i = -1;
                    n = list.Count;
                }
            }

            return new ValueTuple<Segment2D, double, double, double>(s, h1, toH, fromH);
        }

        /// <summary>
        /// Returns the index of the segment whose P2 is nearest to cf among those with Vector2D(cf,
        /// P2)·d &gt;= 0, where d is the reverse of the first segment's vector. Returns -1 for an
        /// empty list or when no segment passes.
        /// </summary>
        private int FindNearestSegmentIndex(Point2D cf, List<ValueTuple<Segment2D, double>> list)
        {
            int index = -1;

            if (list.Count == 0)
                return -1;

            double curDis = double.MaxValue;
            Vector2D d = -list[0].Item1.Vector;
            for (int i = 0; i < list.Count; i++)
            {
                var dot1 = new Vector2D(cf, list[i].Item1.P2);
                if (dot1 * d >= 0)
                {
                    double dis = cf.Distance(list[i].Item1.P2);
                    if (dis < curDis)
                    {
                        curDis = dis;
                        index = i;
                    }
                }
            }
            return index;
        }
        #endregion
    }
}
