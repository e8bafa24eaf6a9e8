/*
 * Edits the filling and crossbeam settings of the WindowAperture held by the base class. Reset
 * copies the aperture's values into the controls while UpdatingControls is set. The ValueChanged
 * and Click handlers write user edits back into the aperture and then call
 * NotifyPropertiesChanged. Clicking the material picture opens a library browser, and its callback
 * stores the chosen texture name and redraws the preview. Triangular windows get the crossbeam
 * section disabled, and ApplyTranslations supplies the localized captions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel;
using Priteza.Framework.Document;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using static Priteza.Framework.Unit;
using Priteza.Framework.Materials;
using Priteza.LevelEditor;

namespace ApertureEditor
{
	/// <summary>
	/// Summary description for WindowFillingControl.
	/// </summary>
	public class WindowFillingControl : ApertureControlBase<WindowAperture>
	{
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparency;
		/// <summary>
		/// Shows an inverted 0 to 100 scale of the aperture's 0 to 255 FillingTransparency; see
		/// Reset and m_numericTransparency_ValueChanged for the conversion.
		/// </summary>
		private Priteza.Framework.Skin.Controls.NumericUpDownTransparency m_numericTransparency;
		private System.Windows.Forms.CheckBox m_checkBoxFillingEnabled;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMaterial;
		private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxMaterial;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxCrossbeams;
		private System.Windows.Forms.CheckBox m_checkBoxCrossbeamsEnabled;
		/// <summary>
		/// The designer gives this a 300 to 3000 range, but the constructor replaces it with 0 to
		/// 20 before any value is loaded.
		/// </summary>
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVerticalCount;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHorizontalCount;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVerticalWidth;
		/// <summary>
		/// One value drives both the horizontal and the vertical beam thickness.
		/// </summary>
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericThickness;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHorizontalWidth;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVerticalCount;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelHorizontalCount;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVerticalWidth;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelThicknessCrossbeams;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelHorizontalWidth;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVerticalCrossbeams;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelHorizontalCrossbeams;
	

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aperture"></param>
		public WindowFillingControl(WindowAperture aperture) : base(aperture)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();


			// Replaces the Hand cursor set in InitializeComponent with the skin's own cursor.
			m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");

			//current measurement system set
			m_numericHorizontalCount.ListIncrement = new decimal[] {1, 5};
			// These settings run after InitializeComponent, so they override the designer's 300 to
			// 3000 range and its settings-based units for both count fields.
			m_numericHorizontalCount.Minimum = 0;
			m_numericHorizontalCount.Maximum = 20;
			m_numericHorizontalCount.UnitID = UnitID.UnitDimensionLess;
			m_numericHorizontalCount.UseUnitsFromSettings = false;
			m_numericHorizontalCount.VisibleButtons = true;
			m_numericVerticalCount.ListIncrement = new decimal[] {1, 5};
			m_numericVerticalCount.Minimum = 0;
			m_numericVerticalCount.Maximum = 20;
			m_numericVerticalCount.UnitID = UnitID.UnitDimensionLess;
			m_numericVerticalCount.UseUnitsFromSettings = false;
			m_numericVerticalCount.VisibleButtons = true;
		}

		#region Overrides

		//refresh control
		public override void Reset()
		{
			try
			{
				// Setting Value on the numerics below raises ValueChanged, and their handlers
				// return early while this flag is true. Without it, every loaded field would be
				// written back into the aperture and trigger a notification. Assigning Checked
				// does not raise the Click handlers, so the checkboxes need no guard.
				UpdatingControls = true;

				WindowAperture windowAperture = this.Aperture;

				//filling items
				m_checkBoxFillingEnabled.Checked = windowAperture.FillingEnable;
				// Inverts the 0 to 255 stored value onto a 0 to 100 scale, so 255 shows as 0 and 0
				// shows as 100.
				m_numericTransparency.Value = 100 - windowAperture.FillingTransparency * 100 / 255;
				this.RefreshTextureDisplay(windowAperture);

				//cross beams items
				m_checkBoxCrossbeamsEnabled.Checked = windowAperture.CrossBeamsEnable;
				// The aperture's separate VerticalBeamThickness is not read back; this field shows
				// only the horizontal value.
				m_numericThickness.Value = Convert.ToDecimal(windowAperture.HorizontalBeamThickness);
				m_numericHorizontalCount.Value = Convert.ToDecimal(windowAperture.HorizontalBeamCount);
				m_numericHorizontalWidth.Value = Convert.ToDecimal(windowAperture.HorizontalBeamWidth);
				m_numericVerticalCount.Value = Convert.ToDecimal(windowAperture.VerticalBeamCount);
				m_numericVerticalWidth.Value = Convert.ToDecimal(windowAperture.VerticalBeamWidth);


				//---- EXCEPTIONS
				//---- Triangular windows doesn't support Cross beams
				bool isTriangular = windowAperture is TriangularWindowLeft || windowAperture is TriangularWindowRight;
				// Labels inside the group box are also disabled one by one, in addition to the
				// group box itself.
				m_groupBoxCrossbeams.Enabled = !isTriangular;
				m_labelHorizontalCount.Enabled = !isTriangular; 
				m_labelVerticalCount.Enabled = !isTriangular; 
				m_labelHorizontalCrossbeams.Enabled = !isTriangular; 
				m_labelVerticalCrossbeams.Enabled = !isTriangular; 
				m_labelHorizontalWidth.Enabled = !isTriangular; 
				m_labelVerticalWidth.Enabled = !isTriangular; 
				m_labelThicknessCrossbeams.Enabled = !isTriangular; 
			}
			finally
			{
				// The finally block clears the flag even if a conversion or assignment above
				// throws, so later user edits are not silently ignored.
				UpdatingControls = false;
			}
		}

		//localize controls
		protected override void ApplyTranslations()
		{
			//filling
			this.m_checkBoxFillingEnabled.Text = LevelStrings.ENABLE;
			this.m_labelTransparency.Text = LevelStrings.TRANSPARENCY;
			this.m_labelMaterial.Text =LevelStrings.MATERIAL;

			//cross beams
			this.m_groupBoxCrossbeams.Text = LevelStrings.CROSSBEAMS_CONTROL;
			this.m_checkBoxCrossbeamsEnabled.Text = LevelStrings.ENABLE;
			this.m_labelThicknessCrossbeams.Text = LevelStrings.APERTURE_CONTROL_THICKNESS;
			this.m_labelHorizontalCrossbeams.Text = LevelStrings.CROSSBEAMS_CONTROL_HORIZONTAL;
			this.m_labelVerticalCrossbeams.Text = LevelStrings.CROSSBEAMS_CONTROL_VERTICAL;
			this.m_labelHorizontalCount.Text = LevelStrings.APERTURE_CONTROL_NUMBER;
			this.m_labelHorizontalWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
			this.m_labelVerticalCount.Text = LevelStrings.APERTURE_CONTROL_NUMBER;
			this.m_labelVerticalWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
		}


		//refresh texture display
		private void RefreshTextureDisplay(WindowAperture window)
		{
			// Create new window image
			Size size = DpiCompensateHelper.CompensateDpi( new Size(100, 100) );   //first dims
			// The preview is requested at 100 by 100 pixels, scaled for DPI, which matches the
			// picture box's designed size.
			m_pictureBoxMaterial.Image = TextureImageManager.GetTextureImage(new Material(TextureSourceFactory.Application(window.FillingTextureName)), size);
		}

		#endregion

		//transparency changed
		private void m_numericTransparency_ValueChanged(object sender, EventArgs e)
		{
			if (UpdatingControls) return;

			// Reverses the mapping in Reset using integer arithmetic. For example, 50 becomes 50 *
			// 255 / 100 = 127, and 255 - 127 = 128. ToInt16 drops any fractional part, so 33.7 is
			// treated as 33.
			int transp = 255 - decimal.ToInt16(m_numericTransparency.Value) * 255 / 100;
			this.Aperture.FillingTransparency = transp;

			this.NotifyPropertiesChanged();
		}

		//opening the material browser to select new texture source
		private void m_pictureBoxFilling_Click(object sender, EventArgs e)
		{
			// The dialog returns at once with a callback; the result is read in
			// OnFillingTextureChanged. If there is no aperture, the current texture name is passed
			// as an empty string.
			Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(
				new EventHandler(OnFillingTextureChanged), (this.Aperture == null) ? string.Empty : this.Aperture.FillingTextureName, MaterialTypeManager.Instance.GetColorCategory()
				);
		}

		//setting new material texture
		private void OnFillingTextureChanged(object sender, EventArgs e)
		{
			string fileName = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultTextureFileName();
			// A null or empty result means no texture was chosen, so the aperture is left
			// unchanged and no notification is sent.
			if (String.IsNullOrEmpty(fileName)) return;

			this.Aperture.FillingTextureName = fileName;
			// The preview is rebuilt from the aperture, so it shows the name just stored.
			this.RefreshTextureDisplay(this.Aperture);

			this.NotifyPropertiesChanged();
		}

		//filling of aperture enabled
		private void m_checkBoxFillingEnabled_Click(object sender, EventArgs e)
		{
			//enabled or disabled texturing of apertures
			this.Aperture.FillingEnable = m_checkBoxFillingEnabled.Checked;

			//setting controls
			foreach (Control control in this.Controls)
			{
				// Only top-level controls are toggled, and the crossbeam group box is one of them.
				// Its contents follow its Enabled state, and the checkbox itself stays usable.
				if (control != m_checkBoxFillingEnabled)
					control.Enabled = m_checkBoxFillingEnabled.Checked;
			}

			this.NotifyPropertiesChanged();
		}

		//enabled the cross beams
		private void m_checkBoxCrossbeamsEnabled_Click(object sender, EventArgs e)
		{
			//enabled or disabled crossbeams of apertures
			this.Aperture.CrossBeamsEnable = m_checkBoxCrossbeamsEnabled.Checked;

			//setting controls
			foreach (Control control in m_groupBoxCrossbeams.Controls)
			{
				// Toggles only the group box's children, leaving the crossbeam checkbox clickable
				// so it can be re-enabled.
				if (control != m_checkBoxCrossbeamsEnabled)
					control.Enabled = m_checkBoxCrossbeamsEnabled.Checked;
			}

			this.NotifyPropertiesChanged();
		}

		//crossbeams changed
		private void m_numericHorizontal_ValueChanged(object sender, EventArgs e)
		{
			// All five crossbeam numerics share this handler, so any single edit rewrites all six
			// beam properties from the current control values.
			if (UpdatingControls) return;

			this.Aperture.HorizontalBeamThickness   = System.Convert.ToDouble(m_numericThickness.Value);
			// The single thickness field is copied to both beam directions.
			this.Aperture.VerticalBeamThickness     = System.Convert.ToDouble(m_numericThickness.Value);
			// Convert.ToUInt32 rounds a decimal to the nearest whole number, with ties going to
			// even: 2.5 gives 2 and 3.5 gives 4.
			this.Aperture.HorizontalBeamCount = System.Convert.ToUInt32(m_numericHorizontalCount.Value);
			this.Aperture.HorizontalBeamWidth = System.Convert.ToDouble(m_numericHorizontalWidth.Value);
			this.Aperture.VerticalBeamCount = System.Convert.ToUInt32(m_numericVerticalCount.Value);
			this.Aperture.VerticalBeamWidth  = System.Convert.ToDouble(m_numericVerticalWidth.Value);

			this.NotifyPropertiesChanged();
		}

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null if InitializeComponent never ran, so it is checked before
				// it is disposed.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is disposed on both paths, including finalizer calls where disposing
			// is false.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_labelTransparency = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericTransparency = new Priteza.Framework.Skin.Controls.NumericUpDownTransparency();
			this.m_checkBoxFillingEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_labelMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
			this.m_groupBoxCrossbeams = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_numericVerticalCount = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericHorizontalCount = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericVerticalWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericThickness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericHorizontalWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelVerticalCount = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelHorizontalCount = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelVerticalWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelThicknessCrossbeams = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelHorizontalWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelVerticalCrossbeams = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelHorizontalCrossbeams = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_checkBoxCrossbeamsEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
			this.m_groupBoxCrossbeams.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_labelTransparency
			// 
			this.m_labelTransparency.Location = new System.Drawing.Point(15, 59);
			this.m_labelTransparency.Name = "m_labelTransparency";
			this.m_labelTransparency.Size = new System.Drawing.Size(145, 27);
			this.m_labelTransparency.TabIndex = 39;
			this.m_labelTransparency.Text = "Transparency";
			this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericTransparency
			// 
			this.m_numericTransparency.BackColor = System.Drawing.Color.White;
			this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericTransparency.DecimalPlaces = 1;
			this.m_numericTransparency.Empty = false;
			this.m_numericTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericTransparency.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericTransparency.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            2,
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
            15,
            0,
            0,
            0}),
        new decimal(new int[] {
            20,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0})};
			this.m_numericTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericTransparency.Location = new System.Drawing.Point(166, 64);
			this.m_numericTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericTransparency.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericTransparency.Name = "m_numericTransparency";
			this.m_numericTransparency.QuickMode = false;
			this.m_numericTransparency.ReadOnly = false;
			this.m_numericTransparency.Size = new System.Drawing.Size(136, 20);
			this.m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericTransparency.TabIndex = 40;
			this.m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericTransparency.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericTransparency.UseUnitsFromSettings = false;
			this.m_numericTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericTransparency.VisibleButtons = true;
			this.m_numericTransparency.VisibleIncrementButton = false;
			this.m_numericTransparency.VisibleUnit = false;
			this.m_numericTransparency.ValueChanged += new System.EventHandler(this.m_numericTransparency_ValueChanged);
			// 
			// m_checkBoxFillingEnabled
			// 
			this.m_checkBoxFillingEnabled.AutoSize = true;
			this.m_checkBoxFillingEnabled.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxFillingEnabled.Checked = true;
			this.m_checkBoxFillingEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxFillingEnabled.Location = new System.Drawing.Point(18, 17);
			this.m_checkBoxFillingEnabled.Name = "m_checkBoxFillingEnabled";
			this.m_checkBoxFillingEnabled.Size = new System.Drawing.Size(65, 17);
			this.m_checkBoxFillingEnabled.TabIndex = 37;
			this.m_checkBoxFillingEnabled.Text = "Enabled";
			this.m_checkBoxFillingEnabled.UseVisualStyleBackColor = false;
			this.m_checkBoxFillingEnabled.Click += new System.EventHandler(this.m_checkBoxFillingEnabled_Click);
			// 
			// m_labelMaterial
			// 
			this.m_labelMaterial.Location = new System.Drawing.Point(15, 101);
			this.m_labelMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this.m_labelMaterial.Name = "m_labelMaterial";
			this.m_labelMaterial.Size = new System.Drawing.Size(145, 101);
			this.m_labelMaterial.TabIndex = 35;
			this.m_labelMaterial.Text = "Material";
			this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_pictureBoxMaterial
			// 
			this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxMaterial.Location = new System.Drawing.Point(166, 101);
			this.m_pictureBoxMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
			this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
			this.m_pictureBoxMaterial.ShowDialogIndicator = false;
			this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
			this.m_pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
			this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.SunkenOuter;
			this.m_pictureBoxMaterial.TabIndex = 36;
			this.m_pictureBoxMaterial.TabStop = false;
			this.m_pictureBoxMaterial.Click += new System.EventHandler(this.m_pictureBoxFilling_Click);
			// 
			// m_groupBoxCrossbeams
			// 
			this.m_groupBoxCrossbeams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBoxCrossbeams.BackColor = System.Drawing.Color.Transparent;
			this.m_groupBoxCrossbeams.BoldHeader = true;
			this.m_groupBoxCrossbeams.BottomBorderImage = null;
			this.m_groupBoxCrossbeams.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
			this.m_groupBoxCrossbeams.Controls.Add(this.m_numericVerticalCount);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_numericHorizontalCount);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_numericVerticalWidth);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_numericThickness);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_numericHorizontalWidth);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelVerticalCount);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelHorizontalCount);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelVerticalWidth);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelThicknessCrossbeams);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelHorizontalWidth);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelVerticalCrossbeams);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_labelHorizontalCrossbeams);
			this.m_groupBoxCrossbeams.Controls.Add(this.m_checkBoxCrossbeamsEnabled);
			this.m_groupBoxCrossbeams.DrawLeftLine = false;
			this.m_groupBoxCrossbeams.Location = new System.Drawing.Point(0, 226);
			this.m_groupBoxCrossbeams.Name = "m_groupBoxCrossbeams";
			this.m_groupBoxCrossbeams.Padding = new System.Windows.Forms.Padding(3, 15, 3, 3);
			this.m_groupBoxCrossbeams.Size = new System.Drawing.Size(400, 426);
			this.m_groupBoxCrossbeams.TabIndex = 41;
			this.m_groupBoxCrossbeams.TabStop = false;
			this.m_groupBoxCrossbeams.Text = "Crossbeams";
			this.m_groupBoxCrossbeams.TopBorderImage = null;
			this.m_groupBoxCrossbeams.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Double;
			// 
			// m_numericVerticalCount
			// 
			this.m_numericVerticalCount.BackColor = System.Drawing.Color.White;
			this.m_numericVerticalCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericVerticalCount.DecimalPlaces = 1;
			this.m_numericVerticalCount.Empty = false;
			this.m_numericVerticalCount.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericVerticalCount.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericVerticalCount.ListIncrement = new decimal[] {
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
			this.m_numericVerticalCount.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericVerticalCount.Location = new System.Drawing.Point(166, 250);
			this.m_numericVerticalCount.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
			this.m_numericVerticalCount.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericVerticalCount.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericVerticalCount.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericVerticalCount.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericVerticalCount.Name = "m_numericVerticalCount";
			this.m_numericVerticalCount.QuickMode = false;
			this.m_numericVerticalCount.ReadOnly = false;
			this.m_numericVerticalCount.Size = new System.Drawing.Size(136, 20);
			this.m_numericVerticalCount.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericVerticalCount.TabIndex = 37;
			this.m_numericVerticalCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericVerticalCount.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericVerticalCount.UseUnitsFromSettings = true;
			this.m_numericVerticalCount.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericVerticalCount.VisibleButtons = true;
			this.m_numericVerticalCount.VisibleIncrementButton = false;
			this.m_numericVerticalCount.VisibleUnit = false;
			this.m_numericVerticalCount.ValueChanged += new System.EventHandler(this.m_numericHorizontal_ValueChanged);
			// 
			// m_numericHorizontalCount
			// 
			this.m_numericHorizontalCount.BackColor = System.Drawing.Color.White;
			this.m_numericHorizontalCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericHorizontalCount.DecimalPlaces = 1;
			this.m_numericHorizontalCount.Empty = false;
			this.m_numericHorizontalCount.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericHorizontalCount.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericHorizontalCount.ListIncrement = new decimal[] {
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
			this.m_numericHorizontalCount.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericHorizontalCount.Location = new System.Drawing.Point(166, 143);
			this.m_numericHorizontalCount.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
			this.m_numericHorizontalCount.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericHorizontalCount.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericHorizontalCount.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericHorizontalCount.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericHorizontalCount.Name = "m_numericHorizontalCount";
			this.m_numericHorizontalCount.QuickMode = false;
			this.m_numericHorizontalCount.ReadOnly = false;
			this.m_numericHorizontalCount.Size = new System.Drawing.Size(136, 20);
			this.m_numericHorizontalCount.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericHorizontalCount.TabIndex = 37;
			this.m_numericHorizontalCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericHorizontalCount.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericHorizontalCount.UseUnitsFromSettings = true;
			this.m_numericHorizontalCount.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericHorizontalCount.VisibleButtons = true;
			this.m_numericHorizontalCount.VisibleIncrementButton = false;
			this.m_numericHorizontalCount.VisibleUnit = false;
			this.m_numericHorizontalCount.ValueChanged += new System.EventHandler(this.m_numericHorizontal_ValueChanged);
			// 
			// m_numericVerticalWidth
			// 
			this.m_numericVerticalWidth.BackColor = System.Drawing.Color.White;
			this.m_numericVerticalWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericVerticalWidth.DecimalPlaces = 1;
			this.m_numericVerticalWidth.Empty = false;
			this.m_numericVerticalWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericVerticalWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericVerticalWidth.ListIncrement = new decimal[] {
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
			this.m_numericVerticalWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericVerticalWidth.Location = new System.Drawing.Point(166, 282);
			this.m_numericVerticalWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericVerticalWidth.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericVerticalWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericVerticalWidth.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_numericVerticalWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericVerticalWidth.Name = "m_numericVerticalWidth";
			this.m_numericVerticalWidth.QuickMode = false;
			this.m_numericVerticalWidth.ReadOnly = false;
			this.m_numericVerticalWidth.Size = new System.Drawing.Size(136, 20);
			this.m_numericVerticalWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericVerticalWidth.TabIndex = 38;
			this.m_numericVerticalWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericVerticalWidth.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericVerticalWidth.UseUnitsFromSettings = true;
			this.m_numericVerticalWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericVerticalWidth.VisibleButtons = true;
			this.m_numericVerticalWidth.VisibleIncrementButton = true;
			this.m_numericVerticalWidth.VisibleUnit = true;
			this.m_numericVerticalWidth.ValueChanged += new System.EventHandler(this.m_numericHorizontal_ValueChanged);
			// 
			// m_numericThickness
			// 
			this.m_numericThickness.BackColor = System.Drawing.Color.White;
			this.m_numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericThickness.DecimalPlaces = 1;
			this.m_numericThickness.Empty = false;
			this.m_numericThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericThickness.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericThickness.ListIncrement = new decimal[] {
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
			this.m_numericThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericThickness.Location = new System.Drawing.Point(166, 76);
			this.m_numericThickness.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericThickness.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericThickness.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericThickness.Name = "m_numericThickness";
			this.m_numericThickness.QuickMode = false;
			this.m_numericThickness.ReadOnly = false;
			this.m_numericThickness.Size = new System.Drawing.Size(136, 20);
			this.m_numericThickness.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericThickness.TabIndex = 38;
			this.m_numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericThickness.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericThickness.UseUnitsFromSettings = true;
			this.m_numericThickness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericThickness.VisibleButtons = true;
			this.m_numericThickness.VisibleIncrementButton = true;
			this.m_numericThickness.VisibleUnit = true;
			this.m_numericThickness.ValueChanged += new System.EventHandler(this.m_numericHorizontal_ValueChanged);
			// 
			// m_numericHorizontalWidth
			// 
			this.m_numericHorizontalWidth.BackColor = System.Drawing.Color.White;
			this.m_numericHorizontalWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericHorizontalWidth.DecimalPlaces = 1;
			this.m_numericHorizontalWidth.Empty = false;
			this.m_numericHorizontalWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericHorizontalWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericHorizontalWidth.ListIncrement = new decimal[] {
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
			this.m_numericHorizontalWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericHorizontalWidth.Location = new System.Drawing.Point(166, 175);
			this.m_numericHorizontalWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericHorizontalWidth.MaximumSize = new System.Drawing.Size(1000, 27);
			this.m_numericHorizontalWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
			this.m_numericHorizontalWidth.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_numericHorizontalWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericHorizontalWidth.Name = "m_numericHorizontalWidth";
			this.m_numericHorizontalWidth.QuickMode = false;
			this.m_numericHorizontalWidth.ReadOnly = false;
			this.m_numericHorizontalWidth.Size = new System.Drawing.Size(136, 20);
			this.m_numericHorizontalWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericHorizontalWidth.TabIndex = 38;
			this.m_numericHorizontalWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericHorizontalWidth.UnitID = Priteza.Framework.Unit.UnitID.UnitDimensionLess;
			this.m_numericHorizontalWidth.UseUnitsFromSettings = true;
			this.m_numericHorizontalWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericHorizontalWidth.VisibleButtons = true;
			this.m_numericHorizontalWidth.VisibleIncrementButton = true;
			this.m_numericHorizontalWidth.VisibleUnit = true;
			this.m_numericHorizontalWidth.ValueChanged += new System.EventHandler(this.m_numericHorizontal_ValueChanged);
			// 
			// m_labelVerticalCount
			// 
			this.m_labelVerticalCount.Location = new System.Drawing.Point(15, 246);
			this.m_labelVerticalCount.Name = "m_labelVerticalCount";
			this.m_labelVerticalCount.Size = new System.Drawing.Size(145, 29);
			this.m_labelVerticalCount.TabIndex = 35;
			this.m_labelVerticalCount.Text = "Count";
			this.m_labelVerticalCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelHorizontalCount
			// 
			this.m_labelHorizontalCount.Location = new System.Drawing.Point(18, 139);
			this.m_labelHorizontalCount.Name = "m_labelHorizontalCount";
			this.m_labelHorizontalCount.Size = new System.Drawing.Size(142, 29);
			this.m_labelHorizontalCount.TabIndex = 35;
			this.m_labelHorizontalCount.Text = "Count";
			this.m_labelHorizontalCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelVerticalWidth
			// 
			this.m_labelVerticalWidth.Location = new System.Drawing.Point(15, 278);
			this.m_labelVerticalWidth.Name = "m_labelVerticalWidth";
			this.m_labelVerticalWidth.Size = new System.Drawing.Size(145, 29);
			this.m_labelVerticalWidth.TabIndex = 36;
			this.m_labelVerticalWidth.Text = "Width";
			this.m_labelVerticalWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelThicknessCrossbeams
			// 
			this.m_labelThicknessCrossbeams.Location = new System.Drawing.Point(15, 71);
			this.m_labelThicknessCrossbeams.Name = "m_labelThicknessCrossbeams";
			this.m_labelThicknessCrossbeams.Size = new System.Drawing.Size(145, 29);
			this.m_labelThicknessCrossbeams.TabIndex = 36;
			this.m_labelThicknessCrossbeams.Text = "Thickness";
			this.m_labelThicknessCrossbeams.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelHorizontalWidth
			// 
			this.m_labelHorizontalWidth.Location = new System.Drawing.Point(18, 171);
			this.m_labelHorizontalWidth.Name = "m_labelHorizontalWidth";
			this.m_labelHorizontalWidth.Size = new System.Drawing.Size(142, 29);
			this.m_labelHorizontalWidth.TabIndex = 36;
			this.m_labelHorizontalWidth.Text = "Width";
			this.m_labelHorizontalWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelVerticalCrossbeams
			// 
			this.m_labelVerticalCrossbeams.Location = new System.Drawing.Point(130, 218);
			this.m_labelVerticalCrossbeams.Name = "m_labelVerticalCrossbeams";
			this.m_labelVerticalCrossbeams.Size = new System.Drawing.Size(172, 29);
			this.m_labelVerticalCrossbeams.TabIndex = 34;
			this.m_labelVerticalCrossbeams.Text = "Vertical";
			this.m_labelVerticalCrossbeams.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelHorizontalCrossbeams
			// 
			this.m_labelHorizontalCrossbeams.Location = new System.Drawing.Point(130, 110);
			this.m_labelHorizontalCrossbeams.Name = "m_labelHorizontalCrossbeams";
			this.m_labelHorizontalCrossbeams.Size = new System.Drawing.Size(172, 29);
			this.m_labelHorizontalCrossbeams.TabIndex = 34;
			this.m_labelHorizontalCrossbeams.Text = "Horizontal";
			this.m_labelHorizontalCrossbeams.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_checkBoxCrossbeamsEnabled
			// 
			this.m_checkBoxCrossbeamsEnabled.AutoSize = true;
			this.m_checkBoxCrossbeamsEnabled.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxCrossbeamsEnabled.Location = new System.Drawing.Point(15, 48);
			this.m_checkBoxCrossbeamsEnabled.Name = "m_checkBoxCrossbeamsEnabled";
			this.m_checkBoxCrossbeamsEnabled.Size = new System.Drawing.Size(65, 17);
			this.m_checkBoxCrossbeamsEnabled.TabIndex = 30;
			this.m_checkBoxCrossbeamsEnabled.Text = "Enabled";
			this.m_checkBoxCrossbeamsEnabled.UseVisualStyleBackColor = false;
			this.m_checkBoxCrossbeamsEnabled.Click += new System.EventHandler(this.m_checkBoxCrossbeamsEnabled_Click);
			// 
			// WindowFillingControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_groupBoxCrossbeams);
			this.Controls.Add(this.m_labelTransparency);
			this.Controls.Add(this.m_numericTransparency);
			this.Controls.Add(this.m_checkBoxFillingEnabled);
			this.Controls.Add(this.m_labelMaterial);
			this.Controls.Add(this.m_pictureBoxMaterial);
			this.Name = "WindowFillingControl";
			this.Size = new System.Drawing.Size(400, 658);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
			this.m_groupBoxCrossbeams.ResumeLayout(false);
			this.m_groupBoxCrossbeams.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
