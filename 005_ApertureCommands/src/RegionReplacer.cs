/*
 * Swaps one region for another inside a FilledRegion, either as its fill region or in place within
 * its cosmetic region list.
 */
using Priteza.Datamodel.Regions;


namespace ApertureCommands
{

    class RegionReplacer
    {
        public static void ReplaceFillRegion(Region currentRegion, Region motherRegion, FilledRegion parentRegion, bool onlyInMotherRegion = false)
        {
            if (currentRegion == parentRegion.FillRegion | onlyInMotherRegion)
            {
                parentRegion.FillRegion = motherRegion;
            }
            else
            {
                // The replacement takes the old region's list index and a clone of its full area;
                // a region not in the list leaves everything unchanged.
                int index = parentRegion.CosmeticRegions.IndexOf(currentRegion);
                if (index == -1)
                {
                    return;
                }
                parentRegion.CosmeticRegions.Remove(currentRegion);
                motherRegion.FullArea = currentRegion.FullArea.Clone();
                parentRegion.CosmeticRegions.Insert(index, motherRegion);
            }
        }
    }
}
