/*
 * Lets the user choose a relief pattern and a color, then shows the tinted result as a preview.
 * Activate stores a folder name, lists that folder's JPEG reliefs and selects the first one.
 * Selecting a relief loads the XML palette with the same name and tries to select the color used
 * before the switch. A palette pick or a custom color sets Material and runs PreviewItemMaterial,
 * which tints the relief, builds details, embeds them in the image, shows it and raises
 * MaterialChanged. GetResultMaterial saves the preview as a JPEG in the project, and dragging the
 * preview with the left button hands its material to a drop target.
 */
namespace Priteza.Framework.Forms.MaterialAssistant
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using Priteza.Datamodel.Details;
    using Priteza.Datamodel.Materials;
    using Priteza.Framework;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Materials;
    using Priteza.Framework.Skin;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Graphics;
    using Priteza.Framework.Util;
    using Priteza.Framework.XmlSerializers;

    /// <summary>
    /// Plugs into its host through the Activate, Deactivate and GetResultMaterial overrides.
    /// </summary>
    public class MaterialAssistantControl : STSpecialControl
    {
        #region Constants

        /// <summary>
        /// Base name of the saved texture; when a file with this name already exists,
        /// GenerateMicroTexture asks FileNameGenerator for another name.
        /// </summary>
        private const string ResultFileName = "Material.jpg";

        #endregion

        #region Fields

        private IContainer components;

        /// <summary>
        /// Item name passed to Activate; the subfolder under the pattern folder that holds the
        /// relief JPEGs and their palette XML files.
        /// </summary>
        private string _folder;

        private string _textureFileName;

        private RegionMaterial _material;

        /// <summary>
        /// Rebuilt each time the preview image is set and cleared with it; this is the material
        /// that drag-and-drop carries.
        /// </summary>
        private RegionMaterial _previewMaterial;

        #endregion

        #region Constructors

        public MaterialAssistantControl()
        {
            InitializeComponent();

            m_imageView.MouseMove += OnImageViewMouseMove;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Ensures the skin is applied and SkinThemeChanged is subscribed only on the first OnLoad,
        /// so repeated loads add no duplicate handlers.
        /// </summary>
        private bool _isFirtTime = true;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!_isFirtTime)
            {
                return;
            }

            UpdateSkin();
            Get.SkinManager.SkinThemeChanged += SkinThemeChanged;
            _isFirtTime = false;
        }

        private void SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateSkin();
        }

        private void UpdateSkin()
        {
            m_imageView.BackColor = ColorSchema.ControlBackColor;
        }

        protected override void Initialization()
        {
            base.Initialization();

            m_labelCustomColor.Text = FrameworkStrings.CUSTOM_COLOR;
        }

        #endregion

        #region Properties

        public string Folder
        {
            get { return _folder; }
        }

        public string TextureFileName
        {
            get { return _textureFileName; }
        }

        private RegionMaterial Material
        {
            get { return _material; }
            set { _material = value; }
        }

        #endregion

        #region Public Methods

        public event EventHandler MaterialChanged;

        #endregion

        #region Private Methods

        private void SetTextureFileName(string value)
        {
            _textureFileName = value;
        }

        private void InitializeImageControl()
        {
            // The relief folder is the shared pattern directory plus the subfolder chosen in
            // Activate.
            var path = MaterialAssistant.PatternFolderAbsolutePath + "\\" + Folder;
            m_imageListViewReliefs.InitStandardImages();
            LoadReliefPatternImagesNames(path);
        }

        private void OnPaletteLoaded(string palettePath)
        {
            m_paletteControl.LoadPalette(palettePath);
        }

        /// <summary>
        /// Does nothing unless both a relief is selected and a material is set, so a palette pick
        /// made before any relief selection shows nothing.
        /// </summary>
        private void PreviewItemMaterial()
        {
            if (m_imageListViewReliefs.SelectedItem == null || Material == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // The item's Tag holds the full path of the relief JPEG, set in
                // LoadReliefPatternImagesNames; if the decode yields no Bitmap, the current
                // preview stays.
                var reliefImage = ImageUtil.DecodeVsJpeg((string)m_imageListViewReliefs.SelectedItem.Tag, true) as Bitmap;

                if (reliefImage == null)
                {
                    return;
                }

                var image = MaterialAssistant.GenerateTexture(reliefImage, Material.Diffuse);
                // Details are read from the relief image, so this must run before the relief is
                // disposed on the next line.
                var details = CalculateDetails(reliefImage, Material, m_paletteControl.Palette);

                reliefImage.Dispose();

                if (details != null)
                {
                    try
                    {
                        // A failure to embed details is only reported; the preview is still shown,
                        // without the embedded details.
                        MaterialDetailsSeriallizer.WriteMaterialDetails(image, details);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report(
                            "SpatulaTechnicDialog::GenerateSpatulaTechnicTexture",
                            "Failed to save details to texture",
                            ex);
                    }

                    // The details control is filled before SetPreviewImage because the
                    // PreviewImage setter reads its details to build _previewMaterial.
                    this.DetailsControl.SetMaterialDetails(details);
                }
                else
                {
                    this.DetailsControl.Clear();
                }

                SetPreviewImage(image);

                // Raised only after the new preview image and its material are in place.
                if (MaterialChanged != null)
                {
                    MaterialChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Combines the material's own details with the palette's manufacturer, then takes Series
        /// and Size from details embedded in the relief image. If reading them throws, it returns
        /// null and the caller clears the details control; if none are embedded, the other fields
        /// are still returned.
        /// </summary>
        private static MaterialDetails CalculateDetails(Image image, RegionMaterial material, MaterialPalette palette)
        {
            var details = new MaterialDetails
            {
                Name = material.Details.Name,
                OrderNumber = material.Details.OrderNumber,
                Manufacturer = palette.Manufacturer,
                Reflection = material.Details.Reflection,
                Price = material.Details.Price,
                Description = material.Details.Description
            };

            MaterialDetails texturedetails;

            try
            {
                texturedetails = MaterialDetailsSeriallizer.ReadMaterialDetails(image);
            }
            catch (Exception)
            {
                return null;
            }

            if (texturedetails != null)
            {
                // An empty series keeps the default value; a non-empty one is mapped to a
                // localized caption when it is one of the known names.
                if (texturedetails.Series != string.Empty)
                {
                    details.Series = TurnMeToProperCaption(texturedetails.Series);
                }

                details.Size = texturedetails.Size;
            }

            return details;
        }

        /// <summary>
        /// Disposes the Bitmap returned by the selected list item's GetImage before the new preview
        /// replaces the view's image.
        /// </summary>
        private void SetPreviewImage(Image image)
        {
            if (m_imageListViewReliefs.SelectedItem != null)
            {
                var preImage = m_imageListViewReliefs.SelectedItem.GetImage() as Bitmap;

                if (preImage != null)
                {
                    preImage.Dispose();
                }
            }

            this.PreviewImage = image;
        }

        /// <summary>
        /// Setting an image refreshes the view at once and builds the draggable material from the
        /// image and the current details; setting null clears that material.
        /// </summary>
        private Image PreviewImage
        {
            get { return m_imageView.Image; }

            set
            {
                m_imageView.Image = value;
                m_imageView.Refresh();
                if (value != null)
                {
                    _previewMaterial = MaterialConstructor.Create(value, DetailsControl.GetMaterialDetails());
                }
                else
                {
                    _previewMaterial = null;
                }
            }
        }

        /// <summary>
        /// Saves to &lt;project&gt;\Data\TextureImages\Material.jpg, or to a generated name if that
        /// file exists. Details are written into the image before the JPEG is saved. Only the bare
        /// file name is kept in TextureFileName and returned.
        /// </summary>
        private string GenerateMicroTexture(Image image)
        {
            var path = System.IO.Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Data\\TextureImages");

            path = System.IO.Path.Combine(path, ResultFileName);

            if (System.IO.File.Exists(path))
            {
                path = FileNameGenerator.GenerateNextFileName(path);
            }

            var details = DetailsControl.GetMaterialDetails();
            if (details != null)
            {
                MaterialDetailsSeriallizer.WriteMaterialDetails(image, details);
            }

            image.Save(path, ImageFormat.Jpeg);
            var result = System.IO.Path.GetFileName(path);
            SetTextureFileName(result);
            return result;
        }

        /// <summary>
        /// Picks the first relief after the list is loaded; an empty or null list leaves nothing
        /// selected.
        /// </summary>
        private void SelectDefaultRelief()
        {
            if (m_imageListViewReliefs.Items == null || m_imageListViewReliefs.Items.Count <= 0)
            {
                return;
            }

            m_imageListViewReliefs.Items[0].Selected = true;
            m_imageListViewReliefs.Refresh();
        }

        private void HandleMaterialSelected(RegionMaterial material)
        {
            Material = material;

            PreviewItemMaterial();
        }

        /// <summary>
        /// Reacts to a new relief: loads that relief's palette, then restores a palette color or
        /// previews the current material.
        /// </summary>
        private void xOnImageItemSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_imageListViewReliefs.SelectedItem == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // Taken before the palette is loaded so that it still holds the color in use
                // before the relief switch.
                var previousSelectedMaterial = Material;

               // The extension is stripped twice, so a name like "Stone.ico.jpg" becomes
               // "Stone.ico" and then "Stone", which names the palette file.
               string name = System.IO.Path.GetFileNameWithoutExtension(m_imageListViewReliefs.SelectedItem.ImageFileName);
                    name = System.IO.Path.GetFileNameWithoutExtension(name);

                var paletteFile =MaterialAssistant.PatternFolderAbsolutePath + "\\" + Folder + "\\" + name + ".xml";

                OnPaletteLoaded(paletteFile);

                // When nothing is selected in the palette, the preview is rebuilt here directly
                // with the unchanged Material.
                if (!SelectPreviousMaterial(previousSelectedMaterial))
                {
                    PreviewItemMaterial();
                }
            }
        }

        private bool SelectPreviousMaterial(RegionMaterial previousMaterial)
        {
            if (previousMaterial != null && previousMaterial.Diffuse == m_colorIndicator.Color)
            {
                // prevent to apply changes if user has made any changes in quick editor
                return false;
            }

            if (m_paletteControl.Palette != null && m_paletteControl.Palette.MaterialLines.Count > 0
                && m_paletteControl.Palette.MaterialLines[0].Materials.Count > 0)
            {
                if (previousMaterial != null)
                {
                    for (var i = 0; i < m_paletteControl.Palette.MaterialLines.Count; i++)
                    {
                        for (var j = 0; j < m_paletteControl.Palette.MaterialLines[i].Materials.Count; j++)
                        {
                            if (m_paletteControl.Palette.MaterialLines[i].Materials[j].Diffuse.Equals(previousMaterial.Diffuse))
                            {
                                m_paletteControl.SelectMaterial(i, j);
                                return true;
                            }
                        }
                    }
                }

                if (m_paletteControl.Palette.MaterialLines[0].Materials.Count > 1)
                {
                    m_paletteControl.SelectMaterial(0, 1);
                }
                else
                {
                    m_paletteControl.SelectMaterial(0, 0);
                }

                return true;
            }

            return false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The folder is stored before base.Activate runs. The result file name is reset, so an
        /// earlier result is not reported again, and the relief list is rebuilt for the new folder.
        /// </summary>
        public override void Activate(string itemName)
        {
            this._folder = itemName;

            base.Activate(itemName);
            this.SetTextureFileName(string.Empty);
            InitializeImageControl();
            SelectDefaultRelief();
        }

        public override void Deactivate()
        {
            // With Material cleared, the next relief selection has no previous color to restore,
            // so SelectPreviousMaterial falls back to the default palette position.
            Material = null;
        }

        /// <summary>
        /// Returns the saved file name, or null when there is no preview to save.
        /// </summary>
        public override string GetResultMaterial()
        {
            var image = PreviewImage;

            if (image != null)
            {
                string res = GenerateMicroTexture(image);
                return res;
            }

            return null;
        }
        
        /// <summary>
        /// A changed custom color replaces the palette material and rebuilds the preview.
        /// </summary>
        private void OnColorIndicatorColorChanged(object sender, EventArgs e)
        {
            FillUserMaterial();
            PreviewItemMaterial();
        }

        /// <summary>
        /// Focusing the indicator also switches to the custom color, even when it has not changed.
        /// </summary>
        private void OnColorIndicatorGotFocus(object sender, EventArgs e)
        {
            FillUserMaterial();
            PreviewItemMaterial();
        }

        /// <summary>
        /// Builds a material with only the indicator's diffuse color; its name is the localized
        /// custom-color text plus the color, such as "[Red]" or "[12,34,56]".
        /// </summary>
        private void FillUserMaterial()
        {
            Material = new RegionMaterial
            {
                Diffuse = m_colorIndicator.Color
            };

            Material.Details.Name = FrameworkStrings.CUSTOM_COLOR + " [" + NameColor(m_colorIndicator.Color) + "]";
        }

        /// <summary>
        /// Known colors use their name, for example Color.Red gives "Red"; any other color gives
        /// its RGB values, for example "12,34,56".
        /// </summary>
        private static string NameColor(Color color)
        {
            if (color.IsNamedColor)
            {
                return color.Name;
            }

            return string.Format("{0},{1},{2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// Thumbnails are the files whose names contain ".ico.jpg"; they are skipped as items. Each
        /// other JPEG gets ".ico" inserted before its last four characters, so "Wood float.jpg"
        /// pairs with "Wood float.ico.jpg" as its thumbnail. An error on one file is reported and
        /// only that file is skipped. An error listing the folder is reported and leaves the list
        /// empty.
        /// </summary>
        private void LoadReliefPatternImagesNames(string folder)
        {
            m_imageListViewReliefs.Clear();

            try
            {
                var files = System.IO.Directory.GetFiles(folder, "*.jpg");
                foreach (var file in files)
                {
                    try
                    {
                        if (file.Contains(".ico.jpg"))
                        {
                            continue;
                        }

                        var newFile = file.Insert(file.Length - 4, ".ico");

                        var iem = new ImageListViewItem(
                            TurnMeToProperCaption(System.IO.Path.GetFileNameWithoutExtension(file)), newFile);
                        iem.Tag = file;
                        m_imageListViewReliefs.Items.Add(iem);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report(
                            "MaterialAssistantControl::LoadReliefPatternImages",
                            "",
                            ex);
                    }
                }

                m_imageListViewReliefs.Refresh();
            }
            catch (Exception ex)
            {
                ErrorManager.Report(
                            "MaterialAssistantControl::LoadReliefPatternImages",
                            "",
                            ex);
            }
        }

        /// <summary>
        /// Matches a known English name without regard to case, using invariant uppercasing, and
        /// returns its localized caption; any other name is returned unchanged.
        /// </summary>
        private static string TurnMeToProperCaption(string value)
        {
            switch (value.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "DECORATIVE PAINT":
                    return ExtractDefaultValuePart(FrameworkStrings.VALVAREL_DECORATIVE_PAINT);
                case "HUMIDITY-CONTROL PLASTER":
                    return ExtractDefaultValuePart(FrameworkStrings.VALVAREL_HUMIDITY_CONTROL_PLASTER);
                case "GLAZING":
                    return ExtractDefaultValuePart(FrameworkStrings.VALVAREL_GLAZING);
                case "DECORATIVE STUCCO":
                    return ExtractDefaultValuePart(FrameworkStrings.VALVAREL_DECORATIVE_STUCCO);
                
                case "SPREADED WITH TROWEL":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_SPREADED_WITH_TROWEL);
                case "SYNTHETIC FLOAT":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_SYNTHETIC_FLOAT);
                case "WOOD FLOAT":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_WOOD_FLOAT);
                case "SPONGE BOARD":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_SPONGE_BOARD);
                case "BLOW WITH TROWEL":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_BLOW_WITH_TROWEL);
                case "STRUCTURED WITH BRUSH":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_STRUCTURED_WITH_BRUSH);
                case "ROUGH, SMOOTHED WITH TROWEL":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_ROUGH_SMOOTHED_WITH_TROWEL);
                case "OPEN STRUCTURE":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_OPEN_STRUCTURE);
                case "CLOSED STRUCTURE":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_CLOSED_STRUCTURE);
                case "REPEATEDLY SMOOTHED":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_REPEATEDLY_SMOOTHED);
                case "TRAVERTINE":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_TRAVERTINE);
                case "COLORED SAPONIFY":
                    return ExtractDefaultValuePart(FrameworkStrings.CYVALIO_COLORED_SAPONIFY);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Returns the trimmed text after the first colon, for example "KEY: Wood float" gives
        /// "Wood float"; text without a colon is returned whole.
        /// </summary>
        private static string ExtractDefaultValuePart(string str)
        {
            var index = str.IndexOf(":");

            if (index < 0)
            {
                return str;
            }

            return str.Substring(index + 1).Trim();
        }

        private void OnImageViewMouseMove(object sender, MouseEventArgs e)
        {
            // Tests the left-button bit, so a move with the left button held down together with
            // other buttons also starts a drag.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                StartDragDrop();
            }
        }

        /// <summary>
        /// Needs both a preview image and its material. The drag carries a one-item material
        /// collection with the preview image and allows only a Link drop.
        /// </summary>
        private void StartDragDrop()
        {
            if (PreviewImage == null)
            {
                return;
            }

            if (_previewMaterial == null)
            {
                return;
            }

            var collection = new RegionMaterialCollection();
            collection.Add(_previewMaterial);

            PictureDragDrop.DoDragDrop(PreviewImage, collection, DragDropEffects.Link);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.components = new System.ComponentModel.Container();
            this.m_imageListViewReliefs = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_imageView = new Priteza.Framework.UI.ImageView();
            this.m_paletteControl = new Priteza.Framework.Skin.Controls.PaletteControl();
            this.m_labelCustomColor = new System.Windows.Forms.Label();
            this.m_colorIndicator = new Priteza.Framework.Skin.Controls.ColorIndicator();
            this.SuspendLayout();
            // 
            // m_imageListViewReliefs
            // 
            this.m_imageListViewReliefs.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListViewReliefs.AllowColumnReorder = false;
            this.m_imageListViewReliefs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_imageListViewReliefs.AscendingSortedImg = null;
            this.m_imageListViewReliefs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListViewReliefs.CorruptImg = null;
            this.m_imageListViewReliefs.DescendingSortedImg = null;
            this.m_imageListViewReliefs.FullRowSelect = false;
            this.m_imageListViewReliefs.HideSelectionAdvanced = true;
            this.m_imageListViewReliefs.LabelEdit = false;
            this.m_imageListViewReliefs.LoadingImg = null;
            this.m_imageListViewReliefs.Location = new System.Drawing.Point(3, 3);
            this.m_imageListViewReliefs.MultiSelect = false;
            this.m_imageListViewReliefs.NAImg = null;
            this.m_imageListViewReliefs.Name = "m_imageListViewReliefs";
            this.m_imageListViewReliefs.Size = new System.Drawing.Size(162, 550);
            this.m_imageListViewReliefs.Sorted = System.Windows.Forms.SortOrder.None;
            this.m_imageListViewReliefs.SortedColumn = -1;
            this.m_imageListViewReliefs.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_imageListViewReliefs.TabIndex = 8;
            this.m_imageListViewReliefs.SelectedIndexChanged += new System.EventHandler(this.xOnImageItemSelectedIndexChanged);
            // 
            // m_imageView
            // 
            this.m_imageView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_imageView.AutoScale = true;
            this.m_imageView.BackColor = System.Drawing.Color.White;
            this.m_imageView.CenteringView = true;
            this.m_imageView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_imageView.EnableDrawGrid = false;
            this.m_imageView.GraphicQuality = GraphicQuality.Default;
            this.m_imageView.GridColor = System.Drawing.Color.LightGray;
            this.m_imageView.GridDensity = 100D;
            this.m_imageView.Image = null;
            this.m_imageView.IsInvertedCoordSystem = false;
            this.m_imageView.Location = new System.Drawing.Point(171, 3);
            this.m_imageView.Name = "m_imageView";
            this.m_imageView.RotateViewAngle = 0D;
            this.m_imageView.Size = new System.Drawing.Size(551, 350);
            this.m_imageView.TabIndex = 14;
            this.m_imageView.ToolSnapDistance = ((uint)(20u));
            this.m_imageView.UseCheckboardBackground = false;
            // 
            // m_paletteControl
            // 
            this.m_paletteControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_paletteControl.HorizonalSpacing = 4;
            this.m_paletteControl.LineCaptionFont = new System.Drawing.Font("Arial", 8F);
            this.m_paletteControl.LineCaptionPartWidth = 0.4F;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.m_paletteControl.LineCaptionStringFormat = stringFormat1;
            this.m_paletteControl.LineHeight = 162;
            this.m_paletteControl.Location = new System.Drawing.Point(171, 359);
            this.m_paletteControl.Name = "m_paletteControl";
            this.m_paletteControl.Palette = null;
            this.m_paletteControl.Size = new System.Drawing.Size(551, 170);
            this.m_paletteControl.TabIndex = 0;
            this.m_paletteControl.VerticalSpacing = 10;
            this.m_paletteControl.MaterialSelected += new Priteza.Framework.Skin.Controls.PaletteControl.MaterialSelectedDelegate(this.HandleMaterialSelected);
            // 
            // m_labelCustomColor
            // 
            this.m_labelCustomColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelCustomColor.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCustomColor.Location = new System.Drawing.Point(488, 535);
            this.m_labelCustomColor.Name = "m_labelCustomColor";
            this.m_labelCustomColor.Size = new System.Drawing.Size(200, 13);
            this.m_labelCustomColor.TabIndex = 15;
            this.m_labelCustomColor.Text = "Custom color";
            this.m_labelCustomColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_colorIndicator
            // 
            this.m_colorIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_colorIndicator.Color = System.Drawing.Color.Blue;
            this.m_colorIndicator.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_colorIndicator.Location = new System.Drawing.Point(692, 532);
            this.m_colorIndicator.Name = "m_colorIndicator";
            this.m_colorIndicator.Size = new System.Drawing.Size(30, 20);
            this.m_colorIndicator.TabIndex = 16;
            this.m_colorIndicator.ColorChanged += new System.EventHandler(this.OnColorIndicatorColorChanged);
            this.m_colorIndicator.GotFocus += new System.EventHandler(this.OnColorIndicatorGotFocus);
            // 
            // MaterialAssistantControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_colorIndicator);
            this.Controls.Add(this.m_labelCustomColor);
            this.Controls.Add(this.m_paletteControl);
            this.Controls.Add(this.m_imageView);
            this.Controls.Add(this.m_imageListViewReliefs);
            this.Name = "MaterialAssistantControl";
            this.Size = new System.Drawing.Size(725, 556);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields

        /// <summary>
        /// Created and wired to their handlers in InitializeComponent; each relief item's Tag holds
        /// its full JPEG path.
        /// </summary>
        private ImageListView m_imageListViewReliefs;

        private ImageView m_imageView;

        private PaletteControl m_paletteControl;

        private Label m_labelCustomColor;
        private ColorIndicator m_colorIndicator;

        #endregion
     }
}
