/*
 * Edits a light template made of a fill light, a focus light with an optional IES profile, and a
 * niche LED profile. InitForm loads the ceiling-light library once into a cache, and adds the
 * cache to both light combo boxes in the same order, so a combo's SelectedIndex indexes the cache
 * directly. Picking a light in a combo resets its brightness, and for the focus light its IES map,
 * to that light's defaults. SetProperties can run before InitForm; it parks the properties, and
 * InitForm replays them once the combos are filled. GetTemplateProperties reads the controls back
 * into a new LightTemplateProperties, which Apply and Save As pass on as named operations.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;


#endregion

namespace Priteza.Framework.Forms
{
	public class LightTemplatePropertiesForm : PritezaDialog
	{
		private AdvancedButton m_buttonApply;

		private AdvancedCheckBox m_checkBoxApplyFocusLightsForWalls;

		private AdvancedPanel m_bottom_panel;

		private Label m_labelFocusLightBrightness;

		private NumericUpDownEx m_numericFocusLightBrightness;

		private AdvancedCheckBox m_checkBoxIlluminateCeiling;

		private AdvancedButton m_buttonCancel;

		private AdvancedButton m_buttonSaveAs;

		private AdvancedButton m_buttonSave;

		private AdvancedPictureBox m_pictureBoxProfileThumbnail;

		private AdvancedLabel m_labelProfileInfo;

		private AdvancedPanel m_panelLelLocation;

		private AdvancedRadioButton m_radioButtonCenter;

		private AdvancedRadioButton m_radioButtonFront;

		private AdvancedRadioButton m_radioButtonBack;
		private SeparatedGroupBox m_groupBoxLEDLight;
		private AdvancedCheckBox m_checkBoxApplyLEDForNiches;
		private IContainer components;
		private SeparatedGroupBox m_groupBoxFillLight;

		private NumericUpDownEx m_numericMinDistaceForWallText;

		private Label m_labelMinFocusDistance;

		private NumericUpDownEx m_numericMinDistaceForHolesText;

		private AdvancedCheckBox m_checkBoxApplyFocusLightsForHolls;

		private Label m_labelFocusLightCode;

		private SeparatedGroupBox m_groupBoxIesMap;

		private AdvancedButton m_buttonOpenIesLib;

		private AdvancedComboBox m_comboBoxIes;

		private AdvancedPictureBox m_pictureBoxIes;

		private SeparatedGroupBox m_groupBoxFocusLight;

		private Label m_labelFillLightBrightness;

		private NumericUpDownEx m_numericFillLightBrightness;

		private Label m_labelBrightnessPerSqm;

		private NumericUpDownEx m_numericFillLightBrightnessPerSqm;

		private Label m_labelFillLightCode;

		private AdvancedComboBox m_comboBoxFillLight;

		private AdvancedTextBox m_textBoxFillLightSize;

		private Label m_labelFillLightSize;

		private AdvancedPictureBox m_pictureBoxFillLight;
		private AdvancedTextBox m_textBoxFillLightCode;
		private AdvancedTextBox m_textBoxFocusLightCode;
		private AdvancedComboBox m_comboBoxFocusLight;
		private AdvancedTextBox m_textBoxFocusLightSize;
		private Label m_labelFocusLightSize;
		private AdvancedPictureBox m_pictureBoxFocusLight;

		/// <summary>
		/// Library object id used as the fill light when no other id has been chosen, and the
		/// fallback in FillFillLightComboBox when the chosen id is missing.
		/// </summary>
		private string m_fillLightId = "10";

		/// <summary>
		/// Library object id used as the focus light when no other id has been chosen;
		/// FillFocusLightComboBox falls back to it, then to "1".
		/// </summary>
		private string m_focusLightId = "17";

		/// <summary>
		/// Id chosen through SetProperties or the lights library dialog; null or empty means
		/// FillLightId falls back to the default.
		/// </summary>
		private string m_currentFillLightId;

		private string m_currentFocusLightId;

		/// <summary>
		/// True while InitForm sets up controls, and while one niche checkbox clears the other; the
		/// checkbox handlers return early then, so they neither write user settings nor cascade.
		/// </summary>
		private bool m_isLoading;

		/// <summary>
		/// Properties passed to SetProperties before the combos were filled; InitForm clears this
		/// and replays it.
		/// </summary>
		private LightTemplateProperties m_pendingProperties;

		/// <summary>
		/// Ceiling lights in the exact order they were added to both combo boxes, so SelectedIndex
		/// i of either combo means entry i here.
		/// </summary>
		private List<ISanitary> m_ceilingLightsCache;

		/// <summary>
		/// Object ids in the same order as the cache, used for membership checks before the combos
		/// are filled.
		/// </summary>
		private List<string> m_ceilingLightsCachedIds;

		/// <summary>
		/// Lazily falls back to the default id and stores it, so later reads return the same id
		/// until a new one is chosen.
		/// </summary>
		private string FillLightId
		{
			get
			{
				if (String.IsNullOrEmpty(m_currentFillLightId))
				{
					m_currentFillLightId = m_fillLightId;
				}
				return m_currentFillLightId;
			}
		}

		public string FocusLightID
		{
			get
			{
				if (String.IsNullOrEmpty(m_currentFocusLightId))
				{
					m_currentFocusLightId = m_focusLightId;
				}
				return m_currentFocusLightId;
			}
		}

		/// <summary>
		/// Creates a new LightTemplatePropertiesForm object.
		/// </summary>
		public LightTemplatePropertiesForm()
		{
			InitializeComponent();

			// Lets the Escape key trigger the Cancel button; that button has no Click handler of
			// its own.
			CancelButton = m_buttonCancel;

			if (DesignMode)
			{
				return;
			}

			// Initial checkbox states come from user settings; InitForm then enables the distance
			// fields to match them.
			m_checkBoxApplyFocusLightsForWalls.Checked =
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PlaceFocusLightsAlongWall;

			m_checkBoxApplyFocusLightsForHolls.Checked =
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.PlaceFocusLightsInsideHollows;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer

		/// <summary>
		/// Builds the layout; the combo SelectedIndexChanged handlers wired here mean that any
		/// programmatic index change also runs UpdateFillLightInfo, UpdateFocusLightInfo or the IES
		/// preview update.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxFillLight = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_checkBoxIlluminateCeiling = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelBrightnessPerSqm = new System.Windows.Forms.Label();
            this.m_numericFillLightBrightnessPerSqm = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelFillLightBrightness = new System.Windows.Forms.Label();
            this.m_numericFillLightBrightness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_textBoxFillLightCode = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFillLightCode = new System.Windows.Forms.Label();
            this.m_comboBoxFillLight = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_textBoxFillLightSize = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFillLightSize = new System.Windows.Forms.Label();
            this.m_pictureBoxFillLight = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_groupBoxFocusLight = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_panelLelLocation = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_radioButtonFront = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonCenter = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonBack = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_labelProfileInfo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxProfileThumbnail = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_numericMinDistaceForWallText = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelMinFocusDistance = new System.Windows.Forms.Label();
            this.m_numericMinDistaceForHolesText = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_checkBoxApplyFocusLightsForWalls = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxApplyFocusLightsForHolls = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelFocusLightBrightness = new System.Windows.Forms.Label();
            this.m_numericFocusLightBrightness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_groupBoxIesMap = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_buttonOpenIesLib = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxIes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_pictureBoxIes = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_textBoxFocusLightCode = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFocusLightCode = new System.Windows.Forms.Label();
            this.m_comboBoxFocusLight = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_textBoxFocusLightSize = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFocusLightSize = new System.Windows.Forms.Label();
            this.m_pictureBoxFocusLight = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_bottom_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSaveAs = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSave = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxLEDLight = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_checkBoxApplyLEDForNiches = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_groupBoxFillLight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFillLight)).BeginInit();
            this.m_groupBoxFocusLight.SuspendLayout();
            this.m_panelLelLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileThumbnail)).BeginInit();
            this.m_groupBoxIesMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFocusLight)).BeginInit();
            this.m_bottom_panel.SuspendLayout();
            this.m_groupBoxLEDLight.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxFillLight
            // 
            this.m_groupBoxFillLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxFillLight.BoldHeader = true;
            this.m_groupBoxFillLight.BottomBorderImage = null;
            this.m_groupBoxFillLight.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxFillLight.Controls.Add(this.m_checkBoxIlluminateCeiling);
            this.m_groupBoxFillLight.Controls.Add(this.m_labelBrightnessPerSqm);
            this.m_groupBoxFillLight.Controls.Add(this.m_numericFillLightBrightnessPerSqm);
            this.m_groupBoxFillLight.Controls.Add(this.m_labelFillLightBrightness);
            this.m_groupBoxFillLight.Controls.Add(this.m_numericFillLightBrightness);
            this.m_groupBoxFillLight.Controls.Add(this.m_textBoxFillLightCode);
            this.m_groupBoxFillLight.Controls.Add(this.m_labelFillLightCode);
            this.m_groupBoxFillLight.Controls.Add(this.m_comboBoxFillLight);
            this.m_groupBoxFillLight.Controls.Add(this.m_textBoxFillLightSize);
            this.m_groupBoxFillLight.Controls.Add(this.m_labelFillLightSize);
            this.m_groupBoxFillLight.Controls.Add(this.m_pictureBoxFillLight);
            this.m_groupBoxFillLight.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxFillLight.DrawLeftLine = false;
            this.m_groupBoxFillLight.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxFillLight.Margin = new System.Windows.Forms.Padding(0);
            this.m_groupBoxFillLight.Name = "m_groupBoxFillLight";
            this.m_groupBoxFillLight.Padding = new System.Windows.Forms.Padding(0);
            this.m_groupBoxFillLight.Size = new System.Drawing.Size(506, 170);
            this.m_groupBoxFillLight.TabIndex = 0;
            this.m_groupBoxFillLight.TabStop = false;
            this.m_groupBoxFillLight.Text = "Fill light";
            this.m_groupBoxFillLight.TextLocationX = 16;
            this.m_groupBoxFillLight.TextLocationY = 10;
            this.m_groupBoxFillLight.TopBorderImage = null;
            this.m_groupBoxFillLight.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_checkBoxIlluminateCeiling
            // 
            this.m_checkBoxIlluminateCeiling.AutoSize = false;
            this.m_checkBoxIlluminateCeiling.Location = new System.Drawing.Point(340, 83);
            this.m_checkBoxIlluminateCeiling.Name = "m_checkBoxIlluminateCeiling";
            this.m_checkBoxIlluminateCeiling.Size = new System.Drawing.Size(148, 32);
            this.m_checkBoxIlluminateCeiling.TabIndex = 9;
            this.m_checkBoxIlluminateCeiling.Text = "Illuminate the ceiling";
            this.m_checkBoxIlluminateCeiling.UseVisualStyleBackColor = true;
            // 
            // m_labelBrightnessPerSqm
            // 
            this.m_labelBrightnessPerSqm.Location = new System.Drawing.Point(337, 39);
            this.m_labelBrightnessPerSqm.Name = "m_labelBrightnessPerSqm";
            this.m_labelBrightnessPerSqm.Size = new System.Drawing.Size(153, 20);
            this.m_labelBrightnessPerSqm.TabIndex = 7;
            this.m_labelBrightnessPerSqm.Text = "Brightness per sqm";
            this.m_labelBrightnessPerSqm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericFillLightBrightnessPerSqm
            // 
            this.m_numericFillLightBrightnessPerSqm.BackColor = System.Drawing.Color.White;
            this.m_numericFillLightBrightnessPerSqm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericFillLightBrightnessPerSqm.DecimalPlaces = 0;
            this.m_numericFillLightBrightnessPerSqm.Empty = false;
            this.m_numericFillLightBrightnessPerSqm.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightnessPerSqm.IncrementImperial = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightnessPerSqm.IsIncrementOnMouseWheel = true;
            this.m_numericFillLightBrightnessPerSqm.ListIncrement = new decimal[] {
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
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            this.m_numericFillLightBrightnessPerSqm.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericFillLightBrightnessPerSqm.Location = new System.Drawing.Point(340, 59);
            this.m_numericFillLightBrightnessPerSqm.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericFillLightBrightnessPerSqm.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericFillLightBrightnessPerSqm.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericFillLightBrightnessPerSqm.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericFillLightBrightnessPerSqm.Name = "m_numericFillLightBrightnessPerSqm";
            this.m_numericFillLightBrightnessPerSqm.QuickMode = false;
            this.m_numericFillLightBrightnessPerSqm.ReadOnly = false;
            this.m_numericFillLightBrightnessPerSqm.Size = new System.Drawing.Size(154, 20);
            this.m_numericFillLightBrightnessPerSqm.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericFillLightBrightnessPerSqm.TabIndex = 8;
            this.m_numericFillLightBrightnessPerSqm.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericFillLightBrightnessPerSqm.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericFillLightBrightnessPerSqm.UseUnitsFromSettings = false;
            this.m_numericFillLightBrightnessPerSqm.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.m_numericFillLightBrightnessPerSqm.ValueHidden = false;
            this.m_numericFillLightBrightnessPerSqm.VisibleButtons = true;
            this.m_numericFillLightBrightnessPerSqm.VisibleIncrementButton = true;
            this.m_numericFillLightBrightnessPerSqm.VisibleUnit = false;
            // 
            // m_labelFillLightBrightness
            // 
            this.m_labelFillLightBrightness.Location = new System.Drawing.Point(16, 134);
            this.m_labelFillLightBrightness.Name = "m_labelFillLightBrightness";
            this.m_labelFillLightBrightness.Size = new System.Drawing.Size(126, 20);
            this.m_labelFillLightBrightness.TabIndex = 5;
            this.m_labelFillLightBrightness.Text = "Brightness";
            this.m_labelFillLightBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericFillLightBrightness
            // 
            this.m_numericFillLightBrightness.BackColor = System.Drawing.Color.White;
            this.m_numericFillLightBrightness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericFillLightBrightness.DecimalPlaces = 0;
            this.m_numericFillLightBrightness.Empty = false;
            this.m_numericFillLightBrightness.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightness.IncrementImperial = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightness.IsIncrementOnMouseWheel = true;
            this.m_numericFillLightBrightness.ListIncrement = new decimal[] {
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
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            this.m_numericFillLightBrightness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericFillLightBrightness.Location = new System.Drawing.Point(148, 134);
            this.m_numericFillLightBrightness.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericFillLightBrightness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericFillLightBrightness.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightness.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericFillLightBrightness.Name = "m_numericFillLightBrightness";
            this.m_numericFillLightBrightness.QuickMode = false;
            this.m_numericFillLightBrightness.ReadOnly = false;
            this.m_numericFillLightBrightness.Size = new System.Drawing.Size(136, 20);
            this.m_numericFillLightBrightness.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericFillLightBrightness.TabIndex = 6;
            this.m_numericFillLightBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericFillLightBrightness.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericFillLightBrightness.UseUnitsFromSettings = false;
            this.m_numericFillLightBrightness.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFillLightBrightness.ValueHidden = false;
            this.m_numericFillLightBrightness.VisibleButtons = true;
            this.m_numericFillLightBrightness.VisibleIncrementButton = true;
            this.m_numericFillLightBrightness.VisibleUnit = false;
            // 
            // m_textBoxFillLightCode
            // 
            this.m_textBoxFillLightCode.DrawHover = true;
            this.m_textBoxFillLightCode.Location = new System.Drawing.Point(166, 87);
            this.m_textBoxFillLightCode.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxFillLightCode.Name = "m_textBoxFillLightCode";
            this.m_textBoxFillLightCode.ReadOnly = true;
            this.m_textBoxFillLightCode.Size = new System.Drawing.Size(118, 20);
            this.m_textBoxFillLightCode.TabIndex = 4;
            // 
            // m_labelFillLightCode
            // 
            this.m_labelFillLightCode.Location = new System.Drawing.Point(110, 87);
            this.m_labelFillLightCode.Name = "m_labelFillLightCode";
            this.m_labelFillLightCode.Size = new System.Drawing.Size(56, 20);
            this.m_labelFillLightCode.TabIndex = 3;
            this.m_labelFillLightCode.Text = "Code";
            this.m_labelFillLightCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxFillLight
            // 
            this.m_comboBoxFillLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxFillLight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxFillLight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxFillLight.FormattingEnabled = true;
            this.m_comboBoxFillLight.Location = new System.Drawing.Point(110, 32);
            this.m_comboBoxFillLight.Name = "m_comboBoxFillLight";
            this.m_comboBoxFillLight.Size = new System.Drawing.Size(174, 21);
            this.m_comboBoxFillLight.TabIndex = 0;
            this.m_comboBoxFillLight.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxFillLight_SelectedIndexChanged);
            // 
            // m_textBoxFillLightSize
            // 
            this.m_textBoxFillLightSize.DrawHover = true;
            this.m_textBoxFillLightSize.Location = new System.Drawing.Point(166, 60);
            this.m_textBoxFillLightSize.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxFillLightSize.Name = "m_textBoxFillLightSize";
            this.m_textBoxFillLightSize.ReadOnly = true;
            this.m_textBoxFillLightSize.Size = new System.Drawing.Size(118, 20);
            this.m_textBoxFillLightSize.TabIndex = 2;
            // 
            // m_labelFillLightSize
            // 
            this.m_labelFillLightSize.Location = new System.Drawing.Point(110, 60);
            this.m_labelFillLightSize.Name = "m_labelFillLightSize";
            this.m_labelFillLightSize.Size = new System.Drawing.Size(56, 20);
            this.m_labelFillLightSize.TabIndex = 1;
            this.m_labelFillLightSize.Text = "Size";
            this.m_labelFillLightSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxFillLight
            // 
            this.m_pictureBoxFillLight.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxFillLight.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxFillLight.Location = new System.Drawing.Point(16, 32);
            this.m_pictureBoxFillLight.Name = "m_pictureBoxFillLight";
            this.m_pictureBoxFillLight.ShowDialogIndicator = false;
            this.m_pictureBoxFillLight.ShowSettingsIndicator = false;
            this.m_pictureBoxFillLight.Size = new System.Drawing.Size(88, 88);
            this.m_pictureBoxFillLight.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Standard;
            this.m_pictureBoxFillLight.TabIndex = 6;
            this.m_pictureBoxFillLight.TabStop = false;
            this.m_pictureBoxFillLight.Click += new System.EventHandler(this.m_pictureBoxFillLight_Click);
            // 
            // m_groupBoxFocusLight
            // 
            this.m_groupBoxFocusLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxFocusLight.BoldHeader = true;
            this.m_groupBoxFocusLight.BottomBorderImage = null;
            this.m_groupBoxFocusLight.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxFocusLight.Controls.Add(this.m_numericMinDistaceForWallText);
            this.m_groupBoxFocusLight.Controls.Add(this.m_labelMinFocusDistance);
            this.m_groupBoxFocusLight.Controls.Add(this.m_numericMinDistaceForHolesText);
            this.m_groupBoxFocusLight.Controls.Add(this.m_checkBoxApplyFocusLightsForWalls);
            this.m_groupBoxFocusLight.Controls.Add(this.m_checkBoxApplyFocusLightsForHolls);
            this.m_groupBoxFocusLight.Controls.Add(this.m_labelFocusLightBrightness);
            this.m_groupBoxFocusLight.Controls.Add(this.m_numericFocusLightBrightness);
            this.m_groupBoxFocusLight.Controls.Add(this.m_groupBoxIesMap);
            this.m_groupBoxFocusLight.Controls.Add(this.m_textBoxFocusLightCode);
            this.m_groupBoxFocusLight.Controls.Add(this.m_labelFocusLightCode);
            this.m_groupBoxFocusLight.Controls.Add(this.m_comboBoxFocusLight);
            this.m_groupBoxFocusLight.Controls.Add(this.m_textBoxFocusLightSize);
            this.m_groupBoxFocusLight.Controls.Add(this.m_labelFocusLightSize);
            this.m_groupBoxFocusLight.Controls.Add(this.m_pictureBoxFocusLight);
            this.m_groupBoxFocusLight.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxFocusLight.DrawLeftLine = false;
            this.m_groupBoxFocusLight.Location = new System.Drawing.Point(0, 170);
            this.m_groupBoxFocusLight.Margin = new System.Windows.Forms.Padding(0);
            this.m_groupBoxFocusLight.Name = "m_groupBoxFocusLight";
            this.m_groupBoxFocusLight.Padding = new System.Windows.Forms.Padding(0);
            this.m_groupBoxFocusLight.Size = new System.Drawing.Size(506, 282);
            this.m_groupBoxFocusLight.TabIndex = 1;
            this.m_groupBoxFocusLight.TabStop = false;
            this.m_groupBoxFocusLight.Text = "Focus light";
            this.m_groupBoxFocusLight.TextLocationX = 16;
            this.m_groupBoxFocusLight.TextLocationY = 10;
            this.m_groupBoxFocusLight.TopBorderImage = null;
            this.m_groupBoxFocusLight.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_panelLelLocation
            // 
            this.m_panelLelLocation.Advanced3DBorder = false;
            this.m_panelLelLocation.BackColorGradient = System.Drawing.Color.White;
            this.m_panelLelLocation.BottomBorder = false;
            this.m_panelLelLocation.Controls.Add(this.m_radioButtonFront);
            this.m_panelLelLocation.Controls.Add(this.m_radioButtonCenter);
            this.m_panelLelLocation.Controls.Add(this.m_radioButtonBack);
            this.m_panelLelLocation.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelLelLocation.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelLelLocation.IgnoreSkin = false;
            this.m_panelLelLocation.IsCurrent = false;
            this.m_panelLelLocation.Location = new System.Drawing.Point(110, 73);
            this.m_panelLelLocation.Name = "m_panelLelLocation";
            this.m_panelLelLocation.NeedPaintDeepness = false;
            this.m_panelLelLocation.Size = new System.Drawing.Size(380, 32);
            this.m_panelLelLocation.TabIndex = 19;
            this.m_panelLelLocation.TopBorder = false;
            this.m_panelLelLocation.UseGradient = false;
            // 
            // m_radioButtonFront
            // 
            this.m_radioButtonFront.Location = new System.Drawing.Point(194, 0);
            this.m_radioButtonFront.Name = "m_radioButtonFront";
            this.m_radioButtonFront.Size = new System.Drawing.Size(97, 32);
            this.m_radioButtonFront.TabIndex = 3;
            this.m_radioButtonFront.Text = "Front";
            this.m_radioButtonFront.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonCenter
            // 
            this.m_radioButtonCenter.Location = new System.Drawing.Point(97, 0);
            this.m_radioButtonCenter.Name = "m_radioButtonCenter";
            this.m_radioButtonCenter.Size = new System.Drawing.Size(97, 32);
            this.m_radioButtonCenter.TabIndex = 2;
            this.m_radioButtonCenter.Text = "Center";
            this.m_radioButtonCenter.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonBack
            // 
            this.m_radioButtonBack.Checked = true;
            this.m_radioButtonBack.Location = new System.Drawing.Point(0, 0);
            this.m_radioButtonBack.Name = "m_radioButtonBack";
            this.m_radioButtonBack.Size = new System.Drawing.Size(97, 32);
            this.m_radioButtonBack.TabIndex = 1;
            this.m_radioButtonBack.TabStop = true;
            this.m_radioButtonBack.Text = "Back";
            this.m_radioButtonBack.UseVisualStyleBackColor = true;
            // 
            // m_labelProfileInfo
            // 
            this.m_labelProfileInfo.Location = new System.Drawing.Point(107, 35);
            this.m_labelProfileInfo.Name = "m_labelProfileInfo";
            this.m_labelProfileInfo.Size = new System.Drawing.Size(296, 36);
            this.m_labelProfileInfo.TabIndex = 16;
            this.m_labelProfileInfo.Text = "Info";
            this.m_labelProfileInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxProfileThumbnail
            // 
            this.m_pictureBoxProfileThumbnail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxProfileThumbnail.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxProfileThumbnail.IsMouseEnter = false;
            this.m_pictureBoxProfileThumbnail.Location = new System.Drawing.Point(16, 35);
            this.m_pictureBoxProfileThumbnail.Name = "m_pictureBoxProfileThumbnail";
            this.m_pictureBoxProfileThumbnail.ShowDialogIndicator = false;
            this.m_pictureBoxProfileThumbnail.ShowSettingsIndicator = false;
            this.m_pictureBoxProfileThumbnail.Size = new System.Drawing.Size(70, 70);
            this.m_pictureBoxProfileThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxProfileThumbnail.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Flat;
            this.m_pictureBoxProfileThumbnail.TabIndex = 15;
            this.m_pictureBoxProfileThumbnail.TabStop = false;
            this.m_pictureBoxProfileThumbnail.Click += new System.EventHandler(this.m_pictureBoxProfileThumbnail_Click);
            // 
            // m_numericMinDistaceForWallText
            // 
            this.m_numericMinDistaceForWallText.BackColor = System.Drawing.Color.White;
            this.m_numericMinDistaceForWallText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericMinDistaceForWallText.DecimalPlaces = 1;
            this.m_numericMinDistaceForWallText.Empty = false;
            this.m_numericMinDistaceForWallText.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericMinDistaceForWallText.IncrementImperial = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.m_numericMinDistaceForWallText.IsIncrementOnMouseWheel = true;
            this.m_numericMinDistaceForWallText.ListIncrement = new decimal[] {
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
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            this.m_numericMinDistaceForWallText.Location = new System.Drawing.Point(148, 246);
            this.m_numericMinDistaceForWallText.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericMinDistaceForWallText.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericMinDistaceForWallText.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericMinDistaceForWallText.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericMinDistaceForWallText.Name = "m_numericMinDistaceForWall";
            this.m_numericMinDistaceForWallText.QuickMode = false;
            this.m_numericMinDistaceForWallText.ReadOnly = false;
            this.m_numericMinDistaceForWallText.Size = new System.Drawing.Size(136, 20);
            this.m_numericMinDistaceForWallText.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericMinDistaceForWallText.TabIndex = 12;
            this.m_numericMinDistaceForWallText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericMinDistaceForWallText.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericMinDistaceForWallText.UseUnitsFromSettings = true;
            this.m_numericMinDistaceForWallText.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.m_numericMinDistaceForWallText.ValueHidden = false;
            this.m_numericMinDistaceForWallText.VisibleButtons = true;
            this.m_numericMinDistaceForWallText.VisibleIncrementButton = true;
            this.m_numericMinDistaceForWallText.VisibleUnit = true;
            // 
            // m_labelMinFocusDistance
            // 
            this.m_labelMinFocusDistance.Location = new System.Drawing.Point(143, 189);
            this.m_labelMinFocusDistance.Name = "m_labelMinFocusDistance";
            this.m_labelMinFocusDistance.Size = new System.Drawing.Size(345, 20);
            this.m_labelMinFocusDistance.TabIndex = 8;
            this.m_labelMinFocusDistance.Text = "Minimum distance between focus lights";
            this.m_labelMinFocusDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericMinDistaceForHolesText
            // 
            this.m_numericMinDistaceForHolesText.BackColor = System.Drawing.Color.White;
            this.m_numericMinDistaceForHolesText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericMinDistaceForHolesText.DecimalPlaces = 1;
            this.m_numericMinDistaceForHolesText.Empty = false;
            this.m_numericMinDistaceForHolesText.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericMinDistaceForHolesText.IncrementImperial = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.m_numericMinDistaceForHolesText.IsIncrementOnMouseWheel = true;
            this.m_numericMinDistaceForHolesText.ListIncrement = new decimal[] {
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
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            this.m_numericMinDistaceForHolesText.Location = new System.Drawing.Point(148, 212);
            this.m_numericMinDistaceForHolesText.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericMinDistaceForHolesText.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericMinDistaceForHolesText.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericMinDistaceForHolesText.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericMinDistaceForHolesText.Name = "m_numericMinDistaceForHollows";
            this.m_numericMinDistaceForHolesText.QuickMode = false;
            this.m_numericMinDistaceForHolesText.ReadOnly = false;
            this.m_numericMinDistaceForHolesText.Size = new System.Drawing.Size(136, 20);
            this.m_numericMinDistaceForHolesText.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericMinDistaceForHolesText.TabIndex = 10;
            this.m_numericMinDistaceForHolesText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericMinDistaceForHolesText.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericMinDistaceForHolesText.UseUnitsFromSettings = true;
            this.m_numericMinDistaceForHolesText.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.m_numericMinDistaceForHolesText.ValueHidden = false;
            this.m_numericMinDistaceForHolesText.VisibleButtons = true;
            this.m_numericMinDistaceForHolesText.VisibleIncrementButton = true;
            this.m_numericMinDistaceForHolesText.VisibleUnit = true;
            // 
            // m_checkBoxApplyFocusLightsForWalls
            // 
            this.m_checkBoxApplyFocusLightsForWalls.AutoSize = false;
            this.m_checkBoxApplyFocusLightsForWalls.Location = new System.Drawing.Point(16, 243);
            this.m_checkBoxApplyFocusLightsForWalls.Name = "m_checkBoxApplyForWall";
            this.m_checkBoxApplyFocusLightsForWalls.Size = new System.Drawing.Size(126, 32);
            this.m_checkBoxApplyFocusLightsForWalls.TabIndex = 11;
            this.m_checkBoxApplyFocusLightsForWalls.Text = "Apply for wall";
            this.m_checkBoxApplyFocusLightsForWalls.UseVisualStyleBackColor = true;
            this.m_checkBoxApplyFocusLightsForWalls.CheckedChanged += new System.EventHandler(this.m_checkBoxApplyForWall_CheckedChanged);
            // 
            // m_checkBoxApplyFocusLightsForHolls
            // 
            this.m_checkBoxApplyFocusLightsForHolls.Location = new System.Drawing.Point(16, 209);
            this.m_checkBoxApplyFocusLightsForHolls.Name = "m_checkBoxApplyForHollow";
            this.m_checkBoxApplyFocusLightsForHolls.Size = new System.Drawing.Size(126, 32);
            this.m_checkBoxApplyFocusLightsForHolls.TabIndex = 9;
            this.m_checkBoxApplyFocusLightsForHolls.Text = "Apply for niches";
            this.m_checkBoxApplyFocusLightsForHolls.UseVisualStyleBackColor = true;
            this.m_checkBoxApplyFocusLightsForHolls.CheckedChanged += new System.EventHandler(this.m_checkBoxApplyForHollow_CheckedChanged);
            // 
            // m_labelFocusLightBrightness
            // 
            this.m_labelFocusLightBrightness.Location = new System.Drawing.Point(16, 134);
            this.m_labelFocusLightBrightness.Name = "m_labelFocusLightBrightness";
            this.m_labelFocusLightBrightness.Size = new System.Drawing.Size(124, 20);
            this.m_labelFocusLightBrightness.TabIndex = 5;
            this.m_labelFocusLightBrightness.Text = "Brightness";
            this.m_labelFocusLightBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericFocusLightBrightness
            // 
            this.m_numericFocusLightBrightness.BackColor = System.Drawing.Color.White;
            this.m_numericFocusLightBrightness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericFocusLightBrightness.DecimalPlaces = 0;
            this.m_numericFocusLightBrightness.Empty = false;
            this.m_numericFocusLightBrightness.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFocusLightBrightness.IncrementImperial = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFocusLightBrightness.IsIncrementOnMouseWheel = true;
            this.m_numericFocusLightBrightness.ListIncrement = new decimal[] {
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
            0}),
        new decimal(new int[] {
            500,
            0,
            0,
            0}),
        new decimal(new int[] {
            1000,
            0,
            0,
            0})};
            this.m_numericFocusLightBrightness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericFocusLightBrightness.Location = new System.Drawing.Point(148, 134);
            this.m_numericFocusLightBrightness.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericFocusLightBrightness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericFocusLightBrightness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericFocusLightBrightness.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericFocusLightBrightness.Name = "m_numericFocusLightBrightness";
            this.m_numericFocusLightBrightness.QuickMode = false;
            this.m_numericFocusLightBrightness.ReadOnly = false;
            this.m_numericFocusLightBrightness.Size = new System.Drawing.Size(136, 20);
            this.m_numericFocusLightBrightness.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericFocusLightBrightness.TabIndex = 6;
            this.m_numericFocusLightBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericFocusLightBrightness.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericFocusLightBrightness.UseUnitsFromSettings = false;
            this.m_numericFocusLightBrightness.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericFocusLightBrightness.ValueHidden = false;
            this.m_numericFocusLightBrightness.VisibleButtons = true;
            this.m_numericFocusLightBrightness.VisibleIncrementButton = true;
            this.m_numericFocusLightBrightness.VisibleUnit = false;
            // 
            // m_groupBoxIesMap
            // 
            this.m_groupBoxIesMap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxIesMap.BoldHeader = true;
            this.m_groupBoxIesMap.BottomBorderImage = null;
            this.m_groupBoxIesMap.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxIesMap.Controls.Add(this.m_buttonOpenIesLib);
            this.m_groupBoxIesMap.Controls.Add(this.m_comboBoxIes);
            this.m_groupBoxIesMap.Controls.Add(this.m_pictureBoxIes);
            this.m_groupBoxIesMap.DrawLeftLine = false;
            this.m_groupBoxIesMap.Location = new System.Drawing.Point(286, 2);
            this.m_groupBoxIesMap.Margin = new System.Windows.Forms.Padding(0);
            this.m_groupBoxIesMap.Name = "m_groupBoxIesMap";
            this.m_groupBoxIesMap.Padding = new System.Windows.Forms.Padding(0);
            this.m_groupBoxIesMap.Size = new System.Drawing.Size(220, 131);
            this.m_groupBoxIesMap.TabIndex = 7;
            this.m_groupBoxIesMap.TabStop = false;
            this.m_groupBoxIesMap.Text = "IES Light Profiles";
            this.m_groupBoxIesMap.TextLocationX = 16;
            this.m_groupBoxIesMap.TextLocationY = 8;
            this.m_groupBoxIesMap.TopBorderImage = null;
            this.m_groupBoxIesMap.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_buttonOpenIesLib
            // 
            this.m_buttonOpenIesLib.ActiveTextColor = false;
            this.m_buttonOpenIesLib.AdvancedMode = false;
            this.m_buttonOpenIesLib.AutoCheck = false;
            this.m_buttonOpenIesLib.AutoScaleIcon = false;
            this.m_buttonOpenIesLib.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOpenIesLib.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOpenIesLib.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOpenIesLib.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOpenIesLib.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOpenIesLib.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOpenIesLib.Checked = false;
            this.m_buttonOpenIesLib.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOpenIesLib.Description = "";
            this.m_buttonOpenIesLib.DisabledIcon = null;
            this.m_buttonOpenIesLib.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOpenIesLib.Icon = null;
            this.m_buttonOpenIesLib.IconMouseDown = null;
            this.m_buttonOpenIesLib.IconMouseOver = null;
            this.m_buttonOpenIesLib.Id = null;
            this.m_buttonOpenIesLib.IgnoreSkin = false;
            this.m_buttonOpenIesLib.Location = new System.Drawing.Point(110, 56);
            this.m_buttonOpenIesLib.Name = "m_buttonOpenIesLib";
            this.m_buttonOpenIesLib.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOpenIesLib.ShowDialogIndicator = false;
            this.m_buttonOpenIesLib.ShowSettingsIndicator = false;
            this.m_buttonOpenIesLib.Size = new System.Drawing.Size(94, 62);
            this.m_buttonOpenIesLib.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_buttonOpenIesLib.TabIndex = 1;
            this.m_buttonOpenIesLib.Text = "Open IES Profiles Library";
            this.m_buttonOpenIesLib.TextAntiAlias = false;
            this.m_buttonOpenIesLib.TextOffset = 0;
            this.m_buttonOpenIesLib.UseOverline = false;
            this.m_buttonOpenIesLib.UseRightLine = false;
            this.m_buttonOpenIesLib.UseVisualStyleBackColor = false;
            this.m_buttonOpenIesLib.Click += new System.EventHandler(this.m_buttonOpenLib_Click);
            // 
            // m_comboBoxIes
            // 
            this.m_comboBoxIes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxIes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxIes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxIes.FormattingEnabled = true;
            this.m_comboBoxIes.Location = new System.Drawing.Point(110, 30);
            this.m_comboBoxIes.Name = "m_comboBoxIes";
            this.m_comboBoxIes.Size = new System.Drawing.Size(94, 21);
            this.m_comboBoxIes.TabIndex = 0;
            this.m_comboBoxIes.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxIes_SelectedIndexChanged);
            // 
            // m_pictureBoxIes
            // 
            this.m_pictureBoxIes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxIes.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxIes.Location = new System.Drawing.Point(16, 30);
            this.m_pictureBoxIes.Name = "m_pictureBoxIes";
            this.m_pictureBoxIes.ShowDialogIndicator = false;
            this.m_pictureBoxIes.ShowSettingsIndicator = false;
            this.m_pictureBoxIes.Size = new System.Drawing.Size(88, 88);
            this.m_pictureBoxIes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxIes.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Standard;
            this.m_pictureBoxIes.TabIndex = 2;
            this.m_pictureBoxIes.TabStop = false;
            this.m_pictureBoxIes.Click += new System.EventHandler(this.m_pictureBoxIes_Click);
            // 
            // m_textBoxFocusLightCode
            // 
            this.m_textBoxFocusLightCode.DrawHover = true;
            this.m_textBoxFocusLightCode.Location = new System.Drawing.Point(166, 87);
            this.m_textBoxFocusLightCode.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxFocusLightCode.Name = "m_textBoxFocusLightCode";
            this.m_textBoxFocusLightCode.ReadOnly = true;
            this.m_textBoxFocusLightCode.Size = new System.Drawing.Size(118, 20);
            this.m_textBoxFocusLightCode.TabIndex = 4;
            // 
            // m_labelFocusLightCode
            // 
            this.m_labelFocusLightCode.Location = new System.Drawing.Point(110, 87);
            this.m_labelFocusLightCode.Name = "m_labelFocusLightCode";
            this.m_labelFocusLightCode.Size = new System.Drawing.Size(56, 20);
            this.m_labelFocusLightCode.TabIndex = 3;
            this.m_labelFocusLightCode.Text = "Code";
            this.m_labelFocusLightCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxFocusLight
            // 
            this.m_comboBoxFocusLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxFocusLight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxFocusLight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxFocusLight.FormattingEnabled = true;
            this.m_comboBoxFocusLight.Location = new System.Drawing.Point(110, 32);
            this.m_comboBoxFocusLight.Name = "m_comboBoxFocusLight";
            this.m_comboBoxFocusLight.Size = new System.Drawing.Size(174, 21);
            this.m_comboBoxFocusLight.TabIndex = 0;
            this.m_comboBoxFocusLight.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxFocusLight_SelectedIndexChanged);
            // 
            // m_textBoxFocusLightSize
            // 
            this.m_textBoxFocusLightSize.DrawHover = true;
            this.m_textBoxFocusLightSize.Location = new System.Drawing.Point(166, 60);
            this.m_textBoxFocusLightSize.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxFocusLightSize.Name = "m_textBoxFocusLightSize";
            this.m_textBoxFocusLightSize.ReadOnly = true;
            this.m_textBoxFocusLightSize.Size = new System.Drawing.Size(118, 20);
            this.m_textBoxFocusLightSize.TabIndex = 2;
            // 
            // m_labelFocusLightSize
            // 
            this.m_labelFocusLightSize.Location = new System.Drawing.Point(110, 60);
            this.m_labelFocusLightSize.Name = "m_labelFocusLightSize";
            this.m_labelFocusLightSize.Size = new System.Drawing.Size(56, 20);
            this.m_labelFocusLightSize.TabIndex = 1;
            this.m_labelFocusLightSize.Text = "Size";
            this.m_labelFocusLightSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxFocusLight
            // 
            this.m_pictureBoxFocusLight.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxFocusLight.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxFocusLight.Location = new System.Drawing.Point(16, 32);
            this.m_pictureBoxFocusLight.Name = "m_pictureBoxFocusLight";
            this.m_pictureBoxFocusLight.ShowDialogIndicator = false;
            this.m_pictureBoxFocusLight.ShowSettingsIndicator = false;
            this.m_pictureBoxFocusLight.Size = new System.Drawing.Size(88, 88);
            this.m_pictureBoxFocusLight.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Standard;
            this.m_pictureBoxFocusLight.TabIndex = 14;
            this.m_pictureBoxFocusLight.TabStop = false;
            this.m_pictureBoxFocusLight.Click += new System.EventHandler(this.m_pictureBoxFocusLight_Click);
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.ActiveTextColor = false;
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.AutoScaleIcon = false;
            this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Id = null;
            this.m_buttonApply.IgnoreSkin = false;
            this.m_buttonApply.Location = new System.Drawing.Point(284, 0);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowMenuIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(74, 80);
            this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonApply.TabIndex = 2;
            this.m_buttonApply.Text = "Apply to Room";
            this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonApply.TextAntiAlias = false;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseOverline = false;
            this.m_buttonApply.UseRightLine = false;
            this.m_buttonApply.UseVisualStyleBackColor = true;
            this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
            // 
            // m_bottom_panel
            // 
            this.m_bottom_panel.Advanced3DBorder = false;
            this.m_bottom_panel.BackColor = System.Drawing.Color.Transparent;
            this.m_bottom_panel.BottomBorder = false;
            this.m_bottom_panel.Controls.Add(this.m_buttonApply);
            this.m_bottom_panel.Controls.Add(this.m_buttonCancel);
            this.m_bottom_panel.Controls.Add(this.m_buttonSaveAs);
            this.m_bottom_panel.Controls.Add(this.m_buttonSave);
            this.m_bottom_panel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_bottom_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_bottom_panel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_bottom_panel.IgnoreSkin = false;
            this.m_bottom_panel.IsCurrent = false;
            this.m_bottom_panel.Location = new System.Drawing.Point(0, 643);
            this.m_bottom_panel.Margin = new System.Windows.Forms.Padding(0);
            this.m_bottom_panel.Name = "m_panelBottom";
            this.m_bottom_panel.NeedPaintDeepness = false;
            this.m_bottom_panel.Size = new System.Drawing.Size(506, 80);
            this.m_bottom_panel.TabIndex = 2;
            this.m_bottom_panel.TopBorder = false;
            this.m_bottom_panel.UseGradient = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(358, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 80);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonSaveAs
            // 
            this.m_buttonSaveAs.ActiveTextColor = false;
            this.m_buttonSaveAs.AdvancedMode = false;
            this.m_buttonSaveAs.AutoCheck = false;
            this.m_buttonSaveAs.AutoScaleIcon = false;
            this.m_buttonSaveAs.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSaveAs.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSaveAs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSaveAs.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSaveAs.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSaveAs.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSaveAs.Checked = false;
            this.m_buttonSaveAs.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSaveAs.Description = "";
            this.m_buttonSaveAs.DisabledIcon = null;
            this.m_buttonSaveAs.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonSaveAs.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonSaveAs.Icon = null;
            this.m_buttonSaveAs.IconMouseDown = null;
            this.m_buttonSaveAs.IconMouseOver = null;
            this.m_buttonSaveAs.Id = null;
            this.m_buttonSaveAs.IgnoreSkin = false;
            this.m_buttonSaveAs.Location = new System.Drawing.Point(702, 0);
            this.m_buttonSaveAs.Name = "m_buttonSaveAs";
            this.m_buttonSaveAs.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSaveAs.ShowDialogIndicator = false;
            this.m_buttonSaveAs.ShowMenuIndicator = false;
            this.m_buttonSaveAs.ShowSettingsIndicator = false;
            this.m_buttonSaveAs.Size = new System.Drawing.Size(74, 80);
            this.m_buttonSaveAs.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSaveAs.TabIndex = 1;
            this.m_buttonSaveAs.Text = "Save As";
            this.m_buttonSaveAs.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSaveAs.TextAntiAlias = false;
            this.m_buttonSaveAs.TextOffset = 0;
            this.m_buttonSaveAs.UseOverline = false;
            this.m_buttonSaveAs.UseRightLine = false;
            this.m_buttonSaveAs.UseVisualStyleBackColor = true;
            this.m_buttonSaveAs.Click += new System.EventHandler(this.m_buttonSaveAs_Click);
            // 
            // m_buttonSave
            // 
            this.m_buttonSave.ActiveTextColor = false;
            this.m_buttonSave.AdvancedMode = false;
            this.m_buttonSave.AutoCheck = false;
            this.m_buttonSave.AutoScaleIcon = false;
            this.m_buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSave.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSave.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSave.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSave.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSave.Checked = false;
            this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSave.Description = "";
            this.m_buttonSave.DisabledIcon = null;
            this.m_buttonSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonSave.Icon = null;
            this.m_buttonSave.IconMouseDown = null;
            this.m_buttonSave.IconMouseOver = null;
            this.m_buttonSave.Id = null;
            this.m_buttonSave.IgnoreSkin = false;
            this.m_buttonSave.Location = new System.Drawing.Point(432, 0);
            this.m_buttonSave.Name = "m_buttonSave";
            this.m_buttonSave.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSave.ShowDialogIndicator = false;
            this.m_buttonSave.ShowSettingsIndicator = false;
            this.m_buttonSave.Size = new System.Drawing.Size(74, 80);
            this.m_buttonSave.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSave.TabIndex = 0;
            this.m_buttonSave.Text = "Save";
            this.m_buttonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSave.TextAntiAlias = false;
            this.m_buttonSave.TextOffset = 0;
            this.m_buttonSave.UseOverline = false;
            this.m_buttonSave.UseRightLine = false;
            this.m_buttonSave.UseVisualStyleBackColor = true;
            this.m_buttonSave.Click += new System.EventHandler(this.m_buttonSave_Click);
            // 
            // m_groupBoxLEDLight
            // 
            this.m_groupBoxLEDLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxLEDLight.BoldHeader = true;
            this.m_groupBoxLEDLight.BottomBorderImage = null;
            this.m_groupBoxLEDLight.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxLEDLight.Checked = false;
            this.m_groupBoxLEDLight.Controls.Add(this.m_checkBoxApplyLEDForNiches);
            this.m_groupBoxLEDLight.Controls.Add(this.m_panelLelLocation);
            this.m_groupBoxLEDLight.Controls.Add(this.m_pictureBoxProfileThumbnail);
            this.m_groupBoxLEDLight.Controls.Add(this.m_labelProfileInfo);
            this.m_groupBoxLEDLight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxLEDLight.DrawLeftLine = true;
            this.m_groupBoxLEDLight.Location = new System.Drawing.Point(0, 452);
            this.m_groupBoxLEDLight.Name = "m_groupBoxLEDLight";
            this.m_groupBoxLEDLight.Size = new System.Drawing.Size(506, 191);
            this.m_groupBoxLEDLight.TabIndex = 3;
            this.m_groupBoxLEDLight.TabStop = false;
            this.m_groupBoxLEDLight.Text = "LED light";
            this.m_groupBoxLEDLight.TextLocationX = 16;
            this.m_groupBoxLEDLight.TextLocationY = 10;
            this.m_groupBoxLEDLight.TopBorderImage = null;
            this.m_groupBoxLEDLight.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxLEDLight.VisibleCheckbox = false;
            // 
            // m_checkBoxApplyLEDForNiches
            // 
            this.m_checkBoxApplyLEDForNiches.Location = new System.Drawing.Point(16, 116);
            this.m_checkBoxApplyLEDForNiches.Name = "m_checkBoxApplyLEDForNiches";
            this.m_checkBoxApplyLEDForNiches.Size = new System.Drawing.Size(126, 32);
            this.m_checkBoxApplyLEDForNiches.TabIndex = 20;
            this.m_checkBoxApplyLEDForNiches.Text = "Apply for niches";
            this.m_checkBoxApplyLEDForNiches.UseVisualStyleBackColor = true;
            this.m_checkBoxApplyLEDForNiches.CheckedChanged += new System.EventHandler(this.m_checkBoxApplyForNiches_CheckedChanged);
            // 
            // LightTemplatePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(506, 723);
            this.Controls.Add(this.m_groupBoxLEDLight);
            this.Controls.Add(this.m_groupBoxFocusLight);
            this.Controls.Add(this.m_groupBoxFillLight);
            this.Controls.Add(this.m_bottom_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LightTemplatePropertiesForm";
            this.Text = "Light Template Properties";
            this.m_groupBoxFillLight.ResumeLayout(false);
            this.m_groupBoxFillLight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFillLight)).EndInit();
            this.m_groupBoxFocusLight.ResumeLayout(false);
            this.m_groupBoxFocusLight.PerformLayout();
            this.m_panelLelLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileThumbnail)).EndInit();
            this.m_groupBoxIesMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFocusLight)).EndInit();
            this.m_bottom_panel.ResumeLayout(false);
            this.m_groupBoxLEDLight.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Sets light template properties to dialog.
		/// </summary>
		/// <param name="properties">Light template properties</param>
		public void SetProperties(LightTemplateProperties properties)
		{
			// Same cache load as FillCacheForCeilingLights, needed here because this method may
			// run before InitForm.
			if (m_ceilingLightsCache == null)
			{
				m_ceilingLightsCache = LightsLibraryForm.GetCeilingLights();

				m_ceilingLightsCachedIds = new List<string>();

				foreach (var sanitary in m_ceilingLightsCache)
				{
					m_ceilingLightsCachedIds.Add(sanitary.ObjectID);
				}
			}

			// While the combo box is still empty (before InitForm fills it), the id is stored
			// so that FillFillLightComboBox selects it later, and InitForm applies the rest
			// afterwards; an id missing from the cached library is ignored and the previous
			// selection stays.
			if (m_comboBoxFillLight.Items.Count == 0)
			{
				m_pendingProperties = properties;
			}

			if (m_comboBoxFillLight.Items.Count == 0 &&
				m_ceilingLightsCachedIds.Contains(properties.FillLightId))
			{
				m_currentFillLightId = properties.FillLightId;
			}
			else
			{
				// Changing the selection fires UpdateFillLightInfo, which resets the brightness to
				// the light's default, so the stored brightness is written after it. If the id is
				// not in the library, neither the id nor the brightness is taken.
				if (SelectSanitaryInComboBox(properties.FillLightId, true))
				{
					m_currentFillLightId = properties.FillLightId;

					m_numericFillLightBrightness.Value = (decimal)properties.FillLightBrightness;
				}
			}

			// Setting the same index again does not raise SelectedIndexChanged, so the old index
			// is kept to detect that case and refresh the defaults by hand.
			int oldFocusLightIndex = m_comboBoxFocusLight.SelectedIndex;

			if (m_comboBoxFocusLight.Items.Count == 0 &&
				m_ceilingLightsCachedIds.Contains(properties.FocusLightId))
			{
				m_currentFocusLightId = properties.FocusLightId;
			}
			else
			{
				if (SelectSanitaryInComboBox(properties.FocusLightId, false))
				{
					m_currentFocusLightId = properties.FocusLightId;

					// The refresh resets the brightness and IES map to the light's defaults before
					// the stored values below overwrite them, so the state matches a real
					// selection change.
					if (oldFocusLightIndex == m_comboBoxFocusLight.SelectedIndex)
					{
						UpdateFocusLightInfo();
					}

					// NaN means no stored brightness, so the light's default brightness stays.
					if (!double.IsNaN(properties.FocusLightBrightness))
					{
						m_numericFocusLightBrightness.Value = (decimal)properties.FocusLightBrightness;
					}

					// Only string.Empty skips this; a null id reaches SelectIesInComboBox, which
					// then selects the "None" entry at index 0.
					if (properties.FocusLightIesMapId != string.Empty)
					{
						SelectIesInComboBox(properties.FocusLightIesMapId);
					}
				}
			}

			// These values apply whether or not the light ids were found.
			m_numericFillLightBrightnessPerSqm.Value = (decimal)properties.FillLightBrightnessPerSqm;
			m_checkBoxApplyFocusLightsForWalls.Checked = properties.ApplyFocusLightsForWalls;
			m_checkBoxApplyFocusLightsForHolls.Checked = properties.ApplyFocusLightsForHollows;
			m_numericMinDistaceForHolesText.Value = (decimal)properties.MinDistanceBetweenLightsForHollows;
			m_numericMinDistaceForWallText.Value = (decimal)properties.MinDistanceBetweenLightsForWalls;
			m_checkBoxIlluminateCeiling.Checked = properties.IlluminateCeiling;

			// Any other location value falls back to Back, the same default as the designer.
			if (properties.NicheLedLocation == LightTemplateProperties.NicheLedLocations.Back)
			{
				m_radioButtonBack.Checked = true;
			}
			else if (properties.NicheLedLocation == LightTemplateProperties.NicheLedLocations.Center)
			{
				m_radioButtonCenter.Checked = true;
			}
			else if (properties.NicheLedLocation == LightTemplateProperties.NicheLedLocations.Front)
			{
				m_radioButtonFront.Checked = true;
			}
			else
			{
				m_radioButtonBack.Checked = true;
			}

			// The aperture type drives both niche checkboxes, overriding the hollows flag set
			// above: TypeB checks only the LED box, TypeA only the focus-light box, and None
			// leaves both unchecked. When m_isLoading is false, their handlers also run and write
			// PlaceFocusLightsInsideHollows to user settings.
			m_checkBoxApplyLEDForNiches.Checked = properties.ApertureLightType == LightTemplateProperties.ApertureLightTypes.TypeB;

			m_checkBoxApplyFocusLightsForHolls.Checked = properties.ApertureLightType == LightTemplateProperties.ApertureLightTypes.TypeA;

			// A null edge clears the thumbnail and its Tag, so GetTemplateProperties then reports
			// the user-settings profile id.
			var edgeObject = Priteza.Framework.Get.EdgeDBManager.GetEdgeObjectByID(properties.LedProfileId);

			this.UpdateLedProfile(edgeObject);
		}

		protected override void InitForm()
		{
			base.InitForm();

			m_isLoading = true;

			InitSkinResources();

			// The icons are reloaded whenever the skin theme changes.
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += InitSkinHandler;

			m_checkBoxIlluminateCeiling.Text = FrameworkStrings.ILLUMINATE_CEILING;

			// The order matters. The cache must exist before the combos are filled, because the
			// fill methods add its items and index into it. The IES combo must be filled before
			// the focus combo, because selecting a focus light calls SelectIesInComboBox, which
			// sets SelectedIndex 0.
			FillCacheForCeilingLights();

			FillIesComboboxWithData();

			FillFillLightComboBox();
			FillFocusLightComboBox();

			// The library button stays hidden; an IES profile is picked by clicking its preview
			// image.
			m_buttonOpenIesLib.Visible = false;

			// Enables each distance field only when its checkbox, set in the constructor, is
			// checked.
			m_numericMinDistaceForHolesText.Enabled = m_checkBoxApplyFocusLightsForHolls.Checked;

			m_numericMinDistaceForWallText.Enabled = m_checkBoxApplyFocusLightsForWalls.Checked;

			// The ceiling defaults to illuminated; replayed pending properties can override this.
			m_checkBoxIlluminateCeiling.Checked = true;

            var edgeObject = Get.EdgeDBManager.GetEdgeObjectByID(Get.PritezaSettings.CurrentUserSettings.LedProfileId);

            this.UpdateLedProfile(edgeObject);

			// This is cleared before the replay, so SetProperties runs with the checkbox handlers
			// active.
			m_isLoading = false;

			if (m_pendingProperties != null)
			{
				var pending = m_pendingProperties;
				// The field is cleared before the call, so the replay uses a local copy.
				// SetProperties would park the properties again only if the combo were still
				// empty, that is, with an empty library.
				m_pendingProperties = null;
				SetProperties(pending);
			}
		}

		private void InitSkinHandler(object sender, EventArgs e)
		{
			InitSkinResources();
		}

		protected virtual void InitSkinResources()
		{
			m_buttonApply.Icon = Get.SkinManager.GetOkIcon();
			m_buttonSave.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\Save.ico", 32);
			m_buttonSaveAs.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\saveAs.ico", 32);
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
		}

		private ISanitary SelectedFillLight
		{
			get
			{
				// Returns null when nothing is selected, for example when no id in the fallback
				// chain exists in the library.
				if (m_comboBoxFillLight.SelectedIndex == -1)
				{
					return null;
				}

				return m_ceilingLightsCache[m_comboBoxFillLight.SelectedIndex];
			}
		}

		private ISanitary SelectedFocusLight
		{
			get
			{
				if (m_comboBoxFocusLight.SelectedIndex == -1)
				{
					return null;
				}

				return m_ceilingLightsCache[m_comboBoxFocusLight.SelectedIndex];
			}
		}

		/// <summary>
		/// These three defaults are set by UpdateFillLightDefaults and UpdateFocusLightDefaults
		/// from the selected light's main light material, and are then copied into the controls.
		/// </summary>
		private IesLightMap DefaultFocusLightIesMap { get; set; }

		private double DefaultFocusLightBrightness { get; set; }

		private double DefaultFillLightBrightness { get; set; }

		/// <summary>
		/// Get light template properties
		/// </summary>
		/// <returns>Light template properties</returns>
		public LightTemplateProperties GetTemplateProperties()
		{
			// LedProfileId comes from the thumbnail Tag set by UpdateLedProfile and is unboxed to
			// uint. With no profile shown, it falls back to the id in user settings.
			return new LightTemplateProperties(this.SelectedFillLight,
				this.SelectedFocusLight,
				this.FillLightBrightnessPerSquareMeter,
				this.FillLightBrightness,
				this.FocusLightBrightness,
				this.SelectedFocusLightIes)
			{
				ApplyFocusLightsForHollows = this.ApplyFocusLightsForHollows,
				MinDistanceBetweenLightsForHollows = this.MinDistanceBetweenLightsForHollows,
				ApplyFocusLightsForWalls = this.ApplyFocusLightsForWalls,
				MinDistanceBetweenLightsForWalls = this.MinDistanceBetweenLightsForWalls,
				IlluminateCeiling = m_checkBoxIlluminateCeiling.Checked,
				LedProfileId = this.m_pictureBoxProfileThumbnail.Tag == null ? Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.LedProfileId : (uint)this.m_pictureBoxProfileThumbnail.Tag,
				ApertureLightType = this.ApertureLightType,
				NicheLedLocation = this.NicheLedLocation
			};
		}

		private IesLightMap SelectedFocusLightIes
		{
			get
			{
				// Index 0 is the "None" placeholder added by FillIesComboboxWithData, so it means
				// no IES map.
				if (m_comboBoxIes.SelectedIndex == 0 || m_comboBoxIes.SelectedText == FrameworkStrings.NONE)
				{
					return null;
				}

				return m_comboBoxIes.SelectedItem as IesLightMap;
			}
		}

		private double FocusLightBrightness
		{
			get { return (double)m_numericFocusLightBrightness.Value; }
		}

		private double FillLightBrightness
		{
			get { return (double)m_numericFillLightBrightness.Value; }
		}

		private double FillLightBrightnessPerSquareMeter
		{
			get { return (double)m_numericFillLightBrightnessPerSqm.Value; }
		}

		private bool ApplyFocusLightsForHollows
		{
			get { return m_checkBoxApplyFocusLightsForHolls.Checked; }
		}

		private double MinDistanceBetweenLightsForHollows
		{
			get { return (double)m_numericMinDistaceForHolesText.Value; }
		}

		private bool ApplyFocusLightsForWalls
		{
			get { return m_checkBoxApplyFocusLightsForWalls.Checked; }
		}

		private double MinDistanceBetweenLightsForWalls
		{
			get { return (double)m_numericMinDistaceForWallText.Value; }
		}

		private LightTemplateProperties.ApertureLightTypes ApertureLightType
		{
			get
			{
				// The LED option wins if both boxes are checked; the checkbox handlers normally
				// keep them exclusive.
				if (m_checkBoxApplyLEDForNiches.Checked)
				{
					return LightTemplateProperties.ApertureLightTypes.TypeB;
				}
				else if (m_checkBoxApplyFocusLightsForHolls.Checked)
				{
					return LightTemplateProperties.ApertureLightTypes.TypeA;
				}

				return LightTemplateProperties.ApertureLightTypes.None;
			}
		}

		private LightTemplateProperties.NicheLedLocations NicheLedLocation
		{
			get
			{
				if (m_radioButtonFront.Checked)
				{
					return LightTemplateProperties.NicheLedLocations.Front;
				}
				else if (m_radioButtonCenter.Checked)
				{
					return LightTemplateProperties.NicheLedLocations.Center;
				}

				return LightTemplateProperties.NicheLedLocations.Back;
			}
		}

		private void FillCacheForCeilingLights()
		{
			if (m_ceilingLightsCache != null)
			{
				return;
			}

			m_ceilingLightsCache = LightsLibraryForm.GetCeilingLights();

			m_ceilingLightsCachedIds = new List<string>();

			foreach (var sanitary in m_ceilingLightsCache)
			{
				m_ceilingLightsCachedIds.Add(sanitary.ObjectID);
			}
		}

		private void FillFillLightComboBox()
		{
			foreach (var sanitary in m_ceilingLightsCache)
			{
				m_comboBoxFillLight.Items.Add(sanitary);
			}

			// On a miss, the built-in default id is tried, unless it was the one that just failed.
			// If that also misses, no fill light is selected.
			if (!SelectSanitaryInComboBox(this.FillLightId, true))
			{
				if (this.FillLightId != m_fillLightId)
				{
					SelectSanitaryInComboBox(m_fillLightId, true);
				}
			}
		}

		private void FillFocusLightComboBox()
		{
			foreach (var item in m_ceilingLightsCache)
			{
				m_comboBoxFocusLight.Items.Add(item);
			}

			if (!SelectSanitaryInComboBox(this.FocusLightID, false))
			{
				// Fallback chain: first the current id, then the default id, then "1". For
				// example, with current id "25" missing, "17" is tried, and if it is also missing,
				// "1". With current id "17" missing, only "1" is tried.
				string otherFocusLightId = this.FocusLightID == m_focusLightId ? "1" : m_focusLightId;

				if (!SelectSanitaryInComboBox(otherFocusLightId, false) && otherFocusLightId == m_focusLightId)
				{
					SelectSanitaryInComboBox("1", false);
				}
			}
		}

		private void FillIesComboboxWithData()
		{
			// Clearing first lets a repeated call rebuild the list without duplicates; the
			// placeholder always lands at index 0.
			m_comboBoxIes.Items.Clear();

			var none = new IesLightMap("None")
			{
				Name = FrameworkStrings.NONE
			};

			m_comboBoxIes.Items.Add(none);

			foreach (var iesMap in IesLibraryManager.Instance.GetIesMaps())
			{
				m_comboBoxIes.Items.Add(iesMap);
			}
		}

		/// <summary>
		/// Linear search of the cache by object id, taking the first match. The found index is
		/// valid in the combo only because items were added in cache order. Returns false and
		/// leaves the selection untouched when nothing matches.
		/// </summary>
		private bool SelectSanitaryInComboBox(string id, bool isFillLight)
		{
			for (int i = 0; i < m_ceilingLightsCache.Count; i++)
			{
				if (m_ceilingLightsCache[i].ObjectID == id)
				{
					if (isFillLight)
					{
						m_comboBoxFillLight.SelectedIndex = i;
					}
					else
					{
						m_comboBoxFocusLight.SelectedIndex = i;
					}

					return true;
				}
			}

			return false;
		}

		private void SelectIesInComboBox(string id)
		{
			// An empty or unknown id selects the "None" placeholder at index 0.
			var iesMap = String.IsNullOrEmpty(id) ? null : IesLibraryManager.Instance.GetIesByUniqueId(id);

			if (iesMap != null)
			{
				m_comboBoxIes.SelectedItem = iesMap;
			}
			else
			{
				m_comboBoxIes.SelectedIndex = 0;
			}
		}

		private void UpdateFillLightDefaults(ISanitary sanitary)
		{
			// Reads the lumen intensity of the light's main light material. A light with no light
			// data or no such material gets the fixed fallback instead.
			var roomObject = sanitary == null ? null : new RoomObject(sanitary, true);

			if (roomObject == null || !roomObject.HasObjectLight())
			{
				SetDefaultStateFillLightBrightnessPerSquareMeter();
				return;
			}

			var materialObject = RoomObjectLight.GetMainLightMaterialObject3D(roomObject);

			if (materialObject == null)
			{
				SetDefaultStateFillLightBrightnessPerSquareMeter();
				return;
			}

			this.DefaultFillLightBrightness = materialObject.ObjectLight.IntensityLumen;
		}

		private void SetDefaultStateFillLightBrightnessPerSquareMeter()
		{
			this.DefaultFillLightBrightness = 1600;
		}

		private void UpdateFocusLightDefaults(ISanitary sanitary)
		{
			var roomObject = sanitary == null ? null : new RoomObject(sanitary, true);

			if (roomObject == null || !roomObject.HasObjectLight())
			{
				SetDefaultStateFocusLightBrighntess();
				return;
			}

			var materialObject = RoomObjectLight.GetMainLightMaterialObject3D(roomObject);

			if (materialObject == null)
			{
				SetDefaultStateFocusLightBrighntess();
				return;
			}

			// The IES map is taken from the same material, so a focus light brings its own profile
			// as the default.
			this.DefaultFocusLightBrightness = materialObject.ObjectLight.IntensityLumen;
			this.DefaultFocusLightIesMap = materialObject.ObjectLight.IesMap;
		}

		private void SetDefaultStateFocusLightBrighntess()
		{
			this.DefaultFocusLightIesMap = null;
			this.DefaultFocusLightBrightness = 1600;
		}

		private void SetImageWithScale(AdvancedPictureBox pictureBox, Image srcImage)
		{
			// The image currently shown is disposed before it is replaced, so any image assigned
			// through this method must not be used elsewhere afterwards.
			if (pictureBox.Image != null)
			{
				pictureBox.Image.Dispose();
			}

			if (srcImage == null)
			{
				pictureBox.Image = null;
				return;
			}

			pictureBox.Image = ImageUtil.FitImageToScale(srcImage, pictureBox.Size);
		}

		private Image LoadVsjImage(string path)
		{
			// An empty path yields no image, and the picture box is cleared.
			if (String.IsNullOrEmpty(path))
			{
				return null;
			}

			return ImageUtil.DecodeVsJpeg(path, true);
		}

		private string GetInfoText(ISanitary sanitary)
		{
			if (sanitary == null)
			{
				return string.Empty;
			}

			// Converts millimetres either to feet or to whole centimetres. For example, a 605 mm
			// width becomes 605 / 10 = 60.5, which Convert.ToInt32 rounds to even, giving "60".
			// The order is width; thickness; height.
			bool isImperial = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;

			string widthText = isImperial ?
				Unit.ConvertMillimetersToFeet(sanitary.Width).ToString() :
				Convert.ToInt32(sanitary.Width / 10d).ToString();

			string heightText = isImperial ?
				Unit.ConvertMillimetersToFeet(sanitary.Height).ToString() :
				Convert.ToInt32(sanitary.Height / 10d).ToString();

			string thicknessText = isImperial ?
				Unit.ConvertMillimetersToFeet(sanitary.Thickness).ToString() :
				Convert.ToInt32(sanitary.Thickness / 10d).ToString();

			return widthText + "; " + thicknessText + "; " + heightText;
		}

		/// <summary>
		/// Update info box fpr fill light
		/// </summary>
		private void UpdateFillLightInfo()
		{
			var fillLight = this.SelectedFillLight;

			m_textBoxFillLightCode.Text = fillLight == null ? string.Empty : fillLight.OrderNumber;
			m_textBoxFillLightSize.Text = GetInfoText(fillLight);

			UpdateFillLightDefaults(fillLight);

			// Every selection change overwrites any brightness the user typed with the new light's
			// default.
			m_numericFillLightBrightness.Value = (decimal)this.DefaultFillLightBrightness;

			SetImageWithScale(m_pictureBoxFillLight, fillLight == null ? null : LoadVsjImage(fillLight.ThumbnailFileName));
		}

		/// <summary>
		/// Update info box for focus light
		/// </summary>
		private void UpdateFocusLightInfo()
		{
			var focusLight = this.SelectedFocusLight;

			m_textBoxFocusLightCode.Text = focusLight == null ? string.Empty : focusLight.OrderNumber;
			m_textBoxFocusLightSize.Text = GetInfoText(focusLight);

			UpdateFocusLightDefaults(focusLight);

			m_numericFocusLightBrightness.Value = (decimal)this.DefaultFocusLightBrightness;

			// The IES combo follows the light's default map, or "None" if the light has none.
			string defaultMap = this.DefaultFocusLightIesMap == null ? null : this.DefaultFocusLightIesMap.UniqueId;

			SelectIesInComboBox(defaultMap);

			SetImageWithScale(m_pictureBoxFocusLight, focusLight == null ? null : LoadVsjImage(focusLight.ThumbnailFileName));
		}

		private void m_checkBoxApplyForWall_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isLoading)
			{
				return;
			}

			// Written to user settings immediately, not only on Save.
			Get.PritezaSettings.CurrentUserSettings.PlaceFocusLightsAlongWall = m_checkBoxApplyFocusLightsForWalls.Checked;

			m_numericMinDistaceForWallText.Enabled = m_checkBoxApplyFocusLightsForWalls.Checked;
		}

		private void m_checkBoxApplyForHollow_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isLoading)
			{
				return;
			}

			Get.PritezaSettings.CurrentUserSettings.PlaceFocusLightsInsideHollows = m_checkBoxApplyFocusLightsForHolls.Checked;

			m_numericMinDistaceForHolesText.Enabled = m_checkBoxApplyFocusLightsForHolls.Checked;

			// Focus lights in hollows and LED in niches exclude each other. The flag stops the LED
			// handler from reacting while it is cleared here.
			if (m_checkBoxApplyFocusLightsForHolls.Checked)
			{
				m_isLoading = true;

				m_checkBoxApplyLEDForNiches.Checked = false;

				m_isLoading = false;
			}
		}

		private void m_checkBoxApplyForNiches_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isLoading)
			{
				return;
			}

			// Unchecking the LED option does not re-check the focus-light option.
			if (m_checkBoxApplyLEDForNiches.Checked)
			{
				m_isLoading = true;

				m_checkBoxApplyFocusLightsForHolls.Checked = false;

				m_isLoading = false;
			}
		}

		private void m_comboBoxFillLight_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateFillLightInfo();
		}

		private void m_comboBoxFocusLight_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateFocusLightInfo();
		}

		private void m_comboBoxIes_SelectedIndexChanged(object sender, EventArgs e)
		{
			var map = m_comboBoxIes.SelectedItem as IesLightMap;

			// Shows the preview of the selected map; the placeholder yields a preview only if the
			// library returns one for it.
			var image = map == null ? null : IesLibraryManager.Instance.GetIesPreview(map);

			SetImageWithScale(m_pictureBoxIes, image);
		}

		private void m_buttonOpenLib_Click(object sender, EventArgs e)
		{
		}

		private void m_pictureBoxIes_Click(object sender, EventArgs e)
		{
			// Uses the shared IES library dialog; cancel or a null selection leaves the combo
			// unchanged. The choice is applied by UniqueId, so the combo's own item gets selected.
			if (Priteza.Framework.Forms.CommonForms.IesLibraryForm.ShowDialog(this) == DialogResult.OK)
			{
				IesLightMap map = Priteza.Framework.Forms.CommonForms.IesLibraryForm.SelectedLightMap;

				if (map == null)
				{
					return;
				}

				string idToSelect = map.UniqueId;

				SelectIesInComboBox(idToSelect);
			}
		}

		private void m_pictureBoxFillLight_Click(object sender, EventArgs e)
		{
			// Preselects the current light in the shared library dialog. On OK the new id is
			// stored even if it is not in the cache, in which case the combo keeps its old
			// selection.
			Priteza.Framework.Forms.CommonForms.LightsLibraryForm.SelectedLightId = this.FillLightId;

			if (Priteza.Framework.Forms.CommonForms.LightsLibraryForm.ShowDialog() == DialogResult.OK)
			{
				m_currentFillLightId = Priteza.Framework.Forms.CommonForms.LightsLibraryForm.SelectedLightId;

				SelectSanitaryInComboBox(m_currentFillLightId, true);
			}
		}

		private void m_pictureBoxFocusLight_Click(object sender, EventArgs e)
		{
			Priteza.Framework.Forms.CommonForms.LightsLibraryForm.SelectedLightId = this.FocusLightID;

			if (Priteza.Framework.Forms.CommonForms.LightsLibraryForm.ShowDialog() == DialogResult.OK)
			{
				m_currentFocusLightId = Priteza.Framework.Forms.CommonForms.LightsLibraryForm.SelectedLightId;

				SelectSanitaryInComboBox(m_currentFocusLightId, false);
			}
		}

		private void m_buttonApply_Click(object sender, EventArgs e)
		{
			// Applies the current settings through a named operation while the dialog stays open.
			Get.OperationManager.Execute(
					   "void LevelEditor::ApplyLightTemplate(LightTemplateProperties)",
					   new object[] { this.GetTemplateProperties() }
			);
		}

		private void m_buttonSave_Click(object sender, EventArgs e)
		{
			// Only hides the form and reports OK; nothing is stored here.
			this.Hide();
			DialogResult = DialogResult.OK;
		}

		private void m_buttonSaveAs_Click(object sender, EventArgs e)
		{
			// The operation result is cast to bool. On success the dialog closes through the
			// cancel path; on failure it stays open.
			bool result = (bool)Get.OperationManager.Execute(
				"bool CreateNewTemplateObject(object)", new object[] { this.GetTemplateProperties() });

			if (result)
			{
				PerformCancelButtonClick();
			}
		}

		private void m_pictureBoxProfileThumbnail_Click(object sender, EventArgs e)
		{
            // The edge browser returns the chosen EdgeObject, or something other than an
            // EdgeObject, which becomes null and changes nothing.
            var selectedEdgeId = Get.OperationManager.Execute("EdgeObject RegionMaterialHelper::ShowEdgeBrowser()", new object[0]) as Priteza.Datamodel.Architect.Edges.EdgeObject;

			if (selectedEdgeId != null)
			{
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.LedProfileId = selectedEdgeId.EdgeObjectID;

                UpdateLedProfile(selectedEdgeId);
			}
		}

		private void UpdateLedProfile(Priteza.Datamodel.Architect.Edges.EdgeObject edge)
		{
            if (edge != null)
            {
                // The Tag carries the profile id read back by GetTemplateProperties.
                m_pictureBoxProfileThumbnail.Tag = edge.EdgeObjectID;

                m_pictureBoxProfileThumbnail.Image = LightTemplatePropertiesForm.GetEdgeObjectImage(edge, m_pictureBoxProfileThumbnail.Size);

                // The label reads "brand, series", with the order number appended when there is
                // one.
                string edgeInfo = edge.Series.Brand.Name + ", " + edge.Series.Name;

                string edgeOrderNumber = Priteza.Framework.Get.EdgeDBManager.BuildEdgeObjectOrderNumber(edge);

                if (!string.IsNullOrEmpty(edgeOrderNumber))
                {
                    edgeInfo += ", " + edgeOrderNumber;
                }

                m_labelProfileInfo.Text = edgeInfo;
            }
            else
            {
                m_pictureBoxProfileThumbnail.Tag = null;

                m_pictureBoxProfileThumbnail.Image = null;

                m_labelProfileInfo.Text = string.Empty;
            }
		}

		/// <summary>
		/// Returns null when the edge has no shape. Otherwise it first looks for a PNG preview
		/// whose name is the thumbnail name minus its last four characters, plus "_" and the
		/// surface short name; for example, "a.jpg" with short name "S" gives "a_S.png". That file
		/// is returned unscaled. If it is missing, an older JPEG preview is loaded and fitted to
		/// the size on white.
		/// </summary>
		public static Image GetEdgeObjectImage(Priteza.Datamodel.Architect.Edges.EdgeObject edge, System.Drawing.Size size)
		{
			Image edgePreview = null;

			if (edge.Shape != null)
			{
				try
				{
					string imageFileName = edge.ThumbnailFileName;

					// Names of four characters or fewer skip straight to the older preview, since
					// Remove would otherwise run past the start.
					if (imageFileName.Length > 4)
					{
						imageFileName = imageFileName.Remove(imageFileName.Length - 4, 4);

						imageFileName = imageFileName + "_" + edge.EMaterial.ESurfaceType.ShortName + ".png";

						String previewFile = System.IO.Path.Combine(Priteza.Framework.Settings.AllUsersDataPaths.EdgesPreviewsDirectoryPath, imageFileName);

						if (System.IO.File.Exists(previewFile))
						{
							return Image.FromFile(previewFile);
						}
					}

					// try load old style preview
					edgePreview = ImageUtil.FitImageToScale(
						ImageUtil.DecodeVsJpeg(Priteza.Framework.Settings.AllUsersDataPaths.EdgesImagesDirectoryPath + edge.Shape.ImageFileName, true),
						size, Color.White);
				}
				catch
				{
					// Any failure while loading, including a missing older preview, yields the
					// "nothing found" image instead of an exception.
					edgePreview = Get.SkinManager.GetImageById("NothingFound.png");
				}
			}

			return edgePreview;
		}
	}
}
