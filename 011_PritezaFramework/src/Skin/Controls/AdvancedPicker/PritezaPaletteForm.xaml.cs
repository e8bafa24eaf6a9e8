/*
 * Shows palette colour ranges as one ListBox per range and reports the chosen colour together with
 * its similar-colour matches. ShowPalette marks which colours are usable, builds the lists, then
 * starts a background task. That task flags the colours found among the dominant colours of the
 * selected tiles. The shared CancellationTokenSource lets a newer ShowPalette call, or
 * ClosePalette, stop a running scan. Selecting a colour looks up similar colours through
 * PritezaPaletteHelper and raises OnSelectColorEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;
using Priteza.Utils.WPF;

namespace Priteza.Framework.Skin.Controls.AdvancedPicker
{
    public partial class PritezaPaletteForm
    {
        /// <summary>
        /// Passed in once and reused by every ShowPalette call; their colour objects are updated in
        /// place rather than recreated.
        /// </summary>
        private readonly List<PaletteXaml> m_Ranges;
        /// <summary>
        /// Loaded once here and assigned to every colour as its ImageCurrent.
        /// </summary>
        private readonly ImageSource m_ImageSourceChecked;
        private TileDBManager TileDBManager => Get.TileDBManager;
        public event SelectedColorDelegate OnSelectColorEvent;
        /// <summary>
        /// Overwritten for each range, so after ShowPalette it refers to the last list built.
        /// </summary>
        private ListBox paletteListBox;

        public PritezaPaletteForm(List<PaletteXaml> ranges)
        {
            this.InitializeComponent();

            m_Ranges = ranges;
            m_ImageSourceChecked = WpfImageUtils.ToImageSource(Priteza.Framework.Get.SkinManager.GetImageById(@"TileDBBrowser\Checkbox.png"));
        }

        public void ShowPalette(List<int> paletteColors, TileCollection selTiles)
        {
            // Earlier lists are removed first, so a repeated call does not stack a second set.
            this.PalettePanel.Children.Clear();
            
            foreach (PaletteXaml paletteXaml in this.m_Ranges)
            {
                foreach (PaletteColorXaml color in paletteXaml)
                {
                    // IDs are converted to int to match paletteColors. Convert.ToInt32 throws
                    // OverflowException for an ID above int.MaxValue.
                    color.IsUsable = paletteColors.Contains(Convert.ToInt32(color.PaletteColorID));
                    // Cleared here and set again later by ChangeCurrentTileColors on the
                    // background task.
                    color.IsCurrent = false;
                    color.ImageCurrent = m_ImageSourceChecked;
                }

                this.paletteListBox = new ListBox
                {
                    ItemTemplate = (DataTemplate) this.Resources["m_paletteTemplate"],
                    ItemsSource = paletteXaml,
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    Background = new SolidColorBrush(Colors.Transparent),
                    BorderThickness = new Thickness(0),
                    BorderBrush = new SolidColorBrush(Colors.Transparent),
                    Template = (ControlTemplate) this.FindResource("ListViewNewTemplate")
                };
                this.paletteListBox.SelectionChanged += PaletteListBox_SelectionChanged;
                this.PalettePanel.Children.Add(this.paletteListBox);
            }
            // The previous token source is cancelled before a new one is made on each call; only
            // the newest can be cancelled by ClosePalette.
            this.TokenSource?.Cancel();
            this.TokenSource = new CancellationTokenSource();
            CancellationToken token = this.TokenSource.Token;
            // Passing the token to the Task constructor also keeps the task from running if the
            // token is cancelled before the task begins.
            Task tsk = new Task(() => this.ChangeCurrentTileColors(token, selTiles), this.TokenSource.Token);
            tsk.Start();
        }

        public CancellationTokenSource TokenSource { get; set; }

        private void PaletteListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems can be empty when a selection is cleared, so its count is checked before
            // indexing [0].
            PaletteColorXaml selItem = e.AddedItems.Count > 0 ? e.AddedItems[0] as PaletteColorXaml : null;

            if (selItem != null)
            {
                // ColorRgb is read as a packed ARGB int.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(selItem.ColorRgb);
                uint paletteID = selItem.PaletteColorID;
                List<TileSelectedColor> selectedColors = PritezaPaletteHelper.Instance.GetSimilarColors(selItem.PaletteColorID);

                OnSelectColorEvent?.Invoke(selectedColors, color, paletteID);
            }
        }

        private void PaletteForm_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Runs off the UI thread. It collects the dominant palette IDs of every selected tile,
        /// then sets IsCurrent on each colour whose ID is among them and clears it on the rest.
        /// Cancellation is checked before each tile and each colour, so a stopped scan can leave
        /// only some colours updated. Example: tiles whose dominant colours are 12 and 40 set
        /// IsCurrent on exactly those two IDs.
        /// </summary>
        public void ChangeCurrentTileColors(CancellationToken token, TileCollection selTiles)
        {
            if (token.IsCancellationRequested)
                return;

            List<uint> currColors = new List<uint>();
            foreach (Priteza.Datamodel.Tiles.Tile tile in selTiles)
            {
                if (token.IsCancellationRequested)
                    return;

                currColors.AddRange(Get.TileDBManager.GetTileDominantColors(tile.TileID).Select(c => c.PritezaPaletteID));
            }


            foreach (PaletteXaml paletteXaml in this.m_Ranges)
            {
                foreach (PaletteColorXaml color in paletteXaml)
                {
                    if (token.IsCancellationRequested)
                        return;

                    if (currColors.Contains(color.PaletteColorID))
                        color.IsCurrent = true;
                    else if (color.IsCurrent)
                        color.IsCurrent = false;
                }
            }
        }

        /// <summary>
        /// Expects ShowPalette to have created TokenSource. It cancels any running scan, then
        /// clears the IsCurrent flag on every colour.
        /// </summary>
        public void ClosePalette()
        {
            this.TokenSource.Cancel();
            foreach (PaletteXaml paletteXaml in this.m_Ranges)
            {
                foreach (PaletteColorXaml color in paletteXaml)
                {
                    color.IsCurrent = false;
                }
            }
        }
    }
}
