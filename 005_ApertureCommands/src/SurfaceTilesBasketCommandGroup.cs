/*
 * Basket submenu for the main tiles of the current room's surfaces. A mouse press opens it only
 * when at most one region is selected, a tile lies at the pressed position, and the room yields at
 * least two surface tiles. That last test matches AddSurfaceTilesToBasketCommand.IsEnabled.
 * Several baskets get one entry each; otherwise one entry targets the active basket.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class SurfaceTilesBasketCommandGroup : BasketMenuBase
    {
        protected override void ShowAddToBasketDialog(
          string theActionName,
          List<SelectionBasketItems> theBaskets)
        {
            if (theBaskets.Count > 1)
            {
                foreach (SelectionBasketItems basket in theBaskets)
                    Add(new AddSurfaceTilesToBasketCommand(basket));
            }
            else
            {
                Add(new AddSurfaceTilesToBasketCommand(null));
            }
        }

        /// <inheritdoc />
        public override void OnMouseDown(PritezaView aView, Point2D aPosition, object theParameter)
        {
            if (RegionCommands.GetSelectedRegions().Count > 1)
                return;
            if (RegionCommandBase2.FindTileAt(aView, aPosition) == null)
                return;
            if (AddSurfaceTilesToBasketCommand.CollectSurfaceTiles().Count < 2)
                return;
            base.OnMouseDown(aView, aPosition, theParameter);
        }
    }
}
