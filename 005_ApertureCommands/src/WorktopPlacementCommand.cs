/*
 * Applies a template's position, size and angle to a room object, by default the room's current
 * object. For an IDM worktop it first records the backsplash faces, then shifts the IDM location
 * by the template's offset rotated into the object's frame. The property changes run in one
 * undoable delegate, the group location is refreshed, and backsplash regions are rebuilt from the
 * recorded faces. Each step is invoked with undo at once, and its undo is gathered in one
 * cumulative command.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class WorktopPlacementCommand : RoomCommandBase3
    {
        private AbstractTransformable template;

        private AbstractConnector connector;

        private RoomObject targetObject;

        public WorktopPlacementCommand(string description, AbstractTransformable template, AbstractConnector connector)
            : base(description)
        {
            this.template = template;
            this.connector = connector;
        }

        protected override Command DoCommand()
        {
            // Falls back to the room's current object when no target object is set.
            RoomObject current = this.targetObject ?? this.EffectiveRoom.CurrentRoomObject;
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            IDMWorktopObject worktop = current?.SanitaryObject?.GetIDMObjectData()?.IDMObject as IDMWorktopObject;
            List<ConstructionFace> faces = null;
            if (worktop != null)
            {
                // Read before the location and size change, so the backsplash rebuild below starts
                // from the faces as they were. For a non-worktop, faces stays null.
                faces = BacksplashCommand.GetBacksplashFaces(current);
                double largeValue = this.template.LocationX - current.Location2D.X;
                double largeValue2 = this.template.LocationY - current.Location2D.Y;
                Vector2D offset = new Vector2D(largeValue, largeValue2);
                double largeValue3 = 0;
                // The extra angle is 90 degrees for a hob worktop and -90 for a sink worktop.
                // Example: object angle 30 on a hob worktop rotates the offset by -(30 + 90)
                // degrees, about -2.094 radians.
                if (worktop.WorktopType == IDMWorktopObject.WorktopTypes.WORKTOP_FOR_HOB)
                    largeValue3 = 90;
                else if (worktop.WorktopType == IDMWorktopObject.WorktopTypes.WORKTOP_FOR_SINK)
                    largeValue3 = -90;
                Vector2D rotated = offset.Rotate(-(current.Angle + largeValue3) * 3.1415926535897931 / 180);
                double x = worktop.Location.X + rotated.X;
                double y = worktop.Location.Y + rotated.Y;
                Point3D point3D = new Point3D(x, y, worktop.Location.Z);
                command.Add(new IdmLocationCommand("IDM Update  Location", current, point3D).InvokeWithUndo(true));
                current.Update();
            }
            Action<RoomObject> update = delegate(RoomObject roomObject)
            {
                IDMObject idmObject = roomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                IDMWorktopObject idmWorktop = idmObject as IDMWorktopObject;
                // Only non-worktop objects take the template's connector, mounting height and 2D
                // location; a worktop was already moved through its IDM location above.
                if (idmWorktop == null)
                {
                    if (this.connector != null)
                        roomObject.Connector = this.connector;
                    roomObject.GlobalMountingHeight = this.template.MountingHeight;
                    roomObject.Location = new Point3D(this.template.Location, roomObject.MountingHeight);
                }
                // Resizing runs when there is an IDM object to resize and the brand allows it.
                if (idmObject != null && roomObject.SanitaryObject?.BrandAllowsResizing() != false)
                {
                    // For a cabinet, the gap between the shape's overall dimension and its raw
                    // parameter is kept, so the template size minus that gap is written. Example:
                    // overall b 620 and parameter b 600 give widthDiff 20, so a template width of
                    // 800 sets b to 780. For a worktop both gaps stay 0.
                    double widthDiff = 0;
                    double depthDiff = 0;
                    // Defaults to -1 when the shape has no t parameter.
                    double oldDepth = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetShapeParameter(idmObject, "t", -1);
                    if (idmWorktop == null)
                    {
                        widthDiff = CabinetPlacementBase.GetShapeDimension(idmObject, "b") - Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetShapeParameter(idmObject, "b", -1);
                        depthDiff = CabinetPlacementBase.GetShapeDimension(idmObject, "t") - oldDepth;
                    }

                    // A worktop gets its own copy of the basic profile before any parameter is
                    // written.
                    idmWorktop?.MakeBasicProfileCopy();
                    // Computed before the parameters below are set; it drives the t1 adjustment
                    // for shape 2.
                    double thicknessDiff = this.template.Thickness - idmObject.Thickness;
                    idmObject.BasicProfile.SetShapeParameters("b", this.template.Width - widthDiff, false);
                    // A shape whose old depth is under the minimum cabinet size and whose t_v is
                    // positive takes the template thickness in t_v. Otherwise t is set, less the
                    // depth gap.
                    if (oldDepth < Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.MinCabinetSize
                        && Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetShapeParameter(idmObject, "t_v", 0) > 0)
                    {
                        idmObject.BasicProfile.SetShapeParameters("t_v", this.template.Thickness, false);
                    }
                    else
                    {
                        idmObject.BasicProfile.SetShapeParameters("t", this.template.Thickness - depthDiff, false);
                    }

                    // For carcase shape 2, t1 is shifted by the same thickness change; changes of
                    // 0.1 or less are ignored. Example: a template of 60 over a current 40 adds 20
                    // to t1.
                    if (idmObject.CarcaseShapeNumber == "2" && Math.Abs(thicknessDiff) > 0.1)
                    {
                        idmObject.BasicProfile.SetShapeParameters("t1", thicknessDiff + idmObject.BasicProfile.ShapeParameters["t1"].Value, false);
                    }
                }

                // Applied to every object, worktop or not.
                roomObject.Angle = template.Angle;

                return;
            };
            // The delegate runs inside SanitaryObjectPropertiesCommand so its changes are
            // undoable; the group's location is then set up again from the updated member.
            command.Add(new SanitaryObjectPropertiesCommand(current, update).InvokeWithUndo(true));
            if (current.Group != null)
                current.Group.SetupLocation(true);
            // Inserted rather than added into the undo list; faces is null unless the object was a
            // worktop.
            command.Insert(new BacksplashCommand(CommandsStrings.CREATE_REGION, faces, current).InvokeWithUndo(true));
            return command;
        }
    }
}
