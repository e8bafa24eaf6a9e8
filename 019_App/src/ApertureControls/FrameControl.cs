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

	#region Window Frame Control

	/// <summary>
	/// Represents window frame creation dialog.
	/// </summary>
	public class FrameControl : AperturePartControl {

		/// <summary>
		/// Should cache control material image.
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
		/// Frame width editor.
		/// </summary>
		private NumericUpDownEx m_numericWidth;

		/// <summary>
		/// Material caption.
		/// </summary>
		private Label m_labelMaterial;

		/// <summary>
		/// Width caption.
		/// </summary>
		private Label m_labelWidth;

		/// <summary>
		/// Frame thickness editor.
		/// </summary>
		private NumericUpDownEx m_numericThickness;

		/// <summary>
		/// Thickness caption.
		/// </summary>
		private Label m_labelThickness;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FrameControl() {
			// Initialize all parameters
			InitializeComponent();
			// Set default mode
			Mode = Visibility.Inner;
			// Attaching events...
			OnEnableChanged += OnFrameEnableChanged;
		}
		/// <summary>
		/// Should specify frame control Mode.
		/// </summary>
		public Visibility Mode {
			// Mode chooses whether the inner or the outer frame fields of WindowAperture are read
			// and written. The constructor sets INNER. Setting Mode has no side effect, so
			// LoadValues and UpdateUI must run again to show the other part.
			get;
			set;
		}

		/// <summary>
		/// Should provide FrameAperture access.
		/// </summary>
		private WindowAperture Window {
			// This is null when Aperture is not a WindowAperture. LoadValues,
			// OnNumericValueChanged, OnBrowserReturnsResult and OnFrameEnableChanged dereference
			// it without a check, so they expect a window aperture to be set.
			get {
				return Aperture as WindowAperture;
			}
		}

		/// <summary>
		/// Updates controls of control to reflect current <see cref="AperturePartControl.Aperture"/> values.
		/// </summary>
		protected override void InitializeApertureProperties(bool force) {
			// Specify title if not.
			SetCaptionText(Mode == Visibility.Inner ? LevelStrings.WINDOW_INNER_FRAME : LevelStrings.WINDOW_FRAME_CONTROL, true);
			// Setup cursor
			m_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
		}

		/// <summary>
		/// Reflects Localization.
		/// </summary>
		protected override void UpdateCaptions() {
			// Designer captions are replaced by their LevelStrings forms.
			m_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
			m_labelThickness.Text = LevelStrings.APERTURE_CONTROL_THICKNESS;
			m_labelMaterial.Text = LevelStrings.MATERIAL;
		}

		/// <summary>
		/// Should update control's controls so that they reflect internal values of aperture.
		/// </summary>
		protected override void LoadValues() {
			// If GetTextureImage returns null, no fallback image is used. UpdateUIControls then
			// skips the update, and the picture box keeps its previous preview.
			Boolean IsInner = (Mode == Visibility.Inner);
			// Getting current aperture value
			m_numericWidth.Value = Convert.ToDecimal(IsInner ? Window.InnerFrameWidth : Window.OuterFrameWidth);
			// Getting current aperture value
			m_numericThickness.Value = Convert.ToDecimal(IsInner ? Window.InnerFrameThickness : Window.OuterFrameThickness);
			// Setting material
			m_textureImage = TextureImageManager.GetTextureImage(new Material(TextureSourceFactory.Application(IsInner ? Window.InnerFrameTextureName : Window.OuterFrameTextureName)));
			// Updating...
			UpdateUIControls();
		}
		
		/// <summary>
		/// Updates controls of control.
		/// </summary>
		private void UpdateUIControls() {
			// Unlike the filling panel, this always runs through FitImageToScale, whatever the
			// texture size. It is recomputed from the cached texture on every resize.
			if (m_textureImage != null)
				m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale(m_textureImage, m_pictureBoxMaterial.Size, m_pictureBoxMaterial.BackColor, true);
		}

		/// <summary>
		/// Occurs when control resizes.
		/// </summary>
		/// <param name="e">Event argument to pass.</param>
		protected override void OnResize(EventArgs e) {
			// Proceeding with base
			base.OnResize(e);
			// Updating Control
			UpdateUIControls();
		}

		/// <summary>
		/// Occurs when one of the numeric controls is changed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Arguments.</param>
		private void OnNumericValueChanged(object sender, EventArgs e) {
			// We are responding only in case if control is not updating
			if (UpdatingControls) return;
			// Setting up...
			if (Mode == Visibility.Inner) {
				// Both editors share this handler. A change in either one writes both width and
				// thickness, taking each from its editor's current decimal value converted to
				// double.
				Window.InnerFrameWidth = (Double)m_numericWidth.Value;
				Window.InnerFrameThickness = (Double)m_numericThickness.Value;
			}
			else {
				Window.OuterFrameWidth = (Double)m_numericWidth.Value;
				Window.OuterFrameThickness = (Double)m_numericThickness.Value;
			}
			// Notification
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Occurs when user clicks material image in window frame editor.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Arguments.</param>
		private void OnMaterialButtonClick(object sender, EventArgs e) {
			// Requesting current aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Validating
			if (window == null)
				return;
			// The browser opens with the current texture of the part that Mode selects. Nothing
			// opens when no window aperture is set.
			String path = Mode == Visibility.Inner ? window.InnerFrameTextureName : window.OuterFrameTextureName;
			// Setting material
			MaterialLibraryBrowser.ShowDialog(OnBrowserReturnsResult, path, MaterialTypeManager.Instance.GetWoodCategory());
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
			// Requesting current aperture value
			WindowAperture window = Aperture as WindowAperture;
			// Setting material
			if (Mode == Visibility.Inner)
				window.InnerFrameTextureName = path;
			else
				window.OuterFrameTextureName = path;
			// Reflecting
			LoadValues();
			// Notification
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Enables or disables frame (depending on mode).
		/// </summary>
		private void OnFrameEnableChanged(object sender, EventArgs e) {
			// In inner mode the filling is switched together with the inner frame, and both get
			// the same IsPartEnabled() result. Outer mode changes only the outer frame flag.
			if (Mode == Visibility.Inner) {
				Window.InnerFrameEnable = IsEnabledChecked;
				Window.FillingEnable = IsEnabledChecked;
			}
			else
				Window.OuterFrameEnable = IsEnabledChecked;
			// Notification
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// components is never assigned in this class, hence the null check. The base class is
			// disposed last.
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
			m_numericWidth = new NumericUpDownEx();
			m_labelMaterial = new Label();
			m_labelWidth = new Label();
			m_labelThickness = new Label();
			m_numericThickness = new NumericUpDownEx();
			m_contentPanel.SuspendLayout();
			((ISupportInitialize)m_pictureBoxMaterial).BeginInit();
			SuspendLayout();
			// 
			// m_contentPanel
			// 
			m_contentPanel.Controls.Add(m_pictureBoxMaterial);
			m_contentPanel.Controls.Add(m_numericThickness);
			m_contentPanel.Controls.Add(m_numericWidth);
			m_contentPanel.Controls.Add(m_labelMaterial);
			m_contentPanel.Controls.Add(m_labelThickness);
			m_contentPanel.Controls.Add(m_labelWidth);
			m_contentPanel.Size = new Size(284, 175);
			// 
			// m_captionPanel
			// 
			headerPanel.Size = new Size(182, 38);
			// 
			// m_pictureBoxMaterial
			// 
			m_pictureBoxMaterial.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_pictureBoxMaterial.Cursor = Cursors.Hand;
			m_pictureBoxMaterial.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_pictureBoxMaterial.Location = new Point(114, 71);
			m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			m_pictureBoxMaterial.ShowDialogIndicator = false;
			m_pictureBoxMaterial.ShowSettingsIndicator = false;
			m_pictureBoxMaterial.Size = new Size(126, 93);
			m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Raised;
			m_pictureBoxMaterial.TabIndex = 7;
			m_pictureBoxMaterial.TabStop = false;
			m_pictureBoxMaterial.Click += OnMaterialButtonClick;
			// 
			// m_numericWidth
			// 
			m_numericWidth.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericWidth.BackColor = Color.White;
			m_numericWidth.BorderStyle = BorderStyle.Fixed3D;
			m_numericWidth.DecimalPlaces = 1;
			m_numericWidth.Empty = false;
			m_numericWidth.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			m_numericWidth.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			m_numericWidth.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			m_numericWidth.Location = new Point(114, 13);
			m_numericWidth.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
			m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
			m_numericWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_numericWidth.MinimumSize = new Size(0, 20);
			m_numericWidth.Name = "m_numericWidth";
			m_numericWidth.QuickMode = false;
			m_numericWidth.ReadOnly = false;
			m_numericWidth.Size = new Size(126, 20);
			m_numericWidth.SizeButtons = new Size(20, 18);
			m_numericWidth.TabIndex = 6;
			m_numericWidth.TextAlign = HorizontalAlignment.Left;
			m_numericWidth.UnitID = UnitID.Millimeter;
			m_numericWidth.UseUnitsFromSettings = true;
			m_numericWidth.Value = new decimal(new int[] { 0, 0, 0, 0 });
			m_numericWidth.VisibleButtons = true;
			m_numericWidth.VisibleIncrementButton = true;
			m_numericWidth.VisibleUnit = true;
			m_numericWidth.ValueChanged += OnNumericValueChanged;
			// 
			// m_labelMaterial
			// 
			m_labelMaterial.Location = new Point(8, 71);
			m_labelMaterial.Name = "m_labelMaterial";
			m_labelMaterial.Size = new Size(100, 20);
			m_labelMaterial.TabIndex = 4;
			m_labelMaterial.Text = "Material";
			m_labelMaterial.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_labelWidth
			// 
			m_labelWidth.Location = new Point(8, 13);
			m_labelWidth.Name = "m_labelWidth";
			m_labelWidth.Size = new Size(100, 20);
			m_labelWidth.TabIndex = 5;
			m_labelWidth.Text = "Width";
			m_labelWidth.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_labelThickness
			// 
			m_labelThickness.Location = new Point(8, 41);
			m_labelThickness.Name = "m_labelThickness";
			m_labelThickness.Size = new Size(100, 20);
			m_labelThickness.TabIndex = 5;
			m_labelThickness.Text = "Thickness";
			m_labelThickness.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_numericThickness
			// 
			m_numericThickness.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericThickness.BackColor = Color.White;
			m_numericThickness.BorderStyle = BorderStyle.Fixed3D;
			m_numericThickness.DecimalPlaces = 1;
			m_numericThickness.Empty = false;
			m_numericThickness.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			m_numericThickness.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			m_numericThickness.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			m_numericThickness.Location = new Point(114, 41);
			m_numericThickness.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			m_numericThickness.MeasurementSystem = MeasurementSystem.Metric;
			m_numericThickness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_numericThickness.MinimumSize = new Size(0, 20);
			m_numericThickness.Name = "m_numericThickness";
			m_numericThickness.QuickMode = false;
			m_numericThickness.ReadOnly = false;
			m_numericThickness.Size = new Size(126, 20);
			m_numericThickness.SizeButtons = new Size(20, 18);
			m_numericThickness.TabIndex = 6;
			m_numericThickness.TextAlign = HorizontalAlignment.Left;
			m_numericThickness.UnitID = UnitID.Millimeter;
			m_numericThickness.UseUnitsFromSettings = true;
			m_numericThickness.Value = new decimal(new int[] { 0, 0, 0, 0 });
			m_numericThickness.VisibleButtons = true;
			m_numericThickness.VisibleIncrementButton = true;
			m_numericThickness.VisibleUnit = true;
			m_numericThickness.ValueChanged += OnNumericValueChanged;
			// 
			// FrameControl
			// 
			Name = "WindowFrameControl";
			Size = new Size(284, 215);
			m_contentPanel.ResumeLayout(false);
			((ISupportInitialize)m_pictureBoxMaterial).EndInit();
			ResumeLayout(false);
		}

	}
	#endregion

}
