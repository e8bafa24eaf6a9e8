/*
 * Builds the context-menu entries for a selection in the tiles explorer. The library and
 * properties entries appear only when exactly one tile is selected. Add-to-basket entries are
 * offered for the selection and, when one tile is selected, for every listed tile. The (tile,
 * allocation type) pairs are reduced to distinct tiles before they reach the basket actions, which
 * get one entry per basket when more than one basket exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document;
using DralaVan;

namespace WPFControls.Explorers.TilesExplorer
{
    class TileActionsWrapper : ActionsWrapper
    {
        private readonly List<(Tile, RegionAllocationTypes)> m_allTiles;
        private readonly List<(Tile, RegionAllocationTypes)> m_selectedTiles;

        /// <summary>
        /// Set once from the selected list's count in the constructor, so later changes to that
        /// list don't change which entries CreateItems adds.
        /// </summary>
        private readonly bool m_oneItemSelected;

        public TileActionsWrapper(List<(Tile, RegionAllocationTypes)> allTiles, List<(Tile, RegionAllocationTypes)> selected)
        {
            m_allTiles = allTiles;
            m_selectedTiles = selected;

            m_oneItemSelected = selected.Count == 1;
        }

        public override void CreateItems()
        {
            if (m_oneItemSelected)
            {
                Tile source = m_selectedTiles[0].Item1;
                AddItem(CreateItem(new OpenLibrary()));
                AddItem(CreateItem(new TileProperties(source, m_selectedTiles[0].Item2)));
            }

            // The null entry follows the single-tile entries and is added only when those were
            // added.
            if (m_oneItemSelected)
                AddItem(null);

            // The project basket is always appended, so the list holds at least one basket and the
            // plain single-entry branch of AddItemsToBasket is taken only when the manager reports
            // no baskets.
            List<SelectionBasketItems> baskets = new List<SelectionBasketItems>();
            baskets.AddRange(SelectionBasketManager.Instance.AllBaskets);
            baskets.Add(Get.Document.ProjectSelectionBasketItems);

#pragma warning disable IDE0008 // Use explicit type
            var selectedTiles = GetTileList(m_selectedTiles);
#pragma warning restore IDE0008 // Use explicit type
            AddItemsToBasket(FrameworkStrings.ADD_TO_BASKET, baskets, Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32), selectedTiles);

            if (m_oneItemSelected)
            {
#pragma warning disable IDE0008 // Use explicit type
                var allTiles = GetTileList(m_allTiles);
#pragma warning restore IDE0008 // Use explicit type
                AddItemsToBasket(DralaVan.CommandsStrings.ADD_ALL_TILES_TO_BASKET, baskets, Get.SkinManager.GetIconById(@"\Menu\AddAllToBasket.ico", 32), allTiles);


                if (m_oneItemSelected)
                    AddItem(CreateItem(new OpenMaterialSummary()));
            }

        }

        /// <summary>
        /// A tile can appear once per allocation type, so pairs are collapsed to distinct tiles in
        /// first-seen order; for example (A, t1), (A, t2), (B, t1) yields [A, B].
        /// </summary>
        private List<Tile> GetTileList(List<(Tile, RegionAllocationTypes)> data)
        {
            List<Tile> tiles = new List<Tile>();

            foreach (var item in data)
            {
                if(!tiles.Contains(item.Item1))
                    tiles.Add(item.Item1);
            }

            return tiles;
        }

        private void AddItemsToBasket(string name, List<SelectionBasketItems> baskets, Icon icon, List<Tile> tiles)
        {
            if (baskets.Count > 1)
            {
                MenuSubItem subItem = new MenuSubItem(name, icon);
                foreach (SelectionBasketItems basket in baskets)
                    subItem.Add(new AddToBasket(basket, tiles));
                AddItem(CreateItem(subItem));
            }
            else
                AddItem(CreateItem(new AddToBasket(name, tiles)));
        }
    }
}
