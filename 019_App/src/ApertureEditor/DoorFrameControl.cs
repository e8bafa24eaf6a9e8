/*
 * Edits the frame, platband and sill of a door aperture. On Load, the frame and platband sections
 * are shown or hidden, then Reset copies each element's values into the controls. While Reset
 * runs, UpdatingControls is set so the size handlers skip writing back. User edits are written to
 * the first element of each type, looked up again on every access, and each is followed by
 * NotifyPropertiesChanged. The material and shape pickers open dialogs that report back through
 * callbacks, which apply the choice and refresh the matching thumbnail.
 */
namespace ApertureEditor {
    using System;
    using Priteza.Framework.Skin.Controls;
    using System.Drawing;
    using Priteza.Datamodel.Architect.Apertures;
    using App.Apertures;
    using Priteza.LevelEditor;
    using Priteza.Datamodel.Architect.Apertures.Elements;
    using Priteza.Datamodel.Materials;
    using System.Windows.Forms;
    using ApertureControls;
    using ApertureMaterialTools;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Document;
    using Priteza.Framework.Util;
    using static Priteza.Framework.Unit;
    using Priteza.Geom2D.Shapes;
    using System.Collections.Generic;
    using System.Linq;


    public partial class DoorFrameControl {
        /// <summary>
        /// Line width of the pen used for generated platband profile thumbnails.
        /// </summary>
        public const float PenWidth = 2f;
        public const int ThumbnailSize = 100;
        public DoorFrameControl(DoorAperture aperture)
            : base(aperture) {
            // InitializeComponent must run before ApplySkin, because ApplySkin sets cursors on the
            // picture boxes created there.
            InitializeComponent();
            ApplySkin();
            // Visibility and values are applied on Load rather than here, so FrameEnabled and
            // PlatbandEnabled can still be set after construction.
            base.Load += new EventHandler(DoorFrameControl_Load);
            // ApplySkin reruns on every theme change so the cursors and schematic follow the new
            // skin. The handler is removed when the control is disposed.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Disposed += delegate(object sender, EventArgs e)
            {
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            };
        }
        private void SkinManager_SkinThemeChanged(object sender, EventArgs e) {
            ApplySkin();
        }
        private void ApplySkin() {
            // All four clickable thumbnails get the same skin cursor, replacing the Hand cursor
            // set in the designer.
            frameMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            platbandMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            platbandShapePictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            sillMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");

            // For this door type, the method returns before the schematic image is assigned, so
            // the schematic keeps its previous image or none.
            if(Aperture is Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.HiddenDoor) { return; }

            schematicPictureBox.Image = Priteza.Framework.Get.SkinManager.GetImageById("Apertures\\StandardDoorFrameSchematic.png");
        }
        /// <summary>
        /// Read only in DoorFrameControl_Load, so a change made after Load does not show or hide
        /// the frame panel.
        /// </summary>
        public bool FrameEnabled {
            get {
                return frameEnabled;
            }

            set {
                frameEnabled = value;
            }
        }
        /// <summary>
        /// Like FrameEnabled, this is read only on Load and controls whether the platband group box
        /// is visible.
        /// </summary>
        public bool PlatbandEnabled {
            get {
                return platbandEnabled;
            }

            set {
                platbandEnabled = value;
            }
        }
        /// <summary>
        /// Both default to true, so every section is visible unless a caller turns one off before
        /// Load.
        /// </summary>
        private bool frameEnabled = true;
        private bool platbandEnabled = true;

