/*
 * Shows the sanitary layout options as checkboxes, which choose the objects to place, and
 * clickable borders, which choose each object's mural or shower variant; the selected border of
 * each group gets the selected style. InitControl copies the current state of
 * SaniSelector.LayoutManager and ConfiguratorCurrentSelectionManager into the controls. While it
 * does so, the initialized flag makes the change handlers ignore the checkbox events it causes.
 * User clicks and checkbox changes write back to those managers, then restyle or re-enable the
 * borders, run the save-layout operation and raise UpdateLayouts. Images and labels are loaded on
 * their own by InitSkinResources and InitTexts.
 */
using System;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Utils.WPF;
using System.Windows;
using System.Windows.Controls;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    /// <summary>
    /// Interaction logic for LayoutOptionControl.xaml
    /// </summary>
    public partial class LayoutOptionControl
    {
        /// <summary>
        /// Style for unselected borders; it is also compared by reference in BorderMouseDown to
        /// tell whether a border is already selected.
        /// </summary>
        private Style borderStyle;

        private Style selectedBorderStyle;

        public LayoutOptionControl()
        {
            InitializeComponent();

            // Looked up after InitializeComponent so the resources declared in the XAML exist; "as
            // Style" gives null if the resource is some other type.
            borderStyle = FindResource("BorderStyle") as Style;
            selectedBorderStyle = FindResource("SelectedBorderStyle") as Style;
        }

        /// <summary>
        /// Starts true, so user events work even before InitControl runs. It is false only inside
        /// InitControl, where setting IsChecked in code would otherwise call
        /// ObjectPlacementTypeChanged, write the same values back and trigger a layout update.
        /// </summary>
        private bool initialized = true;
        /// <summary>
        /// Raised after every accepted user change, once the save-layout operation has run.
        /// </summary>
        public event EventHandler UpdateLayouts;
        public event EventHandler UpdateShowerControl;
        public event EventHandler UpdateFurnitureControl;
        /// <summary>
        /// Sets the checkboxes with the guard off, then styles and enables the borders from the
        /// same manager state. It raises no event and saves nothing.
        /// </summary>
        public void InitControl()
        {
            initialized = false;

            cbWC.IsChecked = SaniSelector.LayoutManager.PlaceWC;
            cbBidet.IsChecked = SaniSelector.LayoutManager.PlaceBidet;
            cbBathTub.IsChecked = SaniSelector.LayoutManager.PlaceBathTub;
            cbWashBasin.IsChecked = SaniSelector.LayoutManager.PlaceWashBasin;
            cbShower.IsChecked = SaniSelector.LayoutManager.PlaceShower;
            cbRadiator.IsChecked = SaniSelector.LayoutManager.PlaceRadiator;
            cbFurniture.IsChecked = ConfiguratorCurrentSelectionManager.IsEnabledFurniture;

            SetSelectionControls();
            SetCheckBoxesEnabled();

            initialized = true;
        }

        /// <summary>
        /// The bathtub choice is not stored anywhere; it is derived from the default mounting
        /// height of the bathtub in the combination set. It returns early and leaves both styles
        /// unchanged when there is no set or no initialized bathtub.
        /// </summary>
        public void SetBathtubButtonChecked()
        {
            SanitarySet set = SaniSelector.LayoutManager.GetSetForCombinations();
            if (set == null)
                return;

            var tub = set.GetObjectOfType(SanitarySubCategoryTypes.BATHTUB_FILLING_MIXER_SHOWER_CURTAIN);
            if (tub == null || !tub.IsInitialized())
                return;

            var tubHeight = tub.Height;
            var tubMountingHeight = tub.GetDefaultMountingHeight(tubHeight);

            // A strict comparison: a mounting height equal to ObjectMinMountingHeight counts as
            // Mural_Original, and only a greater one counts as Mural_Fixed.
            var wcType = tubMountingHeight > AutoLayoutParams.Instance.ObjectMinMountingHeight ?
                SaniMuralTypes.Mural_Fixed : SaniMuralTypes.Mural_Original;

            // Neither bathtub border has a branch in BorderMouseDown, so this computation alone
            // decides which one is marked.
            bathTubMural.Style = wcType == SaniMuralTypes.Mural_Fixed ? selectedBorderStyle : borderStyle;
            bathTubWithoutMural.Style = wcType == SaniMuralTypes.Mural_Original ? selectedBorderStyle : borderStyle;
        }

        /// <summary>
        /// Maps the clicked border to one value on the layout manager. A click on the border that
        /// already has the selected style returns before any save or event.
        /// </summary>
        private void BorderMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!initialized)
                return;

            var border = sender as Border;
            if (border == null)
                return;

            // A reference comparison against the cached style object, so it works only while the
            // borders are styled through SetSelectionControls.
            if (border.Style == selectedBorderStyle)
                return;

            if (border == wcOriginalMural)
            {
                SaniSelector.LayoutManager.MuralTypeWC = SaniMuralTypes.Mural_Original;
            }

            if (border == wcTryFixedMural)
            {
                SaniSelector.LayoutManager.MuralTypeWC = SaniMuralTypes.Mural_Try_Fixed;
            }

            if (border == wcDefaultMural)
            {
                SaniSelector.LayoutManager.MuralTypeWC = SaniMuralTypes.Default;
            }

            if (border == bidetOriginalMural)
            {
                SaniSelector.LayoutManager.MuralTypeBidet = SaniMuralTypes.Mural_Original;
            }

            if (border == bidetTryFixedMural)
            {
                SaniSelector.LayoutManager.MuralTypeBidet = SaniMuralTypes.Mural_Try_Fixed;
            }

            if (border == bidetDefaultMural)
            {
                SaniSelector.LayoutManager.MuralTypeBidet = SaniMuralTypes.Default;
            }

            if (border == washWithoutMural)
            {
                SaniSelector.LayoutManager.MuralTypeWashBasin = SaniMuralTypes.Mural_Original;
            }

            if (border == washBasinWithMural)
            {
                SaniSelector.LayoutManager.MuralTypeWashBasin = SaniMuralTypes.Mural_Try_Fixed;
            }

            // Shower type changes also notify the shower control, which the mural settings do not.
            if (border == showerWithoutDrain)
            {
                SaniSelector.LayoutManager.ShowerType = ShowerTypes.CLOSED_BATH;
                UpdateShowerControl?.Invoke(this, new EventArgs());
            }

            if (border == showerWithDrain)
            {
                SaniSelector.LayoutManager.ShowerType = ShowerTypes.SHOWER_TRAY;
                UpdateShowerControl?.Invoke(this, new EventArgs());
            }

            // Restyles every group from the manager state, which clears the selection on the
            // previously selected sibling.
            SetSelectionControls();

            OpUpdateLayouts();
        }

        /// <summary>
        /// Marks each border as selected only when the manager value matches its own value. Any
        /// value with no border of its own leaves the whole group unselected; for example, a wash
        /// basin set to Default leaves both wash basin borders plain.
        /// </summary>
        private void SetSelectionControls()
        {
            SetBathtubButtonChecked();

            wcOriginalMural.Style = SaniSelector.LayoutManager.MuralTypeWC == SaniMuralTypes.Mural_Original ? selectedBorderStyle : borderStyle;
            wcTryFixedMural.Style = SaniSelector.LayoutManager.MuralTypeWC == SaniMuralTypes.Mural_Try_Fixed ? selectedBorderStyle : borderStyle;
            wcDefaultMural.Style = SaniSelector.LayoutManager.MuralTypeWC == SaniMuralTypes.Default ? selectedBorderStyle : borderStyle;

            bidetOriginalMural.Style = SaniSelector.LayoutManager.MuralTypeBidet == SaniMuralTypes.Mural_Original ? selectedBorderStyle : borderStyle;
            bidetTryFixedMural.Style = SaniSelector.LayoutManager.MuralTypeBidet == SaniMuralTypes.Mural_Try_Fixed ? selectedBorderStyle : borderStyle;
            bidetDefaultMural.Style = SaniSelector.LayoutManager.MuralTypeBidet == SaniMuralTypes.Default ? selectedBorderStyle : borderStyle;

            washWithoutMural.Style = SaniSelector.LayoutManager.MuralTypeWashBasin == SaniMuralTypes.Mural_Original ? selectedBorderStyle : borderStyle;
            washBasinWithMural.Style = SaniSelector.LayoutManager.MuralTypeWashBasin == SaniMuralTypes.Mural_Try_Fixed ? selectedBorderStyle : borderStyle;

            showerWithoutDrain.Style = SaniSelector.LayoutManager.ShowerType == ShowerTypes.CLOSED_BATH ? selectedBorderStyle : borderStyle;
            showerWithDrain.Style = SaniSelector.LayoutManager.ShowerType == ShowerTypes.SHOWER_TRAY ? selectedBorderStyle : borderStyle;
        }

        public void InitSkinResources()
        {
            imageShowerDrain.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\showerTray.png"));
            imageShowerWithoutDrain.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\showerDrain.png"));
            imageRadiator.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\Radiator.png"));
            imageBathTubWithMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\BathtubWithMural.png"));
            imageBathTubWithoutMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\BathtubWithoutMural.png"));
            imageBidetBacksideMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\BidetBacksideMural.png"));
            imageBidetCornerMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\BidetCornerMural.png"));
            imageBidetWithoutMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\BidetWithoutMural.png"));
            imageWashBasinWithMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\WashbasinWithMural.png"));
            imageWashBasinWithoutMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\WashbasinWithoutMural.png"));
            imageWCBacksideMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\WCBacksideMural.png"));
            imageWCCornerMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\WCCornerMural.png"));
            imageWCWithoutMural.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\WCWithoutMural.png"));
            imageFurniture.Source = WpfImageUtils.ToImageSource(SkinManager.GetImageById("SanitaryAssistant\\Furniture.png"));
        }

        /// <summary>
        /// One handler for all placement checkboxes; it identifies the checkbox by reference and
        /// updates only the flag that belongs to it.
        /// </summary>
        private void ObjectPlacementTypeChanged(object sender, RoutedEventArgs e)
        {
            if (!initialized)
                return;

            var cb = sender as CheckBox;
            if (cb == null)
                return;

            // An indeterminate (null) checkbox state counts as placed.
            bool isChecked = cb.IsChecked ?? true;

            if (cb == cbWC)
            {
                SaniSelector.LayoutManager.PlaceWC = isChecked;
            }

            if (cb == cbBidet)
            {
                SaniSelector.LayoutManager.PlaceBidet = isChecked;
            }

            if (cb == cbBathTub)
            {
                SaniSelector.LayoutManager.PlaceBathTub = isChecked;
            }

            if (cb == cbWashBasin)
            {
                SaniSelector.LayoutManager.PlaceWashBasin = isChecked;
            }

            if (cb == cbShower)
            {
                SaniSelector.LayoutManager.PlaceShower = isChecked;
                // The shower and furniture checkboxes also raise their own events so that
                // dependent controls can refresh.
                UpdateShowerControl?.Invoke(this, new EventArgs());
            }

            if (cb == cbRadiator)
            {
                SaniSelector.LayoutManager.PlaceRadiator = isChecked;
            }

            if (cb == cbFurniture)
            {
                ConfiguratorCurrentSelectionManager.IsEnabledFurniture = isChecked;
                UpdateFurnitureControl?.Invoke(this, new EventArgs());
            }

            // Only the enabled state is refreshed here; the selection styles do not depend on
            // whether an object is placed.
            SetCheckBoxesEnabled();

            OpUpdateLayouts();
        }

        /// <summary>
        /// Enables an object's option borders only while that object is placed. A disabled WPF
        /// element receives no mouse input, so BorderMouseDown cannot change the settings of an
        /// object that is not placed.
        /// </summary>
        private void SetCheckBoxesEnabled()
        {
            this.wcOriginalMural.IsEnabled = SaniSelector.LayoutManager.PlaceWC;
            this.wcTryFixedMural.IsEnabled = SaniSelector.LayoutManager.PlaceWC;
            this.wcDefaultMural.IsEnabled = SaniSelector.LayoutManager.PlaceWC;

            this.bidetOriginalMural.IsEnabled = SaniSelector.LayoutManager.PlaceBidet;
            this.bidetTryFixedMural.IsEnabled = SaniSelector.LayoutManager.PlaceBidet;
            this.bidetDefaultMural.IsEnabled = SaniSelector.LayoutManager.PlaceBidet;

            this.bathTubWithoutMural.IsEnabled = SaniSelector.LayoutManager.PlaceBathTub;
            this.bathTubMural.IsEnabled = SaniSelector.LayoutManager.PlaceBathTub;

            this.washWithoutMural.IsEnabled = SaniSelector.LayoutManager.PlaceWashBasin;
            this.washBasinWithMural.IsEnabled = SaniSelector.LayoutManager.PlaceWashBasin;

            this.showerWithoutDrain.IsEnabled = SaniSelector.LayoutManager.PlaceShower;
            this.showerWithDrain.IsEnabled = SaniSelector.LayoutManager.PlaceShower;

            this.radiator.IsEnabled = SaniSelector.LayoutManager.PlaceRadiator;

            this.furniture.IsEnabled = ConfiguratorCurrentSelectionManager.IsEnabledFurniture;
        }

        /// <summary>
        /// Runs the named save operation through OperationManager before raising UpdateLayouts.
        /// </summary>
        private void OpUpdateLayouts()
        {
            OperationManager.Execute("void RoomEditor::SaveLayoutSettings()");
            UpdateLayouts?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Sets only the checkbox labels; the borders are shown by images loaded in
        /// InitSkinResources.
        /// </summary>
        internal void InitTexts()
        {
            cbBidet.Content = FrameworkStrings.OBJECT_TYPE_BIDET;
            cbRadiator.Content = FrameworkStrings.OBJECT_TYPE_RADIATOR;
            cbFurniture.Content = FrameworkStrings.FURNITURE;
            cbShower.Content = FrameworkStrings.OBJECT_TYPE_SHOWER;
            cbWashBasin.Content = FrameworkStrings.OBJECT_TYPE_WASHBASIN;
            cbBathTub.Content = FrameworkStrings.OBJECT_TYPE_BATHTUB;
            cbWC.Content = FrameworkStrings.OBJECT_TYPE_WC;
        }
    }
}
