/*
 * Moves a room element to a new location in both the equipment data model and the room, and
 * gathers every step into one undoable cumulative command. DoCommand first sets the equipment
 * proxy's location through the nested SetLocationCommand. It then converts the target into room
 * coordinates and translates the room element by its distance from the element's global connector.
 * Afterwards it can rebuild the plinth and refresh related worktops: a moved sink invalidates the
 * worktops beside it, and a moved worktop is invalidated and gets its backsplash region recreated.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    
    public class RoomElementMoveCommand : CabinetPlacementBase
    {
        private RoomObject _roomObject;
        /// <summary>
        /// Target value for the proxy's Location, in that property's coordinates; DoCommand
        /// converts it to room coordinates separately.
        /// </summary>
        private Priteza.Geom3D.Point3D _location;
        /// <summary>
        /// When true, a moved worktop is marked Modified; when false, it keeps the Modified flag it
        /// already had. Other equipment ignores it.
        /// </summary>
        private bool _changeModify = true;
        /// <summary>
        /// When true, a CreatePlinthCommand for the moved element is added after the translation.
        /// </summary>
        private bool _arrangeSink = true;

        public RoomElementMoveCommand(string name, RoomObject lObject, Priteza.Geom3D.Point3D location, bool changeModify = true, bool arrangeSink = true)
            : base(name)
        {
            _roomObject = lObject;
            _location = location;
            _changeModify = changeModify;
            _arrangeSink = arrangeSink;
        }
        
        /// <summary>
        /// Returns DoNothing when the element has no IDM data or its IDM object is not an equipment
        /// proxy; otherwise returns the cumulative command with all steps.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmobject = _roomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            if (idmobject == null)
                return Priteza.Framework.Command.Command.DoNothing;
            Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy idmequipmentProxy = idmobject as Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy;
            if (idmequipmentProxy == null)
                return Priteza.Framework.Command.Command.DoNothing;
            UndoCumulativeCommand command = new UndoCumulativeCommand((Priteza.Framework.Command.Command)this);
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject worktopObject = idmequipmentProxy as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
            bool changeModify = false;
            if (worktopObject != null) changeModify = _changeModify || worktopObject.Modified;
            // delta is taken before SetLocationCommand changes the proxy, and non-worktops are
            // moved by this delta rather than by the absolute target. For example, moving from
            // (10, 0, 0) to (25, 0, 0) gives delta (15, 0, 0).
            Vector3D delta = new Vector3D(idmequipmentProxy.Location, _location);
            command.Add(new RoomElementMoveCommand.SetLocationCommand(idmequipmentProxy, _location, changeModify).InvokeWithUndo(true));
            // Room object of the IDM parent, if any; a worktop's target is placed relative to it.
            RoomObject line = CabinetPlacementBase.FindRoomObjectForIdm(EffectiveRoom, idmobject.Parent);
            Point3D location;
            if (worktopObject != null)
            {
                if (line != null)
                {
                    // The target's XY goes through the parent's 2D matrix, and Z is raised by the
                    // parent's global mounting height plus its height. For example, a mounting
                    // height of 10, a height of 80 and a target Z of 0 give Z = 90.
                    Point2D point = line.GetMatrix2D().Transform(_location.ToPointXY());
                    location = new Point3D(point.X, point.Y, _location.Z) + (double)(line.GlobalMountingHeight + line.Height) * Vector3D.OrtZ;
                }
                else
                {
                    // Without a parent room object, the absolute target is added to the element's
                    // location as a vector and then mapped through its connector matrix.
                    Point3D local = _roomObject.Location + new Vector3D(_location);
                    location = _roomObject.Connector.Matrix.Transform(local);
                }
            }
            else
            {
                Point3D local = _roomObject.Location + delta;
                location = _roomObject.Connector.Matrix.Transform(local);
            }
            Point3D point3D = new Point3D(location.X, location.Y, location.Z);
            // TranslateElementsCommand receives a relative move: the computed point minus where
            // the element's global connector is now.
            Vector3D distanceVector = point3D - _roomObject.GlobalConnector.Location;
            command.Insert(new TranslateElementsCommand(DralaVan.CommandsStrings.MOVE_ROOM_ELEMENTS,  new List<RoomElement>() {
                    _roomObject
                }, distanceVector, WorkModes.ResourcesConnectionsIDM, false).InvokeWithUndo(true));
            if (_arrangeSink) command.Insert(new CreatePlinthCommand(_roomObject, null).InvokeWithUndo(true));
            // A moved sink invalidates each sibling worktop under the same parent that has a room
            // object. A moved worktop with a parent is invalidated itself and gets its backsplash
            // region recreated.
            if (idmequipmentProxy is Priteza.Datamodel.Priteza.Datamodel.IDM.IDMSinkObject && idmobject.Parent != null)
            {
                foreach (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject child in idmobject.Parent.Children)
                {
                    if (child is Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject)
                    {
                        RoomObject worktopRoomObject = CabinetPlacementBase.FindRoomObjectForIdm(EffectiveRoom, child);
                        if (worktopRoomObject != null)
                            command.Add(new CabinetPlacementBase.InvalidateObjectCommand(worktopRoomObject).InvokeWithUndo(true));
                    }
                }
            }
            else if (idmequipmentProxy is Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject && idmobject.Parent != null)
            {
                command.Add(new CabinetPlacementBase.InvalidateObjectCommand(_roomObject).InvokeWithUndo(true));
                command.Insert((Priteza.Framework.Command.Command)new BacksplashCommand(DralaVan.CommandsStrings.CREATE_REGION, _roomObject).InvokeWithUndo(true));
            }
            return (Priteza.Framework.Command.Command) command;
        }
        
        private class SetLocationCommand : CabinetPlacementBase
        {
            private Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy _proxy;
            private Priteza.Geom3D.Point3D _newLocation;
            private bool _modified;

            public SetLocationCommand(Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy idmObject, Priteza.Geom3D.Point3D location, bool changeModify)
                : base("SetLocation")
            {
                _proxy = idmObject;
                _newLocation = location;
                _modified = changeModify;
            }
            
            /// <summary>
            /// Returns DoNothing when the location is unchanged. Otherwise it records the old
            /// location and old Modified flag before writing the new ones, and returns a
            /// SetLocationCommand built from those old values, which puts them back when run.
            /// </summary>
            protected override Priteza.Framework.Command.Command DoCommand()
            {
                if (_proxy.Location.Equals(_newLocation))
                    return Priteza.Framework.Command.Command.DoNothing;
                Priteza.Geom3D.Point3D location = _proxy.Location;
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject worktopObject = _proxy as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
                bool changeModify = worktopObject != null && worktopObject.Modified;
                _proxy.Location = _newLocation;
                if (worktopObject != null)
                {
                    worktopObject.Modified = _modified;
                }
                return (Priteza.Framework.Command.Command) new RoomElementMoveCommand.SetLocationCommand(_proxy, location, changeModify);
            }
        }
    }
}
