/*
 * Shows one HatGeoObject for editing and writes the user's edits back into it. ShowObject stores
 * the object, its parent and a change tracker, then fills the controls while FillingControlsData
 * is set, so the change handlers ignore values set by code. Afterwards each handler copies the
 * edited value into the model. The geo object's own rotation, scaling and text fields mark that
 * geo object as modified. The placement translation and rotation mark the parent's geo object
 * instead. The transform handlers then raise TransformationChanged.
 */
using System;
using System.Windows.Forms;

namespace SanitaryBrowser
{
    using Priteza.Datamodel.Drametro.Geo;
    using Priteza.Framework.DB.IDM;
    using Microsoft.VisualBasic;

    public partial class GeoObjectPropertiesControl : UserControl
    {
        #region Constructor

        public GeoObjectPropertiesControl()
        {
            // The combo box exists only after this call, so the type list must be filled
            // afterwards.
            InitializeComponent();

            FillDrametroObjectTypeCmb();
        }

        #endregion

        #region Properties

        /// <summary>
        /// While true, ValueChanged and TextChanged events come from code, not the user, and every
        /// handler returns at once.
        /// </summary>
        public bool FillingControlsData { get; private set; }

        /// <summary>
        /// May be null; every use goes through ?. so edits are still applied but nothing is marked.
        /// </summary>
        private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        private HatGeoObject ParentGeoObject { get; set; }

        private HatGeoObject HatGeoObject { get; set; }
        
        #endregion

        #region Events

        /// <summary>
        /// Raised after a rotation, scaling or placement change, always with the shown object's
        /// GeoObject, even when the edited values belong to the HatGeoObject's own placement.
        /// </summary>
        public event EventHandler<GeoObject> TransformationChanged; 

        #endregion
        private void FillDrametroObjectTypeCmb()
        {
            m_comboBoxDrametroObjectTypes.BeginUpdate();
            // Clearing first means repeated calls do not duplicate entries; BeginUpdate/EndUpdate
            // avoid a redraw per added item.
            m_comboBoxDrametroObjectTypes.Items.Clear();

            foreach (DrametroObjectTypeInfo item in SanitaryHelpers.GetDrametroObjectTypes())
                m_comboBoxDrametroObjectTypes.Items.Add(item);

            m_comboBoxDrametroObjectTypes.EndUpdate();
        }

        /// <summary>
        /// Selects the combo entry whose DrametroObjectTypeID matches typeID.
        /// </summary>
        private void SelectDrametroObjectType(uint typeID)
        {
            bool founded = false;

            foreach (object item in m_comboBoxDrametroObjectTypes.Items)
            {
                DrametroObjectTypeInfo trcr = item as DrametroObjectTypeInfo;
                if (trcr != null) if (trcr.DrametroObjectTypeID == typeID)
                {
                    m_comboBoxDrametroObjectTypes.SelectedItem = item;
                    founded = true;
                    break;
                }
            }

            // Unknown IDs get a placeholder entry that stays in the list. A second call with the
            // same ID then finds that entry and does not add it again. For example, type 77 absent
            // from the helper's list is added once and reused.
            if (founded == false)
            {
                DrametroObjectTypeInfo trackerTypeData2 = new DrametroObjectTypeInfo(typeID, "Unknown Type!!!");

                m_comboBoxDrametroObjectTypes.Items.Add(trackerTypeData2);
                m_comboBoxDrametroObjectTypes.SelectedItem = trackerTypeData2;
            }
        }
        internal void ShowObject(HatGeoObject hatGeoObject, HatGeoObject parentGeoObject, DrametroObjectChangeTracker drametroObjectModifiedProperties)
        {
            // Clearing runs before the null check, so a null object leaves a cleared form with
            // HatGeoObject also null.
            ClearFields();
            HatGeoObject = hatGeoObject;
            ParentGeoObject = parentGeoObject;
            DrametroObjectModifiedProperties = drametroObjectModifiedProperties;

            if (hatGeoObject == null)
                return;

            // Setting a NumericUpDownEx value or text box here fires the wired handlers; the flag
            // keeps them from writing the loaded values back and marking the object modified.
            FillingControlsData = true;
            try {
                // Casting a double that is NaN or outside decimal's range throws
                // OverflowException. The finally block still resets the flag.
                ShowManufacturerDBData(hatGeoObject.GeoObject);

                m_numericTranslationX.Value = (decimal)hatGeoObject.Translation.X;
                m_numericTranslationY.Value = (decimal)hatGeoObject.Translation.Y;
                m_numericTranslationZ.Value = (decimal)hatGeoObject.Translation.Z;

                m_numericRotationX.Value = (decimal)hatGeoObject.Rotation.X;
                m_numericRotationY.Value = (decimal)hatGeoObject.Rotation.Y;
                m_numericRotationZ.Value = (decimal)hatGeoObject.Rotation.Z;
            }
            finally
            {
                FillingControlsData = false;
            }
        }
        
