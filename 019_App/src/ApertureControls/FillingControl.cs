using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;
using static Priteza.Framework.Forms.CommonForms;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.LevelEditor;

namespace ApertureControls {

	#region Filling control

	/// <summary>
	/// Implements window control for <see cref="WindowAperture"/> filling edit.
	/// </summary>
	public class FillingControl : AperturePartControl {

		/// <summary>
		/// Should cache texture preview image.
		/// </summary>
		private Image m_textureImage;

		/// <summary>
		/// Designer components container.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Material preview.
		/// </summary>
		private AdvancedPictureBox m_pictureBoxMaterial;

		/// <summary>
		/// Transparency editor.
		/// </summary>
		private NumericUpDownEx m_numericTransparency;

		/// <summary>
		/// Material caption.
		/// </summary>
		private Label m_labelMaterial;

		/// <summary>
		/// Transparency caption.
		/// </summary>
		private Label m_labelTransparency;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FillingControl() {
			// Initialize all parameters
			InitializeComponent();
			// Attaching events...
			OnEnableChanged += OnWindowEnableChanged;
		}

		/// <summary>
		/// Setups localization
		/// </summary>
		protected override void UpdateCaptions() {
			// Labels take their captions from LevelStrings here, replacing the "Transparency" and
			// "Material" text that InitializeComponent sets.
			m_labelTransparency.Text = LevelStrings.TRANSPARENCY;
			m_labelMaterial.Text = LevelStrings.MATERIAL;
		}

		/// <summary>
		/// Updates controls of control to reflect current <see cref="AperturePartControl.Aperture"/> values.
		/// </summary>
		protected override void InitializeApertureProperties(bool force) {
			// Specify title.
			SetCaptionText(LevelStrings.WINDOW_CONTROL, true);
			// Setup cursor
			m_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
		}

		/// <summary>
		/// Should update control's controls so that they reflect internal values of aperture.
		/// </summary>
		protected override void LoadValues() {
			// Requesting aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Validating
			if (window == null)
				return;
			// Setting transparency
			m_numericTransparency.Value = (100 - ((window.FillingTransparency * 100) / 255));
			// Loading material texture name
			m_textureImage = TextureImageManager.GetTextureImage(new Material(TextureSourceFactory.Application(window.FillingTextureName)));
			// Once texture is still null, loading NA texture
			if (m_textureImage == null)
				m_textureImage = TextureImageManager.NAImage;
			// Redraw control.
			UpdateUIControls();
		}
	
		/// <summary>
		/// Updates controls of control.
		/// </summary>
		private void UpdateUIControls() {
			// The texture is cached unscaled so that OnResize can fit it again to the new box
			// size. Only textures larger than the box in either dimension go through
			// FitImageToScale. Smaller ones are assigned as they are and centred by the
			// CenterImage size mode. The field is null only until LoadValues runs, because
			// LoadValues falls back to NAImage.
			if (m_textureImage != null) {
				// Getting control size
				Size size = m_pictureBoxMaterial.Size;
				// Fitting if necessary
				if (size.Width < m_textureImage.Width || size.Height < m_textureImage.Height)
					// Image istelf
					m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale(m_textureImage, m_pictureBoxMaterial.Size, m_pictureBoxMaterial.BackColor, true);
				else
					m_pictureBoxMaterial.Image = m_textureImage;
			}
		}

		/// <summary>
		/// Occurs when control resizes.
		/// </summary>
		/// <param name="e">Event argument to pass.</param>
		protected override void OnResize(System.EventArgs e) {
			// Proceeding with base
			base.OnResize(e);
			// Updating Control
			UpdateUIControls();
		}

		/// <summary>
		/// Occurs when user changes material transparency. 
		/// </summary>
		private void OnTransparencyValueChanged(object sender, EventArgs e) {
			// We are responding only in case if control is not updating
			if (UpdatingControls) return;
			// Requesting current aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Validating
			if (window == null)
				return;
			// Assigning transparency
			int transparency = 255 - Decimal.ToInt16(m_numericTransparency.Value) * 255 / 100;
			// Updating value
			window.FillingTransparency = transparency;
			// Notification
			RaisePropertiesChanged();
		}


		/// <summary>
		/// Occurs when user clicks material picture box.
		/// </summary>
		private void OnMaterialClicked(object sender, EventArgs e) {
			// Requesting current aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Setting material
			MaterialLibraryBrowser.ShowDialog(OnBrowserReturnsResult, window == null ? string.Empty : window.FillingTextureName, MaterialTypeManager.Instance.GetWoodCategory());
		}

