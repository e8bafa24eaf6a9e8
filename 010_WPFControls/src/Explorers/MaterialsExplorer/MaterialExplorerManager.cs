/*
 * Static helpers that reorder and filter ObservableCollection<MaterialItem> lists for the
 * materials explorer. Sort copies the items and orders the copy with CompareMaterialsByName only
 * for text sorting. It then moves the live collection's items into that order, so observers
 * receive Move notifications instead of a reset. Search returns either the input collection
 * unchanged or a new collection holding the items that IsObjectSuitable accepts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFControls.Explorers.MaterialsExplorer
{
    public class MaterialExplorerManager
    {
        /// <summary>
        /// Sort given material collection by given sorting type
        /// </summary>
        internal static void Sort(ObservableCollection<MaterialItem> materials, Priteza.Datamodel.Priteza.Datamodel.Materials.MaterialSortingTypes sort)
        {
            // This is a working copy; the original collection stays in place so that its items can
            // be moved rather than removed and re-added.
            List<MaterialItem> items = new List<MaterialItem>(materials);

            if (sort == Priteza.Datamodel.Priteza.Datamodel.Materials.MaterialSortingTypes.TEXT_SORTING)
            {
                items.Sort(CompareMaterialsByName);
            }

            // Each pass moves the i-th sorted item to position i, and earlier positions are
            // already final. Example: [C, A, B] sorts to [A, B, C]; A moves from 1 to 0, giving
            // [A, C, B], then B moves from 2 to 1, giving [A, B, C], and C stays. For any other
            // sorting type the copy is unsorted, so each Move goes from i to i.
            for (int i = 0; i < items.Count; i++)
            {
                int curItem = materials.IndexOf(items[i]);
                materials.Move(curItem, i);
            }
        }

        // NOTE: Do not change the order of the materials on the groups, is hardcoded(like this too)...
        private static int CompareMaterialsByName(MaterialItem x, MaterialItem y)
        {
            // An owner of NONE is replaced by the category of the base element, so unowned room
            // objects and apertures rank with those groups. If both type checks match, the
            // aperture check wins because it runs second.
            Priteza.Framework.Materials.MaterialsInfo.MaterialOwner
                tmpMaterialTypeX = (Priteza.Framework.Materials.MaterialsInfo.MaterialOwner)x.MaterialOwner;
            if (tmpMaterialTypeX == Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.NONE)
            {
                if (x.BaseElement is Priteza.Datamodel.Architect.RoomObject)
                    tmpMaterialTypeX = Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.ROOM_OBJECTS;
                if (x.BaseElement is Priteza.Datamodel.Architect.Apertures.Aperture)
                    tmpMaterialTypeX = Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.APERTURES;
            }

            Priteza.Framework.Materials.MaterialsInfo.MaterialOwner
                tmpMaterialTypeY = (Priteza.Framework.Materials.MaterialsInfo.MaterialOwner)y.MaterialOwner;
            if (tmpMaterialTypeY == Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.NONE)
            {
                if (y.BaseElement is Priteza.Datamodel.Architect.RoomObject)
                    tmpMaterialTypeY = Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.ROOM_OBJECTS;
                if (y.BaseElement is Priteza.Datamodel.Architect.Apertures.Aperture)
                    tmpMaterialTypeY = Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.APERTURES;
            }

            if (tmpMaterialTypeX == tmpMaterialTypeY)
            {
                // Within one group, items are ordered by name using String.CompareTo, which
                // compares according to the current culture.
                return x.Name.CompareTo(y.Name);
            }
            else
            {
                // Different groups are ordered by a fixed rank: wall 1, floor 2, ceiling 3, room
                // objects 4, apertures 5, stairs 6. Any other owner keeps 0 and sorts before
                // walls. Example: a floor item against a wall item gives 2.CompareTo(1) = 1, so
                // the floor item comes after. Two different owners that both rank 0 compare as
                // equal, and their names are not consulted.
                int resultX = 0;
                int resultY = 0;

                switch (tmpMaterialTypeX)
                {
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.WALL:
                        resultX = 1;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.FLOOR:
                        resultX = 2;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.CEILING:
                        resultX = 3;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.ROOM_OBJECTS:
                        resultX = 4;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.APERTURES:
                        resultX = 5;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.STAIRS:
                        resultX = 6;
                        break;
                }

                switch (tmpMaterialTypeY)
                {
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.WALL:
                        resultY = 1;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.FLOOR:
                        resultY = 2;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.CEILING:
                        resultY = 3;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.ROOM_OBJECTS:
                        resultY = 4;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.APERTURES:
                        resultY = 5;
                        break;
                    case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.STAIRS:
                        resultY = 6;
                        break;
                }

                return resultX.CompareTo(resultY);
            }
        }

        internal static ObservableCollection<MaterialItem> Search(ObservableCollection<MaterialItem> materials, string searchText)
        {
            // A null or empty search returns the same collection instance rather than a copy, so
            // any change a caller makes to the result also changes the source.
            if (string.IsNullOrEmpty(searchText)) return materials;

            ObservableCollection<MaterialItem> searchResult = new ObservableCollection<MaterialItem>();

            foreach (MaterialItem materialItem in materials)
            {
                if (IsObjectSuitable(searchText, materialItem))
                {
                    searchResult.Add(materialItem);
                }
            }

            return searchResult;
        }

        /// <summary>
        /// Matching is a case-insensitive substring test, with ToLower applied to both sides. The
        /// material's own name is checked first. Only when that fails is each child checked, by its
        /// source's Name or TemplateName, skipping null sources and null strings.
        /// </summary>
        private static bool IsObjectSuitable(string search, MaterialItem obj)
        {
            bool ret = false;
            if (obj.Name.ToLower().Contains(search.ToLower()))
            {
                ret = true;
            }
            else if (obj.ChildrenElements != null)
            {
                foreach (var child in obj.ChildrenElements)
                {
                    var x = child.SourceType;
                    if (x != null)
                    {
                        if ((x.Name != null && x.Name.ToLower().Contains(search.ToLower())) ||
                            (x.TemplateName != null && x.TemplateName.ToLower().Contains(search.ToLower())))
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }
    }
}
