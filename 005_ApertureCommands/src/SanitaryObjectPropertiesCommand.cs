/*
 * Opens the properties dialog for a sanitary room object, or a caller-supplied action in its
 * place, and records the edit as an undoable command. DoCommand uses the given object or the
 * current one, and first gives an object with no sanitary data generated data. It then snapshots
 * the object's state into a PropertiesSnapshotCommand before any edit. After an applied change it
 * resets cached visuals and, for IDM objects, collects sink-reset, plinth, worktop-connection and
 * proxy commands in a CumulativeCommand together with the snapshot. Running a snapshot restores
 * what it captured and returns a fresh snapshot of the state it overwrote, so undo and redo
 * alternate through the same class.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.Variation;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    /// <summary>
    /// Represents custom command for changing selected sanitary object properties and appearance(variation)
    /// and connecting the worktop after the type change.
    /// Some types of worktop cannot use worktop connection functionality.
    /// </summary>
    public class SanitaryObjectPropertiesCommand : Command
    {
        /// <summary>
        /// Null when the parameterless constructor is used; DoCommand then falls back to the
        /// current room object.
        /// </summary>
        private readonly RoomObject m_object;

        /// <summary>
        /// When set, this action replaces the built-in dialog, and DoCommand treats the change as
        /// applied and as needing connection work.
        /// </summary>
        private Action<RoomObject> m_showPropertiesDialogAction;

        public SanitaryObjectPropertiesCommand() : base(CommandsStrings.CHANGE_DRAMETRO_PROPERTIES)
        {

        }

        /// <summary>
        /// Creates an instance of a <see cref="SanitaryObjectPropertiesCommand"/>.
        /// </summary>
        /// <param name="roomObject">Object that will have properties and variation changed.</param>
        public SanitaryObjectPropertiesCommand(RoomObject roomObject) : this()
        {
            this.m_object = roomObject;
        }

        public SanitaryObjectPropertiesCommand(RoomObject roomObject, Action<RoomObject> showpropertiesDialogAction) : this(roomObject)
        {
            this.m_showPropertiesDialogAction = showpropertiesDialogAction;
        }

        /// <inheritdoc/>
        protected override Command DoCommand()
        {
            // With neither an explicit object nor a current one, nothing happens and no undo entry
            // is produced.
            var roomObjectToUse = this.m_object ?? Get.CurRoomObject;

            if (roomObjectToUse == null)
            {
                return DoNothing;
            }

            // replace object with FCP based object - cannot have properties dialog with 2d object
            if (roomObjectToUse.SanitaryObject == null)
            {
                // The generated data carries the object's name, price, mounting height, wall
                // distance and 3D bounding-box sizes.
                SaniObjectData fcpData = CreateFcpData(roomObjectToUse);
                roomObjectToUse.ReplaceSanitaryObject(fcpData, false);
            }

            // Must be built before the dialog runs, because its handing and worktop connection
            // type are later compared with the edited values.
            var undoCommand = new PropertiesSnapshotCommand(this.Description, roomObjectToUse);

            bool apply;
            bool needsConnection;

            // The built-in dialog returns false for apply when cancelled, when no viewer exists or
            // when the object is invalid, which ends in DoNothing.
            if (this.m_showPropertiesDialogAction == null)
            {
                (apply, needsConnection) = ShowPropertiesDialog(roomObjectToUse);
            }
            else
            {
                apply = true;
                needsConnection = true;

                this.m_showPropertiesDialogAction(roomObjectToUse);
            }

            if (apply)
            {
                var cc = new CumulativeCommand(this.Description);

                // Order number, bitmap, 3D model, pin sockets and cached geometry are reset so
                // they are rebuilt from the edited properties.
                roomObjectToUse.RefreshOrederNumber();

                roomObjectToUse.InvalidateBitmap();
                roomObjectToUse.InvalidateObject3D();
                roomObjectToUse.ClearPinSockets();
                roomObjectToUse.SanitaryObject.ClearCachedGeometry();
                roomObjectToUse.HasUniqueMaterial = false;

                // Dimensions are refreshed only for objects that carry IDM data.
                if (roomObjectToUse.SanitaryObject?.GetIDMObjectData() != null)
                {
                    roomObjectToUse.RefreshDimension();
                }

                // Follow-up connection work runs only for IDM-database objects when
                // needsConnection is set.
                if (needsConnection && roomObjectToUse.SanitaryObject != null 
                    && roomObjectToUse.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    var idmObject = roomObjectToUse.SanitaryObject.GetIDMObjectData()?.IDMObject;

                    // The sink location is reset only if the object has children, its handing
                    // differs from the snapshot and its type allows worktop connection; e.g.
                    // snapshot Left, edited Right, two children, connection enabled, gives a
                    // reset.
                    if (idmObject != null && idmObject.Children.Count > 0
                        && undoCommand.m_leftRightHingesTypes != idmObject.LeftRightHandingType 
                        && IDMWorktopObject.EnabledWorktopConnection(idmObject))
                    {
                        cc.Add(new SinkLocationReset(idmObject).InvokeWithUndo(true));
                    }

                    // The plinth is recreated for every IDM object reaching this point, whatever
                    // its type.
                    cc.Insert(new CreatePlinthCommand(roomObjectToUse, null).InvokeWithUndo(true));

                    // Worktop-connection handling applies only to worktop objects that have a
                    // parent.
                    if (idmObject is IDMWorktopObject && idmObject.Parent != null)
                    {
                        // Nothing is rebuilt when the parent's connection type matches the value
                        // captured before the dialog.
                        if (undoCommand.m_worktopConnectionType != idmObject.Parent.WorktopConnectionType)
                        {
                            // An existing split-type assembly worktop in the group is moved out of
                            // the group and removed before any new connection piece is made.
                            var wall = GetWallObjectWithDoor(roomObjectToUse);

                            if (wall != null)
                            {
                                cc.Insert(new MoveRoomObjectOutOfGroupCommand(wall).InvokeWithUndo(true));
                                cc.Insert(new RemoveRoomObjectCommand(wall).InvokeWithUndo(true));
                            }

                            // Only FullDepth and OffsetFull get a new connection object; for any
                            // other type the old piece is only removed.
                            if (idmObject.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.FullDepth || idmObject.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.OffsetFull)
                            {
                                var appliance = (IDMWorktopObject)idmObject;

                                // Height comes from the original object's carcase height when the
                                // worktop has one, otherwise from the room object's own height.
                                var height = appliance.OriginalIDMObject == null ? roomObjectToUse.Height : appliance.OriginalIDMObject.GetCarcaseHeight();

                                (var rObject, var cmd) = IDMObjectEquipmentCreationCommand.CreateWorktopConnectionObject(idmObject.Parent, height, roomObjectToUse.Connector, roomObjectToUse.Connector.Location.Z);

                                if (cmd != null)
                                {
                                    cc.Insert(cmd);
                                }

                                // The new connection object is put into the same group as the
                                // edited object.
                                if (rObject != null)
                                {
                                    cc.Insert(new MoveRoomObjectToGroupCommand(rObject, roomObjectToUse.Group).InvokeWithUndo(true));
                                }
                            }
                        }

                        // Passes the original captured by the snapshot, which is null when the
                        // object was not an equipment proxy.
                        cc.Add(
                            new SetProxyOriginalCommand(roomObjectToUse, undoCommand.originalIdmObject, false));
                    }

                    // Setting this clears the snapshot's plinth flag, so the undo does not
                    // recreate the plinth, while the redo snapshot it produces does.
                    undoCommand.WasReplaced = true;
                }

                // All change aspects are invalidated so every dependent view picks up the edit.
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(roomObjectToUse, ChangeAspect.All);

                cc.Insert(undoCommand);

                return cc;
            }

            return DoNothing;
        }

        /// <summary>
        /// Creates sanitary data (variation and db properties included) based on object defined sanitary data.
        /// </summary>
        /// <param name="roomObject">Room object to create new sanitary data for.</param>
        private static SaniObjectData CreateFcpData(RoomObject roomObject)
        {
            // The placeholder database is named after the document file name, with version 1.0 and
            // the current time for both dates.
            var db = new SaniDBInfo($"{roomObject.Document.FileName}-dummy-db", "Unknown", "Unknown", true,
                new Version(1, 0), DateTime.Now, DateTime.Now, string.Empty, string.Empty, string.Empty);
            var objectName = roomObject.Name;

            // An unnamed object gets "Object" plus its ID, e.g. ID 42 gives "Object42".
            if (string.IsNullOrEmpty(roomObject.Name))
            {
                objectName = "Object" + roomObject.ID;
            }

            var saniExportObject = new SaniObject(0, Guid.NewGuid().ToString(), new SaniSeries(0, "Unknown", db), string.Empty, objectName, string.Empty, SanitaryObjectTypeManager.Instance.UnknownType.ObjectTypeID)
            {
                MountingHeight = roomObject.MountingHeight,
                DefaultWallDistance = roomObject.GetDefaultWallDistance()
            };
            saniExportObject.SetPrice((double)roomObject.Price);
            // Bounding-box X becomes width, Z becomes height and Y becomes thickness.
            BoundingBox boundingBox = roomObject.Object3D.CalculateBoundingBox();
            saniExportObject.Width = boundingBox.SizeX;
            saniExportObject.Height = boundingBox.SizeZ;
            saniExportObject.Thickness = boundingBox.SizeY;

            return new SaniObjectData(saniExportObject);
        }

        /// <summary>
        /// Scans the object's group and returns the first member whose IDM data is a worktop-base,
        /// non-proxy, split-type assembly element; returns null without a group or a match.
        /// </summary>
        private RoomObject GetWallObjectWithDoor(RoomObject roomObject)
        {
            if (roomObject.Group == null)
            {
                return null;
            }

            foreach (RoomObject ro in roomObject.Group.RoomObjects)
            {
                IDMObject idmWall = ro.SanitaryObject?.GetIDMObjectData()?.IDMObject;

                if (idmWall != null && idmWall.BaseType == IDMTypeKeys.Worktop && !(idmWall is IDMEquipmentProxy))
                {
                    if (idmWall.ContainsInstallationType(IDMInstallationInformationKey.SplitType))
                    {
                        if (idmWall.TypeKeyClass == IDMTypeKeyClass.AssemblyElement)
                        {
                            return ro;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only the in-database path can set the second flag; IDM-only and other objects always
        /// return it false, and an invalid object is also reported to ErrorManager.
        /// </summary>
        private (bool Apply, bool ClearConnections) ShowPropertiesDialog(RoomObject roomObject)
        {
            var clearConnections = false;

            if (CommonForms.Instance.SanitaryPropertiesViewer == null)
            {
                return (false, clearConnections);
            }

            if (!roomObject.IsValid)
            {
                ErrorManager.Report("SanitaryObjectPropertiesCommand::ShowProperties", "Object is invalid", true, true, roomObject.ToString());
                return (false, clearConnections);
            }

            var hasApplied = false;

            // Three viewer entry points: database-backed objects, IDM objects missing from the
            // database, and all others.
            if (roomObject.SanitaryObject.ExistInDatabase())
            {
                //ShowProperties returns true if properties are changed, it is used for evaluation whether to clear connections
                hasApplied = CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(roomObject, out clearConnections);
            }
            else if (roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                hasApplied = CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(roomObject);
            }
            else
            {
                hasApplied = CommonForms.Instance.SanitaryPropertiesViewer.ShowObjectWithoutDbProperties(roomObject);
            }

            return (hasApplied, clearConnections);
        }

        /// <summary>
        /// Represents custom command which stores all necessary data before changing sanitary object properties
        /// and appearance.
        ///
        /// It is also used when Undo operation is performed because stored data will be restored in the process.
        /// </summary>
        public class PropertiesSnapshotCommand : Command
        {
            /// <summary>
            /// Object whose state is captured now and restored when the snapshot runs.
            /// </summary>
            private readonly RoomObject m_roomObject;
            /// <summary>
            /// Backing field of WasReplaced.
            /// </summary>
            private bool mNeedParentConnection;
            /// <summary>
            /// When true, running the snapshot recreates the plinth after restoring properties.
            /// </summary>
            private bool m_wasObjectClearedBefore;

            /// <summary>
            /// Reference held so ReplaceProperties can tell, by database type, whether the object's
            /// sanitary data was swapped since capture.
            /// </summary>
            private ISanitary m_sanitaryObject;
            /// <summary>
            /// Taken through CloneSelectedVariationProperties and reapplied on restore.
            /// </summary>
            private ISanitaryVariationProperties m_cachedVariationProperties;
            /// <summary>
            /// Stays null for non-IDM objects, which makes ReplaceProperties skip the IDM-specific
            /// restore.
            /// </summary>
            private Dictionary<string, IDMProfileShapeParameter> m_shapeParameters;

            /// <summary>
            /// Set only when the captured IDM object is an equipment proxy.
            /// </summary>
            internal IDMObject originalIdmObject;

            /// <summary>
            /// Creates an instance of a <see cref="PropertiesSnapshotCommand"/>.
            /// </summary>
            /// <param name="description">Description of the command.</param>
            /// <param name="roomObject">Room object which properties were changed.</param>
            /// <param name="clearedConnected">Whether the room object was initially not connected.</param>
            public PropertiesSnapshotCommand(string description, RoomObject roomObject, bool clearedConnected = false)
                : base(description)
            {
                m_roomObject = roomObject;

                // Runs after the object is assigned because InitData reads it; clearedConnected is
                // applied afterwards.
                this.InitData();

                m_wasObjectClearedBefore = clearedConnected;
            }

            /// <summary>
            /// The setter keeps the two flags opposite: true means the plinth is not recreated on
            /// restore.
            /// </summary>
            internal bool WasReplaced
            {
                get
                {
                    return this.mNeedParentConnection;
                }

                set
                {
                    this.mNeedParentConnection = value;
                    this.m_wasObjectClearedBefore = !value;
                }
            }

            /// <summary>
            /// Captures sanitary data, variation selection and, for IDM objects, handing, worktop
            /// connection type, proxy original and profile shape parameters.
            /// </summary>
            private void InitData()
            {
                this.m_sanitaryObject = this.m_roomObject.SanitaryObject;
                this.m_cachedVariationProperties = this.m_sanitaryObject.CloneSelectedVariationProperties();

                if (this.m_sanitaryObject != null && this.m_sanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    var data = this.m_sanitaryObject as IDMObjectData;

                    if (data != null && data.IDMObject != null)
                    {
                        // undo/redo shape custom properties
                        this.m_leftRightHingesTypes = data.IDMObject.LeftRightHandingType;

                        m_shapeParameters = new Dictionary<string, IDMProfileShapeParameter>();

                        // Connection type is captured only for worktops with a parent; otherwise
                        // it keeps its default value.
                        if (data.IDMObject.Parent != null && data.IDMObject.BaseType == IDMTypeKeys.Worktop)
                        {
                            m_worktopConnectionType = data.IDMObject.Parent.WorktopConnectionType;
                        }

                        if (data.IDMObject is IDMEquipmentProxy proxy)
                        {
                            this.originalIdmObject = proxy.OriginalIDMObject;
                        }

                        if (data.IDMObject.BasicProfile != null)
                        {
                            foreach (KeyValuePair<string, IDMProfileShapeParameter> pair in data.IDMObject.BasicProfile.ShapeParameters)
                            {
                                // Name and value are copied into new parameter objects, so later
                                // edits to the live profile do not alter the snapshot.
                                this.m_shapeParameters.Add(pair.Key, new IDMProfileShapeParameter(pair.Value.Name, pair.Value.Value));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Read by the outer command to detect a handing change made in the dialog.
            /// </summary>
            internal IDMLeftRightHandingTypes m_leftRightHingesTypes { get; private set; }

            internal IDMWorktopConnectionTypes m_worktopConnectionType { get; private set; }

            /// <summary>
            /// If the database type differs from the captured one, the whole captured sanitary
            /// object is put back and nothing else is restored.
            /// </summary>
            private void ReplaceProperties()
            {
                if (this.m_roomObject.SanitaryObject.DatabaseType != this.m_sanitaryObject.DatabaseType)
                {
                    this.m_roomObject.ReplaceSanitaryObject(this.m_sanitaryObject, false);
                    return;
                }

                ISanitary roomObjectSanitaryObject = this.m_roomObject.SanitaryObject;

                // idm shape properties
                if (this.m_shapeParameters != null)
                {
                    // The cast holds because shape parameters are captured only for IDM data.
                    IDMObject idm = ((IDMObjectData)roomObjectSanitaryObject).IDMObject;

                    idm.LeftRightHandingType = this.m_leftRightHingesTypes;

                    if (idm.Parent != null && idm.BaseType == IDMTypeKeys.Worktop)
                    {
                        idm.Parent.WorktopConnectionType = this.m_worktopConnectionType;
                    }

                    // Values are restored by matching key; captured keys missing from the current
                    // profile are ignored.
                    foreach (KeyValuePair<string, IDMProfileShapeParameter> pair in this.m_shapeParameters)
                    {
                        foreach (KeyValuePair<string, IDMProfileShapeParameter> idmPair in idm.BasicProfile.ShapeParameters)
                        {
                            if (idmPair.Key == pair.Key)
                            {
                                idmPair.Value.Value = pair.Value.Value;
                                break;
                            }
                        }
                    }
                }

                // Variation selection is restored and recalculated in every case that did not swap
                // the whole object.
                roomObjectSanitaryObject.SetSelectedVariationProperties(this.m_cachedVariationProperties);
                roomObjectSanitaryObject.CalculateVariations();
            }

            /// <inheritdoc/>
            protected override Command DoCommand()
            {
                //restore to cachedData
                CumulativeCommand result = new CumulativeCommand(Description);

                // Built before restoring, so it captures the current state and serves as the
                // inverse; WasReplaced becomes its plinth flag.
                var undo = new PropertiesSnapshotCommand(Description, m_roomObject, WasReplaced);
                this.ReplaceProperties();

                this.m_roomObject.InvalidateBitmap();
                this.m_roomObject.InvalidateObject3D();
                this.m_roomObject.RefreshOrederNumber();
                this.m_roomObject.SanitaryObject.ClearCachedGeometry();
                this.m_roomObject.HasUniqueMaterial = false;

                if (this.m_roomObject.SanitaryObject?.GetIDMObjectData() != null)
                {
                    this.m_roomObject.RefreshDimension();
                }

                // Only the redo side of the alternation recreates the plinth, and it marks its own
                // inverse so that one does not.
                if (m_wasObjectClearedBefore)
                {
                    result.Add(new CreatePlinthCommand(this.m_roomObject, null).InvokeWithUndo(true));
                    undo.WasReplaced = true;
                }

                ChangeManager.Invalidate(this.m_roomObject, ChangeAspect.All);

                // The inverse snapshot is returned inside the cumulative command along with any
                // plinth command.
                result.Insert(undo);

                return result;
            }
        }
    }
}
