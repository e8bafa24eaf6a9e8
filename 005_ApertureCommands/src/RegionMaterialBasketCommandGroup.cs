/*
 * Basket submenu for region materials. A mouse press opens it only when at most one region is
 * selected and a textured region lies at the pressed position. The entries it builds then add that
 * region's material to a basket.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class RegionMaterialBasketCommandGroup : BasketMenuBase
    {
        protected override void ShowAddToBasketDialog(
          string theActionName,
          List<SelectionBasketItems> theBaskets)
        {
            // With several baskets each one gets its own entry; otherwise a single entry is added.
            if (theBaskets.Count > 1)
            {
                foreach (SelectionBasketItems basket in theBaskets)
                    Add(new RegionMaterialBasketCommand(basket));
            }
            else
            {
                Add(new RegionMaterialBasketCommand(null));
            }
        }

        /// <inheritdoc />
        public override void OnMouseDown(PritezaView aView, Point2D aPosition, object theParameter)
        {
            if (RegionCommands.GetSelectedRegions().Count > 1)
                return;
            // Without a textured region at the press there is nothing to add, so the base menu is
            // not shown.
            if (RegionCommandBase2.FindTexturedRegionAt(aView, aPosition) == null)
                return;
            base.OnMouseDown(aView, aPosition, theParameter);
        }
    }
}