        /// <summary>
        /// Fills the geo object's own fields; the placement fields of the HatGeoObject are set
        /// separately by ShowObject.
        /// </summary>
        private void ShowManufacturerDBData(GeoObject geoObject)
        {
            m_textBox_Objekt_ID.Text = geoObject.ID.ToString();
            m_TextBox_Artikelnummer.Text = geoObject.Artikelnummer;
            m_textBox_InfoText.Text = geoObject.InfoText;
            // Runs before the height text boxes are set, so the combo already shows this object's
            // type if a later TextChanged triggers ApplyFieldsTo.
            SelectDrametroObjectType(geoObject.Type);
            m_textBox_Einbauhoehe.Text = geoObject.Einbauhoehe.ToString();
            m_textBox_Bezugshoehe.Text = geoObject.Bezugshoehe.ToString();
            m_textBox_Wandabstand.Text = geoObject.Wandabstand.ToString();

            m_numericGeoRotationX.Value = (decimal)geoObject.Rotation.X;
            m_numericGeoRotationY.Value = (decimal)geoObject.Rotation.Y;
            m_numericGeoRotationZ.Value = (decimal)geoObject.Rotation.Z;

            m_numericGeoSkalierungX.Value = (decimal)geoObject.Skalierung.X;
            m_numericGeoSkalierungY.Value = (decimal)geoObject.Skalierung.Y;
            m_numericGeoSkalierungZ.Value = (decimal)geoObject.Skalierung.Z;
        }
        
        private void ManufacturerPropertyChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
                return;

            // Any one text box change rewrites the whole set of fields handled by ApplyFieldsTo,
            // not just the edited one.
            ApplyFieldsTo(HatGeoObject.GeoObject);
        }

        private void ManufacturerRotationChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
                return;

            // One handler serves all three axis controls, so the sender reference picks which
            // component to write; a sender matching none writes nothing but still marks and
            // notifies.
            if (sender == m_numericGeoRotationX)
                HatGeoObject.GeoObject.Rotation.X = (double)m_numericGeoRotationX.Value;
            else if (sender == m_numericGeoRotationY)
                HatGeoObject.GeoObject.Rotation.Y = (double)m_numericGeoRotationY.Value;
            else if (sender == m_numericGeoRotationZ)
                HatGeoObject.GeoObject.Rotation.Z = (double)m_numericGeoRotationZ.Value;

