/*
 * Moves, rotates and optionally resizes the current room object, or a given one, to match a target
 * transformable, and records an undo for it. DoCommand first takes a snapshot of the object's
 * shape, mounting height and connector, then applies the target values and reconnects the object
 * to the floor region. It then refreshes the object's group, in some cases rebuilding a mirror's
 * sanitary mural. The undo entry is a private instance of this same class that carries the
 * snapshot and the old connector, with saveUndo off. In that instance the mural rebuild and the
 * mural adjustment are skipped, because those already have their own undo entries.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    public class ApplyTransformableCommand : RoomCommandBase3
    {
        /// <summary>
        /// Holds the target location, mounting height, angle and size. The undo instance gets a
        /// Transformed2DObject snapshot here instead.
        /// </summary>
        private AbstractTransformable targetTransformable;
        /// <summary>
        /// When null, the object keeps its current connector.
        /// </summary>
        private AbstractConnector targetConnector;
        /// <summary>
        /// Null for public instances, which then act on EffectiveRoom.CurrentRoomObject. The undo
        /// instance is bound to the object it changed.
        /// </summary>
        private RoomObject targetRoomObject;
        /// <summary>
        /// True for public instances. False on the undo instance, so undoing does not regenerate
        /// the mural or call MuralSizing.AdjustMurals again.
        /// </summary>
        private readonly bool saveUndo;

        public ApplyTransformableCommand(string description, AbstractTransformable transformable, AbstractConnector connector)
            : base(description)
        {
            this.targetTransformable = transformable;
            this.targetConnector = connector;
            this.saveUndo = true;
        }

        private ApplyTransformableCommand(string description, RoomObject roomObject, AbstractTransformable transformable, AbstractConnector connector, bool saveUndo)
            : this(description, transformable, connector)
        {
            this.targetRoomObject = roomObject;
            this.saveUndo = saveUndo;
        }

        protected override Command DoCommand()
        {
            // Stays null unless set by the private constructor used for undo.
            RoomObject roomObject = this.targetRoomObject ?? EffectiveRoom.CurrentRoomObject;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // Only objects with CutOutFillingInMurals are disconnected from the floor before any
            // change, and they are reconnected once the new geometry is set.
            ApplyTransformableCommand.DisconnectFromFloor(roomObject);
            // Keeps the pre-change connector for the undo entry and for PlaceObjectsAtConnector,
            // since the object's connector may be replaced below.
            AbstractConnector connector = roomObject.Connector;
            Area shape = roomObject.Shape;
            XYTransformable xyTransformable = new XYTransformable(roomObject, shape);
            // Gathered before anything moves. The result is passed to PlaceObjectsAtConnector
            // after the move, and only when it is not empty.
            List<RoomObject> value = CollectWaterTargets(roomObject, EffectiveRoom.RoomObjects);
            // Snapshot of the current shape and global mounting height. It must be taken before
            // the target values are written, or the undo would restore the new state.
            Transformed2DObject transformed2DObject = new Transformed2DObject(new Area());
            transformed2DObject.Set(xyTransformable);
            transformed2DObject.MountingHeight = roomObject.GlobalMountingHeight;
            if (this.targetConnector != null)
            {
                roomObject.Connector = this.targetConnector;
            }

            // Mounting height is assigned before Location is built, so the Point3D uses the
            // object's mounting height as it reads after this change.
            roomObject.GlobalMountingHeight = this.targetTransformable.MountingHeight;
            roomObject.Location = new Priteza.Geom3D.Point3D(this.targetTransformable.Location, roomObject.MountingHeight);
            // Resizing happens only when there is no sanitary object or its brand allows resizing.
            // Otherwise only position, angle and connector change.
            if (roomObject.SanitaryObject == null || roomObject.SanitaryObject.BrandAllowsResizing())
            {
                // A 0.001 tolerance skips writes for tiny differences. For example, a width of 0.8
                // and a target of 0.8005 leave the width untouched.
                if (Math.Abs(xyTransformable.Width - this.targetTransformable.Width) > 0.001)
                {
                    xyTransformable.Width = this.targetTransformable.Width;
                }

                if (Math.Abs(xyTransformable.Thickness - this.targetTransformable.Thickness) > 0.001)
                {
                    xyTransformable.Thickness = this.targetTransformable.Thickness;
                }

                if (Math.Abs(xyTransformable.Height - this.targetTransformable.Height) > 0.001)
                {
                    xyTransformable.Height = this.targetTransformable.Height;
                }
            }

            roomObject.Angle = this.targetTransformable.Angle;
            roomObject.SetUserLocationType(xyTransformable.UserLocationType);
            EffectiveRoom.SetParentFaceAsCurrent(roomObject);
            ChangeManager.Invalidate(roomObject, ChangeAspect.ImageModel);
            ApplyTransformableCommand.ConnectToFloor(roomObject);
            roomObject.Update();
            if (roomObject.Group != null)
            {
                // The mural is rebuilt only for a mirror in a group that has murals, and only on
                // the forward run. In every other case the group just re-lays itself out.
                if (this.saveUndo && roomObject.Group.Murals.Count > 0 && roomObject.SanitaryObject != null && roomObject.SanitaryObject.GetObjectSubcategory() == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Mirror)
                {
                    (SanitaryMural Item1, Mural Item2) tuple = CreateSanitaryMuralCommand2.FindSanitaryAndMuralPair(roomObject.Group);
                    if (tuple.Item1 != null)
                    {
                        double muralSize = tuple.Item1.MuralSize;
                        // Mural top relative to the moved object's new mounting height. For
                        // example, a mural height of 0.8 at 1.2 with the object now at 1.0 gives
                        // 1.0.
                        double yOffset = (tuple.Item1.Height + tuple.Item1.GlobalMountingHeight) - roomObject.GlobalMountingHeight;
                        double segmentLength = tuple.Item1.SegmentLength;
                        bool cutCorners = tuple.Item1.CutCorners;
                        bool enabledFootSpace = tuple.Item1.EnabledFootSpace;
                        double footSpaceDepth = tuple.Item1.FootSpaceDepth;
                        double footSpaceDepth1 = tuple.Item1.FootSpaceDepth;
                        bool flag = tuple.Item1.EnabledFootSpaceLight;
                        // The rebuild command is invoked with undo, and its undo is collected into
                        // the cumulative command.
                        undoCumulativeCommand.Insert(new CreateSanitaryMuralCommand2(muralSize, yOffset, cutCorners, segmentLength, enabledFootSpace, footSpaceDepth, footSpaceDepth1, flag, tuple.Item1.CorrectMuralSize, tuple.Item1.MaxAdjoiningDistance).InvokeWithUndo(true));
                    }
                    else
                    {
                        roomObject.Group.SetupLocation(true);
                        ChangeManager.Invalidate(roomObject.Group, ChangeAspect.ImageModel);
                    }
                }
                else
                {
                    roomObject.Group.SetupLocation(true);
                    ChangeManager.Invalidate(roomObject.Group, ChangeAspect.ImageModel);
                }
            }

            if (this.saveUndo)
            {
                undoCumulativeCommand.Insert(MuralSizing.AdjustMurals(roomObject));
            }

            // Undo re-runs this class with the snapshot and the old connector, and with saveUndo
            // false.
            undoCumulativeCommand.Insert(new ApplyTransformableCommand(this.Description, roomObject, transformed2DObject, connector, false));
            if (value.Count > 0)
            {
                PlaceObjectsAtConnector(roomObject, connector, value);
            }

            return undoCumulativeCommand;
        }

        internal static void DisconnectFromFloor(RoomObject roomObject)
        {
            if (roomObject.CutOutFillingInMurals)
            {
                RoomObjectConnectionRegion.Disconnect(Priteza.Framework.Get.CurRoom.Floor, roomObject);
            }
        }

        internal static void ConnectToFloor(RoomObject roomObject)
        {
            if (roomObject.CutOutFillingInMurals)
            {
                RoomObjectConnectionRegion.Connect(Priteza.Framework.Get.CurRoom.Floor, roomObject, true);
            }
        }
    }
}
