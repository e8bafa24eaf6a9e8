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
        public const float PenWidth = 2f;
        public const int ThumbnailSize = 100;
        public DoorFrameControl(DoorAperture aperture)
            : base(aperture) {
            InitializeComponent();
            ApplySkin();
            base.Load += new EventHandler(DoorFrameControl_Load);
            // ApplySkin reruns on every theme change so the cursors and schematic follow the new
            // skin. The handler is anonymous, so it can never be unsubscribed.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += delegate(object sender, EventArgs e)
            {
                ApplySkin();
            };
        }
        private void ApplySkin() {
            frameMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            platbandMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            platbandShapePictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            sillMaterialPictureBox.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");

            // Hidden doors keep no schematic image; the cursor updates above still apply to them.
            if(Aperture is HiddenDoor) { return; }

            schematicPictureBox.Image = Priteza.Framework.Get.SkinManager.GetImageById("Apertures\\StandardDoorFrameSchematic.png");
        }
        public bool FrameEnabled {
            get {
                return frameEnabled;
            }

            set {
                frameEnabled = value;
            }
        }
        public bool PlatbandEnabled {
            get {
                return platbandEnabled;
            }

            set {
                platbandEnabled = value;
            }
        }
        private bool frameEnabled = true;
        private bool platbandEnabled = true;

        /// <summary>
        /// Only the first DoorFrame element is edited; returns null when the aperture has none, so
        /// callers must check.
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
        /// Same first-or-null rule as FrameElement, for the sill.
        /// </summary>
        private DoorSill SillElement {
            get {
                return Aperture.GetElementsOfType<DoorSill>().FirstOrDefault();
            }
        }
        private void UpdateMaterialImage(DoorSill sill) {
            // Falls back to the shared not-available image when no material is set; the preview is
            // sized to the picture box.
            sillMaterialPictureBox.Image = sill.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(sill.Material, sillMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private void UpdateShapeImage(Platband platband) {
            // With no profile file the thumbnail is drawn from the in-memory ProfileShape instead;
            // the brush fills with this control's BackColor so the thumbnail blends with the
            // panel.
            if(string.IsNullOrEmpty(platband.ProfileFileName)) {
                //  not any platband loaded
                SolidBrush brush = new SolidBrush(BackColor);
                Pen pen = new Pen(DoorFrameControl.PenColor, PenWidth);

                platbandShapePictureBox.Image = platband.ProfileShape != null ? ImageUtil.GenerateProfileShapeThumbnail(platband.ProfileShape, 100, pen, brush) : TextureImageManager.NAImage;
                return;
            }

            // Scales the loaded preview into the picture box size, padding with BackColor.
            platbandShapePictureBox.Image = ImageUtil.FitImageToScale(LoadPlatbandImage(platband), platbandShapePictureBox.Size, BackColor, true);
        }
        private void UpdateMaterialImage(Platband platband) {
            platbandMaterialPictureBox.Image = platband.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(platband.Material, platbandMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private void UpdateMaterialImage(DoorFrame frame) {
            frameMaterialPictureBox.Image = frame.Material != null ? ApertureMaterialHelper.GetMaterialPreviewImage(frame.Material, frameMaterialPictureBox.Size) : TextureImageManager.NAImage;
        }

        private Image LoadPlatbandImage(Platband platband) {
            // Builds the preview path from the profile file name by dropping its last 8 characters
            // and appending "jpg", under the Default folder of the platband shapes path. Names
            // shorter than 8 characters make Substring throw outside the try block.
            string text = Priteza.Framework.Get.PritezaSettings.PlatbandShapesPath + "\\Default\\" + platband.ProfileFileName.Substring(0, platband.ProfileFileName.Length - 8) + "jpg";
            Image image = null;
            try {
                image = Image.FromFile(text);
            }
            catch(Exception ex) {
                ErrorManager.Report("PlatbandControl::LoadPlatbandImage", ex);
            }
            // Image.FromFile failures are reported and fall through here, so callers always get an
            // image, never null.
            if(image == null) {
                return TextureImageManager.NAImage;
            }
            return image;
        }
        private void PlatbandShapePictureBox_Click(object sender, EventArgs e) {
            // Switches the shared data source view to materials before opening it;
            // PlatbandShapeDialog_Closed receives the result.
            ViewInstances.DataSourceInstance.ViewMode = ViewMode2.Materials;
            ViewInstances.DataSourceInstance.ShowDialog(new EventHandler(PlatbandShapeDialog_Closed));
        }

        private static Area LoadPlatbandShape(string fileName) {
            Area area = null;
            try {
                area = AreaLoader.LoadArea(fileName);
            }
            catch(Exception ex) {
                ErrorManager.Report("PlatbandControl::LoadPlatbandShape", ex);
            }
            // Returns null when loading fails; the error is reported rather than thrown.
            return area;
        }
        protected override void ApplyTranslations() {
            frameEnabledCheckBox.Text = LevelStrings.ENABLE;
            // The letters A, B and C in these labels tie each field to the marks on the schematic
            // image.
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