            // These are values of the geo object itself, so that object is marked, not the parent.
            DrametroObjectModifiedProperties?.MarkGeoObjectModified(HatGeoObject.GeoObject);
            TransformationChanged?.Invoke(this, HatGeoObject.GeoObject);
        }

        private void ManufacturerScaleChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
                return;

            if (sender == m_numericGeoSkalierungX)
                HatGeoObject.GeoObject.Skalierung.X = (double)m_numericGeoSkalierungX.Value;
            else if (sender == m_numericGeoSkalierungY)
                HatGeoObject.GeoObject.Skalierung.Y = (double)m_numericGeoSkalierungY.Value;
            else if (sender == m_numericGeoSkalierungZ)
                HatGeoObject.GeoObject.Skalierung.Z = (double)m_numericGeoSkalierungZ.Value;

            DrametroObjectModifiedProperties?.MarkGeoObjectModified(HatGeoObject.GeoObject);
            TransformationChanged?.Invoke(this, HatGeoObject.GeoObject);
        }

        /// <summary>
        /// The combo box has no change handler of its own, so its selection reaches the geo object
        /// only through this method.
        /// </summary>
        public void ApplyFieldsTo(GeoObject geoObject)
        {
            geoObject.InfoText = m_textBox_InfoText.Text;

            DrametroObjectTypeInfo atdItem = m_comboBoxDrametroObjectTypes.SelectedItem as DrametroObjectTypeInfo;
            // With no selection, or a selected item that is not a DrametroObjectTypeInfo, the type
            // is written as 0.
            uint newTypeID = 0;
            if (atdItem != null)
            {
                newTypeID = atdItem.DrametroObjectTypeID;
            }
            geoObject.Type = newTypeID;
            // Text is converted by IDMManufacturerDBManager.ParseDouble, so whatever that parser
            // returns for empty or invalid text is stored.
            geoObject.Einbauhoehe = IDMManufacturerDBManager.ParseDouble(m_textBox_Einbauhoehe.Text);
            geoObject.Bezugshoehe = IDMManufacturerDBManager.ParseDouble(m_textBox_Bezugshoehe.Text);
            geoObject.Wandabstand = IDMManufacturerDBManager.ParseDouble(m_textBox_Wandabstand.Text);

            DrametroObjectModifiedProperties?.MarkGeoObjectModified(geoObject);
        }

        private void TranslationValueChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
                return;

            // Writes the HatGeoObject's placement, not its GeoObject. For example, typing 12.5
            // into the X box stores 12.5 in Translation.X.
            if (sender == m_numericTranslationX)
                HatGeoObject.Translation.X = (double)m_numericTranslationX.Value;
            else if (sender == m_numericTranslationY)
                HatGeoObject.Translation.Y = (double)m_numericTranslationY.Value;
            else if (sender == m_numericTranslationZ)
                HatGeoObject.Translation.Z = (double)m_numericTranslationZ.Value;

            // The placement change is recorded against the parent's geo object. Without a parent,
            // nothing is marked, but listeners are still notified.
            if (ParentGeoObject != null)
            {
                DrametroObjectModifiedProperties?.MarkGeoObjectModified(ParentGeoObject.GeoObject);
            }
            TransformationChanged?.Invoke(this, HatGeoObject.GeoObject);
        }

        private void RotationValueChanged(object sender, EventArgs e)
        {
            if (FillingControlsData)
                return;

            // Mirrors TranslationValueChanged for the placement rotation, choosing the axis by
            // sender.
            if (sender == m_numericRotationX)
                HatGeoObject.Rotation.X = (double)m_numericRotationX.Value;
            else if (sender == m_numericRotationY)
                HatGeoObject.Rotation.Y = (double)m_numericRotationY.Value;
            else if (sender == m_numericRotationZ)
                HatGeoObject.Rotation.Z = (double)m_numericRotationZ.Value;
            
            if (ParentGeoObject != null)
            {
                DrametroObjectModifiedProperties?.MarkGeoObjectModified(ParentGeoObject.GeoObject);
            }
            TransformationChanged?.Invoke(this, HatGeoObject.GeoObject);
        }

        /// <summary>
        /// Leaves the combo box, placement translation and placement rotation controls untouched.
        /// It sets FillingControlsData, so the change handlers do not write the cleared values back.
        /// </summary>
        public void ClearFields()
        {
            // Without the flag, zeroing the geo rotation and scaling boxes would write zeros into
            // the still-assigned object and mark it modified.
            FillingControlsData = true;
            try {
                m_textBox_Objekt_ID.Text = string.Empty;
                m_TextBox_Artikelnummer.Text = string.Empty;
                m_textBox_InfoText.Text = string.Empty;
                m_textBox_Einbauhoehe.Text = string.Empty;
                m_textBox_Bezugshoehe.Text = string.Empty;
                m_textBox_Wandabstand.Text = string.Empty;
                m_numericGeoRotationX.Value = decimal.Zero;
                m_numericGeoRotationY.Value = decimal.Zero;
                m_numericGeoRotationZ.Value = decimal.Zero;
                m_numericGeoSkalierungX.Value = decimal.Zero;
                m_numericGeoSkalierungY.Value = decimal.Zero;
                m_numericGeoSkalierungZ.Value = decimal.Zero;
            }
            finally
            {
                FillingControlsData = false;
            }
        }
    }
}
