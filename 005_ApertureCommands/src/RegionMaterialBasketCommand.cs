/*
 * Puts a copy of the material of the textured region under the cursor into a selection basket. The
 * basket menu group creates one instance per basket, or one instance with a null basket meaning
 * the active basket. IsEnabled and OnInitialize each look up the region independently.
 */
using DralaVan;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public partial class RegionMaterialBasketCommand : RegionCommandBase2
    {
        private SelectionBasketItems basket;

        /// <param name="basket">The basket to fill; null fills the active basket.</param>
        public RegionMaterialBasketCommand(SelectionBasketItems basket)
        {
            this.basket = basket;
        }

        /// <inheritdoc />
        public override bool IsEnabled
        {
            get
            {
                // A command built for a specific basket is always enabled. The region checks apply
                // only to the null-basket entry, which is disabled when more than one region is
                // selected.
                if (basket != null)
                    return true;
                if (RegionCommands.GetSelectedRegions().Count > 1)
                    return false;
                return GetTexturedRegionUnderCursor() != null;
            }
        }

        /// <inheritdoc />
        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            RegionHelpers.LocateTexturedRegion(
              RegionHelpers.GetRegionsInView(Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes),
              CursorPosition,
              out TexturedRegion texturedRegion,
              out RegionInView _);
            if (texturedRegion == null)
                return;
            SelectionBasketItems basketItems = basket ?? SelectionBasketManager.Instance.ActiveBasket;
            SelectionBasketManager.Instance.AddItem(basketItems, (RegionMaterial)texturedRegion.Material.Copy());
        }
    }
}
