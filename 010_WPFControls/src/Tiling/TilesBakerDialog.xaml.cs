/*
 * A dialog that collects tile-baking settings and starts the baking operation. OK parses the DPI
 * and chamfer fields and builds RegionMaterialParameters from them, the 3D check box and six
 * colour swatches. It then exposes these through MaterialParameters and runs the named operation
 * with them. OK and Cancel both hide the window rather than close it, and the Loaded handler
 * clears MaterialParameters. Clicking a swatch opens a colour picker that replaces the swatch's
 * brush.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls.ColorPickerDialog;
using Priteza.Framework.UI;
using MessageBox = System.Windows.MessageBox;
using Color = System.Drawing.Color;
using Brush = System.Windows.Media.Brush;

namespace WPFControls.Tiling
{
    public partial class TilesBakerDialog : Window
    {
        #region << Public Methods >>
        /// <summary>
        /// ctor
        /// </summary>
        public TilesBakerDialog ()
        {
            this.InitializeComponent();
        }
        #endregion

        #region << Public Properties >>

        /// <summary>
        /// Material parameters
        /// </summary>
        public RegionMaterialParameters MaterialParameters { get; private set; }

        #endregion

        #region << Private Event Handlers >>
        private void OnOkButton_Click(object sender, RoutedEventArgs e)
        {
            var success = true;
            float dpi;
            // The non-short-circuit & makes both fields parse even if the first fails. Parsing
            // follows the current culture, so the accepted decimal separator depends on the
            // locale.
            success = success & float.TryParse(this.m_textBoxDPI.Text, out dpi);
            double chamferValue;
            success = success & double.TryParse(this.m_textBoxChamferValue.Text, out chamferValue);

            if (!success)
            {
                // On bad input the dialog stays open and MaterialParameters keeps its previous
                // value.
                PritezaMessageBox.Show("Wrong parameters specified", PritezaMessageBoxTypes.Warning);
                return;
            }

            // IsChecked is nullable, so an indeterminate check box counts as unchecked.
            this.MaterialParameters = new RegionMaterialParameters(
                this.m_checkBox3DTiles.IsChecked == true,
                dpi,
                chamferValue)
            {
                NormalMapJointColor = ToDrawingColor(this.m_borderNormalMapJoint.Background),
                NormalMapForegroundColor = ToDrawingColor(this.m_borderNormalMapForeground.Background),
                HeightMapJointColor = ToDrawingColor(this.m_borderHeightMapJoint.Background),
                HeightMapForegroundColor = ToDrawingColor(this.m_borderHeightMapForeground.Background),
                SpecularMapJointColor = ToDrawingColor(this.m_borderSpecularMapJoint.Background),
                SpecularMapForegroundColor = ToDrawingColor(this.m_borderSpecularMapForeground.Background)
            };

            // The operation is addressed by its name string and receives the parameters as its
            // argument.
            Get.OperationManager.Execute("RegionMaterialHelper::PerformBakingOfTiles()", this.MaterialParameters);
            // Hidden, not closed, so the same window instance can be shown again with the entered
            // values.
            this.Hide();
        }

        /// <summary>
        /// Converts color from WPF color to System.Drawing.Color
        /// </summary>
        private static Color ToDrawingColor(Brush background)
        {
            // Only a solid brush carries a single colour; any other brush, or null, maps to black.
            var color = background as System.Windows.Media.SolidColorBrush;
            if (color != null)
            {
                return Color.FromArgb(color.Color.A, color.Color.R, color.Color.G, color.Color.B);
            }
            return Color.Black;
        }

        private void OnCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void TilesBakerDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Cleared on load, so MaterialParameters stays null unless OK succeeds afterwards.
            this.MaterialParameters = null;
        }

        private void OnBorderNormalMapJoint_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The border comes from sender rather than a named field, so the handler fits any
            // swatch it is attached to.
            var border = sender as Border;
            var color = border.Background as System.Windows.Media.SolidColorBrush;
            // A non-solid background opens no picker.
            if (color != null)
            {
                var selectedColor = Color.FromArgb(color.Color.A, color.Color.R, color.Color.G, color.Color.B);
                using (ColorPickerDlg colorPicker = new ColorPickerDlg() {SelectedColor = selectedColor})
                {
                    // This is a WinForms dialog: cancelling leaves the swatch unchanged, and the
                    // using block disposes the picker either way.
                    if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        border.Background = new System.Windows.Media.SolidColorBrush(
                            System.Windows.Media.Color.FromArgb(
                                colorPicker.SelectedColor.A,
                                colorPicker.SelectedColor.R,
                                colorPicker.SelectedColor.G,
                                colorPicker.SelectedColor.B));
                    }
                }
            }
        }
        #endregion
    }
}
