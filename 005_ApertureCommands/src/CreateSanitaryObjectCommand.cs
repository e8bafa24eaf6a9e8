/*
 * Room-editing commands that select sanitary and room objects, toggle cut-out filling, resize the
 * current object and lay out sanitary objects along wall faces. The two selection commands find an
 * object or mural, either by hit-testing a point or from a given element. They clear any
 * multi-selection, make the object current and return a SetCurrentRoomObjectAndFaceCommand holding
 * the previously current object. CutOutFillingCommand and ResizeRoomObjectCommand change the
 * object and return an UndoCumulativeCommand whose last entry is a new instance of the same
 * command built with the captured old values, so reversal runs the same code with those values.
 * ApplyToWallFaceCommand splits its input into two rows plus leading lists, then adds clones to
 * the current wall face and earlier faces or connects them to the last placed object.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;
using static Priteza.Framework.Get;

#endregion

namespace ApertureCommands
{
    /// <summary>
    /// Chooses between two modes: with an element list or selectElement set it selects elements,
    /// otherwise it makes a single object or mural current. Every constructor leaves Considerable
    /// false.
    /// </summary>
    public class PointerSelectCommand : RoomCommandBase3
    {
        private readonly bool selectElement;
        /// <summary>
        /// Stays NaN for constructors that take no tolerance and is then passed as is to
        /// FindElementAt and FindRoomObjectAt.
        /// </summary>
        private readonly double tolerance = double.NaN;
        private readonly List<RoomElement> elements;
        private readonly RoomObject targetObject;

        public PointerSelectCommand(Point2D point)
            : base(string.Empty)
        {
            Point = point;
            base.Considerable = false;
        }

        /// <summary>
        /// Chains to the point constructor, which leaves tolerance at NaN, so the field is set
        /// again here.
        /// </summary>
        public PointerSelectCommand(Point2D point, double tolerance)
            : this(point)
        {
            this.tolerance = tolerance;
            base.Considerable = false;
        }

        public PointerSelectCommand(Point2D point, double tolerance, bool selectElement)
            : this(point)
        {
            this.tolerance = tolerance;
            this.selectElement = selectElement;
            base.Considerable = false;
        }

        /// <summary>
        /// Point is never assigned on this path, so SelectCurrent uses targetObject directly and
        /// does no hit test.
        /// </summary>
        public PointerSelectCommand(RoomObject roomObject)
            : this(roomObject, false)
        {
        }

        public PointerSelectCommand(RoomObject roomObject, bool selectElement)
            : base(string.Empty)
        {
            targetObject = roomObject;
            this.selectElement = selectElement;
            base.Considerable = false;
        }

        /// <summary>
        /// A non-null list with selectElement false sends DoCommand to SelectElements, which
        /// selects the whole list at once.
        /// </summary>
        public PointerSelectCommand(List<RoomElement> elements)
            : base(string.Empty)
        {
            this.elements = elements;
            base.Considerable = false;
        }

        protected Point2D Point { get; private set; }

        /// <summary>
        /// PerformUpdate runs after either path, so invalidations raised during selection, such as
        /// the ProductName one in SelectCurrent, are processed before the command returns.
        /// </summary>
        protected override Command DoCommand()
        {
            Command command = elements != null || selectElement ? SelectElements() : SelectCurrent();
            ChangeManager.PerformUpdate();
            return command;
        }

        private Command SelectElements()
        {
            if (selectElement)
            {
                // Falls back to the constructor's targetObject when the hit test finds nothing or
                // Point is Zero, so a zero point counts as no click.
                RoomElement roomElement = this.FindElementAt(EffectiveRoom, Point, this.tolerance);
                if (roomElement == null || Point == Point2D.Zero)
                {
                    roomElement = targetObject;
                }
                if (roomElement == null)
                {
                    return Command.DoNothing;
                }
                return new SelectElementCommand3(roomElement).Perform();
            }

            // Reached only when selectElement is false, which by the routing in DoCommand means
            // elements is not null.
            return new SelectRoomElementsCommand(elements).Perform();
        }

        private Command SelectCurrent()
        {
            // A given targetObject wins over the hit test; a mural is searched only when no room
            // object is found. If neither is found, explorer mode opens the current work object
            // for editing and nothing else happens.
            RoomObject roomObject = this.targetObject ?? FindRoomObjectAt(EffectiveRoom, Point, this.tolerance);
            Priteza.Datamodel.Architect.Murals.Mural mural = null;
            if (roomObject == null)
            {
                mural = this.FindMuralAt(EffectiveRoom, Point);
                if (mural == null)
                {
                    if (Get.UIManager.ExplorerMode == ExplorerModeStates.On)
                    {
                        this.EditCurrentWorkObject();
                    }
                    return Command.DoNothing;
                }
            }
            // Selecting an empty list clears any existing multi-selection of objects, murals or
            // groups before one object is made current.
            if (EffectiveRoom.RoomObjects.Selected.Count > 0 || EffectiveRoom.Murals.Selected.Count > 0 || EffectiveRoom.GroupObjects.Selected.Count > 0)
            {
                new SelectRoomElementsCommand(new List<RoomElement> ()).Perform();
            }
            // The object and face that are current before the change are captured here and handed
            // to the returned command.
            RoomObject currentRoomObject = EffectiveRoom.CurrentRoomObject;
            ConstructionFace currentFace = EffectiveRoom.CurrentFace;
            if (mural != null)
            {
                PlacementCommand.SetCurrentMural(mural);
            }
            else
            {
                EffectiveRoom.CurrentRoomObject = roomObject;
                // In explorer or IDM worktop edit mode, a grouped object takes its parent face
                // from its group rather than from itself.
                if (roomObject.Group != null && (Get.UIManager.ExplorerActivated() || Get.UIManager.IsIDMWorktopEditMode()))
                {
                    EffectiveRoom.SetParentFaceAsCurrent(roomObject.Group);
                }
                else
                {
                    EffectiveRoom.SetParentFaceAsCurrent(roomObject);
                }
                RaiseRoomObjectSelected(roomObject);
            }
            if (Get.UIManager.WorkMode == WorkModes.SanitaryShapeWorkMode)
            {
                Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/SANI");
            }
            if (roomObject != null)
            {
                // Marks the product name as changed; the PerformUpdate in DoCommand then processes
                // it.
                ChangeManager.Invalidate(roomObject, ChangeAspect.ProductName);
            }
            return new SetCurrentRoomObjectAndFaceCommand(this, currentRoomObject, currentFace);
        }
    }

    /// <summary>
    /// With selectOnly false the element is made current; with selectOnly true it is only selected
    /// through SelectElementCommand3. Tolerance is read only by FindObjectAtPoint.
    /// </summary>
    public class SelectElementCommand : RoomCommandBase3
    {
        private RoomElement element;
        private readonly bool selectOnly;
        private readonly double tolerance = double.NaN;

        public SelectElementCommand(string description, RoomElement element, bool selectOnly, double tolerance)
            : base(description) { this.element = element; this.selectOnly = selectOnly; this.tolerance = tolerance; }

        protected override Command DoCommand()
        {
            // Both modes need a room, so nothing happens without one.
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }

            if (!this.selectOnly)
            {
                return SetCurrent();
            }

            return SelectElement();
        }

        private Command SetCurrent()
        {
            if (element == null)
            {
                if (Get.UIManager.ExplorerMode == ExplorerModeStates.On)
                {
                    this.EditCurrentWorkObject();
                }
                return Command.DoNothing;
            }
            // An element with no parent is replaced by CurRoomObject. If that is null, or is
            // neither a room object nor a mural, the method returns DoNothing below.
            if (element.Parent == null)
            {
                element = CurRoomObject;
            }
            RoomObject roomObject = element as RoomObject;
            Priteza.Datamodel.Architect.Murals.Mural mural = null;
            if (roomObject == null)
            {
                mural = (element as Priteza.Datamodel.Architect.Murals.Mural);
                if (mural == null)
                {
                    return Command.DoNothing;
                }
            }
            // Clears any multi-selection first, as PointerSelectCommand.SelectCurrent does.
            if (EffectiveRoom.RoomObjects.Selected.Count > 0 || EffectiveRoom.Murals.Selected.Count > 0 || EffectiveRoom.GroupObjects.Selected.Count > 0)
            {
                new SelectRoomElementsCommand(new List<RoomElement>()).Perform();
            }
            RoomObject currentRoomObject = EffectiveRoom.CurrentRoomObject;
            if (mural != null)
            {
                PlacementCommand.SetCurrentMural(mural);
            }
            else
            {
                // Unlike PointerSelectCommand, which assigns CurrentRoomObject and the parent face
                // itself, this path goes through PlacementCommand.SetCurrentRoomObject.
                PlacementCommand.SetCurrentRoomObject(roomObject);
            }
            if (roomObject != null)
            {
                ChangeManager.Invalidate(roomObject, ChangeAspect.ProductName);
            }
            // Passes null for the face because this path does not capture the current face.
            return new SetCurrentRoomObjectAndFaceCommand(this, currentRoomObject, null);
        }

        private Command SelectElement()
        {
            if (element == null)
            {
                return Command.DoNothing;
            }
            return new SelectElementCommand3(element).Perform();
        }

        /// <summary>
        /// Hit-tests only plane faces and returns the first object, in the order
        /// GetNearestRoomObjects gives, whose shape on the face contains the point. Null means no
        /// hit or a non-plane surface.
        /// </summary>
        protected Priteza.Datamodel.Architect.RoomObject FindObjectAtPoint(Priteza.Datamodel.Architect.ConstructionFace face, Point2D point)
        {
            if (!(face.Surface is Priteza.Datamodel.Architect.PlaneSurface))
            {
                return null;
            }
            foreach (var current in (System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject>)RoomShell.GetNearestRoomObjects(face))
            {
                Priteza.Framework.UI.Auxiliary.RoomObjectOnFace roomObjectOnFace = new Priteza.Framework.UI.Auxiliary.RoomObjectOnFace(current, face);
                // Impacts are first tested against the shape widened by the tolerance. If that
                // misses, every object, including impacts, is tested against its plain shape.
                if (roomObjectOnFace.RoomObject is Priteza.Datamodel.Architect.Impacts.Impact && roomObjectOnFace.GetShapeOnFaceEx(this.tolerance).Contains(point))
                {
                    return current;
                }
                if (roomObjectOnFace.ShapeOnFace.Contains(point))
                {
                    return current;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Sets an object's CutOutFillingInMurals flag, recomputes its cut-outs and removes its own
    /// holes from the affected constructions. The result is an UndoCumulativeCommand.
    /// </summary>
    public class CutOutFillingCommand : Command
    {
        private RoomObject targetObject;
        private bool cutOutFilling;

        public CutOutFillingCommand(string description, RoomObject roomObject, bool cutOutFilling) : base(description)
        {
            this.cutOutFilling = cutOutFilling;
            targetObject = roomObject;
        }

        /// <summary>
        /// With no target, DoCommand takes CurRoomObject at the time it runs, not at construction
        /// time.
        /// </summary>
        public CutOutFillingCommand(string description, bool cutOutFilling) : this(description, null, cutOutFilling)
        {
        }

        protected override Command DoCommand()
        {
            RoomObject roomObject = targetObject;
            if (roomObject == null)
            {
                roomObject = CurRoomObject;
            }
            if (roomObject == null)
            {
                return Command.DoNothing;
            }
            return this.ApplyCutOut(roomObject);
        }

        /// <summary>
        /// Public entry that runs DoCommand directly.
        /// </summary>
        public Command Run()
        {
            return DoCommand();
        }

        public Command ApplyCutOut(RoomObject roomObject)
        {
            if (roomObject == null)
            {
                return Command.DoNothing;
            }
            // The old flag is kept so the inverse command appended at the end can restore it.
            bool cutOutFillingInMurals = roomObject.CutOutFillingInMurals;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            roomObject.CutOutFillingInMurals = cutOutFilling;
            ConstructionCollection constructionCollection = roomObject.UpdateCutOut();
            if (constructionCollection != null && constructionCollection.Count > 0)
            {
                foreach (Construction current in constructionCollection)
                {
                    // Walks backwards so that, if removing an aperture shrinks the Apertures list,
                    // the indices still to visit stay valid.
                    for (int i = current.Apertures.Count - 1; i >= 0; i--)
                    {
                        Aperture aperture = current.Apertures[i];
                        // Only RoomObjectHole apertures that belong to this room object are
                        // removed; holes of other objects stay.
                        if (aperture.Type == ApertureTypes.RoomObjectHole && ((RoomObjectHole)aperture).RoomObject == roomObject)
                        {
                            undoCumulativeCommand.Insert(new RemoveApertureCommand(aperture).Execute());
                        }
                    }
                }
                ChangeManager.Invalidate(constructionCollection, ChangeAspect.ConstructionRebuild);
                // Also refreshes background lines for all walls of the current level, not only for
                // the rebuilt constructions.
                ChangeManager.Invalidate(null, Get.CurLevel.Walls, ChangeAspect.BackgroundLines);
            }
            // The inverse command carries the old flag; running it repeats these steps with that
            // value.
            undoCumulativeCommand.Insert(new CutOutFillingCommand(base.Description, roomObject, cutOutFillingInMurals));
            return undoCumulativeCommand;
        }
    }

    /// <summary>
    /// Applies a target connector, angle, location and size to the room's current room object.
    /// Objects with IDM data are resized through shape parameters; others are resized by setting
    /// their properties directly.
    /// </summary>
    public class ResizeRoomObjectCommand : RoomCommandBase3
    {
        private readonly double targetWidth;
        private readonly double targetThickness;
        private readonly double targetHeight;
        /// <summary>
        /// True for the public constructor and false for the inverse built in DoCommand, so undoing
        /// does not adjust murals a second time; the mural changes are already recorded in the
        /// cumulative command.
        /// </summary>
        private readonly bool adjustMurals = true;
        private readonly Point3D targetLocation;
        private readonly double targetAngle;
        private readonly Priteza.Datamodel.Architect.Connectors.AbstractConnector targetConnector;

        public ResizeRoomObjectCommand(string description, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, double width, double thickness, double height, double angle, Point3D location)
          : base(description)
        {
            this.targetWidth = width;
            this.targetThickness = thickness;
            this.targetHeight = height;
            this.targetAngle = angle;
            this.targetLocation = location;
            this.targetConnector = connector;
        }

        private ResizeRoomObjectCommand(string description, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, double width, double thickness, double height, double angle, Point3D location, bool adjustMurals)
          : this(description, connector, width, thickness, height, angle, location)
        {
            this.adjustMurals = adjustMurals;
        }

        protected override Command DoCommand()
        {
            var scopeLocals = new ResizeState();
            scopeLocals.owner = this;
            RoomObject currentRoomObject = this.EffectiveRoom.CurrentRoomObject;
            if (currentRoomObject == null)
                return Command.DoNothing;
            // Backsplash faces are gathered before anything changes; for IDM objects the region is
            // recreated on them at the end.
            List<ConstructionFace> constructionFaceList = BacksplashCommand.GetBacksplashFaces(currentRoomObject);
            // Snapshot of the current state; these values build the inverse command at the end.
            AbstractConnector connector = currentRoomObject.Connector != null ? currentRoomObject.Connector.Copy() : (AbstractConnector)null;
            Point3D location = currentRoomObject.Location;
            double width = currentRoomObject.Width;
            double thickness = currentRoomObject.Thickness;
            double height = currentRoomObject.Height;
            double angle = currentRoomObject.Angle;
            // Water targets are gathered before the object moves and are later placed using the
            // old connector copy.
            List<RoomObject> waterTargets = this.CollectWaterTargets(currentRoomObject, (List<RoomObject>)this.EffectiveRoom.RoomObjects);
            if (this.targetConnector != null)
                currentRoomObject.Connector = this.targetConnector.Copy();
            currentRoomObject.Angle = this.targetAngle;
            currentRoomObject.Location = this.targetLocation;
            scopeLocals.idmData = currentRoomObject.SanitaryObject?.GetIDMObjectData();
            // For example, a width of 600.0005 with a target of 600 differs by 0.0005, which is
            // not above 0.001, so the width is left unchanged.
            scopeLocals.tolerance = 0.001;
            Command propertiesCommand = null;
            if (scopeLocals.idmData != null)
            {
                // If any dimension differs, a properties command is built around
                // ResizeState.ApplyShapeParameters, which checks each dimension again and sets
                // only those that differ.
                if (Math.Abs(scopeLocals.idmData.Width - this.targetWidth) > scopeLocals.tolerance || Math.Abs(scopeLocals.idmData.Thickness - this.targetThickness) > scopeLocals.tolerance || Math.Abs(scopeLocals.idmData.Height - this.targetHeight) > scopeLocals.tolerance)
                {
                    Action<RoomObject> operation = new Action<RoomObject>(scopeLocals.ApplyShapeParameters);
                    propertiesCommand = new SanitaryObjectPropertiesCommand(currentRoomObject, operation);
                }
            }
            else
            {
                // Only dimensions that are already positive are updated. For example, a height of
                // 0 with a target of 2000 stays 0.
                if (Math.Abs(currentRoomObject.Width - this.targetWidth) > scopeLocals.tolerance && currentRoomObject.Width > 0.0)
                    currentRoomObject.Width = this.targetWidth;
                if (Math.Abs(currentRoomObject.Thickness - this.targetThickness) > scopeLocals.tolerance && currentRoomObject.Thickness > 0.0)
                    currentRoomObject.Thickness = this.targetThickness;
                if (Math.Abs(currentRoomObject.Height - this.targetHeight) > scopeLocals.tolerance && currentRoomObject.Height > 0.0)
                    currentRoomObject.Height = this.targetHeight;
            }
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            if (propertiesCommand != null)
                ((CumulativeCommand)undoCumulativeCommand).Add(propertiesCommand.InvokeWithUndo(true));
            if (this.adjustMurals)
            {
                Command adjustMuralsCommand = MuralSizing.AdjustMuralsToNewObject(currentRoomObject);
                // A DoNothing result is not recorded.
                if (adjustMuralsCommand != Command.DoNothing)
                    ((CumulativeCommand)undoCumulativeCommand).Insert(adjustMuralsCommand);
            }
            ChangeManager.Invalidate((object)currentRoomObject, ChangeAspect.BackgroundLines);
            ((CumulativeCommand)undoCumulativeCommand).Insert((Command)new ResizeRoomObjectCommand(this.Description, connector, width, thickness, height, angle, location, false));
            if (waterTargets.Count > 0)
                this.PlaceObjectsAtConnector(currentRoomObject, connector, waterTargets);
            if (scopeLocals.idmData != null)
                new BacksplashCommand(CommandsStrings.CREATE_REGION, constructionFaceList, (RoomObject)null).BlankInvoke();
            return (Command)undoCumulativeCommand;
        }

        /// <summary>
        /// Holds the state read by the delegate passed to SanitaryObjectPropertiesCommand. idmData
        /// is read from the object before the delegate is built, and the delegate writes to that
        /// data, not to its roomObject argument.
        /// </summary>
        private sealed class ResizeState
        {
            public IDMObjectData idmData;
            public ResizeRoomObjectCommand owner;
            public double tolerance;

            internal void ApplyShapeParameters(RoomObject roomObject)
            {
                if (Math.Abs(idmData.Width - owner.targetWidth) > tolerance)
                    idmData.IDMObject.BasicProfile.SetShapeParameters("b", owner.targetWidth, false);
                if (Math.Abs(idmData.Thickness - owner.targetThickness) > tolerance)
                    idmData.IDMObject.BasicProfile.SetShapeParameters("t", owner.targetThickness, false);
                if (Math.Abs(idmData.Height - owner.targetHeight) > tolerance)
                    idmData.IDMObject.BasicProfile.SetShapeParameters("h", owner.targetHeight, false);
            }
        }
    }

    /// <summary>
    /// Adds deep clones of qualifying sanitary objects to the current wall face and to earlier
    /// faces in the room. The original objects passed in are not added.
    /// </summary>
    public class ApplyToWallFaceCommand : CabinetPlacementBase
    {
        private List<RoomObject> roomObjects;

        public ApplyToWallFaceCommand(List<RoomObject> roomObjects) : base(FrameworkStrings.APPLY)
        {
            this.roomObjects = roomObjects;
        }

        protected override Command DoCommand()
        {
            WallFace currentWallFace = EffectiveRoom?.CurrentWallFace;
            if (currentWallFace == null)
            {
                return Command.DoNothing;
            }
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // SplitRows keeps only items with IDM data that have side filler equipment or are
            // corners or panels with equipment; other items are dropped.
            var tuple = SplitRows(this.roomObjects);
            PlaceRow(undoCumulativeCommand, currentWallFace, tuple.primaryRow, tuple.primaryLeading);
            PlaceRow(undoCumulativeCommand, currentWallFace, tuple.secondaryRow, tuple.secondaryLeading);
            return undoCumulativeCommand;
        }

        /// <summary>
        /// The first item placed successfully becomes the anchor. Later non-standard items, and
        /// standard ones that cannot move to an earlier face, are connected to the anchor. An item
        /// becomes the new anchor only if it ended up in a room.
        /// </summary>
        private void PlaceRow(UndoCumulativeCommand undoCommand, WallFace startFace, List<RoomObject> row, List<RoomObject> leading)
        {
            RoomObject anchor = null;
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject handingReference = null;
            WallFace wallFace = startFace;
            for (int i = 0; i < row.Count; i++)
            {
                RoomObject rowItem = row[i];
                // rowItem is assumed to have IDM data; SplitRows only ever yields clones of items
                // that have it.
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject rowItemIdm = rowItem.SanitaryObject.GetIDMObjectData().IDMObject;
                bool isStandard = CabinetPlacementBase.IsStandardCarcaseShape(rowItemIdm);
                if (i == 0 && isStandard)
                {
                    // The handing of the first item, if standard, becomes the reference for
                    // deciding whether later items move to another face.
                    handingReference = rowItemIdm;
                }
                if (anchor == null)
                {
                    double defaultMountingHeight = rowItem.GetDefaultMountingHeight();
                    // A left-handed standard item is placed at the right end of the face. For
                    // example, on a face 3000 long with an item 600 wide, x is 2400; otherwise x
                    // is 0.
                    double x = (isStandard && IsLeftHanded(rowItemIdm)) ? (wallFace.Length - rowItemIdm.Width) : 0.0;
                    SideFaceConnector value = new SideFaceConnector(wallFace)
                    {
                        Location = new Point3D(x, 0.0, defaultMountingHeight)
                    };
                    SideFaceConnector connector = value;
                    undoCommand.Insert(new AddRoomObjectCommand(rowItem, connector).InvokeWithUndo(true));
                    // If the add left the item outside a room, the anchor stays null and the next
                    // item is again placed as a first item.
                    if (rowItem.Room != null)
                    {
                        anchor = rowItem;
                    }
                }
                else
                {
                    if (isStandard && wallFace.PrevInRoom != null)
                    {
                        // Same handing as the reference moves one face back. A right-handed item
                        // with a different handing skips two faces back. Any other case connects
                        // to the anchor. wallFace is not reset, so later moves start from the face
                        // reached so far.
                        if (IsLeftHanded(handingReference) == IsLeftHanded(rowItemIdm))
                        {
                            wallFace = wallFace.PrevInRoom;
                            double defaultMountingHeight2 = rowItem.GetDefaultMountingHeight();
                            double x2 = IsLeftHanded(rowItemIdm) ? (wallFace.Length - rowItemIdm.Width) : 0.0;
                            SideFaceConnector value2 = new SideFaceConnector(wallFace)
                            {
                                Location = new Point3D(x2, 0.0, defaultMountingHeight2)
                            };
                            SideFaceConnector connector2 = value2;
                            undoCommand.Insert(new AddRoomObjectCommand(rowItem, connector2).InvokeWithUndo(true));
                        }
                        else if (!IsLeftHanded(rowItemIdm) && wallFace.PrevInRoom.PrevInRoom != null)
                        {
                            wallFace = wallFace.PrevInRoom.PrevInRoom;
                            SideFaceConnector value3 = new SideFaceConnector(wallFace)
                            {
                                Location = new Point3D(0.0, 0.0, rowItem.GetDefaultMountingHeight())
                            };
                            SideFaceConnector connector3 = value3;
                            undoCommand.Insert(new AddRoomObjectCommand(rowItem, connector3).InvokeWithUndo(true));
                        }
                        else
                        {
                            CabinetConnectCommand connectCommand = new CabinetConnectCommand(rowItem, anchor, false, true);
                            undoCommand.Insert(connectCommand.InvokeWithUndo(true));
                        }
                        // After any standard item that had an earlier face available, its handing
                        // becomes the new reference.
                        handingReference = rowItemIdm;
                    }
                    else
                    {
                        CabinetConnectCommand connectCommand2 = new CabinetConnectCommand(rowItem, anchor, false, true);
                        undoCommand.Insert(connectCommand2.InvokeWithUndo(true));
                    }
                    if (rowItem.Room != null)
                    {
                        anchor = rowItem;
                    }
                }
            }
            // Leading items are chained outward from the first row item, each connecting to the
            // last one that landed in a room. SplitRows stores leading lists reversed, so the item
            // nearest the row comes first.
            if (leading != null && leading.Count > 0)
            {
                anchor = row[0];
                foreach (RoomObject item in leading)
                {
                    CabinetConnectCommand connectCommand3 = new CabinetConnectCommand(item, anchor, true, false);
                    undoCommand.Insert(connectCommand3.InvokeWithUndo(true));
                    if (item.Room != null)
                    {
                        anchor = item;
                    }
                }
            }
        }

        /// <summary>
        /// Carcase shape number "18" is never counted as left-handed, whatever its handing type.
        /// </summary>
        private bool IsLeftHanded(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
        {
            if (idmObject.CarcaseShapeNumber == "18")
            {
                return false;
            }
            return idmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Left;
        }

        /// <summary>
        /// Walks the source in order. Items with side fillers take precedence and feed the primary
        /// row; otherwise corner or panel items feed the secondary row. In each row, the first
        /// standard-carcase item starts a fresh row, and the items gathered before it become that
        /// row's leading list, reversed.
        /// </summary>
        private (List<RoomObject> primaryRow, List<RoomObject> primaryLeading, List<RoomObject> secondaryRow, List<RoomObject> secondaryLeading) SplitRows(List<RoomObject> source)
        {
            List<RoomObject> primaryRow = new List<RoomObject>();
            List<RoomObject> primaryLeading = null;
            List<RoomObject> secondaryRow = new List<RoomObject>();
            List<RoomObject> secondaryLeading = null;
            RoomObject kitchenBase = null;
            // Sum of the widths in the primary leading list, set when a kitchen base starts the
            // primary row; it caps how wide the secondary leading items may grow.
            double leadingWidthCap = 0.0;
            double secondaryLeadingWidth = 0.0;
            for (int i = 0; i < source.Count; i++)
            {
                IDMObjectData iDMObjectData = source[i].SanitaryObject?.GetIDMObjectData();
                if (iDMObjectData != null)
                {
                    Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject iDMObject = iDMObjectData.IDMObject;
                    bool hasSideFillers = CabinetPlacementBase.HasSideFillerEquipment(iDMObject);
                    bool isCornerOrPanel = CabinetPlacementBase.IsCornerOrPanelWithEquipment(iDMObject);
                    if (isCornerOrPanel || hasSideFillers)
                    {
                        RoomObject clone = (RoomObject)source[i].DeepClone();
                        if (hasSideFillers)
                        {
                            // Applies only to a countertop kitchen base seen before anything is in
                            // the primary row. The clone's t_v parameter is changed if present and
                            // its geometry is invalidated, and iDMObject now refers to the clone's
                            // data for the checks that follow.
                            if (iDMObject.TypeKeyClass == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeyClass.Countertop && iDMObject.BaseType == IDMTypeKeys._100_KITCHEN_BASE && primaryRow.Count == 0 && iDMObject.BasicProfile?.ShapeParameters != null)
                            {
                                iDMObject = clone.SanitaryObject.GetIDMObjectData().IDMObject;
                                if (iDMObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                                {
                                    iDMObject.BasicProfile.SetShapeParameters("t_v", 555.0);
                                }
                                clone.InvalidateObject3D();
                                clone.SanitaryObject.ClearCachedGeometry();
                            }
                            if (primaryLeading == null && CabinetPlacementBase.IsStandardCarcaseShape(iDMObject))
                            {
                                primaryLeading = primaryRow;
                                primaryLeading.Reverse();
                                primaryRow = new List<RoomObject>
                                {
                                    clone
                                };
                                if (iDMObject.BaseType == IDMTypeKeys._100_KITCHEN_BASE)
                                {
                                    kitchenBase = clone;
                                    // The kitchen base also heads the secondary row, and an empty
                                    // secondary leading list is created, so a later standard
                                    // corner does not start a new secondary row.
                                    if (secondaryLeading == null)
                                    {
                                        secondaryLeading = new List<RoomObject>();
                                        foreach (RoomObject item in primaryLeading)
                                        {
                                            leadingWidthCap += item.Width;
                                        }
                                        secondaryRow.Insert(0, kitchenBase);
                                    }
                                }
                            }
                            else
                            {
                                primaryRow.Add(clone);
                            }
                        }
                        else if (isCornerOrPanel)
                        {
                            if (secondaryLeading == null && CabinetPlacementBase.IsStandardCarcaseShape(iDMObject))
                            {
                                secondaryLeading = secondaryRow;
                                secondaryLeading.Reverse();
                                secondaryRow = new List<RoomObject>
                                {
                                    clone
                                };
                            }
                            else if (secondaryLeading != null && kitchenBase != null && secondaryLeadingWidth + clone.Width <= leadingWidthCap)
                            {
                                secondaryLeading.Insert(0, clone);
                                secondaryLeadingWidth += clone.Width;
                            }
                            else
                            {
                                secondaryRow.Add(clone);
                            }
                        }
                    }
                }
            }
            // When there are no secondary leading items, the run of kitchen bases at the start of
            // the primary row is copied into the secondary row at the same positions, skipping
            // ones already there. The copy stops at the first item that is not a kitchen base.
            if (secondaryLeading == null || secondaryLeading.Count == 0)
            {
                for (int j = 0; j < primaryRow.Count; j++)
                {
                    if (primaryRow[j].SanitaryObject.GetIDMObjectData().IDMObject.BaseType != IDMTypeKeys._100_KITCHEN_BASE)
                    {
                        break;
                    }
                    if (!secondaryRow.Contains(primaryRow[j]))
                    {
                        secondaryRow.Insert(j, primaryRow[j]);
                    }
                }
            }
            return (primaryRow, primaryLeading, secondaryRow, secondaryLeading);
        }
    }
}
