using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.DB.Tile.Tools;

namespace TilingFunctionality
{
    /// <summary>
    /// The tile price list, written and read by the framework's PriceListExporter: a tab-separated file that
    /// a spreadsheet opens (tile id, order number, price unit, price, barcode, ...). Export lists every usable
    /// tile of the tile database; import writes the file's prices, units and barcodes back into it.
    /// </summary>
    public static class TilePrices
    {
        public const string Filter = "Price list (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*";

        public static void Export(Form owner)
        {
            using (var dialog = new SaveFileDialog { Title = "Export tile prices", Filter = Filter })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                using (new Priteza.Framework.Util.WaitCursor())
                    PriceListExporter.Export(Get.TileDBManager.GetTiles(false, true), dialog.FileName);
            }
        }

        public static void Import(Form owner)
        {
            using (var dialog = new OpenFileDialog { Title = "Import tile prices", Filter = Filter })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                using (new Priteza.Framework.Util.WaitCursor())
                    PriceListExporter.Import(dialog.FileName);
            }
            TileBrowser.Refresh();
        }
    }
}
