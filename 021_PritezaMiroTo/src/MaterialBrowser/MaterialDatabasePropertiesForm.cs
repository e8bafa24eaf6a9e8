/*
 * Read-only dialog that shows the properties of a material brand. After construction, the caller
 * passes a MaterialBrand to InitProperties. That method fills labels with the brand's name, home
 * page, country, update date and structure version, then loads a logo. The logo is a JPEG named
 * after the brand ID in the material library folder; failing that, a text logo drawn by
 * GenerateBrandLogo; and if anything throws, a stock placeholder image. Clicking the home page
 * link first checks that the text forms an http or https address, then hands that address to the
 * operating system.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// Material database properties dialog
    /// </summary>
    public class MaterialDatabasePropertiesForm : PritezaDialog
    {
        #region Private members

        System.ComponentModel.IContainer components = null;

        AdvancedPanel m_advancedPanelMain;
        PictureBox m_pictureBoxLogoImage;
        AdvancedLabel m_labelCountryName;
        /// <summary>
        /// This label and the objects-count label are created hidden, and InitProperties does not
        /// fill them.
        /// </summary>
        AdvancedLabel m_labelSeriesCount;
        AdvancedLabel m_labelObjectsCount;
        AdvancedLabel m_labelUpdated;
        LinkLabel m_linkLabelHomePage;
        AdvancedLabel m_labelBrandName;
        AdvancedLabel m_labelDBVersion;
        AdvancedPanel m_panelBottom;
        AdvancedButton m_buttonCancel;
        AdvancedButton m_buttonOk;

        #endregion

        #region Constructors

        public MaterialDatabasePropertiesForm()
        {
            InternalInit();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Holds the brand last passed to InitProperties. It stays null if that call received null.
        /// </summary>
        MaterialBrand Database { get; set; }

        /// <summary>
        /// Loads the OK and Cancel icons from the skin and subscribes the home page link's click
        /// handler. The handler is attached here, not in InternalInit.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();

            m_linkLabelHomePage.LinkClicked += OnLabelClicked;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Passing null returns at once and leaves every label at its empty designer state.
        /// Otherwise the text fields are filled first and the logo last, so a logo failure cannot
        /// affect them.
        /// </summary>
        public void InitProperties(MaterialBrand database)
        {
            if (database == null)
            {
                return;
            }
            this.Database = database;

            m_labelBrandName.Text = database.Name;
            m_linkLabelHomePage.Text = database.HomePage;
            // The link is underlined only while the mouse hovers over it.
            m_linkLabelHomePage.LinkBehavior = LinkBehavior.HoverUnderline;
            m_labelCountryName.Text = database.Country;
            // The label reads as the localized word, a colon and the date in the current culture's
            // short date format.
            m_labelUpdated.Text = ControlsStrings.UPDATED + ": " + database.Updated.ToShortDateString();
            m_labelDBVersion.Text = ControlsStrings.VERSION + ": " + database.StructureVersion;

            // Covers the whole logo lookup. A null BrandID makes Path.Combine throw, which also
            // ends in the catch below.
            try
            {
                Image image = null;
                string brandID = database.BrandID;
                // For a brand ID of ABC, the path is the library folder, then ABC, then ABC.jpg.
                string pathNew = Path.Combine(PritezaSettings.MaterialLibraryPath, brandID, brandID + ".jpg");
                if (File.Exists(pathNew))
                {
                    image = ImageUtil.ReadImageFromFile(pathNew, true);
                }

                // Used when no file exists at that path or when the reader returns null.
                if (image == null)
                {
                    image = GenerateBrandLogo(database.Name);
                }
                m_pictureBoxLogoImage.Image = image;
            }
            catch
            {
                // Any exception from building the path, reading the file or drawing the text lands
                // here. The placeholder is explicitly fitted to the picture box size of 160x48,
                // because the box does not scale images itself.
                m_pictureBoxLogoImage.Image = ImageUtil.FitImageToScale(
                    SkinManager.GetImageById("NothingFound.png"), m_pictureBoxLogoImage.Size);
            }
        }
        /// <summary>
        /// Opens the link only when TryGetWebUri accepts its current text. Otherwise the click is
        /// silently ignored.
        /// </summary>
        private void OnLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri uri;
            if (!TryGetWebUri(m_linkLabelHomePage.Text, out uri))
            {
                return;
            }
            try
            {
                Process.Start(uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                // The failure is reported, not rethrown, so the dialog stays open and usable.
                ErrorManager.Report("BrandPropertiesForm:OnLabelClicked", ex);
            }
        }


        private static bool TryGetWebUri(string text, out Uri uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            string value = text.Trim();
            // The second attempt runs only when the first parse fails, so text that already
            // carries any scheme keeps it.
            if (!Uri.TryCreate(value, UriKind.Absolute, out uri) &&
                !Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + value, UriKind.Absolute, out uri))
            {
                return false;
            }
            // Schemes such as ftp, mailto or file parse successfully but still return false here,
            // so uri is non-null while the result is false.
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Only closes the form. The Cancel button needs no handler because its DialogResult closes
        /// the dialog.
        /// </summary>
        private void OnButtonOkClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Generate brand text logo
        /// </summary>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public static Image GenerateBrandLogo(string dbname)
        {
            // The bitmap is 160x48, the same as the logo picture box, so it shows uncropped. The
            // text is drawn in 12-pixel bold Arial, dark blue and antialiased, wrapped inside a
            // rectangle starting at (3,15). The background is left as the bitmap's initial fill.
            // The graphics, font and brush are disposed by the using blocks, while the returned
            // bitmap belongs to the caller.
            Image im = new Bitmap(160, 48);
            RectangleF textRect = new RectangleF(3, 15, 153, 42);
            using (Graphics g = Graphics.FromImage(im))
            {
                using (Font f = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    using (SolidBrush br = new SolidBrush(Color.DarkBlue))
                    {
                        g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                        g.DrawString(dbname, f, br, textRect);
                    }
                }
            }
            return im;
        }

        #region Private methods

        /// <summary>
        /// Disposes the components container when there is one, then lets the base class dispose
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 504x236 main panel docked to fill the form, with a 72-pixel bottom panel docked
        /// beneath it. The bottom panel holds Cancel at x 360 and OK at x 432. Both are 72x72,
        /// anchored bottom-right, with the caption under the icon. The logo box sits at the top
        /// left, with the brand name in bold to its right and the home page link beneath. The
        /// country spans the full width, and the update date and version share the next row. The
        /// two hidden count labels sit below them.
        /// </summary>
        private void InternalInit()
        {
            this.m_advancedPanelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelDBVersion = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelBrandName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_linkLabelHomePage = new System.Windows.Forms.LinkLabel();
            this.m_pictureBoxLogoImage = new System.Windows.Forms.PictureBox();
            this.m_labelCountryName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelSeriesCount = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelObjectsCount = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelUpdated = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_advancedPanelMain.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).BeginInit();
            this.SuspendLayout();

            this.m_advancedPanelMain.Advanced3DBorder = false;
            this.m_advancedPanelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_advancedPanelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_advancedPanelMain.Controls.Add(this.m_panelBottom);
            this.m_advancedPanelMain.Controls.Add(this.m_labelDBVersion);
            this.m_advancedPanelMain.Controls.Add(this.m_labelBrandName);
            this.m_advancedPanelMain.Controls.Add(this.m_linkLabelHomePage);
            this.m_advancedPanelMain.Controls.Add(this.m_pictureBoxLogoImage);
            this.m_advancedPanelMain.Controls.Add(this.m_labelCountryName);
            this.m_advancedPanelMain.Controls.Add(this.m_labelSeriesCount);
            this.m_advancedPanelMain.Controls.Add(this.m_labelObjectsCount);
            this.m_advancedPanelMain.Controls.Add(this.m_labelUpdated);
            this.m_advancedPanelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_advancedPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_advancedPanelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_advancedPanelMain.IgnoreSkin = false;
            this.m_advancedPanelMain.IsCurrent = false;
            this.m_advancedPanelMain.Location = new System.Drawing.Point(0, 0);
            this.m_advancedPanelMain.Name = "m_advancedPanelMain";
            this.m_advancedPanelMain.NeedPaintDeepness = false;
            this.m_advancedPanelMain.Size = new System.Drawing.Size(504, 236);
            this.m_advancedPanelMain.TabIndex = 0;
            this.m_advancedPanelMain.UseGradient = false;
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 152);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(504, 72);
            this.m_panelBottom.TabIndex = 7;
            this.m_panelBottom.UseGradient = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            // Setting DialogResult makes this button close a modal dialog without a Click handler.
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(360, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoBorder;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(432, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoBorder;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // Only the OK button gets a Click handler.
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            this.m_labelDBVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelDBVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelDBVersion.Location = new System.Drawing.Point(178, 99);
            this.m_labelDBVersion.Name = "m_labelDBVersion";
            this.m_labelDBVersion.Size = new System.Drawing.Size(314, 19);
            this.m_labelDBVersion.TabIndex = 4;
            this.m_labelBrandName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelBrandName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_labelBrandName.Location = new System.Drawing.Point(178, 16);
            this.m_labelBrandName.Name = "m_labelBrandName";
            this.m_labelBrandName.Size = new System.Drawing.Size(314, 25);
            this.m_labelBrandName.TabIndex = 0;
            this.m_labelBrandName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_linkLabelHomePage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_linkLabelHomePage.Location = new System.Drawing.Point(178, 45);
            this.m_linkLabelHomePage.Name = "m_linkLabelHomePage";
            this.m_linkLabelHomePage.Size = new System.Drawing.Size(314, 19);
            this.m_linkLabelHomePage.TabIndex = 1;
            this.m_pictureBoxLogoImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxLogoImage.Location = new System.Drawing.Point(12, 16);
            this.m_pictureBoxLogoImage.Name = "m_pictureBoxLogoImage";
            this.m_pictureBoxLogoImage.Size = new System.Drawing.Size(160, 48);
            // CenterImage shows a larger image cropped around its center rather than scaled, so a
            // JPEG logo bigger than 160x48 loses its edges.
            this.m_pictureBoxLogoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxLogoImage.TabIndex = 11;
            this.m_pictureBoxLogoImage.TabStop = false;
            this.m_labelCountryName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelCountryName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelCountryName.Location = new System.Drawing.Point(12, 76);
            this.m_labelCountryName.Name = "m_labelCountryName";
            this.m_labelCountryName.Size = new System.Drawing.Size(480, 19);
            this.m_labelCountryName.TabIndex = 2;
            this.m_labelSeriesCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelSeriesCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSeriesCount.Location = new System.Drawing.Point(12, 122);
            this.m_labelSeriesCount.Name = "m_labelSeriesCount";
            this.m_labelSeriesCount.Size = new System.Drawing.Size(160, 19);
            this.m_labelSeriesCount.TabIndex = 5;
            this.m_labelSeriesCount.Visible = false;
            this.m_labelObjectsCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelObjectsCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelObjectsCount.Location = new System.Drawing.Point(178, 122);
            this.m_labelObjectsCount.Name = "m_labelObjectsCount";
            this.m_labelObjectsCount.Size = new System.Drawing.Size(314, 19);
            this.m_labelObjectsCount.TabIndex = 6;
            this.m_labelObjectsCount.Visible = false;
            this.m_labelUpdated.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelUpdated.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelUpdated.Location = new System.Drawing.Point(12, 99);
            this.m_labelUpdated.Name = "m_labelUpdated";
            this.m_labelUpdated.Size = new System.Drawing.Size(160, 19);
            this.m_labelUpdated.TabIndex = 3;
            // Enter triggers the OK button and Escape triggers the Cancel button.
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(504, 236);
            this.Controls.Add(this.m_advancedPanelMain);
            this.Name = "MaterialDatabasePropertiesForm";
            this.Text = "Manufacturer Properties";
            this.m_advancedPanelMain.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion



    }
}
