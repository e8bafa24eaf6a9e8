/*
 * Orders and filters the tile items shown in the tiles explorer. Sort picks one comparison for the
 * requested criterion, sorts a copy and then moves each item within the original observable
 * collection into its sorted place. Search returns the items whose order number contains the
 * search text. Each comparison puts items without a source tile first, then items missing the
 * compared value, and breaks ties on equal values by order number.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles;

namespace WPFControls.Explorers.TilesExplorer
{
    public class TileExplorerManager
    {
		#region Sorting

		/// <summary>
		/// Reordering with Move on the existing collection, rather than replacing it, keeps the
		/// same collection instance that callers hold. A sorting value with no case here leaves the
		/// copy in its original order, so the loop below changes no positions.
		/// </summary>
		public static void Sort(ObservableCollection<TileItem> tileItems, TileSortingTypes sorting)
        {
            List<TileItem> tiles = new List<TileItem>(tileItems);
            switch (sorting)
            {
                case TileSortingTypes.OrderNumber:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByOrderNumber));
                    break;
                case TileSortingTypes.Destination:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByDestination));
                    break;
                case TileSortingTypes.Type:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByType));
                    break;
                case TileSortingTypes.Width:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByWidth));
                    break;
                case TileSortingTypes.Height:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByHeight));
                    break;
                case TileSortingTypes.Thickness:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByThickness));
                    break;
                case TileSortingTypes.Format:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByFormat));
                    break;
                case TileSortingTypes.Color:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByColor));
                    break;
                case TileSortingTypes.Material:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByMaterial));
                    break;
                case TileSortingTypes.Price:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByPrice));
                    break;
                case TileSortingTypes.UsegeArea:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByUsegeArea));
                    break;
                case TileSortingTypes.Description:
                    tiles.Sort(new System.Comparison<TileItem>(CompareTileByDescription));
                    break;

            }
            // After step i the first i+1 positions match the sorted copy, so each lookup finds an
            // item at index i or later, and moving it to i never disturbs the placed prefix; for
            // example [C, A, B] sorted to [A, B, C] moves A from 1 to 0, then B from 2 to 1, then
            // C stays at 2.
            for (int i = 0; i < tiles.Count; i++)
            {
                tileItems.Move(tileItems.IndexOf(tiles[i]), i);
            }
        }

        /// <summary>
        /// Culture-sensitive string comparison of order numbers; every other comparison falls back
        /// on this same ordering when its own criterion ties.
        /// </summary>
        private static int CompareTileByOrderNumber(TileItem x, TileItem y)
        {
            return x.OrderNumber.CompareTo(y.OrderNumber);
        }

        private static int CompareTileByDestination(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Destination == null && y.SourceType.Destination == null)
                return 0;

            if (x.SourceType.Destination == null)
                return -1;

            if (y.SourceType.Destination == null)
                return 1;

            // Equal destinations, as judged by ==, fall back to order number; otherwise the
            // destinations' Enum values decide the order.
            if (x.SourceType.Destination == y.SourceType.Destination)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Destination.Enum.CompareTo(y.SourceType.Destination.Enum);
        }

        private static int CompareTileByType(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            // The tile type is obtained through GetTileType for both sides on every comparison the
            // sort makes.
            TileTypes x1 = x.SourceType.GetTileType();
            TileTypes y1 = y.SourceType.GetTileType();

            if (x1 == y1)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x1.CompareTo(y1);
        }

        private static int CompareTileByWidth(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            // Width, Height, Thickness and Price follow the same pattern: equal values tie-break
            // on order number, and unequal values compare with their own CompareTo.
            if (x.SourceType.Width == y.SourceType.Width)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Width.CompareTo(y.SourceType.Width);
        }

        private static int CompareTileByHeight(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Height == y.SourceType.Height)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Height.CompareTo(y.SourceType.Height);
        }

        private static int CompareTileByThickness(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Thickness == y.SourceType.Thickness)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Thickness.CompareTo(y.SourceType.Thickness);
        }
        private static int CompareTileByFormat(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Format == null && y.SourceType.Format == null)
                return 0;

            if (x.SourceType.Format == null)
                return -1;

            if (y.SourceType.Format == null)
                return 1;

            // Formats are ranked by area, so different shapes with the same area count as equal
            // and fall back to order number; for example a 30 by 60 format (1800) sorts before a
            // 45 by 45 format (2025), and a 20 by 90 format ties with the 30 by 60.
            float x1 = x.SourceType.Format.Width * x.SourceType.Format.Height;
            float y1 = y.SourceType.Format.Width * y.SourceType.Format.Height;

            if (x1 == y1)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x1.CompareTo(y1);
        }

        private static int CompareTileByColor(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.TileColor == null && y.SourceType.TileColor == null)
                return 0;

            if (x.SourceType.TileColor == null)
                return -1;

            if (y.SourceType.TileColor == null)
                return 1;

            // Colors are compared by name only, so two distinct color objects sharing a name tie
            // and are ordered by order number.
            if (x.SourceType.TileColor.Name == y.SourceType.TileColor.Name)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.TileColor.Name.CompareTo(y.SourceType.TileColor.Name);
        }

        private static int CompareTileByMaterial(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Material == null && y.SourceType.Material == null)
                return 0;

            if (x.SourceType.Material == null)
                return -1;

            if (y.SourceType.Material == null)
                return 1;

            // The same name-based comparison as for colors, applied to the material.
            if (x.SourceType.Material.Name == y.SourceType.Material.Name)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Material.Name.CompareTo(y.SourceType.Material.Name);
        }

        private static int CompareTileByPrice(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Price == y.SourceType.Price)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.Price.CompareTo(y.SourceType.Price);
        }

        private static int CompareTileByUsegeArea(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.UsageArea == null && y.SourceType.UsageArea == null)
                return 0;

            if (x.SourceType.UsageArea == null)
                return -1;

            if (y.SourceType.UsageArea == null)
                return 1;

            // Equality is tested on the usage area objects with ==, but the ordering of unequal
            // ones uses their UsageAreaID values.
            if (x.SourceType.UsageArea == y.SourceType.UsageArea)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            return x.SourceType.UsageArea.UsageAreaID.CompareTo(y.SourceType.UsageArea.UsageAreaID);
        }

        private static int CompareTileByDescription(TileItem x, TileItem y)
        {
            if (x.SourceType == null && y.SourceType == null)
                return 0;

            if (x.SourceType == null)
                return -1;

            if (y.SourceType == null)
                return 1;

            if (x.SourceType.Description == y.SourceType.Description)
                return x.OrderNumber.CompareTo(y.OrderNumber);

            // string.Compare places a null description before any non-null one, so a lone null
            // needs no separate check; two nulls are already caught by the equality test above.
            return string.Compare(x.SourceType.Description, y.SourceType.Description);
        }
		#endregion


        #region Search

        /// <summary>
        /// An empty or null search text returns the passed collection itself, not a copy. Otherwise
        /// a new collection holds the matches in their original order.
        /// </summary>
        internal static ObservableCollection<TileItem> Search(ObservableCollection<TileItem> m_allTileItems, string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
                return m_allTileItems;

            ObservableCollection<TileItem> returnData = new ObservableCollection<TileItem>();

            foreach (TileItem item in m_allTileItems)
            {
                if (IsObjectSuitable(searchText, item))
                    returnData.Add(item);
            }
            return returnData;
        }

        private static bool IsObjectSuitable(string search, TileItem obj)
        {
            // Only the order number is searched, as a case-insensitive substring match using
            // ToLower on both sides; for example the search text "ab" matches an order number
            // "XAB-12".
            if (obj.OrderNumber.ToLower().Contains(search.ToLower()))
                return true;

            return false;
        }
        #endregion
    }
}
