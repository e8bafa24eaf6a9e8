/*
 * Shows one GeoVariation's fields in a WinForms user control and writes the user's edits back into
 * that same object. A caller passes the variation, a parent and a change tracker to LoadVariation.
 * LoadVariation fills the text boxes, two drop-down lists and six numeric boxes while
 * FillingControlsData is set, so the change handlers ignore the events those writes raise. After
 * that, each edit handler updates the held GeoVariation, asks the tracker to mark it modified, and
 * raises TransformationChanged with the variation. The constructor fills the type and rule lists
 * once, and m_populating keeps the selection handlers quiet while a list is rebuilt.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Geom3D;
using static Priteza.Framework.DB.IDM.IDMManufacturerDBManager;



namespace SanitaryBrowser
{
    /// <summary>
    /// Holds one GeoVariation at a time, and every handler edits that instance directly. The
    /// exception is the position dialog path, which edits a clone and copies selected fields back
    /// only on OK.
    /// </summary>
    public class GeoVariationPropertiesControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// True only while PopulateTransformations or PopulateVariationTypes replaces list items,
        /// so the two SelectedIndexChanged handlers return at once.
        /// </summary>
        private bool m_populating;
        private System.ComponentModel.IContainer components = null;
        private NumericUpDownEx m_numericTranslationX;
        private AdvancedLabel m_labelTranslationX;
        private NumericUpDownEx m_numericTranslationY;
        private AdvancedLabel m_labelTranslationY;
        private NumericUpDownEx m_numericTranslationZ;
        private AdvancedLabel m_labelTranslationZ;
        private AdvancedLabel advancedLabel3;
        private AdvancedTextBox m_TextBox_GeoVariation_ID;
        private AdvancedLabel advancedLabel1;
        private AdvancedTextBox m_TextBoxS_Zeit;
        private AdvancedLabel advancedLabel2;
        private AdvancedTextBox m_TextBox_Korrekturfaktor;
        private AdvancedLabel m_LabelVarVersion;
        private AdvancedTextBox m_TextBox_VarVersion;
        private AdvancedLabel m_LabelRotWinkel;
        private AdvancedTextBox m_textBox_RotWinkel;
        private AdvancedLabel m_LabelVarAuswahl;
        private AdvancedTextBox m_TextBox_VarAuswahl;
        private AdvancedLabel m_Label_Type;
        private AdvancedLabel m_orderInfotext;
        private AdvancedTextBox m_textBoxInfo_Description;
        private AdvancedLabel advancedLabel4;
        private AdvancedTextBox m_textBox_VarSumme;
        private AdvancedLabel advancedLabel5;
        private AdvancedTextBox m_textBox_KonstSumme;
        private AdvancedLabel advancedLabel6;
        private NumericUpDownEx m_numericRotVectorX;
        private AdvancedLabel advancedLabel7;
        private NumericUpDownEx m_numericRotVectorY;
        private AdvancedLabel advancedLabel8;
        private NumericUpDownEx m_numericRotVectorZ;
        private AdvancedLabel advancedLabel9;
        private System.Windows.Forms.Panel m_panelMain;
        private AdvancedComboBox m_comboBoxVariationTypes;
        private AdvancedComboBox m_comboBox_Vorschrift;
        private AdvancedButton m_buttonPossitionAndRotVector;

        /// <summary>
        /// Both lists are filled before any variation is loaded, so GeoVariation is still null
        /// during these calls.
        /// </summary>
        public GeoVariationPropertiesControl()
        {
            InitializeComponent();
            PopulateVariationTypes();
            PopulateTransformations();
        }

        /// <summary>
        /// LoadVariation sets this while it writes into the controls, and every change handler
        /// checks it first so those writes are not stored or reported. Code outside the control can
        /// read it.
        /// </summary>
        public bool FillingControlsData { get; private set; }
        /// <summary>
        /// Raised after each accepted edit, with the edited GeoVariation as argument, and always
        /// after the tracker has been told of the change.
        /// </summary>
        public event EventHandler<GeoVariation> TransformationChanged;

        private GeoVariation GeoVariation { get; set; }
        /// <summary>
        /// Each load sets only one of these two parent references, and the other keeps whatever an
        /// earlier load left in it. Only ParentBaugruppe is handed to the edit dialog.
        /// </summary>
        private Baugruppe ParentBaugruppe { get; set; }
        private HatGeometrie ParentHatGeometrie { get; set; }
        /// <summary>
        /// Handlers reach the tracker through ?. so a null tracker only skips the marking step.
        /// OnEditPositionClick also passes its DrametroObject to the dialog.
        /// </summary>
        private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        /// <summary>
        /// Entry point when the parent is a Baugruppe; the parent is stored before the shared load
        /// runs.
        /// </summary>
        internal void LoadVariation(GeoVariation variation, Baugruppe parent, DrametroObjectChangeTracker tracker)
        {
            ParentBaugruppe = parent;
            LoadVariation(variation, tracker);
        }

        internal void LoadVariation(GeoVariation variation, HatGeometrie parent, DrametroObjectChangeTracker tracker)
        {
            ParentHatGeometrie = parent;
            LoadVariation(variation, tracker);
        }

        /// <summary>
        /// Shared load behind both public overloads: it stores the variation and tracker, then
        /// copies every field into its control.
        /// </summary>
        private void LoadVariation(GeoVariation variation, DrametroObjectChangeTracker tracker)
        {
            m_buttonPossitionAndRotVector.Icon = SkinManager.GetIconById("Modifiers\\Modify.ico", 24);
            // The flag is raised before any control is written, and finally clears it even if a
            // write throws.
            FillingControlsData = true;
            try
            {
                GeoVariation = variation;
                DrametroObjectModifiedProperties = tracker;

                // With a null variation, the held variation and tracker are replaced, but the
                // controls keep their previous contents.
                if (variation == null)
                {
                    return;
                }

                m_TextBox_GeoVariation_ID.Text = variation.Variation_ID.ToString();
                m_textBoxInfo_Description.Text = variation.Description;
                // If the stored type or rule ID matches no list item, that combo keeps its
                // previous selection.
                SelectVariationType(variation.Type);
                m_TextBox_VarVersion.Text = variation.VarVersion;
                m_TextBox_VarAuswahl.Text = variation.VarAuswahl;
                SelectTransformation(variation.m_transformation_Vorschrift);
                // The angle is held in radians and shown in degrees; OnInfoChanged converts back
                // with DegreesToRadians.
                m_textBox_RotWinkel.Text = SanitaryHelpers.RadiansToDecimalDegrees(variation.Angle).ToString();
                m_TextBox_Korrekturfaktor.Text = variation.CorFactor.ToString();
                m_TextBoxS_Zeit.Text = variation.Zeit.ToString();
                m_textBox_VarSumme.Text = variation.VarSumme.ToString();
                m_textBox_KonstSumme.Text = variation.KonstSumme.ToString();
                // Positions are shown through MetersToMillimeters, and OnPositionChanged converts
                // back with DecimalMillimetersToMeters.
                m_numericTranslationX.Value = SanitaryHelpers.MetersToMillimeters(variation.PosX);
                m_numericTranslationY.Value = SanitaryHelpers.MetersToMillimeters(variation.PosY);
                m_numericTranslationZ.Value = SanitaryHelpers.MetersToMillimeters(variation.PosZ);
                // The rotation vector components are cast straight to decimal with no unit
                // conversion. A double that is NaN or outside decimal's range makes this cast
                // throw OverflowException.
                m_numericRotVectorX.Value = (decimal)variation.RotVector.X;
                m_numericRotVectorY.Value = (decimal)variation.RotVector.Y;
                m_numericRotVectorZ.Value = (decimal)variation.RotVector.Z;
            }
            finally
            {
                FillingControlsData = false;
            }
        }

        /// <summary>
        /// Every editable text box uses this TextChanged handler. Whichever box changed, it
        /// rewrites all text-backed fields and also the type and rule from the current combo
        /// selections, then marks the variation and reports once.
        /// </summary>
        private void OnInfoChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
            {
                return;
            }

            GeoVariation.Description = m_textBoxInfo_Description.Text;
            // When nothing is selected, the as-cast with ?. yields null, so the stored Type
            // becomes null; the rule ID two lines below behaves the same way.
            GeoVariation.Type = (m_comboBoxVariationTypes.SelectedItem as VariationType)?.Type;
            GeoVariation.VarVersion = m_TextBox_VarVersion.Text;
            GeoVariation.VarAuswahl = m_TextBox_VarAuswahl.Text;
            GeoVariation.m_transformation_Vorschrift = (m_comboBox_Vorschrift.SelectedItem as TransformationRule)?.ID;
            // The text is parsed again on every change, and the degrees typed are turned into
            // radians before they are stored.
            GeoVariation.Angle = SanitaryHelpers.DegreesToRadians(ParseDouble(m_textBox_RotWinkel.Text));
            GeoVariation.CorFactor = ParseDouble(m_TextBox_Korrekturfaktor.Text);
            GeoVariation.Zeit = ParseDouble(m_TextBoxS_Zeit.Text);
            GeoVariation.VarSumme = ParseDouble(m_textBox_VarSumme.Text);
            GeoVariation.KonstSumme = ParseDouble(m_textBox_KonstSumme.Text);
            DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);

            TransformationChanged?.Invoke(this, GeoVariation);
        }

        /// <summary>
        /// Only the component whose box raised the event comes from the UI, and the other two come
        /// from the stored vector. For example, a stored (0, 0, 1) with the Y box set to 0.5
        /// becomes (0, 0.5, 1).
        /// </summary>
        private void OnRotVectorChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
            {
                return;
            }

            double x;
            double y;
            double z;
            x = GeoVariation.RotVector.X;
            y = GeoVariation.RotVector.Y;
            z = GeoVariation.RotVector.Z;
            // A sender that is none of the three boxes leaves x, y and z as stored, so the same
            // vector is assigned again.
            if (sender == m_numericRotVectorX)
            {
                x = (double)m_numericRotVectorX.Value;
            }
            else
            {
                if (sender == m_numericRotVectorY)
                {
                    y = (double)m_numericRotVectorY.Value;
                }
                else
                {
                    if (sender == m_numericRotVectorZ)
                    {
                        z = (double)m_numericRotVectorZ.Value;
                    }
                }
            }

            // A new Vector3D replaces the old one rather than having one component changed in
            // place.
            GeoVariation.RotVector = new Vector3D(x, y, z);
            DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);
            TransformationChanged?.Invoke(this, GeoVariation);
        }

        /// <summary>
        /// Writes only the axis whose box raised the event, converted back to the stored unit, and
        /// the other two axes stay as they were.
        /// </summary>
        private void OnPositionChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
            {
                return;
            }

            if (sender == m_numericTranslationX)
            {
                GeoVariation.PosX = SanitaryHelpers.DecimalMillimetersToMeters(m_numericTranslationX.Value);
            }
            else
            {
                if (sender == m_numericTranslationY)
                {
                    GeoVariation.PosY = SanitaryHelpers.DecimalMillimetersToMeters(m_numericTranslationY.Value);
                }
                else
                {
                    if (sender == m_numericTranslationZ)
                    {
                        GeoVariation.PosZ = SanitaryHelpers.DecimalMillimetersToMeters(m_numericTranslationZ.Value);
                    }
                }
            }

            // This runs after the position write and before the tracker and the event, so both see
            // the variation after the update. OnEditPositionClick keeps the same order.
            GeoVariation.UpdateShiftVector();
            DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);
            TransformationChanged?.Invoke(this, GeoVariation);
        }

        /// <summary>
        /// A fixed list of fifteen rules with IDs 1 to 9 and then A to F. The ID is what gets
        /// stored in m_transformation_Vorschrift and what SelectTransformation matches. Calling
        /// this again rebuilds the list and drops the current selection.
        /// </summary>
        public void PopulateTransformations()
        {
            var items = new List<TransformationRule>()
            {
                new TransformationRule("1", "1. Translation in X direction"),
                new TransformationRule("2", "2. Translation in Y direction"),
                new TransformationRule("3", "3. Translation in Z direction"),
                new TransformationRule("4", "4. Scaling in X direction"),
                new TransformationRule("5", "5. Scaling in Y direction"),
                new TransformationRule("6", "6. Scaling in Z direction"),
                new TransformationRule("7", "7. Translation"),
                new TransformationRule("8", "8. Scaling"),
                new TransformationRule("9", "9. Rotation"),
                new TransformationRule("A", "A. Stretch in the direction of the positive X-axis"),
                new TransformationRule("B", "B. Stretch in the direction of the positive Y-axis"),
                new TransformationRule("C", "C. Stretch in the direction of the positive Z-axis"),
                new TransformationRule("D", "D. Stretch in the direction of the negative X-axis"),
                new TransformationRule("E", "E. Stretch in the direction of the negative Y-axis"),
                new TransformationRule("F", "F. Stretch in the direction of the negative Z-axis")
            };
            // Clearing a combo that has a selection raises SelectedIndexChanged. The flag stops
            // OnTransformationSelected from writing to GeoVariation, which is still null when the
            // constructor runs this.
            m_populating = true;
            m_comboBox_Vorschrift.BeginUpdate();
            m_comboBox_Vorschrift.Items.Clear();
            m_comboBox_Vorschrift.Items.AddRange(items.ToArray());
            m_comboBox_Vorschrift.EndUpdate();
            m_populating = false;
        }

        /// <summary>
        /// Linear search by ID that selects the first match and stops. Setting SelectedItem raises
        /// SelectedIndexChanged, which the load flag suppresses.
        /// </summary>
        private void SelectTransformation(string id)
        {
            foreach (var item in m_comboBox_Vorschrift.Items)
            {
                if ((item as TransformationRule)?.ID == id)
                {
                    m_comboBox_Vorschrift.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Same search as SelectTransformation, but it matches the short type code.
        /// </summary>
        private void SelectVariationType(string type)
        {
            foreach (var item in m_comboBoxVariationTypes.Items)
            {
                if ((item as VariationType)?.Type == type)
                {
                    m_comboBoxVariationTypes.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Six fixed types, where the short code such as "BR" is the value stored in
        /// GeoVariation.Type.
        /// </summary>
        public void PopulateVariationTypes()
        {
            var items = new List<VariationType>()
            {
                new VariationType("BR", "BR - Width"), 
                new VariationType("HO", "HO - Height"),
                new VariationType("DP", "DP - Depth"),
                new VariationType("AT", "AT - Door hinge(handle change)"),
                new VariationType("ANI", "ANI - Animation"),
                new VariationType("INT", "INT - Interaction")
            };
            // Same guard as in PopulateTransformations, here for OnVariationTypeSelected.
            m_populating = true;
            m_comboBoxVariationTypes.BeginUpdate();
            m_comboBoxVariationTypes.Items.Clear();
            m_comboBoxVariationTypes.Items.AddRange(items.ToArray());
            m_comboBoxVariationTypes.EndUpdate();
            m_populating = false;
        }

        /// <summary>
        /// The dialog works on a clone, so a cancelled dialog leaves the held variation untouched.
        /// </summary>
        private void OnEditPositionClick(object sender, EventArgs e)
        {
            TransformationDialog dialog = new TransformationDialog();
            GeoVariation copy = GeoVariation.Clone();
            dialog.LoadAssemblyVariation(ParentBaugruppe, DrametroObjectModifiedProperties.DrametroObject, copy);
            // On OK only the three positions and RotVector are copied back, and any other field
            // the dialog changed on the clone is dropped.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                GeoVariation.PosX = copy.PosX;
                GeoVariation.PosY = copy.PosY;
                GeoVariation.PosZ = copy.PosZ;
                GeoVariation.UpdateShiftVector();
                GeoVariation.RotVector = copy.RotVector;
                // FillingControlsData is not set here, so these Value assignments can also run
                // OnPositionChanged or OnRotVectorChanged through ValueChanged.
                m_numericTranslationX.Value = SanitaryHelpers.MetersToMillimeters(GeoVariation.PosX);
                m_numericTranslationY.Value = SanitaryHelpers.MetersToMillimeters(GeoVariation.PosY);
                m_numericTranslationZ.Value = SanitaryHelpers.MetersToMillimeters(GeoVariation.PosZ);
                m_numericRotVectorX.Value = (decimal)GeoVariation.RotVector.X;
                m_numericRotVectorY.Value = (decimal)GeoVariation.RotVector.Y;
                m_numericRotVectorZ.Value = (decimal)GeoVariation.RotVector.Z;
                DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);
                TransformationChanged?.Invoke(this, GeoVariation);
            }
        }

        /// <summary>
        /// Two guards apply here: m_populating covers list rebuilds and FillingControlsData covers
        /// loads. A null selection is ignored, so clearing the list never erases the stored rule.
        /// </summary>
        private void OnTransformationSelected(object sender, EventArgs e)
        {
            if (m_populating)
            {
                return;
            }

            if (FillingControlsData)
            {
                return;
            }

            var rule = m_comboBox_Vorschrift.SelectedItem as TransformationRule;
            if (rule != null)
            {
                GeoVariation.m_transformation_Vorschrift = rule.ID;
                DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);
                TransformationChanged?.Invoke(this, GeoVariation);
            }
        }

        /// <summary>
        /// Mirrors OnTransformationSelected for the type list; a null selection leaves the stored
        /// Type unchanged.
        /// </summary>
        private void OnVariationTypeSelected(object sender, EventArgs e)
        {
            if (m_populating)
            {
                return;
            }
            if (FillingControlsData)
            {
                return;
            }

            var type = m_comboBoxVariationTypes.SelectedItem as VariationType;
            if (type != null)
            {
                GeoVariation.Type = type.Type;
                DrametroObjectModifiedProperties?.MarkGeoVariationModified(GeoVariation);
                TransformationChanged?.Invoke(this, GeoVariation);
            }
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on the disposing path, and only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_buttonPossitionAndRotVector = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBox_Vorschrift = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_comboBoxVariationTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_TextBox_GeoVariation_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_numericRotVectorX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_textBoxInfo_Description = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderInfotext = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericRotVectorY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_Label_Type = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericRotVectorZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_TextBox_VarAuswahl = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel9 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelVarAuswahl = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_RotWinkel = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelRotWinkel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_VarVersion = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_KonstSumme = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelVarVersion = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Korrekturfaktor = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_VarSumme = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_TextBoxS_Zeit = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelTranslationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelTranslationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelTranslationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add(this.m_buttonPossitionAndRotVector);
            this.m_panelMain.Controls.Add(this.m_comboBox_Vorschrift);
            this.m_panelMain.Controls.Add(this.m_comboBoxVariationTypes);
            this.m_panelMain.Controls.Add(this.m_TextBox_GeoVariation_ID);
            this.m_panelMain.Controls.Add(this.m_numericRotVectorX);
            this.m_panelMain.Controls.Add(this.m_textBoxInfo_Description);
            this.m_panelMain.Controls.Add(this.advancedLabel7);
            this.m_panelMain.Controls.Add(this.m_orderInfotext);
            this.m_panelMain.Controls.Add(this.m_numericRotVectorY);
            this.m_panelMain.Controls.Add(this.m_Label_Type);
            this.m_panelMain.Controls.Add(this.advancedLabel8);
            this.m_panelMain.Controls.Add(this.m_numericRotVectorZ);
            this.m_panelMain.Controls.Add(this.m_TextBox_VarAuswahl);
            this.m_panelMain.Controls.Add(this.advancedLabel9);
            this.m_panelMain.Controls.Add(this.m_LabelVarAuswahl);
            this.m_panelMain.Controls.Add(this.advancedLabel6);
            this.m_panelMain.Controls.Add(this.m_textBox_RotWinkel);
            this.m_panelMain.Controls.Add(this.m_LabelRotWinkel);
            this.m_panelMain.Controls.Add(this.advancedLabel5);
            this.m_panelMain.Controls.Add(this.m_TextBox_VarVersion);
            this.m_panelMain.Controls.Add(this.m_textBox_KonstSumme);
            this.m_panelMain.Controls.Add(this.m_LabelVarVersion);
            this.m_panelMain.Controls.Add(this.advancedLabel4);
            this.m_panelMain.Controls.Add(this.m_TextBox_Korrekturfaktor);
            this.m_panelMain.Controls.Add(this.m_textBox_VarSumme);
            this.m_panelMain.Controls.Add(this.advancedLabel2);
            this.m_panelMain.Controls.Add(this.m_numericTranslationX);
            this.m_panelMain.Controls.Add(this.m_TextBoxS_Zeit);
            this.m_panelMain.Controls.Add(this.m_labelTranslationX);
            this.m_panelMain.Controls.Add(this.advancedLabel1);
            this.m_panelMain.Controls.Add(this.m_numericTranslationY);
            this.m_panelMain.Controls.Add(this.advancedLabel3);
            this.m_panelMain.Controls.Add(this.m_labelTranslationY);
            this.m_panelMain.Controls.Add(this.m_labelTranslationZ);
            this.m_panelMain.Controls.Add(this.m_numericTranslationZ);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(742, 1159);
            this.m_panelMain.TabIndex = 148;
            // 
            // m_buttonPossitionAndRotVector
            // 
            this.m_buttonPossitionAndRotVector.ActiveTextColor = false;
            this.m_buttonPossitionAndRotVector.AdvancedMode = false;
            this.m_buttonPossitionAndRotVector.AutoCheck = false;
            this.m_buttonPossitionAndRotVector.AutoScaleIcon = false;
            this.m_buttonPossitionAndRotVector.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPossitionAndRotVector.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPossitionAndRotVector.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPossitionAndRotVector.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPossitionAndRotVector.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPossitionAndRotVector.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPossitionAndRotVector.Checked = false;
            this.m_buttonPossitionAndRotVector.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPossitionAndRotVector.Description = "";
            this.m_buttonPossitionAndRotVector.DisabledIcon = null;
            this.m_buttonPossitionAndRotVector.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPossitionAndRotVector.Icon = null;
            this.m_buttonPossitionAndRotVector.IconID = null;
            this.m_buttonPossitionAndRotVector.IconMouseDown = null;
            this.m_buttonPossitionAndRotVector.IconMouseOver = null;
            this.m_buttonPossitionAndRotVector.Id = null;
            this.m_buttonPossitionAndRotVector.IgnoreSkin = false;
            this.m_buttonPossitionAndRotVector.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPossitionAndRotVector.Location = new System.Drawing.Point(218, 1015);
            this.m_buttonPossitionAndRotVector.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonPossitionAndRotVector.Name = "m_buttonPossitionAndRotVector";
            this.m_buttonPossitionAndRotVector.OneLine = false;
            this.m_buttonPossitionAndRotVector.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPossitionAndRotVector.ShowDialogIndicator = false;
            this.m_buttonPossitionAndRotVector.ShowMenuIndicator = false;
            this.m_buttonPossitionAndRotVector.ShowSettingsIndicator = false;
            this.m_buttonPossitionAndRotVector.Size = new System.Drawing.Size(328, 100);
            this.m_buttonPossitionAndRotVector.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonPossitionAndRotVector.TabIndex = 163;
            this.m_buttonPossitionAndRotVector.Text = "Edit Position and RotVector";
            this.m_buttonPossitionAndRotVector.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPossitionAndRotVector.TextAntiAlias = false;
            this.m_buttonPossitionAndRotVector.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonPossitionAndRotVector.TextOffset = 0;
            this.m_buttonPossitionAndRotVector.UseOverline = false;
            this.m_buttonPossitionAndRotVector.UseRightLine = false;
            this.m_buttonPossitionAndRotVector.UseVisualStyleBackColor = false;
            this.m_buttonPossitionAndRotVector.Click += new System.EventHandler(this.OnEditPositionClick);
            // 
            // m_comboBox_Vorschrift
            // 
            this.m_comboBox_Vorschrift.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBox_Vorschrift.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBox_Vorschrift.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBox_Vorschrift.DrawText = true;
            this.m_comboBox_Vorschrift.DropDownHeight = 400;
            this.m_comboBox_Vorschrift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox_Vorschrift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBox_Vorschrift.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBox_Vorschrift.FormattingEnabled = true;
            this.m_comboBox_Vorschrift.IntegralHeight = false;
            this.m_comboBox_Vorschrift.ItemImageShift = 0;
            this.m_comboBox_Vorschrift.ItemTextShift = 0F;
            this.m_comboBox_Vorschrift.Location = new System.Drawing.Point(270, 294);
            this.m_comboBox_Vorschrift.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBox_Vorschrift.MaxDropDownItems = 24;
            this.m_comboBox_Vorschrift.Name = "m_comboBox_Vorschrift";
            this.m_comboBox_Vorschrift.Size = new System.Drawing.Size(420, 33);
            this.m_comboBox_Vorschrift.TabIndex = 149;
            this.m_comboBox_Vorschrift.SelectedIndexChanged += new System.EventHandler(this.OnTransformationSelected);
            // 
            // m_comboBoxVariationTypes
            // 
            this.m_comboBoxVariationTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxVariationTypes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxVariationTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxVariationTypes.DrawText = true;
            this.m_comboBoxVariationTypes.DropDownHeight = 300;
            this.m_comboBoxVariationTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxVariationTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxVariationTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxVariationTypes.FormattingEnabled = true;
            this.m_comboBoxVariationTypes.IntegralHeight = false;
            this.m_comboBoxVariationTypes.ItemImageShift = 0;
            this.m_comboBoxVariationTypes.ItemTextShift = 0F;
            this.m_comboBoxVariationTypes.Location = new System.Drawing.Point(270, 146);
            this.m_comboBoxVariationTypes.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxVariationTypes.MaxDropDownItems = 15;
            this.m_comboBoxVariationTypes.Name = "m_comboBoxVariationTypes";
            this.m_comboBoxVariationTypes.Size = new System.Drawing.Size(420, 33);
            this.m_comboBoxVariationTypes.TabIndex = 148;
            this.m_comboBoxVariationTypes.SelectedIndexChanged += new System.EventHandler(this.OnVariationTypeSelected);
            // 
            // m_TextBox_GeoVariation_ID
            // 
            this.m_TextBox_GeoVariation_ID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TextBox_GeoVariation_ID.DrawHover = true;
            this.m_TextBox_GeoVariation_ID.Location = new System.Drawing.Point(270, 48);
            this.m_TextBox_GeoVariation_ID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_GeoVariation_ID.Name = "m_TextBox_GeoVariation_ID";
            this.m_TextBox_GeoVariation_ID.ReadOnly = true;
            this.m_TextBox_GeoVariation_ID.Size = new System.Drawing.Size(420, 31);
            this.m_TextBox_GeoVariation_ID.TabIndex = 128;
            // 
            // m_numericRotVectorX
            // 
            this.m_numericRotVectorX.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericRotVectorX.BackColor = System.Drawing.Color.White;
            this.m_numericRotVectorX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotVectorX.DecimalPlaces = 10;
            this.m_numericRotVectorX.DefaultIncrement = null;
            this.m_numericRotVectorX.Empty = false;
            this.m_numericRotVectorX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotVectorX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotVectorX.IsIncrementOnMouseWheel = true;
            this.m_numericRotVectorX.ListIncrement = new decimal[] {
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
            this.m_numericRotVectorX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotVectorX.Location = new System.Drawing.Point(270, 806);
            this.m_numericRotVectorX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotVectorX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotVectorX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotVectorX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotVectorX.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericRotVectorX.Name = "m_numericRotVectorX";
            this.m_numericRotVectorX.QuickMode = false;
            this.m_numericRotVectorX.ReadOnly = false;
            this.m_numericRotVectorX.Size = new System.Drawing.Size(420, 33);
            this.m_numericRotVectorX.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericRotVectorX.TabIndex = 143;
            this.m_numericRotVectorX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotVectorX.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericRotVectorX.UseUnitsFromSettings = false;
            this.m_numericRotVectorX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotVectorX.ValueHidden = false;
            this.m_numericRotVectorX.VisibleButtons = true;
            this.m_numericRotVectorX.VisibleIncrementButton = true;
            this.m_numericRotVectorX.VisibleUnit = true;
            this.m_numericRotVectorX.ValueChanged += new System.EventHandler(this.OnRotVectorChanged);
            // 
            // m_textBoxInfo_Description
            // 
            this.m_textBoxInfo_Description.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxInfo_Description.DrawHover = true;
            this.m_textBoxInfo_Description.Location = new System.Drawing.Point(270, 96);
            this.m_textBoxInfo_Description.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxInfo_Description.Name = "m_textBoxInfo_Description";
            this.m_textBoxInfo_Description.Size = new System.Drawing.Size(420, 31);
            this.m_textBoxInfo_Description.TabIndex = 114;
            this.m_textBoxInfo_Description.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Location = new System.Drawing.Point(44, 796);
            this.advancedLabel7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel7.TabIndex = 142;
            this.advancedLabel7.Text = "Rotvektor X";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderInfotext
            // 
            this.m_orderInfotext.BackColor = System.Drawing.Color.Transparent;
            this.m_orderInfotext.Location = new System.Drawing.Point(40, 92);
            this.m_orderInfotext.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_orderInfotext.Name = "m_orderInfotext";
            this.m_orderInfotext.Size = new System.Drawing.Size(220, 38);
            this.m_orderInfotext.TabIndex = 116;
            this.m_orderInfotext.Text = "Description";
            this.m_orderInfotext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericRotVectorY
            // 
            this.m_numericRotVectorY.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericRotVectorY.BackColor = System.Drawing.Color.White;
            this.m_numericRotVectorY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotVectorY.DecimalPlaces = 10;
            this.m_numericRotVectorY.DefaultIncrement = null;
            this.m_numericRotVectorY.Empty = false;
            this.m_numericRotVectorY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotVectorY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotVectorY.IsIncrementOnMouseWheel = true;
            this.m_numericRotVectorY.ListIncrement = new decimal[] {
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
            this.m_numericRotVectorY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotVectorY.Location = new System.Drawing.Point(270, 856);
            this.m_numericRotVectorY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotVectorY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotVectorY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotVectorY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotVectorY.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericRotVectorY.Name = "m_numericRotVectorY";
            this.m_numericRotVectorY.QuickMode = false;
            this.m_numericRotVectorY.ReadOnly = false;
            this.m_numericRotVectorY.Size = new System.Drawing.Size(420, 33);
            this.m_numericRotVectorY.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericRotVectorY.TabIndex = 145;
            this.m_numericRotVectorY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotVectorY.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericRotVectorY.UseUnitsFromSettings = false;
            this.m_numericRotVectorY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotVectorY.ValueHidden = false;
            this.m_numericRotVectorY.VisibleButtons = true;
            this.m_numericRotVectorY.VisibleIncrementButton = true;
            this.m_numericRotVectorY.VisibleUnit = true;
            this.m_numericRotVectorY.ValueChanged += new System.EventHandler(this.OnRotVectorChanged);
            // 
            // m_Label_Type
            // 
            this.m_Label_Type.BackColor = System.Drawing.Color.Transparent;
            this.m_Label_Type.Location = new System.Drawing.Point(40, 146);
            this.m_Label_Type.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_Label_Type.Name = "m_Label_Type";
            this.m_Label_Type.Size = new System.Drawing.Size(220, 31);
            this.m_Label_Type.TabIndex = 117;
            this.m_Label_Type.Text = "Variation Type";
            this.m_Label_Type.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Location = new System.Drawing.Point(44, 846);
            this.advancedLabel8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel8.TabIndex = 144;
            this.advancedLabel8.Text = "Rotvektor Y";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericRotVectorZ
            // 
            this.m_numericRotVectorZ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericRotVectorZ.BackColor = System.Drawing.Color.White;
            this.m_numericRotVectorZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotVectorZ.DecimalPlaces = 10;
            this.m_numericRotVectorZ.DefaultIncrement = null;
            this.m_numericRotVectorZ.Empty = false;
            this.m_numericRotVectorZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotVectorZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotVectorZ.IsIncrementOnMouseWheel = true;
            this.m_numericRotVectorZ.ListIncrement = new decimal[] {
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
            this.m_numericRotVectorZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotVectorZ.Location = new System.Drawing.Point(270, 906);
            this.m_numericRotVectorZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotVectorZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotVectorZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotVectorZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotVectorZ.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericRotVectorZ.Name = "m_numericRotVectorZ";
            this.m_numericRotVectorZ.QuickMode = false;
            this.m_numericRotVectorZ.ReadOnly = false;
            this.m_numericRotVectorZ.Size = new System.Drawing.Size(420, 33);
            this.m_numericRotVectorZ.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericRotVectorZ.TabIndex = 147;
            this.m_numericRotVectorZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotVectorZ.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericRotVectorZ.UseUnitsFromSettings = false;
            this.m_numericRotVectorZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotVectorZ.ValueHidden = false;
            this.m_numericRotVectorZ.VisibleButtons = true;
            this.m_numericRotVectorZ.VisibleIncrementButton = true;
            this.m_numericRotVectorZ.VisibleUnit = true;
            this.m_numericRotVectorZ.ValueChanged += new System.EventHandler(this.OnRotVectorChanged);
            // 
            // m_TextBox_VarAuswahl
            // 
            this.m_TextBox_VarAuswahl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TextBox_VarAuswahl.DrawHover = true;
            this.m_TextBox_VarAuswahl.Location = new System.Drawing.Point(270, 242);
            this.m_TextBox_VarAuswahl.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_VarAuswahl.Name = "m_TextBox_VarAuswahl";
            this.m_TextBox_VarAuswahl.Size = new System.Drawing.Size(420, 31);
            this.m_TextBox_VarAuswahl.TabIndex = 118;
            this.m_TextBox_VarAuswahl.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Location = new System.Drawing.Point(44, 896);
            this.advancedLabel9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel9.TabIndex = 146;
            this.advancedLabel9.Text = "Rotvektor Z";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelVarAuswahl
            // 
            this.m_LabelVarAuswahl.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelVarAuswahl.Location = new System.Drawing.Point(40, 242);
            this.m_LabelVarAuswahl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelVarAuswahl.Name = "m_LabelVarAuswahl";
            this.m_LabelVarAuswahl.Size = new System.Drawing.Size(220, 37);
            this.m_LabelVarAuswahl.TabIndex = 119;
            this.m_LabelVarAuswahl.Text = "VarAuswahl";
            this.m_LabelVarAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel6.Location = new System.Drawing.Point(30, 292);
            this.advancedLabel6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(230, 37);
            this.advancedLabel6.TabIndex = 141;
            this.advancedLabel6.Text = "Vorschrift";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_RotWinkel
            // 
            this.m_textBox_RotWinkel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_RotWinkel.DrawHover = true;
            this.m_textBox_RotWinkel.Location = new System.Drawing.Point(270, 346);
            this.m_textBox_RotWinkel.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_RotWinkel.Name = "m_textBox_RotWinkel";
            this.m_textBox_RotWinkel.Size = new System.Drawing.Size(420, 31);
            this.m_textBox_RotWinkel.TabIndex = 120;
            this.m_textBox_RotWinkel.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // m_LabelRotWinkel
            // 
            this.m_LabelRotWinkel.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelRotWinkel.Location = new System.Drawing.Point(30, 346);
            this.m_LabelRotWinkel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelRotWinkel.Name = "m_LabelRotWinkel";
            this.m_LabelRotWinkel.Size = new System.Drawing.Size(230, 37);
            this.m_LabelRotWinkel.TabIndex = 121;
            this.m_LabelRotWinkel.Text = "RotWinkel";
            this.m_LabelRotWinkel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(30, 542);
            this.advancedLabel5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(230, 37);
            this.advancedLabel5.TabIndex = 139;
            this.advancedLabel5.Text = "KonstSumme";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_VarVersion
            // 
            this.m_TextBox_VarVersion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TextBox_VarVersion.DrawHover = true;
            this.m_TextBox_VarVersion.Location = new System.Drawing.Point(270, 196);
            this.m_TextBox_VarVersion.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_VarVersion.Name = "m_TextBox_VarVersion";
            this.m_TextBox_VarVersion.Size = new System.Drawing.Size(420, 31);
            this.m_TextBox_VarVersion.TabIndex = 122;
            this.m_TextBox_VarVersion.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // m_textBox_KonstSumme
            // 
            this.m_textBox_KonstSumme.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_KonstSumme.DrawHover = true;
            this.m_textBox_KonstSumme.Location = new System.Drawing.Point(270, 542);
            this.m_textBox_KonstSumme.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_KonstSumme.Name = "m_textBox_KonstSumme";
            this.m_textBox_KonstSumme.Size = new System.Drawing.Size(420, 31);
            this.m_textBox_KonstSumme.TabIndex = 138;
            this.m_textBox_KonstSumme.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // m_LabelVarVersion
            // 
            this.m_LabelVarVersion.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelVarVersion.Location = new System.Drawing.Point(40, 196);
            this.m_LabelVarVersion.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelVarVersion.Name = "m_LabelVarVersion";
            this.m_LabelVarVersion.Size = new System.Drawing.Size(220, 37);
            this.m_LabelVarVersion.TabIndex = 123;
            this.m_LabelVarVersion.Text = "VarVersion";
            this.m_LabelVarVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(30, 494);
            this.advancedLabel4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(230, 37);
            this.advancedLabel4.TabIndex = 137;
            this.advancedLabel4.Text = "VarSumme";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Korrekturfaktor
            // 
            this.m_TextBox_Korrekturfaktor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TextBox_Korrekturfaktor.DrawHover = true;
            this.m_TextBox_Korrekturfaktor.Location = new System.Drawing.Point(270, 396);
            this.m_TextBox_Korrekturfaktor.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Korrekturfaktor.Name = "m_TextBox_Korrekturfaktor";
            this.m_TextBox_Korrekturfaktor.Size = new System.Drawing.Size(420, 31);
            this.m_TextBox_Korrekturfaktor.TabIndex = 124;
            this.m_TextBox_Korrekturfaktor.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // m_textBox_VarSumme
            // 
            this.m_textBox_VarSumme.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_VarSumme.DrawHover = true;
            this.m_textBox_VarSumme.Location = new System.Drawing.Point(270, 494);
            this.m_textBox_VarSumme.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_VarSumme.Name = "m_textBox_VarSumme";
            this.m_textBox_VarSumme.Size = new System.Drawing.Size(420, 31);
            this.m_textBox_VarSumme.TabIndex = 136;
            this.m_textBox_VarSumme.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(40, 396);
            this.advancedLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel2.TabIndex = 125;
            this.advancedLabel2.Text = "Korrekturfaktor";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationX
            // 
            this.m_numericTranslationX.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericTranslationX.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationX.DecimalPlaces = 10;
            this.m_numericTranslationX.DefaultIncrement = null;
            this.m_numericTranslationX.Empty = false;
            this.m_numericTranslationX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationX.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationX.ListIncrement = new decimal[] {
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
            this.m_numericTranslationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationX.Location = new System.Drawing.Point(270, 623);
            this.m_numericTranslationX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationX.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericTranslationX.Name = "m_numericTranslationX";
            this.m_numericTranslationX.QuickMode = false;
            this.m_numericTranslationX.ReadOnly = false;
            this.m_numericTranslationX.Size = new System.Drawing.Size(420, 33);
            this.m_numericTranslationX.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericTranslationX.TabIndex = 131;
            this.m_numericTranslationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationX.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericTranslationX.UseUnitsFromSettings = false;
            this.m_numericTranslationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationX.ValueHidden = false;
            this.m_numericTranslationX.VisibleButtons = true;
            this.m_numericTranslationX.VisibleIncrementButton = true;
            this.m_numericTranslationX.VisibleUnit = true;
            this.m_numericTranslationX.ValueChanged += new System.EventHandler(this.OnPositionChanged);
            // 
            // m_TextBoxS_Zeit
            // 
            this.m_TextBoxS_Zeit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TextBoxS_Zeit.DrawHover = true;
            this.m_TextBoxS_Zeit.Location = new System.Drawing.Point(270, 444);
            this.m_TextBoxS_Zeit.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBoxS_Zeit.Name = "m_TextBoxS_Zeit";
            this.m_TextBoxS_Zeit.Size = new System.Drawing.Size(420, 31);
            this.m_TextBoxS_Zeit.TabIndex = 126;
            this.m_TextBoxS_Zeit.TextChanged += new System.EventHandler(this.OnInfoChanged);
            // 
            // m_labelTranslationX
            // 
            this.m_labelTranslationX.Location = new System.Drawing.Point(44, 615);
            this.m_labelTranslationX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationX.Name = "m_labelTranslationX";
            this.m_labelTranslationX.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationX.TabIndex = 130;
            this.m_labelTranslationX.Text = "Possition X";
            this.m_labelTranslationX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(30, 444);
            this.advancedLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(230, 37);
            this.advancedLabel1.TabIndex = 127;
            this.advancedLabel1.Text = "Zeit";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationY
            // 
            this.m_numericTranslationY.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericTranslationY.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationY.DecimalPlaces = 10;
            this.m_numericTranslationY.DefaultIncrement = null;
            this.m_numericTranslationY.Empty = false;
            this.m_numericTranslationY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationY.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationY.ListIncrement = new decimal[] {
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
            this.m_numericTranslationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationY.Location = new System.Drawing.Point(270, 673);
            this.m_numericTranslationY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationY.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericTranslationY.Name = "m_numericTranslationY";
            this.m_numericTranslationY.QuickMode = false;
            this.m_numericTranslationY.ReadOnly = false;
            this.m_numericTranslationY.Size = new System.Drawing.Size(420, 33);
            this.m_numericTranslationY.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericTranslationY.TabIndex = 133;
            this.m_numericTranslationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationY.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericTranslationY.UseUnitsFromSettings = false;
            this.m_numericTranslationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationY.ValueHidden = false;
            this.m_numericTranslationY.VisibleButtons = true;
            this.m_numericTranslationY.VisibleIncrementButton = true;
            this.m_numericTranslationY.VisibleUnit = true;
            this.m_numericTranslationY.ValueChanged += new System.EventHandler(this.OnPositionChanged);
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(40, 43);
            this.advancedLabel3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(220, 38);
            this.advancedLabel3.TabIndex = 129;
            this.advancedLabel3.Text = "GeoVariation_ID";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelTranslationY
            // 
            this.m_labelTranslationY.Location = new System.Drawing.Point(44, 665);
            this.m_labelTranslationY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationY.Name = "m_labelTranslationY";
            this.m_labelTranslationY.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationY.TabIndex = 132;
            this.m_labelTranslationY.Text = "Possition Y";
            this.m_labelTranslationY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelTranslationZ
            // 
            this.m_labelTranslationZ.Location = new System.Drawing.Point(44, 715);
            this.m_labelTranslationZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationZ.Name = "m_labelTranslationZ";
            this.m_labelTranslationZ.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationZ.TabIndex = 134;
            this.m_labelTranslationZ.Text = "Possition Z";
            this.m_labelTranslationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationZ
            // 
            this.m_numericTranslationZ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_numericTranslationZ.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationZ.DecimalPlaces = 10;
            this.m_numericTranslationZ.DefaultIncrement = null;
            this.m_numericTranslationZ.Empty = false;
            this.m_numericTranslationZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationZ.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationZ.ListIncrement = new decimal[] {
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
            this.m_numericTranslationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationZ.Location = new System.Drawing.Point(270, 723);
            this.m_numericTranslationZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationZ.MinimumSize = new System.Drawing.Size(0, 33);
            this.m_numericTranslationZ.Name = "m_numericTranslationZ";
            this.m_numericTranslationZ.QuickMode = false;
            this.m_numericTranslationZ.ReadOnly = false;
            this.m_numericTranslationZ.Size = new System.Drawing.Size(420, 33);
            this.m_numericTranslationZ.SizeButtons = new System.Drawing.Size(40, 33);
            this.m_numericTranslationZ.TabIndex = 135;
            this.m_numericTranslationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationZ.UnitID = Priteza.Framework.Unit.UnitID.Image;
            this.m_numericTranslationZ.UseUnitsFromSettings = false;
            this.m_numericTranslationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationZ.ValueHidden = false;
            this.m_numericTranslationZ.VisibleButtons = true;
            this.m_numericTranslationZ.VisibleIncrementButton = true;
            this.m_numericTranslationZ.VisibleUnit = true;
            this.m_numericTranslationZ.ValueChanged += new System.EventHandler(this.OnPositionChanged);
            // 
            // DrametroGeoVariationPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DrametroGeoVariationPropertiesControl";
            this.Size = new System.Drawing.Size(742, 1159);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
