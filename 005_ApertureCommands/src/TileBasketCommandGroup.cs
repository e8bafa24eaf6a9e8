/*
 * Basket submenu for a single tile. A mouse press shows it only when at most one region is
 * selected and a tile lies at the pressed position. Several baskets get one TileBasketCommand
 * each; otherwise one entry with a null basket targets whichever basket is active when it runs.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class TileBasketCommandGroup : BasketMenuBase
    {
        protected override void ShowAddToBasketDialog(
          string theActionName,
          List<SelectionBasketItems> theBaskets)
        {
            // One entry per basket when there are several; with one basket a single entry is added.
            if (theBaskets.Count > 1)
            {
                foreach (SelectionBasketItems basket in theBaskets)
                    Add(new TileBasketCommand(basket));
            }
            else
            {
                Add(new TileBasketCommand(null));
            }
        }

        /// <inheritdoc />
        public override void OnMouseDown(PritezaView aView, Point2D aPosition, object theParameter)
        {
            if (RegionCommands.GetSelectedRegions().Count > 1)
                return;
            if (RegionCommandBase2.FindTileAt(aView, aPosition) == null)
                return;
            base.OnMouseDown(aView, aPosition, theParameter);
        }
    }
}
