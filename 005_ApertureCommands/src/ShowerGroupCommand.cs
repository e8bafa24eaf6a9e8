/*
 * Base for accessory commands placed around a shower group. It picks one representative object of
 * the group: a drain group's cut object, otherwise the first mural, then the first room object,
 * then the group itself. GetShowerFace derives the construction face that object stands against
 * from its connector and caches it. Candidate objects are limited to the group's own room objects.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;

namespace ApertureCommands
{
    internal abstract class ShowerGroupCommand : AccessoryPlacementBase
    {
        private ConstructionFace _mainFace;

        protected ShowerGroupCommand(AccessorySet accessorySet, GroupObject showerGroup, string actionDisplayName) : base(accessorySet, actionDisplayName)
        {
            ShowerGroup = showerGroup;

            // For drain groups the cut object is taken as is and the fallbacks below are skipped.
            if (showerGroup is ShowerDrainGroup d)
            {
                MainShowerObject = d.CutObject;
                return;
            }
            
            var murals = ShowerGroup.Murals;
            if (murals.Count > 0)
            {
                MainShowerObject = murals[0];
            }
            else
            {
                var roomObjects = ShowerGroup.RoomObjects;
                if (roomObjects.Count > 0)
                {
                    MainShowerObject = roomObjects[0];
                }
            }
            if (MainShowerObject == null)
            {
                MainShowerObject = ShowerGroup;
            }
        }

        protected RoomElement MainShowerObject { get; set; }
        protected GroupObject ShowerGroup { get; set; }

        protected AbstractConnector GetMainConnector()
        {
            return MainShowerObject.Connector;
        }

        /// <summary>
        /// Returns the cached face once found; a null result is not cached, so later calls search
        /// again.
        /// </summary>
        protected ConstructionFace GetShowerFace()
        {
            if (_mainFace != null)
            {
                return _mainFace;
            }

            if (MainShowerObject.Connector is SideFaceConnector sideFaceConnector)
            {
                // A side-face connector whose local Y is within 10 of zero counts as lying on its
                // face.
                if (Math.Abs(sideFaceConnector.Location.Y) < 10.0)
                {
                    _mainFace = sideFaceConnector.Face;
                    return _mainFace;
                }
            }

            // Otherwise asks for the group's nearest connector in the object's room, or the
            // current room when it has none; the same tolerance of 10 applies, inclusive here.
            sideFaceConnector = ConnectorUtil.GetNearestConnectorForGroup(
                    MainShowerObject.Room ?? Priteza.Framework.Get.CurRoom, ShowerGroup, false) as SideFaceConnector;

            _mainFace =
                sideFaceConnector != null && !(Math.Abs(sideFaceConnector.Location.Y) > 10.0)
                    ? sideFaceConnector.Face
                    : null;

            return _mainFace;
        }

        protected override List<RoomObject> GetCandidateRoomObjects()
        {
            return ShowerGroup.RoomObjects;
        }
    }
}
