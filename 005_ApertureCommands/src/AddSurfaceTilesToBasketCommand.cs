/*
 * Adds the main tiles of the tiled regions on the current room's surfaces to a selection basket.
 * CollectSurfaceTiles walks each surface's main region hierarchy and gathers a clone of each tiled
 * region's main tile. IsEnabled and the surface-tiles basket menu both require more than one such
 * tile. OnInitialize hands every collected tile to the basket manager, and a null basket means
 * whichever basket is active at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document;

namespace ApertureCommands
{
    public partial class AddSurfaceTilesToBasketCommand : RegionCommandBase2
    {
        /// <summary>
        /// Basket chosen by the menu group; null when none was given, and reset to null by Reset.
        /// </summary>
        private SelectionBasketItems basket;

        /// <param name="basket">The basket to fill; null fills the active basket.</param>
        public AddSurfaceTilesToBasketCommand(SelectionBasketItems basket)
        {
            this.basket = basket;
        }

        /// <inheritdoc />
        public override bool IsEnabled
        {
            get
            {
                // Needs a basket passed in and at least two surface tiles, so with zero or one
                // tile the command is disabled.
                return basket != null && CollectSurfaceTiles().Count > 1;
            }
        }

        /// <inheritdoc />
        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            IEnumerable<Tile> tiles = CollectSurfaceTiles();
            // Resolved at run time, so a null basket follows whichever basket is active when the
            // command runs.
            SelectionBasketItems basketItems = basket ?? SelectionBasketManager.Instance.ActiveBasket;
            foreach (Tile tile in tiles)
                SelectionBasketManager.Instance.AddItem(basketItems, tile, true);
        }

        public static List<Tile> CollectSurfaceTiles()
        {
            var tileList = new List<Tile>();
            // A missing room or surface collection yields an empty list rather than null, so
            // callers can read Count directly.
            if (Get.CurRoom?.AllSurfaces == null)
                return new List<Tile>();
            foreach (Surface surface in Get.CurRoom.AllSurfaces)
            {
                if (surface.MainRegion != null)
                {
                    foreach (Region region in surface.MainRegion.RegionsInHiererhy)
                    {
                        if (region is TiledRegion tiledRegion && !tileList.Contains(tiledRegion.TilingSchema.MainTile))
                            tileList.Add(tiledRegion.TilingSchema.MainTile.Clone());
                    }
                }
            }
            return tileList;
        }

        public override void Reset()
        {
            base.Reset();
            basket = null;
        }
    }
}