		/// <summary>
		/// Occurs when material browser returns its results.
		/// </summary>
		private void OnBrowserReturnsResult(object sender, EventArgs e) {
			// Get resulting path
			string path = MaterialLibraryBrowser.GetResultTextureFileName();
			// Validating
			if (string.IsNullOrEmpty(path))
				return;
			// Getting preview image to show in window material preview panel
			WindowAperture window = Aperture as WindowAperture;
			// Validating
			if (window != null) {
				// Updating material
				window.FillingTextureName = path;
			}
			// Update control
			LoadValues();
			// Notification
			RaisePropertiesChanged();
		}


		/// <summary>
		/// Enables or disables window.
		/// </summary>
		private void OnWindowEnableChanged(object sender, EventArgs e) {
			// Requesting current aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Validating
			if (window == null)
				return;
			// Updating value
			window.FillingEnable = IsEnabledChecked;
			// Notification
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// Nothing in this class assigns components, so it can still be null here. Managed
			// parts are released only when disposing is true. The base class is disposed last,
			// after this class's own resources.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			m_pictureBoxMaterial = new AdvancedPictureBox();
			m_numericTransparency = new NumericUpDownEx();
			m_labelMaterial = new Label();
			m_labelTransparency = new Label();
			m_contentPanel.SuspendLayout();
			((ISupportInitialize)m_pictureBoxMaterial).BeginInit();
			SuspendLayout();
			// 
			// m_contentPanel
			// 
			m_contentPanel.Controls.Add(m_pictureBoxMaterial);
			m_contentPanel.Controls.Add(m_numericTransparency);
			m_contentPanel.Controls.Add(m_labelMaterial);
			m_contentPanel.Controls.Add(m_labelTransparency);
			m_contentPanel.Size = new Size(284, 145);
			// 
			// m_captionPanel
			// 
			headerPanel.Size = new Size(116, 38);
			// 
			// m_pictureBoxMaterial
			// 
			m_pictureBoxMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_pictureBoxMaterial.Cursor = Cursors.Hand;
			m_pictureBoxMaterial.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_pictureBoxMaterial.Location = new Point(116, 43);
			m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			m_pictureBoxMaterial.ShowDialogIndicator = false;
			m_pictureBoxMaterial.ShowSettingsIndicator = false;
			m_pictureBoxMaterial.Size = new Size(126, 93);
			m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.CenterImage;
			m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Sunken;
			m_pictureBoxMaterial.TabIndex = 11;
			m_pictureBoxMaterial.TabStop = false;
			m_pictureBoxMaterial.Click += OnMaterialClicked;
			// 
			// m_numericTransparency
			// 
			m_numericTransparency.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericTransparency.BackColor = Color.White;
			m_numericTransparency.BorderStyle = BorderStyle.Fixed3D;
			m_numericTransparency.DecimalPlaces = 1;
			m_numericTransparency.Empty = false;
			m_numericTransparency.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			m_numericTransparency.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			m_numericTransparency.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			m_numericTransparency.Location = new Point(116, 14);
			m_numericTransparency.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			m_numericTransparency.MeasurementSystem = MeasurementSystem.Metric;
			m_numericTransparency.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			m_numericTransparency.MinimumSize = new Size(0, 20);
			m_numericTransparency.Name = "m_numericTransparency";
			m_numericTransparency.QuickMode = false;
			m_numericTransparency.ReadOnly = false;
			m_numericTransparency.Size = new Size(126, 20);
			m_numericTransparency.SizeButtons = new Size(20, 18);
			m_numericTransparency.TabIndex = 10;
			m_numericTransparency.TextAlign = HorizontalAlignment.Left;
			m_numericTransparency.UnitID = UnitID.Millimeter;
			m_numericTransparency.UseUnitsFromSettings = false;
			m_numericTransparency.Value = new decimal(new int[] { 0, 0, 0, 0 });
			m_numericTransparency.VisibleButtons = true;
			m_numericTransparency.VisibleIncrementButton = false;
			m_numericTransparency.VisibleUnit = false;
			m_numericTransparency.ValueChanged += OnTransparencyValueChanged;
			// 
			// m_labelMaterial
			// 
			m_labelMaterial.Location = new Point(10, 43);
			m_labelMaterial.Name = "m_labelMaterial";
			m_labelMaterial.Size = new Size(100, 20);
			m_labelMaterial.TabIndex = 8;
			m_labelMaterial.Text = "Material";
			m_labelMaterial.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_labelTransparency
			// 
			m_labelTransparency.Location = new Point(10, 14);
			m_labelTransparency.Name = "m_labelTransparency";
			m_labelTransparency.Size = new Size(100, 20);
			m_labelTransparency.TabIndex = 9;
			m_labelTransparency.Text = "Transparency";
			m_labelTransparency.TextAlign = ContentAlignment.MiddleRight;
			// 
			// FillingControl
			// 
			Name = "WindowControl";
			Size = new Size(284, 185);
			m_contentPanel.ResumeLayout(false);
			((ISupportInitialize)m_pictureBoxMaterial).EndInit();
			ResumeLayout(false);
		}

	}
	#endregion

}
