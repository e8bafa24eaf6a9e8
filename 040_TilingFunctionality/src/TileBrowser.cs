using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;

namespace TilingFunctionality
{
    /// <summary>
    /// The tile browser as the other parts drive it: what is selected in it (tile, brand, series, tile set),
    /// the view it opens on, and the handlers told how it closed. The browser itself is a plain form
    /// (<see cref="TileBrowserForm"/>) that stays open beside the program until OK or Cancel.
    /// </summary>
    public static class TileBrowser
    {
        private static Tile selectedTile;

        public static Tile SelectedTile
        {
            get { return selectedTile; }
            set
            {
                selectedTile = value;
                if (value?.Series != null)
                {
                    SelectedSeries = value.Series;
                    SelectedBrand = value.Series.Brand ?? value.Brand;
                }
                Form?.ShowSelection();
            }
        }

        public static Brand SelectedBrand { get; private set; }

        public static Series SelectedSeries { get; private set; }

        public static TileSet SelectedTileSet { get; set; }

        public static WallTileBoard SelectedWallTileBoard { get; set; }

        public static TBObjects TargetSelection { get; set; }

        public static TBViewModes ViewMode { get; private set; } = TBViewModes.Tiles;

        /// <summary>The open browser, null before it is first shown.</summary>
        public static TileBrowserForm Form { get; private set; }

        /// <summary>Told the dialog result when the browser closes.</summary>
        public static event TileBrowserClosedHandler Closed;

        /// <summary>The configurator's handler, handed over when the browser opens in configurator mode.</summary>
        public static event TileBrowserClosedHandler ClosedInConfigurator;

        /// <summary>True while the browser is open and someone waits for the choice made in it.</summary>
        public static bool IsWaitingForChoice => Form != null && Form.Visible && (Closed != null || ClosedInConfigurator != null);

        /// <summary>The brand's first series is shown, with its tiles.</summary>
        public static void SelectBrand(Brand brand)
        {
            if (brand != SelectedBrand)
            {
                SelectedSeries = AllSeries().FirstOrDefault(s => brand != null && s.Brand?.BrandID == brand.BrandID);
                selectedTile = null;
            }
            SelectedBrand = brand;
            Form?.ShowSelection();
        }

        public static void SelectSeries(Series series)
        {
            if (series != SelectedSeries)
                selectedTile = null;
            SelectedSeries = series;
            SelectedBrand = series?.Brand ?? SelectedBrand;
            Form?.ShowSelection();
        }

        /// <summary>Opens the browser on the view (tiles or tile sets); a configurator's handler is told how it closes.</summary>
        public static void Show(TBViewModes viewMode, TileBrowserClosedHandler configuratorHandler)
        {
            ViewMode = viewMode == TBViewModes.Tilesets ? TBViewModes.Tilesets : TBViewModes.Tiles;
            if (configuratorHandler != null)
                ClosedInConfigurator += configuratorHandler;
            if (Form == null || Form.IsDisposed)
                Form = new TileBrowserForm();
            Form.Fill();
            if (!Form.Visible)
                Form.Show(PlainForm.OwnerOf(null));
            Form.Activate();
        }

        /// <summary>The tile database changed: the open browser lists it again.</summary>
        public static void Refresh()
        {
            if (Form != null && !Form.IsDisposed && Form.Visible)
                Form.Fill();
        }

        /// <summary>
        /// The browser closed. With OK its choice becomes the selection, and the tile the tile selector is
        /// choosing (main, border, corner or decoration tile) when it opened the browser; then the
        /// handlers are told.
        /// </summary>
        internal static void OnClosed(DialogResult result, object choice)
        {
            if (result == DialogResult.OK)
            {
                if (choice is TileSet tileSet)
                    SelectedTileSet = tileSet;
                else if (choice is Tile tile)
                {
                    selectedTile = tile;
                    ApplyToTileSelector(tile);
                }
            }
            ClosedInConfigurator?.Invoke(result);
            Closed?.Invoke(result);
        }

        private static void ApplyToTileSelector(Tile tile)
        {
            TileSelector selector = Get.TileSelector;
            switch (selector.CurrentTileDBMode)
            {
                case TileSelector.TileDBModes.MainTile:
                    selector.CurrentTile = tile;
                    break;
                case TileSelector.TileDBModes.BorderTile:
                case TileSelector.TileDBModes.FreeBorderTile:
                    selector.CurrentBorderTile = tile;
                    break;
                case TileSelector.TileDBModes.BorderCorner:
                    selector.CurrentBorderCornerTile = tile;
                    break;
                case TileSelector.TileDBModes.DecorTile:
                    selector.CurrentDecoTile = tile;
                    break;
            }
        }

