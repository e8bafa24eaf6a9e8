/*
 * Rebuilds ceiling fillers around cabinets as one undoable step. RecreateCeilingFillersCommand
 * visits each cabinet with its left and right neighbours, either linking to a touching neighbour's
 * filler or disconnecting it so the neighbour gets a filler of its own. It then creates any
 * missing side and upper fillers and groups them with the cabinet. RebuildGeneratedPartsCommand
 * copies each cabinet's side connections, rebuilds plinths (and, for a group, generated parts) and
 * then runs RecreateCeilingFillersCommand with those copies. Every sub-command is run at once
 * through InvokeWithUndo, and its result is gathered into an UndoCumulativeCommand that DoCommand
 * returns.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IDMMaterialData = Priteza.Framework.Sanitary.IDM.IDMMaterialData;
using CeilingFillerSideTypes = Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMCeilingFiller.CeilingFillerSideTypes;

namespace ApertureCommands
{
    /// <summary>
    /// Runs the filler rebuild for one or more cabinets; each sub-command runs immediately and is
    /// added to a single cumulative undo.
    /// </summary>
    public class RecreateCeilingFillersCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Each entry holds a cabinet and copies of its left and right neighbours, which are used
        /// only when the cabinet's own connection list for that side is empty.
        /// </summary>
        private List<(RoomObject, List<IDMObject>, List<IDMObject>)> _items;
        /// <summary>
        /// Set only by the single-cabinet constructor; with the list constructor it stays null, so
        /// the group relocation, reselection and texture offset steps at the end of DoCommand do
        /// nothing.
        /// </summary>
        private GroupObject _group;
        /// <summary>
        /// Wraps one cabinet into a one-entry list and remembers its group for the final steps.
        /// </summary>
        public RecreateCeilingFillersCommand(RoomObject roomObject, List<IDMObject> toBeProcessedLeft, List<IDMObject> toBeProcessedRight)
            : base(CommandsStrings.RECREATE_CEILING_FILLERS)
        {
            _items = new List<(RoomObject, List<IDMObject>, List<IDMObject>)>();
            _items.Add((roomObject, toBeProcessedLeft, toBeProcessedRight));
            _group = roomObject.Group;
        }

        /// <summary>
        /// Stores the caller's list itself, so any later change to it by the caller is seen when
        /// the command runs.
        /// </summary>
        public RecreateCeilingFillersCommand(List<(RoomObject roomObject, List<IDMObject> toBeProcessedLeft, List<IDMObject> toBeProcessedRight)> roomObjects)
            : base(CommandsStrings.RECREATE_CEILING_FILLERS)
        {
            _items = roomObjects;
        }

        /// <summary>
        /// Handles each cabinet in turn, collecting every sub-command in undoCommand, and returns
        /// DoNothing when no sub-command was recorded.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // An empty or null list gives DoNothing before any undo container is made.
            if (_items == null || _items.Count == 0)
            {
                return DoNothing;
            }

            // The selected object is read before anything changes so it can be selected again at
            // the end if it sits in the group.
            RoomObject aroomObject = EffectiveRoom?.CurrentRoomObject;

            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);

            foreach ((RoomObject roomObject, List<IDMObject> toBeProcessedLeft, List<IDMObject> toBeProcessedRight) in _items)
            {
                RoomObject current = roomObject;
                // Only root cabinets that exist in the database are handled; anything else is
                // skipped without changes.
                IDMObjectData aidmObjectData = current.SanitaryObject.GetIDMObjectData();
                if (aidmObjectData == null || !aidmObjectData.ExistInDatabase() || !IsRootCabinetType(aidmObjectData.IDMObject))
                {
                    continue;
                }

                BoundingBox gRight;
                BoundingBox gLeft;
                List<IDMObject> bLeft;
                List<IDMObject> bRight;

                // For brands without variation type B, all ceiling filler children are removed and
                // the cabinet gets no other filler work. Walking from the end keeps the indices
                // still to be visited valid if a removal shortens Children.
                if (!SanitaryPlacement.HasBrandVariationTypeB(aidmObjectData.BrandID))
                {
                    for (int i = aidmObjectData.IDMObject.Children.Count - 1; i >= 0; i--)
                    {
                        IDMObject achild = aidmObjectData.IDMObject.Children[i];
                        if (achild.BaseType == IDMTypeKeys.IDM_CEILING_FILLER && achild is IDMCeilingFiller)
                        {
                            undoCommand.Insert(new RemovePlinthCommand(aidmObjectData.IDMObject, achild)
                                .InvokeWithUndo(false));
                        }
                    }
                    continue;
                }

                // The side boxes are taken in global coordinates so they can be compared with a
                // neighbour's boxes, which are built from the neighbour's own matrix.
                gRight = aidmObjectData.IDMObject.GetBoundingBoxOfRightSide(current.GlobalMatrix);
                gLeft = aidmObjectData.IDMObject.GetBoundingBoxOfLeftSide(current.GlobalMatrix);

                // If either side box is missing, the whole cabinet is skipped, including the
                // creation of missing fillers further down.
                if (gRight == null || gLeft == null)
                {
                    continue;
                }

                // The live left connections win when there are any or when no copy was given.
                // Otherwise the copy is used; for example, if a rebuild left the live list empty,
                // the neighbours copied beforehand are still handled.
                bLeft = aidmObjectData.IDMObject.ConnectedToLeftSideObjects.Count > 0 || toBeProcessedLeft == null
                    ? aidmObjectData.IDMObject.ConnectedToLeftSideObjects
                    : toBeProcessedLeft;

                if (bLeft.Count > 0)
                {
                    // Walks backwards because bLeft may be the live connection list, and the
                    // disconnect commands below can remove entries from it.
                    for (int i = bLeft.Count - 1; i >= 0; i--)
                    {
                        IDMObject achild = bLeft[i];
                        if (IsRootCabinetType(achild))
                        {
                            // A neighbour that cannot be found among the current room's objects is
                            // ignored.
                            RoomObject roomObject_other = GetRoomObject(achild);
                            if (roomObject_other != null)
                            {
                                BoundingBox gRight_other = achild.GetBoundingBoxOfRightSide(roomObject_other.GlobalMatrix);
                                // When this cabinet's left side touches the neighbour's right
                                // side, the fillers are swapped through PlanFillerSwap, and the
                                // disconnect and adjustment steps are skipped for this neighbour.
                                if (current.Room != null && gLeft.Intersects(gRight_other))
                                {
                                    CreateCeilingFillerCommand.PlanFillerSwap(undoCommand
                                        , (current, aidmObjectData.IDMObject)
                                        , (roomObject_other, achild)
                                        , CeilingFillerSideTypes.Left);
                                    continue;
                                }

                                //remove from connected list so that ceiling filler would be formed
                                if (aidmObjectData.IDMObject.ConnectedToLeftSideObjects.Count > 0)
                                {
                                    // Both directions are cut, this cabinet's left list and the
                                    // neighbour's right list, so neither still points at the
                                    // other.
                                    undoCommand.Insert(new DisconnectObjectsCommand(aidmObjectData.IDMObject.ConnectedToLeftSideObjects, achild)
                                       .InvokeWithUndo(false));
                                    undoCommand.Insert(new DisconnectObjectsCommand(achild.ConnectedToRightSideObjects, aidmObjectData.IDMObject)
                                       .InvokeWithUndo(false));
                                }

                                //add left ceiling filler if necessary
                                (IDMCeilingFiller cf_lefta, RoomObject room_filtera) = CreateCeilingFillerCommand.FindCeilingFiller2(achild
                                    , CeilingFillerSideTypes.Right);

                                // A null room object means the neighbour has no right filler yet,
                                // so one is created for it.
                                if (room_filtera == null)
                                {
                                    //missing right ceiling filler
                                    undoCommand.Insert(new CreateCeilingFillerCommand(roomObject_other, CeilingFillerSideTypes.Right)
                                        .InvokeWithUndo(false));
                                }
                                else
                                {
                                    // Otherwise the existing filler's width is adjusted by carcase
                                    // thickness minus filler thickness minus the shape correction;
                                    // for example, 19 − 16 − 0 gives 3.
                                    double d = AdjustForShapeSide(achild, cf_lefta.LocationType == CeilingFillerSideTypes.Left
                                        , room_filtera.Thickness);
                                    CreateCeilingFillerCommand.AddWidthAdjustment(undoCommand
                                    , roomObject_other
                                    , room_filtera
                                    , cf_lefta
                                    , (achild.GetCarcaseThicknessRight() - room_filtera.Thickness - d));
                                }
                            }
                        }

                    }
                }

                // Same choice as for the left side: live right connections when there are any or
                // no copy was given, otherwise the copy.
                bRight = aidmObjectData.IDMObject.ConnectedToRightSideObjects.Count > 0 || toBeProcessedRight == null
                    ? aidmObjectData.IDMObject.ConnectedToRightSideObjects
                    : toBeProcessedRight;

                if (bRight.Count > 0)
                {
                    // Walks backwards for the same reason as the left pass, since disconnecting
                    // can shrink the live list.
                    for (int i = bRight.Count - 1; i >= 0; i--)
                    {
                        IDMObject achild = bRight[i];
                        if (IsRootCabinetType(achild))
                        {
                            RoomObject roomObject_other = GetRoomObject(achild);
                            if (roomObject_other != null)
                            {
                                BoundingBox gLeft_other = achild.GetBoundingBoxOfLeftSide(roomObject_other.GlobalMatrix);
                                // Touching right and left sides lead to a filler swap for the
                                // Right side, and this neighbour is then finished.
                                if (current.Room != null && gRight.Intersects(gLeft_other))
                                {
                                    CreateCeilingFillerCommand.PlanFillerSwap(undoCommand
                                        , (current, aidmObjectData.IDMObject)
                                        , (roomObject_other, achild)
                                        , CeilingFillerSideTypes.Right);
                                    continue;
                                }

                                //remove from connected list so that ceiling filler would be formed
                                if (aidmObjectData.IDMObject.ConnectedToRightSideObjects.Count > 0)
                                {
                                    // Removes the link both ways so that the neighbour's left
                                    // filler can be formed.
                                    undoCommand.Insert(new DisconnectObjectsCommand(aidmObjectData.IDMObject.ConnectedToRightSideObjects, achild)
                                       .InvokeWithUndo(false));
                                    undoCommand.Insert(new DisconnectObjectsCommand(achild.ConnectedToLeftSideObjects, aidmObjectData.IDMObject)
                                       .InvokeWithUndo(false));
                                }

                                //add right ceiling filler if necessary
                                (IDMCeilingFiller cf_lefta, RoomObject room_filtera) = CreateCeilingFillerCommand.FindCeilingFiller2(achild
                                    , CeilingFillerSideTypes.Left);

                                // The neighbour has no left filler, so one is created on that
                                // side.
                                if (room_filtera == null)
                                {
                                    //missing left ceiling filler
                                    undoCommand.Insert(new CreateCeilingFillerCommand(roomObject_other, CeilingFillerSideTypes.Left)
                                        .InvokeWithUndo(false));
                                }
                                else
                                {
                                    // On this side the adjustment is the carcase left thickness
                                    // minus filler thickness minus the shape correction, as in the
                                    // left pass.
                                    double d = AdjustForShapeSide(achild, cf_lefta.LocationType == CeilingFillerSideTypes.Left
                                        , room_filtera.Thickness);
                                    CreateCeilingFillerCommand.AddWidthAdjustment(undoCommand
                                    , roomObject_other
                                    , room_filtera
                                    , cf_lefta
                                    , (achild.GetCarcaseThicknessLeft() - room_filtera.Thickness - d));
                                }
                            }
                        }
                    }
                }

                // Creating fillers and groups needs a room; without one the cabinet only gets the
                // neighbour handling above.
                if (current.Room != null)
                {
                    Command cmd;

                    // Sides in range are connected first, so the filler checks that follow see the
                    // new connections. A null or DoNothing result is not recorded.
                    cmd = new ConnectSidesInRangeCommand(current)
                        .InvokeWithUndo(true);
                    if (cmd != null && cmd != DoNothing)
                    {
                        undoCommand.Insert(cmd);
                    }
                    //check left ceiling filler missing
                    cmd = new CreateCeilingFillerCommand(current, CeilingFillerSideTypes.Left)
                        .InvokeWithUndo(false);
                    // A result other than DoNothing means a left filler was made.
                    if (cmd != DoNothing)
                    {
                        undoCommand.Insert(cmd);

                        // If the cabinet has no group, the room's current object is read, and only
                        // if it is a left ceiling filler is it grouped with the cabinet under the
                        // cabinet's name.
                        if (current.Group == null)
                        {
                            RoomObject right_roomObject = current.Room.CurrentRoomObject;
                            IDMCeilingFiller right_cf = right_roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject as IDMCeilingFiller;
                            if (right_cf != null && right_cf.LocationType == CeilingFillerSideTypes.Left)
                            {
                                undoCommand.Insert(new CreateGroupCommand(new List<RoomElement> { current, right_roomObject }, aidmObjectData.Name)
                                    .InvokeWithUndo(true));
                            }
                        }
                    }
                    //check right ceiling filler missing
                    cmd = new CreateCeilingFillerCommand(current, CeilingFillerSideTypes.Right)
                        .InvokeWithUndo(false);
                    // Same as the left case: a right filler was made, and it is grouped with an
                    // ungrouped cabinet only when the room's current object is a right ceiling
                    // filler.
                    if (cmd != DoNothing)
                    {
                        undoCommand.Insert(cmd);

                        if (current.Group == null)
                        {
                            RoomObject right_roomObject = current.Room.CurrentRoomObject;
                            IDMCeilingFiller right_cf = right_roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject as IDMCeilingFiller;
                            if (right_cf != null && right_cf.LocationType == CeilingFillerSideTypes.Right)
                            {
                                undoCommand.Insert(new CreateGroupCommand(new List<RoomElement> { current, right_roomObject }, aidmObjectData.Name)
                                    .InvokeWithUndo(true));
                            }
                        }
                    }
                    //check missing upper
                    List<CeilingFillerSideTypes> acfs = IDMGeometryBuilder.Instance.GetSupportedCeilingFillerTypes(aidmObjectData.IDMObject);
                    // Upper fillers to add are the supported types minus Left, Right and any type
                    // a child filler already has.
                    List<(RoomObject, AbstractConnector)> missingUpperConnector = new List<(RoomObject, AbstractConnector)>();
                    List<CeilingFillerSideTypes> existingTypes = new List<CeilingFillerSideTypes>();
                    // Only direct children are checked for existing fillers; a type with no such
                    // child counts as missing.
                    foreach (IDMObject aidmObject in aidmObjectData.IDMObject.Children)
                    {
                        if (aidmObject is IDMCeilingFiller acf)
                        {
                            existingTypes.Add(acf.LocationType);
                        }
                    }
                    foreach (CeilingFillerSideTypes acfs_ in acfs)
                    {
                        // Side types are skipped because the two side checks above handle them.
                        if (acfs_ == CeilingFillerSideTypes.Left || acfs_ == CeilingFillerSideTypes.Right || existingTypes.Contains(acfs_))
                        {
                            continue;
                        }

                        // The placement result is gathered first and added to the room in the next
                        // loop.
                        missingUpperConnector.Add(SanitaryPlacement.PlaceCeilingFiller(current, current.Connector, aidmObjectData.IDMObject, acfs_, null));
                    }

                    // Entries whose room object is null were not placed and are skipped.
                    foreach ((RoomObject r, AbstractConnector c) in missingUpperConnector)
                    {
                        if (r != null)
                        {
                            undoCommand.Insert(new AddRoomObjectCommand(r, c)
                               .InvokeWithUndo(true));

                            Command ctr;
                            // The command's own group is preferred, then the cabinet's group. With
                            // neither, a new group of the cabinet and the filler is created under
                            // the cabinet's name.
                            GroupObject gr = this._group ?? current.Group;
                            if (gr != null)
                            {
                                ctr = new MoveRoomObjectToGroupCommand(r, gr)
                                    .InvokeWithUndo(true);
                            }
                            else
                            {
                                ctr = new CreateGroupCommand(new List<RoomElement> { current, r }, aidmObjectData.Name)
                                    .InvokeWithUndo(true);
                            }
                            undoCommand.Insert(ctr);
                        }
                    }
                }
            }

            // If no cabinet led to any sub-command, DoNothing is returned and the group steps
            // below are skipped.
            if (undoCommand.Commands.Count == 0)
            {
                return DoNothing;
            }

            if (_group != null)
            {
                // The group's location is set up again after its members changed.
                _group.SetupLocation(true);
            }

            // The earlier selection is restored only when it is still a child of this command's
            // group.
            if (aroomObject != null && _group != null && _group.Children.Contains(aroomObject))
            {
                undoCommand.Insert(new PointerSelectCommand(aroomObject)
                   .InvokeWithUndo(true));
            }

            // Runs after all fillers exist, so new upper fillers get their texture offset too.
            SetCeilingFillerTextureOffset(_group);

            return undoCommand;
        }

        /// <summary>
        /// Linear search of the current room for the room object whose IDM object is this exact
        /// instance; returns the first match or null when none is found.
        /// </summary>
        private RoomObject GetRoomObject(IDMObject aidmObject)
        {
            foreach (RoomObject aroomObject in Priteza.Framework.Get.CurRoom.RoomObjects)
            {
                if (aroomObject.SanitaryObject?.GetIDMObjectData() != null
                    && aroomObject.SanitaryObject?.GetIDMObjectData().IDMObject == aidmObject)
                {
                    return aroomObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first upper, left-upper or right-upper ceiling filler among the group's room
        /// objects and redoes its texture mapping for its width. Only that first filler is
        /// processed; a null group or one with no such filler changes nothing.
        /// </summary>
        private void SetCeilingFillerTextureOffset(GroupObject groupObject)
        {
            if (groupObject == null)
            {
                return;
            }

            foreach (RoomObject aroomObject in groupObject.RoomObjects)
            {
                if (aroomObject.SanitaryObject != null && aroomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Architect)
                {
                    // The DatabaseType check above comes before this cast to IDMObjectData.
                    IDMCeilingFiller acf = (aroomObject.SanitaryObject as IDMObjectData).IDMObject as IDMCeilingFiller;
                    if (acf != null)
                    {
                        if (acf.LocationType == CeilingFillerSideTypes.UPPER ||
                            acf.LocationType == CeilingFillerSideTypes.LEFT_UPPER ||
                            acf.LocationType == CeilingFillerSideTypes.RIGHT_UPPER)
                        {
                            IDMMaterialData amatData = IDMGeometryBuilder.Instance.SetCeilingFillerTextureOffset(acf, aroomObject.Width);
                            // With no material data the method stops, and no later filler in the
                            // group is tried.
                            if (amatData == null)
                            {
                                return;
                            }

                            List<Geometry3D> ageom = aroomObject.Object3D.GetGeometries();
                            for (int i = 0; i < ageom.Count; i++)
                            {
                                IndexedFaceSet aifs = ageom[i] as IndexedFaceSet;
                                if (aifs != null)
                                {
                                    // Old texture coordinates are cleared so the auto mapping
                                    // below builds them again.
                                    aifs.SetTexCoords((Point2DFCollection)null);

                                    double alignment = amatData.TextureAllignment;
                                    double height = amatData.TextureHeight;
                                    double width = amatData.TextureWidth;

                                    // Half the texture offset is used as a negative shift; for
                                    // example, an offset of 100 gives −50.
                                    GeometryBuilder.ApplyAutoMappingIfNeeded(aifs,
                                        -amatData.TextureOffset / 2.0, alignment, height, width, 0, 0, new Vector3D());

                                    // The room object is marked as changed in geometry so its new
                                    // mapping is taken up.
                                    ChangeManager.Invalidate(aroomObject, ChangeAspect.Geometry);
                                }
                            }

                            // Returns after the first upper filler, even when it had no face sets.
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds plinths, generated parts and ceiling fillers for a group or a list of room objects
    /// as one cumulative undo.
    /// </summary>
    public class RebuildGeneratedPartsCommand : CabinetPlacementBase
    {
        /// <summary>
        /// The constructors set exactly one of these two fields; DoCommand checks the group first.
        /// </summary>
        private readonly GroupObject group_;
        private readonly List<RoomObject> roomObjects_;
        public RebuildGeneratedPartsCommand(GroupObject group)
            : base("Rebuild IDMObject GeneratedParts Command")
        {
            group_ = group;
        }

        public RebuildGeneratedPartsCommand(List<RoomObject> roomObjects)
            : base("Rebuild IDMObject GeneratedParts Command")
        {
            roomObjects_ = roomObjects;
        }

        /// <summary>
        /// Copies connections, runs the rebuild commands and then the filler rebuild. The result is
        /// returned even when nothing was added to it.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            UndoCumulativeCommand cmd = new UndoCumulativeCommand(this);
            if (group_ != null)
            {
                // If no suitable room object is found in the group, the command does nothing.
                RoomObject aroomObject = FindSanitaryRoomObject(group_, null);
                if (aroomObject == null)
                {
                    return DoNothing;
                }

                // These stay null when the object has no IDM object, which makes the filler
                // rebuild use the live connection lists on both sides.
                List<IDMObject> toBeProcessedLeft = null;
                List<IDMObject> toBeProcessedRight = null;

                if (aroomObject != null)
                {
                    IDMObject aidmObject = aroomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                    if (aidmObject != null)
                    {
                        // The copies are made before the rebuild commands run, so they still hold
                        // the neighbours as they were; the filler rebuild uses them only when a
                        // live list is empty by then.
                        toBeProcessedLeft = new List<IDMObject>();
                        toBeProcessedLeft.AddRange(aidmObject.ConnectedToLeftSideObjects);

                        toBeProcessedRight = new List<IDMObject>();
                        toBeProcessedRight.AddRange(aidmObject.ConnectedToRightSideObjects);
                    }
                }

                // Plinths are rebuilt first, then generated parts, and the fillers last.
                cmd.Insert(new RebuildIdmPlinthsCommand(group_)
                    .InvokeWithUndo(true));
                cmd.Insert(new RebuildIdmGeneratedPartsCommand(group_)
                    .InvokeWithUndo(true));

                // Fillers are rebuilt only when CanRebuildCeilingFillers allows it for the cabinet
                // that was found.
                if (CanRebuildCeilingFillers(aroomObject))
                {
                    cmd.Insert(new RecreateCeilingFillersCommand(aroomObject, toBeProcessedLeft, toBeProcessedRight)
                        .InvokeWithUndo(true));
                }
            }
            else if (roomObjects_ != null && roomObjects_.Count > 0)
            {
                // One entry is built per room object that has an IDM object; null or non-IDM
                // entries are left out.
                List<(RoomObject, List<IDMObject>, List<IDMObject>)> dict = new List<(RoomObject, List<IDMObject>, List<IDMObject>)>();
                foreach (RoomObject aroomObject in roomObjects_)
                {
                    IDMObject aidmObject = aroomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                    if (aidmObject != null)
                    {
                        List<IDMObject> toBeProcessedLeft = new List<IDMObject>();
                        toBeProcessedLeft.AddRange(aidmObject.ConnectedToLeftSideObjects);

                        List<IDMObject> toBeProcessedRight = new List<IDMObject>();
                        toBeProcessedRight.AddRange(aidmObject.ConnectedToRightSideObjects);

                        dict.Add((aroomObject, toBeProcessedLeft, toBeProcessedRight));
                    }
                }

                // In list mode only plinths are rebuilt; generated parts are not.
                cmd.Insert(new RebuildIdmPlinthsCommand(roomObjects_)
                    .InvokeWithUndo(true));

                // Only the first room object in the list is checked, and the answer applies to
                // every entry.
                if (CanRebuildCeilingFillers(roomObjects_[0]))
                {
                    cmd.Insert(new RecreateCeilingFillersCommand(dict)
                        .InvokeWithUndo(true));
                }
            }

            return cmd;
        }

        /// <summary>
        /// True only when the object has IDM data, that object asks for ceiling fillers, the
        /// database builder allows them and the brand has variation type B. Any other case gives
        /// false.
        /// </summary>
        public static bool CanRebuildCeilingFillers(RoomObject aroomObject)
        {
            if (aroomObject == null)
            {
                return false;
            }

            IDMObjectData aidmData = aroomObject.SanitaryObject?.GetIDMObjectData();
            if (aidmData == null)
            {
                return false;
            }

            if (!aidmData.IDMObject.GenerateCeilingFiller)
            {
                return false;
            }

            if (!IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller)
            {
                return false;
            }

            if (!SanitaryPlacement.HasBrandVariationTypeB(aidmData.BrandID))
            {
                return false;
            }

            return true;
        }
    }
}