        /// <summary>
        /// Returns the first DoorFrame of the aperture, or null when it has none. Each read queries
        /// the aperture again, so handlers that use it several times query it several times.
        /// </summary>
        private DoorFrame FrameElement {
            get {
                List<DoorFrame> list = Aperture.GetElementsOfType<DoorFrame>();
                if(list.Count > 0) { return list[0]; }

                return null;
            }
        }
        private Platband PlatbandElement {
            get {
                List<Platband> list = Aperture.GetElementsOfType<Platband>();
                if(list.Count > 0) { return list[0]; }

                return null;
            }
        }
        /// <summary>
        /// Same lookup as FrameElement, written with FirstOrDefault. It is null when the door has
        /// no sill.
        /// </summary>
        private DoorSill SillElement {
            get {
                return Aperture.GetElementsOfType<DoorSill>().FirstOrDefault();
            }
        }
        private void UpdateMaterialImage(DoorSill sill) {
            // The preview is rendered at the picture box's current size. When there is no
            // material, the shared NAImage is shown instead.
            sillMaterialPictureBox.Image = sill.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(sill.Material, sillMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private void UpdateShapeImage(Platband platband) {
            // With no profile file name, the thumbnail is drawn from the in-memory ProfileShape at
            // 100 pixels, in PenColor on the control's background. If ProfileShape is also null,
            // NAImage is shown.
            if(string.IsNullOrEmpty(platband.ProfileFileName)) {
                //  not any platband loaded
                SolidBrush brush = new SolidBrush(BackColor);
                Pen pen = new Pen(DoorFrameControl.PenColor, PenWidth);

                platbandShapePictureBox.Image = platband.ProfileShape != null ? ImageUtil.GenerateProfileShapeThumbnail(platband.ProfileShape, 100, pen, brush) : TextureImageManager.NAImage;
                return;
            }

            // With a file name, the matching jpg preview is scaled to fit the picture box, and
            // BackColor fills the space around it.
            platbandShapePictureBox.Image = ImageUtil.FitImageToScale(LoadPlatbandImage(platband), platbandShapePictureBox.Size, BackColor, true);
        }
        private void UpdateMaterialImage(Platband platband) {
            platbandMaterialPictureBox.Image = platband.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(platband.Material, platbandMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private void UpdateMaterialImage(DoorFrame frame) {
            frameMaterialPictureBox.Image = frame.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(frame.Material, frameMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private Image LoadPlatbandImage(Platband platband) {
            // The last 8 characters of the profile name are dropped and "jpg" is added. For
            // example, "ogee.platband" becomes "ogee.jpg", looked up under
            // PlatbandShapesPath\Default. The path is built before the try, so only Image.FromFile
            // failures are reported and fall back to NAImage.
            string text = Priteza.Framework.Get.PritezaSettings.PlatbandShapesPath + "\\Default\\" + platband.ProfileFileName.Substring(0, platband.ProfileFileName.Length - 8) + "jpg";
            Image image = null;
            try {
                image = Image.FromFile(text);
            }
            catch(Exception ex) {
                ErrorManager.Report("PlatbandControl::LoadPlatbandImage", ex);
            }
            if(image == null) {
                return TextureImageManager.NAImage;
            }
            return image;
        }
        private void PlatbandShapePictureBox_Click(object sender, EventArgs e) {
            // ShapeKind is set before the dialog opens so it offers platband shapes. The result is
            // read in PlatbandShapeDialog_Closed, not here.
            ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Platband;
            ViewInstances.DataSourceInstance.ShowDialog(new EventHandler(PlatbandShapeDialog_Closed));
        }

        /// <summary>
        /// Returns null after reporting any load error, and callers treat null as "keep the current
        /// shape".
        /// </summary>
        private static Area LoadPlatbandShape(string fileName) {
            Area area = null;
            try {
                area = AreaLoader.LoadArea(fileName);
            }
            catch(Exception ex) {
                ErrorManager.Report("PlatbandControl::LoadPlatbandShape", ex);
            }
            return area;
        }
        /// <summary>
        /// A door type without frame or platband (see FrameEnabled, PlatbandEnabled) hides their
        /// parts; the values are then filled in.
        /// </summary>
        private void DoorFrameControl_Load(object sender, EventArgs e) {
            framePanel.Visible = FrameEnabled;
            platbandGroupBox.Visible = PlatbandEnabled;
            // Visibility is applied first, and then the values are loaded.
            Reset();
        }

        /// <summary>
        /// Fills the controls with the values of the first frame, platband and sill; a part the
        /// door lacks keeps its controls as they are.
        /// </summary>
        public override void Reset() {
            try {
                // The ValueChanged handlers return early while the values are loaded.
                UpdatingControls = true;
                // Each element is read once into a local, so the checks and assignments below use
                // the same instance.
                DoorFrame frame = FrameElement;
                if(frame != null) {
                    frameEnabledCheckBox.Checked = frame.Enabled;
                    frameWidthNumeric.SetValue(frame.Width);
                    UpdateMaterialImage(frame);
                }
                Platband platband = PlatbandElement;
                if(platband != null) {
                    platbandEnabledCheckBox.Checked = platband.Enabled;
                    // SetValue is used here, and the ValueChanged handlers check UpdatingControls,
                    // so these loads are not written back to the elements.
                    platbandWidthNumeric.SetValue(platband.Width);
                    platbandThicknessNumeric.SetValue(platband.Thickness);
                    UpdateMaterialImage(platband);
                    UpdateShapeImage(platband);
                }
                DoorSill sill = SillElement;
                if(sill != null) {
                    sillEnabledCheckBox.Checked = sill.Enabled;
                    sillHeightNumeric.SetValue(sill.Height);
                    UpdateMaterialImage(sill);
                }
            }
            finally {
                // The finally clause clears the flag even if a lookup or image load throws, so
                // later user edits are not silently ignored.
                UpdatingControls = false;
            }
        }

        // The check boxes are wired to Click, so they run on user clicks only.
        private void FrameEnabledCheckBox_Click(object sender, EventArgs e) {
            // When the door has no frame, the click only raises NotifyPropertiesChanged, and the
            // check box keeps its new state without any element behind it.
            FrameElement?.SetEnabled(frameEnabledCheckBox.Checked, true);
            NotifyPropertiesChanged();
        }

        private void PlatbandEnabledCheckBox_Click(object sender, EventArgs e) {
            PlatbandElement?.SetEnabled(platbandEnabledCheckBox.Checked, true);
            NotifyPropertiesChanged();
        }

        private void SillEnabledCheckBox_Click(object sender, EventArgs e) {
            SillElement?.SetEnabled(sillEnabledCheckBox.Checked, true);
            NotifyPropertiesChanged();
        }

        private void FrameWidth_ValueChanged(object sender, EventArgs e) {
            // Ignored while Reset is loading values, or when there is no frame to write to.
            if(UpdatingControls || FrameElement == null) { return; }
            FrameElement.Width = frameWidthNumeric.GetValue();
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// Width and thickness share this handler; both are written on each change.
        /// </summary>
        private void PlatbandSize_ValueChanged(object sender, EventArgs e) {
            // Both values are read from their controls at once, so a change to either field also
            // rewrites the other with its current control value.
            if(UpdatingControls || PlatbandElement == null) { return; }
            PlatbandElement.Width = platbandWidthNumeric.GetValue();
            PlatbandElement.Thickness = platbandThicknessNumeric.GetValue();
            NotifyPropertiesChanged();
        }

        private void SillHeight_ValueChanged(object sender, EventArgs e) {
            // Same guard as the frame width: nothing is written during Reset or when the door has
            // no sill.
            if(UpdatingControls || SillElement == null) { return; }
            SillElement.Height = sillHeightNumeric.GetValue();
            NotifyPropertiesChanged();
        }

        private void FrameMaterialPictureBox_Click(object sender, EventArgs e) {
            // The browser opens on the element's current material, or on none when the frame is
            // missing, and is limited to the wood category. The choice arrives in
            // OnFrameMaterialSelected.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnFrameMaterialSelected, FrameElement?.Material, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory());
        }

        private void PlatbandMaterialPictureBox_Click(object sender, EventArgs e) {
            // Same as the frame picker, but for the platband, with the result handled in
            // OnPlatbandMaterialSelected.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnPlatbandMaterialSelected, PlatbandElement?.Material, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory());
        }

        private void SillMaterialPictureBox_Click(object sender, EventArgs e) {
            // Same as the frame picker, but for the sill, with the result handled in
            // OnSillMaterialSelected.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnSillMaterialSelected, SillElement?.Material, Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory());
        }

        // A null result means the browser gave no material: nothing changes.
        private void OnFrameMaterialSelected(object sender, EventArgs e) {
            Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if(material == null || FrameElement == null) { return; }
            // The element is changed before the thumbnail is refreshed, so the preview shows the
            // new material.
            FrameElement.Material = material;
            UpdateMaterialImage(FrameElement);
            NotifyPropertiesChanged();
        }

        private void OnPlatbandMaterialSelected(object sender, EventArgs e) {
            Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if(material == null || PlatbandElement == null) { return; }
            PlatbandElement.Material = material;
            UpdateMaterialImage(PlatbandElement);
            NotifyPropertiesChanged();
        }

        private void OnSillMaterialSelected(object sender, EventArgs e) {
            Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
            if(material == null || SillElement == null) { return; }
            SillElement.Material = material;
            UpdateMaterialImage(SillElement);
            NotifyPropertiesChanged();
        }

        /// <summary>
        /// The chosen "name.jpg" names the platband profile "name.platband"; an empty path means
        /// the dialog was cancelled, and a shape that fails to load changes nothing.
        /// </summary>
        private void PlatbandShapeDialog_Closed(object sender, EventArgs e) {
            string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
            if(string.IsNullOrEmpty(fileName) || PlatbandElement == null) { return; }
            // The chosen path must end in "jpg". For example, "...\Default\ogee.jpg" loses 3
            // characters and becomes "...\Default\ogee.platband".
            string areaName = fileName.Substring(0, fileName.Length - 3) + "platband";
            Area shape = LoadPlatbandShape(areaName);
            if(shape == null) { return; }
            // The shape and the name are stored only after a successful load. Only the file name
            // is kept, so LoadPlatbandImage later rebuilds the path under the Default folder.
            PlatbandElement.ProfileShape = shape;
            PlatbandElement.ProfileFileName = System.IO.Path.GetFileName(areaName);
            // ProfileFileName is now non-empty, so UpdateShapeImage takes the jpg branch rather
            // than drawing the shape.
            UpdateShapeImage(PlatbandElement);
            NotifyPropertiesChanged();
        }

        protected override void ApplyTranslations() {
            frameEnabledCheckBox.Text = LevelStrings.ENABLE;
            // The translated texts replace the designer's English captions. The letters A, B and C
            // are added after the translated width and thickness names.
            widthLabel.Text = string.Format("{0} (A)", LevelStrings.DOOR_FRAME_CONTROL_FRAME_WIDTH);
            materialLabel.Text = LevelStrings.MATERIAL;
            platbandGroupBox.Text = LevelStrings.PLATBAND_CONTROL;
            platbandEnabledCheckBox.Text = LevelStrings.ENABLE;
            platbandWidthLabel.Text = string.Format("{0} (B)", LevelStrings.APERTURE_CONTROL_WIDTH);
            thicknessLabel.Text = string.Format("{0} (C)", LevelStrings.APERTURE_CONTROL_THICKNESS);
            platbandMaterialLabel.Text = LevelStrings.MATERIAL;
            shapeLabel.Text = LevelStrings.APERTURE_CONTROL_SHAPE;
            sillGroupBox.Text = LevelStrings.SILL_CONTROL;
            sillEnabledCheckBox.Text = LevelStrings.ENABLE;
            sillHeightLabel.Text = LevelStrings.SILL_CONTROL_HEIGHT;
            sillMaterialLabel.Text = LevelStrings.MATERIAL;
        }
    }
}
