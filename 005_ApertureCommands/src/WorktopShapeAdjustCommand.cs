/*
 * Changes a worktop's width "b" or depth "t" shape parameter and keeps the surrounding layout
 * consistent in one undoable cumulative command. DoCommand sets the parameter first and stops if
 * that changes nothing. It then derives the signed change from the old value and, depending on the
 * property and the worktop type, adjusts "t1", moves the worktop, or rebuilds its plinth and
 * backsplash. For a depth change on a worktop whose parent uses inner attached connections, a
 * single sibling worktop is resized and moved to meet it through the Rear, Left or Right helper.
 * Both worktops then have their OriginalIDMObject reloaded from the default equipment manager.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    
    public class WorktopShapeAdjustCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Room object whose IDM object must be a worktop for DoCommand to act; its group is also
        /// searched for sibling worktops.
        /// </summary>
        private RoomObject _sinkObject;
        private string _propName;
        /// <summary>
        /// New value for the shape parameter named by _propName.
        /// </summary>
        private double _dimension;

        /// <summary>
        /// The property name is checked before the object, so a bad name together with a null
        /// object raises ArgumentException.
        /// </summary>
        public WorktopShapeAdjustCommand(string name, RoomObject sinkObject, string propName, double dimension)
            : base(name)
        {
            if (propName != "b" && propName != "t")
                throw new ArgumentException();
            if (sinkObject == null)
                throw new ArgumentNullException();
            _sinkObject = sinkObject;
            _propName = propName;
            _dimension = dimension;
        }
        
        /// <summary>
        /// Returns DoNothing and changes nothing when the object is not a worktop, its brand does
        /// not allow resizing, it has no shape parameters, the parameter is missing, or the setter
        /// returns DoNothing.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmobject = _sinkObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
            if (idmobject == null || _propName == null)
                return Priteza.Framework.Command.Command.DoNothing;
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject idmworktopObject = idmobject as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
            if (idmworktopObject == null)
                return Priteza.Framework.Command.Command.DoNothing;
            if (_sinkObject.SanitaryObject != null && !_sinkObject.SanitaryObject.BrandAllowsResizing())
                return Priteza.Framework.Command.Command.DoNothing;
            if (idmobject.BasicProfile?.ShapeParameters == null)
                return Priteza.Framework.Command.Command.DoNothing;
            if (!idmobject.BasicProfile.ShapeParameters.ContainsKey(_propName))
                return Priteza.Framework.Command.Command.DoNothing;
            // The old value is read before the setter runs, so decrease below is the signed change
            // (old minus new).
            double oldValue = idmobject.BasicProfile.ShapeParameters[_propName].Value;
            // If the setter returns DoNothing, the whole command returns DoNothing, so no moves or
            // sibling updates happen.
            Priteza.Framework.Command.Command command1 = new ShapeParameterSetter(this.Description, _sinkObject, _propName, _dimension, true).InvokeWithUndo(false);
            if (command1 == Priteza.Framework.Command.Command.DoNothing)
                return Priteza.Framework.Command.Command.DoNothing;
            UndoCumulativeCommand command2 = new UndoCumulativeCommand((Priteza.Framework.Command.Command) this);
            command2.Add(command1);
            // Positive when the worktop shrinks and negative when it grows. For example, old 60
            // and new 65 give decrease = -5.
            double decrease = oldValue - _dimension;
            // Carcase shape "2" also carries "t1", which follows the change in the opposite sign
            // so both stay in step. From t1 = 40 and decrease = -5 the new t1 is 45. Changes of 0.1 or
            // less are ignored.
            if (idmobject.CarcaseShapeNumber == "2" && Math.Abs(decrease) > 0.1)
            {
                double t1 = idmobject.BasicProfile.ShapeParameters["t1"].Value;
                command2.Insert(new ShapeParameterSetter(this.Description, _sinkObject, "t1", t1 - decrease, true).InvokeWithUndo(false));
            }
            // A depth change moves the worktop along its own depth axis by decrease, so the fixed edge
            // stays in place.
            if (_propName == "t")
            {
                // depthAngle turns the Y axis a quarter turn for Left worktops and the opposite
                // quarter turn for Right worktops, so side worktops move along X and all other
                // types move along Y. For example, a worktop of another type with decrease = -5
                // gets the vector (0, -5, 0).
                double depthAngle = 0.0;
                if (idmworktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Left)
                    depthAngle = -1.5707963267948966;
                else if (idmworktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Right)
                    depthAngle = Math.PI / 2;
                Vector3D distanceVector = new Vector3D(Vector2D.OrtY.Rotate(depthAngle), 0.0) * decrease;
                // The move keeps the default RoomElementMoveCommand flags, so that command also
                // rebuilds the plinth and, when the worktop has a parent, invalidates it and
                // recreates its backsplash region.
                command2.Add(new RoomElementMoveCommand("SetDastance", _sinkObject, ((IDMEquipmentProxy) idmworktopObject).Location + distanceVector).InvokeWithUndo(true));
                // Siblings are adjusted only when the old depth was positive and the parent
                // connects its worktops as InnerAttached.
                if (oldValue > 0.0 && idmobject.Parent != null && idmobject.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.InnerAttached)
                {
                    IDMWorktopObject worktopObject = (IDMWorktopObject) null;
                    foreach (IDMObject child in idmobject.Parent.Children)
                    {
                        // Only the first other worktop child that has a matching room object in
                        // the sink's group is handled, because every path after the helpers ends
                        // in break. Children without a room object are skipped, and the search
                        // goes on.
                        if (child != idmworktopObject && child.BaseType == IDMTypeKeys.WorktopObject)
                        {
                            worktopObject = child as IDMWorktopObject;
                            if (worktopObject != null)
                            {
                                RoomObject siblingRoomObject = CabinetPlacementBase.FindMatchingRoomObject(((RoomElement) _sinkObject).Group, (IDMObject) worktopObject);
                                if (siblingRoomObject != null)
                                {
                                    // Each helper checks the sibling's type again and returns
                                    // early when its position rules do not hold.
                                    if (worktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Rear)
                                        AdjustForRearSibling(command2, idmworktopObject, worktopObject, siblingRoomObject);
                                    if (worktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Left)
                                        AdjustForLeftSibling(command2, idmworktopObject, worktopObject, siblingRoomObject);
                                    if (worktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Right)
                                        AdjustForRightSibling(command2, idmworktopObject, worktopObject, siblingRoomObject);
                                    ((IDMEquipmentProxy) worktopObject).OriginalIDMObject = IDMDefaultEquipmentsManager.Instance.GetWorktop((IDMObject) worktopObject, "");
                                    if (((IDMEquipmentProxy) worktopObject).OriginalIDMObject != null && ((IDMEquipmentProxy) worktopObject).OriginalIDMObject.IsVariarionPropertiesEpmty())
                                    {
                                        IDMVariationPropertiesLayer defaultVariationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryDatabase(((IDMObject) worktopObject).DatabaseInfo), ((IDMObject) worktopObject).BaseType, IDMTypeKeys.SanitaryObject);
                                        if (defaultVariationPropertiesLayer != null)
                                            ((IDMEquipmentProxy) worktopObject).OriginalIDMObject.SetVariarionProperties(defaultVariationPropertiesLayer.Variations);
                                    }
                                    ((IDMEquipmentProxy) idmworktopObject).OriginalIDMObject = IDMDefaultEquipmentsManager.Instance.GetWorktop((IDMObject) idmworktopObject, "");
                                    if (((IDMEquipmentProxy) idmworktopObject).OriginalIDMObject != null && ((IDMEquipmentProxy) idmworktopObject).OriginalIDMObject.IsVariarionPropertiesEpmty())
                                    {
                                        IDMVariationPropertiesLayer defaultVariationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryDatabase(((IDMObject) idmworktopObject).DatabaseInfo), ((IDMObject) idmworktopObject).BaseType, IDMTypeKeys.SanitaryObject);
                                        if (defaultVariationPropertiesLayer != null)
                                        {
                                            ((IDMEquipmentProxy) idmworktopObject).OriginalIDMObject.SetVariarionProperties(defaultVariationPropertiesLayer.Variations);
                                            break;
                                        }
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (_propName == "b" && idmworktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Left)
            {
                // A width change on a Left worktop moves it by -decrease along Y. For example, old
                // 60 and new 65 give decrease = -5 and a move of +5 in Y.
                Vector3D vector3D = decrease * Vector3D.OrtY;
                command2.Add(new RoomElementMoveCommand("SetDistance", _sinkObject, ((IDMEquipmentProxy) idmworktopObject).Location - vector3D).InvokeWithUndo(true));
                command2.Add(new BacksplashCommand("createRegion", _sinkObject).InvokeWithUndo(true));
            }
            else
            {
                // Any other width change keeps the position. It rebuilds the plinth, invalidates
                // the worktop and recreates its backsplash region.
                command2.Insert(new CreatePlinthCommand(_sinkObject, null).InvokeWithUndo(true));
                command2.Add(new CabinetPlacementBase.InvalidateObjectCommand(_sinkObject).InvokeWithUndo(true));
                command2.Add(new BacksplashCommand("createRegion", _sinkObject).InvokeWithUndo(true));
            }
            // Reached on every path after a successful setter, so the changed object's sanitary
            // connections are always invalidated.
            ChangeManager.Invalidate((object) _sinkObject, ChangeAspect.Sanitaryconnections);
            return (Priteza.Framework.Command.Command) command2;
        }
        
        /// <summary>
        /// Fits a Rear sibling to the changed worktop, which must be Left or Right; for any other
        /// changed type nothing happens. In both branches the rear's width is updated on any
        /// nonzero difference, while the changed worktop is resized only when the difference
        /// exceeds 0.1.
        /// </summary>
        private void AdjustForRearSibling(UndoCumulativeCommand cumulative, IDMWorktopObject lWorktopObject, IDMWorktopObject rearWorktop, RoomObject rearObject)
        {
            double tolerance = 0.1;
            if (rearWorktop.WorktopType != IDMWorktopObject.WorktopTypes.Rear) 
                return;
            if (lWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.Left)
            {
                // With a Left changed worktop, the rear must lie below Y = 0 and at most 0.1 along
                // X.
                if (((IDMEquipmentProxy) rearWorktop).Location.Y >= 0.0 || ((IDMEquipmentProxy) rearWorktop).Location.X > tolerance) 
                    return;
                double shapeParameter1 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) rearWorktop, "b", -1.0);
                // Only negative X positions count. For example, rear at X = -20 and left at X =
                // -25 give growth = 5, so the rear grows by 5 and moves 5 toward -X.
                double growth = Math.Min(((IDMEquipmentProxy) rearWorktop).Location.X, 0.0) - Math.Min(((IDMEquipmentProxy) lWorktopObject).Location.X, 0.0);
                if (Math.Abs(growth) > 0.0)
                {
                    double newWidth = shapeParameter1 + growth;
                    cumulative.Insert(new ShapeParameterSetter(this.Description, rearObject, "b", newWidth, true).InvokeWithUndo(false));
                    cumulative.Insert(new RoomElementMoveCommand("SetDastance", rearObject, ((IDMEquipmentProxy) rearWorktop).Location - Vector3D.OrtX * growth).InvokeWithUndo(true));
                    cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(rearObject).InvokeWithUndo(true));
                    ChangeManager.Invalidate((object) rearObject, ChangeAspect.Sanitaryconnections);
                    // The changed Left worktop's new width spans from the rear's Y, capped at 0,
                    // up to its own Y, or is just its own Y when the rear is at X of 0 or more.
                    // For example, left Y = 30 and rear Y = -10 give 40.
                    newWidth = ((IDMEquipmentProxy) lWorktopObject).Location.Y - Math.Min(((IDMEquipmentProxy) rearWorktop).Location.Y, 0.0);
                    double shapeParameter2 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) lWorktopObject, "b", -1.0);
                    if (((IDMEquipmentProxy) rearWorktop).Location.X >= 0.0)
                        newWidth = ((IDMEquipmentProxy) lWorktopObject).Location.Y;
                    if (Math.Abs(shapeParameter2 - newWidth) > tolerance)
                    {
                        cumulative.Insert(new ShapeParameterSetter(this.Description, _sinkObject, "b", newWidth, true).InvokeWithUndo(false));
                        cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(_sinkObject).InvokeWithUndo(true));
                    }
                }
            }
            else
            {
                // With a Right changed worktop, the rear must lie below Y = 0.
                if (lWorktopObject.WorktopType != IDMWorktopObject.WorktopTypes.Right || ((IDMEquipmentProxy) rearWorktop).Location.Y >= 0.0) 
                    return;
                double shapeParameter1 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) rearWorktop, "b", -1.0);
                // The parent's width b, used by the overhang test below.
                double shapeParameter2 = IDMCarcaseBasicShape.GetShapeParameter(((IDMObject) lWorktopObject).Parent, "b", -1.0);
                // The rear's width spans from its own X to the right worktop's X. For example,
                // rear X = 10 and right X = 150 give 140.
                double rearWidth = ((IDMEquipmentProxy) lWorktopObject).Location.X - ((IDMEquipmentProxy) rearWorktop).Location.X;
                if (Math.Abs(shapeParameter1 - rearWidth) > 0.0)
                {
                    cumulative.Insert(new ShapeParameterSetter(this.Description, rearObject, "b", rearWidth, true).InvokeWithUndo(false));
                    cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(rearObject).InvokeWithUndo(true));
                    ChangeManager.Invalidate((object) rearObject, ChangeAspect.Sanitaryconnections);
                    double growth = 0.0;
                    // Compares the rear's new far end with the parent's width. Within 1 unit it
                    // counts as flush, and beyond 1 the right worktop is shortened by the rear's
                    // negative Y offset. Below -1, growth stays 0 and nothing is changed.
                    double overhang = ((IDMEquipmentProxy) rearWorktop).Location.X + rearWidth - shapeParameter2;
                    if (Math.Abs(overhang) < 1.0)
                        growth = ((IDMEquipmentProxy) lWorktopObject).Location.Y;
                    else if (overhang > 1.0)
                        growth = ((IDMEquipmentProxy) lWorktopObject).Location.Y - Math.Min(((IDMEquipmentProxy) rearWorktop).Location.Y, 0.0);
                    // For example, with a parent width of 150, rear X = 10 and rear width 140, the
                    // overhang is 0, so growth equals the right worktop's Y. With Y = 20 the right
                    // worktop grows by 20 and moves 20 toward -Y.
                    if (Math.Abs(growth) > tolerance)
                    {
                        double rightWidth = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) lWorktopObject, "b", -1.0);
                        cumulative.Insert(new ShapeParameterSetter(this.Description, _sinkObject, "b", rightWidth + growth, true).InvokeWithUndo(false));
                        cumulative.Insert(new RoomElementMoveCommand("SetDastance", _sinkObject, ((IDMEquipmentProxy) lWorktopObject).Location - Vector3D.OrtY * growth).InvokeWithUndo(true));
                        cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(_sinkObject).InvokeWithUndo(true));
                    }
                }
            }
        }
        
        /// <summary>
        /// Acts only on a Left sibling at negative X. It first sets the sibling's width to reach
        /// the changed worktop, then resizes and shifts the changed worktop by its X gap to the
        /// sibling.
        /// </summary>
        private void AdjustForLeftSibling(UndoCumulativeCommand cumulative, IDMWorktopObject changedWorktop, IDMWorktopObject leftWorktop, RoomObject leftObject)
        {
            double tolerance = 0.1;
            if (leftWorktop.WorktopType != IDMWorktopObject.WorktopTypes.Left || ((IDMEquipmentProxy) leftWorktop).Location.X >= 0.0) 
                return;
            // Read once at the start; the final move of the changed worktop is computed from this
            // position.
            Priteza.Geom3D.Point3D location = ((IDMEquipmentProxy) changedWorktop).Location;
            double shapeParameter = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) leftWorktop, "b", -1.0);
            // The Left sibling's width spans from the changed worktop's Y, capped at 0, up to its
            // own Y. For example, left Y = 50 with changed Y = -10 gives 60, and with changed Y =
            // 5 it gives 50.
            double leftWidth = ((IDMEquipmentProxy) leftWorktop).Location.Y - Math.Min(location.Y, 0.0);
            if (Math.Abs(leftWidth - shapeParameter) > tolerance)
            {
                cumulative.Insert(new ShapeParameterSetter(this.Description, leftObject, "b", leftWidth, true).InvokeWithUndo(false));
                cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(leftObject).InvokeWithUndo(true));
                ChangeManager.Invalidate((object) leftObject, ChangeAspect.Sanitaryconnections);
            }
            double shapeParameter1 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) changedWorktop, "b", -1.0);
            double extension = 0.0;
            // Below Y = 0 the extension is the X gap to the Left sibling; for example, changed X =
            // 5 and left X = -20 give 25. Otherwise a negative X is used as it is, and X of 0 or
            // more gives 0.
            if (((IDMEquipmentProxy) changedWorktop).Location.Y < 0.0)
                extension = ((IDMEquipmentProxy) changedWorktop).Location.X - ((IDMEquipmentProxy) leftWorktop).Location.X;
            else if (((IDMEquipmentProxy) changedWorktop).Location.X < 0.0)
                extension = ((IDMEquipmentProxy) changedWorktop).Location.X;
            if (Math.Abs(extension) <= tolerance)
                return;
            cumulative.Insert(new ShapeParameterSetter(this.Description, _sinkObject, "b", shapeParameter1 + extension, true).InvokeWithUndo(false));
            // The changed worktop is moved by -extension along X while its width grows by
            // extension, so its right end stays fixed.
            cumulative.Insert(new RoomElementMoveCommand("SetDastance", _sinkObject, location - Vector3D.OrtX * extension).InvokeWithUndo(true));
        }
        
        /// <summary>
        /// Acts only on a Right sibling whose X lies beyond the parent's width b. It extends that
        /// sibling by the Y gap and moves it, then sets the changed worktop's width to reach it.
        /// </summary>
        private void AdjustForRightSibling(UndoCumulativeCommand cumulative, IDMWorktopObject lWorktopObject, IDMWorktopObject rightWorktop, RoomObject rightObject)
        {
            if (rightWorktop.WorktopType != IDMWorktopObject.WorktopTypes.Right)
                return;
            double shapeParameter1 = IDMCarcaseBasicShape.GetShapeParameter(((IDMObject) rightWorktop).Parent, "b", -1.0);
            if (((IDMEquipmentProxy) rightWorktop).Location.X <= shapeParameter1)
                return;
            double tolerance = 0.1;
            // The Right sibling's Y minus the changed worktop's Y capped at 0; only an exact 0
            // stops here. For example, with a parent b of 200, the right sibling at X 210 and Y
            // 20, and the changed worktop at Y -10, growth is 30, so the sibling grows by 30 and
            // moves 30 toward -Y.
            double growth = ((IDMEquipmentProxy) rightWorktop).Location.Y - Math.Min(((IDMEquipmentProxy) lWorktopObject).Location.Y, 0.0);
            if (Math.Abs(growth) <= 0.0)
                return;
            double shapeParameter2 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) rightWorktop, "b", -1.0);
            double newWidth = shapeParameter2 + growth;
            cumulative.Insert(new ShapeParameterSetter(this.Description, rightObject, "b", newWidth, true).InvokeWithUndo(false));
            cumulative.Insert(new RoomElementMoveCommand("SetDastance", rightObject, ((IDMEquipmentProxy) rightWorktop).Location - Vector3D.OrtY * growth).InvokeWithUndo(true));
            cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(rightObject).InvokeWithUndo(true));
            ChangeManager.Invalidate((object) rightObject, ChangeAspect.Sanitaryconnections);
            double shapeParameter3 = IDMCarcaseBasicShape.GetShapeParameter((IDMObject) lWorktopObject, "b", -1.0);
            // The changed worktop's width spans to the Right sibling's X, or to the parent width
            // when the changed worktop is at Y of 0 or more. Continuing the example with changed X
            // 0 and Y -10 gives 210; at Y 0 it would be 200. A difference of 0.1 or less is
            // ignored.
            double changedWidth = ((IDMEquipmentProxy) rightWorktop).Location.X - ((IDMEquipmentProxy) lWorktopObject).Location.X;
            if (((IDMEquipmentProxy) lWorktopObject).Location.Y >= 0.0)
                changedWidth = shapeParameter1 - ((IDMEquipmentProxy) lWorktopObject).Location.X;
            if (Math.Abs(shapeParameter3 - changedWidth) <= tolerance)
                return;
            cumulative.Insert(new ShapeParameterSetter(this.Description, _sinkObject, "b", changedWidth, true).InvokeWithUndo(false));
            cumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(_sinkObject).InvokeWithUndo(true));
        }
    }
}
