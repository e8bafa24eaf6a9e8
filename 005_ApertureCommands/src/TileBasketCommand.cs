/*
 * Puts a clone of the tile from the tile region under the cursor into a selection basket. The
 * target is the basket given at construction or, when that is null, the active basket. IsEnabled
 * is always true for a given basket. For the null-basket entry, it requires at most one selected
 * region and a tile under the cursor.
 */
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public partial class TileBasketCommand : RegionCommandBase2
    {
        private SelectionBasketItems basket;

        /// <param name="basket">The basket to fill; null fills the active basket.</param>
        public TileBasketCommand(SelectionBasketItems basket)
        {
            this.basket = basket;
        }

        /// <inheritdoc />
        public override bool IsEnabled
        {
            get
            {
                if (basket != null)
                    return true;
                if (RegionCommands.GetSelectedRegions().Count > 1)
                    return false;
                return GetTileUnderCursor() != null;
            }
        }

        /// <inheritdoc />
        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            // The region is looked up again at the cursor position, so nothing is added if no tile
            // region is found there.
            RegionHelpers.LocateTileRegion(
              RegionHelpers.GetRegionsInView(Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes),
              CursorPosition,
              out TileRegion tileRegion,
              out RegionInView _);
            if (tileRegion == null)
                return;
            SelectionBasketItems basketItems = basket ?? SelectionBasketManager.Instance.ActiveBasket;
            SelectionBasketManager.Instance.AddItem(basketItems, tileRegion.Tile.Clone(), true);
        }
    }
}
