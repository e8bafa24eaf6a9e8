/*
 * A WinForms panel that edits the door leaves and hinges of a DoorAperture, and it needs at least
 * one leaf to build. Reset copies the first leaf and first hinges into the controls, with the
 * UpdatingControls flag raised. The user's edits then go the other way: the handlers write the new
 * value to every matching element, not only the first, and then call NotifyPropertiesChanged.
 * Material choice is asynchronous: a click opens MaterialLibraryBrowser with a callback, and that
 * callback reads the chosen material and applies it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ApertureMaterialTools;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.LevelEditor;

namespace ApertureEditor
{
    /// <summary>
    /// This class represents the control for setting parameters of aperture elements
    /// like hinges and door leaf.
    /// </summary>
    public class DoorLeafEditor : ApertureControlBase<DoorAperture>
    {
        private IContainer components;
        private SeparatedGroupBox m_groupBoxHinges;
        private AdvancedLabel m_labelHingesMaterial;
        private AdvancedLabel m_labelHingesDiameter;
        private AdvancedLabel m_labelHingesHeight;
        private CheckBox m_checkBoxHingesEnabled;
        private NumericUpDownEx m_numericHingesDiameter;
        private AdvancedPictureBox m_pictureBoxHingesMaterial;
        private NumericUpDownEx m_numericHingesHeight;
        private CheckBox m_checkBoxLeafEnabled;
        private AdvancedLabel m_labelMaterial;
        private AdvancedLabel m_labelTransparency;
        private NumericUpDownTransparency m_numericTransparency;
        private AdvancedPictureBox m_pictureBoxMaterial;

        /// <summary>
        /// Doorleaf properties
        /// </summary>
        private List<Doorleaf> DoorLeaf => Aperture.GetElementsOfType<Doorleaf>();

        /// <summary>
        /// Hinges properties
        /// </summary>
        private List<Hinges> Hinges => Aperture.GetElementsOfType<Hinges>();

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="doorAperture">doorAperture</param>
        public DoorLeafEditor(DoorAperture doorAperture) : base(doorAperture)
        {
            // Checked before InitializeComponent, so a leafless aperture fails before any child
            // controls are created; Reset and the material handlers rely on DoorLeaf[0] existing.
            if (DoorLeaf.Count == 0)
            {
                throw new Priteza.Datamodel.Architect.Apertures.Elements.ApertureException("no door leafs detected");
            }
            InitializeComponent();

            // Set after InitializeComponent so it replaces the designer's Cursors.Hand on both
            // material previews.
            m_pictureBoxHingesMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");

            m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
        }


        /// <summary>
        /// Sets the texts based on the current resources language.
        /// </summary>
        protected override void ApplyTranslations()
        {
            // The leaf and hinges panels share the same ENABLE and MATERIAL strings.
            m_checkBoxLeafEnabled.Text = LevelStrings.ENABLE;
            m_labelTransparency.Text = LevelStrings.TRANSPARENCY;
            m_labelMaterial.Text = LevelStrings.MATERIAL;

            m_groupBoxHinges.Text = LevelStrings.HINGES_CONTROL;
            m_checkBoxHingesEnabled.Text = LevelStrings.ENABLE;
            m_labelHingesHeight.Text = LevelStrings.HINGES_CONTROL_HEIGHT;
            m_labelHingesDiameter.Text = LevelStrings.HINGES_CONTROL_DIAMETER;
            m_labelHingesMaterial.Text = LevelStrings.MATERIAL;
        }


        /// <summary>
        /// Fills the controls with the values of the door leaf and hinges.
        /// </summary>
        public override void Reset()
        {
            try
            {
                // Raised so that OnValueChanged and OnTransparencyChanged ignore the ValueChanged
                // events fired by the assignments below; the finally block lowers it even if a
                // read throws.
                UpdatingControls = true;

                Doorleaf doorleaf = DoorLeaf[0];

                m_checkBoxLeafEnabled.Checked = doorleaf.Enabled;
                
                if (doorleaf.Material != null)
                {
                    // Stored as a 0–1 fraction and shown as a percent; the int cast drops the
                    // fraction, so 0.357 shows as 35. With no material the control keeps its
                    // previous value.
                    m_numericTransparency.Value = (int)(doorleaf.Material.Transparency * 100.0f);
                }
                UpdateDoorleafMaterialDisplay(doorleaf);

                Hinges hinges = Hinges[0];

                m_checkBoxHingesEnabled.Checked = hinges.Enabled;

                // Without the UpdatingControls guard, setting Height would fire OnValueChanged and
                // write that height, together with the diameter still in the control, to every
                // hinge before the real diameter is loaded.
                m_numericHingesHeight.Value = Convert.ToDecimal(hinges.Height);
                m_numericHingesDiameter.Value = Convert.ToDecimal(hinges.Diameter);
                UpdateHingesMaterialDisplay(hinges);

            }
            finally
            {
                UpdatingControls = false;
            }
        }


        /// <summary>
        /// Update material display.
        /// </summary>
        /// <param name="hinges">Hinges</param>
        private void UpdateHingesMaterialDisplay(Hinges hinges)
        {
            // Falls back to the shared "not available" image when no material is assigned.
            m_pictureBoxHingesMaterial.Image = hinges.Material != null
                ? ApertureMaterialHelper.GetMaterialPreviewImage(hinges.Material, m_pictureBoxHingesMaterial.Size)
                : TextureImageManager.NAImage;
        }

        /// <summary>
        /// Update material display.
        /// </summary>
        /// <param name="doorleaf">Doorleaf</param>
        private void UpdateDoorleafMaterialDisplay(Doorleaf doorleaf)
        {
            m_pictureBoxMaterial.Image = doorleaf.Material != null
                ? ApertureMaterialHelper.GetMaterialPreviewImage(doorleaf.Material, m_pictureBoxMaterial.Size)
                : TextureImageManager.NAImage;
        }


        /// <summary>
        /// Update transparency value
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnTransparencyChanged(object sender, EventArgs e)
        {
            // Skips the echo from Reset so that loading the form does not rewrite the model or
            // raise a change notification.
            if (UpdatingControls)
            {
                return;
            }

            // A leaf without a material is skipped, so its transparency cannot be set here until a
            // material is chosen.
            foreach (Doorleaf doorleaf in DoorLeaf)
            {
                // This is the reverse of the refresh scaling: 35 becomes 0.35. Every leaf with a
                // material gets the same value, not only the first one.
                if (doorleaf.Material != null)
                {
                    doorleaf.Material.Transparency = (float)m_numericTransparency.Value / 100.0f;
                }
            }

            // Called even when no leaf had a material to update.
            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Select material for doorleaf.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters</param>
        private void OnMaterialChange(object sender, EventArgs e)
        {
            // The constructor guarantees at least one leaf, so index 0 is the material shown and
            // preselected in the wood category.
            Doorleaf doorleaf = DoorLeaf[0];

            MaterialLibraryBrowser.ShowDialog(
                OnLeafMaterialComplete,
                doorleaf?.Material,
                MaterialTypeManager.Instance.GetWoodCategory());
        }


        /// <summary>
        /// Update material for doorleaf.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnLeafMaterialComplete(object sender, EventArgs e)
        {
            // Captured once so the loop and the preview below use the same list.
            List<Doorleaf> leafs = DoorLeaf;
            foreach (Doorleaf doorleaf in leafs)
            {
                // If the browser returns null, the method returns at once: the preview is not
                // refreshed and no change is notified.
                Material material = MaterialLibraryBrowser.GetResultRegionMaterial();
                if (material == null)
                {
                    return;
                }

                doorleaf.Material = material;
                // Each assigned material gets its Ambient parameter set to 0.5 right after
                // assignment.
                doorleaf.Material.SetParameter("Ambient", 0.5f);
            }

            // Only the first leaf's material is previewed, matching what Reset shows.
            UpdateDoorleafMaterialDisplay(leafs[0]);

            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Enable/disable doorleaf.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnLeafEnabledChanged(object sender, EventArgs e)
        {
            // Handled on Click and without an UpdatingControls check; it pushes the checkbox state
            // to every leaf.
            foreach (Doorleaf doorleaf in DoorLeaf)
            {
                doorleaf.SetEnabled(m_checkBoxLeafEnabled.Checked, true);
            }            

            // All seven hinge controls follow the leaf checkbox, including the hinges checkbox
            // itself, so re-enabling the leaf enables the hinge inputs whatever the hinges
            // checkbox shows.
            m_labelHingesMaterial.Enabled = m_checkBoxLeafEnabled.Checked;
            m_labelHingesHeight.Enabled = m_checkBoxLeafEnabled.Checked;
            m_labelHingesDiameter.Enabled = m_checkBoxLeafEnabled.Checked;

            m_checkBoxHingesEnabled.Enabled = m_checkBoxLeafEnabled.Checked;
            m_numericHingesDiameter.Enabled = m_checkBoxLeafEnabled.Checked;
            m_pictureBoxHingesMaterial.Enabled = m_checkBoxLeafEnabled.Checked;
            m_numericHingesHeight.Enabled = m_checkBoxLeafEnabled.Checked;            

            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Update hinges values.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnValueChanged(object sender, EventArgs e)
        {
            if (UpdatingControls)
            {
                return;
            }

            // Both numeric controls share this handler, so any change writes both height and
            // diameter, e.g. editing height to 12 also rewrites each hinge's diameter with the
            // control's current value.
            foreach(Hinges hinges in Hinges)
            {
                hinges.Height = (double)m_numericHingesHeight.Value;
                hinges.Diameter = (double)m_numericHingesDiameter.Value;
            }

            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Hinges material selection.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnBtnMaterialClick(object sender, EventArgs e)
        {
            // Hinges[0] is indexed with no count check; the browser opens preselected on the metal
            // category.
            MaterialLibraryBrowser.ShowDialog(
                OnHingesMaterialComplete,
                Hinges[0].Material,
                MaterialTypeManager.Instance.GetMetalCategory());
        }


        /// <summary>
        /// Hinges material update.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnHingesMaterialComplete(object sender, EventArgs e)
        {
            // Read once before the loop, unlike the leaf callback, and every hinges element
            // receives this material.
            Material material = MaterialLibraryBrowser.GetResultRegionMaterial();
            if (material == null)
            {
                return;
            }

            foreach (Hinges hinges in Hinges)
            {
                hinges.Material = material;
            }

            // The preview shows the first hinges element, as in Reset.
            UpdateHingesMaterialDisplay(Hinges[0]);

            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Hinges enabled changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameter</param>
        private void OnHingesEnabledChanged(object sender, EventArgs e)
        {
            foreach (Hinges hinges in Hinges)
            {
                hinges.SetEnabled(m_checkBoxHingesEnabled.Checked, true);
            }

            // Walks the group box's children rather than naming them, so a control added to the
            // group later is also toggled; the hinges checkbox is excluded so it can switch the
            // group back on.
            foreach (Control control in m_groupBoxHinges.Controls)
            {
                if (control != null && control != m_checkBoxHingesEnabled)
                {
                    control.Enabled = m_checkBoxHingesEnabled.Checked;
                }
            }           

            NotifyPropertiesChanged();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components created in InitializeComponent are disposed; the base class
            // handles the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_groupBoxHinges = new SeparatedGroupBox(this.components);
            this.m_labelHingesMaterial = new AdvancedLabel();
            this.m_labelHingesDiameter = new AdvancedLabel();
            this.m_labelHingesHeight = new AdvancedLabel();
            this.m_checkBoxHingesEnabled = new AdvancedCheckBox();
            this.m_numericHingesDiameter = new NumericUpDownEx();
            this.m_pictureBoxHingesMaterial = new AdvancedPictureBox();
            this.m_numericHingesHeight = new NumericUpDownEx();
            this.m_checkBoxLeafEnabled = new AdvancedCheckBox();
            this.m_labelMaterial = new AdvancedLabel();
            this.m_labelTransparency = new AdvancedLabel();
            this.m_numericTransparency = new NumericUpDownTransparency();
            this.m_pictureBoxMaterial = new AdvancedPictureBox();
            this.m_groupBoxHinges.SuspendLayout();
            ((ISupportInitialize)this.m_pictureBoxHingesMaterial).BeginInit();
            ((ISupportInitialize)this.m_pictureBoxMaterial).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupBoxHinges
            // 
            this.m_groupBoxHinges.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_groupBoxHinges.BackColor = Color.Transparent;
            this.m_groupBoxHinges.BoldHeader = true;
            this.m_groupBoxHinges.BottomBorderImage = null;
            this.m_groupBoxHinges.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxHinges.Controls.Add(this.m_labelHingesMaterial);
            this.m_groupBoxHinges.Controls.Add(this.m_labelHingesDiameter);
            this.m_groupBoxHinges.Controls.Add(this.m_labelHingesHeight);
            this.m_groupBoxHinges.Controls.Add(this.m_checkBoxHingesEnabled);
            this.m_groupBoxHinges.Controls.Add(this.m_numericHingesDiameter);
            this.m_groupBoxHinges.Controls.Add(this.m_pictureBoxHingesMaterial);
            this.m_groupBoxHinges.Controls.Add(this.m_numericHingesHeight);
            this.m_groupBoxHinges.DrawLeftLine = false;
            this.m_groupBoxHinges.Location = new Point(0, 190);
            this.m_groupBoxHinges.Name = "m_groupBoxHinges";
            this.m_groupBoxHinges.Padding = new Padding(3, 15, 3, 3);
            this.m_groupBoxHinges.Size = new Size(400, 272);
            this.m_groupBoxHinges.TabIndex = 21;
            this.m_groupBoxHinges.TabStop = false;
            this.m_groupBoxHinges.Text = "Hinges";
            this.m_groupBoxHinges.TopBorderImage = null;
            this.m_groupBoxHinges.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_labelHingesMaterial
            // 
            this.m_labelHingesMaterial.Location = new Point(3, 137);
            this.m_labelHingesMaterial.Margin = new Padding(3, 5, 3, 0);
            this.m_labelHingesMaterial.Name = "m_labelHingesMaterial";
            this.m_labelHingesMaterial.Size = new Size(157, 31);
            this.m_labelHingesMaterial.TabIndex = 32;
            this.m_labelHingesMaterial.Text = "Material";
            this.m_labelHingesMaterial.TextAlign = ContentAlignment.TopRight;
            // 
            // m_labelHingesDiameter
            // 
            this.m_labelHingesDiameter.Location = new Point(8, 101);
            this.m_labelHingesDiameter.Name = "m_labelHingesDiameter";
            this.m_labelHingesDiameter.Size = new Size(152, 27);
            this.m_labelHingesDiameter.TabIndex = 31;
            this.m_labelHingesDiameter.Text = "Diameter";
            this.m_labelHingesDiameter.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelHingesHeight
            // 
            this.m_labelHingesHeight.Location = new Point(35, 69);
            this.m_labelHingesHeight.Name = "m_labelHingesHeight";
            this.m_labelHingesHeight.Size = new Size(125, 27);
            this.m_labelHingesHeight.TabIndex = 31;
            this.m_labelHingesHeight.Text = "Height";
            this.m_labelHingesHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_checkBoxHingesEnabled
            // 
            this.m_checkBoxHingesEnabled.AutoSize = true;
            this.m_checkBoxHingesEnabled.BackColor = Color.Transparent;
            this.m_checkBoxHingesEnabled.Checked = true;
            this.m_checkBoxHingesEnabled.CheckState = CheckState.Checked;
            this.m_checkBoxHingesEnabled.Location = new Point(18, 48);
            this.m_checkBoxHingesEnabled.Name = "m_checkBoxHingesEnabled";
            this.m_checkBoxHingesEnabled.Size = new Size(65, 17);
            this.m_checkBoxHingesEnabled.TabIndex = 30;
            this.m_checkBoxHingesEnabled.Text = "Enabled";
            this.m_checkBoxHingesEnabled.UseVisualStyleBackColor = false;
            this.m_checkBoxHingesEnabled.Click += new EventHandler(this.OnHingesEnabledChanged);
            // 
            // m_numericHingesDiameter
            // 
            this.m_numericHingesDiameter.BackColor = Color.White;
            this.m_numericHingesDiameter.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericHingesDiameter.DecimalPlaces = 1;
            this.m_numericHingesDiameter.Empty = false;
            this.m_numericHingesDiameter.Increment = 1M;
            this.m_numericHingesDiameter.IncrementImperial = 1M;
            this.m_numericHingesDiameter.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericHingesDiameter.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericHingesDiameter.Location = new Point(166, 104);
            this.m_numericHingesDiameter.Maximum = 50M;
            this.m_numericHingesDiameter.MaximumSize = new Size(1000, 27);
            this.m_numericHingesDiameter.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericHingesDiameter.Minimum = 0.5M;
            this.m_numericHingesDiameter.MinimumSize = new Size(0, 20);
            this.m_numericHingesDiameter.Name = "m_numericHingesDiameter";
            this.m_numericHingesDiameter.QuickMode = false;
            this.m_numericHingesDiameter.ReadOnly = false;
            this.m_numericHingesDiameter.Size = new Size(136, 20);
            this.m_numericHingesDiameter.SizeButtons = new Size(20, 18);
            this.m_numericHingesDiameter.TabIndex = 12;
            this.m_numericHingesDiameter.TextAlign = HorizontalAlignment.Left;
            this.m_numericHingesDiameter.UnitID = default(UnitID);
            this.m_numericHingesDiameter.UseUnitsFromSettings = true;
            this.m_numericHingesDiameter.Value = 0M;
            this.m_numericHingesDiameter.VisibleButtons = true;
            this.m_numericHingesDiameter.VisibleIncrementButton = true;
            this.m_numericHingesDiameter.VisibleUnit = true;
            this.m_numericHingesDiameter.ValueChanged += new EventHandler(this.OnValueChanged);
            // 
            // m_pictureBoxHingesMaterial
            // 
            this.m_pictureBoxHingesMaterial.Cursor = Cursors.Hand;
            this.m_pictureBoxHingesMaterial.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxHingesMaterial.Location = new Point(166, 137);
            this.m_pictureBoxHingesMaterial.MaximumSize = new Size(1000, 200);
            this.m_pictureBoxHingesMaterial.Name = "m_pictureBoxHingesMaterial";
            this.m_pictureBoxHingesMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxHingesMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxHingesMaterial.Size = new Size(100, 100);
            this.m_pictureBoxHingesMaterial.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxHingesMaterial.Style = AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxHingesMaterial.TabIndex = 14;
            this.m_pictureBoxHingesMaterial.TabStop = false;
            this.m_pictureBoxHingesMaterial.Click += new EventHandler(this.OnBtnMaterialClick);
            // 
            // m_numericHingesHeight
            // 
            this.m_numericHingesHeight.BackColor = Color.White;
            this.m_numericHingesHeight.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericHingesHeight.DecimalPlaces = 1;
            this.m_numericHingesHeight.Empty = false;
            this.m_numericHingesHeight.Increment = 1M;
            this.m_numericHingesHeight.IncrementImperial = 1M;
            this.m_numericHingesHeight.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericHingesHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericHingesHeight.Location = new Point(166, 73);
            this.m_numericHingesHeight.Maximum = 200M;
            this.m_numericHingesHeight.MaximumSize = new Size(1000, 27);
            this.m_numericHingesHeight.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericHingesHeight.Minimum = 1M;
            this.m_numericHingesHeight.MinimumSize = new Size(0, 20);
            this.m_numericHingesHeight.Name = "m_numericHingesHeight";
            this.m_numericHingesHeight.QuickMode = false;
            this.m_numericHingesHeight.ReadOnly = false;
            this.m_numericHingesHeight.Size = new Size(136, 20);
            this.m_numericHingesHeight.SizeButtons = new Size(20, 18);
            this.m_numericHingesHeight.TabIndex = 12;
            this.m_numericHingesHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericHingesHeight.UnitID = default(UnitID);
            this.m_numericHingesHeight.UseUnitsFromSettings = true;
            this.m_numericHingesHeight.Value = 0M;
            this.m_numericHingesHeight.VisibleButtons = true;
            this.m_numericHingesHeight.VisibleIncrementButton = true;
            this.m_numericHingesHeight.VisibleUnit = true;
            this.m_numericHingesHeight.ValueChanged += new EventHandler(this.OnValueChanged);
            // 
            // m_checkBoxLeafEnabled
            // 
            this.m_checkBoxLeafEnabled.AutoSize = true;
            this.m_checkBoxLeafEnabled.BackColor = Color.Transparent;
            this.m_checkBoxLeafEnabled.Checked = true;
            this.m_checkBoxLeafEnabled.CheckState = CheckState.Checked;
            this.m_checkBoxLeafEnabled.Location = new Point(18, 17);
            this.m_checkBoxLeafEnabled.Name = "m_checkBoxLeafEnabled";
            this.m_checkBoxLeafEnabled.Size = new Size(65, 17);
            this.m_checkBoxLeafEnabled.TabIndex = 20;
            this.m_checkBoxLeafEnabled.Text = "Enabled";
            this.m_checkBoxLeafEnabled.UseVisualStyleBackColor = false;
            this.m_checkBoxLeafEnabled.Click += new EventHandler(this.OnLeafEnabledChanged);
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new Point(41, 78);
            this.m_labelMaterial.Margin = new Padding(3, 5, 3, 0);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new Size(119, 101);
            this.m_labelMaterial.TabIndex = 18;
            this.m_labelMaterial.Text = "Material";
            this.m_labelMaterial.TextAlign = ContentAlignment.TopRight;
            // 
            // m_labelTransparency
            // 
            this.m_labelTransparency.Location = new Point(37, 41);
            this.m_labelTransparency.Name = "m_labelTransparency";
            this.m_labelTransparency.Size = new Size(122, 27);
            this.m_labelTransparency.TabIndex = 16;
            this.m_labelTransparency.Text = "Transparency";
            this.m_labelTransparency.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericTransparency
            // 
            this.m_numericTransparency.BackColor = Color.White;
            this.m_numericTransparency.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericTransparency.DecimalPlaces = 1;
            this.m_numericTransparency.Empty = false;
            this.m_numericTransparency.Increment = 10M;
            this.m_numericTransparency.IncrementImperial = 1M;
            this.m_numericTransparency.ListIncrement = new decimal[] { 1M, 2M, 5M, 10M, 15M, 20M, 50M };
            this.m_numericTransparency.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericTransparency.Location = new Point(166, 45);
            this.m_numericTransparency.Maximum = 100M;
            this.m_numericTransparency.MaximumSize = new Size(1000, 27);
            this.m_numericTransparency.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericTransparency.Minimum = 0M;
            this.m_numericTransparency.MinimumSize = new Size(0, 20);
            this.m_numericTransparency.Name = "m_numericTransparency";
            this.m_numericTransparency.QuickMode = false;
            this.m_numericTransparency.ReadOnly = false;
            this.m_numericTransparency.Size = new Size(136, 20);
            this.m_numericTransparency.SizeButtons = new Size(20, 18);
            this.m_numericTransparency.TabIndex = 17;
            this.m_numericTransparency.TextAlign = HorizontalAlignment.Left;
            this.m_numericTransparency.UnitID = default(UnitID);
            this.m_numericTransparency.UseUnitsFromSettings = false;
            this.m_numericTransparency.Value = 0M;
            this.m_numericTransparency.VisibleButtons = true;
            this.m_numericTransparency.VisibleIncrementButton = false;
            this.m_numericTransparency.VisibleUnit = false;
            this.m_numericTransparency.ValueChanged += new EventHandler(this.OnTransparencyChanged);
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Cursor = Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxMaterial.Location = new Point(166, 80);
            this.m_pictureBoxMaterial.MaximumSize = new Size(1000, 200);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new Size(100, 100);
            this.m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxMaterial.TabIndex = 19;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.Click += new EventHandler(this.OnMaterialChange);
            // 
            // DoorLeafEditor
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_groupBoxHinges);
            this.Controls.Add(this.m_checkBoxLeafEnabled);
            this.Controls.Add(this.m_labelMaterial);
            this.Controls.Add(this.m_labelTransparency);
            this.Controls.Add(this.m_numericTransparency);
            this.Controls.Add(this.m_pictureBoxMaterial);
            this.Name = "DoorLeafControl";
            this.Size = new Size(400, 809);
            this.m_groupBoxHinges.ResumeLayout(false);
            this.m_groupBoxHinges.PerformLayout();
            ((ISupportInitialize)this.m_pictureBoxHingesMaterial).EndInit();
            ((ISupportInitialize)this.m_pictureBoxMaterial).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
