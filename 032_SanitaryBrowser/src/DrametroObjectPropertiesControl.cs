/*
 * Shows a DrametroObject's geo object and scene object in a panel of text boxes, spinners and
 * combo boxes, and writes the user's edits back to it. ShowDrametroObject clears the panel and
 * then fills it with FillingControls set, so the change handlers ignore these programmatic
 * updates. Later user edits reach handlers that either copy every control back through
 * ApplyToObject, or write a single rotation or scaling axis and raise TransformationChanged. Each
 * write marks the optional DrametroObjectChangeTracker. Handlers dereference DrametroObject, so an
 * object must have been shown before the user edits anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;

using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    /// <summary>
    /// Properties control for a Drametro object. 
    /// </summary>
    public class DrametroObjectPropertiesControl:UserControl
        {
            /// <summary>
            /// Set while a combo box's item list is rebuilt; the two combo SelectedIndexChanged
            /// handlers return early while it is true.
            /// </summary>
            private bool m_fillingComboBoxes;

            private System.Windows.Forms.Panel m_panelMain;

            /// <summary>
            /// Component container released in Dispose when it is non-null.
            /// </summary>
            private IContainer components;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelObjectType;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelArtikelnummer;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Artikelnummer;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Einbauhoehe;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelAuspraegung_Einbauhoehe;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderInfotext;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_InfoText;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Bezugshoehe;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelBezugshoehe;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Wandabstand;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWandabstand;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelGeoObjektID;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Objekt_ID;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSkalierungX;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSkalierungX;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSkalierungY;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSkalierungY;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSkalierungZ;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSkalierungZ;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationX;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotationX;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationY;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotationY;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationZ;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotationZ;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVarObjektID;

            /// <summary>
            /// Read-only text box whose text ApplyToObject writes as both ObjektID and original
            /// object ID; OnArtikelnummerChanged keeps it equal to the article number.
            /// </summary>
            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_VarObject_ID;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVarObjektTyp;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWann;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Wann;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMassX;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMassX;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMassY;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMassY;

            private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericMassZ;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMassZ;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelBezeichnung;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Bezeichnung;

            private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDrametroObjectTypes;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSchema;

            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_schema;

            private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSchemaID;

            /// <summary>
            /// Editable schema ID; each user change looks up the schema in OnSchemaIDChanged.
            /// </summary>
            private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_SchemaID;

            private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonChangeSchema;

            private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxVarObjectType;
            /// <summary>
            /// Constructor. Creates a new instance of <see cref="DrametroObjectPropertiesControl"/>.
            /// </summary>
            public DrametroObjectPropertiesControl()
            {
                // InitializeComponent must run first, because the fill methods use combo boxes
                // that it creates.
                this.InitializeComponent();
                this.FillDrametroObjectTypes();
                this.FillVarObjectTypes();
            }

            /// <summary>
            /// Zugriff auf das aktuelle <see cref="DrametroObject"/>.
            /// </summary>
            private Priteza.Datamodel.Drametro.DrametroObject DrametroObject { get; set; }

            /// <summary>
            /// ID of previously selceted scene object. Need for creating new ID for scene object.
            /// </summary>
            private string PreviousSceneObjectID { get; set; }

            /// <summary>
            /// True while ShowDrametroObject fills the controls; every change handler returns at
            /// once while it is set, so loading an object never writes back to it or raises
            /// TransformationChanged.
            /// </summary>
            private bool FillingControls { get; set; }

            /// <summary>
            /// Event tells something in properties were changed.
            /// </summary>
            public event EventHandler<Priteza.Datamodel.Drametro.DrametroObject> TransformationChanged;

            /// <summary>
            /// Fills the combo box "m_comboBoxDrametroObjectTypes" with the values from SanitaryHelpers.GetDrametroObjectTypes() 
            /// </summary>
            private void FillDrametroObjectTypes()
            {
                // The flag is set before Clear and Add, which can raise SelectedIndexChanged;
                // OnDrametroObjectTypeChanged then returns without applying the half-built list to
                // an object.
                m_fillingComboBoxes = true;
                m_comboBoxDrametroObjectTypes.BeginUpdate();
                // Clearing first means that a repeated call rebuilds the list instead of appending
                // duplicates.
                m_comboBoxDrametroObjectTypes.Items.Clear();
                foreach (DrametroObjectTypeInfo drametroObjectType in SanitaryHelpers.GetDrametroObjectTypes())
                {
                    m_comboBoxDrametroObjectTypes.Items.Add(drametroObjectType);
                }
                m_comboBoxDrametroObjectTypes.EndUpdate();
                m_fillingComboBoxes = false;
            }
            /// <summary>
            /// Fills the combobox m_comboBoxVarObjectType
            /// </summary>
            private void FillVarObjectTypes()
            {
                m_fillingComboBoxes = true;
                m_comboBoxVarObjectType.BeginUpdate();
                m_comboBoxVarObjectType.Items.Clear();
                // These five codes are the only values that ToVarObjectType converts;
                // SelectVarObjectType matches them against the scene object's OriginTyp name.
                m_comboBoxVarObjectType.Items.Add(new VarTypeOption("MF", "Sales-ready article with a factory article number")); //Typ=17
                m_comboBoxVarObjectType.Items.Add(new VarTypeOption("EN", "Sales-ready article with an EAN")); //Typ=18
                m_comboBoxVarObjectType.Items.Add(new VarTypeOption("MFB", "Base article with a factory article number (Var)")); //Typ=19
                m_comboBoxVarObjectType.Items.Add(new VarTypeOption("ENB", "Base article with an EAN (Variation)")); //Typ=20
                m_comboBoxVarObjectType.Items.Add(new VarTypeOption("AS", "Groups orderable articles into one package")); //Typ=24
                m_comboBoxVarObjectType.EndUpdate();
                m_fillingComboBoxes = false;
            }
            /// <summary>
            /// Select the Type of the DrametroObeject in the combobox control
            /// </summary>
            /// <param name="drametroObjectTypeID"></param>
            private void SelectDrametroObjectType(uint drametroObjectTypeID)
            {
                // The first item whose DrametroObjectTypeID equals the requested ID is selected,
                // and the loop stops there.
                bool found = false;
                foreach (object drametroObjectType in m_comboBoxDrametroObjectTypes.Items)
                {
                    DrametroObjectTypeInfo goeDrametroObjectType = drametroObjectType as DrametroObjectTypeInfo;

                    if ((goeDrametroObjectType != null) && goeDrametroObjectType.DrametroObjectTypeID == drametroObjectTypeID)
                    {
                        m_comboBoxDrametroObjectTypes.SelectedItem = drametroObjectType;
                        found = true;
                        break;
                    }
                }
                // With no match, a placeholder with the same ID is added and selected, so
                // ApplyToObject writes that ID back unchanged. For example, ID 42 missing from the
                // list adds "Unknown Type!!!" with ID 42; showing ID 42 again finds this
                // placeholder, so it is not added twice.
                if (!found)
                {
                    DrametroObjectTypeInfo newType = new DrametroObjectTypeInfo(drametroObjectTypeID, "Unknown Type!!!");
                    m_comboBoxDrametroObjectTypes.Items.Add(newType);
                    m_comboBoxDrametroObjectTypes.SelectedItem = newType;
                }
            }
            /// <summary>
            /// Select the Type of the DrametroObeject in the combobox control
            /// </summary>
            /// <param name="valObeahTypeID"></param>
            private void SelectVarObjectType(string valObeahTypeID)
            {
                // The comparison is an exact, case-sensitive string match of the code against the
                // given text.
                bool found = false;
                foreach (object drametroObjectType in m_comboBoxVarObjectType.Items)
                {
                    VarTypeOption goeDrametroObjectType = drametroObjectType as VarTypeOption;

                    if ((goeDrametroObjectType != null) && goeDrametroObjectType.VarObjectTypeID == valObeahTypeID)
                    {
                        m_comboBoxVarObjectType.SelectedItem = drametroObjectType;
                        found = true;
                        break;
                    }
                }
                // An unmatched code leaves no selection, and ApplyToObject then keeps the object's
                // OriginTyp and ObjektTyp as they are.
                if (!found)
                {
                    m_comboBoxVarObjectType.SelectedIndex = -1;
                }
            }
            /// <summary>
            /// Tracker passed to ShowDrametroObject; it may be null, so every write checks it
            /// before flagging GeoObject or SceneObject changes.
            /// </summary>
            private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }
            /// <summary>
            /// Bindet das angegebene <see cref="DrametroObject"/> an die bearbeitbaren Controls.
            /// </summary>
            /// <param name="drametroObject"></param>
            internal void ShowDrametroObject(Priteza.Datamodel.Drametro.DrametroObject drametroObject, DrametroObjectChangeTracker modifiedProperties)
            {
                // The flag is set before any control changes and cleared in the finally block, so
                // an exception while loading does not leave the handlers switched off.
                this.FillingControls = true;
                DrametroObjectModifiedProperties = modifiedProperties;

                try
                {
                    // ClearControls sets DrametroObject to null, so the new object must be assigned
                    // after this call and not before it.
                    ClearControls();
                    DrametroObject = drametroObject;
                    // With a null argument the panel stays cleared and DrametroObject stays null.
                    if (drametroObject == null)
                        return;

                    // Original object ID of the scene object at the time it was loaded.
                    PreviousSceneObjectID = drametroObject.SceneObject.GetOriginalObjectID();

                    // Set values of controls
                    m_textBox_Objekt_ID.Text = drametroObject.SceneObject.GeoObject.ID.ToString();
                    m_TextBox_Artikelnummer.Text = drametroObject.SceneObject.GeoObject.Artikelnummer;
                    m_textBox_InfoText.Text = drametroObject.SceneObject.GeoObject.InfoText;
                    // An unknown type ID adds a placeholder item instead of leaving the combo box
                    // without a selection.
                    SelectDrametroObjectType(drametroObject.SceneObject.GeoObject.Type);
                    m_textBox_Einbauhoehe.Text = drametroObject.SceneObject.GeoObject.Einbauhoehe.ToString();
                    m_textBox_Bezugshoehe.Text = drametroObject.SceneObject.GeoObject.Bezugshoehe.ToString();
                    m_textBox_Wandabstand.Text = drametroObject.SceneObject.GeoObject.Wandabstand.ToString();
                    // Set values of controls
                    m_numericRotationX.Value = SanitaryHelpers.RadiansToDecimalDegrees(drametroObject.SceneObject.GeoObject.Rotation.X);
                    m_numericRotationY.Value = SanitaryHelpers.RadiansToDecimalDegrees(drametroObject.SceneObject.GeoObject.Rotation.Y);
                    m_numericRotationZ.Value = SanitaryHelpers.RadiansToDecimalDegrees(drametroObject.SceneObject.GeoObject.Rotation.Z);
                    // A cast from double to decimal throws OverflowException for NaN, infinity or
                    // a value outside the decimal range.
                    m_numericSkalierungX.Value = (decimal)(drametroObject.SceneObject.GeoObject.Skalierung.X);
                    m_numericSkalierungY.Value = (decimal)(drametroObject.SceneObject.GeoObject.Skalierung.Y);
                    m_numericSkalierungZ.Value = (decimal)(drametroObject.SceneObject.GeoObject.Skalierung.Z);

                    // Shows the same original ID that was stored in PreviousSceneObjectID.
                    m_textBox_VarObject_ID.Text = drametroObject.SceneObject.GetOriginalObjectID();
                    // The enum name is matched against the option codes, so an OriginTyp whose
                    // name is not one of the five codes leaves the combo box empty.
                    SelectVarObjectType(drametroObject.SceneObject.OriginTyp.ToString());
                    m_TextBox_Bezeichnung.Text = drametroObject.SceneObject.Description;

                    //Sceneobject BenutzerTime, Objektype
                    m_TextBox_Wann.Text = drametroObject.SceneObject.UpdateDate.ToShortDateString();

                    // Set values of Number Shcema Controls
                    m_TextBox_SchemaID.Text = drametroObject.SceneObject.NummernSchema.OriginalSchemaID;
                    m_textBox_schema.Text = drametroObject.SceneObject.NummernSchema.Schema;

                    // Mass values go into spinners wired to OnPropertyChanged, which are also
                    // silenced by FillingControls.
                    m_numericMassX.Value = (decimal)drametroObject.SceneObject.MassX;
                    m_numericMassY.Value = (decimal)drametroObject.SceneObject.MassY;
                    m_numericMassZ.Value = (decimal)drametroObject.SceneObject.MassZ;
                }
                finally
                {
                    this.FillingControls = false;
                }
            }

            /// <summary>
            /// Handles the change of the article number. Check if there is already an Object with the same article number.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnArtikelnummerChanged(object sender, EventArgs e)
            {
                // This skips validation while ShowDrametroObject or ClearControls is filling the box.
                if (FillingControls) return;

                // Checks run in order: empty, then containing '_', then already used in the
                // database. The first check that fails shows a message, restores the original
                // object ID and returns.
                string artikelnummer = m_TextBox_Artikelnummer.Text;

                if (String.IsNullOrEmpty(artikelnummer))
                {
                    PritezaMessageBox.Show("Article number cannot be empty!");
                    // Setting Text raises TextChanged again, so this handler runs once more with
                    // the restored value.
                    m_TextBox_Artikelnummer.Text = DrametroObject.SceneObject.GetOriginalObjectID();
                    m_TextBox_Artikelnummer.Focus();
                    return;
                }

                if (artikelnummer.Contains("_"))
                {
                    PritezaMessageBox.Show("The article number cannot contain the '_' symbol!");
                    m_TextBox_Artikelnummer.Text = DrametroObject.SceneObject.GetOriginalObjectID();
                    m_TextBox_Artikelnummer.Focus();
                    return;
                }
                // The comparison is case-insensitive, so keeping the object's own ID (for example
                // "ab12" against "AB12") skips the database lookup and does not count as a
                // duplicate. Any hit for a different ID rejects the edit.
                if ((DrametroObject.SceneObject.ObjektID.ToUpper() != artikelnummer.ToUpper()) && (DrametroDbService.Instance.FindSceneObjectsById(DrametroObject.DB, artikelnummer).Count > 0))
                {
                    PritezaMessageBox.Show("An object with the same article number already exists in the database!");
                    m_TextBox_Artikelnummer.Text = DrametroObject.SceneObject.GetOriginalObjectID();
                    m_TextBox_Artikelnummer.Focus();
                    return;
                }

                //SceneObjectID is changed always together with article number
                m_textBox_VarObject_ID.Text = m_TextBox_Artikelnummer.Text;


                this.OnPropertyChanged(sender, e);
            }
            /// <summary>
            /// Handles the change of the schema ID.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnSchemaIDChanged(object sender, EventArgs e)
            {
                // Ignored while loading, so only user edits trigger a schema lookup.
                if (FillingControls) return;

                // An empty ID clears only the displayed schema text; the scene object keeps its
                // current NummernSchema.
                if (String.IsNullOrEmpty(m_TextBox_SchemaID.Text))
                {
                    m_textBox_schema.Text = String.Empty;
                }
                else
                {
                    Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema schemaForeSave = DrametroDbService.Instance.FindSchema(DrametroObject.DB, m_TextBox_SchemaID.Text);

                    // Reads Schema from the lookup result directly, so FindSchema is expected to
                    // return an object even for an unknown ID.
                    m_textBox_schema.Text = schemaForeSave.Schema;

                    // The found schema is attached only when its text is non-empty; otherwise the
                    // object's previous schema stays.
                    if (!String.IsNullOrEmpty(m_textBox_schema.Text))
                    {
                        DrametroObject.SceneObject.NummernSchema = schemaForeSave;
                    }
                }

                this.OnPropertyChanged(sender, e);
            }
            /// <summary>
            /// Handles the change of the some textboxes. Calls the method 'ApplyToObject'.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnPropertyChanged(object sender, EventArgs e)
            {
                // Shared by the text boxes and the mass spinners; whichever control changed, the
                // whole set of control values is written to the current object.
                if (FillingControls) return;

                this.ApplyToObject(DrametroObject);
            }
            /// <summary>
            /// Handles the change of the rotation values.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnRotationChanged(object sender, EventArgs e)
            {
                // Only the axis of the sending spinner is written, converted from degrees to
                // radians; for example, 90 becomes about 1.5708 (π/2). ApplyToObject is not called
                // here.
                if (FillingControls) return;

                if (sender == m_numericRotationX)
                    DrametroObject.SceneObject.GeoObject.Rotation.X = SanitaryHelpers.DecimalDegreesToRadians(m_numericRotationX.Value);
                else if (sender == m_numericRotationY)
                    DrametroObject.SceneObject.GeoObject.Rotation.Y = SanitaryHelpers.DecimalDegreesToRadians(m_numericRotationY.Value);
                else if (sender == m_numericRotationZ)
                    DrametroObject.SceneObject.GeoObject.Rotation.Z = SanitaryHelpers.DecimalDegreesToRadians(m_numericRotationZ.Value);

                // Marks only the geo object as changed; rotation does not belong to the scene
                // object.
                if (DrametroObjectModifiedProperties != null)
                    DrametroObjectModifiedProperties.GeoObjectMofified = true;

                // Listeners receive the edited object and can redraw it right away.
                TransformationChanged?.Invoke(this, DrametroObject);
            }
            /// <summary>
            /// Handles the change of the scaling values.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnScalingChanged(object sender, EventArgs e)
            {
                // The spinner value is copied to the sending axis without any unit conversion: 1.5
                // becomes a scale of 1.5.
                if (FillingControls) return;

                if (sender == m_numericSkalierungX)
                    DrametroObject.SceneObject.GeoObject.Skalierung.X = (double)m_numericSkalierungX.Value;
                else if (sender == m_numericSkalierungY)
                    DrametroObject.SceneObject.GeoObject.Skalierung.Y = (double)m_numericSkalierungY.Value;
                else if (sender == m_numericSkalierungZ)
                    DrametroObject.SceneObject.GeoObject.Skalierung.Z = (double)m_numericSkalierungZ.Value;

                if (DrametroObjectModifiedProperties != null)
                    DrametroObjectModifiedProperties.GeoObjectMofified = true;

                TransformationChanged?.Invoke(this, DrametroObject);
            }
            /// <summary>
            /// Handles the change of the object type. Changes also the Type in the VarObject
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnDrametroObjectTypeChanged(object sender, EventArgs e)
            {
                // Also checks m_fillingComboBoxes, because rebuilding the item list raises
                // SelectedIndexChanged outside of ShowDrametroObject.
                if (FillingControls || m_fillingComboBoxes) return;

                this.ApplyToObject(DrametroObject);
            }
            /// <summary>
            /// Handles the change of the scene object type after selecting a new origin type from the combo box.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnVarObjectTypeChanged(object sender, EventArgs e)
            {
                // Same guard as the object type combo box; a cleared selection from
                // SelectVarObjectType is skipped while loading.
                if (FillingControls || m_fillingComboBoxes) return;

                this.ApplyToObject(DrametroObject);
            }
            /// <summary>
            /// Sets the values of the edited controls to the current drametro object.
            /// </summary>
            /// <param name="drametroObject"></param>
            public void ApplyToObject(Priteza.Datamodel.Drametro.DrametroObject drametroObject)
            {
                // Writes every editable value to the given object, whether or not it changed;
                // rotation and scaling are not included here.
                drametroObject.SceneObject.GeoObject.Artikelnummer = m_TextBox_Artikelnummer.Text;
                drametroObject.SceneObject.GeoObject.InfoText = m_textBox_InfoText.Text;
                DrametroObjectTypeInfo goeDrametroObjectType = m_comboBoxDrametroObjectTypes.SelectedItem as DrametroObjectTypeInfo;
                // With no selection, the geo object's Type is left as it is.
                if (goeDrametroObjectType != null)
                {
                    drametroObject.SceneObject.GeoObject.Type = goeDrametroObjectType.DrametroObjectTypeID;
                }
                // Each height and distance text goes through IDMManufacturerDBManager.ParseDouble.
                drametroObject.SceneObject.GeoObject.Einbauhoehe = IDMManufacturerDBManager.ParseDouble(m_textBox_Einbauhoehe.Text);
                drametroObject.SceneObject.GeoObject.Bezugshoehe = IDMManufacturerDBManager.ParseDouble(m_textBox_Bezugshoehe.Text);
                drametroObject.SceneObject.GeoObject.Wandabstand = IDMManufacturerDBManager.ParseDouble(m_textBox_Wandabstand.Text);

                // ObjektID and the original object ID are set together from the VAR ID box, so a
                // later GetOriginalObjectID returns the new article number.
                drametroObject.SceneObject.ObjektID = m_textBox_VarObject_ID.Text;
                drametroObject.SceneObject.SetOriginalObjectID(drametroObject.SceneObject.ObjektID);

                VarTypeOption goeDrametroObjectOriginType = m_comboBoxVarObjectType.SelectedItem as VarTypeOption;

                if (goeDrametroObjectOriginType != null)
                {
                    drametroObject.SceneObject.OriginTyp = goeDrametroObjectOriginType.ToVarObjectType();
                    // An ObjektTyp of ObjectFlag is kept; any other ObjektTyp follows the selected
                    // origin type.
                    if (drametroObject.SceneObject.ObjektTyp != Priteza.Datamodel.Drametro.Var.VarObjectType.ObjectFlag)
                        drametroObject.SceneObject.ObjektTyp = goeDrametroObjectOriginType.ToVarObjectType();
                }

                drametroObject.SceneObject.Description = m_TextBox_Bezeichnung.Text;
                // DateTime.Parse throws FormatException when the date box holds text it cannot
                // parse, including empty text.
                drametroObject.SceneObject.UpdateDate = DateTime.Parse(m_TextBox_Wann.Text);

                drametroObject.SceneObject.MassX = (double)m_numericMassX.Value;
                drametroObject.SceneObject.MassY = (double)m_numericMassY.Value;
                drametroObject.SceneObject.MassZ = (double)m_numericMassZ.Value;
                // Both change flags are set on every call, even when only one field was edited.
                if (DrametroObjectModifiedProperties != null)
                {
                    DrametroObjectModifiedProperties.GeoObjectMofified = true;
                    DrametroObjectModifiedProperties.SceneObjectMofified = true;
                }
            }

            /// <summary>
            /// Sets the values of the edited controls to the current drametro object.
            /// </summary>
            /// <param name="drametroObject"></param>
            public void ApplyTransformToObject(Priteza.Datamodel.Drametro.DrametroObject drametroObject)
            {
                // Applies all the ordinary fields first, then copies the rotation and scaling
                // spinner values onto the geo object as they stand.
                ApplyToObject(drametroObject);

                drametroObject.SceneObject.GeoObject.Rotation.X = (double)m_numericRotationX.Value;
                drametroObject.SceneObject.GeoObject.Rotation.Y = (double)m_numericRotationY.Value;
                drametroObject.SceneObject.GeoObject.Rotation.Z = (double)m_numericRotationZ.Value;

                drametroObject.SceneObject.GeoObject.Skalierung.X = (double)m_numericSkalierungX.Value;
                drametroObject.SceneObject.GeoObject.Skalierung.Y = (double)m_numericSkalierungY.Value;
                drametroObject.SceneObject.GeoObject.Skalierung.Z = (double)m_numericSkalierungZ.Value;
            }
            /// <summary>
            /// Clears all property textboxes.
            /// </summary>
            public void ClearControls()
            {
                // DrametroObject is set to null before the controls are reset, so nothing here
                // writes back to the previous object.
                DrametroObject = null;

                m_textBox_Objekt_ID.Text = String.Empty;
                m_TextBox_Artikelnummer.Text = String.Empty;
                m_textBox_InfoText.Text = String.Empty;
                m_textBox_Einbauhoehe.Text = String.Empty;
                m_textBox_Bezugshoehe.Text = String.Empty;
                m_textBox_Wandabstand.Text = String.Empty;

                m_numericRotationX.Value = 0;
                m_numericRotationY.Value = 0;
                m_numericRotationZ.Value = 0;

                // Scaling is reset to 0 on every axis, not to 1.
                m_numericSkalierungX.Value = 0;
                m_numericSkalierungY.Value = 0;
                m_numericSkalierungZ.Value = 0;

                m_textBox_VarObject_ID.Text = String.Empty;
                // Only the VAR type selection is reset; the object type combo box keeps its
                // current item.
                m_comboBoxVarObjectType.SelectedIndex = -1;
                m_TextBox_Bezeichnung.Text = String.Empty;

                m_TextBox_Wann.Text = String.Empty;

                m_numericMassX.Value = 0;//m_numericMassX
                m_numericMassY.Value = 0;
                m_numericMassZ.Value = 0;
            }

            private void OnChangeSchemaClick(object sender, EventArgs e)
            {
                // The wait cursor stays on while the modal schema dialog is open, and is reset
                // when the using block ends.
                using (new WaitCursor())
                {
                    OrderNumberSchemaListForm drametroNumberSchemaDlg = new OrderNumberSchemaListForm();


                    // The dialog is started with the object's database and the schema ID currently
                    // typed in the box.
                    drametroNumberSchemaDlg.SetDatabase(DrametroObject.DB, m_TextBox_SchemaID.Text);

                    if (drametroNumberSchemaDlg.ShowDialog() == DialogResult.OK)
                    {
                        Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema selectedNummernSchemaID = drametroNumberSchemaDlg.GetNumberSchema();
                        // The schema is attached first, so OnSchemaIDChanged, which fires when the
                        // next line changes the ID text, runs its lookup with the new ID.
                        DrametroObject.SceneObject.NummernSchema = selectedNummernSchemaID;
                        m_TextBox_SchemaID.Text = DrametroObject.SceneObject.NummernSchema.SchemaID;
                        m_textBox_schema.Text = DrametroObject.SceneObject.NummernSchema.Schema;

                    }
                }
            }

            protected override void Dispose(bool disposing)
            {
                // Disposes the component container only on an explicit dispose call, then lets the
                // base class release the child controls.
                if (disposing && components != null)
                {
                    components.Dispose();    
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Builds and lays out all child controls and wires their events: the article number,
            /// schema ID, rotation and scaling controls have their own handlers, the other text
            /// boxes and the mass spinners use OnPropertyChanged, and the combo boxes use
            /// SelectedIndexChanged. The scaling spinners step by 0.1 and every spinner is limited
            /// to ±1,000,000,000.
            /// </summary>
            private void InitializeComponent()
            {
                this.m_panelMain = new System.Windows.Forms.Panel();
                this.m_comboBoxVarObjectType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
                this.m_buttonChangeSchema = new Priteza.Framework.Skin.Controls.AdvancedButton();
                this.m_labelSchema = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_textBox_schema = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_labelSchemaID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_TextBox_SchemaID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_textBox_Objekt_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_comboBoxDrametroObjectTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
                this.m_labelObjectType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelBezeichnung = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_textBox_InfoText = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_TextBox_Bezeichnung = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_orderInfotext = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericMassX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_LabelAuspraegung_Einbauhoehe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelMassX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_textBox_Einbauhoehe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_numericMassY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_TextBox_Artikelnummer = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_labelMassY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelArtikelnummer = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericMassZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_labelBezugshoehe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelMassZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_textBox_Bezugshoehe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_labelWann = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelWandabstand = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_TextBox_Wann = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_textBox_Wandabstand = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_labelVarObjektID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelGeoObjektID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_textBox_VarObject_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
                this.m_labelRotationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelVarObjektTyp = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericRotationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_labelRotationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericSkalierungX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_numericRotationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_labelSkalierungX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelRotationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericSkalierungY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_numericRotationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_labelSkalierungY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_labelSkalierungZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
                this.m_numericSkalierungZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
                this.m_panelMain.SuspendLayout();
                this.SuspendLayout();
                // 
                // m_panelMain
                // 
                this.m_panelMain.AutoScroll = true;
                this.m_panelMain.Controls.Add(this.m_comboBoxVarObjectType);
                this.m_panelMain.Controls.Add(this.m_buttonChangeSchema);
                this.m_panelMain.Controls.Add(this.m_labelSchema);
                this.m_panelMain.Controls.Add(this.m_textBox_schema);
                this.m_panelMain.Controls.Add(this.m_labelSchemaID);
                this.m_panelMain.Controls.Add(this.m_TextBox_SchemaID);
                this.m_panelMain.Controls.Add(this.m_textBox_Objekt_ID);
                this.m_panelMain.Controls.Add(this.m_comboBoxDrametroObjectTypes);
                this.m_panelMain.Controls.Add(this.m_labelObjectType);
                this.m_panelMain.Controls.Add(this.m_labelBezeichnung);
                this.m_panelMain.Controls.Add(this.m_textBox_InfoText);
                this.m_panelMain.Controls.Add(this.m_TextBox_Bezeichnung);
                this.m_panelMain.Controls.Add(this.m_orderInfotext);
                this.m_panelMain.Controls.Add(this.m_numericMassX);
                this.m_panelMain.Controls.Add(this.m_LabelAuspraegung_Einbauhoehe);
                this.m_panelMain.Controls.Add(this.m_labelMassX);
                this.m_panelMain.Controls.Add(this.m_textBox_Einbauhoehe);
                this.m_panelMain.Controls.Add(this.m_numericMassY);
                this.m_panelMain.Controls.Add(this.m_TextBox_Artikelnummer);
                this.m_panelMain.Controls.Add(this.m_labelMassY);
                this.m_panelMain.Controls.Add(this.m_labelArtikelnummer);
                this.m_panelMain.Controls.Add(this.m_numericMassZ);
                this.m_panelMain.Controls.Add(this.m_labelBezugshoehe);
                this.m_panelMain.Controls.Add(this.m_labelMassZ);
                this.m_panelMain.Controls.Add(this.m_textBox_Bezugshoehe);
                this.m_panelMain.Controls.Add(this.m_labelWann);
                this.m_panelMain.Controls.Add(this.m_labelWandabstand);
                this.m_panelMain.Controls.Add(this.m_TextBox_Wann);
                this.m_panelMain.Controls.Add(this.m_textBox_Wandabstand);
                this.m_panelMain.Controls.Add(this.m_labelVarObjektID);
                this.m_panelMain.Controls.Add(this.m_labelGeoObjektID);
                this.m_panelMain.Controls.Add(this.m_textBox_VarObject_ID);
                this.m_panelMain.Controls.Add(this.m_labelRotationZ);
                this.m_panelMain.Controls.Add(this.m_labelVarObjektTyp);
                this.m_panelMain.Controls.Add(this.m_numericRotationZ);
                this.m_panelMain.Controls.Add(this.m_labelRotationY);
                this.m_panelMain.Controls.Add(this.m_numericSkalierungX);
                this.m_panelMain.Controls.Add(this.m_numericRotationY);
                this.m_panelMain.Controls.Add(this.m_labelSkalierungX);
                this.m_panelMain.Controls.Add(this.m_labelRotationX);
                this.m_panelMain.Controls.Add(this.m_numericSkalierungY);
                this.m_panelMain.Controls.Add(this.m_numericRotationX);
                this.m_panelMain.Controls.Add(this.m_labelSkalierungY);
                this.m_panelMain.Controls.Add(this.m_labelSkalierungZ);
                this.m_panelMain.Controls.Add(this.m_numericSkalierungZ);
                this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_panelMain.Location = new System.Drawing.Point(0, 0);
                this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
                this.m_panelMain.Name = "m_panelMain";
                this.m_panelMain.Size = new System.Drawing.Size(726, 1304);
                this.m_panelMain.TabIndex = 187;
                // 
                // m_comboBoxVarObjectType
                // 
                this.m_comboBoxVarObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_comboBoxVarObjectType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
                this.m_comboBoxVarObjectType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
                this.m_comboBoxVarObjectType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
                this.m_comboBoxVarObjectType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
                this.m_comboBoxVarObjectType.DrawText = true;
                this.m_comboBoxVarObjectType.DropDownHeight = 800;
                this.m_comboBoxVarObjectType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                this.m_comboBoxVarObjectType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
                this.m_comboBoxVarObjectType.FormattingEnabled = true;
                this.m_comboBoxVarObjectType.IntegralHeight = false;
                this.m_comboBoxVarObjectType.ItemHeight = 32;
                this.m_comboBoxVarObjectType.ItemImageShift = 0;
                this.m_comboBoxVarObjectType.ItemTextShift = 0F;
                this.m_comboBoxVarObjectType.Location = new System.Drawing.Point(234, 816);
                this.m_comboBoxVarObjectType.Margin = new System.Windows.Forms.Padding(4);
                this.m_comboBoxVarObjectType.Name = "m_comboBoxVarObjectType";
                this.m_comboBoxVarObjectType.Size = new System.Drawing.Size(448, 38);
                this.m_comboBoxVarObjectType.TabIndex = 193;
                this.m_comboBoxVarObjectType.SelectedIndexChanged += new System.EventHandler(this.OnVarObjectTypeChanged);
                // 
                // m_buttonChangeSchema
                // 
                this.m_buttonChangeSchema.ActiveTextColor = false;
                this.m_buttonChangeSchema.AdvancedMode = false;
                this.m_buttonChangeSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.m_buttonChangeSchema.AutoCheck = false;
                this.m_buttonChangeSchema.AutoScaleIcon = false;
                this.m_buttonChangeSchema.BackColor = System.Drawing.Color.Transparent;
                this.m_buttonChangeSchema.BackColorGradient = System.Drawing.Color.White;
                this.m_buttonChangeSchema.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.m_buttonChangeSchema.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
                this.m_buttonChangeSchema.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
                this.m_buttonChangeSchema.BottomColorGradient = System.Drawing.Color.Empty;
                this.m_buttonChangeSchema.Checked = false;
                this.m_buttonChangeSchema.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonChangeSchema.Description = "";
                this.m_buttonChangeSchema.DisabledIcon = null;
                this.m_buttonChangeSchema.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonChangeSchema.Icon = null;
                this.m_buttonChangeSchema.IconID = null;
                this.m_buttonChangeSchema.IconMouseDown = null;
                this.m_buttonChangeSchema.IconMouseOver = null;
                this.m_buttonChangeSchema.Id = null;
                this.m_buttonChangeSchema.IgnoreSkin = false;
                this.m_buttonChangeSchema.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.m_buttonChangeSchema.Location = new System.Drawing.Point(549, 963);
                this.m_buttonChangeSchema.Margin = new System.Windows.Forms.Padding(6);
                this.m_buttonChangeSchema.Name = "m_buttonChangeSchema";
                this.m_buttonChangeSchema.OneLine = false;
                this.m_buttonChangeSchema.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.m_buttonChangeSchema.ShowDialogIndicator = false;
                this.m_buttonChangeSchema.ShowMenuIndicator = false;
                this.m_buttonChangeSchema.ShowSettingsIndicator = false;
                this.m_buttonChangeSchema.Size = new System.Drawing.Size(133, 46);
                this.m_buttonChangeSchema.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
                this.m_buttonChangeSchema.TabIndex = 192;
                this.m_buttonChangeSchema.Text = "Change";
                this.m_buttonChangeSchema.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.m_buttonChangeSchema.TextAntiAlias = false;
                this.m_buttonChangeSchema.TextLineAlignment = System.Drawing.StringAlignment.Center;
                this.m_buttonChangeSchema.TextOffset = 0;
                this.m_buttonChangeSchema.UseOverline = false;
                this.m_buttonChangeSchema.UseRightLine = false;
                this.m_buttonChangeSchema.UseVisualStyleBackColor = false;
                this.m_buttonChangeSchema.PriteZaControlUniqueID = null;
                this.m_buttonChangeSchema.Click += new System.EventHandler(this.OnChangeSchemaClick);
                // 
                // m_labelSchema
                // 
                this.m_labelSchema.BackColor = System.Drawing.Color.Transparent;
                this.m_labelSchema.Location = new System.Drawing.Point(4, 1013);
                this.m_labelSchema.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelSchema.Name = "advancedLabel16";
                this.m_labelSchema.Size = new System.Drawing.Size(220, 38);
                this.m_labelSchema.TabIndex = 190;
                this.m_labelSchema.Text = "Schema";
                this.m_labelSchema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_textBox_schema
                // 
                this.m_textBox_schema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_schema.DrawHover = true;
                this.m_textBox_schema.Location = new System.Drawing.Point(234, 1019);
                this.m_textBox_schema.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_schema.Name = "m_textBox_schema";
                this.m_textBox_schema.ReadOnly = true;
                this.m_textBox_schema.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_schema.TabIndex = 189;
                // 
                // m_labelSchemaID
                // 
                this.m_labelSchemaID.BackColor = System.Drawing.Color.Transparent;
                this.m_labelSchemaID.Location = new System.Drawing.Point(4, 962);
                this.m_labelSchemaID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelSchemaID.Name = "advancedLabel15";
                this.m_labelSchemaID.Size = new System.Drawing.Size(220, 38);
                this.m_labelSchemaID.TabIndex = 188;
                this.m_labelSchemaID.Text = "Schema ID";
                this.m_labelSchemaID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_TextBox_SchemaID
                // 
                this.m_TextBox_SchemaID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_TextBox_SchemaID.DrawHover = true;
                this.m_TextBox_SchemaID.Location = new System.Drawing.Point(234, 968);
                this.m_TextBox_SchemaID.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_TextBox_SchemaID.Name = "m_TextBox_SchemaID";
                this.m_TextBox_SchemaID.Size = new System.Drawing.Size(306, 31);
                this.m_TextBox_SchemaID.TabIndex = 187;
                this.m_TextBox_SchemaID.TextChanged += new System.EventHandler(this.OnSchemaIDChanged);
                // 
                // m_textBox_Objekt_ID
                // 
                this.m_textBox_Objekt_ID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_Objekt_ID.DrawHover = true;
                this.m_textBox_Objekt_ID.Location = new System.Drawing.Point(234, 21);
                this.m_textBox_Objekt_ID.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_Objekt_ID.Name = "m_textBox_Objekt_ID";
                this.m_textBox_Objekt_ID.ReadOnly = true;
                this.m_textBox_Objekt_ID.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_Objekt_ID.TabIndex = 152;
                this.m_textBox_Objekt_ID.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_comboBoxDrametroObjectTypes
                // 
                this.m_comboBoxDrametroObjectTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_comboBoxDrametroObjectTypes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
                this.m_comboBoxDrametroObjectTypes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
                this.m_comboBoxDrametroObjectTypes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
                this.m_comboBoxDrametroObjectTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
                this.m_comboBoxDrametroObjectTypes.DrawText = true;
                this.m_comboBoxDrametroObjectTypes.DropDownHeight = 800;
                this.m_comboBoxDrametroObjectTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                this.m_comboBoxDrametroObjectTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
                this.m_comboBoxDrametroObjectTypes.FormattingEnabled = true;
                this.m_comboBoxDrametroObjectTypes.IntegralHeight = false;
                this.m_comboBoxDrametroObjectTypes.ItemHeight = 32;
                this.m_comboBoxDrametroObjectTypes.ItemImageShift = 0;
                this.m_comboBoxDrametroObjectTypes.ItemTextShift = 0F;
                this.m_comboBoxDrametroObjectTypes.Location = new System.Drawing.Point(234, 171);
                this.m_comboBoxDrametroObjectTypes.Margin = new System.Windows.Forms.Padding(4);
                this.m_comboBoxDrametroObjectTypes.Name = "m_comboBoxDrametroObjectTypes";
                this.m_comboBoxDrametroObjectTypes.Size = new System.Drawing.Size(448, 38);
                this.m_comboBoxDrametroObjectTypes.TabIndex = 186;
                this.m_comboBoxDrametroObjectTypes.SelectedIndexChanged += new System.EventHandler(this.OnDrametroObjectTypeChanged);
                // 
                // m_labelObjectType
                // 
                this.m_labelObjectType.BackColor = System.Drawing.Color.Transparent;
                this.m_labelObjectType.Location = new System.Drawing.Point(4, 167);
                this.m_labelObjectType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.m_labelObjectType.Name = "label3";
                this.m_labelObjectType.Size = new System.Drawing.Size(218, 40);
                this.m_labelObjectType.TabIndex = 66;
                this.m_labelObjectType.Text = "Object type";
                this.m_labelObjectType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_labelBezeichnung
                // 
                this.m_labelBezeichnung.BackColor = System.Drawing.Color.Transparent;
                this.m_labelBezeichnung.Location = new System.Drawing.Point(4, 913);
                this.m_labelBezeichnung.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelBezeichnung.Name = "advancedLabel14";
                this.m_labelBezeichnung.Size = new System.Drawing.Size(220, 38);
                this.m_labelBezeichnung.TabIndex = 185;
                this.m_labelBezeichnung.Text = "VAR Bezeichnung";
                this.m_labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_textBox_InfoText
                // 
                this.m_textBox_InfoText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_InfoText.DrawHover = true;
                this.m_textBox_InfoText.Location = new System.Drawing.Point(234, 119);
                this.m_textBox_InfoText.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_InfoText.Name = "m_textBox_InfoText";
                this.m_textBox_InfoText.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_InfoText.TabIndex = 142;
                this.m_textBox_InfoText.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_TextBox_Bezeichnung
                // 
                this.m_TextBox_Bezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_TextBox_Bezeichnung.DrawHover = true;
                this.m_TextBox_Bezeichnung.Location = new System.Drawing.Point(234, 919);
                this.m_TextBox_Bezeichnung.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_TextBox_Bezeichnung.Name = "m_TextBox_Bezeichnung";
                this.m_TextBox_Bezeichnung.Size = new System.Drawing.Size(448, 31);
                this.m_TextBox_Bezeichnung.TabIndex = 184;
                this.m_TextBox_Bezeichnung.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_orderInfotext
                // 
                this.m_orderInfotext.BackColor = System.Drawing.Color.Transparent;
                this.m_orderInfotext.Location = new System.Drawing.Point(4, 113);
                this.m_orderInfotext.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_orderInfotext.Name = "m_orderInfotext";
                this.m_orderInfotext.Size = new System.Drawing.Size(220, 38);
                this.m_orderInfotext.TabIndex = 144;
                this.m_orderInfotext.Text = "Info Text";
                this.m_orderInfotext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericMassX
                // 
                this.m_numericMassX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericMassX.BackColor = System.Drawing.Color.White;
                this.m_numericMassX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericMassX.DecimalPlaces = 10;
                this.m_numericMassX.DefaultIncrement = null;
                this.m_numericMassX.Empty = false;
                this.m_numericMassX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassX.IsIncrementOnMouseWheel = true;
                this.m_numericMassX.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericMassX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericMassX.Location = new System.Drawing.Point(242, 1090);
                this.m_numericMassX.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericMassX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericMassX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericMassX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericMassX.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericMassX.Name = "m_numericMassX";
                this.m_numericMassX.QuickMode = false;
                this.m_numericMassX.ReadOnly = false;
                this.m_numericMassX.Size = new System.Drawing.Size(440, 35);
                this.m_numericMassX.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericMassX.TabIndex = 179;
                this.m_numericMassX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericMassX.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericMassX.UseUnitsFromSettings = false;
                this.m_numericMassX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericMassX.ValueHidden = false;
                this.m_numericMassX.VisibleButtons = true;
                this.m_numericMassX.VisibleIncrementButton = true;
                this.m_numericMassX.VisibleUnit = true;
                this.m_numericMassX.ValueChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_LabelAuspraegung_Einbauhoehe
                // 
                this.m_LabelAuspraegung_Einbauhoehe.BackColor = System.Drawing.Color.Transparent;
                this.m_LabelAuspraegung_Einbauhoehe.Location = new System.Drawing.Point(4, 233);
                this.m_LabelAuspraegung_Einbauhoehe.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_LabelAuspraegung_Einbauhoehe.Name = "m_LabelAuspraegung_Einbauhoehe";
                this.m_LabelAuspraegung_Einbauhoehe.Size = new System.Drawing.Size(220, 31);
                this.m_LabelAuspraegung_Einbauhoehe.TabIndex = 145;
                this.m_LabelAuspraegung_Einbauhoehe.Text = "Einbauhoehe";
                this.m_LabelAuspraegung_Einbauhoehe.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_labelTranslationX
                // 
                this.m_labelMassX.Location = new System.Drawing.Point(16, 1078);
                this.m_labelMassX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelMassX.Name = "m_labelTranslationX";
                this.m_labelMassX.Size = new System.Drawing.Size(212, 54);
                this.m_labelMassX.TabIndex = 178;
                this.m_labelMassX.Text = "MassX";
                this.m_labelMassX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_textBox_Einbauhoehe
                // 
                this.m_textBox_Einbauhoehe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_Einbauhoehe.DrawHover = true;
                this.m_textBox_Einbauhoehe.Location = new System.Drawing.Point(234, 233);
                this.m_textBox_Einbauhoehe.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_Einbauhoehe.Name = "m_textBox_Einbauhoehe";
                this.m_textBox_Einbauhoehe.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_Einbauhoehe.TabIndex = 143;
                this.m_textBox_Einbauhoehe.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_numericMassY
                // 
                this.m_numericMassY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericMassY.BackColor = System.Drawing.Color.White;
                this.m_numericMassY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericMassY.DecimalPlaces = 10;
                this.m_numericMassY.DefaultIncrement = null;
                this.m_numericMassY.Empty = false;
                this.m_numericMassY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassY.IsIncrementOnMouseWheel = true;
                this.m_numericMassY.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericMassY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericMassY.Location = new System.Drawing.Point(242, 1140);
                this.m_numericMassY.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericMassY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericMassY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericMassY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericMassY.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericMassY.Name = "m_numericMassY";
                this.m_numericMassY.QuickMode = false;
                this.m_numericMassY.ReadOnly = false;
                this.m_numericMassY.Size = new System.Drawing.Size(440, 35);
                this.m_numericMassY.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericMassY.TabIndex = 181;
                this.m_numericMassY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericMassY.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericMassY.UseUnitsFromSettings = false;
                this.m_numericMassY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericMassY.ValueHidden = false;
                this.m_numericMassY.VisibleButtons = true;
                this.m_numericMassY.VisibleIncrementButton = true;
                this.m_numericMassY.VisibleUnit = true;
                this.m_numericMassY.ValueChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_TextBox_Artikelnummer
                // 
                this.m_TextBox_Artikelnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_TextBox_Artikelnummer.DrawHover = true;
                this.m_TextBox_Artikelnummer.Location = new System.Drawing.Point(234, 71);
                this.m_TextBox_Artikelnummer.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_TextBox_Artikelnummer.Name = "m_TextBox_Artikelnummer";
                this.m_TextBox_Artikelnummer.Size = new System.Drawing.Size(448, 31);
                this.m_TextBox_Artikelnummer.TabIndex = 146;
                this.m_TextBox_Artikelnummer.TextChanged += new System.EventHandler(this.OnArtikelnummerChanged);
                // 
                // m_labelTranslationY
                // 
                this.m_labelMassY.Location = new System.Drawing.Point(16, 1128);
                this.m_labelMassY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelMassY.Name = "m_labelTranslationY";
                this.m_labelMassY.Size = new System.Drawing.Size(212, 54);
                this.m_labelMassY.TabIndex = 180;
                this.m_labelMassY.Text = "MassY";
                this.m_labelMassY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_labelArtikelnummer
                // 
                this.m_labelArtikelnummer.BackColor = System.Drawing.Color.Transparent;
                this.m_labelArtikelnummer.Location = new System.Drawing.Point(4, 67);
                this.m_labelArtikelnummer.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelArtikelnummer.Name = "advancedLabel3";
                this.m_labelArtikelnummer.Size = new System.Drawing.Size(220, 38);
                this.m_labelArtikelnummer.TabIndex = 147;
                this.m_labelArtikelnummer.Text = "Artikelnummer";
                this.m_labelArtikelnummer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericMassZ
                // 
                this.m_numericMassZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericMassZ.BackColor = System.Drawing.Color.White;
                this.m_numericMassZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericMassZ.DecimalPlaces = 10;
                this.m_numericMassZ.DefaultIncrement = null;
                this.m_numericMassZ.Empty = false;
                this.m_numericMassZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericMassZ.IsIncrementOnMouseWheel = true;
                this.m_numericMassZ.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericMassZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericMassZ.Location = new System.Drawing.Point(242, 1190);
                this.m_numericMassZ.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericMassZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericMassZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericMassZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericMassZ.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericMassZ.Name = "m_numericMassZ";
                this.m_numericMassZ.QuickMode = false;
                this.m_numericMassZ.ReadOnly = false;
                this.m_numericMassZ.Size = new System.Drawing.Size(440, 35);
                this.m_numericMassZ.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericMassZ.TabIndex = 183;
                this.m_numericMassZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericMassZ.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericMassZ.UseUnitsFromSettings = false;
                this.m_numericMassZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericMassZ.ValueHidden = false;
                this.m_numericMassZ.VisibleButtons = true;
                this.m_numericMassZ.VisibleIncrementButton = true;
                this.m_numericMassZ.VisibleUnit = true;
                this.m_numericMassZ.ValueChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // advancedLabel1
                // 
                this.m_labelBezugshoehe.BackColor = System.Drawing.Color.Transparent;
                this.m_labelBezugshoehe.Location = new System.Drawing.Point(4, 283);
                this.m_labelBezugshoehe.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelBezugshoehe.Name = "advancedLabel1";
                this.m_labelBezugshoehe.Size = new System.Drawing.Size(220, 31);
                this.m_labelBezugshoehe.TabIndex = 149;
                this.m_labelBezugshoehe.Text = "Bezugshoehe";
                this.m_labelBezugshoehe.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_labelTranslationZ
                // 
                this.m_labelMassZ.Location = new System.Drawing.Point(16, 1178);
                this.m_labelMassZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelMassZ.Name = "m_labelTranslationZ";
                this.m_labelMassZ.Size = new System.Drawing.Size(212, 54);
                this.m_labelMassZ.TabIndex = 182;
                this.m_labelMassZ.Text = "MassZ";
                this.m_labelMassZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_textBox_Bezugshoehe
                // 
                this.m_textBox_Bezugshoehe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_Bezugshoehe.DrawHover = true;
                this.m_textBox_Bezugshoehe.Location = new System.Drawing.Point(234, 283);
                this.m_textBox_Bezugshoehe.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_Bezugshoehe.Name = "m_textBox_Bezugshoehe";
                this.m_textBox_Bezugshoehe.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_Bezugshoehe.TabIndex = 148;
                this.m_textBox_Bezugshoehe.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // advancedLabel13
                // 
                this.m_labelWann.BackColor = System.Drawing.Color.Transparent;
                this.m_labelWann.Location = new System.Drawing.Point(4, 863);
                this.m_labelWann.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelWann.Name = "advancedLabel13";
                this.m_labelWann.Size = new System.Drawing.Size(220, 38);
                this.m_labelWann.TabIndex = 177;
                this.m_labelWann.Text = "Wann";
                this.m_labelWann.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // advancedLabel2
                // 
                this.m_labelWandabstand.BackColor = System.Drawing.Color.Transparent;
                this.m_labelWandabstand.Location = new System.Drawing.Point(4, 335);
                this.m_labelWandabstand.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelWandabstand.Name = "advancedLabel2";
                this.m_labelWandabstand.Size = new System.Drawing.Size(220, 31);
                this.m_labelWandabstand.TabIndex = 151;
                this.m_labelWandabstand.Text = "Wandabstand";
                this.m_labelWandabstand.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_TextBox_Wann
                // 
                this.m_TextBox_Wann.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_TextBox_Wann.DrawHover = true;
                this.m_TextBox_Wann.Location = new System.Drawing.Point(234, 869);
                this.m_TextBox_Wann.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_TextBox_Wann.Name = "m_TextBox_Wann";
                this.m_TextBox_Wann.Size = new System.Drawing.Size(448, 31);
                this.m_TextBox_Wann.TabIndex = 176;
                this.m_TextBox_Wann.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // m_textBox_Wandabstand
                // 
                this.m_textBox_Wandabstand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_Wandabstand.DrawHover = true;
                this.m_textBox_Wandabstand.Location = new System.Drawing.Point(234, 335);
                this.m_textBox_Wandabstand.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_Wandabstand.Name = "m_textBox_Wandabstand";
                this.m_textBox_Wandabstand.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_Wandabstand.TabIndex = 150;
                this.m_textBox_Wandabstand.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // advancedLabel11
                // 
                this.m_labelVarObjektID.BackColor = System.Drawing.Color.Transparent;
                this.m_labelVarObjektID.Location = new System.Drawing.Point(4, 765);
                this.m_labelVarObjektID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelVarObjektID.Name = "advancedLabel11";
                this.m_labelVarObjektID.Size = new System.Drawing.Size(220, 38);
                this.m_labelVarObjektID.TabIndex = 175;
                this.m_labelVarObjektID.Text = "VAR Objekt_ID";
                this.m_labelVarObjektID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // advancedLabel4
                // 
                this.m_labelGeoObjektID.BackColor = System.Drawing.Color.Transparent;
                this.m_labelGeoObjektID.Location = new System.Drawing.Point(4, 19);
                this.m_labelGeoObjektID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelGeoObjektID.Name = "advancedLabel4";
                this.m_labelGeoObjektID.Size = new System.Drawing.Size(220, 38);
                this.m_labelGeoObjektID.TabIndex = 153;
                this.m_labelGeoObjektID.Text = "GEO Objekt_ID";
                this.m_labelGeoObjektID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_textBox_VarObject_ID
                // 
                this.m_textBox_VarObject_ID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_textBox_VarObject_ID.DrawHover = true;
                this.m_textBox_VarObject_ID.Location = new System.Drawing.Point(234, 769);
                this.m_textBox_VarObject_ID.MinimumSize = new System.Drawing.Size(200, 20);
                this.m_textBox_VarObject_ID.Name = "m_textBox_VarObject_ID";
                this.m_textBox_VarObject_ID.ReadOnly = true;
                this.m_textBox_VarObject_ID.Size = new System.Drawing.Size(448, 31);
                this.m_textBox_VarObject_ID.TabIndex = 174;
                this.m_textBox_VarObject_ID.TextChanged += new System.EventHandler(this.OnPropertyChanged);
                // 
                // advancedLabel10
                // 
                this.m_labelRotationZ.Location = new System.Drawing.Point(8, 492);
                this.m_labelRotationZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelRotationZ.Name = "advancedLabel10";
                this.m_labelRotationZ.Size = new System.Drawing.Size(212, 54);
                this.m_labelRotationZ.TabIndex = 164;
                this.m_labelRotationZ.Text = "RotationZ";
                this.m_labelRotationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // advancedLabel12
                // 
                this.m_labelVarObjektTyp.BackColor = System.Drawing.Color.Transparent;
                this.m_labelVarObjektTyp.Location = new System.Drawing.Point(4, 816);
                this.m_labelVarObjektTyp.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelVarObjektTyp.Name = "advancedLabel12";
                this.m_labelVarObjektTyp.Size = new System.Drawing.Size(220, 38);
                this.m_labelVarObjektTyp.TabIndex = 173;
                this.m_labelVarObjektTyp.Text = "VAR ObjektTyp";
                this.m_labelVarObjektTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericRotationZ
                // 
                this.m_numericRotationZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericRotationZ.BackColor = System.Drawing.Color.White;
                this.m_numericRotationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericRotationZ.DecimalPlaces = 10;
                this.m_numericRotationZ.DefaultIncrement = null;
                this.m_numericRotationZ.Empty = false;
                this.m_numericRotationZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationZ.IsIncrementOnMouseWheel = true;
                this.m_numericRotationZ.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericRotationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericRotationZ.Location = new System.Drawing.Point(234, 500);
                this.m_numericRotationZ.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericRotationZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericRotationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericRotationZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericRotationZ.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericRotationZ.Name = "m_numericRotationZ";
                this.m_numericRotationZ.QuickMode = false;
                this.m_numericRotationZ.ReadOnly = false;
                this.m_numericRotationZ.Size = new System.Drawing.Size(448, 35);
                this.m_numericRotationZ.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericRotationZ.TabIndex = 165;
                this.m_numericRotationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericRotationZ.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericRotationZ.UseUnitsFromSettings = false;
                this.m_numericRotationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericRotationZ.ValueHidden = false;
                this.m_numericRotationZ.VisibleButtons = true;
                this.m_numericRotationZ.VisibleIncrementButton = true;
                this.m_numericRotationZ.VisibleUnit = true;
                this.m_numericRotationZ.ValueChanged += new System.EventHandler(this.OnRotationChanged);
                // 
                // advancedLabel6
                // 
                this.m_labelRotationY.Location = new System.Drawing.Point(8, 442);
                this.m_labelRotationY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelRotationY.Name = "advancedLabel6";
                this.m_labelRotationY.Size = new System.Drawing.Size(212, 54);
                this.m_labelRotationY.TabIndex = 162;
                this.m_labelRotationY.Text = "RotationY";
                this.m_labelRotationY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericSkalierungX
                // 
                this.m_numericSkalierungX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericSkalierungX.BackColor = System.Drawing.Color.White;
                this.m_numericSkalierungX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericSkalierungX.DecimalPlaces = 10;
                this.m_numericSkalierungX.DefaultIncrement = null;
                this.m_numericSkalierungX.Empty = false;
                this.m_numericSkalierungX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
                this.m_numericSkalierungX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericSkalierungX.IsIncrementOnMouseWheel = true;
                this.m_numericSkalierungX.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericSkalierungX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericSkalierungX.Location = new System.Drawing.Point(234, 569);
                this.m_numericSkalierungX.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericSkalierungX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericSkalierungX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericSkalierungX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericSkalierungX.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericSkalierungX.Name = "m_numericSkalierungX";
                this.m_numericSkalierungX.QuickMode = false;
                this.m_numericSkalierungX.ReadOnly = false;
                this.m_numericSkalierungX.Size = new System.Drawing.Size(448, 35);
                this.m_numericSkalierungX.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericSkalierungX.TabIndex = 167;
                this.m_numericSkalierungX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericSkalierungX.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericSkalierungX.UseUnitsFromSettings = false;
                this.m_numericSkalierungX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericSkalierungX.ValueHidden = false;
                this.m_numericSkalierungX.VisibleButtons = true;
                this.m_numericSkalierungX.VisibleIncrementButton = true;
                this.m_numericSkalierungX.VisibleUnit = true;
                this.m_numericSkalierungX.ValueChanged += new System.EventHandler(this.OnScalingChanged);
                // 
                // m_numericRotationY
                // 
                this.m_numericRotationY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericRotationY.BackColor = System.Drawing.Color.White;
                this.m_numericRotationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericRotationY.DecimalPlaces = 10;
                this.m_numericRotationY.DefaultIncrement = null;
                this.m_numericRotationY.Empty = false;
                this.m_numericRotationY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationY.IsIncrementOnMouseWheel = true;
                this.m_numericRotationY.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericRotationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericRotationY.Location = new System.Drawing.Point(234, 450);
                this.m_numericRotationY.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericRotationY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericRotationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericRotationY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericRotationY.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericRotationY.Name = "m_numericRotationY";
                this.m_numericRotationY.QuickMode = false;
                this.m_numericRotationY.ReadOnly = false;
                this.m_numericRotationY.Size = new System.Drawing.Size(448, 35);
                this.m_numericRotationY.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericRotationY.TabIndex = 163;
                this.m_numericRotationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericRotationY.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericRotationY.UseUnitsFromSettings = false;
                this.m_numericRotationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericRotationY.ValueHidden = false;
                this.m_numericRotationY.VisibleButtons = true;
                this.m_numericRotationY.VisibleIncrementButton = true;
                this.m_numericRotationY.VisibleUnit = true;
                this.m_numericRotationY.ValueChanged += new System.EventHandler(this.OnRotationChanged);
                // 
                // advancedLabel7
                // 
                this.m_labelSkalierungX.Location = new System.Drawing.Point(8, 562);
                this.m_labelSkalierungX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelSkalierungX.Name = "advancedLabel7";
                this.m_labelSkalierungX.Size = new System.Drawing.Size(212, 54);
                this.m_labelSkalierungX.TabIndex = 166;
                this.m_labelSkalierungX.Text = "SkalierungX";
                this.m_labelSkalierungX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // advancedLabel5
                // 
                this.m_labelRotationX.Location = new System.Drawing.Point(8, 392);
                this.m_labelRotationX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelRotationX.Name = "advancedLabel5";
                this.m_labelRotationX.Size = new System.Drawing.Size(212, 54);
                this.m_labelRotationX.TabIndex = 160;
                this.m_labelRotationX.Text = "RotationX";
                this.m_labelRotationX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericSkalierungY
                // 
                this.m_numericSkalierungY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericSkalierungY.BackColor = System.Drawing.Color.White;
                this.m_numericSkalierungY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericSkalierungY.DecimalPlaces = 10;
                this.m_numericSkalierungY.DefaultIncrement = null;
                this.m_numericSkalierungY.Empty = false;
                this.m_numericSkalierungY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
                this.m_numericSkalierungY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericSkalierungY.IsIncrementOnMouseWheel = true;
                this.m_numericSkalierungY.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericSkalierungY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericSkalierungY.Location = new System.Drawing.Point(234, 619);
                this.m_numericSkalierungY.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericSkalierungY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericSkalierungY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericSkalierungY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericSkalierungY.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericSkalierungY.Name = "m_numericSkalierungY";
                this.m_numericSkalierungY.QuickMode = false;
                this.m_numericSkalierungY.ReadOnly = false;
                this.m_numericSkalierungY.Size = new System.Drawing.Size(448, 35);
                this.m_numericSkalierungY.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericSkalierungY.TabIndex = 169;
                this.m_numericSkalierungY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericSkalierungY.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericSkalierungY.UseUnitsFromSettings = false;
                this.m_numericSkalierungY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericSkalierungY.ValueHidden = false;
                this.m_numericSkalierungY.VisibleButtons = true;
                this.m_numericSkalierungY.VisibleIncrementButton = true;
                this.m_numericSkalierungY.VisibleUnit = true;
                this.m_numericSkalierungY.ValueChanged += new System.EventHandler(this.OnScalingChanged);
                // 
                // m_numericRotationX
                // 
                this.m_numericRotationX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericRotationX.BackColor = System.Drawing.Color.White;
                this.m_numericRotationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericRotationX.DecimalPlaces = 10;
                this.m_numericRotationX.DefaultIncrement = null;
                this.m_numericRotationX.Empty = false;
                this.m_numericRotationX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericRotationX.IsIncrementOnMouseWheel = true;
                this.m_numericRotationX.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericRotationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericRotationX.Location = new System.Drawing.Point(234, 400);
                this.m_numericRotationX.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericRotationX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericRotationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericRotationX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericRotationX.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericRotationX.Name = "m_numericRotationX";
                this.m_numericRotationX.QuickMode = false;
                this.m_numericRotationX.ReadOnly = false;
                this.m_numericRotationX.Size = new System.Drawing.Size(448, 35);
                this.m_numericRotationX.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericRotationX.TabIndex = 161;
                this.m_numericRotationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericRotationX.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericRotationX.UseUnitsFromSettings = false;
                this.m_numericRotationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericRotationX.ValueHidden = false;
                this.m_numericRotationX.VisibleButtons = true;
                this.m_numericRotationX.VisibleIncrementButton = true;
                this.m_numericRotationX.VisibleUnit = true;
                this.m_numericRotationX.ValueChanged += new System.EventHandler(this.OnRotationChanged);
                // 
                // advancedLabel8
                // 
                this.m_labelSkalierungY.Location = new System.Drawing.Point(8, 612);
                this.m_labelSkalierungY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelSkalierungY.Name = "advancedLabel8";
                this.m_labelSkalierungY.Size = new System.Drawing.Size(212, 54);
                this.m_labelSkalierungY.TabIndex = 168;
                this.m_labelSkalierungY.Text = "SkalierungY";
                this.m_labelSkalierungY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // advancedLabel9
                // 
                this.m_labelSkalierungZ.Location = new System.Drawing.Point(8, 662);
                this.m_labelSkalierungZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
                this.m_labelSkalierungZ.Name = "advancedLabel9";
                this.m_labelSkalierungZ.Size = new System.Drawing.Size(212, 54);
                this.m_labelSkalierungZ.TabIndex = 170;
                this.m_labelSkalierungZ.Text = "SkalierungZ";
                this.m_labelSkalierungZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_numericSkalierungZ
                // 
                this.m_numericSkalierungZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                this.m_numericSkalierungZ.BackColor = System.Drawing.Color.White;
                this.m_numericSkalierungZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                this.m_numericSkalierungZ.DecimalPlaces = 10;
                this.m_numericSkalierungZ.DefaultIncrement = null;
                this.m_numericSkalierungZ.Empty = false;
                this.m_numericSkalierungZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
                this.m_numericSkalierungZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.m_numericSkalierungZ.IsIncrementOnMouseWheel = true;
                this.m_numericSkalierungZ.ListIncrement = new decimal[] {
        0.1M,
        0.5M,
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
                this.m_numericSkalierungZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
                this.m_numericSkalierungZ.Location = new System.Drawing.Point(234, 669);
                this.m_numericSkalierungZ.Margin = new System.Windows.Forms.Padding(6);
                this.m_numericSkalierungZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
                this.m_numericSkalierungZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
                this.m_numericSkalierungZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
                this.m_numericSkalierungZ.MinimumSize = new System.Drawing.Size(0, 33);
                this.m_numericSkalierungZ.Name = "m_numericSkalierungZ";
                this.m_numericSkalierungZ.QuickMode = false;
                this.m_numericSkalierungZ.ReadOnly = false;
                this.m_numericSkalierungZ.Size = new System.Drawing.Size(448, 35);
                this.m_numericSkalierungZ.SizeButtons = new System.Drawing.Size(32, 35);
                this.m_numericSkalierungZ.TabIndex = 171;
                this.m_numericSkalierungZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                this.m_numericSkalierungZ.UnitID = Priteza.Framework.Unit.UnitID.M;
                this.m_numericSkalierungZ.UseUnitsFromSettings = false;
                this.m_numericSkalierungZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
                this.m_numericSkalierungZ.ValueHidden = false;
                this.m_numericSkalierungZ.VisibleButtons = true;
                this.m_numericSkalierungZ.VisibleIncrementButton = true;
                this.m_numericSkalierungZ.VisibleUnit = true;
                this.m_numericSkalierungZ.ValueChanged += new System.EventHandler(this.OnScalingChanged);
                // 
                // DrametroObjectPropertiesControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.AutoScroll = true;
                this.Controls.Add(this.m_panelMain);
                this.Margin = new System.Windows.Forms.Padding(4);
                this.Name = "DrametroObjectPropertiesControl";
                this.Size = new System.Drawing.Size(726, 1304);
                this.m_panelMain.ResumeLayout(false);
                this.m_panelMain.PerformLayout();
                this.ResumeLayout(false);

            }

            /// <summary>
            /// object class for the combo box m_comboBoxVarObjectType ( fill by "FillVarObjectTypes"(Constructor) )
            /// </summary>
            private class VarTypeOption
            {
                /// <summary>
                /// Text shown after the code in the combo box entry.
                /// </summary>
                public string Description { get; set; }
                /// <summary>
                /// Short code that ToVarObjectType maps to the enum and SelectVarObjectType
                /// compares.
                /// </summary>
                public string VarObjectTypeID { get; set; }

                /// <summary>
                /// The code comes first and the description second, in the same order as the
                /// property pairing used by ToString.
                /// </summary>
                public VarTypeOption(string valObjectTypeId, string description)
                {
                    VarObjectTypeID = valObjectTypeId;
                    Description = description;
                }

                /// <summary>
                /// Maps the code to the VarObjectType member of the same name; any other code
                /// throws ArgumentException that names the code.
                /// </summary>
                public Priteza.Datamodel.Drametro.Var.VarObjectType ToVarObjectType()
                {
                    switch (VarObjectTypeID)
                    {
                        case "MF":
                            return Priteza.Datamodel.Drametro.Var.VarObjectType.MF;//Typ=17
                        case "EN":
                            return Priteza.Datamodel.Drametro.Var.VarObjectType.EN;//Typ=18
                        case "MFB":
                            return Priteza.Datamodel.Drametro.Var.VarObjectType.MFB;//Typ=19
                        case "ENB":
                            return Priteza.Datamodel.Drametro.Var.VarObjectType.ENB;//Typ=20
                        case "AS":
                            return Priteza.Datamodel.Drametro.Var.VarObjectType.AS;//Typ=24
                        default:
                            throw new ArgumentException("Unknown VAR object type: " + VarObjectTypeID);
                    }
                }

                /// <summary>
                /// Combo box display text, for example "MF - Sales-ready article with a factory
                /// article number".
                /// </summary>
                public override string ToString() { return VarObjectTypeID + " - " + Description; }
            }
        }
    }
