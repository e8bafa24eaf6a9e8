/*
 * Edits descriptive and mesh-handling settings for one or more selected sanitary objects.
 * LoadObjects fills the fields from each object's database and snapshots the three mesh checkboxes
 * and the smoothing threshold. ApplyChanges writes the fields back object by object, then sends
 * each of those mesh settings as one batch call, but only if it differs from the snapshot, so
 * LoadObjects must run first. The type picker and EAN take effect only for a single object; with
 * several, each checkbox shows whether every object has that flag. Buttons open the structure and
 * connection point dialogs, or pass a field's text to the browser found in the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.Win32;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Drametro.Geo;

namespace SanitaryBrowser
{
    public partial class EditDrametroInfoControl : UserControl
    {
        /// <summary>
        /// Set by LoadObjects and null until then, which the two dialog handlers check for;
        /// ApplyChanges expects it to be set.
        /// </summary>
        private List<ISanitary> m_drametroObjects;
        /* переменные для получения начального состояния итмов правления моделью */
        private bool m_prevState_MountingTypeRebuildNormals;
        private bool m_prevState_MountingTypeFlipNormals;
        private bool m_prevState_MountingTypeDoubleSide;
        /// <summary>
        /// Holds the control's value as loaded, including the 55 shown when no parameter is stored,
        /// so an untouched default compares equal in ApplyChanges.
        /// </summary>
        private decimal m_prevState_SmoothThreshold;

        private IContainer components;

        public EditDrametroInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refills the picker with every subcategory of every category, passing objectTypeID to
        /// each AddSubCategory call; GetCommonObjectTypeId passes 0 for a mixed or empty selection.
        /// </summary>
        private void LoadObjectTypes(uint objectTypeID)
        {
            m_comboboxTypes.ClearItems();

            foreach (Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategory category in SanitaryObjectTypeManager.Instance.GetCategories())
            {
                foreach (Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory subCategory in category.SubCategories)
                {
                    m_comboboxTypes.AddSubCategory(subCategory, objectTypeID);
                }
            }
        }
        private void OnClickEditObjectStructure(object sender, EventArgs e)
        {
            if (m_drametroObjects == null || m_drametroObjects.Count == 0)
                return;

            // Only the first selected object is opened in the structure dialog, and only when it
            // is DrametroObjectData.
            DrametroObjectData drametroObject = m_drametroObjects[0] as DrametroObjectData;
            if (drametroObject == null)
                return;

            // ShowDialog is modal, so this handler returns only after the form closes.
            DrametroObjectPartForm objectPartForm = new DrametroObjectPartForm();

            objectPartForm.ShowDrametroObject(drametroObject);

            objectPartForm.ShowDialog();
        }
        /// <summary>
        /// Opens the module's connection point dialog on the first selected object; the point it hands back when
        /// saved goes to the object's catalogue.
        /// </summary>
        private void OnClickEditConnectionPoint(object sender, EventArgs e)
        {
            if (m_drametroObjects == null || m_drametroObjects.Count == 0)
                return;

            DrametroObjectData drametroObject = m_drametroObjects[0] as DrametroObjectData;
            if (drametroObject == null)
                return;

            ConnectionPointDialog dialog = ServiceHub.Instance.ConnectionPointDialog;
            // The lambda captures drametroObject, so a save goes to the first selected object's
            // database under its ID, whatever sender the dialog passes.
            EventHandler<Punkt> save = (s, punkt) => drametroObject.DrametroObject.DB.UpdateConnectionPoint(punkt, drametroObject.DrametroObject.ID);
            dialog.LoadObject(drametroObject);
            // The dialog comes from the shared hub, so the handler is attached after LoadObject
            // and removed in finally; this keeps it from firing in later uses, even if ShowModal
            // throws.
            dialog.SavePunktObject += save;
            try
            {
                dialog.ShowModal();
            }
            finally
            {
                dialog.SavePunktObject -= save;
            }
        }
        /// <summary>
        /// Stores the list, fills the fields and takes the snapshot ApplyChanges compares against.
        /// The four numeric fields are reset with NaN and refilled only from a single object's
        /// stored info; ApplyChanges writes a field only when its control is not Empty.
        /// </summary>
        internal void LoadObjects(List<ISanitary> drametroObjects)
        {
            m_drametroObjects = drametroObjects;

            LoadObjectTypes(GetCommonObjectTypeId(drametroObjects));

            // Joins order numbers with "; ", so A1 and B2 give "A1; B2". While the text is still
            // empty no separator is added, so an empty first number leaves no leading "; ".
            string sOrderNumbers = string.Empty;
            foreach (ISanitary drametroObject in drametroObjects)
            {           
                if (!string.IsNullOrEmpty(sOrderNumbers))
                {
                    sOrderNumbers += "; ";
                }                   
                sOrderNumbers += drametroObject.OrderNumber;
            }

            // For three objects the box reads "Select object numbers: 3" rather than the joined
            // list.
            if (m_drametroObjects.Count > 1)            
                m_textBoxOrderNumber.Text = string.Concat("Select object numbers: ", m_drametroObjects.Count);
            else            
                m_textBoxOrderNumber.Text = sOrderNumbers;            

            m_textBoxName.Text = "";
            m_textBoxDescription.Text = "";            

            m_textBoxEAN.Text = "";
            m_numericMountingHeight.SetValue(Double.NaN);
            m_numericMountingPivotLocation.SetValue(Double.NaN);
            m_numericLayingHeight.SetValue(Double.NaN);
            m_numericDefaultWallDistance.SetValue(Double.NaN);

            m_numericMountingHeight.ReadOnly = false;
            m_numericMountingPivotLocation.ReadOnly = false;
            m_numericLayingHeight.ReadOnly = false;
            m_numericDefaultWallDistance.ReadOnly = false;
            if (drametroObjects.Count == 1)
            {
                // The single-object branch assumes the item is DrametroObjectData; the cast result is
                // not checked.
                DrametroObjectData drametroObject = drametroObjects[0] as DrametroObjectData;

                m_rebuildNormalsCheckBox.Checked = drametroObject.DrametroObject.DB.NeedRebuildNormals(drametroObject.DrametroObject.ID);
                // A missing smoothing parameter shows as 55, the same value the designer sets.
                m_numericSmoothThreshold.Value = drametroObject.DrametroObject.DB.GetSmoothingParameter(drametroObject.DrametroObject.ID) == null ? 55m : (decimal)drametroObject.DrametroObject.DB.GetSmoothingParameter(drametroObject.DrametroObject.ID).Value;
                m_flipNormalsCheckBox.Checked = drametroObject.DrametroObject.DB.NeedFlipNormalsAndFaces(drametroObject.DrametroObject.ID);
                m_allowDoubleSideCheckBox.Checked = drametroObject.DrametroObject.DB.AllowDoubleSide(drametroObject.DrametroObject.ID);

                // Null when the object has no extra info; the four numeric fields then keep their
                // NaN reset.
                DrametroInfoObject anDrametroInfoObject = drametroObject.DrametroObject.DB.GetAdditionalDrametroInfo(drametroObject.DrametroObject.ID);
                if (anDrametroInfoObject != null)
                {
                    if (!Double.IsNaN(anDrametroInfoObject.MountingHeight))
                    {
                        m_numericMountingHeight.SetValue(anDrametroInfoObject.MountingHeight);//do not add conversion to unit if data on DB changed
                    }

                    if (!Double.IsNaN(anDrametroInfoObject.MountingPivot))
                    {
                        m_numericMountingPivotLocation.SetValue(anDrametroInfoObject.MountingPivot);//do not add conversion to unit if data on DB changed
                    }

                    if (!Double.IsNaN(anDrametroInfoObject.LayingHeight))
                    {
                        m_numericLayingHeight.SetValue(anDrametroInfoObject.LayingHeight);//do not add conversion to unit if data on DB changed
                    }

                    if (!Double.IsNaN(anDrametroInfoObject.WallDistance))
                    {
                        m_numericDefaultWallDistance.SetValue(anDrametroInfoObject.WallDistance);//do not add conversion to unit if data on DB changed
                    }
                }

                m_textBoxName.Text = drametroObject.Name;
                m_textBoxDescription.Text = drametroObject.Description;
                

                m_textBoxEAN.Text = drametroObject.EANCode; 
            }
            else
            {
                // Each flag starts true and drops to false at the first object without it, so a
                // box is checked only if all objects have the flag. For example, rebuild true,
                // false, true gives unchecked.
                bool rebuildNormals = true;
                bool flipNormals = true;
                bool doubleSide = true;
                double? smoothThreshold = null;
                foreach (ISanitary sanitary in drametroObjects)
                {
                    // Every selected item is assumed to be DrametroObjectData here; the cast result is
                    // not checked.
                    DrametroObjectData drametroObject = sanitary as DrametroObjectData;
                    if (!drametroObject.DrametroObject.DB.NeedRebuildNormals(drametroObject.DrametroObject.ID))
                        rebuildNormals = false;
                    if (!drametroObject.DrametroObject.DB.NeedFlipNormalsAndFaces(drametroObject.DrametroObject.ID))
                        flipNormals = false;
                    if (!drametroObject.DrametroObject.DB.AllowDoubleSide(drametroObject.DrametroObject.ID))
                        doubleSide = false;
                    // Each pass overwrites smoothThreshold, so the last object's value is shown,
                    // or 55 if it has none.
                    smoothThreshold = drametroObject.DrametroObject.DB.GetSmoothingParameter(drametroObject.DrametroObject.ID);
                }                
                m_numericSmoothThreshold.Value = smoothThreshold == null ? 55m : (decimal)smoothThreshold.Value;
                m_allowDoubleSideCheckBox.Checked = doubleSide;
                m_flipNormalsCheckBox.Checked = flipNormals;
                m_rebuildNormalsCheckBox.Checked = rebuildNormals;
            }       

            // Snapshot of the three mesh flags and the smoothing threshold as loaded. ApplyChanges
            // writes a flag only when its checkbox differs from this, so an untouched checkbox never
            // overwrites the stored per-object values.
            m_prevState_MountingTypeRebuildNormals = m_rebuildNormalsCheckBox.Checked;
            m_prevState_MountingTypeFlipNormals = m_flipNormalsCheckBox.Checked;
            m_prevState_MountingTypeDoubleSide = m_allowDoubleSideCheckBox.Checked;
            m_prevState_SmoothThreshold = m_numericSmoothThreshold.Value;
        }

        /// <summary>
        /// For each DrametroObjectData item it converts MDB-held info first, then loads or creates
        /// the info record, sets type, EAN and the non-empty numeric fields, and saves it. Other
        /// items are skipped and their IDs are not collected for the batch calls below.
        /// </summary>
        internal void ApplyChanges()
        {
            List<string> arrIDs = new List<string>();
            foreach (ISanitary drametroObject in m_drametroObjects)
            {
                DrametroObjectData data = drametroObject as DrametroObjectData;
                if (data != null)
                {
                    arrIDs.Add(data.DrametroObject.ID);

                    // Runs before the info record is read and saved below.
                    if (data.DrametroObject.DB.DrametroAdditionalInfoType == DrametroAdditionalInfoTypes.Mdb)
                        data.DrametroObject.DB.ConvertMDBInfoToXML();

                    DrametroInfoObject aDrametroInfoObject = (DrametroInfoObject) data.DrametroObject.DB.GetAdditionalDrametroInfo(data.DrametroObject.ID);
                    if (aDrametroInfoObject == null)
                    {
                        aDrametroInfoObject = new DrametroInfoObject(data.DrametroObject.ID);
                    }

                    // Starts from the object's current type. Only the single-object branch may
                    // replace it with the picker's choice, so each object in a multi-selection
                    // keeps its own type.
                    aDrametroInfoObject.SetObjectTypeID(drametroObject.GetObjectTypeID());
                    if (m_drametroObjects.Count == 1)
                    {
                        // With one object, LoadObjectTypes was given that object's own type ID.
                        uint objectTypeId = m_comboboxTypes.SelectedObjectType.ObjectTypeID;

                        if (drametroObject.GetObjectTypeID() != objectTypeId)
                        {
                            data.DrametroObject.DB.SaveObjectTypeIDToAdditionalInfo(data.DrametroObject.ID, objectTypeId);
                      
                            aDrametroInfoObject.SetObjectTypeID(objectTypeId);
                        }

                        string eanCode = m_textBoxEAN.Text;
                        // A non-empty EAN is set on the record even when it is unchanged.
                        if (!string.IsNullOrEmpty(eanCode))
                            aDrametroInfoObject.SetEAN(eanCode);

                        // The EAN is saved on its own only when the old or new value is non-empty
                        // and they differ. Clearing "4000" to "" saves the empty string; if both
                        // are empty, nothing is written.
                        if (!string.IsNullOrEmpty(drametroObject.EANCode) || !string.IsNullOrEmpty(eanCode))
                        {
                            if (drametroObject.EANCode != eanCode)
                            {
                                data.DrametroObject.DB.SaveEANCodeAdditionalInfo(data.DrametroObject.ID, eanCode);

                                aDrametroInfoObject.SetEAN(eanCode);
                            }
                        }

                    }

                    if (!m_numericMountingHeight.Empty)
                    {
                        aDrametroInfoObject.MountingHeight = Convert.ToDouble(m_numericMountingHeight.Value);
                    }

                    if (!m_numericMountingPivotLocation.Empty)                    
                        aDrametroInfoObject.MountingPivot = Convert.ToDouble(m_numericMountingPivotLocation.Value);                    

                    if (!m_numericLayingHeight.Empty)                    
                        aDrametroInfoObject.LayingHeight = Convert.ToDouble(m_numericLayingHeight.Value);
                    
                    if (!m_numericDefaultWallDistance.Empty)                    
                        aDrametroInfoObject.WallDistance = Convert.ToDouble(m_numericDefaultWallDistance.Value);                   

                    // The record is saved for every object, even when no field changed.
                    data.DrametroObject.DB.SetAdditionalDrametroInfo(data.DrametroObject.ID, aDrametroInfoObject);
                }
            }            

            // arrIDs holds the IDs of all selected objects here. The smoothing threshold is saved
            // with a change of the rebuild flag, or on its own while rebuild is checked.
            if (arrIDs.Count > 0)
            {
                // Example: rebuild stays checked and the threshold goes from 55 to 60, so all IDs
                // are sent with true and 60. If rebuild is unchecked, a threshold change alone
                // writes nothing.
                if (m_prevState_MountingTypeRebuildNormals != m_rebuildNormalsCheckBox.Checked
                    || (m_prevState_SmoothThreshold != m_numericSmoothThreshold.Value && m_rebuildNormalsCheckBox.Checked))
                    (m_drametroObjects[0] as DrametroObjectData)?.DrametroObject.DB.SetAsNormalsRebuildObjects(arrIDs,
                        m_rebuildNormalsCheckBox.Checked, Convert.ToDouble(m_numericSmoothThreshold.Value));
                if (m_prevState_MountingTypeFlipNormals != m_flipNormalsCheckBox.Checked)
                    (m_drametroObjects[0] as DrametroObjectData)?.DrametroObject.DB.SetAsNormalsFlipObjects(arrIDs,
                        m_flipNormalsCheckBox.Checked);
                if (m_prevState_MountingTypeDoubleSide != m_allowDoubleSideCheckBox.Checked)
                    (m_drametroObjects[0] as DrametroObjectData)?.DrametroObject.DB.SetAsAllowDoubleSideObjects(arrIDs,
                        m_allowDoubleSideCheckBox.Checked);
            }
        }

        /// <summary>
        /// Returns the type ID all objects share, or 0 for null, empty or mixed input; types 5, 5,
        /// 7 give 0.
        /// </summary>
        internal uint GetCommonObjectTypeId(List<ISanitary> drametroObjects)
        {
            if (drametroObjects == null || drametroObjects.Count == 0)
                return 0;

            uint objectTypeID = drametroObjects[0].GetObjectTypeID();

            foreach (ISanitary drametroObject in drametroObjects)
            {
                if (drametroObject.GetObjectTypeID() != objectTypeID)
                    return 0;
            }
            return objectTypeID;
        }

        /// <summary>
        /// The three search buttons pass their box's text unchanged; with several objects the order
        /// number box holds the count text, not the numbers.
        /// </summary>
        private void OnOrderNumberClicked(object sender, EventArgs e)
        {
            OpenWebLink(m_textBoxOrderNumber.Text);
        }

        private void OnNameClicked(object sender, EventArgs e)
        {
            OpenWebLink(m_textBoxName.Text);
        }

        private void OnDescriptionClicked(object sender, EventArgs e)
        {
            OpenWebLink(m_textBoxDescription.Text);
        }

        /// <summary>
        /// Strips double quotes from the text and wraps it as one quoted argument, so A"1 becomes
        /// "? A1" and null becomes "? ". If the process cannot start, the error is only written to
        /// the console.
        /// </summary>
        private void OpenWebLink(string anOrderNumberChain)
        {
            string programPath = GetDefaultBrowserPath();
            string parametersPath = "\"" + "? " + (anOrderNumberChain ?? string.Empty).Replace("\"", string.Empty) + "\"";
            Console.WriteLine("Parameters after replacement = {0}", parametersPath);
            try
            {
                System.Diagnostics.Process.Start(programPath, parametersPath);
            }
            catch (Win32Exception ex)
            {
                Console.WriteLine("Browser could not be started: {0} ({1})", programPath, ex.Message);
            }
        }

        /// <summary>
        /// Reads the ProgId chosen for .htm under the user's UserChoice key, then the default value
        /// of that ProgId's shell\open\command key. The command is lowercased, stripped of quotes
        /// and cut after the last ".exe", so "C:\B\b.exe" --x %1 gives c:\b\b.exe.
        /// </summary>
        internal string GetDefaultBrowserPath()
        {
            string browserPath = string.Empty;

            RegistryKey baseKey = null;
            try
            {
                object activeBrowser = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.htm\UserChoice", false).GetValue("ProgId");
                baseKey = Registry.ClassesRoot.OpenSubKey(activeBrowser + @"\shell\open\command", false);
                browserPath = baseKey.GetValue(null).ToString().ToLower().Replace("\"", "");
                if (!browserPath.EndsWith("exe"))
                    browserPath = browserPath.Substring(0, browserPath.LastIndexOf(".exe") + 4);
            }
            catch (Exception e)
            {
                // Any failure, such as a missing key, makes the result this message string instead
                // of a path.
                browserPath = string.Format(
                    "ERROR: An exception of type: {0} occurred in method: {1} in the following module: {2}",
                    e.GetType(), e.TargetSite, GetType());
            }
            finally
            {
                // Closes the command key whether or not the read succeeded.
                if (baseKey != null)
                    baseKey.Close();
            }
            return browserPath;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal; base.Dispose then handles the
        /// control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the four click handlers, hosts the type picker in an
        /// ElementHost, limits the smoothing threshold to 0–180 with 55 as the start value, and
        /// limits the mounting pivot to 0–1 with two decimals and no unit.
        /// </summary>
        private void InitializeComponent()
        {
            m_labelEAN = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_textBoxEAN = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_numericLayingHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericDefaultWallDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelDefaultWallDistance = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericMountingPivotLocation = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelMountingPivotLocation = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_elementHostComboboxTypes = new System.Windows.Forms.Integration.ElementHost();
            m_comboboxTypes = new SanitaryObjectTypePicker();
            advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_labelMountingHeight = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            label2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericMountingHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            label1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_textBoxOrderNumber = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_allowDoubleSideCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            m_rebuildNormalsCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            m_flipNormalsCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            m_editConnectionPointButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            advancedButtonOrderNumberEdit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_labelSmoothThreshold = new System.Windows.Forms.Label();
            m_numericSmoothThreshold = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            advancedButtonOrderNumberSearch = new Priteza.Framework.Skin.Controls.AdvancedButton();
            advancedButtonNameSearch = new Priteza.Framework.Skin.Controls.AdvancedButton();
            advancedButtonDescriptionSearch = new Priteza.Framework.Skin.Controls.AdvancedButton();
            SuspendLayout();
            // 
            // m_labelEAN
            // 
            m_labelEAN.BackColor = System.Drawing.Color.Transparent;
            m_labelEAN.Location = new System.Drawing.Point(12, 358);
            m_labelEAN.Name = "m_labelEAN";
            m_labelEAN.Size = new System.Drawing.Size(126, 19);
            m_labelEAN.TabIndex = 100;
            m_labelEAN.Text = "EAN";
            m_labelEAN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxEAN
            // 
            m_textBoxEAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_textBoxEAN.DrawHover = true;
            m_textBoxEAN.Location = new System.Drawing.Point(144, 358);
            m_textBoxEAN.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxEAN.Name = "m_textBoxEAN";
            m_textBoxEAN.Size = new System.Drawing.Size(232, 20);
            m_textBoxEAN.TabIndex = 85;
            // 
            // m_numericLayingHeight
            // 
            m_numericLayingHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_numericLayingHeight.BackColor = System.Drawing.Color.White;
            m_numericLayingHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericLayingHeight.DecimalPlaces = 1;
            m_numericLayingHeight.DefaultIncrement = null;
            m_numericLayingHeight.Empty = false;
            m_numericLayingHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericLayingHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericLayingHeight.IsIncrementOnMouseWheel = true;
            m_numericLayingHeight.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericLayingHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericLayingHeight.Location = new System.Drawing.Point(144, 328);
            m_numericLayingHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            m_numericLayingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Vector2D;
            m_numericLayingHeight.Minimum = new decimal(new int[] { 10000, 0, 0, int.MinValue });
            m_numericLayingHeight.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericLayingHeight.Name = "m_numericLayingHeight";
            m_numericLayingHeight.QuickMode = false;
            m_numericLayingHeight.ReadOnly = false;
            m_numericLayingHeight.Size = new System.Drawing.Size(232, 20);
            m_numericLayingHeight.SizeButtons = new System.Drawing.Size(20, 20);
            m_numericLayingHeight.TabIndex = 83;
            m_numericLayingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericLayingHeight.UnitID = Priteza.Framework.Unit.UnitID.Unite;
            m_numericLayingHeight.UseUnitsFromSettings = true;
            m_numericLayingHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericLayingHeight.ValueHidden = false;
            m_numericLayingHeight.VisibleButtons = true;
            m_numericLayingHeight.VisibleIncrementButton = true;
            m_numericLayingHeight.VisibleUnit = true;
            // 
            // advancedLabel6
            // 
            advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            advancedLabel6.Location = new System.Drawing.Point(15, 321);
            advancedLabel6.Name = "m_labelLayingHeight";
            advancedLabel6.Size = new System.Drawing.Size(124, 32);
            advancedLabel6.TabIndex = 99;
            advancedLabel6.Text = "Laying height";
            advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericDefaultWallDistance
            // 
            m_numericDefaultWallDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_numericDefaultWallDistance.BackColor = System.Drawing.Color.White;
            m_numericDefaultWallDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericDefaultWallDistance.DecimalPlaces = 1;
            m_numericDefaultWallDistance.DefaultIncrement = null;
            m_numericDefaultWallDistance.Empty = false;
            m_numericDefaultWallDistance.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericDefaultWallDistance.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericDefaultWallDistance.IsIncrementOnMouseWheel = true;
            m_numericDefaultWallDistance.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericDefaultWallDistance.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericDefaultWallDistance.Location = new System.Drawing.Point(144, 302);
            m_numericDefaultWallDistance.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            m_numericDefaultWallDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Vector2D;
            m_numericDefaultWallDistance.Minimum = new decimal(new int[] { 10000, 0, 0, int.MinValue });
            m_numericDefaultWallDistance.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericDefaultWallDistance.Name = "m_numericDefaultWallDistance";
            m_numericDefaultWallDistance.QuickMode = false;
            m_numericDefaultWallDistance.ReadOnly = false;
            m_numericDefaultWallDistance.Size = new System.Drawing.Size(232, 20);
            m_numericDefaultWallDistance.SizeButtons = new System.Drawing.Size(20, 20);
            m_numericDefaultWallDistance.TabIndex = 82;
            m_numericDefaultWallDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericDefaultWallDistance.UnitID = Priteza.Framework.Unit.UnitID.Unite;
            m_numericDefaultWallDistance.UseUnitsFromSettings = true;
            m_numericDefaultWallDistance.Value = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericDefaultWallDistance.ValueHidden = false;
            m_numericDefaultWallDistance.VisibleButtons = true;
            m_numericDefaultWallDistance.VisibleIncrementButton = true;
            m_numericDefaultWallDistance.VisibleUnit = true;
            // 
            // m_labelDefaultWallDistance
            // 
            m_labelDefaultWallDistance.BackColor = System.Drawing.Color.Transparent;
            m_labelDefaultWallDistance.Location = new System.Drawing.Point(17, 294);
            m_labelDefaultWallDistance.Name = "m_labelDefaultWallDistance";
            m_labelDefaultWallDistance.Size = new System.Drawing.Size(122, 32);
            m_labelDefaultWallDistance.TabIndex = 98;
            m_labelDefaultWallDistance.Text = "Default wall distance";
            m_labelDefaultWallDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericMountingPivotLocation
            // 
            m_numericMountingPivotLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_numericMountingPivotLocation.BackColor = System.Drawing.Color.White;
            m_numericMountingPivotLocation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericMountingPivotLocation.DecimalPlaces = 2;
            m_numericMountingPivotLocation.DefaultIncrement = null;
            m_numericMountingPivotLocation.Empty = false;
            m_numericMountingPivotLocation.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            m_numericMountingPivotLocation.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericMountingPivotLocation.IsIncrementOnMouseWheel = true;
            m_numericMountingPivotLocation.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }) };
            m_numericMountingPivotLocation.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"" };
            m_numericMountingPivotLocation.Location = new System.Drawing.Point(144, 276);
            m_numericMountingPivotLocation.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericMountingPivotLocation.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Vector2D;
            m_numericMountingPivotLocation.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericMountingPivotLocation.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericMountingPivotLocation.Name = "m_numericMountingPivotLocation";
            m_numericMountingPivotLocation.QuickMode = false;
            m_numericMountingPivotLocation.ReadOnly = false;
            m_numericMountingPivotLocation.Size = new System.Drawing.Size(232, 20);
            m_numericMountingPivotLocation.SizeButtons = new System.Drawing.Size(20, 20);
            m_numericMountingPivotLocation.TabIndex = 81;
            m_numericMountingPivotLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericMountingPivotLocation.UnitID = Priteza.Framework.Unit.UnitID.Unite;
            m_numericMountingPivotLocation.UseUnitsFromSettings = false;
            m_numericMountingPivotLocation.Value = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericMountingPivotLocation.ValueHidden = false;
            m_numericMountingPivotLocation.VisibleButtons = true;
            m_numericMountingPivotLocation.VisibleIncrementButton = true;
            m_numericMountingPivotLocation.VisibleUnit = false;
            // 
            // m_labelMountingPivotLocation
            // 
            m_labelMountingPivotLocation.BackColor = System.Drawing.Color.Transparent;
            m_labelMountingPivotLocation.Location = new System.Drawing.Point(20, 269);
            m_labelMountingPivotLocation.Name = "m_labelMountingPivotLocation";
            m_labelMountingPivotLocation.Size = new System.Drawing.Size(119, 32);
            m_labelMountingPivotLocation.TabIndex = 97;
            m_labelMountingPivotLocation.Text = "Mounting pivot";
            m_labelMountingPivotLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_elementHostComboboxTypes
            // 
            m_elementHostComboboxTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_elementHostComboboxTypes.Location = new System.Drawing.Point(144, 96);
            m_elementHostComboboxTypes.Name = "m_elementHostComboboxTypes";
            m_elementHostComboboxTypes.Size = new System.Drawing.Size(231, 22);
            m_elementHostComboboxTypes.TabIndex = 96;
            m_elementHostComboboxTypes.Text = "ComboBox elementHost";
            m_elementHostComboboxTypes.Child = m_comboboxTypes;
            // 
            // advancedLabel4
            // 
            advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            advancedLabel4.Location = new System.Drawing.Point(12, 68);
            advancedLabel4.Name = "label4";
            advancedLabel4.Size = new System.Drawing.Size(126, 19);
            advancedLabel4.TabIndex = 95;
            advancedLabel4.Text = "Description";
            advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxDescription
            // 
            m_textBoxDescription.DrawHover = true;
            m_textBoxDescription.Location = new System.Drawing.Point(144, 68);
            m_textBoxDescription.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxDescription.Name = "m_textBoxDescription";
            m_textBoxDescription.ReadOnly = true;
            m_textBoxDescription.Size = new System.Drawing.Size(207, 20);
            m_textBoxDescription.TabIndex = 76;
            // 
            // m_textBoxName
            // 
            m_textBoxName.DrawHover = true;
            m_textBoxName.Location = new System.Drawing.Point(144, 44);
            m_textBoxName.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxName.Name = "m_textBoxName";
            m_textBoxName.ReadOnly = true;
            m_textBoxName.Size = new System.Drawing.Size(208, 20);
            m_textBoxName.TabIndex = 75;
            // 
            // advancedLabel3
            // 
            advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            advancedLabel3.Location = new System.Drawing.Point(17, 94);
            advancedLabel3.Name = "label3";
            advancedLabel3.Size = new System.Drawing.Size(121, 23);
            advancedLabel3.TabIndex = 92;
            advancedLabel3.Text = "Object type";
            advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelMountingHeight
            // 
            m_labelMountingHeight.BackColor = System.Drawing.Color.Transparent;
            m_labelMountingHeight.Location = new System.Drawing.Point(20, 242);
            m_labelMountingHeight.Name = "m_labelMountingHeight";
            m_labelMountingHeight.Size = new System.Drawing.Size(119, 32);
            m_labelMountingHeight.TabIndex = 89;
            m_labelMountingHeight.Text = "Mounting height";
            m_labelMountingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(26, 44);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(112, 16);
            label2.TabIndex = 91;
            label2.Text = "Name";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericMountingHeight
            // 
            m_numericMountingHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_numericMountingHeight.BackColor = System.Drawing.Color.White;
            m_numericMountingHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericMountingHeight.DecimalPlaces = 1;
            m_numericMountingHeight.DefaultIncrement = null;
            m_numericMountingHeight.Empty = false;
            m_numericMountingHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericMountingHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericMountingHeight.IsIncrementOnMouseWheel = true;
            m_numericMountingHeight.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericMountingHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericMountingHeight.Location = new System.Drawing.Point(144, 250);
            m_numericMountingHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            m_numericMountingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Vector2D;
            m_numericMountingHeight.Minimum = new decimal(new int[] { 10000, 0, 0, int.MinValue });
            m_numericMountingHeight.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericMountingHeight.Name = "m_numericMountingHeight";
            m_numericMountingHeight.QuickMode = false;
            m_numericMountingHeight.ReadOnly = false;
            m_numericMountingHeight.Size = new System.Drawing.Size(232, 20);
            m_numericMountingHeight.SizeButtons = new System.Drawing.Size(20, 20);
            m_numericMountingHeight.TabIndex = 80;
            m_numericMountingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericMountingHeight.UnitID = Priteza.Framework.Unit.UnitID.Unite;
            m_numericMountingHeight.UseUnitsFromSettings = true;
            m_numericMountingHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericMountingHeight.ValueHidden = false;
            m_numericMountingHeight.VisibleButtons = true;
            m_numericMountingHeight.VisibleIncrementButton = true;
            m_numericMountingHeight.VisibleUnit = true;
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(26, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(112, 16);
            label1.TabIndex = 90;
            label1.Text = "Order number";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxOrderNumber
            // 
            m_textBoxOrderNumber.DrawHover = true;
            m_textBoxOrderNumber.Location = new System.Drawing.Point(144, 19);
            m_textBoxOrderNumber.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
            m_textBoxOrderNumber.ReadOnly = true;
            m_textBoxOrderNumber.Size = new System.Drawing.Size(208, 20);
            m_textBoxOrderNumber.TabIndex = 74;
            // 
            // m_allowDoubleSideCheckBox
            // 
            m_allowDoubleSideCheckBox.AutoSize = true;
            m_allowDoubleSideCheckBox.Location = new System.Drawing.Point(144, 212);
            m_allowDoubleSideCheckBox.Name = "m_allowDoubleSideCheckBox";
            m_allowDoubleSideCheckBox.Size = new System.Drawing.Size(108, 17);
            m_allowDoubleSideCheckBox.TabIndex = 101;
            m_allowDoubleSideCheckBox.Text = "Allow double side";
            m_allowDoubleSideCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_rebuildNormalsCheckBox
            // 
            m_rebuildNormalsCheckBox.AutoSize = true;
            m_rebuildNormalsCheckBox.Location = new System.Drawing.Point(144, 128);
            m_rebuildNormalsCheckBox.Name = "m_rebuildNormalsCheckBox";
            m_rebuildNormalsCheckBox.Size = new System.Drawing.Size(101, 17);
            m_rebuildNormalsCheckBox.TabIndex = 102;
            m_rebuildNormalsCheckBox.Text = "Rebuild normals";
            m_rebuildNormalsCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_flipNormalsCheckBox
            // 
            m_flipNormalsCheckBox.AutoSize = true;
            m_flipNormalsCheckBox.Location = new System.Drawing.Point(144, 185);
            m_flipNormalsCheckBox.Name = "m_flipNormalsCheckBox";
            m_flipNormalsCheckBox.Size = new System.Drawing.Size(131, 17);
            m_flipNormalsCheckBox.TabIndex = 103;
            m_flipNormalsCheckBox.Text = "Flip normals and faces";
            m_flipNormalsCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_editConnectionPointButton
            // 
            m_editConnectionPointButton.ActiveTextColor = false;
            m_editConnectionPointButton.AdvancedMode = false;
            m_editConnectionPointButton.AutoCheck = false;
            m_editConnectionPointButton.AutoScaleIcon = false;
            m_editConnectionPointButton.BackColorGradient = System.Drawing.Color.White;
            m_editConnectionPointButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_editConnectionPointButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_editConnectionPointButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_editConnectionPointButton.BottomColorGradient = System.Drawing.Color.Empty;
            m_editConnectionPointButton.Checked = false;
            m_editConnectionPointButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_editConnectionPointButton.Description = "";
            m_editConnectionPointButton.DisabledIcon = null;
            m_editConnectionPointButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            m_editConnectionPointButton.Icon = null;
            m_editConnectionPointButton.IconMouseDown = null;
            m_editConnectionPointButton.IconMouseOver = null;
            m_editConnectionPointButton.Id = null;
            m_editConnectionPointButton.IgnoreSkin = false;
            m_editConnectionPointButton.Location = new System.Drawing.Point(62, 413);
            m_editConnectionPointButton.Name = "m_editConnectionPointButton";
            m_editConnectionPointButton.OneLine = false;
            m_editConnectionPointButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_editConnectionPointButton.ShowDialogIndicator = false;
            m_editConnectionPointButton.ShowMenuIndicator = false;
            m_editConnectionPointButton.ShowSettingsIndicator = false;
            m_editConnectionPointButton.Size = new System.Drawing.Size(77, 62);
            m_editConnectionPointButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.IconAndText;
            m_editConnectionPointButton.TabIndex = 104;
            m_editConnectionPointButton.Text = "Edit connection point";
            m_editConnectionPointButton.TextAntiAlias = false;
            m_editConnectionPointButton.TextOffset = 0;
            m_editConnectionPointButton.UseOverline = false;
            m_editConnectionPointButton.UseRightLine = false;
            m_editConnectionPointButton.UseVisualStyleBackColor = true;
            m_editConnectionPointButton.Click += OnClickEditConnectionPoint;
            // 
            // advancedButtonOrderNumberEdit
            // 
            advancedButtonOrderNumberEdit.ActiveTextColor = false;
            advancedButtonOrderNumberEdit.AdvancedMode = false;
            advancedButtonOrderNumberEdit.AutoCheck = false;
            advancedButtonOrderNumberEdit.AutoScaleIcon = false;
            advancedButtonOrderNumberEdit.BackColorGradient = System.Drawing.Color.White;
            advancedButtonOrderNumberEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            advancedButtonOrderNumberEdit.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonOrderNumberEdit.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonOrderNumberEdit.BottomColorGradient = System.Drawing.Color.Empty;
            advancedButtonOrderNumberEdit.Checked = false;
            advancedButtonOrderNumberEdit.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            advancedButtonOrderNumberEdit.Description = "";
            advancedButtonOrderNumberEdit.DisabledIcon = null;
            advancedButtonOrderNumberEdit.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            advancedButtonOrderNumberEdit.Icon = null;
            advancedButtonOrderNumberEdit.IconMouseDown = null;
            advancedButtonOrderNumberEdit.IconMouseOver = null;
            advancedButtonOrderNumberEdit.Id = null;
            advancedButtonOrderNumberEdit.IgnoreSkin = false;
            advancedButtonOrderNumberEdit.Location = new System.Drawing.Point(216, 413);
            advancedButtonOrderNumberEdit.Name = "advancedButton2";
            advancedButtonOrderNumberEdit.OneLine = false;
            advancedButtonOrderNumberEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            advancedButtonOrderNumberEdit.ShowDialogIndicator = false;
            advancedButtonOrderNumberEdit.ShowMenuIndicator = false;
            advancedButtonOrderNumberEdit.ShowSettingsIndicator = false;
            advancedButtonOrderNumberEdit.Size = new System.Drawing.Size(77, 62);
            advancedButtonOrderNumberEdit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.IconAndText;
            advancedButtonOrderNumberEdit.TabIndex = 105;
            advancedButtonOrderNumberEdit.Text = "Edit object structure";
            advancedButtonOrderNumberEdit.TextAntiAlias = false;
            advancedButtonOrderNumberEdit.TextOffset = 0;
            advancedButtonOrderNumberEdit.UseOverline = false;
            advancedButtonOrderNumberEdit.UseRightLine = false;
            advancedButtonOrderNumberEdit.UseVisualStyleBackColor = true;
            advancedButtonOrderNumberEdit.Click += OnClickEditObjectStructure;
            // 
            // m_labelSmoothThreshold
            // 
            m_labelSmoothThreshold.BackColor = System.Drawing.Color.Transparent;
            m_labelSmoothThreshold.Location = new System.Drawing.Point(41, 152);
            m_labelSmoothThreshold.Name = "m_labelSmoothThreshold";
            m_labelSmoothThreshold.Size = new System.Drawing.Size(98, 25);
            m_labelSmoothThreshold.TabIndex = 106;
            m_labelSmoothThreshold.Text = "Smooth threshold";
            m_labelSmoothThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericSmoothThreshold
            // 
            m_numericSmoothThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            m_numericSmoothThreshold.BackColor = System.Drawing.Color.White;
            m_numericSmoothThreshold.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericSmoothThreshold.DecimalPlaces = 0;
            m_numericSmoothThreshold.DefaultIncrement = null;
            m_numericSmoothThreshold.Empty = false;
            m_numericSmoothThreshold.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericSmoothThreshold.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericSmoothThreshold.IsIncrementOnMouseWheel = true;
            m_numericSmoothThreshold.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 30, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 90, 0, 0, 0 }) };
            m_numericSmoothThreshold.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericSmoothThreshold.Location = new System.Drawing.Point(145, 155);
            m_numericSmoothThreshold.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            m_numericSmoothThreshold.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Vector2D;
            m_numericSmoothThreshold.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericSmoothThreshold.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericSmoothThreshold.Name = "m_numericSmoothThreshold";
            m_numericSmoothThreshold.QuickMode = false;
            m_numericSmoothThreshold.ReadOnly = false;
            m_numericSmoothThreshold.Size = new System.Drawing.Size(200, 20);
            m_numericSmoothThreshold.SizeButtons = new System.Drawing.Size(20, 20);
            m_numericSmoothThreshold.TabIndex = 107;
            m_numericSmoothThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericSmoothThreshold.UnitID = Priteza.Framework.Unit.UnitID.Unite;
            m_numericSmoothThreshold.UseUnitsFromSettings = false;
            m_numericSmoothThreshold.Value = new decimal(new int[] { 55, 0, 0, 0 });
            m_numericSmoothThreshold.ValueHidden = false;
            m_numericSmoothThreshold.VisibleButtons = true;
            m_numericSmoothThreshold.VisibleIncrementButton = true;
            m_numericSmoothThreshold.VisibleUnit = false;
            // 
            // advancedButtonOrderNumberSearch
            // 
            advancedButtonOrderNumberSearch.ActiveTextColor = false;
            advancedButtonOrderNumberSearch.AdvancedMode = false;
            advancedButtonOrderNumberSearch.AutoCheck = false;
            advancedButtonOrderNumberSearch.AutoScaleIcon = false;
            advancedButtonOrderNumberSearch.BackColorGradient = System.Drawing.Color.White;
            advancedButtonOrderNumberSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            advancedButtonOrderNumberSearch.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonOrderNumberSearch.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonOrderNumberSearch.BottomColorGradient = System.Drawing.Color.Empty;
            advancedButtonOrderNumberSearch.Checked = false;
            advancedButtonOrderNumberSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            advancedButtonOrderNumberSearch.Description = "";
            advancedButtonOrderNumberSearch.DisabledIcon = null;
            advancedButtonOrderNumberSearch.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            advancedButtonOrderNumberSearch.Icon = null;
            advancedButtonOrderNumberSearch.IconMouseDown = null;
            advancedButtonOrderNumberSearch.IconMouseOver = null;
            advancedButtonOrderNumberSearch.Id = null;
            advancedButtonOrderNumberSearch.IgnoreSkin = false;
            advancedButtonOrderNumberSearch.Location = new System.Drawing.Point(355, 20);
            advancedButtonOrderNumberSearch.Name = "advancedButtonOrderNumberSearch";
            advancedButtonOrderNumberSearch.OneLine = false;
            advancedButtonOrderNumberSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            advancedButtonOrderNumberSearch.ShowDialogIndicator = false;
            advancedButtonOrderNumberSearch.ShowMenuIndicator = false;
            advancedButtonOrderNumberSearch.ShowSettingsIndicator = false;
            advancedButtonOrderNumberSearch.Size = new System.Drawing.Size(20, 20);
            advancedButtonOrderNumberSearch.Style = Priteza.Framework.Skin.Controls.ButtonStyles.IconAndText;
            advancedButtonOrderNumberSearch.TabIndex = 108;
            advancedButtonOrderNumberSearch.Text = "B";
            advancedButtonOrderNumberSearch.TextAntiAlias = false;
            advancedButtonOrderNumberSearch.TextOffset = 0;
            advancedButtonOrderNumberSearch.UseOverline = false;
            advancedButtonOrderNumberSearch.UseRightLine = false;
            advancedButtonOrderNumberSearch.UseVisualStyleBackColor = true;
            advancedButtonOrderNumberSearch.Click += OnOrderNumberClicked;
            // 
            // advancedButtonNameSearch
            // 
            advancedButtonNameSearch.ActiveTextColor = false;
            advancedButtonNameSearch.AdvancedMode = false;
            advancedButtonNameSearch.AutoCheck = false;
            advancedButtonNameSearch.AutoScaleIcon = false;
            advancedButtonNameSearch.BackColorGradient = System.Drawing.Color.White;
            advancedButtonNameSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            advancedButtonNameSearch.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonNameSearch.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonNameSearch.BottomColorGradient = System.Drawing.Color.Empty;
            advancedButtonNameSearch.Checked = false;
            advancedButtonNameSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            advancedButtonNameSearch.Description = "";
            advancedButtonNameSearch.DisabledIcon = null;
            advancedButtonNameSearch.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            advancedButtonNameSearch.Icon = null;
            advancedButtonNameSearch.IconMouseDown = null;
            advancedButtonNameSearch.IconMouseOver = null;
            advancedButtonNameSearch.Id = null;
            advancedButtonNameSearch.IgnoreSkin = false;
            advancedButtonNameSearch.Location = new System.Drawing.Point(355, 44);
            advancedButtonNameSearch.Name = "advancedButtonNameSearch";
            advancedButtonNameSearch.OneLine = false;
            advancedButtonNameSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            advancedButtonNameSearch.ShowDialogIndicator = false;
            advancedButtonNameSearch.ShowMenuIndicator = false;
            advancedButtonNameSearch.ShowSettingsIndicator = false;
            advancedButtonNameSearch.Size = new System.Drawing.Size(20, 20);
            advancedButtonNameSearch.Style = Priteza.Framework.Skin.Controls.ButtonStyles.IconAndText;
            advancedButtonNameSearch.TabIndex = 109;
            advancedButtonNameSearch.Text = "B";
            advancedButtonNameSearch.TextAntiAlias = false;
            advancedButtonNameSearch.TextOffset = 0;
            advancedButtonNameSearch.UseOverline = false;
            advancedButtonNameSearch.UseRightLine = false;
            advancedButtonNameSearch.UseVisualStyleBackColor = true;
            advancedButtonNameSearch.Click += OnNameClicked;
            // 
            // advancedButtonDescriptionSearch
            // 
            advancedButtonDescriptionSearch.ActiveTextColor = false;
            advancedButtonDescriptionSearch.AdvancedMode = false;
            advancedButtonDescriptionSearch.AutoCheck = false;
            advancedButtonDescriptionSearch.AutoScaleIcon = false;
            advancedButtonDescriptionSearch.BackColorGradient = System.Drawing.Color.White;
            advancedButtonDescriptionSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            advancedButtonDescriptionSearch.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonDescriptionSearch.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            advancedButtonDescriptionSearch.BottomColorGradient = System.Drawing.Color.Empty;
            advancedButtonDescriptionSearch.Checked = false;
            advancedButtonDescriptionSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            advancedButtonDescriptionSearch.Description = "";
            advancedButtonDescriptionSearch.DisabledIcon = null;
            advancedButtonDescriptionSearch.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            advancedButtonDescriptionSearch.Icon = null;
            advancedButtonDescriptionSearch.IconMouseDown = null;
            advancedButtonDescriptionSearch.IconMouseOver = null;
            advancedButtonDescriptionSearch.Id = null;
            advancedButtonDescriptionSearch.IgnoreSkin = false;
            advancedButtonDescriptionSearch.Location = new System.Drawing.Point(355, 68);
            advancedButtonDescriptionSearch.Name = "advancedButtonDescriptionSearch";
            advancedButtonDescriptionSearch.OneLine = false;
            advancedButtonDescriptionSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            advancedButtonDescriptionSearch.ShowDialogIndicator = false;
            advancedButtonDescriptionSearch.ShowMenuIndicator = false;
            advancedButtonDescriptionSearch.ShowSettingsIndicator = false;
            advancedButtonDescriptionSearch.Size = new System.Drawing.Size(20, 20);
            advancedButtonDescriptionSearch.Style = Priteza.Framework.Skin.Controls.ButtonStyles.IconAndText;
            advancedButtonDescriptionSearch.TabIndex = 110;
            advancedButtonDescriptionSearch.Text = "B";
            advancedButtonDescriptionSearch.TextAntiAlias = false;
            advancedButtonDescriptionSearch.TextOffset = 0;
            advancedButtonDescriptionSearch.UseOverline = false;
            advancedButtonDescriptionSearch.UseRightLine = false;
            advancedButtonDescriptionSearch.UseVisualStyleBackColor = true;
            advancedButtonDescriptionSearch.Click += OnDescriptionClicked;
            // 
            // EditDrametroInfoControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(advancedButtonDescriptionSearch);
            Controls.Add(advancedButtonNameSearch);
            Controls.Add(advancedButtonOrderNumberSearch);
            Controls.Add(m_labelSmoothThreshold);
            Controls.Add(m_numericSmoothThreshold);
            Controls.Add(advancedButtonOrderNumberEdit);
            Controls.Add(m_editConnectionPointButton);
            Controls.Add(m_flipNormalsCheckBox);
            Controls.Add(m_rebuildNormalsCheckBox);
            Controls.Add(m_allowDoubleSideCheckBox);
            Controls.Add(m_labelEAN);
            Controls.Add(m_textBoxEAN);
            Controls.Add(m_numericLayingHeight);
            Controls.Add(advancedLabel6);
            Controls.Add(m_numericDefaultWallDistance);
            Controls.Add(m_labelDefaultWallDistance);
            Controls.Add(m_numericMountingPivotLocation);
            Controls.Add(m_labelMountingPivotLocation);
            Controls.Add(m_elementHostComboboxTypes);
            Controls.Add(advancedLabel4);
            Controls.Add(m_textBoxDescription);
            Controls.Add(m_textBoxName);
            Controls.Add(advancedLabel3);
            Controls.Add(m_labelMountingHeight);
            Controls.Add(label2);
            Controls.Add(m_numericMountingHeight);
            Controls.Add(label1);
            Controls.Add(m_textBoxOrderNumber);
            Name = "EditDrametroInfoControl";
            Size = new System.Drawing.Size(386, 523);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private AdvancedLabel m_labelEAN;
        private AdvancedTextBox m_textBoxEAN;
        private NumericUpDownEx m_numericLayingHeight;
        private AdvancedLabel advancedLabel6;
        private NumericUpDownEx m_numericDefaultWallDistance;
        private AdvancedLabel m_labelDefaultWallDistance;
        private NumericUpDownEx m_numericMountingPivotLocation;
        private AdvancedLabel m_labelMountingPivotLocation;
        private ElementHost m_elementHostComboboxTypes;
        /// <summary>
        /// The picker shown inside m_elementHostComboboxTypes; LoadObjectTypes fills it and
        /// ApplyChanges reads its selection for a single object.
        /// </summary>
        private SanitaryObjectTypePicker m_comboboxTypes;
        private AdvancedLabel advancedLabel4;
        private AdvancedTextBox m_textBoxDescription;
        private AdvancedTextBox m_textBoxName;
        private AdvancedLabel advancedLabel3;
        private AdvancedLabel m_labelMountingHeight;
        private AdvancedLabel label2;
        private NumericUpDownEx m_numericMountingHeight;
        private AdvancedLabel label1;
        private AdvancedTextBox m_textBoxOrderNumber;
        private AdvancedCheckBox m_allowDoubleSideCheckBox;
        private AdvancedCheckBox m_rebuildNormalsCheckBox;
        private AdvancedCheckBox m_flipNormalsCheckBox;
        private AdvancedButton m_editConnectionPointButton;
        private AdvancedButton advancedButtonOrderNumberEdit;
        private System.Windows.Forms.Label m_labelSmoothThreshold;
        private NumericUpDownEx m_numericSmoothThreshold;
        private AdvancedButton advancedButtonOrderNumberSearch;
        private AdvancedButton advancedButtonNameSearch;
        private AdvancedButton advancedButtonDescriptionSearch;
    }
}
