/*
 * Gives each element in a group a fresh GUID while keeping an advanced countertop mural's left,
 * right and bottom references pointing at the same elements. The mural is found first. Each child
 * is then matched against the old IDs before its GUID is regenerated, and the matched elements'
 * new GUIDs are written back into the mural afterwards.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;

namespace Priteza.Framework.Util.Countertop {

    public class CountertopMuralHelper {

        public static void UpdateRoomElementsGuidId( GroupObject group ) {
            if (group == null)
                return;

            AdvancedCounterTopMural advancedCounterTopMural = null;
            // If several children are murals, the last one found is used.
            foreach (var child in group.Children) {
                if (child is AdvancedCounterTopMural advancedCounterTop) {
                    advancedCounterTopMural = advancedCounterTop;
                }
            }

            RoomElement left = null;
            RoomElement right = null;
            RoomElement bottom = null;
            foreach (var child in group.Children) {
                var roomElement = child as RoomElement;
                // Matching must happen before CreateNewGuidID below, because after that the old
                // IDs no longer match.
                if (advancedCounterTopMural != null && advancedCounterTopMural.LeftMuralID == roomElement.GuidID) {
                    left = roomElement;
                }
                if (advancedCounterTopMural != null && advancedCounterTopMural.RightMuralID == roomElement.GuidID) {
                    right = roomElement;
                }
                if (advancedCounterTopMural != null && advancedCounterTopMural.BottomMuralID == roomElement.GuidID) {
                    bottom = roomElement;
                }
                roomElement.CreateNewGuidID();
            }

            // References that matched no child keep their old IDs.
            if (advancedCounterTopMural != null) {
                if (left != null)
                    advancedCounterTopMural.LeftMuralID = left.GuidID;
                if (right != null)
                    advancedCounterTopMural.RightMuralID = right.GuidID;
                if (bottom != null)
                    advancedCounterTopMural.BottomMuralID = bottom.GuidID;
            }

        }
    }
}
