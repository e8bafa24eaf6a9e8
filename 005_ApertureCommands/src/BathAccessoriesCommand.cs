/*
 * Places the set's accessories for baths: either the single bath given to the constructor or every
 * bath-category object in the room. For each bath the general accessory placement runs first. A
 * towel holder is then added only when the sub-categories it reports do not include a water trap.
 * All resulting commands share one cumulative undo, and DoNothing is returned when none was
 * collected.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using DralaVan;

namespace ApertureCommands
{
    public class BathAccessoriesCommand : AccessoryPlacementBase
    {
        /// <summary>
        /// Null unless the two-argument constructor was used; when set, it limits the run to this
        /// one bath.
        /// </summary>
        private RoomObject Bath { get; }

        public BathAccessoriesCommand(AccessorySet rr)
            : base(rr, CommandsStrings.APPLY_ACCESSORY_SET_FOR_BATH)
        {
        }

        public BathAccessoriesCommand(AccessorySet rr, RoomObject bath) : this(rr)
        {
            Bath = bath;
        }


        protected override Command DoCommand()
        {
            this.ChangedObjects.Clear();
            this.PlacedObjects.Clear();

            UndoCumulativeCommand buUndo = new UndoCumulativeCommand(this);
            var baths = Bath != null ? new List<RoomObject>() { Bath } : GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes.Bath);

            foreach (var bath in baths)
            {
                List<SanitarySubCategoryTypes> all;
                var placeCommand = PlaceAccessoryFor(bath, out all, null);
                if (placeCommand != null && placeCommand != DoNothing)
                {
                    buUndo.Insert(placeCommand);
                }

                if (!all.Contains(SanitarySubCategoryTypes.Water_trap))
                {
                    var cb = ApplyNestedAccessory(new BathTowelHolderPlacement(AccessorySet, bath));
                    if (cb != null)
                    {
                        buUndo.Insert(cb);
                    }
                }
            }

            if (buUndo.Commands.Count > 0)
                return buUndo;

            return Command.DoNothing;
        }
    }
}
