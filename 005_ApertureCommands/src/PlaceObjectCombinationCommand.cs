/*
 * Places a prepared object combination into the current room and returns a command that removes it
 * again. DoCommand looks up a connector at the combination's search point, builds the
 * combination's room objects if it has none and applies default surface materials to its murals.
 * When the user settings ask for it, a bath also gets foot space and possibly an LED border edge.
 * It then adds the group to the room, makes its first mural and room object current, registers the
 * group and its elements and invalidates their mounting.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;


namespace ApertureCommands
{
    /// <summary>
    /// Places an object combination in the current room.
    /// </summary>
    internal sealed class PlaceObjectCombinationCommand : PlacementCommand
    {
        private readonly ObjectCombination _toPlace;
        private readonly double _cornerAngle;

        /// <summary>
        /// The angle is kept until DoCommand runs and is then written to the combination's Angle.
        /// </summary>
        public PlaceObjectCombinationCommand(String description, ObjectCombination combination, double angle) : base(description)
        {
            _toPlace = combination;
            _cornerAngle = angle;
        }

        protected override Command DoCommand()
        {
            // No current room or no combination means nothing is placed, and DoNothing is returned
            // instead of a removal command.
            var room = Get.CurRoom;
            if (room == null)
            {
                return Command.DoNothing;
            }

            if (_toPlace == null)
            {
                return Command.DoNothing;
            }

            var mural = room.CurrentMural;
            var oldObject = room.CurrentRoomObject;

            // The connector is looked up at the stored search point; the global location and angle are
            // assigned before the null check below, so a failed lookup still leaves them changed.
            var connector = PlacementCommand.FindConnectorAt(room, _toPlace.SearchPoint, false);
            _toPlace.Connector = connector;
            _toPlace.GlobalConnector.Location = new Priteza.Geom3D.Point3D(_toPlace.PlacePoint, 0);
            if (connector != null)
                _toPlace.Connector.Location = _toPlace.Location;
            _toPlace.Angle = _cornerAngle;

            if (connector == null)
            {
                return Command.DoNothing;
            }

            // Only an empty combination is constructed here, so one whose room objects already
            // exist keeps them and is not built twice.
            if (_toPlace.RoomObjects.Any() == false)
            {
                _toPlace.ConstructCombination(room, true);
            }

            // Apply default surface materials to the murals
            foreach (var m in _toPlace.Murals)
            {
                MaterialsHelper.SetMuralDefaultSurfaceMaterial(m);
            }

            _toPlace.SetElementsConnector();

            var saniType = _toPlace.SaniType;

            // The LED border edge is only considered inside this branch, so it is never created
            // for a bath without foot space.
            if (saniType == SaniObjectType.Bath && Get.PritezaSettings.CurrentUserSettings.CreateFootSpaceForBath)
            {
                PlaceSanitaryCombinationCommand.AddBathtubFootSpace(_toPlace, room.Floor.Area);

                if (Get.PritezaSettings.CurrentUserSettings.CreateLedLightForBath)
                {
                    var footSpaceCommand = PlaceSanitaryCombinationCommand.CreateBorderEdgeCommand(
                        _toPlace.Murals, room.Floor.Area);

                    // The border edge command can be null, in which case no edge is added.
                    footSpaceCommand?.BlankInvoke();
                }
            }

            room.GroupObjects.Add(_toPlace);
            if (_toPlace.MuralObject != null)
            {
                _toPlace.MuralObject.UpdateCutOut();
            }

            var murals = _toPlace.Murals;
            var roomElements = _toPlace.RoomObjects;

            if (murals.Any())
            {
                PlacementCommand.SetCurrentMural(murals.First());
            }

            if (roomElements.Any())
            {
                PlacementCommand.SetCurrentRoomObject((roomElements.First()));
            }

            room.SetParentFaceAsCurrent(_toPlace);
            // The group is registered before its elements, and the mounting invalidation below
            // covers murals, elements and then the group itself.
            Enumerator.RegisterNewInstance(_toPlace);

            foreach (var roomElement in roomElements)
            {
                Enumerator.RegisterNewInstance(roomElement);
            }

            foreach (var mural1 in murals)
            {
                ChangeManager.Invalidate(mural1, ChangeAspect.Mounting);
            }

            foreach (var roomElement in roomElements)
            {
                ChangeManager.Invalidate(roomElement, ChangeAspect.Mounting);
            }

            ChangeManager.Invalidate(_toPlace, ChangeAspect.Mounting);

            // The mural and room object that were current before placement are passed along with
            // the placed combination.
            return new ObjectCombinationRemoveCommand(this, _toPlace, mural, oldObject);
        }
    }
}
