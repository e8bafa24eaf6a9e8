/*
 * Property editors for a window aperture, laid out as tab pages. WindowFrameEditor edits one frame
 * of the window at a time. Its Mode picks the inner frame, or the outer frame for any other value,
 * and Reset, the value and checkbox handlers and the material picker all read Mode on each call to
 * choose which WindowAperture properties to use. Reset loads the model into the controls while
 * UpdatingControls is set, so the change handlers skip writing back. User edits write straight
 * into the shared aperture and then call NotifyPropertiesChanged. WindowAperturePropertyTabs
 * builds the full tab set and puts two WindowFrameEditor instances, one per frame, over the same
 * aperture.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.LevelEditor;
using Priteza.Framework.Skin.Controls;

namespace ApertureEditor
{
	/// <summary>
	/// Keeps no copy of the frame values; every read and write goes through the base class's
	/// Aperture property.
	/// </summary>
	public class WindowFrameEditor : ApertureControlBase<WindowAperture>
	{
		private IContainer components = null;
		private CheckBox _checkBoxFrameEnabled;
		private AdvancedLabel _labelMaterial;
		private AdvancedPictureBox _pictureBoxMaterial;
		private AdvancedLabel _labelWidth;
		private NumericUpDownEx _numericWidth;
		private NumericUpDownEx _numericThickness;
		private AdvancedLabel _labelThickness;

		public WindowFrameEditor (WindowAperture window) : base (window)
		{
			this.InitializeComponent();
			// Set after InitializeComponent, so it replaces the Hand cursor that the designer code
			// assigns to the material picture box.
			_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
		}

		/// <summary>
		/// The constructor does not set this, so it holds the default Direction value until the
		/// creator assigns it, as WindowAperturePropertyTabs does right after construction; only
		/// InnerFrame selects the inner-frame properties.
		/// </summary>
		public Direction Mode { get; set; }
	
		public override void Reset () 
		{
			try
			{
				// Set while the controls are filled so that the ValueChanged handler returns early
				// and does not write partly loaded values back into the aperture; the finally
				// block clears it even if a conversion or the material lookup throws.
				this.UpdatingControls = true;

				bool innerFrameMode = this.Mode == Direction.InnerFrame;
				WindowAperture window = this.Aperture;
				_checkBoxFrameEnabled.Checked = innerFrameMode ? window.InnerFrameEnable : window.OuterFrameEnable;
				// Frame sizes are doubles on the model and decimals on the controls, so each value
				// is converted here on the way in and converted back in
				// _numericWidth_ValueChanged.
				_numericWidth.Value = Convert.ToDecimal(innerFrameMode ? window.InnerFrameWidth : window.OuterFrameWidth);
				_numericThickness.Value = Convert.ToDecimal(innerFrameMode ? window.InnerFrameThickness : window.OuterFrameThickness);
				this.UpdateMaterialPictureBox(window);
			}
			finally
			{
				this.UpdatingControls = false;
			}
		}

		protected override void ApplyTranslations ()
		{
			_checkBoxFrameEnabled.Text = LevelStrings.ENABLE;
			_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
			_labelThickness.Text = LevelStrings.APERTURE_CONTROL_THICKNESS;
			_labelMaterial.Text = LevelStrings.MATERIAL;
		}

		private void UpdateMaterialPictureBox (WindowAperture window)
		{
			// Find selected texture
			string currentTextureName = this.Mode == Direction.InnerFrame ? window.InnerFrameTextureName : window.OuterFrameTextureName;
			// Wraps the texture name in an application texture source and a Material, then asks
			// the texture image manager for the preview image shown in the picture box.
			_pictureBoxMaterial.Image = Priteza.Framework.Document.TextureImageManager.GetTextureImage(new Priteza.Datamodel.Materials.Material(
																			Priteza.Datamodel.Materials.TextureSourceFactory.Application(currentTextureName)));
		}

		/// <summary>
		/// Serves both numeric controls, because InitializeComponent also wires the thickness
		/// control's ValueChanged here, so each call stores width and thickness together for the
		/// selected frame. For example, with Mode set to InnerFrame and the controls at 40 and 12,
		/// editing either control stores InnerFrameWidth 40.0 and InnerFrameThickness 12.0.
		/// </summary>
		private void _numericWidth_ValueChanged (object sender, System.EventArgs e)
		{
			// True during Reset, so values being loaded are not treated as user edits.
			if (this.UpdatingControls)
			{
				return;
			}
			bool innerFrameMode = this.Mode == Direction.InnerFrame;
			WindowAperture window = this.Aperture;
			if (innerFrameMode)
			{
				window.InnerFrameWidth = Convert.ToDouble(_numericWidth.Value);
				window.InnerFrameThickness = Convert.ToDouble(_numericThickness.Value);
			}
			else // outer frame
			{
				window.OuterFrameWidth = Convert.ToDouble(_numericWidth.Value);
				window.OuterFrameThickness = Convert.ToDouble(_numericThickness.Value);
			}			
			this.NotifyPropertiesChanged();
		}

		/// <summary>
		/// Opens the material library on the current texture of the selected frame and passes the
		/// wood category; the choice arrives later through MaterialDialogApplied_Callback, not as a
		/// return value.
		/// </summary>
		private void	_pictureBoxMaterial_Click (object sender, System.EventArgs e)
		{
			WindowAperture window = this.Aperture;
			string currentTextureName = (this.Mode == Direction.InnerFrame) ? window.InnerFrameTextureName : window.OuterFrameTextureName;
			Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(new EventHandler(this.MaterialDialogApplied_Callback),
																 currentTextureName,
																 Priteza.Framework.Materials.MaterialTypeManager.Instance.GetWoodCategory());	
		}

		private void MaterialDialogApplied_Callback (object sender, System.EventArgs e)
		{
			// get current name
			string resultTextureFileName = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultTextureFileName();
			// A null or empty result name means no texture was chosen, so the frame's material
			// stays as it was and no change is announced.
			if (string.IsNullOrEmpty(resultTextureFileName))
			{
				return;
			}
			
			// Set new material in window
			WindowAperture window = this.Aperture;
			if (this.Mode == Direction.InnerFrame)
			{
				window.InnerFrameTextureName = resultTextureFileName;
			}
			else // outer frame
			{
				window.OuterFrameTextureName = resultTextureFileName;
			}

			// Refreshes the preview from the name just stored, then announces the change.
			this.UpdateMaterialPictureBox(window);
			this.NotifyPropertiesChanged();
		}

		/// <summary>
		/// Bound to Click rather than CheckedChanged, so assigning Checked in Reset does not write
		/// back to the aperture.
		/// </summary>
		private void _checkBoxFrameEnabled_Click (object sender, System.EventArgs e)
		{
			WindowAperture window = this.Aperture;
			if (this.Mode == Direction.InnerFrame)
			{
				window.InnerFrameEnable = _checkBoxFrameEnabled.Checked;
			}
			else // outer frame
			{
				window.OuterFrameEnable = _checkBoxFrameEnabled.Checked;
			}

			// Enables or disables every other child control to match the checkbox, so a disabled
			// frame leaves its width, thickness and material inputs unusable while the checkbox
			// itself stays clickable.
			foreach (Control control in this.Controls)
			{
				if (control != _checkBoxFrameEnabled)
				{
					control.Enabled = _checkBoxFrameEnabled.Checked;
				}
			}
			_labelMaterial.Enabled = _checkBoxFrameEnabled.Checked;
			_labelThickness.Enabled = _checkBoxFrameEnabled.Checked;
			_labelWidth.Enabled = _checkBoxFrameEnabled.Checked;

			this.NotifyPropertiesChanged();
		}

		#region Component Designer generated code

		protected override void Dispose (bool disposing)
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// The field is declared as CheckBox but holds an AdvancedCheckBox from the skin
			// control library.
			this._checkBoxFrameEnabled = new AdvancedCheckBox();
			this._labelMaterial = new AdvancedLabel();
			this._pictureBoxMaterial = new AdvancedPictureBox();
			this._labelWidth = new AdvancedLabel();
			this._numericWidth = new NumericUpDownEx();
			this._numericThickness = new NumericUpDownEx();
			this._labelThickness = new AdvancedLabel();
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxMaterial)).BeginInit();
			this.SuspendLayout();
			// 
			// _checkBoxFrameEnabled
			// 
			this._checkBoxFrameEnabled.AutoSize = true;
			this._checkBoxFrameEnabled.BackColor = System.Drawing.Color.Transparent;
			// Starts checked; Reset overwrites this with the frame's stored enable flag.
			this._checkBoxFrameEnabled.Checked = true;
			this._checkBoxFrameEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this._checkBoxFrameEnabled.Location = new System.Drawing.Point(18, 17);
			this._checkBoxFrameEnabled.Name = "m_checkBoxFrameEnabled";
			this._checkBoxFrameEnabled.Size = new System.Drawing.Size(65, 17);
			this._checkBoxFrameEnabled.TabIndex = 32;
			this._checkBoxFrameEnabled.Text = "Enabled";
			this._checkBoxFrameEnabled.UseVisualStyleBackColor = false;
			this._checkBoxFrameEnabled.Click += new System.EventHandler(this._checkBoxFrameEnabled_Click);
			// 
			// _labelMaterial
			// 
			this._labelMaterial.Location = new System.Drawing.Point(21, 134);
			this._labelMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this._labelMaterial.Name = "m_labelMaterial";
			this._labelMaterial.Size = new System.Drawing.Size(139, 101);
			this._labelMaterial.TabIndex = 28;
			this._labelMaterial.Text = "Material";
			this._labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _pictureBoxMaterial
			// 
			this._pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
			this._pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this._pictureBoxMaterial.Location = new System.Drawing.Point(166, 134);
			this._pictureBoxMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
			this._pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			this._pictureBoxMaterial.ShowDialogIndicator = false;
			this._pictureBoxMaterial.ShowSettingsIndicator = false;
			this._pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
			this._pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this._pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.PictureBoxOnly;
			this._pictureBoxMaterial.TabIndex = 30;
			this._pictureBoxMaterial.TabStop = false;
			this._pictureBoxMaterial.Click += new System.EventHandler(this._pictureBoxMaterial_Click);
			// 
			// _labelWidth
			// 
			this._labelWidth.Location = new System.Drawing.Point(15, 59);
			this._labelWidth.Name = "m_labelWidth";
			this._labelWidth.Size = new System.Drawing.Size(145, 27);
			this._labelWidth.TabIndex = 33;
			this._labelWidth.Text = "Width";
			this._labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _numericWidth
			// 
			this._numericWidth.BackColor = System.Drawing.Color.White;
			this._numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._numericWidth.DecimalPlaces = 1;
			this._numericWidth.Empty = false;
			this._numericWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._numericWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// Each decimal is built from its four raw int parts, and the last part carries the
			// scale: 65536 sets one decimal place, so this list is 0.1, 0.5, 1, 5, 10, 50 and 100.
			this._numericWidth.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
			// Imperial step choices are given as inch fractions, from a sixteenth of an inch up to
			// 48 inches.
			this._numericWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this._numericWidth.Location = new System.Drawing.Point(166, 64);
			// Accepted width range is 5 to 500.
			this._numericWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this._numericWidth.MaximumSize = new System.Drawing.Size(1000, 27);
			this._numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this._numericWidth.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this._numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this._numericWidth.Name = "m_numericWidth";
			this._numericWidth.QuickMode = false;
			this._numericWidth.ReadOnly = false;
			this._numericWidth.Size = new System.Drawing.Size(136, 20);
			this._numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this._numericWidth.TabIndex = 34;
			this._numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this._numericWidth.UnitID = Priteza.Framework.Unit.UnitID.Unknown;
			this._numericWidth.UseUnitsFromSettings = true;
			this._numericWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericWidth.VisibleButtons = true;
			this._numericWidth.VisibleIncrementButton = true;
			this._numericWidth.VisibleUnit = true;
			this._numericWidth.ValueChanged += new System.EventHandler(this._numericWidth_ValueChanged);
			// 
			// _numericThickness
			// 
			this._numericThickness.BackColor = System.Drawing.Color.White;
			this._numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._numericThickness.DecimalPlaces = 1;
			this._numericThickness.Empty = false;
			this._numericThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._numericThickness.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._numericThickness.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
			this._numericThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this._numericThickness.Location = new System.Drawing.Point(166, 97);
			this._numericThickness.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this._numericThickness.MaximumSize = new System.Drawing.Size(1000, 27);
			this._numericThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this._numericThickness.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this._numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
			this._numericThickness.Name = "m_numericThickness";
			this._numericThickness.QuickMode = false;
			this._numericThickness.ReadOnly = false;
			this._numericThickness.Size = new System.Drawing.Size(136, 20);
			this._numericThickness.SizeButtons = new System.Drawing.Size(20, 18);
			this._numericThickness.TabIndex = 34;
			this._numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this._numericThickness.UnitID = Priteza.Framework.Unit.UnitID.Unknown;
			this._numericThickness.UseUnitsFromSettings = true;
			this._numericThickness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericThickness.VisibleButtons = true;
			this._numericThickness.VisibleIncrementButton = true;
			this._numericThickness.VisibleUnit = true;
			// Wired to the width handler, which saves both numbers, so the same handler serves
			// this control.
			this._numericThickness.ValueChanged += new System.EventHandler(this._numericWidth_ValueChanged);
			// 
			// _labelThickness
			// 
			this._labelThickness.Location = new System.Drawing.Point(18, 92);
			this._labelThickness.Name = "m_labelThickness";
			this._labelThickness.Size = new System.Drawing.Size(142, 27);
			this._labelThickness.TabIndex = 33;
			this._labelThickness.Text = "Thickness";
			this._labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// WindowFrameControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			// The order of Add calls sets the z-order and the order in which the checkbox handler
			// walks Controls.
			this.Controls.Add(this._labelThickness);
			this.Controls.Add(this._numericThickness);
			this.Controls.Add(this._labelWidth);
			this.Controls.Add(this._numericWidth);
			this.Controls.Add(this._checkBoxFrameEnabled);
			this.Controls.Add(this._labelMaterial);
			this.Controls.Add(this._pictureBoxMaterial);
			this.Name = "WindowFrameControl";
			this.Size = new System.Drawing.Size(400, 420);
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxMaterial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

	/// <summary>
	/// Builds the tab set for one window aperture; every page's editor gets the same aperture
	/// object, so edits on any tab change that one window.
	/// </summary>
	internal class WindowAperturePropertyTabs : ApertureTabBuilderBase<WindowAperture>
	{
		private WindowAperture _aperture = null;

		public WindowAperturePropertyTabs (WindowAperture window) : base ()
		{
			// Rejected here, so a null window fails at construction instead of inside the editors
			// that GetControls creates.
			if (window == null)
			{
				throw new ArgumentNullException("window");
			}
			_aperture = window;
		}

		/// <summary>
		/// Creates new pages and editors on every call, in the fixed order window, frame, filling,
		/// inner frame, handle and rounded part height; each editor fills its page and scales by
		/// font from a 6 by 13 base.
		/// </summary>
		public override ApertureTabPage[] GetControls () 
		{
			// Window
			ApertureTabPage windowTab = new ApertureTabPage();
			windowTab.Text = LevelStrings.WINDOW;
			ApertureGeneralControl controlWindow = new ApertureGeneralControl(_aperture);;
			controlWindow.Dock = DockStyle.Fill;
			controlWindow.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlWindow.AutoScaleMode = AutoScaleMode.Font;				
			windowTab.Controls.Add(controlWindow);

			// Window Frame
			ApertureTabPage windowFrameTab = new ApertureTabPage();
			windowFrameTab.Text = LevelStrings.WINDOW_FRAME_CONTROL;
			WindowFrameEditor controlWindowFrame = new WindowFrameEditor(_aperture);
			// The outer-frame and inner-frame tabs use the same editor class and differ only in
			// Mode, which is set right after construction.
			controlWindowFrame.Mode = Direction.OuterFrame;
			controlWindowFrame.Dock = DockStyle.Fill;
			controlWindowFrame.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlWindowFrame.AutoScaleMode = AutoScaleMode.Font;
			windowFrameTab.Controls.Add(controlWindowFrame);

			// Window filling
			ApertureTabPage windowFillingTab = new ApertureTabPage();
			windowFillingTab.Text = LevelStrings.WINDOW_CONTROL;
			WindowFillingControl controlWindowFilling = new WindowFillingControl(_aperture);
			controlWindowFilling.Dock = DockStyle.Fill;
			controlWindowFilling.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlWindowFilling.AutoScaleMode = AutoScaleMode.Font;
			windowFillingTab.Controls.Add(controlWindowFilling);

			// Inner Frame
			ApertureTabPage windowEmbrasureTab = new ApertureTabPage();
			windowEmbrasureTab.Text = LevelStrings.WINDOW_INNER_FRAME;
			WindowFrameEditor controlEmbrasure = new WindowFrameEditor(_aperture);
			controlEmbrasure.Mode = Direction.InnerFrame;
			controlEmbrasure.Dock = DockStyle.Fill;
			controlEmbrasure.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlEmbrasure.AutoScaleMode = AutoScaleMode.Font;
			windowEmbrasureTab.Controls.Add(controlEmbrasure);

			// Handle
			ApertureTabPage handleTab = new ApertureTabPage();
			handleTab.Text = LevelStrings.HANDLE_CONTROL;
			HandleControl controlHandle = new HandleControl(_aperture);
			controlHandle.Dock = DockStyle.Fill;
			controlHandle.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlHandle.AutoScaleMode = AutoScaleMode.Font;
			handleTab.Controls.Add(controlHandle);
			// Hidden for triangular and semicircle windows, subclasses included because of the is
			// checks; a TriangularWindow gets Visible false here.
			handleTab.Visible = !(_aperture is TriangularWindow) && !(_aperture is SemicircleWindow);

			// Rounded part height
			ApertureTabPage roundedPartHeightTab = new ApertureTabPage();
			roundedPartHeightTab.Text = LevelStrings.ROUNDED_PART_HEIGHT_CONTROL;
			WindowApertureControl controlRoundedPartHeightControl = new WindowApertureControl(_aperture);
			controlRoundedPartHeightControl.Dock = DockStyle.Fill;
			controlRoundedPartHeightControl.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			controlRoundedPartHeightControl.AutoScaleMode = AutoScaleMode.Font;
			roundedPartHeightTab.Controls.Add(controlRoundedPartHeightControl);
			// Shown only for the three top-rounded window types and their subclasses; any other
			// window, such as a SemicircleWindow, gets this page with Visible false.
			roundedPartHeightTab.Visible = _aperture is TopRoundedWindow || _aperture is TopRoundedDoubleWindow || _aperture is TopRoundedWindowEx;

			// All six pages are returned, hidden ones included, with Visible set as above.
			return new ApertureTabPage[] { windowTab, windowFrameTab, windowFillingTab, windowEmbrasureTab, handleTab, roundedPartHeightTab };
		}
	}
}
