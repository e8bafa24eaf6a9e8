/*
 * Applies a stored bathroom template to the current room and records every step in one
 * undo-cumulative command. If the room has no walls, the template's walls are drawn and all items
 * are placed at their stored local positions. Otherwise the template is fitted to the room: its
 * floor-level door is matched to the room's door, and its walls are chained into lines and walked
 * from the door wall onto neighbouring faces. A mirror flag reflects placements when the two doors
 * sit at opposite ends. Mural faces are then filled in rounds, and free murals, sanitary objects
 * and decorations are mapped into the room by scaling and rotation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Placement command that applies one sanitary template to the effective room. DoCommand
    /// returns an undo-cumulative command. The helpers run each sub-command at once with undo and
    /// insert the result into the cumulative command passed to them. A helper result of null or
    /// Command.DoNothing adds nothing.
    /// </summary>
    public class ApplySanitaryTemplateCommand : PlacementCommand
    {
        /// <summary>
        /// The template being applied, set at construction. It is read and also changed while the
        /// command runs. FaceData entries are removed as they are matched to faces, and item
        /// properties get RoomObjectToPlace, Width and Location written. A second run on the same
        /// instance therefore sees a reduced FaceData list.
        /// </summary>
        private SanitaryTemplateXMLData mTemplate;

        /// <summary>
        /// The template is stored without checks. A null template only shows up in DoCommand, which
        /// then returns DoNothing.
        /// </summary>
        public ApplySanitaryTemplateCommand(SanitaryTemplateXMLData bathroom) : base(FrameworkStrings.APPLY)
        {
            mTemplate = bathroom;
        }

        /// <summary>
        /// Entry point. Without room walls it hands over to InsertRectangularWalls. Otherwise it
        /// needs a floor-level door in both the template and the room, and without either it
        /// returns DoNothing before anything is deleted. It then clears the room and places the
        /// door wall. Next it walks the door's template line outward in both directions and puts
        /// the other template lines on parallel faces. Last it fills mural faces in rounds and maps
        /// the free items.
        /// </summary>
        protected override Command DoCommand()
        {
            if (mTemplate == null)
                return Command.DoNothing;

            // A missing room, or a room with no wall faces, takes the other path, which creates
            // the template's walls instead of fitting the template to existing ones.
            if (EffectiveRoom == null || EffectiveRoom.WallFaces.Count == 0)
            {
                return InsertRectangularWalls();
            }

            // The fitting path needs FaceData, because CheckTemplateMurals and
            // GetTemplateFaceDatas both enumerate it.
            if (mTemplate.FaceData == null)
                return Command.DoNothing;

            // Axis-aligned bounds of all template wall endpoints. The constructor is seeded with
            // the first wall, so at least one template wall is expected. MapToRoom later uses the
            // centre of these bounds to compute the template-to-room scale.
            Rectangle2D templateBounds = new Rectangle2D(mTemplate.Walls[0].Line.P1, mTemplate.Walls[0].Line.P2);
            for (int i = 0; i < mTemplate.Walls.Count; i++)
            {
                templateBounds.Add(mTemplate.Walls[i].Line.P1);
                templateBounds.Add(mTemplate.Walls[i].Line.P2);
            }

            // The same kind of bounds for the room, built from the global endpoints of its wall
            // faces. MapToRoom clamps mapped positions into this rectangle.
            Rectangle2D roomBounds = new Rectangle2D(EffectiveRoom.WallFaces[0].GlobalStartPoint, EffectiveRoom.WallFaces[0].GlobalEndPoint);
            for (int i = 0; i < EffectiveRoom.WallFaces.Count; i++)
            {
                roomBounds.Add(EffectiveRoom.WallFaces[i].GlobalStartPoint);
                roomBounds.Add(EffectiveRoom.WallFaces[i].GlobalEndPoint);
            }

            // Maps each room object id to its sanitary mural template. It is built before the wall
            // face data is split off, so it covers both free murals and murals stored on faces.
            var templateMurals = CheckTemplateMurals();

            // Removes the wall face data (ConstructionID at most 0) from mTemplate.FaceData. What
            // stays there are faces belonging to murals, which LinkMuralFaces consumes later.
            List <SanitaryTemplateFaceData> tfd = GetTemplateFaceDatas();

            // Chains the wall faces into connected lines by matching endpoints, then finds the
            // first floor-level door (Z below 1) in them. TemplateLineIndex is the wall holding
            // that door and TemplateApertureIndex is the door's index inside that wall.
            var templateLines = GetTemplateLines(tfd);
            var templateLineData = GetTemplateLineData(templateLines);

            // A template without a floor-level door gives no anchor to fit against, so the room is
            // left unchanged.
            if (templateLineData.TemplateLine == null)
                return Command.DoNothing;

            // tl is the template wall segment that holds the door and ap is the door's own
            // segment, both in template coordinates.
            var tl = templateLineData.TemplateLine[templateLineData.TemplateLineIndex].Segment;
            var ap = templateLineData.TemplateLine[templateLineData.TemplateLineIndex].
                Apertures[templateLineData.TemplateApertureIndex].Segment;

            // Snapshot of the room faces still free to take template walls. Faces are removed from
            // it as they receive a wall, and the parallel-line matching below only looks at faces
            // still in it. notConstructed keeps the original count, which is needed for ccIndex.
            List<WallFace> oldWallFaces = new List<WallFace>();
            foreach (WallFace wf in EffectiveRoom.WallFaces)
                oldWallFaces.Add(wf);

            List<WallFace> notConstructed = new List<WallFace>();
            notConstructed.AddRange(oldWallFaces);

            // Direction of the template door wall. It is compared with the room door face below to
            // get the rotation between template and room.
            Vector2D angleChangeVector = tl.GetNormalizedVector();
            var aperturedFace = EffectiveRoom.WallFaces[0];
            Aperture targetAperture = null;
            // Finds the first room face carrying a door with mounting height below 1.0, i.e.
            // standing on the floor. The outer loop stops once one is found. aperturedFace starts
            // as the first face, but its value only matters after the null check below.
            foreach (var face in EffectiveRoom.WallFaces)
            {
                if (targetAperture != null)
                    break;
                foreach (Aperture a in face.Construction.Apertures)
                {
                    if (a.OpeningType == OpeningType.Door && a.MountingHeight < 1.0)
                    {
                        aperturedFace = face;
                        targetAperture = a;
                        break;
                    }
                }
            }

            var roomFaceGlob = new Segment2D(aperturedFace.GlobalStartPoint, aperturedFace.GlobalEndPoint);

            // A room without a floor-level door cannot be matched, so nothing is deleted or
            // created.
            if (targetAperture == null)
                return Command.DoNothing;

            // Start of the door in 3D: the base point moved Distance along the aperture's local X
            // axis. The end of the door is Width further along the same axis.
            var p1 = targetAperture.BasePlane.BasePoint +  
                targetAperture.Distance * targetAperture.BasePlane.OrtX;
            var p2 = p1 + targetAperture.Width * targetAperture.BasePlane.OrtX;

            // Both door ends are projected onto the room face line, so the door becomes a segment
            // lying on the face. If that segment points against the face direction, its ends are
            // swapped so it runs the same way as the face vector.
            var p1on2D = roomFaceGlob.Project(p1.ToPointXY());
            var p2on2D = roomFaceGlob.Project(p2.ToPointXY());

            var aperturedApLine = new Segment2D(p1on2D, p2on2D);
            if (roomFaceGlob.Vector * aperturedApLine.Vector < 0)
                aperturedApLine = new Segment2D(p2on2D, p1on2D);

            // Angle in radians between the template door wall and the room door face. It rotates
            // the directions of the other template lines and converts template rotations into room
            // rotations.
            double aa = angleChangeVector.GetAngle(roomFaceGlob.Vector);

            // Snap distance passed to the placement helpers. An item whose template gap to a wall
            // end is below this value is pushed flush against that end.
            double maxDist = 30;

            bool invertHinges = false;
            // When invertHinges is set, every placement is mirrored along its face. distO1L1 and
            // distO2L2 are the template gaps before and after the door, and distO1L2 and distO2L1
            // are the same gaps in the room. Example: a 2000 template wall with the door at
            // 1500..1900 gives diff 1400. A 3000 room face with the door at 100..900 gives room
            // gaps 100 and 2100, a difference of 2000. Both exceed the margin on opposite sides,
            // so the layout is mirrored.
            double distO1L1 = tl.P1.Distance(ap.P1);
            double distO2L2 = tl.P2.Distance(ap.P2);
            double distO1L2 = roomFaceGlob.P1.Distance(aperturedApLine.P1);
            double distO2L1 = roomFaceGlob.P2.Distance(aperturedApLine.P2);

            double diff = distO1L1 - distO2L2;
            // Only a gap difference larger than this margin counts as the door being off-centre.
            // Smaller differences fall through to the hinge comparison.
            double margin = 400;
            if (Math.Abs(diff) > margin)
            {
                if (diff > 0 && (distO2L1 - distO1L2) > margin)
                    invertHinges = true;
                else if (diff < 0 && (distO1L2 - distO2L1) > margin)
                    invertHinges = true;
            }
            else
            {
                // When the door is roughly centred in the template, mirroring happens only if both
                // doors open inward and their hinge sides differ. Standard and constructive
                // apertures expose these properties separately. Any other aperture type leaves the
                // flag false.
                var aTemplate = templateLineData.TemplateLine[templateLineData.TemplateLineIndex].
                    Apertures[templateLineData.TemplateApertureIndex];
                if (aTemplate.OpeningDirection == OpeningDirections.Inward)
                {
                    HingesDirections tphd = aTemplate.Hinges;
                    var standA = targetAperture as StandardAperture;
                    if (standA != null)
                    {
                        if (standA.OpeningDirection == OpeningDirections.Inward && tphd != standA.HingesDirection)
                            invertHinges = true;
                    }
                    else
                    {
                        var cotA = targetAperture as ConstructiveAperture;
                        if (cotA != null)
                        {
                            if (cotA.OpeningDirection == OpeningDirections.Inward && tphd != cotA.HingesDirection)
                                invertHinges = true;
                        }
                    }
                }

            }

            // Collects mural faces created during placement, each paired with the template face
            // data that belongs on it. LinkMuralFaces fills it, and it is processed in rounds
            // further down.
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> wallsCreated = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();

            UndoCumulativeCommand complexCommand = new UndoCumulativeCommand(this);
            // The room is cleared first. All room objects and all murals are deleted, each command
            // run at once with undo and recorded. Pending changes are then applied so the
            // following steps see the cleared room.
            complexCommand.Add(new DeleteAllRoomObjectsCommand(CommandsStrings.REMOVE_ALL_ROOMOBJECTS).InvokeWithUndo());

            complexCommand.Insert(new DeleteAllMuralsCommand().InvokeWithUndo());
            
            ChangeManager.PerformUpdate();

            // Removes every non-horizontal Hollow aperture on the current level. Iterating from
            // the end keeps the indices not yet visited valid if a removal shrinks the list. Doors
            // and other aperture kinds are kept.
            for (int i = Priteza.Framework.Get.CurLevel.Apertures.Count - 1; i >= 0; i--)
            {
                var aperture = Priteza.Framework.Get.CurLevel.Apertures[i];
                if (!(aperture is Hollow) || aperture.IsHorizontal()) continue;
                complexCommand.Insert((new RemoveApertureCommand(aperture)).InvokeWithUndo());
            }

            // Places the door wall's contents on the room door face. Items whose template
            // Location.Y exceeds 500 are not placed here. They are returned in a new face data,
            // and the next call places that remainder with the general face routine.
            var temlateWallFace = CreateSpacifications(complexCommand, invertHinges, templateLineData, aperturedFace,
                aperturedApLine, ap, angleChangeVector, templateMurals, wallsCreated);

            var wfSpecific = aperturedFace as WallFace;

            var ridWf = wfSpecific;
            // The door face is taken out of the free faces, so the walkers below do not count it
            // as available.
            oldWallFaces.Remove(wfSpecific);
            CreateSpacifications(complexCommand, invertHinges, aperturedFace, temlateWallFace, templateMurals, wallsCreated, maxDist);

            // ccIndex becomes the walkers' skip count. With a single template line that has more
            // walls than the room has faces, that many door-only template walls are skipped
            // without using up a room face. Example: 6 template walls and 4 room faces give 2
            // skips; otherwise the count is 0.
            int ccIndex = templateLines.Count == 1 && templateLineData.TemplateLine.Count > notConstructed.Count ?
                templateLineData.TemplateLine.Count - notConstructed.Count : 0;

            // Indices of the template walls after and before the door wall, wrapping around the
            // ends of the line. hda tells whether the following wall is door-only or empty.
            int stepCounter = templateLineData.TemplateLineIndex == templateLineData.TemplateLine.Count - 1 ?
                0 : templateLineData.TemplateLineIndex + 1;
            bool hda = TemplateLineDataHasAperture(templateLineData.TemplateLine[stepCounter]);

            int stepCounter2 = templateLineData.TemplateLineIndex == 0 ?
                templateLineData.TemplateLine.Count - 1 : templateLineData.TemplateLineIndex - 1;

            // Order of the two walks. The forward walk goes first unless the preceding wall
            // carries content while the following one is door-only or empty. The first walk may
            // wrap past the end of the line. Its returned TplIndex then bounds the second walk,
            // which stops before that index, and the remaining skip count is handed on.
            if (TemplateLineDataHasAperture(templateLineData.TemplateLine[stepCounter2]) || !hda)
            {
                var tpl2step = CreateFacesForward(complexCommand, invertHinges, ridWf, templateLineData.TemplateLine,
                        templateLineData.TemplateLineIndex, templateLineData.TemplateLine.Count, oldWallFaces,
                        ccIndex, templateMurals, wallsCreated);
                ccIndex = tpl2step.CCIndex;
                // ridWf is reset so that the second walk also starts from the door face.
                ridWf = wfSpecific;
                CreateFacesBackward(complexCommand, invertHinges, ridWf, templateLineData.TemplateLine,
                    templateLineData.TemplateLineIndex, tpl2step.TplIndex, oldWallFaces,
                    ccIndex, templateMurals, wallsCreated);
            }
            else
            {
                var tpl2step = CreateFacesBackward(complexCommand, invertHinges, ridWf, templateLineData.TemplateLine,
                        templateLineData.TemplateLineIndex, -1, oldWallFaces,
                        ccIndex, templateMurals, wallsCreated);
                ccIndex = tpl2step.CCIndex;
                ridWf = wfSpecific;
                CreateFacesForward(complexCommand, invertHinges, ridWf, templateLineData.TemplateLine,
                    templateLineData.TemplateLineIndex, tpl2step.TplIndex, oldWallFaces,
                    ccIndex, templateMurals, wallsCreated);
            }

            // The door line is done. The remaining lines are separate wall chains of the template.
            templateLines.Remove(templateLineData.TemplateLine);
            
            var l = templateLines.Count;
            for (int i = 0; i < l; i ++)
            {
                // For each other line, the direction of its first wall is rotated by the
                // template-to-room angle. It is then matched to a free room face whose direction
                // has a dot product within 0.01 of 1 with it, i.e. a face running the same way.
                var loopedWF = templateLines[i];
                var loopedW = loopedWF[0].Segment;
                var ddd = loopedW.GetNormalizedVector();
                var newAngleChangeVector = ddd.Rotate(aa);
                WallFace currentFace = null;
                foreach (var wf in oldWallFaces)
                {
                    var else3 = wf.Direction;
               
                    if (Math.Abs(newAngleChangeVector * else3 - 1) < 0.01)
                    {
                        currentFace = wf;
                        break;
                    }
                }

                if (currentFace == null)
                    continue;

                wfSpecific = currentFace;
                foreach (var sani in loopedWF)
                {
                    // Each face used is removed from the free list. A face that is already gone,
                    // such as a NextInRoom face taken earlier, is still filled.
                    if (oldWallFaces.Contains(wfSpecific))
                        oldWallFaces.Remove(wfSpecific);

                    CreateSpacifications(complexCommand, invertHinges, wfSpecific,
                    sani, templateMurals, wallsCreated, maxDist);
                    // Later walls of the same line go to the following room faces in order. A line
                    // that has no matching face is skipped above.
                    wfSpecific = wfSpecific.NextInRoom;
                }
            }

            // Mural faces recorded during wall placement are filled in rounds. Filling them can
            // create further murals, whose faces go into a new dictionary for the next round. Each
            // FaceData entry leaves the template once it is linked, so the rounds stop when a
            // round links no new face.
            while (wallsCreated.Count > 0)
            {
                var localWallsCreated = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();
                foreach (KeyValuePair<ConstructionFace, SanitaryTemplateFaceData> kvp in wallsCreated)
                {
                    ConstructionFace wfz = kvp.Key;
                    CreateSpacifications(complexCommand, invertHinges, wfz,
                        kvp.Value, templateMurals, localWallsCreated, maxDist);
                }
                wallsCreated = localWallsCreated;
            }

            var wallsCreated2 = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();

            // Free murals of the template are placed by mapping their template position into the
            // room. The faces they create are then filled in rounds, the same way as above.
            foreach (var mur in mTemplate.Murals)
            {
                var dispensatedMural = CreateMural(mur, invertHinges, templateBounds, roomBounds, aa,
                    tl.P1, roomFaceGlob.P1, wallsCreated2);
                if (dispensatedMural != null)
                    complexCommand.Insert(dispensatedMural);
            }

            while (wallsCreated2.Count > 0)
            {
                var localWallsCreated = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();
                foreach (KeyValuePair<ConstructionFace, SanitaryTemplateFaceData> kvp in wallsCreated2)
                {

                    ConstructionFace wfz = kvp.Key;
                    CreateSpacifications(complexCommand, invertHinges, wfz,
                        kvp.Value, templateMurals, localWallsCreated, maxDist);
                }
                wallsCreated2 = localWallsCreated;
            }

            // Sanitary objects that are not bound to a wall are mapped by position. Decorations
            // are passed an empty mural map, so no sanitary mural is ever created for them.
            foreach (var sa in mTemplate.Sanitary)
            {
                CreateRoomObject(complexCommand, sa, templateBounds, roomBounds, aa,
                    tl.P1, roomFaceGlob.P1, templateMurals);
            }

            foreach (var sa in mTemplate.Decorations)
            {
                CreateRoomObject(complexCommand, sa, templateBounds, roomBounds, aa,
                    tl.P1, roomFaceGlob.P1, new Dictionary<int, MuralObjectTemplateProperties>());
            }

            return complexCommand;
        }

        /// <summary>
        /// Places the contents of the template door wall on room face fc. FindLocation measures
        /// each item against the template door ap and the room door tl, so the gaps to the door are
        /// kept. Room objects, showers and decorations are collected in one batch that runs at the
        /// end. Apertures and murals go into complexCommand as soon as they are built.
        /// </summary>
        private SanitaryTemplateFaceData CreateSpacifications(UndoCumulativeCommand complexCommand,
            bool invertHinges,
            (List<SanitaryTemplateFaceData> TemplateLine, int TemplateLineIndex, int TemplateApertureIndex) templateLineData,
            ConstructionFace fc,
            Segment2D tl,
            Segment2D ap,
            Vector2D normalVector,
            Dictionary<int, MuralObjectTemplateProperties> templateMurals,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createLines)
        {
            CumulativeCommand saniClosure = new CumulativeCommand("CreateSani");
            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);
            double maxDist = 30;
            // specIndAp is the template wall that holds the door.
            var specIndAp = templateLineData.TemplateLine[templateLineData.TemplateLineIndex];

            // Catalog objects are resolved before sorting, because the priority comparer orders
            // items by the subcategory of the resolved object.
            for (int i = 0; i < specIndAp.RoomObjects.Count; i++)
            {
                var specificObjectTemplateProperties = specIndAp.RoomObjects[i];
                if (specificObjectTemplateProperties.RoomObject == null)
                {
                    FillRoomObject(specificObjectTemplateProperties);
                }
            }

            // Each list is ordered by the distance of its segment start from the wall start. Room
            // objects are then re-sorted by subcategory priority.
            SortObjectTemplatePropertiesCollection(specIndAp.RoomObjects, specIndAp.Segment.P1);
            SortObjectTemplatePropertiesCollection(specIndAp.Apertures, specIndAp.Segment.P1);
            SortObjectTemplatePropertiesCollection(specIndAp.Murals, specIndAp.Segment.P1);
            SortObjectTemplatePropertiesCollection(specIndAp.Decorations, specIndAp.Segment.P1);

            // Collects the deferred items and shares the wall segment. It is returned to the
            // caller, which places its content afterwards.
            SanitaryTemplateFaceData sani = new SanitaryTemplateFaceData(specIndAp.Segment, 0, -1);
            for (int j = 0; j < specIndAp.RoomObjects.Count; j++)
            {
                var objectProperties = specIndAp.RoomObjects[j];
                SideFaceConnector sfc = new SideFaceConnector(fc);
                var ro = objectProperties.RoomObjectToPlace;
                if (ro != null)
                {
                    if (objectProperties.Location.Y > 500)
                    {
                        sani.RoomObjects.Add(objectProperties);
                        continue;
                    }

                    var z = objectProperties.Location.Z;
                    
                    // The template width is replaced by the catalog object's width, so
                    // FindLocation reserves the real size. An item that has a sanitary mural gets
                    // snap distance 0, so it is never pushed flush against a wall end.
                    objectProperties.Width = ro.Width;
                    var ln = FindLocation(ap, objectProperties, normalVector, roomFaceGlob, tl, invertHinges,
                        templateMurals.ContainsKey(objectProperties.RoomID) ? 0 : maxDist);
                    sfc.Location = new Point3D(ln, z);

                    saniClosure.Add(new AddRoomObjectCommand(ro, sfc));

                    // A sanitary mural belonging to this object is created right after the object
                    // in the same batch. Its stored height is kept unless it exceeds the object's
                    // height or the template had no RoomObject. In those cases SanitaryUtils
                    // computes the height from the placed object.
                    if (templateMurals.ContainsKey(objectProperties.RoomID))
                    {
                        var m = templateMurals[objectProperties.RoomID];
                        double height = m.SaniMuralHeight;
                        if (height > ro.Height || objectProperties.RoomObject == null)
                            height = SanitaryUtils.CalculateMuralHeight(ro);

                        saniClosure.Add(new CreateSanitaryMuralCommand2(
                            m.SaniMuralSize,
                            height,
                            m.SaniMuralCutCorners,
                            m.SaniMuralSegmentLength,
                            m.SaniMuralEnabledFootSpace,
                            m.SaniMuralFootSpaceDepth,
                            m.SaniMuralFootSpaceHeight,
                            m.SaniMuralEnabledFootSpaceLight,
                            m.SaniMuralCorrectMuralSize,
                            m.SaniMuralMaxAdjoiningDistance));
                    }
                }
            }

            for (int j = 0; j < specIndAp.Showers.Count; j++)
            {
                var objectProperties = specIndAp.Showers[j];
                SideFaceConnector sfc = new SideFaceConnector(fc);

                // A shower uses the group's default mounting height as Z, not the template Z.
                ShowerDrainGroup shower = new ShowerDrainGroup(objectProperties.Properties, true);
                var defaultMountingHeight = shower.GetDefaultMountingHeight();
                objectProperties.Width = objectProperties.Properties.Width;
                var ln = FindLocation(ap, objectProperties, normalVector, roomFaceGlob, tl, invertHinges, maxDist);
                sfc.Location = new Point3D(ln, defaultMountingHeight);
                saniClosure.Add(new ShowerDrainGroupCommand(shower, sfc, false));
            }

            // Doors are not created on the fitted wall. p1 is the face-local position and p2 is
            // its global equivalent through the connector matrix.
            for (int j = 0; j < specIndAp.Apertures.Count; j++)
            {
                var objectProperties = specIndAp.Apertures[j];
                if (objectProperties.OpeningType == OpeningType.Door)
                    continue;
                SideFaceConnector sfc = new SideFaceConnector(fc);

                var ln = FindLocation(ap, objectProperties, normalVector, roomFaceGlob, tl, invertHinges, maxDist);
                Point3D p1 = new Point3D(ln, objectProperties.Location.Z);
                Point3D p2 = sfc.Matrix.Transform(p1);
                
                CreateApetureWithParameters(complexCommand, fc, objectProperties, p2, p1);
            }

            for (int j = 0; j < specIndAp.Decorations.Count; j++)
            {
                var objectProperties = specIndAp.Decorations[j];
                SideFaceConnector sfc = new SideFaceConnector(fc);

                if (objectProperties.RoomObjectToPlace == null)
                    FillRoomObject(objectProperties);

                var ro = objectProperties.RoomObjectToPlace;
                if (ro != null)
                {
                    if (objectProperties.Location.Y > 500)
                    {
                        sani.Decorations.Add(objectProperties);
                        continue;
                    }

                    var z = objectProperties.Location.Z;
                    objectProperties.Width = ro.Width;

                    // Decorations lower than 50 are placed by their gaps to the template line
                    // ends, not relative to the door. They are centred on the face when both gaps
                    // agree within maxDist, anchored to the face end when the end gap is smaller
                    // by more than ten times maxDist, and otherwise kept at the start gap.
                    // Example: face 3000, width 400, d1 1800, d2 200. Since 200 is below 1500, x =
                    // 3000 - 200 - 400 = 2400; mirrored, x becomes 200.
                    if (ro.Height < 50)
                    {
                        var l1 = objectProperties.Line.Project(objectProperties.Segment.P1);
                        var l2 = objectProperties.Line.Project(objectProperties.Segment.P2);

                        var d1 = l1.Distance(objectProperties.Line.P1);
                        var d2 = l2.Distance(objectProperties.Line.P2);

                        var x = d1;
                        if (Math.Abs(d1 - d2) < maxDist)
                            x = (fc.Length - ro.Width) / 2;
                        else if (d2 < d1 - maxDist * 10)
                            x = roomFaceGlob.Length - d2 - ro.Width;

                        if (invertHinges)
                            x = roomFaceGlob.Length - x - ro.Width;

                        sfc.Location = new Point3D(x, objectProperties.Location.Y, z);
                        sfc.RotationZ = objectProperties.Angle;
                    }
                    else {
                        var ln = FindLocation(ap, objectProperties, normalVector, roomFaceGlob, tl, invertHinges, maxDist);
                        sfc.Location = new Point3D(ln, z);
                    }

                    saniClosure.Add(new AddRoomObjectCommand(ro, sfc));
                }
            }

            // The batch runs once here, and it is recorded only if it did something.
            var result = saniClosure.InvokeWithUndo();
            if (result != Command.DoNothing)
                complexCommand.Insert(result);

            // wallCreatedSeg remembers the span of the last mural placed on this face, so the next
            // mural can be butted against it.
            Segment2D wallCreatedSeg = null;
            var murals = specIndAp.Murals;
            for (int j = 0; j < murals.Count; j++)
            {
                var objectProperties = murals[j];
                // A sanitary-mural entry is not built here. It only seeds wallCreatedSeg with the
                // projection of the first mural in the matching room object's group, so a
                // following mural can attach to it.
                if (objectProperties.MuralType == MuralObjectTemplateProperties.MuralTypes.SaniMural)
                {
                    foreach (var sp in specIndAp.RoomObjects)
                    {
                        if (sp.RoomID != objectProperties.SaniMuralRoomObjId || sp.RoomObject == null ||
                            sp.RoomObject.Group == null || sp.RoomObject.Group.Murals.Count == 0)
                            continue;

                        var groupMural = sp.RoomObject.Group.Murals[0];
                        AffineTransform muralMatrix = groupMural.GetMatrix2D();
                        Point2D muralStart = muralMatrix.Transform(Point2D.Zero);
                        Point2D muralEnd = muralMatrix.Transform(new Point2D(groupMural.Width, 0));
                        wallCreatedSeg = new Segment2D(roomFaceGlob.Project(muralStart), roomFaceGlob.Project(muralEnd));
                    }
                    continue;
                }

                if (objectProperties.Location.Y > 500)
                {
                    sani.Murals.Add(objectProperties);
                    continue;
                }

                SideFaceConnector sfcMuralSpecMural;
                if (objectProperties.MuralType == MuralObjectTemplateProperties.MuralTypes.Corner)
                    sfcMuralSpecMural = new CornerConnector(fc);
                else
                    sfcMuralSpecMural = new SideFaceConnector(fc);

                var z = objectProperties.Location.Z;
                var ln = FindLocation(ap, objectProperties, normalVector, roomFaceGlob, tl, invertHinges, maxDist);

                double distD = double.NaN;

                // Butting rule for a non-corner mural that continues the previous one in the
                // template. The previous mural must end within 10 of this start, their Y levels
                // must be closer than this mural's depth, and this mural must end more than 50
                // before the line end. Such a mural is placed against wallCreatedSeg instead of at
                // its FindLocation position; when mirrored, it sits Width before the span's start.
                if (wallCreatedSeg != null &&
                    objectProperties.MuralType != MuralObjectTemplateProperties.MuralTypes.Corner &&
                    Math.Abs(murals[j - 1].Location.Y - objectProperties.Location.Y) < objectProperties.Depth &&
                    objectProperties.Segment.P2.Distance(objectProperties.Line.P2) > 50 &&
                    murals[j - 1].Segment.P2.Equals(objectProperties.Segment.P1, 10))
                {
                    if (invertHinges)
                    {
                        distD = objectProperties.Line.Project(
                            wallCreatedSeg.P1).Distance(
                            roomFaceGlob.P1);
                        distD -= objectProperties.Width;
                    }
                    else
                    {
                        distD = objectProperties.Line.Project(
                            wallCreatedSeg.P2).Distance(
                                roomFaceGlob.P1);
                    }

                    ln.X = distD;
                }

                Point3D loc = new Point3D(ln, z);

                // The connector and the mural's own global connector are aligned to the template
                // rotation before the mural is created.
                var muralComp = MuralFromTemplate(objectProperties, invertHinges);

                AlignConnectorToMural(sfcMuralSpecMural.Matrix, loc, objectProperties.Angle, muralComp.GlobalConnector);
                sfcMuralSpecMural.Location = loc;

                complexCommand.Insert(new CreateMuralCommand(muralComp, sfcMuralSpecMural, true).InvokeWithUndo());

                // Span of this mural, from its location along the face X axis, kept for the next
                // iteration.
                wallCreatedSeg = new Segment2D(
                    ln,
                    ln + objectProperties.Segment.Length * Vector2D.OrtX);

                // Faces of the new mural are linked to their template face data, skipping faces
                // that are already linked.
                LinkMuralFaces(muralComp, objectProperties, invertHinges, createLines, true);
            }

            return sani;
        }

        /// <summary>
        /// Walks the template walls after startIndex onto successive room faces. It moves to
        /// PrevInRoom, or to NextInRoom when mirrored. While skipCount is positive, door-only walls
        /// are skipped without moving. A face that is not free is still filled, unless no free
        /// faces remain, which stops the walk. Returns the unused skip count and the last index
        /// visited in the wrap, or -1 if there was no wrap.
        /// </summary>
        private (int CCIndex, int TplIndex) CreateFacesForward(UndoCumulativeCommand complexCommand, bool invertHinges,
            WallFace wallFace, List<SanitaryTemplateFaceData> templateLine, int startIndex, int endIndex,
            List<WallFace> freeFaces, int skipCount, Dictionary<int, MuralObjectTemplateProperties> templateMurals,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces)
        {
            int lastIndex = -1;
            double maxDist = 30;
            // The flag starts true only for a bounded walk. After that it is true unless the last
            // placed wall was the final one in the line. Example: 5 walls, start 2, end 5. Walls 3
            // and 4 are placed, the flag ends false, and the wrap covers walls 0 and 1.
            bool skipWrapAround = endIndex > startIndex && endIndex != templateLine.Count;

            for (int n = startIndex + 1; n < endIndex; n++)
            {
                var faceData = templateLine[n];
                if (skipCount > 0 && TemplateLineDataHasAperture(faceData))
                {
                    // Skipping the final wall also prevents the wrap.
                    if (n == templateLine.Count - 1)
                        skipWrapAround = true;
                    skipCount--;
                    continue;
                }

                wallFace = invertHinges ? wallFace.NextInRoom : wallFace.PrevInRoom;
                if (freeFaces.Contains(wallFace))
                    freeFaces.Remove(wallFace);
                else if (freeFaces.Count == 0)
                    break;

                CreateSpacifications(complexCommand, invertHinges, wallFace, faceData, templateMurals, createdFaces, maxDist);
                skipWrapAround = n != templateLine.Count - 1;
            }

            if (!skipWrapAround)
            {
                // The wrap continues from index 0 up to the door wall and stops at the first
                // door-only wall, which is left unfilled.
                for (int n = 0; n <= startIndex - 1; n++)
                {
                    lastIndex = n;
                    var faceData = templateLine[n];
                    if (TemplateLineDataHasAperture(faceData))
                        break;

                    wallFace = invertHinges ? wallFace.NextInRoom : wallFace.PrevInRoom;
                    if (freeFaces.Contains(wallFace))
                        freeFaces.Remove(wallFace);
                    else if (freeFaces.Count == 0)
                        break;

                    CreateSpacifications(complexCommand, invertHinges, wallFace, faceData, templateMurals, createdFaces, maxDist);
                }
            }

            return (skipCount, lastIndex);
        }

        /// <summary>
        /// Mirror image of CreateFacesForward. It walks the template walls before startIndex down
        /// to endIndex + 1, moving to NextInRoom (PrevInRoom when mirrored). It may then wrap from
        /// the last template wall down towards startIndex. Returns the unused skip count and the
        /// last index visited in the wrap, or templateLine.Count when there was no wrap.
        /// </summary>
        private (int CCIndex, int TplIndex) CreateFacesBackward(UndoCumulativeCommand complexCommand, bool invertHinges,
            WallFace wallFace, List<SanitaryTemplateFaceData> templateLine, int startIndex, int endIndex,
            List<WallFace> freeFaces, int skipCount, Dictionary<int, MuralObjectTemplateProperties> templateMurals,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces)
        {
            double maxDist = 30;
            int lastIndex = templateLine.Count;
            // The flag is set at the top of each iteration and becomes false only when index 0 is
            // reached and not skipped. So the wrap follows only a walk that got to the start of
            // the line. A walk that never runs, with endIndex -1, also wraps.
            bool skipWrapAround = endIndex < startIndex && endIndex != -1;

            for (int n = startIndex - 1; n > endIndex; n--)
            {
                skipWrapAround = n != 0;
                var faceData = templateLine[n];
                if (skipCount > 0 && TemplateLineDataHasAperture(faceData))
                {
                    if (n == 0)
                        skipWrapAround = true;
                    skipCount--;
                    continue;
                }

                wallFace = invertHinges ? wallFace.PrevInRoom : wallFace.NextInRoom;
                if (freeFaces.Contains(wallFace))
                    freeFaces.Remove(wallFace);
                else if (freeFaces.Count == 0)
                    break;

                CreateSpacifications(complexCommand, invertHinges, wallFace, faceData, templateMurals, createdFaces, maxDist);
            }

            if (!skipWrapAround)
            {
                for (int n = templateLine.Count - 1; n > startIndex; n--)
                {
                    lastIndex = n;
                    var faceData = templateLine[n];
                    if (TemplateLineDataHasAperture(faceData))
                        break;

                    wallFace = invertHinges ? wallFace.PrevInRoom : wallFace.NextInRoom;
                    if (freeFaces.Contains(wallFace))
                        freeFaces.Remove(wallFace);
                    else if (freeFaces.Count == 0)
                        break;

                    CreateSpacifications(complexCommand, invertHinges, wallFace, faceData, templateMurals, createdFaces, maxDist);
                }
            }

            return (skipCount, lastIndex);
        }

        /// <summary>
        /// True when a template wall carries nothing but doors: no room objects, murals, showers or
        /// decorations, and every aperture is a door. A wall with no items at all also returns
        /// true.
        /// </summary>
        private bool TemplateLineDataHasAperture(SanitaryTemplateFaceData faceData)
        {
            if (faceData.RoomObjects.Count > 0 || faceData.Murals.Count > 0 ||
                faceData.Showers.Count > 0 || faceData.Decorations.Count > 0)
                return false;

            foreach (var aperture in faceData.Apertures)
            {
                if (aperture.OpeningType != OpeningType.Door)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Turns an item's template gaps to the wall ends into a face-local X offset. The rules
        /// apply in this order: a start gap below snapDistance snaps to 0; an end gap below it
        /// snaps to faceLength - width; gaps equal within tolerance centre the item; an end gap
        /// smaller by more than ten tolerances keeps the end gap; otherwise the start gap is kept.
        /// Example: segmentLength 3000, width 600, tolerance 30, gaps 2000 and 400. Since 400 is
        /// below 1700, the offset is 3000 - 400 - 600 = 2000; mirrored, it becomes 400.
        /// </summary>
        private static double GetOffsetOnFace(double toStart, double toEnd, double snapDistance, double tolerance,
            double faceLength, double segmentLength, double width, double trailingWidth, bool invertHinges)
        {
            double offset = toStart;
            if (toStart < snapDistance)
                offset = 0;
            else if (toEnd < snapDistance)
                offset = faceLength - width;
            else if (Math.Abs(toStart - toEnd) < tolerance)
                offset = (segmentLength - width) / 2;
            else if (toEnd < toStart - tolerance * 10)
                offset = segmentLength - toEnd - trailingWidth;

            // Mirroring reflects the offset within the segment, so the item's far edge takes the
            // place of its near edge.
            if (invertHinges)
                offset = segmentLength - offset - width;
            return offset;
        }

        /// <summary>
        /// Creates the apertures of one template face on fc. Each is positioned by GetOffsetOnFace
        /// with the template Y and Z, and the global point comes from the face connector's matrix.
        /// </summary>
        private void CreateApertures(UndoCumulativeCommand complexCommand, SanitaryTemplateFaceData faceData,
            ConstructionFace fc, bool invertHinges, double maxDist)
        {
            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);
            SortObjectTemplatePropertiesCollection(faceData.Apertures, faceData.Segment.P1);
            SideFaceConnector sfc = new SideFaceConnector(fc);

            foreach (var aperture in faceData.Apertures)
            {
                Point2D start = aperture.Line.Project(aperture.Segment.P1);
                Point2D end = aperture.Line.Project(aperture.Segment.P2);
                double offset = GetOffsetOnFace(start.Distance(aperture.Line.P1), end.Distance(aperture.Line.P2),
                    maxDist, maxDist, fc.Length, roomFaceGlob.Length, aperture.Width, aperture.Width, invertHinges);

                Point3D local = new Point3D(offset, aperture.Location.Y, aperture.Location.Z);
                Point3D global = sfc.Matrix.Transform(local);
                CreateApetureWithParameters(complexCommand, fc, aperture, global, local);
            }
        }

        /// <summary>
        /// Builds an aperture from template properties and inserts it into fc's construction at the
        /// global point p2. A Free type with face outlines becomes a FreeHollow, and a Free type
        /// without outlines falls back to Standard. Doors return early. Only the Hollow opening
        /// type is inserted; other types are built but not inserted. Pending changes are applied in
        /// every case except doors.
        /// </summary>
        private void CreateApetureWithParameters(UndoCumulativeCommand complexCommand, ConstructionFace fc,
            ApertureObjectTemplateProperties objectProperties, Point3D p2, Point3D p1)
        {
            if (objectProperties.OpeningType == OpeningType.Door)
                return;

            ApertureTypes apertureType = objectProperties.ApertureType;
            Aperture aperture = null;
            if (apertureType == ApertureTypes.Free && objectProperties.Faces != null &&
                objectProperties.Faces.Count > 0)
            {
                List<Shape> shapes = new List<Shape>();
                foreach (ShapePart face in objectProperties.Faces)
                {
                    shapes.Add(new Line2D(face.GetP1(), face.GetP2()));
                }

                aperture = new FreeHollow(shapes, objectProperties.Depth);
            }
            else
            {
                if (apertureType == ApertureTypes.Free)
                    apertureType = ApertureTypes.Standard;

                aperture = new ApertureConstructor(apertureType, string.Empty).Construct(null);
                aperture.Width = objectProperties.Width;
                aperture.Height = objectProperties.Height;
            }

            if (objectProperties.OpeningType == OpeningType.Hollow)
            {
                var h = aperture as Hollow;
                h.Depth = objectProperties.Depth;
                // Right after the insert, Get.CurAperture is read, its Distance and MountingHeight
                // are set from the local point p1, and the change is flagged.
                complexCommand.Insert(new CreateApertureCommand2(h, (IAperturable)fc.Construction, p2.ToPointXY(), true).InvokeWithUndo());

                var t = Priteza.Framework.Get.CurAperture;
                t.Distance = p1.X;
                t.MountingHeight = p1.Z;
                ChangeManager.Invalidate(t, ChangeAspect.Distance);
            }
            ChangeManager.PerformUpdate();
        }

        /// <summary>
        /// Places a free template mural by mapping its position into the room. SaniMural entries
        /// return null. The rotation is the template's degrees minus the template-to-room angle
        /// converted from radians to degrees. The new mural's faces are linked to template face
        /// data for the later rounds.
        /// </summary>
        private Command CreateMural(MuralObjectTemplateProperties template, bool invertHinges,
            Rectangle2D templateBounds, Rectangle2D roomBounds, double angle, Point2D templateOrigin,
            Point2D roomOrigin, Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces)
        {
            Mural mural = MuralFromTemplate(template, invertHinges);
            if (mural == null)
                return null;

            var placement = MapToRoom(template, templateBounds, roomBounds, angle, templateOrigin, roomOrigin);
            mural.GlobalConnector.Location = new Point3D(placement.Location, template.Location.Z);
            mural.GlobalConnector.RotationZ = template.Angle - angle * 180 / Math.PI;
            AlignConnector(placement.Connector, mural.GlobalConnector);

            Command command = new CreateMuralCommand(mural, placement.Connector, true).InvokeWithUndo();
            LinkMuralFaces(mural, template, false, createdFaces, false);
            return command;
        }

        /// <summary>
        /// Maps a template position into the room by rotating and scaling about the two door-wall
        /// start points. The offset from templateOrigin is rotated by -angle and divided by scale,
        /// which is the ratio of the two origin-to-centre distances. Example: origin-to-centre
        /// lengths of 2000 in the template and 2500 in the room give scale 0.8, so a point 1000
        /// from the template origin lands 1250 from the room origin.
        /// </summary>
        private (AbstractConnector Connector, Point2D Location) MapToRoom(BaseObjectTemplateProperties props,
            Rectangle2D templateBounds, Rectangle2D roomBounds, double angle, Point2D templateOrigin, Point2D roomOrigin)
        {
            Point3D templateLocation = props.Location;
            Vector2D templateSpan = new Vector2D(templateOrigin, templateBounds.Center);
            Vector2D roomSpan = new Vector2D(roomOrigin, roomBounds.Center);
            double scale = templateSpan.Length() / roomSpan.Length();

            Vector2D fromOrigin = new Vector2D(templateOrigin, templateLocation.ToPointXY());
            Vector2D offset = fromOrigin.Rotate(-angle);
            offset /= scale;
            Point2D location = roomOrigin + offset;

            Vector2D axis = Vector2D.OrtX;
            Vector2D direction = axis.Rotate(props.Angle / 180 * Math.PI - angle);
            // The connector is looked up at a probe half the item's width along its rotated axis.
            // The probe uses the unclamped location; the clamping below only changes the returned
            // point.
            Point2D probe = location + direction * props.Width / 2;

            if (location.X < roomBounds.MinX)
                location.X = roomBounds.MinX;
            if (location.Y < roomBounds.MinY)
                location.Y = roomBounds.MinY;
            if (location.X > roomBounds.MaxX)
                location.X = roomBounds.MaxX;
            if (location.Y > roomBounds.MaxY)
                location.Y = roomBounds.MaxY;

            return (ConnectorUtil.GetNearestConnectorWithoutTops(EffectiveRoom, probe, false, true), location);
        }

        /// <summary>
        /// Places a free template item. It resolves the catalog object, maps the position and
        /// rotation into the room, aligns the found connector to the object's global placement, and
        /// adds the object. Items with no catalog match are skipped.
        /// </summary>
        private void CreateRoomObject(UndoCumulativeCommand complexCommand, SanitaryObjectTemplateProperties props,
            Rectangle2D templateBounds, Rectangle2D roomBounds, double angle, Point2D templateOrigin,
            Point2D roomOrigin, Dictionary<int, MuralObjectTemplateProperties> templateMurals)
        {
            if (props.RoomObjectToPlace == null)
                FillRoomObject(props);

            RoomObject roomObject = props.RoomObjectToPlace;
            if (roomObject == null)
                return;

            var placement = MapToRoom(props, templateBounds, roomBounds, angle, templateOrigin, roomOrigin);
            AbstractConnector connector = placement.Connector;
            roomObject.GlobalConnector.Location = new Point3D(placement.Location, props.Location.Z);
            roomObject.GlobalConnector.RotationZ = props.Angle - angle * 180 / Math.PI;
            AlignConnector(connector, roomObject.GlobalConnector);

            // On a wall side connector, a negative local Y and then a negative local X are clamped
            // to 0. The global location is recomputed from the connector matrix after each change,
            // so neither local coordinate stays negative.
            if (connector is SideFaceConnector sideConnector && sideConnector.Face is WallFace)
            {
                Point3D local = connector.Location;
                if (connector.Location.Y < 0)
                {
                    connector.Location = new Point3D(local.X, 0, local.Z);
                    roomObject.GlobalConnector.Location = connector.Matrix.Transform(connector.Location);
                    local = connector.Location;
                }
                if (connector.Location.X < 0)
                {
                    connector.Location = new Point3D(0, local.Y, local.Z);
                    roomObject.GlobalConnector.Location = connector.Matrix.Transform(connector.Location);
                }
            }

            complexCommand.Insert(new AddRoomObjectCommand(roomObject, connector).InvokeWithUndo());

            // The mural height check reads Get.CurRoomObject, taken right after the add command
            // has run.
            if (templateMurals.ContainsKey(props.RoomID))
            {
                var mural = templateMurals[props.RoomID];
                double height = mural.SaniMuralHeight;
                if (height > Priteza.Framework.Get.CurRoomObject.Height || props.RoomObject == null)
                    height = SanitaryUtils.CalculateMuralHeight(Priteza.Framework.Get.CurRoomObject);
                complexCommand.Insert(NewSanitaryMuralCommand(mural, height).InvokeWithUndo());
            }
        }

        /// <summary>
        /// Builds a sanitary mural command from a mural template's settings and the given height,
        /// without running it.
        /// </summary>
        private static Command NewSanitaryMuralCommand(MuralObjectTemplateProperties mural, double height)
        {
            return new CreateSanitaryMuralCommand2(
                mural.SaniMuralSize,
                height,
                mural.SaniMuralCutCorners,
                mural.SaniMuralSegmentLength,
                mural.SaniMuralEnabledFootSpace,
                mural.SaniMuralFootSpaceDepth,
                mural.SaniMuralFootSpaceHeight,
                mural.SaniMuralEnabledFootSpaceLight,
                mural.SaniMuralCorrectMuralSize,
                mural.SaniMuralMaxAdjoiningDistance);
        }

        /// <summary>
        /// Computes the face-local position of an item on the door wall so that it keeps its
        /// relation to the door. ap is the template door, roomAperture is the room door on
        /// roomFace, and normalVector is the template wall direction. The sign of the vector from
        /// the door end to the item start, taken along that direction, tells whether the item lies
        /// before or after the door. The returned Y is the template Location.Y.
        /// </summary>
        private Point2D FindLocation(Segment2D ap, BaseObjectTemplateProperties props, Vector2D normalVector,
            Segment2D roomFace, Segment2D roomAperture, bool invertHinges, double maxDist)
        {
            double clearance = 50;

            if (new Vector2D(ap.P2, props.Segment.P1) * normalVector < 0)
            {
                // The object lies before the door on the template line.
                Point2D start = props.Line.Project(props.Segment.P1);
                Point2D end = props.Line.Project(props.Segment.P2);
                double toAperture = ap.P1.Distance(end);
                double fromLineStart = props.Line.P1.Distance(start);
                // available is the room gap on the item's side of the door: from the face start to
                // the door start, or, when mirrored, from the door end to the face end. Example,
                // not mirrored: available 1200, width 600, fromLineStart 500, toAperture 100. No
                // snap and no centring apply; 100 is below 500 and 1200 - 700 is at least 0, so
                // the offset is 1200 - 100 - 600 = 500.
                double available = invertHinges
                    ? roomAperture.P2.Distance(roomFace.P2)
                    : roomAperture.P1.Distance(roomFace.P1);

                double offset = invertHinges ? roomFace.Length - fromLineStart - props.Width : fromLineStart;
                // An item near the template wall end snaps flush to the room wall end. If it fits
                // nowhere before the door, the last rule also pushes it flush to that end.
                if (fromLineStart < maxDist)
                    offset = invertHinges ? roomFace.Length - props.Width : 0;
                else if (Math.Abs(toAperture - fromLineStart) < 30)
                    offset = (invertHinges ? roomFace.Length - available : 0) + (available - props.Width) / 2;
                else if (toAperture < fromLineStart && available - (toAperture + props.Width) >= 0)
                    offset = invertHinges ? roomFace.Length - available + toAperture : available - toAperture - props.Width;
                else if (available - fromLineStart - props.Width < 0)
                    offset = invertHinges ? roomFace.Length - props.Width : 0;

                return new Point2D(offset, props.Location.Y);
            }

            // After the door, fromAperture is the template gap from the door end and toLineEnd is
            // the gap to the wall end. space is the room length beyond the door, and apertureEnd
            // is where the room door ends, 0 when mirrored. Example: face 3000 with the room door
            // ending at 900, so space is 2100; fromAperture 300, toLineEnd 1000, width 600. No
            // rule fires and 300 + 600 fits, so the position is 900 + 300 = 1200.
            double fromAperture = ap.P2.Distance(props.Segment.P1);
            double toLineEnd = props.Line.P2.Distance(props.Segment.P2);
            double space = invertHinges
                ? roomAperture.P1.Distance(roomFace.P1)
                : roomAperture.P2.Distance(roomFace.P2);
            double apertureEnd = invertHinges ? 0 : roomFace.P1.Distance(roomAperture.P2);

            double position = invertHinges ? space - fromAperture - props.Width : apertureEnd + fromAperture;
            // An item that does not fit beyond the door is placed at the clearance distance from
            // the door instead.
            if (toLineEnd < maxDist)
                position = invertHinges ? 0 : roomFace.Length - props.Width;
            else if (Math.Abs(fromAperture - toLineEnd) < 30)
                position = apertureEnd + (space - props.Width) / 2;
            else if (toLineEnd < fromAperture && space - (toLineEnd + props.Width) >= 0)
                position = invertHinges ? toLineEnd : roomFace.Length - toLineEnd - props.Width;
            else if (space - (fromAperture + props.Width) < 0)
                position = invertHinges ? space - clearance - props.Width : apertureEnd + clearance;

            return new Point2D(position, props.Location.Y);
        }

        /// <summary>
        /// General routine that places every kind of item from one template face data on fc, in
        /// this order: sanitary objects, showers, apertures, murals and decorations. Unlike the
        /// door-wall overload, it positions items only by their gaps to the face ends, through
        /// GetOffsetOnFace. New mural faces go into createLines for the next round.
        /// </summary>
        private void CreateSpacifications(UndoCumulativeCommand complexCommand, bool invertHinges, ConstructionFace fc,
            SanitaryTemplateFaceData faceData, Dictionary<int, MuralObjectTemplateProperties> templateMurals,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createLines, double maxDist)
        {
            Command command = CreateSanitaryObjects(faceData, fc, templateMurals, maxDist, invertHinges);
            if (command != null && command != Command.DoNothing)
                complexCommand.Insert(command);

            command = CreateShowers(faceData, fc, invertHinges, maxDist);
            if (command != null && command != Command.DoNothing)
                complexCommand.Insert(command);

            CreateApertures(complexCommand, faceData, fc, invertHinges, maxDist);
            CreateMurals(complexCommand, faceData, fc, createLines, invertHinges, maxDist);

            CumulativeCommand decorations = CreateDecorations(faceData, fc, maxDist, invertHinges);
            if (decorations != null && decorations != Command.DoNothing && decorations.Commands.Count > 0)
                complexCommand.Insert(decorations);
        }

        /// <summary>
        /// Positions each decoration with GetOffsetOnFace. Z is made relative to the construction's
        /// global mounting height, and the rotation comes from the template. Entries without a
        /// catalog object are skipped. The end snap uses fc.Length, while the other rules use the
        /// global segment length.
        /// </summary>
        private CumulativeCommand CreateDecorations(SanitaryTemplateFaceData faceData, ConstructionFace fc,
            double maxDist, bool invertHinges)
        {
            CumulativeCommand command = new CumulativeCommand("CreateDecorations");
            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);
            SortObjectTemplatePropertiesCollection(faceData.Decorations, faceData.Segment.P1);

            foreach (var decoration in faceData.Decorations)
            {
                SideFaceConnector sfc = new SideFaceConnector(fc);
                if (decoration.RoomObjectToPlace == null)
                    FillRoomObject(decoration);

                RoomObject ro = decoration.RoomObjectToPlace;
                if (ro == null)
                    continue;

                double z = decoration.Location.Z - fc.Construction.GlobalMountingHeight;
                Point2D start = decoration.Line.Project(decoration.Segment.P1);
                Point2D end = decoration.Line.Project(decoration.Segment.P2);
                double offset = GetOffsetOnFace(start.Distance(decoration.Line.P1), end.Distance(decoration.Line.P2),
                    maxDist, maxDist, fc.Length, roomFaceGlob.Length, ro.Width, ro.Width, invertHinges);

                sfc.Location = new Point3D(offset, decoration.Location.Y, z);
                sfc.RotationZ = decoration.Angle;
                command.Insert(new AddRoomObjectCommand(ro, sfc).InvokeWithUndo());
            }

            return command;
        }

        /// <summary>
        /// Adds the sanitary objects of one face data on fc. Returns null when there is no face or
        /// the face data has no room objects. After catalog objects are resolved and sorted, some
        /// items are placed relative to an earlier one: a mirror cabinet to the first washbasin
        /// cabinet, and toilet accessories or flush plates to the first toilet. Every other item is
        /// placed by GetOffsetOnFace.
        /// </summary>
        private Command CreateSanitaryObjects(SanitaryTemplateFaceData faceData, ConstructionFace fc,
            Dictionary<int, MuralObjectTemplateProperties> templateMurals, double maxDist, bool invertHinges)
        {
            if (fc == null || faceData.RoomObjects.Count == 0)
                return null;

            CumulativeCommand command = new CumulativeCommand("CreateSani");
            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);

            foreach (var sp in faceData.RoomObjects)
            {
                if (sp.RoomObjectToPlace == null)
                    FillRoomObject(sp);
            }

            SortObjectTemplatePropertiesCollection(faceData.RoomObjects, faceData.Segment.P1);

            var toilets = new List<SanitaryObjectTemplateProperties>();
            var washbasinCabinets = new List<SanitaryObjectTemplateProperties>();

            foreach (var sp in faceData.RoomObjects)
            {
                SideFaceConnector sfc = new SideFaceConnector(fc);
                RoomObject ro = sp.RoomObjectToPlace;
                if (ro == null)
                    continue;

                SanitaryObjectType objectType = ro.SanitaryObject?.GetObjectType();
                if (IsWashbasinCabinet(objectType))
                    washbasinCabinets.Add(sp);
                else if (objectType.SubCategory.Type == SanitarySubCategoryTypes.Toilet)
                    toilets.Add(sp);

                // An object that has a sanitary mural gets snap distance 0, so it keeps its
                // template gaps instead of snapping to a face end.
                double snapDistance = templateMurals.ContainsKey(sp.RoomID) ? 0 : maxDist;

                // A mirror cabinet keeps its template offset from the cabinet, added to the
                // cabinet object's location. When the template had no RoomObject, the shift is
                // reduced by half the difference between the catalog width and the template width.
                // Example: template width 600 and catalog width 800 move the shift by -100 along
                // X.
                if (IsMirrorCabinet(objectType) && washbasinCabinets.Count > 0)
                {
                    var cabinet = washbasinCabinets[0];
                    Vector3D shift = new Vector3D(cabinet.Location, sp.Location);
                    if (sp.RoomObject == null && sp.RoomObjectToPlace != null)
                        shift -= (sp.RoomObjectToPlace.Width - sp.Width) / 2 * Vector3D.OrtX;
                    sfc.Location = cabinet.RoomObjectToPlace.Location + shift;
                }
                else if ((objectType.SubCategory.Type == SanitarySubCategoryTypes.ToiletAccessory ||
                          objectType.SubCategory.Type == SanitarySubCategoryTypes.FlushPlate) && toilets.Count > 0)
                {
                    // Toilet accessories and flush plates keep their template offset from the
                    // first toilet. If the template toilet had no RoomObject, the shift grows by
                    // the catalog height minus the template height. Example: a template toilet 400
                    // high replaced by one 420 high moves the accessory up 20.
                    var toilet = toilets[0];
                    Vector3D shift = new Vector3D(toilet.Location, sp.Location);
                    if (toilet.RoomObject == null && toilet.RoomObjectToPlace != null)
                        shift += (toilet.RoomObjectToPlace.Height - toilet.Height) * Vector3D.OrtZ;
                    sfc.Location = toilet.RoomObjectToPlace.Location + shift;
                }
                else
                {
                    // Z is converted from template level to a height relative to the
                    // construction's global mounting height.
                    double z = sp.Location.Z - fc.Construction.GlobalMountingHeight;
                    Point2D start = sp.Line.Project(sp.Segment.P1);
                    Point2D end = sp.Line.Project(sp.Segment.P2);
                    double offset = GetOffsetOnFace(start.Distance(sp.Line.P1), end.Distance(sp.Line.P2),
                        snapDistance, maxDist, roomFaceGlob.Length, roomFaceGlob.Length, ro.Width, ro.Width, invertHinges);
                    sfc.Location = new Point3D(offset, sp.Location.Y, z);
                }

                sfc.RotationZ = sp.Angle;
                command.Insert(new AddRoomObjectCommand(ro, sfc).InvokeWithUndo());

                if (templateMurals.ContainsKey(sp.RoomID))
                {
                    var mural = templateMurals[sp.RoomID];
                    double height = mural.SaniMuralHeight;
                    if (height > ro.Height || sp.RoomObject == null)
                        height = SanitaryUtils.CalculateMuralHeight(ro);
                    command.Insert(NewSanitaryMuralCommand(mural, height).InvokeWithUndo());
                }
            }

            return command;
        }

        /// <summary>
        /// Builds one shower drain group per template shower, at the GetOffsetOnFace offset, local
        /// Y 0 and the group's default mounting height. It then runs the batch and returns the
        /// result. Returns null only when fc is null.
        /// </summary>
        private Command CreateShowers(SanitaryTemplateFaceData faceData, ConstructionFace fc, bool invertHinges, double maxDist)
        {
            if (fc == null)
                return null;

            CumulativeCommand command = new CumulativeCommand("CreateShowerGroup");
            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);

            foreach (var shower in faceData.Showers)
            {
                SideFaceConnector sfc = new SideFaceConnector(fc);
                Point2D start = shower.Line.Project(shower.Segment.P1);
                Point2D end = shower.Line.Project(shower.Segment.P2);
                ShowerDrainGroup group = new ShowerDrainGroup(shower.Properties, true);

                double offset = GetOffsetOnFace(start.Distance(shower.Line.P1), end.Distance(shower.Line.P2),
                    maxDist, maxDist, fc.Length, roomFaceGlob.Length, shower.Properties.Width, shower.Properties.Width, invertHinges);

                sfc.Location = new Point3D(offset, 0, group.GetDefaultMountingHeight());
                command.Add(new ShowerDrainGroupCommand(group, sfc, false));
            }

            return command.InvokeWithUndo();
        }

        /// <summary>
        /// Places the murals of one face data on fc in order along the wall. A mural is butted
        /// against the previous one when the template shows them joined: the previous end lies
        /// within 1 of this start, the Y levels are closer than this mural's depth, and this mural
        /// ends more than 50 before the line end. Otherwise GetOffsetOnFace positions it, with the
        /// segment length as the trailing width.
        /// </summary>
        private void CreateMurals(UndoCumulativeCommand complexCommand, SanitaryTemplateFaceData faceData, ConstructionFace fc,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createLines, bool invertHinges, double maxDist)
        {
            if (faceData.Murals.Count == 0)
                return;

            Segment2D roomFaceGlob = new Segment2D(fc.GlobalStartPoint, fc.GlobalEndPoint);
            SortObjectTemplatePropertiesCollection(faceData.Murals, faceData.Segment.P1);

            Segment2D previous = null;
            for (int i = 0; i < faceData.Murals.Count; i++)
            {
                var template = faceData.Murals[i];
                Mural mural = MuralFromTemplate(template, invertHinges);
                if (mural == null)
                    continue;

                SideFaceConnector connector = template.MuralType == MuralObjectTemplateProperties.MuralTypes.Corner
                    ? new CornerConnector(fc)
                    : new SideFaceConnector(fc);

                Point2D start = template.Line.Project(template.Segment.P1);
                Point2D end = template.Line.Project(template.Segment.P2);

                double offset = double.NaN;
                if (previous != null &&
                    template.MuralType != MuralObjectTemplateProperties.MuralTypes.Corner &&
                    Math.Abs(faceData.Murals[i - 1].Location.Y - template.Location.Y) < template.Depth &&
                    template.Segment.P2.Distance(template.Line.P2) > 50 &&
                    faceData.Murals[i - 1].Segment.P2.Equals(template.Segment.P1, 1))
                {
                    if (invertHinges)
                        offset = template.Line.Project(previous.P1).X - template.Width;
                    else
                        offset = template.Line.Project(previous.P2).X;
                }

                // NaN marks that no butting happened, so the general offset rules apply.
                if (double.IsNaN(offset))
                {
                    offset = GetOffsetOnFace(start.Distance(template.Line.P1), end.Distance(template.Line.P2),
                        maxDist, maxDist, fc.Length, roomFaceGlob.Length, template.Width, template.Segment.Length, invertHinges);
                }

                Point3D location = new Point3D(offset, template.Location.Y,
                    template.Location.Z - fc.Construction.GlobalMountingHeight);
                AlignConnectorToMural(connector.Matrix, location, template.Angle, mural.GlobalConnector);
                complexCommand.Insert(new CreateMuralCommand(mural, connector, true).InvokeWithUndo());

                Point2D placed = mural.Location.ToPointXY();
                // previous is rebuilt from the placed mural's location plus its projected template
                // length along X.
                previous = new Segment2D(placed, placed + start.Distance(end) * Vector2D.OrtX);

                LinkMuralFaces(mural, template, invertHinges, createLines, false);
            }
        }

        /// <summary>
        /// Attaches template face data to the faces of a newly built mural. Every remaining
        /// FaceData entry whose ConstructionID equals the template's RoomID and whose FaceId is not
        /// negative is mapped to mural.Faces[FaceId]. The entry is then removed from
        /// mTemplate.FaceData, so it is linked at most once. Iterating backwards keeps the indices
        /// not yet visited valid during removal.
        /// </summary>
        private void LinkMuralFaces(Mural mural, MuralObjectTemplateProperties template, bool invertHinges,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces, bool skipKnownFaces)
        {
            if (mTemplate.FaceData == null)
                return;

            for (int i = mTemplate.FaceData.Count - 1; i >= 0; i--)
            {
                SanitaryTemplateFaceData data = mTemplate.FaceData[i];
                if (data.ConstructionID != template.RoomID || data.FaceId < 0)
                    continue;

                int faceId = data.FaceId;
                // When mirrored, face ids are remapped. For a StandardMural, even ids move by 2 (0
                // to 2, 2 to 0, 4 to 2) and odd ids stay. For a FreeMural the ids are reversed, so
                // with 6 faces id 1 becomes 4. Other mural kinds keep their id.
                if (invertHinges)
                {
                    if (mural is StandardMural)
                        faceId = faceId % 2 == 0 ? (faceId - 2 < 0 ? faceId + 2 : faceId - 2) : faceId;
                    else if (mural is FreeMural)
                        faceId = mural.Faces.Count - faceId - 1;
                }

                var face = mural.Faces[faceId];
                // With skipKnownFaces, a face already linked keeps its earlier data, and this
                // entry stays in FaceData.
                if (skipKnownFaces && createdFaces.ContainsKey(face))
                    continue;

                createdFaces.Add(face, data);
                mTemplate.FaceData.RemoveAt(i);
            }
        }

        /// <summary>
        /// Builds the template's walls in an empty room and places everything at its stored local
        /// coordinates, with no fitting or mirroring. Walls are drawn one by one and the loop is
        /// closed. Wall face data are then matched to back faces and filled, and mural faces are
        /// filled in rounds. Free murals and sanitary objects attach to their nearest connectors.
        /// Returns DoNothing when the template has no walls.
        /// </summary>
        private Command InsertRectangularWalls()
        {
            if (mTemplate.Walls == null || mTemplate.Walls.Count == 0)
                return Command.DoNothing;

            UndoCumulativeCommand complexCommand = new UndoCumulativeCommand(this);
            var backFaces = new Dictionary<(Point2D, Point2D), WallFace>();

            for (int i = 0; i < mTemplate.Walls.Count; i++)
            {
                var templateWall = mTemplate.Walls[i];
                complexCommand.Insert(new WallCreateCommand(FrameworkStrings.DRAW_WALLS,
                    templateWall.Line.P1, templateWall.Line.P2).InvokeWithUndo());

                // The wall just created is current. Its back face is indexed by its global
                // endpoints so face data can find it by segment.
                Wall wall = Priteza.Framework.Get.CurWall;
                backFaces.Add((wall.BackFace.GlobalStartPoint, wall.BackFace.GlobalEndPoint), wall.BackFace);

                // Thickness is changed only when it differs from the template depth by more than
                // 1.
                if (Math.Abs(templateWall.Depth - wall.Thickness) > 1)
                    complexCommand.Insert(new SetWallThickness("!", templateWall.Depth).InvokeWithUndo());
            }

            // Closes the outline: the last wall's end knot is removed and the wall is joined to
            // the first wall's start knot. The walls are then normalised, the geometry is marked
            // changed, and the apertures are updated before any face is used.
            Level level = Priteza.Framework.Get.CurLevel;
            Wall lastWall = level.Walls[level.Walls.Count - 1];
            WallKnot endKnot = lastWall.EndKnot;
            Priteza.Framework.Get.CurLevel.Knots.Remove(endKnot);
            lastWall.EndKnot = level.Walls[0].StartKnot;
            new ReverseWallsCommand("Normalize Level", false).BuildCommand(level);
            ChangeManager.Invalidate(Priteza.Framework.Get.Document, ChangeAspect.Geometry);
            ApertureUtilities.UpdateApertures();

            var templateMurals = CheckTemplateMurals();
            var wallFaceData = new Dictionary<WallFace, SanitaryTemplateFaceData>();
            if (mTemplate.FaceData != null)
            {
                // Only wall face data (ConstructionID at most 0) whose segment endpoints equal a
                // back-face key are taken. Matched entries leave FaceData; unmatched ones stay.
                for (int i = mTemplate.FaceData.Count - 1; i >= 0; i--)
                {
                    SanitaryTemplateFaceData data = mTemplate.FaceData[i];
                    if (data.ConstructionID > 0)
                        continue;

                    var key = (data.Segment.P1, data.Segment.P2);
                    if (backFaces.ContainsKey(key))
                    {
                        wallFaceData.Add(backFaces[key], data);
                        mTemplate.FaceData.RemoveAt(i);
                    }
                }
            }

            // Room objects, sanitary murals, showers and decorations of all faces are collected
            // and run as one batch. The batch runs after the apertures and murals of those faces
            // have been inserted.
            CumulativeCommand roomObjects = new CumulativeCommand("CreateRoomObjects");
            var createdFaces = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();

            foreach (var pair in wallFaceData)
            {
                WallFace face = pair.Key;

                foreach (var aperture in pair.Value.Apertures)
                    CreateApertureFromTemplate(complexCommand, face, aperture);

                foreach (var sp in pair.Value.RoomObjects)
                {
                    if (sp.RoomObjectToPlace == null)
                        FillRoomObject(sp);

                    RoomObject ro = sp.RoomObjectToPlace;
                    if (ro == null)
                        continue;

                    SideFaceConnector sfc = new SideFaceConnector(face);
                    // Template locations are used here directly as face-local connector locations.
                    sfc.Location = sp.Location;
                    sfc.RotationZ = sp.Angle;
                    roomObjects.Add(new AddRoomObjectCommand(ro, sfc));

                    if (templateMurals.ContainsKey(sp.RoomID))
                    {
                        var mural = templateMurals[sp.RoomID];
                        double height = mural.SaniMuralHeight;
                        if (height > ro.Height || sp.RoomObject == null)
                            height = SanitaryUtils.CalculateMuralHeight(ro);
                        roomObjects.Add(NewSanitaryMuralCommand(mural, height));
                    }
                }

                foreach (var shower in pair.Value.Showers)
                {
                    SideFaceConnector sfc = new SideFaceConnector(face);
                    sfc.Location = shower.Location;
                    ShowerDrainGroup group = new ShowerDrainGroup(shower.Properties, true);
                    roomObjects.Add(new ShowerDrainGroupCommand(group, sfc, false));
                }

                foreach (var decoration in pair.Value.Decorations)
                {
                    if (decoration.RoomObjectToPlace == null)
                        FillRoomObject(decoration);

                    RoomObject ro = decoration.RoomObjectToPlace;
                    if (ro == null)
                        continue;

                    SideFaceConnector sfc = new SideFaceConnector(face);
                    sfc.Location = decoration.Location;
                    sfc.RotationZ = decoration.Angle;
                    roomObjects.Add(new AddRoomObjectCommand(ro, sfc));
                }

                foreach (var mural in pair.Value.Murals)
                {
                    Command muralCommand = CreateMuralOnFace(face, false, mural, createdFaces);
                    if (muralCommand != null)
                        complexCommand.Insert(muralCommand);
                }
            }

            complexCommand.Insert(roomObjects.InvokeWithUndo());
            // Mural faces created on the walls are filled in rounds. The free murals follow, and
            // then their faces.
            CreateLinkedFaces(complexCommand, createdFaces, templateMurals);

            createdFaces = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();
            foreach (var mural in mTemplate.Murals)
            {
                Command command = CreateMuralOnFace(null, false, mural, createdFaces);
                if (command != null)
                    complexCommand.Insert(command);
            }
            CreateLinkedFaces(complexCommand, createdFaces, templateMurals);

            foreach (var sp in mTemplate.Sanitary)
            {
                if (sp.RoomObjectToPlace == null)
                    FillRoomObject(sp);

                RoomObject ro = sp.RoomObjectToPlace;
                if (ro == null)
                    continue;

                // Free sanitary objects attach to the connector nearest the centre of their
                // template segment and keep their template location and rotation.
                AbstractConnector connector = ConnectorUtil.GetNearestConnectorWithoutTops(EffectiveRoom, sp.Segment.Center, false, true);
                ro.GlobalConnector.Location = sp.Location;
                ro.GlobalConnector.RotationZ = sp.Angle;
                AlignConnector(connector, ro.GlobalConnector);
                complexCommand.Insert(new AddRoomObjectCommand(ro, connector).InvokeWithUndo());

                if (templateMurals.ContainsKey(sp.RoomID))
                {
                    var mural = templateMurals[sp.RoomID];
                    double height = mural.SaniMuralHeight;
                    if (height > Priteza.Framework.Get.CurRoomObject.Height)
                        height = SanitaryUtils.CalculateMuralHeight(Priteza.Framework.Get.CurRoomObject);
                    complexCommand.Insert(NewSanitaryMuralCommand(mural, height).InvokeWithUndo());
                }
            }

            return complexCommand;
        }

        /// <summary>
        /// Fills mural faces round by round. Each face gets its template apertures, room objects
        /// with their sanitary murals, decorations and murals. Template X and Y are kept, and Z is
        /// made relative to the construction's mounting height. Murals built here add their faces
        /// to the next round, and the loop ends when a round links none.
        /// </summary>
        private void CreateLinkedFaces(UndoCumulativeCommand complexCommand,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces,
            Dictionary<int, MuralObjectTemplateProperties> templateMurals)
        {
            while (createdFaces.Count > 0)
            {
                var nextFaces = new Dictionary<ConstructionFace, SanitaryTemplateFaceData>();
                foreach (var pair in createdFaces)
                {
                    ConstructionFace face = pair.Key;

                    foreach (var aperture in pair.Value.Apertures)
                        CreateApertureFromTemplate(complexCommand, face, aperture);

                    foreach (var sp in pair.Value.RoomObjects)
                    {
                        if (sp.RoomObjectToPlace == null)
                            FillRoomObject(sp);

                        RoomObject ro = sp.RoomObjectToPlace;
                        if (ro == null)
                            continue;

                        SideFaceConnector sfc = new SideFaceConnector(face);
                        sfc.Location = new Point3D(sp.Location.X, sp.Location.Y,
                            sp.Location.Z - face.Construction.GlobalMountingHeight);
                        sfc.RotationZ = sp.Angle;
                        complexCommand.Insert(new AddRoomObjectCommand(ro, sfc).InvokeWithUndo());

                        if (templateMurals.ContainsKey(sp.RoomID))
                        {
                            var mural = templateMurals[sp.RoomID];
                            double height = mural.SaniMuralHeight;
                            if (height > Priteza.Framework.Get.CurRoomObject.Height || sp.RoomObject == null)
                                height = SanitaryUtils.CalculateMuralHeight(Priteza.Framework.Get.CurRoomObject);
                            complexCommand.Insert(NewSanitaryMuralCommand(mural, height).InvokeWithUndo());
                        }
                    }

                    foreach (var decoration in pair.Value.Decorations)
                    {
                        if (decoration.RoomObjectToPlace == null)
                            FillRoomObject(decoration);

                        RoomObject ro = decoration.RoomObjectToPlace;
                        if (ro == null)
                            continue;

                        SideFaceConnector sfc = new SideFaceConnector(face);
                        sfc.Location = new Point3D(decoration.Location.X, decoration.Location.Y,
                            decoration.Location.Z - face.Construction.GlobalMountingHeight);
                        sfc.RotationZ = decoration.Angle;
                        complexCommand.Insert(new AddRoomObjectCommand(ro, sfc).InvokeWithUndo());
                    }

                    foreach (var mural in pair.Value.Murals)
                    {
                        Command command = CreateMuralOnFace(face, false, mural, nextFaces);
                        if (command != null)
                            complexCommand.Insert(command);
                    }
                }
                createdFaces = nextFaces;
            }
        }

        /// <summary>
        /// Indexes sanitary mural templates by the room object id they belong to, taken from the
        /// free murals and from every face data. Ids of 0 or less are ignored. Dictionary.Add
        /// throws if two murals share an id.
        /// </summary>
        private Dictionary<int, MuralObjectTemplateProperties> CheckTemplateMurals()
        {
            var murals = new Dictionary<int, MuralObjectTemplateProperties>();
            foreach (var mural in mTemplate.Murals)
            {
                if (mural.SaniMuralRoomObjId > 0)
                    murals.Add(mural.SaniMuralRoomObjId, mural);
            }

            foreach (var faceData in mTemplate.FaceData)
            {
                foreach (var mural in faceData.Murals)
                {
                    if (mural.SaniMuralRoomObjId > 0)
                        murals.Add(mural.SaniMuralRoomObjId, mural);
                }
            }
            return murals;
        }

        /// <summary>
        /// Builds an unplaced mural from a template. SaniMural entries return null, since the
        /// sanitary mural command creates those. Corner and Free types get their own classes, and
        /// every other type becomes a StandardMural. Height always comes from the template.
        /// </summary>
        private Mural MuralFromTemplate(MuralObjectTemplateProperties template, bool invertHinges)
        {
            if (template.MuralType == MuralObjectTemplateProperties.MuralTypes.SaniMural)
                return null;

            Mural mural = null;
            if (template.MuralType == MuralObjectTemplateProperties.MuralTypes.Corner)
            {
                mural = new CornerMural();
                // A mirrored corner mural swaps its width and thickness.
                mural.Width = invertHinges ? template.Depth : template.Width;
                mural.Thickness = invertHinges ? template.Width : template.Depth;
                mural.Update();
            }
            else if (template.MuralType == MuralObjectTemplateProperties.MuralTypes.Free)
            {
                var shapes = new List<Shape>();
                var points = new Point2DCollection();
                foreach (ShapePart part in template.Faces)
                {
                    Point2D start = part.GetP1();
                    Point2D end = part.GetP2();
                    shapes.Add(new Line2D(start, end));
                    points.Add(start);
                    points.Add(end);
                }

                // Mirroring reflects each point across the vertical line through the centre of the
                // outline's bounds, so x becomes 2·axisX − x and y stays. Example: axisX 500 turns
                // (200, 100) into (800, 100). A reflection reverses the outline's sense, so each
                // line is rebuilt end to start and the list is reversed.
                if (invertHinges)
                {
                    double minX = points.GetMinX();
                    double minY = points.GetMinY();
                    double maxX = points.GetMaxX();
                    double maxY = points.GetMaxY();
                    Rectangle2D bounds = new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
                    double axisX = bounds.X + bounds.Width / 2;

                    shapes.Clear();
                    for (int i = 0; i < points.Count; i++)
                    {
                        Point2D axisPoint = new Point2D(axisX, points[i].Y);
                        Point2D mirroredStart = axisPoint - new Vector2D(new Point2D(axisX, points[i].Y), points[i]);
                        // Points come in start/end pairs from the shapes, so the index advances
                        // twice per line.
                        i++;
                        Point2D otherAxisPoint = new Point2D(axisX, points[i].Y);
                        Point2D mirroredEnd = otherAxisPoint - new Vector2D(new Point2D(axisX, points[i].Y), points[i]);
                        shapes.Add(new Line2D(mirroredEnd, mirroredStart));
                    }
                    shapes.Reverse();
                }

                mural = new FreeMural(shapes, false);
            }

            if (mural == null)
            {
                mural = new StandardMural();
                mural.Width = template.Width;
                mural.Thickness = template.Depth;
            }

            mural.Height = template.Height;
            return mural;
        }

        /// <summary>
        /// Creates a mural from template coordinates. With a face, the location is face-local and Z
        /// is relative to the construction's mounting height. Without a face, the template location
        /// is global and the mural attaches to the nearest non-top connector at its segment centre.
        /// Corner murals always use a CornerConnector. Every call in this class passes invertHinges
        /// false.
        /// </summary>
        private Command CreateMuralOnFace(ConstructionFace face, bool invertHinges, MuralObjectTemplateProperties template,
            Dictionary<ConstructionFace, SanitaryTemplateFaceData> createdFaces)
        {
            Mural mural = MuralFromTemplate(template, invertHinges);
            if (mural == null)
                return null;

            AbstractConnector connector = null;
            if (template.MuralType == MuralObjectTemplateProperties.MuralTypes.Corner)
                connector = new CornerConnector(face);

            if (connector == null)
            {
                if (face != null)
                    connector = new SideFaceConnector(face);
                else
                    connector = ConnectorUtil.GetNearestConnectorWithoutTops(EffectiveRoom, template.Segment.Center, false, true);
            }

            if (face == null)
            {
                mural.GlobalConnector.Location = template.Location;
                mural.GlobalConnector.RotationZ = template.Angle;
                AlignConnector(connector, mural.GlobalConnector);
            }
            else
            {
                AlignConnectorToMural(connector.Matrix,
                    new Point3D(template.Location.X, template.Location.Y,
                        template.Location.Z - face.Construction.GlobalMountingHeight),
                    template.Angle, mural.GlobalConnector);
            }

            Command command = new CreateMuralCommand(mural, connector, true).InvokeWithUndo();
            LinkMuralFaces(mural, template, false, createdFaces, false);
            return command;
        }

        /// <summary>
        /// Creates an aperture at its stored face-local location. Doors get their hinge and opening
        /// direction and are inserted at that location; hollows are inserted at their segment
        /// midpoint. Both then have Distance and MountingHeight set from the template on the new
        /// current aperture. Other opening types are built but not inserted.
        /// </summary>
        private void CreateApertureFromTemplate(UndoCumulativeCommand complexCommand, ConstructionFace fc,
            ApertureObjectTemplateProperties objectProperties)
        {
            SideFaceConnector sfc = new SideFaceConnector(fc);
            sfc.Location = objectProperties.Location;

            ApertureTypes apertureType = objectProperties.ApertureType;
            // A custom-path aperture whose file is missing is looked up by file name in all
            // folders under the shared apertures directory. The first hit replaces the stored
            // path; with no hit, the stored path is kept.
            if (apertureType == ApertureTypes.CustomPath && !File.Exists(objectProperties.ConstructivePath))
            {
                var fileName = Path.GetFileName(objectProperties.ConstructivePath);
                var path = System.IO.Directory.EnumerateFileSystemEntries(
                    AllUsersDataPaths.AperturesDirectoryPath,
                    fileName, SearchOption.AllDirectories).FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(path))
                    objectProperties.ConstructivePath = path;
            }

            Aperture aperture = null;
            if (apertureType == ApertureTypes.Free && objectProperties.Faces != null &&
                objectProperties.Faces.Count > 0)
            {
                List<Shape> shapes = new List<Shape>();
                foreach (ShapePart face in objectProperties.Faces)
                {
                    shapes.Add(new Line2D(face.GetP1(), face.GetP2()));
                }

                aperture = new FreeHollow(shapes, objectProperties.Depth);
            }
            else
            {
                if (apertureType == ApertureTypes.Free)
                    apertureType = ApertureTypes.Standard;

                ApertureConstructor ac = new ApertureConstructor(apertureType, objectProperties.ConstructivePath);
                aperture = ac.Construct(null);
                aperture.Width = objectProperties.Width;
                aperture.Height = objectProperties.Height;
            }

            if (objectProperties.OpeningType == OpeningType.Door)
            {
                var da = aperture as DoorAperture;
                if (da != null)
                {
                    da.HingesDirection = objectProperties.Hinges;
                    da.OpeningDirection = objectProperties.OpeningDirection;
                }

                complexCommand.Insert(new CreateApertureCommand2(
                    aperture,
                    (IAperturable)fc.Construction,
                    objectProperties.Location.ToPointXY(),
                    true)
                    .InvokeWithUndo());

                var t = Priteza.Framework.Get.CurAperture;
                t.Distance = objectProperties.Location.X;
                t.MountingHeight = objectProperties.Location.Z;
                ChangeManager.Invalidate(t, ChangeAspect.Distance);
            }
            else if (objectProperties.OpeningType == OpeningType.Hollow)
            {
                var h = aperture as Hollow;
                h.Depth = objectProperties.Depth;
                Point2D center = Point2D.GetMiddlePoint(objectProperties.Segment.P1, objectProperties.Segment.P2);
                complexCommand.Insert(new CreateApertureCommand2(h, (IAperturable)fc.Construction, center, true).InvokeWithUndo());

                var t = Priteza.Framework.Get.CurAperture;
                t.Distance = objectProperties.Location.X;
                t.MountingHeight = objectProperties.Location.Z;
                ChangeManager.Invalidate(t, ChangeAspect.Distance);
            }
            ChangeManager.PerformUpdate();
        }

        /// <summary>
        /// Makes connector agree with target. Its rotation is set so its matrix X axis matches
        /// target's X axis turned by -RotationZ about Z, converted to degrees. Its location becomes
        /// target's global location expressed in the connector's frame through the inverse matrix.
        /// </summary>
        private void AlignConnector(AbstractConnector connector, AbstractConnector target)
        {
            Matrix4D matrix = connector.Matrix;
            double radians = target.RotationZ * Math.PI / 180;
            Vector3D direction = Matrix4D.BuildRotation(Vector3D.OrtZ, -radians).Transform(target.OrtX);
            connector.RotationZ = matrix.Transform(Vector3D.OrtX).GetAngle(direction) * 180 / Math.PI;
            connector.Location = matrix.Inverse.Transform(target.Location);
        }

        /// <summary>
        /// Works the other way round from AlignConnector. A face-local location is turned global
        /// through matrix and stored on connector. The connector's rotation is the angle from its
        /// own X axis to the face X axis turned by -angle degrees about Z.
        /// </summary>
        private void AlignConnectorToMural(Matrix4D matrix, Point3D location, double angle, AbstractConnector connector)
        {
            connector.Location = matrix.Transform(location);
            double radians = angle * Math.PI / 180;
            Vector3D axis = matrix.Transform(Vector3D.OrtX);
            Vector3D direction = Matrix4D.BuildRotation(Vector3D.OrtZ, -radians).Transform(axis);
            connector.RotationZ = connector.OrtX.GetAngle(direction) * 180 / Math.PI;
        }

        /// <summary>
        /// Orders items by the distance of each segment start from origin, then re-sorts them with
        /// the priority comparer.
        /// </summary>
        private void SortObjectTemplatePropertiesCollection(List<SanitaryObjectTemplateProperties> collection, Point2D origin)
        {
            collection.Sort((x, y) => origin.Distance(x.Segment.P1).CompareTo(origin.Distance(y.Segment.P1)));
            collection.Sort(new SanitaryPriorityComparer());
        }

        private void SortObjectTemplatePropertiesCollection(List<MuralObjectTemplateProperties> collection, Point2D origin)
        {
            collection.Sort((x, y) => origin.Distance(x.Segment.P1).CompareTo(origin.Distance(y.Segment.P1)));
        }

        private void SortObjectTemplatePropertiesCollection(List<ApertureObjectTemplateProperties> collection, Point2D origin)
        {
            collection.Sort((x, y) => origin.Distance(x.Segment.P1).CompareTo(origin.Distance(y.Segment.P1)));
        }

        /// <summary>
        /// Splits the wall face data (ConstructionID 0 or below) off mTemplate.FaceData. Walking
        /// backwards keeps indices valid during removal, and the result comes out in reverse order.
        /// </summary>
        private List<SanitaryTemplateFaceData> GetTemplateFaceDatas()
        {
            var wallFaceData = new List<SanitaryTemplateFaceData>();
            for (int i = mTemplate.FaceData.Count - 1; i >= 0; i--)
            {
                SanitaryTemplateFaceData data = mTemplate.FaceData[i];
                if (data.ConstructionID <= 0)
                {
                    wallFaceData.Add(data);
                    mTemplate.FaceData.RemoveAt(i);
                }
            }
            return wallFaceData;
        }

        /// <summary>
        /// Scans the lines in order and returns the first door whose Z is below 1, together with
        /// its wall and aperture indices. Returns (null, 0, 0) when there is none, which DoCommand
        /// detects through the null line.
        /// </summary>
        private (List<SanitaryTemplateFaceData> TemplateLine, int TemplateLineIndex, int TemplateApertureIndex) GetTemplateLineData(
            List<List<SanitaryTemplateFaceData>> templateLines)
        {
            foreach (var line in templateLines)
            {
                for (int i = 0; i < line.Count; i++)
                {
                    var faceData = line[i];
                    for (int k = 0; k < faceData.Apertures.Count; k++)
                    {
                        var aperture = faceData.Apertures[k];
                        if (aperture.OpeningType == OpeningType.Door && aperture.Location.Z < 1)
                            return (line, i, k);
                    }
                }
            }
            return (null, 0, 0);
        }

        /// <summary>
        /// Groups walls into chains joined end to start, within a tolerance of 1. Each chain starts
        /// from the first remaining wall and grows forward with walls whose start meets the chain
        /// end. It then grows backward with walls whose end meets the chain start, and a new chain
        /// begins. The input list is emptied. Example: A (0,0)-(3000,0), B (3000,0)-(3000,2000) and
        /// an unconnected C give [[A, B], [C]].
        /// </summary>
        private List<List<SanitaryTemplateFaceData>> GetTemplateLines(List<SanitaryTemplateFaceData> faces)
        {
            var lines = new List<List<SanitaryTemplateFaceData>>();
            if (faces == null || faces.Count == 0)
                return lines;

            SanitaryTemplateFaceData first = faces[0];
            Segment2D segment = first.Segment;
            var line = new List<SanitaryTemplateFaceData> { first };

            while (faces.Count > 0)
            {
                faces.RemoveAt(0);
                // The chain is added before it grows. lines holds the same list object, so later
                // additions show up there.
                lines.Add(line);

                bool found = true;
                while (found && faces.Count > 0)
                {
                    found = false;
                    for (int i = faces.Count - 1; i >= 0; i--)
                    {
                        if (segment.P2.Equals(faces[i].Segment.P1, 1))
                        {
                            segment = faces[i].Segment;
                            line.Add(faces[i]);
                            faces.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                }

                segment = line[0].Segment;
                found = true;
                while (found && faces.Count > 0)
                {
                    found = false;
                    for (int i = faces.Count - 1; i >= 0; i--)
                    {
                        if (segment.P1.Equals(faces[i].Segment.P2, 1))
                        {
                            segment = faces[i].Segment;
                            line.Insert(0, faces[i]);
                            faces.RemoveAt(i);
                            found = true;
                            break;
                        }
                    }
                }

                // Any wall left over starts the next chain with its own segment as the growing
                // end.
                if (faces.Count > 0)
                {
                    line = new List<SanitaryTemplateFaceData> { faces[0] };
                    segment = faces[0].Segment;
                }
            }
            return lines;
        }

        /// <summary>
        /// A washbasin cabinet is recognised by its subcategory or by one of two catalog
        /// descriptions. A null type gives false.
        /// </summary>
        internal static bool IsWashbasinCabinet(SanitaryObjectType objectType)
        {
            if (objectType == null)
                return false;
            if (objectType.SubCategory.Type == SanitarySubCategoryTypes.WashbasinCabinet)
                return true;
            if (objectType.Description == FrameworkStrings.WASHBASIN_CABINET_SET)
                return true;
            if (objectType.Description == FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED)
                return true;
            return false;
        }

        /// <summary>
        /// A mirror cabinet is recognised by its subcategory or by one of two catalog descriptions.
        /// A null type gives false.
        /// </summary>
        internal static bool IsMirrorCabinet(SanitaryObjectType objectType)
        {
            if (objectType == null)
                return false;
            if (objectType.SubCategory.Type == SanitarySubCategoryTypes.MirrorCabinet)
                return true;
            if (objectType.Description == FrameworkStrings.MIRROR_CABINET)
                return true;
            if (objectType.Description == FrameworkStrings.MIRROR_CABINET_WITH_3_DOORS)
                return true;
            return false;
        }

        /// <summary>
        /// Chooses a catalog object from the named sanitary database for a template item and stores
        /// it in RoomObjectToPlace. It returns without setting anything when the type id is
        /// unknown, the database is missing, or no candidate passes the filters. A candidate must
        /// have the same type id and a depth within 200, and for mirror cabinets a height within
        /// 200. The closest width wins.
        /// </summary>
        private void FillRoomObject(SanitaryObjectTemplateProperties props)
        {
            uint objectTypeId = props.ObjectType;
            if (!SanitaryObjectTypeManager.Instance.MapObjectTypes.ContainsKey(objectTypeId))
                return;

            SanitaryObjectType objectType = SanitaryObjectTypeManager.Instance.GetObjectType(objectTypeId);
            if (objectType == null)
                return;

            ISanitaryDatabase database = SanitaryDatabaseManager.Instance.GetDatabase("PriteZa_Bathroom");
            if (database == null)
                return;

            double bestWidthDiff = double.MaxValue;
            double fallbackWidthDiff = double.MaxValue;
            ISanitary best = null;
            List<ISanitary> candidates = SanitaryDatabaseManager.Instance.GetSanitaryObjects(database, objectType.SubCategory.Type);
            List<ISanitary> sameWidth = null;
            SanitarySubCategoryTypes subCategory = objectType.SubCategory.Type;

            // For washbasins and toilets, the template Z tells floor-standing (below 2) from
            // raised (above 2). A candidate whose default mounting height lies on the other side
            // is kept only as a fallback, chosen by closest width while no proper candidate
            // exists. Once a proper candidate is found, fallbacks are ignored. Example: template Z
            // 0 with a candidate mounting height of 400 is a fallback.
            double gapBelow = subCategory == SanitarySubCategoryTypes.WashBasin || subCategory == SanitarySubCategoryTypes.Toilet
                ? props.Location.Z
                : double.NaN;
            double heightTolerance = subCategory == SanitarySubCategoryTypes.MirrorCabinet ? 200 : double.NaN;

            foreach (ISanitary candidate in candidates)
            {
                if (candidate.GetObjectTypeID() != objectTypeId)
                    continue;

                double widthDiff = Math.Abs(props.Width - candidate.Width);
                if (Math.Abs(props.Depth - candidate.Thickness) > 200)
                    continue;
                if (!double.IsNaN(heightTolerance) && Math.Abs(props.Height - candidate.Height) > heightTolerance)
                    continue;

                if (widthDiff <= bestWidthDiff)
                {
                    if (!double.IsNaN(gapBelow))
                    {
                        double limit = 2;
                        double mountingHeight = candidate.GetDefaultMountingHeight(candidate.Height);
                        if (gapBelow < limit && mountingHeight > limit || gapBelow > limit && mountingHeight < limit)
                        {
                            if (sameWidth == null && widthDiff < fallbackWidthDiff)
                            {
                                best = candidate;
                                fallbackWidthDiff = widthDiff;
                            }
                            continue;
                        }
                    }

                    // A strictly smaller width difference starts a new tie list, and an equal one
                    // joins the current list.
                    if (widthDiff < bestWidthDiff)
                    {
                        bestWidthDiff = widthDiff;
                        best = candidate;
                        sameWidth = new List<ISanitary> { candidate };
                    }
                    else
                    {
                        sameWidth.Add(candidate);
                    }
                }
                else if (!double.IsNaN(gapBelow) && sameWidth == null && widthDiff < fallbackWidthDiff)
                {
                    best = candidate;
                    fallbackWidthDiff = widthDiff;
                }
            }

            if (best == null)
                return;

            // With several equally wide candidates, washbasins and toilets prefer the closest
            // depth and other types the closest height. A difference below 0.1 ends the search.
            if (sameWidth != null && sameWidth.Count > 1)
            {
                if (subCategory == SanitarySubCategoryTypes.WashBasin || subCategory == SanitarySubCategoryTypes.Toilet)
                {
                    double bestDiff = best.Thickness;
                    foreach (ISanitary candidate in sameWidth)
                    {
                        double diff = Math.Abs(props.Depth - candidate.Thickness);
                        if (diff < bestDiff)
                        {
                            bestDiff = diff;
                            best = candidate;
                            if (diff < 0.1)
                                break;
                        }
                    }
                }
                else
                {
                    double bestDiff = best.Height;
                    foreach (ISanitary candidate in sameWidth)
                    {
                        double diff = Math.Abs(props.Height - candidate.Height);
                        if (diff < bestDiff)
                        {
                            bestDiff = diff;
                            best = candidate;
                            if (diff < 0.1)
                                break;
                        }
                    }
                }
            }

            // Washbasin-type objects are raised by the template height minus the catalog height,
            // which keeps Z plus height unchanged. Example: a template 900 high at Z 0 with a
            // catalog object 850 high gives Z 50, and both tops end at 900.
            double heightOffset = 0;
            if (subCategory == SanitarySubCategoryTypes.WashbasinCabinet ||
                subCategory == SanitarySubCategoryTypes.WashBasin ||
                subCategory == SanitarySubCategoryTypes.HandWashbasin ||
                subCategory == SanitarySubCategoryTypes.DoubleWashbasin ||
                objectType.Description == FrameworkStrings.WASHBASIN_CABINET_SET ||
                objectType.Description == FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED)
            {
                heightOffset = props.Height - best.Height;
            }

            Point3D location = props.Location;
            props.Location = new Point3D(location.X, location.Y, location.Z + heightOffset);
            props.RoomObjectToPlace = new RoomObject(best, true);
        }

        /// <summary>
        /// Orders template items for placement. Entries without a resolved sanitary object or type
        /// go last, and a washbasin cabinet comes before a mirror cabinet. Otherwise the
        /// subcategory listed earlier wins, so toilets come before flush plates and accessories, as
        /// CreateSanitaryObjects needs. Equal subcategories, two washbasin cabinets, or two
        /// unlisted types compare equal. Example: Toilet against FlushPlate returns -1.
        /// </summary>
        private class SanitaryPriorityComparer : IComparer<SanitaryObjectTemplateProperties>
        {
            private List<SanitarySubCategoryTypes> preferredSubCategories = new List<SanitarySubCategoryTypes>
            {
                SanitarySubCategoryTypes.WashBasin,
                SanitarySubCategoryTypes.Toilet,
                SanitarySubCategoryTypes.FlushPlate,
                SanitarySubCategoryTypes.ToiletAccessory,
                SanitarySubCategoryTypes.WashbasinCabinet,
                SanitarySubCategoryTypes.DoubleWashbasin,
                SanitarySubCategoryTypes.HandWashbasin,
                SanitarySubCategoryTypes.MirrorCabinet,
                SanitarySubCategoryTypes.Mirror,
                SanitarySubCategoryTypes.Lighting
            };

            /// <summary>
            /// Overridable priority list: an item's position in this list is its priority.
            /// </summary>
            protected virtual List<SanitarySubCategoryTypes> PreferredSubCategories
            {
                get { return preferredSubCategories; }
            }

            public int Compare(SanitaryObjectTemplateProperties sp1, SanitaryObjectTemplateProperties sp2)
            {
                if (sp1.RoomObjectToPlace?.SanitaryObject == null)
                    return 1;
                if (sp2.RoomObjectToPlace?.SanitaryObject == null)
                    return -1;

                SanitaryObjectType first = sp1.RoomObjectToPlace.SanitaryObject?.GetObjectType();
                SanitaryObjectType second = sp2.RoomObjectToPlace.SanitaryObject?.GetObjectType();
                if (first == null)
                    return 1;
                if (second == null)
                    return -1;

                if (IsWashbasinCabinet(first) && IsWashbasinCabinet(second))
                    return 0;
                if (IsWashbasinCabinet(first) && IsMirrorCabinet(second))
                    return -1;
                if (IsWashbasinCabinet(second) && IsMirrorCabinet(first))
                    return 1;

                // The first listed subcategory that matches either item decides the order. A
                // listed subcategory beats any unlisted one.
                foreach (SanitarySubCategoryTypes subCategory in PreferredSubCategories)
                {
                    if (first.SubCategory.Type == second.SubCategory.Type)
                        return 0;
                    if (first.SubCategory.Type == subCategory)
                        return -1;
                    if (second.SubCategory.Type == subCategory)
                        return 1;
                }
                return 0;
            }
        }
    }
}