        internal static string TextOf(Tile tile)
        {
            return string.Format("{0}  {1}  {2} x {3}", tile.OrderNumber, tile.Description, tile.Width, tile.Height);
        }

        internal static IEnumerable<Series> AllSeries()
        {
            SeriesCollection series = Get.TileDBManager.Series;
            if (series == null)
                return Enumerable.Empty<Series>();
            return series.Cast<DictionaryEntry>().Select(e => e.Value as Series).Where(s => s != null)
                .OrderBy(s => s.Brand?.Name).ThenBy(s => s.Name);
        }
    }

    /// <summary>
    /// The tile browser's plain form: the series of the tile database on the left, the tiles (or tile sets)
    /// of the chosen series on the right; OK takes the selected one.
    /// </summary>
    public class TileBrowserForm : PlainForm
    {
        public readonly ListBox SeriesList = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
        public readonly ListBox ItemList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private bool filling;

        public TileBrowserForm()
            : base("Tiles")
        {
            Size = new Size(640, 480);
            Controls.Add(SeriesList);
            Controls.Add(ItemList);
            ItemList.BringToFront();
            SeriesList.SelectedIndexChanged += (s, e) =>
            {
                if (filling)
                    return;
                TileBrowser.SelectSeries((SeriesList.SelectedItem as ListEntry)?.Value as Series);
            };
            ItemList.SelectedIndexChanged += (s, e) =>
            {
                if (filling)
                    return;
                object value = (ItemList.SelectedItem as ListEntry)?.Value;
                if (value is Tile tile)
                    TileBrowser.SelectedTile = tile;
                else if (value is TileSet set)
                    TileBrowser.SelectedTileSet = set;
            };
            OkButton.Click += (s, e) => Finish(DialogResult.OK);
            CancelButtonControl.Click += (s, e) => Finish(DialogResult.Cancel);
            FormClosing += (s, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing)
                    return;
                e.Cancel = true;
                Finish(DialogResult.Cancel);
            };
        }

        private void Finish(DialogResult result)
        {
            object choice = (ItemList.SelectedItem as ListEntry)?.Value;
            Hide();
            TileBrowser.OnClosed(result, choice);
        }

        /// <summary>Lists the series and the chosen series' tiles or tile sets again.</summary>
        public void Fill()
        {
            filling = true;
            try
            {
                SeriesList.Items.Clear();
                foreach (Series series in TileBrowser.AllSeries())
                    SeriesList.Items.Add(new ListEntry(series, (series.Brand?.Name + " / " + series.Name).Trim(' ', '/')));
                ShowSelection();
            }
            finally
            {
                filling = false;
            }
        }

        /// <summary>Shows the browser's selection: its series chosen on the left and its tile (or set) on the right.</summary>
        public void ShowSelection()
        {
            bool wasFilling = filling;
            filling = true;
            try
            {
                Series series = TileBrowser.SelectedSeries;
                SeriesList.SelectedItem = SeriesList.Items.Cast<ListEntry>().FirstOrDefault(e => series != null && ((Series)e.Value).SeriesID == series.SeriesID);
                ItemList.Items.Clear();
                if (TileBrowser.ViewMode == TBViewModes.Tilesets)
                {
                    var sets = series != null ? TilesetManager.Instance.GetTileSets(series, true) : TilesetManager.Instance.GetTileSets(true);
                    var selectedSet = TileBrowser.SelectedTileSet;
                    if (selectedSet != null && (sets == null || !sets.Contains(selectedSet)))
                        ItemList.Items.Add(new ListEntry(selectedSet, selectedSet.Name));
                    if (sets != null)
                        foreach (TileSet set in sets)
                            ItemList.Items.Add(new ListEntry(set, set.Name));
                    ItemList.SelectedItem = ItemList.Items.Cast<ListEntry>().FirstOrDefault(e => e.Value == selectedSet);
                    return;
                }
                Tile selected = TileBrowser.SelectedTile;
                var tiles = new List<Tile>();
                if (series != null)
                    tiles.AddRange(Get.TileDBManager.GetTiles(series).Cast<Tile>());
                int index = tiles.FindIndex(t => selected != null && t.TileID == selected.TileID);
                if (selected != null)
                {
                    // The selected tile itself stands in the list (it may come from a basket or a region).
                    if (index < 0)
                        tiles.Insert(0, selected);
                    else
                        tiles[index] = selected;
                }
                foreach (Tile tile in tiles)
                    ItemList.Items.Add(new ListEntry(tile, TileBrowser.TextOf(tile)));
                ItemList.SelectedItem = ItemList.Items.Cast<ListEntry>().FirstOrDefault(e => e.Value == selected);
            }
            finally
            {
                filling = wasFilling;
            }
        }
    }
}
