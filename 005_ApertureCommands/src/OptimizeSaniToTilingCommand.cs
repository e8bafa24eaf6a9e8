/*
 * Fits the murals of toilet-bowl and shower combinations in a room to the tiling, adding one
 * OptimizeMuralToTilingCommand for each mural. Whether the room holds both kinds of fixture
 * decides the fit-layout and element-front flags given to each mural.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using DralaVan;

namespace ApertureCommands
{
    internal sealed class OptimizeSaniToTilingCommand : RoomLayoutCommandBase
    {
        public OptimizeSaniToTilingCommand() : base(CommandsStrings.OPTIMIZE_SANIFAST_TO_TILING)
        { }

        public override Command ExecuteOnRoom(Room group)
        {
            CumulativeCommand cumulative = new CumulativeCommand(Description);
            // This is computed once, from EffectiveRoom rather than from the room passed in,
            // before the loop starts.
            bool alreadyStopped = AlreadyStopped();
            foreach (var groupObject in group.GroupObjects)
            {
                if (!(groupObject is ObjectCombination combination)) { continue; }

                var saniType = combination.SaniType;
                if (saniType != SaniObjectType.ToiletBowl && saniType != SaniObjectType.Shower) { continue; }

                foreach (Mural mural in combination.Murals)
                {
                    // Toilet murals always get fitLayout and shower murals always get
                    // elementFront. Each gets the other flag only when the room does not hold both
                    // fixtures. Example: with both present, a toilet mural gets (true, true,
                    // false) and a shower mural gets (false, true, true).
                    bool fitLayout = saniType == SaniObjectType.ToiletBowl || !alreadyStopped;
                    bool elementFront = saniType == SaniObjectType.Shower || !alreadyStopped;

                    cumulative.Insert(
                        new OptimizeMuralToTilingCommand(
                            mural, fitLayout, true, elementFront)
                        .Perform());
                }
            }
            return cumulative;
        }

        private bool AlreadyStopped()
        {
            bool wc = false;
            bool doccia = false;
            foreach (var groupObject in EffectiveRoom.GroupObjects)
            {
                if (!(groupObject is ObjectCombination combination)) { continue; }

                if (combination.SaniType == SaniObjectType.ToiletBowl) { wc = true; }
                else
                {
                    if (combination.SaniType == SaniObjectType.Shower) { doccia = true; }
                }
            }
            // True only when EffectiveRoom has at least one ToiletBowl combination and at least
            // one Shower combination.
            return wc & doccia;
        }
    }
}
