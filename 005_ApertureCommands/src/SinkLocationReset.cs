/*
 * Moves the sinks and modified worktops under one parent IDM object back to the origin. Each sink
 * found away from Point3D.Zero, compared with a tolerance of 1.0, gets a SinkLocationMover queued
 * in a CumulativeCommand, which runs at the end. Modified worktops are changed in place as they
 * are met. Each mover finds its sink again through the parent and returns another mover holding
 * the old location.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Command;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;

namespace ApertureCommands
{
    public class SinkLocationReset : CabinetPlacementBase
    {
        private readonly IDMObject parentObject;

        public SinkLocationReset(IDMObject parent)
            : base(Priteza.Framework.FrameworkStrings.SET_OBJECT_PROPERTIES)
        {
            this.parentObject = parent;
        }

        protected override Command DoCommand()
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand(this.Description);
            foreach (IDMObject child in this.parentObject.Children)
            {
                // Both the base type key and the runtime type must match before the cast.
                if (child.BaseType == IDMTypeKeys.Sink && child is IDMSinkObject)
                {
                    if (!((IDMSinkObject)child).Location.Equals(Point3D.Zero, 1.0))
                    {
                        // The mover receives the parent, not this child, and acts on the first
                        // IDMSinkObject among the parent's children.
                        cumulativeCommand.Add(new SinkLocationMover(this.parentObject, Point3D.Zero, IDMEquipmentTypes.Sink));
                    }
                }
                else if (child.BaseType == IDMTypeKeys.Worktop && child is IDMWorktopObject)
                {
                    IDMWorktopObject iDMWorktopObject = (IDMWorktopObject)child;
                    // Unmodified worktops are left as they are. Modified ones have the flag
                    // cleared and the profile rebuilt before being placed at the origin, all
                    // outside cumulativeCommand.
                    if (iDMWorktopObject.Modified)
                    {
                        iDMWorktopObject.Modified = false;
                        iDMWorktopObject.RebuildBasicProfile();
                        iDMWorktopObject.Location = Point3D.Zero;
                    }
                }
            }
            return cumulativeCommand.InvokeWithUndo(true);
        }

        private class SinkLocationMover : CabinetPlacementBase
        {
            private readonly IDMObject parentObject;

            private readonly Point3D location;

            private readonly IDMEquipmentTypes equipmentType;

            public SinkLocationMover(IDMObject parent, Point3D newLocation, IDMEquipmentTypes type)
                : base("SetLocation")
            {
                this.parentObject = parent;
                this.location = newLocation;
                this.equipmentType = type;
            }

            protected override Command DoCommand()
            {
                foreach (IDMObject child in this.parentObject.Children)
                {
                    // Only the Sink equipment type is handled. With any other type the loop finds
                    // nothing and DoNothing is returned.
                    if (this.equipmentType != IDMEquipmentTypes.Sink || !(child is IDMSinkObject))
                    {
                        continue;
                    }
                    return this.ApplyLocation((IDMSinkObject)child);
                }
                return DoNothing;
            }

            private Command ApplyLocation(IDMEquipmentProxy equipment)
            {
                // Unlike the 1.0 tolerance used by the caller, this Equals call takes no tolerance
                // argument.
                if (equipment.Location.Equals(this.location))
                {
                    return DoNothing;
                }
                Point3D previousLocation = equipment.Location;
                equipment.Location = this.location;
                // The returned mover carries the location just replaced, so running it puts the
                // sink back.
                return new SinkLocationMover(this.parentObject, previousLocation, this.equipmentType);
            }
        }
    }
}
