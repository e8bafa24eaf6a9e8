/*
 * Adds a list of tiles, or the tile selector's current tile, to a selection basket. The basket
 * constructor titles the entry with the basket's name. For a null basket it uses an empty title,
 * and the null basket then means the active basket. Every tile is cloned before it is added.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document;

namespace ApertureCommands
{
    public partial class TileListBasketCommand : RegionCommandBase2
    {
        private List<Tile> tiles;
        private SelectionBasketItems basket;

        /// <param name="title">The menu entry's title, the basket's name.</param>
        public TileListBasketCommand(string title, List<Tile> theTiles)
        {
            Title = title;
            tiles = theTiles;
        }

        public TileListBasketCommand(SelectionBasketItems basketItems, List<Tile> theTiles)
          : this(basketItems == null ? string.Empty : basketItems.Name, theTiles)
        {
            basket = basketItems;
        }

        /// <inheritdoc />
        public override bool IsAvailable => true;

        protected override void OnInitialize()
        {
            SelectionBasketItems basketItems = basket ?? SelectionBasketManager.Instance.ActiveBasket;
            // A null list falls back to the tile selector's current tile.
            if (tiles == null)
            {
                Tile curTile = Get.TileSelector.CurrentTile;
                SelectionBasketManager.Instance.AddItem(basketItems, curTile.Clone(), true);
            }
            else
            {
                foreach (Tile tile in tiles)
                    SelectionBasketManager.Instance.AddItem(basketItems, tile.Clone(), true);
            }
        }

        /// <summary>
        /// Clearing both fields means a reused instance adds the selector's current tile to the
        /// active basket.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            tiles = null;
            basket = null;
        }
    }
}
