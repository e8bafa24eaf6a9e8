/*
 * Replaces a room object with a chosen variation while keeping its placement, connections,
 * grouping and dependent geometry, and records each step's undo so the swap can be undone as a
 * whole. DoCommand guards against re-entry through a static flag. It then takes one of two paths:
 * a single path that removes the old object and adds the new one at the old connector, or a group
 * path. The group path first branches off to IDM equipment proxies or single-mural groups, and
 * otherwise does the same swap inside the old group. Both swap paths compare the old IDM cabinet's
 * width and depth with the new object's, collect neighbouring cabinet chains with
 * GetAfterCabinetObjects and shift them with AdjustAfterCabinetPositions, then restore user
 * distance, pin, plinth, hole or murals. The undo steps gathered in one CumulativeCommand are what
 * UndoChangeCommand replays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Class for changing the room object to a variation.
    /// </summary>
    public sealed class ChangeObjectVariationCommand : PlacementCommand
    {
        /// <summary> The old object that is to be replaced. </summary>
        private RoomObject ObjectToChange { get; set; }

        /// <summary> The new object to use as a replacement. </summary>
        private RoomObject NewObject { get; set; }

        /// <summary> is true if the object variation change is still running </summary>
        public static bool ChangingObjectVariation { get; set; }

        /// <summary>
        /// Only a new object that carries IDM object data is deep-cloned, so the command works on
        /// its own copy of it; any other object, null included, is stored as given.
        /// </summary>
        public ChangeObjectVariationCommand(string name, RoomObject objectToChange, RoomObject newObject)
            : base(name)
        {
            ObjectToChange = objectToChange;
            if (newObject != null && (newObject.SanitaryObject != null) && (newObject.SanitaryObject.GetIDMObjectData() != null))
            {
                NewObject = (RoomObject)((DeepCloneable)newObject).DeepClone();
            }
            else
            {
                NewObject = newObject;
            }
        }

        /// <summary>
        /// Returns Command.DoNothing without changes when there is no effective room, when a
        /// variation change is already running, or when the old object is no longer in the room;
        /// otherwise it runs one swap path and refreshes the floor and the new object.
        /// </summary>
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }

            // The flag is static, so while it is set any instance's DoCommand returns DoNothing
            // until the finally block below clears it.
            if (ChangingObjectVariation)
            {
                // This command is already running the main part of its action, prevent running twice in parallel
                return Command.DoNothing;
            }
            else
            {
                if (!EffectiveRoom.RoomObjects.Contains(ObjectToChange))
                {
                    // The object to change does not exist anymore, return a DoNothing Command and not the Command to undo this
                    return Command.DoNothing;
                }
            }

            // The cut out filling setting of the replaced object is taken over.
            NewObject.CutOutFillingInMurals = ObjectToChange.CutOutFillingInMurals;

            // Set before either path runs, so a DoCommand call made during the swap returns
            // DoNothing; the finally block resets it even when a step throws.
            ChangingObjectVariation = true;
            Command undoCommand;
            try
            {
                // A grouped old object takes the group path, which puts the new object into the
                // same group; an ungrouped one takes the single path.
                undoCommand = ObjectToChange.Group != null ? DoGroupCommand() : DoSingleCommand();

                // The first update settles the model after the swap; the floor is then rebuilt,
                // and its surface plus the new object's geometry, render and surface are
                // invalidated so the second update refreshes them.
                ChangeManager.PerformUpdate();
                Get.CurRoom.Floor.Update();
                ChangeManager.Invalidate(Get.CurRoom.Floor.Surface, ChangeAspect.Surface);
                ChangeManager.Invalidate(this.NewObject, ChangeAspect.Geometry | ChangeAspect.Render | ChangeAspect.Surface);
                ChangeManager.PerformUpdate();
            }
            finally
            {
                ChangingObjectVariation = false;
            }

            // Only a null step list yields DoNothing with nothing recorded; any other result,
            // DoNothing included, is wrapped so undo replays the recorded steps.
            return undoCommand == null ? Command.DoNothing : new UndoChangeCommand(this, undoCommand);
        }

        /// <summary>
        /// Undoes the change step by step and hands back the change itself as the redo (the old
        /// object's re-attach step hands it back too), so that a redo makes the change once.
        /// </summary>
        private class UndoChangeCommand : UndoCommand
        {
            /// <summary>
            /// Holds the undo returned by the chosen swap path or one of its branches.
            /// </summary>
            private readonly Command steps;

            public UndoChangeCommand(ChangeObjectVariationCommand change, Command steps)
                : base(change)
            {
                this.steps = steps;
            }

            protected override Command DoCommand()
            {
                // The recorded undo steps run before the base command's own undo handling.
                this.steps.RunInternal();
                return base.DoCommand();
            }
        }

        /// <summary>
        /// Swaps an ungrouped object: removes the old one, rewires its neighbours, adds the new one
        /// at the old connector, then restores user distance, cabinet neighbours, pin position,
        /// plinth and hole. Each performed step's undo is inserted into the returned
        /// CumulativeCommand.
        /// </summary>
        private Command DoSingleCommand()
        {
            CumulativeCommand undoCommand = new CumulativeCommand(this.Description);
            // The old connector is synced to the object's current location and angle because this
            // same instance becomes the placement of the new object.
            ObjectToChange.Connector.Location = ObjectToChange.Location;
            ObjectToChange.Connector.RotationZ = ObjectToChange.Angle;
            AbstractConnector connector = ObjectToChange.Connector;
            // User distance and location type are read now, before removal and re-adding can
            // change them, and reapplied to the new object further down.
            double userDistanceX = ObjectToChange.UserDistanceX;
            RoomElement.UserLocationTypes userLocationType = ObjectToChange.UserLocationType;
            // Only the Z of the shared connector may change here, giving the new object a mounting
            // height suited to its type.
            this.FillUserOriginTypeOnNewConnector(connector);

            // Elements connected to the old object; they are re-parented to the new object after
            // the removal.
            RoomElementCollection connectedElements = new RoomElementCollection(ConnectorUtil.GetConnectedElements(ObjectToChange, EffectiveRoom));

            // Store double connected objects connectors before objects are possibly deleted in their constructor:
            Dictionary<RoomElement, AbstractConnector> prevDoubleConnectedObjConnector = new Dictionary<RoomElement, AbstractConnector>();
            foreach (var el in connectedElements)
            {
                // Elements without a connector are skipped, and an element listed twice keeps its
                // first copy.
                if (el.Connector != null && !prevDoubleConnectedObjConnector.ContainsKey(el))
                {
                    prevDoubleConnectedObjConnector.Add(el, el.Connector.Copy());
                }
            }

            // Positions in the sorted element list let the add command reinsert the new object and
            // its neighbours where they were; IndexOf gives -1 for an element not in the list.
            int indexBeforeUndo = EffectiveRoom.SortedElements.IndexOf(ObjectToChange);
            Dictionary<RoomObject, int> roomObjectIndicesBeforeUndo = GetRoomObjectIndices(connectedElements);

            IDMObjectData ccOldIDMObjectData = ObjectToChange.SanitaryObject?.GetIDMObjectData();
            // Positive when the new object is narrower than the old IDM cabinet, e.g. old width
            // 800 and new 600 give 200; zero when the old object has no IDM object.
            double ccWithWidthDiff = ccOldIDMObjectData?.IDMObject != null ? ccOldIDMObjectData.IDMObject.Width - NewObject.Width : 0.0;
            // Null when there is no old IDM cabinet or no chain needs moving; otherwise each entry
            // pairs a chain of room elements with a side flag and a local shift.
            var cabinetPadPairs = GetAfterCabinetObjects(ccOldIDMObjectData?.IDMObject);

            // Restore the freestanding hole after the variation change
            RoomObjectHole ccRoomObjHole = this.FindRoomObjectHole();
            // Keeps the hole's owner mural (null when the owner is not a Mural) and its margin
            // cut, read before the old object is removed.
            Tuple<Mural, double> freestandingData = ccRoomObjHole == null ? null : new Tuple<Mural, double>(ccRoomObjHole.Owner as Mural, ccRoomObjHole.MarginCut);

            // The old object is removed before the neighbours are rewired and the new object is
            // added at its connector.
            undoCommand.Insert(this.CreateRemoveRoomObjectCommand(ObjectToChange, true, indexBeforeUndo, roomObjectIndicesBeforeUndo, true, true));

            // Double connected objs undo
            foreach (var el in connectedElements as RoomElementCollection)
            {
                // The saved connector copies are put back on the neighbours and get the new object
                // as their parent, so the connections now belong to the replacement.
                el.Connector = prevDoubleConnectedObjConnector[el];
                el.Connector.Parent = NewObject;
            }

            // Handle AfterCabinetObjects
            this.AdjustAfterCabinetPositions(undoCommand, cabinetPadPairs, connector);

            NewObject.SetUserLocationType(userLocationType);
            undoCommand.Insert(new AddRoomObjectCommand(roomObjectIndicesBeforeUndo, indexBeforeUndo, NewObject, connector, true, connectedElements).Perform());
            // The new object stands at that placement, so the steps below measure from it and not
            // from the origin: the undo of the user distance writes into this connector, which the
            // old object takes back.
            NewObject.SetGlobalProperties(connector);
            NewObject.Angle = connector.RotationZ;

            // Keep origin type and location type of the connection of the replaced object
            if (!(NewObject.Connector is SocketConnector) && NewObject.Group == null)
            {
                // Socket-connected and grouped objects skip this whole block, so they neither get
                // the old user distance back nor a cabinet shift.
                NewObject.Connector.UserOriginType = connector.UserOriginType;

                var thisLocationType = NewObject.UserLocationType;
                var objectLocationType = userLocationType;
                // Matching location types keep the old user distance unchanged; a mismatch is
                // converted below.
                bool keepUserDistance = thisLocationType == objectLocationType;
                // Deal with location type mismatch, manual offset
                if (!keepUserDistance && Math.Abs(NewObject.Angle) < 1.0)
                {
                    // NaN marks a pair with no conversion; only the six pairs of differing Left,
                    // Center and Right types get an offset, and only while the new angle is below
                    // 1 in absolute value.
                    double locationOffset = double.NaN;
                    // Example for width 600: an old Left distance of 100 becomes 400 when the new
                    // type is Center and 700 when it is Right; the reverse pairs subtract the same
                    // amounts.
                    if (objectLocationType == RoomElement.UserLocationTypes.Left)
                    {
                        if (thisLocationType == RoomElement.UserLocationTypes.Center)
                        {
                            locationOffset = NewObject.Width / 2.0;
                        }
                        else if (thisLocationType == RoomElement.UserLocationTypes.Right)
                        {
                            locationOffset = NewObject.Width;
                        }
                    }
                    else if (objectLocationType == RoomElement.UserLocationTypes.Center)
                    {
                        if (thisLocationType == RoomElement.UserLocationTypes.Left)
                        {
                            locationOffset = -NewObject.Width / 2.0;
                        }
                        else if (thisLocationType == RoomElement.UserLocationTypes.Right)
                        {
                            locationOffset = NewObject.Width / 2.0;
                        }
                    }
                    else if (objectLocationType == RoomElement.UserLocationTypes.Right)
                    {
                        if (thisLocationType == RoomElement.UserLocationTypes.Left)
                        {
                            locationOffset = -NewObject.Width;
                        }
                        else if (thisLocationType == RoomElement.UserLocationTypes.Center)
                        {
                            locationOffset = -NewObject.Width / 2.0;
                        }
                    }

                    if (!double.IsNaN(locationOffset))
                    {
                        // Keep user distance as much as possible
                        userDistanceX += locationOffset;
                        keepUserDistance = true;
                    }
                }

                // True only when the old IDM cabinet has a standard carcase shape; then the width
                // difference is neither added to the user distance nor used to shift the new
                // object.
                bool isObjectIDM = ccOldIDMObjectData != null && CabinetPlacementBase.IsStandardCarcaseShape(ccOldIDMObjectData.IDMObject);
                // Keep user distance also when moving cabinets position and adjust pad position to cabinet
                if (keepUserDistance)
                {
                    // cabinetPadPairs can be null, if there are no differing cabinets
                    if (!isObjectIDM && cabinetPadPairs != null)
                    {
                        NewObject.Connector.UserOriginType = connector.UserOriginType;
                        // Only the first entry's side flag is consulted: the width difference is
                        // added for flag true with origin LowerRight or flag false with LowerLeft,
                        // e.g. a cabinet 200 narrower changes the distance by 200.
                        if (cabinetPadPairs[0].Item2 && NewObject.Connector.UserOriginType == UserConnectorOriginTypes.LowerRight)
                        {
                            userDistanceX += ccWithWidthDiff;
                        }
                        else if (!cabinetPadPairs[0].Item2 && NewObject.Connector.UserOriginType == UserConnectorOriginTypes.LowerLeft)
                        {
                            userDistanceX += ccWithWidthDiff;
                        }
                    }

                    undoCommand.Insert(new SetUserDistanceXCommand(string.Empty, NewObject, userDistanceX, false).Perform());
                }
                else if (!isObjectIDM && cabinetPadPairs != null && cabinetPadPairs.Count > 0 && cabinetPadPairs[0].Item1 != null && Math.Abs(ccWithWidthDiff) > 1.0)
                {
                    // When the distance cannot be kept, the new object is moved instead by the
                    // width difference along the connector's X axis, negated for flag false;
                    // differences of 1 or less skip this.
                    Vector3D translation = ccWithWidthDiff * Vector3D.OrtX;
                    if (!cabinetPadPairs[0].Item2)
                    {
                        translation *= -1.0;
                    }

                    // The local shift is turned into a room direction by the old connector's
                    // matrix.
                    Vector3D gtTranslation = connector.Matrix.Transform(translation);
                    undoCommand.Insert(new TranslateElementsCommand(
                        "!",
                        new List<RoomElement> { NewObject },
                        gtTranslation,
                        WorkModes.Move | WorkModes.RoomObject | WorkModes.Tools,
                        false)
                    .InvokeWithUndo(true));
                }
            }

            // Keep the pin position of sanitary objects in case of recreation.
            if (!(NewObject.Connector is SocketConnector))
            {
                if (NewObject.SanitaryObject != null && NewObject.SanitaryObject.Pin != null && ObjectToChange.SanitaryObject != null && ObjectToChange.SanitaryObject.Pin != null)
                {
                    var newPin = NewObject.SanitaryObject.Pin;
                    var oldPin = ObjectToChange.SanitaryObject.Pin;

                    // Only adjust if both pins have the same orientation
                    if (newPin.OrtZ == oldPin.OrtZ && newPin.OrtX == oldPin.OrtX)
                    {
                        // The old pin's local location is mapped to the room through the old
                        // object's global connector; the new connector is placed there and then
                        // stepped back by the new pin's local offset, so the new pin lands where
                        // the old pin was.
                        var oldMatrix = ObjectToChange.GlobalConnector.Matrix.Clone();
                        oldMatrix.Translate(oldPin.Location.X, oldPin.Location.Y, oldPin.Location.Z);
                        var newOldConnLoc = oldMatrix.Transform(Point3D.Zero);
                        NewObject.GlobalConnector.Location = newOldConnLoc;

                        // The matrix is read after the first location write, so the backward step
                        // uses the new object's orientation at the old pin point.
                        var newMatrix = NewObject.GlobalConnector.Matrix.Clone();
                        newMatrix.Translate(-newPin.Location.X, -newPin.Location.Y, -newPin.Location.Z);
                        var newPosition = newMatrix.Transform(Point3D.Zero);
                        NewObject.GlobalConnector.Location = newPosition;
                    }
                }
            }

            // Corner or panel cabinets with equipment get a new plinth; a null or DoNothing result
            // is not recorded.
            if (CabinetPlacementBase.IsCornerOrPanelWithEquipment(ccOldIDMObjectData?.IDMObject))
            {
                Command plinthUndo = new CreatePlinthCommand(NewObject, null).InvokeWithUndo(true);
                if (plinthUndo != null && plinthUndo != Command.DoNothing)
                {
                    undoCommand.Insert(plinthUndo);
                }
            }

            // Recreates the hole in the same mural with the old margin cut for the new object;
            // skipped when there was no hole or its owner was not a Mural.
            if (freestandingData != null && freestandingData.Item1 != null)
            {
                Command ccUndo = RoomObjectHoleCommand.Create(NewObject, freestandingData.Item1, freestandingData.Item2, false);
                if (ccUndo != Command.DoNothing)
                {
                    undoCommand.Insert(ccUndo.InvokeWithUndo(true));
                }
            }

            return undoCommand;
        }

        /// <summary>
        /// Scans the current level's apertures from the end and returns the first room object hole
        /// bound to the old object, so among several the one with the highest index wins; null if
        /// none.
        /// </summary>
        private RoomObjectHole FindRoomObjectHole()
        {
            // Find the hole of the object to change
            for (int i = Get.CurLevel.Apertures.Count - 1; i >= 0; i--)
            {
                var ap = Get.CurLevel.Apertures[i];
                if (ap.Type == ApertureTypes.RoomObjectHole)
                {
                    var roomObjectHole = (RoomObjectHole)ap;
                    if (roomObjectHole.RoomObject == this.ObjectToChange)
                    {
                        return roomObjectHole;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rewrites only the Z of the given connector's location by the first rule below that
        /// matches; X and Y stay. Nothing changes when the old object has no sanitary object or no
        /// rule matches.
        /// </summary>
        private void FillUserOriginTypeOnNewConnector(AbstractConnector oldConnector)
        {
            if (this.ObjectToChange.SanitaryObject != null)
            {
                SanitaryObjectType ccOldObjType = this.ObjectToChange.SanitaryObject.GetObjectType();
                SanitaryObjectType ccNewObjType = this.NewObject.SanitaryObject.GetObjectType();
                var ccOldSubType = ccOldObjType.SubCategory.Type;
                var ccNewSubType = ccNewObjType.SubCategory.Type;
                // For this object type ID combined with an old standing WC, the new type is
                // treated as the old one, so the standing WC rules below apply.
                if (ccNewObjType.ObjectTypeID == 303002 && ccOldSubType == SanitarySubCategoryTypes.StandingWC)
                {
                    ccNewObjType = ccOldObjType;
                    ccNewSubType = SanitarySubCategoryTypes.StandingWC;
                }

                // A high standing WC gets the default mounting height.
                if (ccOldSubType == ccNewSubType && ccNewSubType == SanitarySubCategoryTypes.StandingWC)
                {
                    // Example: a new standing WC 850 high gets Z equal to the default mounting
                    // height minus the connector origin's Z; lower ones fall through to the next
                    // rule.
                    if (NewObject.Height >= 800.0)
                    {
                        oldConnector.Location = new Point3D(oldConnector.Location.X, oldConnector.Location.Y, NewObject.GetDefaultMountingHeight() - oldConnector.Origin.Z);
                        return;
                    }
                }

                if (ccOldSubType == ccNewSubType)
                {
                    // Standing WCs and wall mounted WCs of the same subcategory keep their height offset
                    if (ccNewSubType == SanitarySubCategoryTypes.StandingWC ||
                        NewObject.SanitaryObject.GetObjectType().MountingType == MountingTypes.Wall && (
                        ccNewSubType == SanitarySubCategoryTypes.HangingWC ||
                        ccNewSubType == SanitarySubCategoryTypes.DryToilet))
                    {
                        // Z is the old user mounting height minus the new height minus the
                        // origin's Z, e.g. 400 - 350 - 0 = 50.
                        var zOffset = ObjectToChange.UserMountingHeight - NewObject.Height - oldConnector.Origin.Z;
                        oldConnector.Location = new Point3D(oldConnector.Location.X, oldConnector.Location.Y, zOffset);
                        return;
                    }
                }

                // On a large height difference some subcategories use the new default mounting height.
                if (Math.Abs(NewObject.Height - ObjectToChange.Height) > Math.Min(NewObject.Height, ObjectToChange.Height))
                {
                    // The difference must exceed the smaller height: 300 and 900 differ by 600,
                    // above 300, so the rule applies; 500 and 700 differ by 200 and do not. The
                    // subcategory is resolved from the old object.
                    SanitarySubCategoryTypes objType = SanitaryCategoryResolver.GetSubCategory(ObjectToChange);
                    if (objType == SanitarySubCategoryTypes.SinkUnsupported || objType == SanitarySubCategoryTypes.Shower)
                    {
                        oldConnector.Location = new Point3D(oldConnector.Location.X, oldConnector.Location.Y, NewObject.GetDefaultMountingHeight() - oldConnector.Origin.Z);
                        return;
                    }
                }

                // it is expected for the following categories to always have correct Z in any IDM variation
                if (ccOldObjType.SubCategory.Category == ccNewObjType.SubCategory.Category &&
                    ccNewObjType.SubCategory.Category.Type == SanitaryCategoryTypes.SinkAndCabinet)
                {
                    return;
                }

                if (ccNewObjType.SubCategory.Category.Type == SanitaryCategoryTypes.NonIDMFurniture ||
                    ccNewObjType.SubCategory.Category.Type == SanitaryCategoryTypes.FurnitureAndWellness ||
                    ccNewObjType.SubCategory.Category.Type == SanitaryCategoryTypes.Functional ||
                    ccNewObjType.SubCategory.Category.Type == SanitaryCategoryTypes.Urinal)
                {
                    // For these new categories the existing Z is left as it is.
                    return;
                }

                // Use the default mounting height if the subcategory or the mounting type changes
                if (ccOldSubType != ccNewSubType || (ccOldSubType == ccNewSubType && ccOldObjType.MountingType != ccNewObjType.MountingType))
                {
                    // Unlike the rules above, this Z is not reduced by the connector origin's Z.
                    oldConnector.Location = new Point3D(oldConnector.Location.X, oldConnector.Location.Y, NewObject.GetDefaultMountingHeight());
                }
            }
        }

        /// <summary>
        /// Swaps an object that belongs to a group: the old object is removed, the new one added at
        /// the old connector and moved back into the old group, and neighbours' group memberships,
        /// the plinth and combination murals are restored. IDM equipment proxies with a parent and
        /// groups holding one sanitary mural take their own paths.
        /// </summary>
        private Command DoGroupCommand()
        {
            IDMObjectData ccOldIDMObjectData = ObjectToChange.SanitaryObject?.GetIDMObjectData();

            // Proxies without an IDM parent fall through to the normal group path.
            if (ccOldIDMObjectData != null &&
                ccOldIDMObjectData.IDMObject is IDMEquipmentProxy &&
                ccOldIDMObjectData.IDMObject.Parent != null)
            {
                return this.DoIDMEquipmentProxyCommand();
            }

            CumulativeCommand undoCommand = new CumulativeCommand(this.Description);
            GroupObject oldObjectGroup = ObjectToChange.Group;

            // A group whose only mural is a SanitaryMural is rebuilt by the separate freestanding
            // bath path.
            if (IsSingleFreestandingBath(oldObjectGroup))
            {
                return this.DoFreestandingBathSaniGroupCommand(oldObjectGroup);
            }

            List<Mural> orgGroupMurals = oldObjectGroup.Murals;
            // Mural styles come from the group's first mural, else from the group's stored
            // material info, and are written back to the group so the rebuilt group keeps them.
            MuralSurfaceStyles orgMuralData = orgGroupMurals.Any() ? new MuralSurfaceStyles(orgGroupMurals.First()) : null;
            if (orgMuralData == null)
            {
                orgMuralData = oldObjectGroup.MuralMaterialInfo as MuralSurfaceStyles;
            }

            oldObjectGroup.MuralMaterialInfo = orgMuralData;
            // Same connector capture as in the single path: the synced old connector becomes the
            // new object's placement and may get a new Z by type.
            ObjectToChange.Connector.Location = ObjectToChange.Location;
            ObjectToChange.Connector.RotationZ = ObjectToChange.Angle;
            AbstractConnector connector = ObjectToChange.Connector;
            double userDistanceX = ObjectToChange.UserDistanceX;
            RoomElement.UserLocationTypes userLocationType = ObjectToChange.UserLocationType;
            this.FillUserOriginTypeOnNewConnector(connector);

            RoomElementCollection connectedElements = new RoomElementCollection(ConnectorUtil.GetConnectedElements(ObjectToChange, EffectiveRoom));

            Dictionary<RoomObject, GroupObject> mergedNeighborsByGroup = null;
            // Records each connected room object's current group so it can be put back into that
            // group once the new object is in place.
            if (connectedElements != null || connectedElements.Count > 0)
            {
                mergedNeighborsByGroup = connectedElements.OfType<RoomObject>().ToDictionary(k => k, k => k.Group);
            }

            // Store connectors to restore below as the single object constructor modifies them
            Dictionary<RoomElement, AbstractConnector> prevDoubleConnectedObjConnector = new Dictionary<RoomElement, AbstractConnector>();
            foreach (var el in connectedElements)
            {
                if (el.Connector != null && !prevDoubleConnectedObjConnector.ContainsKey(el))
                {
                    prevDoubleConnectedObjConnector.Add(el, el.Connector.Copy());
                }
            }

            int indexBeforeUndo = EffectiveRoom.SortedElements.IndexOf(ObjectToChange);
            Dictionary<RoomObject, int> roomObjectIndicesBeforeUndo = this.GetRoomObjectIndices(connectedElements);

            // Set only for supported cabinets; it triggers a plinth rebuild after the new object
            // joins the group.
            bool rebuildIDMEquipmentProxy = false;
            List<IDMEquipmentProxy> iDMEquipmentProxies = new List<IDMEquipmentProxy>();

            if (ccOldIDMObjectData != null && CabinetPlacementBase.IsSupportedCabinet(ccOldIDMObjectData.IDMObject))
            {
                IDMObject newIDMObject = NewObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                // The old cabinet's IDM children move to the new IDM object only when it has none
                // of its own; the move's undo moves them back.
                if (newIDMObject != null && newIDMObject.Children.Count == 0)
                {
                    List<IDMObject> paiToMove = new List<IDMObject>();
                    paiToMove.AddRange(ccOldIDMObjectData.IDMObject.Children);
                    undoCommand.Insert(new ChangeIdmParentCommand(newIDMObject, ccOldIDMObjectData.IDMObject, paiToMove).Perform());
                }

                rebuildIDMEquipmentProxy = true;
            }

            double cabinetWidthUndoTranslationOffset = 0;
            if (ccOldIDMObjectData?.IDMObject != null)
            {
                double oldWidthDiference = IDMGeometryBuilder.Instance.GetVirtualWidth(ccOldIDMObjectData.IDMObject);
                var newIDM = NewObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                double newWidthDiference = newIDM == null ? 0 : IDMGeometryBuilder.Instance.GetVirtualWidth(newIDM);
                // Old total width minus new, each including virtual width: old 600 + 20 and new
                // 500 + 0 give 120; zero without an old IDM object.
                cabinetWidthUndoTranslationOffset = (ccOldIDMObjectData.IDMObject.Width + oldWidthDiference) - (NewObject.Width + newWidthDiference);
            }

            List<(List<RoomElement>, bool, Vector3D)> cabinetPadPairsWA = GetAfterCabinetObjects(ccOldIDMObjectData?.IDMObject);

            // The group path removes without the sorted indices; the add below still uses the
            // recorded ones.
            undoCommand.Insert(
                this.CreateRemoveRoomObjectCommand(
                    ObjectToChange,
                    true,
                    -1,
                    null,
                    false,
                    true));

            // Double connected objs undo
            foreach (var el in connectedElements as RoomElementCollection)
            {
                el.Connector = prevDoubleConnectedObjConnector[el];
                el.Connector.Parent = NewObject;
            }

            // If the group is no longer in the room after the removal, it is added back so the new
            // object can be moved into it.
            if (!Get.CurRoom.GroupObjects.Contains(oldObjectGroup))
            {
                Get.CurRoom.GroupObjects.Add(oldObjectGroup);
            }

            this.AdjustAfterCabinetPositions(undoCommand, cabinetPadPairsWA, connector);

            undoCommand.Insert(new AddRoomObjectCommand(roomObjectIndicesBeforeUndo, indexBeforeUndo, NewObject, connector, false, connectedElements).Perform());
            // The new object stands at the old placement before it is measured and grouped.
            NewObject.SetGlobalProperties(connector);
            NewObject.Angle = connector.RotationZ;
            // The old location type is set before the user distance below is applied.
            NewObject.SetUserLocationType(userLocationType);

            if (!(NewObject.Connector is SocketConnector))
            {
                // Cabinet-pad set offset together with undo translation
                if (cabinetPadPairsWA != null && ccOldIDMObjectData != null
                    && cabinetPadPairsWA.Count > 0 && Math.Abs(cabinetWidthUndoTranslationOffset) > 1.0)
                {
                    // The width offset is applied only with a non-null first chain or an unchanged
                    // location type, and only for flag true with LowerRight or flag false with
                    // LowerLeft.
                    if (cabinetPadPairsWA[0].Item1 != null || userLocationType == NewObject.UserLocationType)
                    {
                        NewObject.Connector.UserOriginType = connector.UserOriginType;
                        if (cabinetPadPairsWA[0].Item2 && NewObject.Connector.UserOriginType == UserConnectorOriginTypes.LowerRight)
                        {
                            userDistanceX += cabinetWidthUndoTranslationOffset;
                        }
                        else if (!cabinetPadPairsWA[0].Item2 && NewObject.Connector.UserOriginType == UserConnectorOriginTypes.LowerLeft)
                        {
                            userDistanceX += cabinetWidthUndoTranslationOffset;
                        }
                    }
                }

                // Every non-socket object gets the old user distance back, with or without the
                // cabinet offset.
                undoCommand.Insert(
                    new SetUserDistanceXCommand(string.Empty, NewObject, userDistanceX, false).Perform());
            }

            undoCommand.Insert(new MoveRoomObjectToGroupCommand(NewObject, oldObjectGroup).Perform());
            if (rebuildIDMEquipmentProxy)
            {
                undoCommand.Insert(new CreatePlinthCommand(NewObject, iDMEquipmentProxies).Perform());
            }

            if (mergedNeighborsByGroup != null)
            {
                // Each neighbour goes back into the group recorded before removal, which may
                // differ from its group after the add.
                foreach (var item in mergedNeighborsByGroup)
                {
                    undoCommand.Insert(
                        new MoveRoomObjectToGroupCommand(item.Key, item.Value).Perform());
                }
            }

            // Only object combinations get their main objects, children and murals revalidated and
            // the stored mural styles reapplied.
            var objectCombination = oldObjectGroup as ObjectCombination;
            if (objectCombination != null)
            {
                // Handles positions need to be validated before the murals are recreated
                this.ValidateSanitaryCombinationHandlePositions(objectCombination);

                // Murals are read again because ValidateSanitaryCombinationHandlePositions can
                // rebuild them.
                orgGroupMurals = oldObjectGroup.Murals;
                if (orgMuralData != null && NewObject.CutOutFillingInMurals && orgGroupMurals.Any())
                {
                    new MuralMaterialCommand(orgGroupMurals.First(), orgMuralData).BuildCommand();
                }
            }

            SetCurrentRoomObject(NewObject);
            return undoCommand;
        }

        /// <summary>
        /// Finds neighbouring cabinet chains that must move because the new object differs from the
        /// old cabinet in width, or for standard carcase shapes also in depth. Each entry holds the
        /// chain, a side flag and a local shift. Returns null when nothing differs or the cabinet
        /// has neither of the two equipment kinds checked; standard shapes may yield an empty list.
        /// </summary>
        private List<(List<RoomElement>, bool, Vector3D)> GetAfterCabinetObjects(IDMObject cabinet)
        {
            if (cabinet == null)
            {
                return null;
            }

            IDMObject newIDM = NewObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            double newWidthDiff = newIDM == null ? 0.0 : IDMGeometryBuilder.Instance.GetVirtualWidth(newIDM);
            // Same old-minus-new total width as in DoGroupCommand; a difference of 1 or less
            // counts as none.
            double cabinetWidthUndoTranslationOffset = cabinet == null ? 0.0 : (cabinet.Width + IDMGeometryBuilder.Instance.GetVirtualWidth(cabinet)) - NewObject.Width - newWidthDiff;
            bool hasWidthDifference = Math.Abs(cabinetWidthUndoTranslationOffset) > 1.0;
            bool isStandardShape = CabinetPlacementBase.IsStandardCarcaseShape(cabinet);

            if (!isStandardShape && !hasWidthDifference)
            {
                return null;
            }

            // The variable is reused for the new object's virtual depth; the depth difference is
            // only computed for standard shapes.
            newWidthDiff = newIDM == null ? 0.0 : IDMGeometryBuilder.Instance.GetVirtualDepth(newIDM);
            double aftDepthDiff = (!isStandardShape || cabinet == null)
                ? 0.0
                : cabinet.Thickness + IDMGeometryBuilder.Instance.GetVirtualDepth(cabinet) - NewObject.Thickness - newWidthDiff;
            bool hasDepthDifference = Math.Abs(aftDepthDiff) > 1.0;

            if (isStandardShape && !hasDepthDifference && !hasWidthDifference)
            {
                return null;
            }

            // The key sets which connection kind the chain walk follows: side filler equipment is
            // checked first, then corner or panel with equipment.
            IDMTypeKeys ccCabinetKey = IDMTypeKeys.None;
            if (CabinetPlacementBase.HasSideFillerEquipment(cabinet))
            {
                ccCabinetKey = IDMTypeKeys.TrespaBracket;
            }
            else if (CabinetPlacementBase.IsCornerOrPanelWithEquipment(cabinet))
            {
                ccCabinetKey = IDMTypeKeys.WasherMachineBlock;
            }

            // Cabinets with neither equipment kind have no chain to move.
            if (ccCabinetKey == IDMTypeKeys.None)
            {
                return null;
            }

            if (isStandardShape)
            {
                // two possible connections
                List<(List<RoomElement>, bool, Vector3D)> finalResult = new List<(List<RoomElement>, bool, Vector3D)>();

                // The width chain is walked on the side given by the shape's construction ID and
                // the depth chain on the other side; each is kept only if its last cabinet is not
                // a standard shape.
                bool isRightShape = IDMCarcaseBasicShape.IsRightShape(cabinet.CONSTRUCTION_ID);

                if (hasWidthDifference)
                {
                    List<(IDMObject, RoomObject)> turnCabinetResult = this.GetPosibleConnectedObjects(cabinet, ccCabinetKey, isRightShape);
                    if (turnCabinetResult != null && turnCabinetResult.Count > 0 && !CabinetPlacementBase.IsStandardCarcaseShape(turnCabinetResult[turnCabinetResult.Count - 1].Item1))
                    {
                        finalResult.Add((ParseCabinetPadListToRoomElements(turnCabinetResult), isRightShape, cabinetWidthUndoTranslationOffset * Vector3D.OrtX));
                    }
                }

                if (hasDepthDifference)
                {
                    List<(IDMObject, RoomObject)> aftResult = this.GetPosibleConnectedObjects(cabinet, ccCabinetKey, !isRightShape);
                    if (aftResult != null && aftResult.Count > 0 && !CabinetPlacementBase.IsStandardCarcaseShape(aftResult[aftResult.Count - 1].Item1))
                    {
                        // Depth entries always carry flag true, so their shift is not negated: old
                        // depth 600 and new 560 give a shift of -40 along Y.
                        finalResult.Add((ParseCabinetPadListToRoomElements(aftResult), true, (-aftDepthDiff) * Vector3D.OrtY));
                    }
                }

                return finalResult;
            }

            List<RoomElement> cabinetPadChain = null;
            bool isRightSide = false;
            // For other shapes both sides are walked: side argument false fills rightSideResult,
            // true fills leftSideResult. If the false side is empty the entry holds a null chain
            // with flag false; if only the true side is empty, a null chain with flag true.
            List<(IDMObject, RoomObject)> rightSideResult = this.GetPosibleConnectedObjects(cabinet, ccCabinetKey, false);
            if (rightSideResult != null && rightSideResult.Count > 0)
            {
                List<(IDMObject, RoomObject)> leftSideResult = this.GetPosibleConnectedObjects(cabinet, ccCabinetKey, true);
                if (leftSideResult == null || leftSideResult.Count == 0)
                {
                    isRightSide = true;
                }
                else
                {
                    (IDMObject, RoomObject) firstLeftConnectedObject = rightSideResult[rightSideResult.Count - 1];
                    if (CabinetPlacementBase.IsStandardCarcaseShape(firstLeftConnectedObject.Item1))
                    {
                        isRightSide = true;
                    }
                    else
                    {
                        RoomObject ccRightObject = firstLeftConnectedObject.Item2;
                        AffineTransform accRightObject = ccRightObject.GetMatrix2D();
                        Point2D p01 = accRightObject.Transform(new Point2D(ccRightObject.Width, 0));
                        Point2D p02 = accRightObject.Transform(new Point2D(ccRightObject.Width, ccRightObject.Thickness));
                        // Checks the face at the object's local x = Width edge over its depth and
                        // height; if no face is connected there, the false-side chain is returned
                        // alone.
                        if (ConnectorsHelper.GetConnectedFace(new Segment2D(p01, p02), ccRightObject.GlobalMountingHeight, ccRightObject.Height, 10.0) == null)
                        {
                            // right cabinet side is free, so no cabinet or senseless cabinet - return just this one
                            return new List<(List<RoomElement>, bool, Vector3D)> { (ParseCabinetPadListToRoomElements(rightSideResult), isRightSide, cabinetWidthUndoTranslationOffset * Vector3D.OrtX) };
                        }
                    }

                    // If the false-side chain ended in a standard shape, the true-side chain is
                    // used only when it does not end in one too; otherwise the chain stays null.
                    if (isRightSide)
                    {
                        if (leftSideResult == null || (leftSideResult.Count > 0 && !CabinetPlacementBase.IsStandardCarcaseShape(leftSideResult[leftSideResult.Count - 1].Item1)))
                        {
                            cabinetPadChain = ParseCabinetPadListToRoomElements(leftSideResult);
                        }
                    }
                    else
                    {
                        (IDMObject, RoomObject) lastRightConnectedObject = leftSideResult[leftSideResult.Count - 1];
                        // A true-side chain ending in a standard shape selects the false-side
                        // chain, but the free-face check below can still switch to the true side.
                        if (CabinetPlacementBase.IsStandardCarcaseShape(lastRightConnectedObject.Item1))
                        {
                            cabinetPadChain = ParseCabinetPadListToRoomElements(rightSideResult);
                        }

                        RoomObject ccLeftObject = lastRightConnectedObject.Item2;
                        if (ccLeftObject != null)
                        {
                            AffineTransform leftTransform = ccLeftObject.GetMatrix2D();
                            Point2D p03 = leftTransform.Transform(new Point2D(0, 0));
                            Point2D p04 = leftTransform.Transform(new Point2D(0, ccLeftObject.Thickness));
                            // Checks the face at local x = 0 of the true-side chain's last object;
                            // if nothing is connected there, that chain is used with flag true.
                            if (ConnectorsHelper.GetConnectedFace(new Segment2D(p03, p04), ccLeftObject.GlobalMountingHeight, ccLeftObject.Height, 10.0) == null)
                            {
                                cabinetPadChain = ParseCabinetPadListToRoomElements(leftSideResult);
                                isRightSide = true;
                            }
                        }

                        if (!isRightSide)
                        {
                            // When neither end is free, technical blocks decide: a true-side end
                            // that is not one gives the false-side chain; else the true side wins
                            // if the false-side end is not one or the true-side chain is shorter;
                            // otherwise the false side.
                            if (lastRightConnectedObject.Item1.TypeKeyClass != IDMTypeKeyClass.TechnicalBlock)
                            {
                                cabinetPadChain = ParseCabinetPadListToRoomElements(rightSideResult);
                            }
                            else if (firstLeftConnectedObject.Item1.TypeKeyClass != IDMTypeKeyClass.TechnicalBlock ||
                                     leftSideResult.Count < rightSideResult.Count)
                            {
                                cabinetPadChain = ParseCabinetPadListToRoomElements(leftSideResult);
                                isRightSide = true;
                            }
                            else
                            {
                                cabinetPadChain = ParseCabinetPadListToRoomElements(rightSideResult);
                            }
                        }
                    }
                }
            }

            // return right or left successful result
            return new List<(List<RoomElement>, bool, Vector3D)> { (cabinetPadChain, isRightSide, cabinetWidthUndoTranslationOffset * Vector3D.OrtX) };
        }

        /// <summary>
        /// Maps each cabinet to its group when it has one, else to its room object, so moves act on
        /// whole groups; null in gives null out.
        /// </summary>
        private List<RoomElement> ParseCabinetPadListToRoomElements(List<(IDMObject, RoomObject)> input)
        {
            if (input == null)
            {
                return null;
            }

            List<RoomElement> roomElements = new List<RoomElement>();
            foreach (var item in input)
            {
                roomElements.Add((RoomElement)item.Item2.Group ?? item.Item2);
            }

            return roomElements;
        }

        /// <summary>
        /// Walks from start along connected cabinets of the given key on one side and returns each
        /// cabinet with its room object in walk order. It stops after the first standard carcase
        /// shape, at the chain's end, or on coming back to start; an empty list means no neighbour.
        /// </summary>
        private List<(IDMObject, RoomObject)> GetPosibleConnectedObjects(IDMObject start, IDMTypeKeys checkKey, bool side)
        {
            IDMObject next = start.GetConnectedCabinet(checkKey, side);
            List<(IDMObject, RoomObject)> output = new List<(IDMObject, RoomObject)>();
            if (next == null)
            {
                return output;
            }

            IDMObject ccPrev = start;
            while (next != null && next != start)
            {
                RoomObject ccNextRoomObj = CabinetPlacementBase.FindRoomObjectForIdm(EffectiveRoom, next);

                // A linked cabinet with no room object in the effective room is unlinked from the
                // previous cabinet's list for that side (true: left, false: right) and the next
                // link is tried; this edits the IDM objects directly, outside any command.
                while (ccNextRoomObj == null)
                {
                    if (side)
                    {
                        ccPrev.ConnectedToLeftSideObjects.Remove(next);
                    }
                    else
                    {
                        ccPrev.ConnectedToRightSideObjects.Remove(next);
                    }

                    next = ccPrev.GetConnectedCabinet(checkKey, side);
                    if (next == null)
                    {
                        return output;
                    }

                    ccNextRoomObj = CabinetPlacementBase.FindRoomObjectForIdm(EffectiveRoom, next);
                }

                ccPrev = next;

                output.Add((next, ccNextRoomObj));
                if (CabinetPlacementBase.IsStandardCarcaseShape(next))
                {
                    return output;
                }

                next = next.GetConnectedCabinet(checkKey, side);
                if (next == null)
                {
                    return output;
                }
            }

            return output;
        }

        /// <summary>
        /// For each entry with a non-empty chain and a non-zero shift, moves the chain in the old
        /// connector's frame, then, if the chain ends in a technical block, resizes that block
        /// toward the nearest side face. Each move and resize is recorded in undoCommand.
        /// </summary>
        private void AdjustAfterCabinetPositions(CumulativeCommand undoCommand, List<(List<RoomElement>, bool, Vector3D)> afterCabinetPads, AbstractConnector oldConnector)
        {
            if (afterCabinetPads == null || afterCabinetPads.Count == 0)
            {
                return;
            }

            foreach (var item in afterCabinetPads)
            {
                if (item.Item1 == null || item.Item1.Count <= 0)
                {
                    continue;
                }

                if (!item.Item3.IsZero())
                {
                    Vector3D vector3D = item.Item3;
                    if (!item.Item2)
                    {
                        vector3D *= -1;
                    }

                    // Example: a shift of 200 along X with flag false becomes -200, and the old
                    // connector's matrix then turns it into a room direction.
                    Vector3D gtTranslation = oldConnector.Matrix.Transform(vector3D);
                    undoCommand.Insert(new TranslateElementsCommand(
                        "!",
                        item.Item1,
                        gtTranslation,
                        WorkModes.Move | WorkModes.RoomObject | WorkModes.Tools,
                        false)
                    .InvokeWithUndo(true));

                    RoomElement last = item.Item1[item.Item1.Count - 1];
                    GroupObject lastGroup = last as GroupObject;
                    RoomObject lastObject = null;
                    if (lastGroup != null)
                    {
                        // A group at the chain's end is resolved to its sanitary room object.
                        lastObject = CabinetPlacementBase.FindSanitaryRoomObject(lastGroup, null);
                    }
                    else
                    {
                        lastObject = last as RoomObject;
                    }

                    IDMObjectData idmObjectData = lastObject?.SanitaryObject?.GetIDMObjectData();
                    if (idmObjectData == null || (idmObjectData.IDMObject.TypeKeyClass != IDMTypeKeyClass.TechnicalBlock))
                    {
                        continue;
                    }

                    AffineTransform accRightObject = lastObject.GetMatrix2D();
                    Point2D p01 = accRightObject.Transform(new Point2D(0, 0));
                    Point2D p02 = accRightObject.Transform(new Point2D(lastObject.Width, 0));

                    // The search starts at the block's local x = Width end for flag true and at x
                    // = 0 otherwise, with the width direction reversed for flag true; both come
                    // from the block's own 2D matrix.
                    var direcToTurn = item.Item2 ? p02 : p01;
                    Vector2D serviceVec = new Vector2D(p01, p02);
                    serviceVec.Normalize();
                    Vector2D normServiceVec = -serviceVec.Normal();
                    if (item.Item2)
                    {
                        serviceVec *= -1;
                    }

                    var nearestSideResult = ConnectorsHelper.GetNearestSideFace(direcToTurn, serviceVec, normServiceVec, lastObject.GlobalMountingHeight, lastObject.Height, lastObject.Width + 500); // 500 offset is just max size restriction
                    if (nearestSideResult.Item1 == null)
                    {
                        continue;
                    }

                    // The target width is the distance found, limited by the carcase width range:
                    // a range of 150 to 600 keeps 420, raises 100 to 150 and cuts 700 to 600.
                    // Without a range the distance is used; a range missing a bound uses the
                    // distance if custom-modified, else the smaller of default and distance.
                    double newWidth = lastObject.Width;
                    var minMaxWidth = idmObjectData.IDMObject.GetCarcaseWidthRange();
                    if (minMaxWidth == null)
                    {
                        newWidth = nearestSideResult.Item2;
                    }
                    else if (minMaxWidth.From.HasValue && nearestSideResult.Item2 < minMaxWidth.From.Value)
                    {
                        newWidth = minMaxWidth.From.Value;
                    }
                    else if (minMaxWidth.To.HasValue && minMaxWidth.From.HasValue)
                    {
                        newWidth = Math.Min(minMaxWidth.To.Value, nearestSideResult.Item2);
                    }
                    else if (minMaxWidth.IsCustomModified)
                    {
                        newWidth = nearestSideResult.Item2;
                    }
                    else
                    {
                        newWidth = Math.Min(minMaxWidth.DefaultValue, nearestSideResult.Item2);
                    }

                    double ccUserInput = newWidth <= 5 ? 0.0 : newWidth - lastObject.Width; // if cabinet width less than 5, we do not want to expand it
                    if (ccUserInput != 0.0)
                    {
                        // Only with flag true is the block also moved along the search direction
                        // by the width change, e.g. by 80 when it grows from 400 to 480.
                        if (item.Item2)
                        {
                            undoCommand.Insert(new TranslateElementsCommand(
                                    "!",
                                    new List<RoomElement>() { lastObject }, // move only one object, no one after allowed
                                    new Vector3D(serviceVec, 0.0) * ccUserInput,
                                    WorkModes.Move | WorkModes.RoomObject | WorkModes.Tools,
                                    false)
                                .InvokeWithUndo(true));
                        }
                        // The delegate ignores its argument and writes newWidth into the captured
                        // IDM object's profile shape parameters; SanitaryObjectPropertiesCommand
                        // runs it with undo.
                        Action<RoomObject> methodToSet = delegate (RoomObject r)
                        {
                            idmObjectData.IDMObject.BasicProfile.SetShapeParameters(
                                "b",
                                newWidth,
                                false);
                        };
                        undoCommand.Insert(new SanitaryObjectPropertiesCommand(lastObject, methodToSet).InvokeWithUndo(true));
                    }
                }
            }
        }

        /// <summary>
        /// Handles an old object whose IDM object is an equipment proxy with a parent; the new IDM
        /// data must exist and share the old base type, else DoNothing. Sinks, hobs, ovens and
        /// microwaves are recreated on the parent's room object through the matching command, and
        /// other proxies get their IDM object swapped; this path does not add NewObject to the
        /// room.
        /// </summary>
        private Command DoIDMEquipmentProxyCommand()
        {
            IDMObjectData ccOldObjIDMData = this.ObjectToChange.SanitaryObject.GetIDMObjectData();
            IDMObjectData ccNewObjIDMData = NewObject.SanitaryObject?.GetIDMObjectData();
            if (ccNewObjIDMData == null)
            {
                // Skip soon if there is no valid variation to proceed
                return Command.DoNothing;
            }

            if (ccNewObjIDMData.IDMObject.BaseType != ccOldObjIDMData.IDMObject.BaseType)
            {
                // Keep template, can not find supported variation of the IDMObject which can be shared between both the objects.
                return Command.DoNothing;
            }

            IDMObject equipmentProxy = ccOldObjIDMData.IDMObject;
            if (equipmentProxy is IDMSinkObject || equipmentProxy is IDMHobObject || equipmentProxy is IDMOvenObject || equipmentProxy is IDMMicrowaveObject)
            {
                // Resolves the room object in the old group that holds the proxy's parent; without
                // it nothing changes.
                RoomObject parentObject = CabinetPlacementBase.FindSanitaryRoomObject(ObjectToChange.Group, equipmentProxy.Parent);
                if (parentObject == null)
                {
                    return Command.DoNothing;
                }

                if (equipmentProxy is IDMSinkObject)
                {
                    return new PlaceSanitaryObjectCommand(
                        FrameworkStrings.CHANGE_OBJECT_VARIATIONS,
                        parentObject,
                        ccNewObjIDMData,
                        null).InvokeWithUndo(true);
                }

                if (equipmentProxy is IDMHobObject)
                {
                    return new CreateWashbasinCommand(
                        FrameworkStrings.CHANGE_OBJECT_VARIATIONS,
                        parentObject,
                        ccNewObjIDMData).InvokeWithUndo(true);
                }

                if (equipmentProxy is IDMOvenObject)
                {
                    return new CreateOvenCommand(
                        FrameworkStrings.CHANGE_OBJECT_VARIATIONS,
                        parentObject,
                        ccNewObjIDMData,
                        null).InvokeWithUndo(true);
                }

                if (equipmentProxy is IDMMicrowaveObject)
                {
                    return new CreateMicrowaveCommand(
                        FrameworkStrings.CHANGE_OBJECT_VARIATIONS,
                        parentObject,
                        ccNewObjIDMData,
                        null).InvokeWithUndo(true);
                }
            }

            // If no special command is used, swap the IDM object directly.
            return new SetProxyOriginalCommand(ObjectToChange, ccNewObjIDMData.IDMObject, true).InvokeWithUndo(true);
        }

        /// <summary>
        /// Puts the new object into the combination at the old object's index, in MainObjects when
        /// it was a main object and otherwise in Children, and refreshes size data. When it was a
        /// main object and murals must be recreated, the combination is rebuilt and put back at its
        /// old mural's connector.
        /// </summary>
        private void ValidateSanitaryCombinationHandlePositions(ObjectCombination combination)
        {
            int ccIndex = combination.MainObjects.IndexOf(ObjectToChange);

            // Replace the object in main objects list
            if (ccIndex >= 0)
            {
                combination.MainObjects.RemoveAt(ccIndex);
                combination.MainObjects.Insert(ccIndex, NewObject);
                combination.FillSizeData();
            }

            // Replace the object in children list (as there are objects that are only children but not main objects)
            if (ccIndex < 0 && combination.Children.Contains(ObjectToChange))
            {
                int ccChildIndex = combination.Children.IndexOf(ObjectToChange);
                combination.Children.RemoveAt(ccChildIndex);
                combination.Children.Insert(ccChildIndex, NewObject);
                combination.FillSizeData();
            }

            bool recreateMural = NewObject.CutOutFillingInMurals || combination.MuralType == SaniMuralTypes.FullWallUnderMirror;

            // Recreate the murals only if there are objects linked to rebuild murals for
            // - For FullWallUnderMirror we need to always recreate them because the image-texture was based in the group size
            if (ccIndex >= 0 && recreateMural)
            {
                var sanitaryMurals = combination.Murals;
                Mural originalMural = null;
                AbstractConnector connector = null;

                if (sanitaryMurals.Any())
                {
                    originalMural = sanitaryMurals.First();
                    connector = originalMural.Connector;
                    // The old mural's connector is kept to place the rebuilt combination.
                    this.CreateRemoveMuralCommand(originalMural, true);
                }

                // Children are cleared so ConstructCombination builds them anew for the current
                // room.
                combination.Children.Clear();
                combination.ConstructCombination(Get.CurRoom, true);

                // Bring the combination as close as possible to its original position after it has been constructed
                if (connector != null)
                {
                    // Freestanding showers have no supporting mural
                    if (combination.SaniType != SaniObjectType.Shower || combination.ShowerType != ShowerTypes.Freestanding)
                    {
                        // Only when the object previously hit the wall end, it is aligned to the wall end again
                        bool previouslyHitWall = connector.Location.X > 1.0 && Math.Abs(connector.RotationZ) < 0.1 &&
                            Math.Abs((connector.Length - connector.Location.X) - originalMural.Width) < 1.0;

                        // The alignment check needs X above 1, almost no rotation, and the wall
                        // length left after X within 1 of the old mural width: length 3000, X 2200
                        // and width 800 qualify.
                        combination.Connector = connector.Copy();
                        combination.Location = new Point3D(connector.Location.X, connector.Location.Y, 0.0);
                        combination.Angle = connector.RotationZ;

                        if (previouslyHitWall && combination.Murals.Count > 0)
                        {
                            // X is set exactly to length minus the old mural width, e.g. 3000 -
                            // 800 = 2200, taking Y and Z from the copied connector instead of the
                            // Z = 0 used above.
                            double normalizedX = connector.Length - originalMural.Width;
                            combination.Location = new Point3D(normalizedX, combination.Connector.Location.Y, combination.Connector.Location.Z);
                        }

                        // We need to set the children positions, so they are correctly positioned.
                        combination.SetElementsConnector();

                        // The position of the cutout might have changed.
                        if (combination.MainObjects.Count > 0)
                        {
                            combination.MainObjects[0].UpdateCutOut();
                        }
                    }
                }

                // Here we need to update the murals MuralMaterial since they are not updated
                foreach (var multiChild in combination.Murals)
                {
                    MaterialsHelper.SetMuralDefaultSurfaceMaterial(multiChild);
                }
            }
        }

        /// <summary>
        /// Handles a group with one sanitary mural: ungroups, removes the old object and the mural,
        /// and adds the new object at the old object's connector. Unless the new object is a
        /// freestanding bath or its default mounting height is below 0.01, a mural is rebuilt
        /// around it and regrouped. Each step's undo goes into the returned command.
        /// </summary>
        private Command DoFreestandingBathSaniGroupCommand(GroupObject oldObjectGroup)
        {
            // Mural styles come from the mural; when none are read, its stored material info is
            // used.
            SanitaryMural orgMural = (SanitaryMural)oldObjectGroup.Children.OfType<Mural>().First();
            MuralSurfaceStyles muralMaterial = new MuralSurfaceStyles(orgMural);
            if (muralMaterial.Count() == 0)
            {
                muralMaterial = orgMural.MuralMaterialInfo as MuralSurfaceStyles;
            }

            // The old group's connector is reapplied to the rebuilt group at the end.
            AbstractConnector connector = oldObjectGroup.Connector;

            CumulativeCommand undoCommand = new CumulativeCommand(this.Description);
            undoCommand.Insert(new CutOutFillingCommand("!", this.ObjectToChange, true).Run());
            undoCommand.Insert(new UngroupToParentCommand(oldObjectGroup).Perform());
            // The old object's connector is read after ungrouping and before removal, and becomes
            // the new object's placement.
            AbstractConnector objToChangeConnector = ObjectToChange.Connector;
            undoCommand.Insert(new RemoveRoomObjectCommand(this.ObjectToChange).Perform());
            undoCommand.Insert(new RemoveMuralCommand(orgMural).Perform());
            undoCommand.Insert(new AddRoomObjectCommand(this.NewObject, objToChangeConnector, false, (RoomElementCollection)null).Perform());

            // Together with the check below, the floor branch runs only for a default mounting
            // height from 0.01 up to below 1; higher defaults take the wall branch.
            bool isOnFloor = Math.Abs(NewObject.GetDefaultMountingHeight() - 0.0) < 1.0;
            if (!ObjectCombination.IsFreeStandingBath(NewObject.SanitaryObject) && !(NewObject.GetDefaultMountingHeight() < 0.01))
            {
                if (isOnFloor)
                {
                    // The floor mural copies the new object's connector and the old mural's size,
                    // height, segment length and corners, then is grouped with the new object.
                    SanitaryMural mural = new SanitaryMural(new Area())
                    {
                        Connector = this.NewObject.Connector.Copy()
                    };
                    mural.SetParameters(orgMural.MuralSize, orgMural.MuralHeight, orgMural.SegmentLength, orgMural.CutCorners);
                    mural.MuralMaterialInfo = muralMaterial;
                    undoCommand.Insert(new CreateMuralCommand(mural, mural.Connector, false).Perform());

                    undoCommand.Insert(new CutOutFillingCommand("!", true).Run());
                    RoomElementCollection murGroup = new RoomElementCollection
                    {
                        this.NewObject,
                        mural
                    };

                    undoCommand.Insert(new CreateGroupCommand(murGroup, (string)null).Perform());
                }
                else
                {
                    NewObject.MountingHeight = NewObject.GetDefaultMountingHeight();

                    // Get the cut plane to match IDM
                    double cutPlane = NewObject.Object3D.GetCutPlane(100);
                    // A cut plane of zero falls back to 30 below the object's top, e.g. 570 for a
                    // height of 600.
                    if (Math.Abs(cutPlane - 0.0) < 1e-05)
                    {
                        cutPlane = NewObject.Height - 30.0;
                    }

                    // NotifyChange runs before each step so the current mural and room object are
                    // refreshed; the material step acts on Get.CurMural.
                    this.NotifyChange();
                    undoCommand.Insert(new CreateSanitaryMuralCommand2(orgMural.MuralSize, cutPlane, orgMural.CutCorners, orgMural.SegmentLength).Perform());

                    this.NotifyChange();
                    undoCommand.Insert(new CutOutFillingCommand("!", true).Run());

                    this.NotifyChange();
                    if (muralMaterial != null)
                    {
                        undoCommand.Insert(new MuralMaterialCommand(Get.CurMural, muralMaterial).BuildCommand());
                    }
                }

                // The group of the current room object takes the old group's connector.
                Get.CurRoomObject.Group.Connector = connector;
            }

            return undoCommand;
        }

        /// <summary>
        /// Invalidates the surfaces of the current mural and current room object where present,
        /// then performs an update even when neither exists.
        /// </summary>
        private void NotifyChange()
        {
            if (Get.CurMural != null)
            {
                ChangeManager.Invalidate(Get.CurMural, ChangeAspect.Surface);
            }

            if (Get.CurRoomObject != null)
            {
                ChangeManager.Invalidate(Get.CurRoomObject, ChangeAspect.Surface);
            }

            ChangeManager.PerformUpdate();
        }

        /// <summary>
        /// True when the group has exactly one mural and it is a SanitaryMural, whatever room
        /// objects it holds.
        /// </summary>
        private static bool IsSingleFreestandingBath(GroupObject groupObject)
        {
            List<Mural> murals = groupObject.Murals;
            return murals.Count() == 1 && murals.First() is SanitaryMural;
        }

        /// <summary>
        /// Maps each room object among the elements to its index in the room's sorted elements, -1
        /// when absent; other element kinds are skipped.
        /// </summary>
        private Dictionary<RoomObject, int> GetRoomObjectIndices(RoomElementCollection elements)
        {
            Dictionary<RoomObject, int> roomObjectDictionary = new Dictionary<RoomObject, int>();
            foreach (var el in elements)
            {
                if (el is RoomObject)
                {
                    roomObjectDictionary.Add((RoomObject)el, EffectiveRoom.SortedElements.IndexOf(el));
                }
            }

            return roomObjectDictionary;
        }

        /// <summary>
        /// Moves the listed IDM children from oldParent to mobile, setting each child's parent and
        /// resetting any hob's location to zero. Its undo is the same command with the two parents
        /// swapped, so undo and redo move the children back and forth.
        /// </summary>
        private class ChangeIdmParentCommand : CabinetPlacementBase
        {
            private IDMObject mobile;
            private IDMObject oldParent;
            private List<IDMObject> changed;

            public ChangeIdmParentCommand(IDMObject mobile, IDMObject oldParent, List<IDMObject> changed)
                : base("ChangeIdmParentCommand")
            {
                this.mobile = mobile;
                this.oldParent = oldParent;
                this.changed = changed;
            }

            protected override Command DoCommand()
            {
                foreach (var child in changed)
                {
                    mobile.Children.Add(child);
                    child.Parent = mobile;
                    if (child is IDMHobObject ccIdmHobObject)
                    {
                        ccIdmHobObject.Location = Point3D.Zero;
                    }

                    // The removal is guarded, so a child already gone from the old parent is still
                    // added to the new one.
                    if (oldParent.Children.Contains(child))
                    {
                        oldParent.Children.Remove(child);
                    }
                }

                return new ChangeIdmParentCommand(oldParent, mobile, changed);
            }
        }
    }
}
