/*
 * Places the set's accessories for bidets, either the one given or every bidet-category object in
 * the room. Each bidet first needs a wall face to mount against; a bidet without one is skipped
 * entirely. For the rest the general placement runs first. A towel holder is then added unless the
 * reported sub-categories contain a water trap, and a soap dish unless they contain a shelf.
 * DoNothing is returned when no command was collected.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using DralaVan;

namespace ApertureCommands
{
    public class BidetAccessoriesCommand : AccessoryPlacementBase
    {
        private RoomObject Bidet { get; }

        public BidetAccessoriesCommand(AccessorySet rr)
            : base(rr, CommandsStrings.APPLY_ACCESSORY_SET_FOR_BIDET)
        {
        }
        public BidetAccessoriesCommand(AccessorySet rr, RoomObject bidet)
            : this(rr)
        {
            Bidet = bidet;
        }

        protected override Command DoCommand()
        {
            this.ChangedObjects.Clear();
            this.PlacedObjects.Clear();

            UndoCumulativeCommand buUndo = new UndoCumulativeCommand(this);
            var bidets = Bidet == null ? GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes.Bidet) : new List<RoomObject>(){Bidet};

            foreach (var bidet in bidets)
            {
                // The bidet's own face is used only when three things hold. It must be attached by
                // a side-face connector, the construction's top must be above the bidet's top, and
                // its local Y must be under 20 with its angle under 10. Example: a bidet mounted
                // at 0 with height 400 has its top at 400, so a wall from 0 with height 2500
                // qualifies. Otherwise the nearest wall face is searched with the arguments 500
                // and 0.
                ConstructionFace face;
                var faceConnector = bidet.Connector as SideFaceConnector;
                double bidetTop = bidet.GlobalMountingHeight + bidet.Height;
                if (faceConnector != null
                    && faceConnector.Face.Construction.GlobalMountingHeight + faceConnector.Face.Construction.Height > bidetTop
                    && bidet.Location.Y < 20 && bidet.Angle < 10)
                {
                    face = faceConnector.Face;
                }
                else
                {
                    face = FindNearestWallFace(bidet, 500, 0);
                }

                if (face != null)
                {
                    List<SanitarySubCategoryTypes> ilAll;
                    var placeCommand = PlaceAccessoryFor(bidet, out ilAll, null);
                    if (placeCommand != null && placeCommand != DoNothing)
                    {
                        buUndo.Insert(placeCommand);
                    }

                    if (!ilAll.Contains(SanitarySubCategoryTypes.Water_trap))
                    {
                        var cb = ApplyNestedAccessory(new BidetTowelHolderPlacement(AccessorySet, bidet, face));
                        if (cb != null)
                        {
                            buUndo.Insert(cb);
                        }
                    }

                    if (!ilAll.Contains(SanitarySubCategoryTypes.Shelf))
                    {
                        var cb = ApplyNestedAccessory(new BidetSoapDishPlacement(AccessorySet, bidet, face));
                        if (cb != null)
                        {
                            buUndo.Insert(cb);
                        }
                    }
                }
            }

            if (buUndo.Commands.Count > 0)
                return buUndo;

            return Command.DoNothing;
        }
    }
}
