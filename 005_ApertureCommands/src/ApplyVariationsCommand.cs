/*
 * Replaces the sanitary objects in the effective room with matching variations taken from a
 * caller-supplied list. DoCommand first drops candidates that have no sanitary object. It then
 * collects the room's sanitary objects and sorts them with SanitaryObjectComparer. Each one is
 * matched through FindMatchingVariation and replaced through ChangeObjectVariationCommand, with
 * every result inserted into one UndoCumulativeCommand. The command returns DoNothing when there
 * is no effective room, no usable candidate, or no sanitary object in the room.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;

namespace ApertureCommands {
    public sealed class ApplyVariationsCommand : PlacementCommand {
        private List<RoomObject> variations;

        public ApplyVariationsCommand(string name, List<RoomObject> variations) : base(name) {
            this.variations = variations;
        }

        protected override Command DoCommand() {
            if (EffectiveRoom == null) {
                return Command.DoNothing;
            }

            // The loop runs backward so RemoveAt does not skip the element after a removed one.
            // The constructor stored the caller's list reference, so the caller's list shrinks
            // too. This filtering lets FindMatchingVariation read SanitaryObject without a null
            // check.
            for (var i = variations.Count - 1; i >= 0; i--) {
                if (variations[i].SanitaryObject == null) {
                    variations.RemoveAt(i);
                }
            }

            if (variations.Count == 0) {
                return Command.DoNothing;
            }

            var sanitaryObjects = new List<RoomObject>();
            var roomObjects = EffectiveRoom.RoomObjects;
            // Only room objects carrying a sanitary object take part; the sort below then sets
            // their processing order.
            for (var i = roomObjects.Count - 1; i >= 0; i--) {
                if (roomObjects[i].SanitaryObject != null) {
                    sanitaryObjects.Add(roomObjects[i]);
                }
            }

            sanitaryObjects.Sort(new SanitaryObjectComparer());
            if (sanitaryObjects.Count == 0) {
                return Command.DoNothing;
            }

            var cumulativeCommand = new UndoCumulativeCommand(this);
            // Room objects for which no candidate matches are left unchanged.
            foreach (var item in sanitaryObjects) {
                var roomObject = FindMatchingVariation(variations, item);
                if (roomObject != null) {
                    // Each replacement gets a new RoomObject built from the candidate's
                    // SanitaryObject, so one candidate can be applied to several room objects
                    // without reusing the candidate instance.
                    roomObject = new RoomObject(roomObject.SanitaryObject, true);
                    cumulativeCommand.Insert(new ChangeObjectVariationCommand(CommandsStrings.CHANGE_OBJECT_VARIATION, item,
                            roomObject)
                        .InvokeWithUndo(true));
                }
            }

            return cumulativeCommand;
        }

        /// <summary>
        /// The search makes two passes, both from the end of the list, so the last candidate wins
        /// among equals. An exact object-type match always beats a subcategory match. Example:
        /// candidates A (type T1, subcategory S) and B (type T2, subcategory S). A target of type
        /// T1 gets A. A target of type T3 in subcategory S gets B, the last one with S.
        /// </summary>
        private static RoomObject FindMatchingVariation(List<RoomObject> candidates, RoomObject target) {
            if (target.SanitaryObject == null) {
                return null;
            }

            var objectType = target.SanitaryObject.GetObjectType();
            for (var i = candidates.Count - 1; i >= 0; i--) {
                if (candidates[i].SanitaryObject.GetObjectType() == objectType) {
                    return candidates[i];
                }
            }

            for (var i = candidates.Count - 1; i >= 0; i--) {
                if (candidates[i].SanitaryObject.GetObjectType().SubCategory == objectType.SubCategory) {
                    return candidates[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Positive results put ro1 after ro2. Objects whose subcategory is PipesConnectors,
        /// WallFences, WallPilaster, WaterTankSupport, BathroomClamp or Installations sort after
        /// the others. Those subcategories are checked in that order, so pipes/connectors land
        /// after wall fences.
        /// </summary>
        private class SanitaryObjectComparer : IComparer<RoomObject> {
            int IComparer<RoomObject>.Compare(RoomObject ro1, RoomObject ro2) {
                // An object without a sanitary object is placed first. The list sorted in
                // DoCommand only holds objects that have one.
                if (ro1.SanitaryObject == null) {
                    return -1;
                }

                if (ro2.SanitaryObject == null) {
                    return 1;
                }

                var objectType = ro1.SanitaryObject.GetObjectType();
                var objectType2 = ro2.SanitaryObject.GetObjectType();
                // Identical object types tie before any subcategory is examined.
                if (objectType == objectType2) {
                    return 0;
                }

                var type = objectType.SubCategory.Type;
                var type2 = objectType2.SubCategory.Type;
                if (type == SanitarySubCategoryTypes.PipesConnectors) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.PipesConnectors) {
                    return -1;
                }

                if (type == SanitarySubCategoryTypes.WallFences) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.WallFences) {
                    return -1;
                }

                if (type == SanitarySubCategoryTypes.WallPilaster) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.WallPilaster) {
                    return -1;
                }

                if (type == SanitarySubCategoryTypes.WaterTankSupport) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.WaterTankSupport) {
                    return -1;
                }

                if (type == SanitarySubCategoryTypes.BathroomClamp) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.BathroomClamp) {
                    return -1;
                }

                if (type == SanitarySubCategoryTypes.Installations) {
                    return 1;
                }

                if (type2 == SanitarySubCategoryTypes.Installations) {
                    return -1;
                }

                // Categories are compared only when neither subcategory type is in the list above.
                // Others and then BowlsLavabos go later, while Urinaria goes earlier.
                var category = objectType.SubCategory.Category;
                var category2 = objectType2.SubCategory.Category;
                if (category.Type == category2.Type) {
                    return 0;
                }

                if (category.Type == SanitaryCategoryTypes.Others) {
                    return 1;
                }

                if (category2.Type == SanitaryCategoryTypes.Others) {
                    return -1;
                }

                if (category.Type == SanitaryCategoryTypes.BowlsLavabos) {
                    return 1;
                }

                if (category2.Type == SanitaryCategoryTypes.BowlsLavabos) {
                    return -1;
                }

                if (category.Type == SanitaryCategoryTypes.Urinaria) {
                    return -1;
                }

                if (category2.Type == SanitaryCategoryTypes.Urinaria) {
                    return 1;
                }

                // Any other pair of different categories ties, so their relative order is left to
                // the sort.
                return 0;
            }
        }
    }
}
