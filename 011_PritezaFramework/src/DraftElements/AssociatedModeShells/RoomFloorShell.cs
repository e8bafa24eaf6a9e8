/*
 * Adapts a Room to the floor plan view by wiring the FloorShell hooks to room sources. Visible
 * objects and murals come from OutputShell's floor filters, wall and aperture dimensions use the
 * room's level, and contours come from Contours. The one-argument constructor casts
 * associatedMode.Object to Room and passes it to the two-argument one, which hands both to the
 * base. Items attached to a CeilingConnector are not of interest. The snap mode decides whether
 * the contour is the room outline or its bounding contour.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class RoomFloorShell : FloorShell
    {
        /// <summary>
        /// When associatedMode.Object is not a Room, the cast yields null and that null is passed
        /// on as the room argument.
        /// </summary>
        public RoomFloorShell(AssociatedMode associatedMode) : this(associatedMode, associatedMode.Object as Room)
        {
            if (Room == null)
            {
                throw new ArgumentException("associatedMode.Object must be Room");
            }
        }

        /// <summary>
        /// The null check on Room makes a missing or non-Room object fail here with
        /// ArgumentException.
        /// </summary>
        public RoomFloorShell(AssociatedMode associatedMode, Room room) : base(associatedMode, room)
        {
            if (Room == null)
            {
                throw new ArgumentException("associatedMode.Object must be Room");
            }
        }


        /// <summary>
        /// Defaults to false here; it is virtual so a subclass can return true.
        /// </summary>
        protected virtual bool EnabledDimensionsToNearestWall => false;


        public override Datamodel.DraftElements.Dimensions.DimensionCollection BuildAutoDimensions()
        {
            // Delegates to the base overload with true; what the flag selects is decided there.
            return BuildAutoDimensions(true);
        }

        protected override List<RoomObject> GetVisibleRoomObjects()
        {
            return OutputShell.GetVisibleRoomObjectsOnFloor(Room);
        }

        protected override List<Mural> GetVisibleMurals()
        {
            return OutputShell.GetVisibleMuralsOnFloor(Room, AssociatedMode);
        }

        protected override Datamodel.DraftElements.Dimensions.DimensionCollection BuildWallDimensions()
        {
            // Wall dimensions are built for the room's level, and Level is read without a null
            // check.
            return BuildWallDimensions(Room.Level);
        }

        protected override Datamodel.DraftElements.Dimensions.DimensionCollection BuildAdditionalDimensions()
        {
            // For this view, the additional dimensions are only the aperture dimensions on the
            // room's level.
            return GetApertureDimensions(Room.Level);
        }


        public override bool IsInterestinObject(object obj)
        {
            // A Mural or RoomObject is of interest unless its connector is a CeilingConnector, so
            // ceiling-mounted items are skipped. A null connector also passes, because null is not
            // a CeilingConnector. Any other type returns false.
            var mural = obj as Mural;
            if (mural != null && !(mural.Connector is CeilingConnector))
            {
                return true;
            }
            var ro = obj as RoomObject;
            if (ro != null && !(ro.Connector is CeilingConnector))
            {
                return true;
            }
            return false;
        }

        public override Contour GetContour(bool dinamicGrid)
        {
            // The ToRoomLight flag is tested by masking the snap mode. When it is set, the
            // bounding room contour is returned instead of the room outline.
            if ((Get.UIManager.SnapMode & ToolSnapModes.ToRoomLight) == ToolSnapModes.ToRoomLight)
            {
                return Contours.GetBoundingRoomContour(Room);
            }
            return Contours.GetRoomContour(Room);
        }

        public override Contour GetBoundingContour()
        {
            return Contours.GetBoundingRoomContour(Room);
        }

        public override List<SimpleOutputSymbol> CreateElectricSymbols()
        {
            // Symbols are derived from the same floor-filtered object list that
            // GetVisibleRoomObjects returns.
            return GetElectricSymbols(GetVisibleRoomObjects());
        }


        public override string GetViewName()
        {
            return ViewName;
        }

        /// <summary>
        /// Static, so callers can compare view names without an instance; GetViewName returns this
        /// same value.
        /// </summary>
        public static string ViewName { get; } = "ROOM_FLOOR";

        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
}
