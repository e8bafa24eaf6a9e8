using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;

using Priteza.Datamodel.Priteza.Datamodel.IDM;
#if OTHER_VERSION // a namespace nowhere in the commit
using Priteza.Datamodel.Priteza.Datamodel.IDM.Common;
#endif
using static Priteza.Framework.Get;

using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using IDMBasicProfile = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMBasicProfile;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class CarcasePropertiesControl : UserControl
    {

        /// <summary>
        /// This event is raised after every type key, profile or size parameter change. The
        /// argument is always CurrIDMObject.
        /// </summary>
        public event EventHandler<IDMObject> ObjectParametersChanged = null;

        bool m_anotherEquipment = false;
        bool m_InstallationRecess = false;

        public IDMObject CurrIDMObject { get; private set; }
        //for data validation
        public IDMObject CurrIDMObjectCloneOrigin { get; private set; }

        private bool InitializingControls { get; set; }

        /// <summary>
        /// Glavni konstruktor
        /// </summary>
        public CarcasePropertiesControl()
        {
            InitializeComponent();
        }

        public void PopulateComboBoxes()
        {
            initBaseType();
            initTypeClass();
            initFrontAppearanceTypes();
            initCarcaseShape();
        }

        public void LoadObject(IDMObject idmObject, IDMDatabaseInfo currentIdmDBInfo)
        {
            CurrIDMObject = idmObject;
            // The clone keeps the loaded base type and class so init3DViewer can tell when they
            // have changed and the profile must be rebuilt.
            CurrIDMObjectCloneOrigin = idmObject.Clone();

            // The flag suppresses every SelectedIndexChanged handler while the combos are filled
            // from the object. Without it each programmatic selection would modify CurrIDMObject
            // and notify the host mid-load. The finally block resets the flag even if a step
            // throws.
            InitializingControls = true;
            try
            {
                foreach (var item in m_comboBoxBaseType.Items)
                {
                    if ((item as TypeKeyEntry).BaseType == idmObject.BaseType)
                    {
                        m_comboBoxBaseType.SelectedItem = item;
                        break;
                    }
                }
                // The combination list depends on the base type, so it must be rebuilt before
                // initCombinationObjects looks for the object's filter.
                initComboCarcaseShapeByBaseType(idmObject.BaseType);
                initCombinationObjects(idmObject);
                setFrontAppearanceType(idmObject.FrontAppearanceType);
                setTypeClass(idmObject.TypeKeyClass);
                setCarcaseShapeIDFromIDMObject(idmObject.BasicProfile?.CarcaseBasicShapeID);
                setEquipmentText(idmObject);
                initPanelSizes(idmObject);
            }
            finally
            {
                InitializingControls = false;
            }

            if (idmObject.BasicProfile != null)
            {
                showIDMObjectCarcaseShapePreview(idmObject.BasicProfile.CarcaseBasicShapeID);
            }
        }

        private void setEquipmentText(IDMObject idmObject)
        {
            string equipments = string.Empty;
            foreach (IDMEquipmentTypes eq in idmObject.EquipmentTypes)
            {
                // Every name is followed by "; ", including the last. An empty equipment list
                // gives an empty text box.
                equipments += IDMStringHelper.GetEquipmentKeyName(eq) + "; ";
            }
            m_textBoxEquipment.Text = equipments;
        }

        private void showIDMObjectCarcaseShapePreview(uint? carcaseShapeID)
        {
            if (carcaseShapeID == null)
            {
                m_pictureBoxShaepePreview.Image = null;
                m_pictureBoxShapeTech.Image = null;
                return;
            }

            string path = Path.Combine(PritezaSettings.PritezaDataPath, "Kitchen", "Preview", "CarcaseShape", carcaseShapeID.ToString());
            // Two images are tried: one with the "n" prefix for the preview and one with the "t"
            // prefix for the technical view, e.g. shape 12 gives n12.jpg and t12.jpg. Each falls
            // back to .png when the .jpg is missing. A missing file clears the picture rather than
            // keeping the previous shape's image.
            string previewPathJpg = path + @"\n" + carcaseShapeID.ToString() + ".jpg";
            string techPreviewPathJpg = path + @"\t" + carcaseShapeID.ToString() + ".jpg";

            if (!File.Exists(previewPathJpg))
            {
                previewPathJpg = path + @"\n" + carcaseShapeID.ToString() + ".png";
            }
            if (!File.Exists(techPreviewPathJpg))
            {
                techPreviewPathJpg = path + @"\t" + carcaseShapeID.ToString() + ".png";
            }

            if (File.Exists(previewPathJpg))
            {
                m_pictureBoxShaepePreview.Image = Image.FromFile(previewPathJpg);
            }
            else
            {
                m_pictureBoxShaepePreview.Image = null;
            }
            if (File.Exists(techPreviewPathJpg))
            {
                m_pictureBoxShapeTech.Image = Image.FromFile(techPreviewPathJpg);
            }
            else
            {
                m_pictureBoxShapeTech.Image = null;
            }
        }

        #region Viewer

        /// <summary>
        /// Event koji se poziva prilikom promjene objekta ili parametara objekta
        /// </summary>
        private void ApplyChanges(bool skipIDMObjectInitialization = false)
        {
            init3DViewer(skipIDMObjectInitialization);
            ObjectParametersChanged?.Invoke(this, CurrIDMObject);
        }

        private void init3DViewer(bool skipIDMObjectInitialization = false)
        {
            var selectedComboTypes = m_comboBoxBaseType.SelectedItem as TypeKeyEntry;
            var combinationCombo = m_comboBoxObjectDestinadion.SelectedItem as IDMCombinationObjectFilter;
            var typeClassCombo = m_comboBoxTypeClass.SelectedItem as TypeKeyClassEntry;
            // All four selections are read before any of them is changed. The final type key is
            // the base type, then the class combo's class, then any overrides from the
            // combination.
            var cShape = m_comboBoxCarcaseShapes.SelectedItem as CarcaseShapeEntry;

            if (selectedComboTypes != null)
            {
                var tk = CurrIDMObject.TypeKey;
                CurrIDMObject.TypeKey.TK_TYPE = (uint)selectedComboTypes.BaseType;

                if (typeClassCombo != null)
                {
                    tk.TK_CLASS = (uint)typeClassCombo.TypeKeyClass;
                }

                // The "Other" combination carries no type key values, so neither front appearance
                // nor class is taken from it. A combination without a front appearance resets the
                // value to 0.
                if (combinationCombo != null && !combinationCombo.Other)
                {
                    if (combinationCombo.FrontAppearance.HasValue)
                    {
                        tk.TK_FRONT_APPEARANCE = (uint)combinationCombo.FrontAppearance.Value;
                    }
                    else
                    {
                        tk.TK_FRONT_APPEARANCE = 0;
                    }
                    // A combination overrides the class only when it allows exactly one class.
                    // With several allowed classes, the class combo's choice stands.
                    if (combinationCombo.TypeKeyClasses != null && combinationCombo.TypeKeyClasses.Count == 1)
                    {
                        var tkClass = combinationCombo.TypeKeyClasses.FirstOrDefault();
                        tk.TK_CLASS = (uint)tkClass;
                    }
                }

                // The "not supported" entry leaves BasicProfile untouched, so a shape the geometry
                // builder cannot handle survives a save. The "none" entry clears it.
                if (cShape != null && cShape.Number != CarcaseShapeEntry.SecondPlaceholderNumber)
                {//Uvijek želimo ući osim kada je nepodržani kod, te inicijalzirati i isprazniti BasicProfile
                    if (cShape.Number == CarcaseShapeEntry.PlaceholderNumber)
                    {
                        CurrIDMObject.BasicProfile = null;
                    }
                    else
                    if (skipIDMObjectInitialization == true || CurrIDMObject.BasicProfile == null || CurrIDMObject.BasicProfile.CarcaseBasicShapeID != cShape.Number || CurrIDMObjectCloneOrigin.BaseType != selectedComboTypes.BaseType || (typeClassCombo != null && CurrIDMObjectCloneOrigin.TypeKeyClass != typeClassCombo.TypeKeyClass))
                    {
                        CurrIDMObject.BasicProfile = KitchenTemplateManager.CreateDefaultBasicProfile(selectedComboTypes.BaseType, cShape.Number);
                        var profile = KitchenTemplateManager.FindTemplateProfile(CurrIDMObject);
                        if (profile != null)
                        {
                            // The template profile replaces the default only when its shape
                            // matches the selected shape. Any other template would silently change
                            // the shape the user picked.
                            if (cShape.Number == profile.CarcaseBasicShapeID)
                            {
                                CurrIDMObject.BasicProfile = profile;
                            }
                        }
                        // The clone's type key is updated to the values just applied, so the next
                        // call only rebuilds the profile when base type or class actually change
                        // again.
                        CurrIDMObjectCloneOrigin.TypeKey.TK_TYPE = (uint)selectedComboTypes.BaseType;
                        if (typeClassCombo != null)
                        {
                            CurrIDMObjectCloneOrigin.TypeKey.TK_CLASS = (uint)typeClassCombo.TypeKeyClass;
                        }
                    }
                }
            }
            showIDMObjectCarcaseShapePreview(CurrIDMObject.BasicProfile?.CarcaseBasicShapeID);
            // The parameter editors are rebuilt only while the control is visible. LoadObject
            // rebuilds them unconditionally.
            if (this.Visible)
            {
                initPanelSizes(CurrIDMObject);
            }
        }

        #endregion

        #region Init ComboBoxes

        private void initBaseType()
        {
            m_comboBoxBaseType.BeginUpdate();
            m_comboBoxBaseType.Items.Clear();

            foreach (var item in KitchenTemplateManager.GetTypeKeyEntries())
            {
                m_comboBoxBaseType.Items.Add(item);
            }

            m_comboBoxBaseType.EndUpdate();
        }

        private void initTypeClass()
        {
            m_comboBoxTypeClass.BeginUpdate();
            m_comboBoxTypeClass.Items.Clear();

            foreach (var item in KitchenTemplateManager.GetTypeKeyClassEntries())
            {
                m_comboBoxTypeClass.Items.Add(item);
            }

            m_comboBoxTypeClass.EndUpdate();
        }

        private void initFrontAppearanceTypes()
        {
            m_comboBoxAppearanceTypes.BeginUpdate();
            m_comboBoxAppearanceTypes.Items.Clear();

            foreach (var item in KitchenTemplateManager.GetFrontAppearanceEntries())
            {
                m_comboBoxAppearanceTypes.Items.Add(item);
            }

            m_comboBoxAppearanceTypes.EndUpdate();
        }

        private void setFrontAppearanceType(IDMFrontAppearanceTypes frontAppearanceType)
        {
            foreach (var item in m_comboBoxAppearanceTypes.Items)
            {
                var currentItem = item as FrontAppearanceEntry;
                if (currentItem != null && currentItem.AppearanceType == frontAppearanceType)
                {
                    m_comboBoxAppearanceTypes.SelectedItem = item;
                    break;
                }
            }
        }

        private void setTypeClass(IDMTypeKeyClass typeClass)
        {
            foreach (var item in m_comboBoxTypeClass.Items)
            {
                var currentItem = item as TypeKeyClassEntry;
                if (currentItem != null && currentItem.TypeKeyClass == typeClass)
                {
                    m_comboBoxTypeClass.SelectedItem = item;
                    break;
                }
            }
        }

        private void setCarcaseShapeIDFromIDMObject(uint? carcassShapeID)
        {
            bool none = false;
            bool notSupported = false;

            if (carcassShapeID == null)
            {
                none = true;
            }
            else if (carcassShapeID != null)
            {
                // Shape 0 is not checked against the geometry builder. It is matched directly
                // against the list entries below, without being mapped to the "not supported"
                // entry.
                if (carcassShapeID.Value != 0 && !IDMGeometryBuilder.Instance.IsSupportedCarcassShape(carcassShapeID.Value))
                {
                    notSupported = true;
                }
            }

            // Only one of none and notSupported can be true. Each returns as soon as its
            // placeholder entry is found. An ID with no matching entry leaves the current
            // selection unchanged.
            foreach (var item in m_comboBoxCarcaseShapes.Items)
            {
                var cs = item as CarcaseShapeEntry;
                var currentItem = cs.Number;

                if (none)
                {
                    if (currentItem != CarcaseShapeEntry.PlaceholderNumber) continue;
                    m_comboBoxCarcaseShapes.SelectedItem = item;
                    return;
                }
                if (notSupported)
                {
                    if (currentItem != CarcaseShapeEntry.SecondPlaceholderNumber) continue;
                    m_comboBoxCarcaseShapes.SelectedItem = item;
                    return;
                }

                if (currentItem == carcassShapeID)
                {
                    m_comboBoxCarcaseShapes.SelectedItem = item;
                    break;
                }
            }
        }

        private void initCombinationObjects(IDMObject idmObject)
        {
            var combo = IDMCombinationFilters.GetCombinationObjectFilter(idmObject);
            foreach (IDMCombinationObjectFilter item in m_comboBoxObjectDestinadion.Items)
            {
                if (item == combo)
                {
                    m_comboBoxObjectDestinadion.SelectedItem = item;
                    break;
                }
            }
        }

        private void initCarcaseShape()
        {
            m_comboBoxCarcaseShapes.BeginUpdate();
            m_comboBoxCarcaseShapes.Items.Clear();

            List<CarcaseShapeEntry> allbaseShapeItems = new List<CarcaseShapeEntry>();

            // The list order is: the two placeholder entries first, then the template shapes, then
            // the "Unknown" entry last. The placeholder Number values are the sentinels tested
            // throughout this class.
            CarcaseShapeEntry noneShape = new CarcaseShapeEntry() { Number = CarcaseShapeEntry.PlaceholderNumber, Name = "Without Carcass Shape" };
            allbaseShapeItems.Add(noneShape);
            CarcaseShapeEntry notSupportedShape = new CarcaseShapeEntry() { Number = CarcaseShapeEntry.SecondPlaceholderNumber, Name = "Not Supported Carcass Shape" };
            allbaseShapeItems.Add(notSupportedShape);
            allbaseShapeItems.AddRange(KitchenTemplateManager.GetCarcaseShapeEntries());

            CarcaseShapeEntry unknownShape = new CarcaseShapeEntry() { Number = CarcaseShapeEntry.EmptyNumber, Name = "Unknown Carcass Shape" };
            allbaseShapeItems.Add(unknownShape);

            foreach (var item in allbaseShapeItems)
            {
                m_comboBoxCarcaseShapes.Items.Add(item);
            }
            m_comboBoxCarcaseShapes.EndUpdate();
        }

        private void initComboCarcaseShapeByBaseType(IDMTypeKeys baseType)
        {
            m_comboBoxObjectDestinadion.BeginUpdate();
            m_comboBoxObjectDestinadion.Items.Clear();

            var objFilters = IDMCombinationFilters.GetObjectFilters(baseType);

            if (objFilters != null)
            {
                foreach (var item in objFilters)
                {
                    m_comboBoxObjectDestinadion.Items.Add(item);
                }
            }

            m_comboBoxObjectDestinadion.EndUpdate();
        }

        #endregion

        #region Events


        private void m_comboBoxBaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitializingControls)
            {
                return;
            }

            var selectedCombo = m_comboBoxBaseType.SelectedItem as TypeKeyEntry;
            if (selectedCombo != null)
            {
                try
                {
                    // The combination list is rebuilt for the new base type. Its handler must not
                    // fire while items are cleared and reselected.
                    InitializingControls = true;
                    CurrIDMObject.TypeKey.TK_TYPE = (uint)selectedCombo.BaseType;

                    initComboCarcaseShapeByBaseType(selectedCombo.BaseType);
                    initCombinationObjects(CurrIDMObject);
                }
                finally
                {
                    InitializingControls = false;
                }
            }

            ApplyChanges(false);
        }

        private void m_comboBoxCarcaseShapes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitializingControls)
            {
                return;
            }

            var combo = m_comboBoxCarcaseShapes.SelectedItem as CarcaseShapeEntry;

            if (combo != null)
            {
                if (combo.Number != CarcaseShapeEntry.SecondPlaceholderNumber)
                {
                    if (combo.Number == CarcaseShapeEntry.PlaceholderNumber)
                    {
                        CurrIDMObject.BasicProfile = null;
                    }
                    else
                    if (CurrIDMObject.BasicProfile == null)
                    {
                        CurrIDMObject.BasicProfile = new IDMBasicProfile(combo.Number);
                    }
                }
                if (CurrIDMObject.BasicProfile != null && combo.Number != CarcaseShapeEntry.SecondPlaceholderNumber)
                {
                    CurrIDMObject.BasicProfile.SetCarcaseBasicShapeID(combo.Number);
                }
                initCombinationObjects(CurrIDMObject);
            }

            // Passing true forces init3DViewer to rebuild the profile from the template for the
            // newly chosen shape, even if the IDs already match.
            ApplyChanges(true);
        }

        private void m_comboBoxObjectDestinadion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitializingControls)
            {
                return;
            }

            var combo = m_comboBoxObjectDestinadion.SelectedItem as IDMCombinationObjectFilter;

            if (combo != null)
            {
                if (combo.FrontAppearance.HasValue)
                {
                    // The flag makes the appearance handler ignore this programmatic selection.
                    // The combination handler then writes the type key itself through
                    // ApplyChanges.
                    m_InstallationRecess = true;
                    setFrontAppearanceType(combo.FrontAppearance.Value);
                    m_InstallationRecess = false;
                }
                if (combo.TypeKeyClasses != null && combo.TypeKeyClasses.Count == 1)
                {
                    // The same mechanism applies to the class combo. Its handler would otherwise
                    // rewrite TK_CLASS and reselect the combination while this handler is still
                    // running.
                    m_anotherEquipment = true;
                    setTypeClass(combo.TypeKeyClasses.FirstOrDefault());
                    m_anotherEquipment = false;
                }
                if (combo.CarcaseBasicShapeIDs != null && combo.CarcaseBasicShapeIDs.Count > 0)
                {
                    // Corner shapes are never replaced by the combination's default shape. For
                    // other shapes, the last allowed shape ID is selected with handlers
                    // suppressed, and init3DViewer then builds the profile for it.
                    if (CurrIDMObject.BasicProfile != null)
                    {
                        if (!IDMUtils.IsCornerCarcassShape(CurrIDMObject.BasicProfile.CarcaseBasicShapeID))
                        {
                            InitializingControls = true;
                            setCarcaseShapeIDFromIDMObject(combo.CarcaseBasicShapeIDs.LastOrDefault());
                            InitializingControls = false;
                        }
                    }
                }
            }

            ApplyChanges(false);
        }

        private void m_comboBoxTypeClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitializingControls)
            {
                return;
            }

            if (m_anotherEquipment)
            {
                //ova provjera je potrebna jer se poziva m_comboBoxTypeClass_SelectedIndexChanged prilikom
                //setKomboObjectDestinadion pri promjeni combo mObjectDestination
                return;
            }

            var combo = m_comboBoxTypeClass.SelectedItem as TypeKeyClassEntry;

            if (combo != null)
            {
                CurrIDMObject.TypeKey.TK_CLASS = (uint)combo.TypeKeyClass;
            }

            initCombinationObjects(CurrIDMObject);
            ApplyChanges(false);

        }

        private void m_comboBoxAppearanceTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InitializingControls)
            {
                return;
            }

            if (m_InstallationRecess)
            {
                return;
            }

            var combo = m_comboBoxAppearanceTypes.SelectedItem as FrontAppearanceEntry;

            if (combo != null)
            {
                CurrIDMObject.TypeKey.TK_FRONT_APPEARANCE = (uint)combo.AppearanceType;
            }

            initCombinationObjects(CurrIDMObject);
            ApplyChanges(false);

        }

        #region PropertyGrid Items Initialization

        private void initPanelSizes(IDMObject idmObject)
        {
            m_shapeParametersSizePannel.SuspendLayout();

            m_shapeParametersSizePannel.Controls.Clear();

            List<ShapeParameterEditor2> allItems = new List<ShapeParameterEditor2>();
            ShapeParameterEditor2 bSizeControl = null;
            ShapeParameterEditor2 tSizeControl = null;
            ShapeParameterEditor2 hSizeControl = null;

            // we get carcase shape paramaters 
            if (idmObject.BasicProfile != null)
            {
                // Shape IDs 20 and 27 are passed to every editor as the hasResolvedHo flag. The
                // editor decides what it does with it.
                var hasResolvedHo = idmObject.BasicProfile.CarcaseBasicShapeID == 20 || idmObject.BasicProfile.CarcaseBasicShapeID == 27;

                foreach (KeyValuePair<string, IDMProfileShapeParameter> item in idmObject.BasicProfile.ShapeParameters)
                {
                    if (item.Value.Name.EndsWith("_v"))
                    {
                        // we skip the line: Name.EndsWith("_v")
                        continue;
                    }

                    bool isEditable = true;

                    // we create the controls for size parameter
                    ShapeParameterEditor2 c = new ShapeParameterEditor2();

                    c.LoadParameter(item.Key, item.Value, isEditable, hasResolvedHo);

                    c.ApplySkin();

                    c.Tag = item.Key;
                    c.Width = this.Width;
                    c.Dock = DockStyle.Top;

                    // we register an eventhandling
                    c.ValueChanged += ParameterValueChanged;

                    if (item.Value.Name == "b")
                    {
                        bSizeControl = c;
                    }
                    // t is only promoted when at least one parameter was added before it, and h
                    // only when at least two were. A t or h that comes first keeps its natural
                    // place.
                    if (item.Value.Name == "t" && allItems.Count > 0)
                    {
                        tSizeControl = c;
                    }
                    if (item.Value.Name == "h" && allItems.Count > 1)
                    {
                        hSizeControl = c;
                    }
                    allItems.Add(c);
                }
            }

            if (hSizeControl != null)
            {
                allItems.Remove(hSizeControl);
                allItems.Insert(0, hSizeControl);
            }
            if (tSizeControl != null)
            {
                allItems.Remove(tSizeControl);
                allItems.Insert(0, tSizeControl);
            }
            if (bSizeControl != null)
            {
                allItems.Remove(bSizeControl);
                allItems.Insert(0, bSizeControl);
            }

            // Each b/t/h control was pulled to index 0 in the order h, t, b, giving b, t, h, rest.
            // The list is then reversed because docked-Top controls added later sit higher, so
            // after AddRange the panel shows b first, then t, then h, then the remaining
            // parameters in their dictionary order.
            allItems.Reverse();

            m_shapeParametersSizePannel.Controls.AddRange(allItems.ToArray());
            m_shapeParametersSizePannel.ResumeLayout();
        }

        private void ParameterValueChanged(string paramName, double newValue, bool recalculateShapeParameters)
        {
            // Only the profile value is updated and the host is notified. The editors are not
            // rebuilt, so the recalculate flag is not used here.
            CurrIDMObject.BasicProfile.SetShapeParameters(paramName, newValue, false);
            ObjectParametersChanged?.Invoke(this, CurrIDMObject);
        }
        #endregion

        private void m_buttonSelectEqipment_Click(object sender, EventArgs e)
        {
            ObjectEquipmentForm eqForm = new ObjectEquipmentForm();
            eqForm.SetDatabaseObject(CurrIDMObject);
            if (eqForm.ShowDialog() == DialogResult.OK)
            {
                List<EquipmentTypeEntry> eqItems = eqForm.GetEquipment();
                // The equipment list is replaced only when the dialog returns OK. Cancelling
                // leaves it unchanged and does not raise ObjectParametersChanged.
                CurrIDMObject.TypeKey.TK_EQUIPMENTS.Clear();
                foreach (var item in eqItems)
                {
                    var equipment = new IDMTkEquipment();
                    equipment.TK_EQUIPMENT_NO = (uint)item.EquipmentType;
                    equipment.SEQUENCE_NO = item.SEQUENCE_NO;
                    equipment.TK_INSTALLATION_RECESS = item.InstallationRecess;
                    CurrIDMObject.TypeKey.TK_EQUIPMENTS.Add(equipment);
                }

                setEquipmentText(CurrIDMObject);
                ObjectParametersChanged?.Invoke(this, CurrIDMObject);
            }
        }

        #endregion

        internal void CopyStateTo(IDMObject newObj)
        {
            // The type key and profile are assigned by reference, so later edits in this control
            // also show up on newObj.
            newObj.TypeKey = CurrIDMObject.TypeKey;
            newObj.BasicProfile = CurrIDMObject.BasicProfile;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_shapeParametersSizePannel = new System.Windows.Forms.Panel();
            this.m_pictureBoxShaepePreview = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxShapeTech = new System.Windows.Forms.PictureBox();
            this.m_comboBoxAppearanceTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_LabelApperiance = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_comboBoxCarcaseShapes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_comboBoxTypeClass = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_comboBoxObjectDestinadion = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_comboBoxBaseType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_typeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_frontAppearanceAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_typeClassAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxEquipment = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelEquipment = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_buttonSelectEqipment = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_panelTop = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxShaepePreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxShapeTech)).BeginInit();
            this.m_panelBottom.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_shapeParametersSizePannel
            // 
            this.m_shapeParametersSizePannel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_shapeParametersSizePannel.AutoScroll = true;
            this.m_shapeParametersSizePannel.Location = new System.Drawing.Point(48, 4);
            this.m_shapeParametersSizePannel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_shapeParametersSizePannel.Name = "m_shapeParametersSizePanel";
            this.m_shapeParametersSizePannel.Size = new System.Drawing.Size(481, 302);
            this.m_shapeParametersSizePannel.TabIndex = 156;
            // 
            // m_pictureBoxShaepePreview
            // 
            this.m_pictureBoxShaepePreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxShaepePreview.Location = new System.Drawing.Point(48, 250);
            this.m_pictureBoxShaepePreview.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_pictureBoxShaepePreview.Name = "m_pictureBoxShaepePreview";
            this.m_pictureBoxShaepePreview.Size = new System.Drawing.Size(158, 157);
            this.m_pictureBoxShaepePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxShaepePreview.TabIndex = 158;
            this.m_pictureBoxShaepePreview.TabStop = false;
            // 
            // m_pictureBoxShapeTech
            // 
            this.m_pictureBoxShapeTech.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_pictureBoxShapeTech.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxShapeTech.Location = new System.Drawing.Point(214, 250);
            this.m_pictureBoxShapeTech.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_pictureBoxShapeTech.Name = "m_pictureBoxShapeTech";
            this.m_pictureBoxShapeTech.Size = new System.Drawing.Size(316, 157);
            this.m_pictureBoxShapeTech.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxShapeTech.TabIndex = 159;
            this.m_pictureBoxShapeTech.TabStop = false;
            // 
            // m_comboBoxAppearanceTypes
            // 
            this.m_comboBoxAppearanceTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxAppearanceTypes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxAppearanceTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxAppearanceTypes.DrawText = true;
            this.m_comboBoxAppearanceTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxAppearanceTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxAppearanceTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_comboBoxAppearanceTypes.FormattingEnabled = true;
            this.m_comboBoxAppearanceTypes.ItemImageShift = 0;
            this.m_comboBoxAppearanceTypes.ItemTextShift = 0F;
            this.m_comboBoxAppearanceTypes.Location = new System.Drawing.Point(158, 88);
            this.m_comboBoxAppearanceTypes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_comboBoxAppearanceTypes.MaxDropDownItems = 30;
            this.m_comboBoxAppearanceTypes.Name = "m_comboBoxAppearanceTypes";
            this.m_comboBoxAppearanceTypes.Size = new System.Drawing.Size(374, 24);
            this.m_comboBoxAppearanceTypes.TabIndex = 162;
            this.m_comboBoxAppearanceTypes.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxAppearanceTypes_SelectedIndexChanged);
            // 
            // m_LabelApperiance
            // 
            this.m_LabelApperiance.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelApperiance.Location = new System.Drawing.Point(6, 87);
            this.m_LabelApperiance.Name = "m_LabelApperiance";
            this.m_LabelApperiance.Size = new System.Drawing.Size(144, 19);
            this.m_LabelApperiance.TabIndex = 161;
            this.m_LabelApperiance.Text = "Apperiance type";
            this.m_LabelApperiance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedLabel3.Location = new System.Drawing.Point(46, 228);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(134, 19);
            this.advancedLabel3.TabIndex = 160;
            this.advancedLabel3.Text = "Shape info:";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedLabel2.Location = new System.Drawing.Point(46, 430);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(134, 19);
            this.advancedLabel2.TabIndex = 157;
            this.advancedLabel2.Text = "Shape parameters:";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_comboBoxCarcaseShapes
            // 
            this.m_comboBoxCarcaseShapes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxCarcaseShapes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxCarcaseShapes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxCarcaseShapes.DrawText = true;
            this.m_comboBoxCarcaseShapes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxCarcaseShapes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxCarcaseShapes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_comboBoxCarcaseShapes.FormattingEnabled = true;
            this.m_comboBoxCarcaseShapes.ItemImageShift = 0;
            this.m_comboBoxCarcaseShapes.ItemTextShift = 0F;
            this.m_comboBoxCarcaseShapes.Location = new System.Drawing.Point(158, 150);
            this.m_comboBoxCarcaseShapes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_comboBoxCarcaseShapes.MaxDropDownItems = 30;
            this.m_comboBoxCarcaseShapes.Name = "m_comboBoxCarcaseShapes";
            this.m_comboBoxCarcaseShapes.Size = new System.Drawing.Size(374, 24);
            this.m_comboBoxCarcaseShapes.TabIndex = 155;
            this.m_comboBoxCarcaseShapes.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxCarcaseShapes_SelectedIndexChanged);
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(24, 149);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(126, 19);
            this.advancedLabel1.TabIndex = 154;
            this.advancedLabel1.Text = "Carcase shape ";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxTypeClass
            // 
            this.m_comboBoxTypeClass.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxTypeClass.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxTypeClass.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxTypeClass.DrawText = true;
            this.m_comboBoxTypeClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxTypeClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxTypeClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_comboBoxTypeClass.FormattingEnabled = true;
            this.m_comboBoxTypeClass.ItemImageShift = 0;
            this.m_comboBoxTypeClass.ItemTextShift = 0F;
            this.m_comboBoxTypeClass.Location = new System.Drawing.Point(158, 119);
            this.m_comboBoxTypeClass.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_comboBoxTypeClass.MaxDropDownItems = 30;
            this.m_comboBoxTypeClass.Name = "m_comboBoxTypeClass";
            this.m_comboBoxTypeClass.Size = new System.Drawing.Size(374, 24);
            this.m_comboBoxTypeClass.TabIndex = 153;
            this.m_comboBoxTypeClass.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxTypeClass_SelectedIndexChanged);
            // 
            // m_comboBoxObjectDestinadion
            // 
            this.m_comboBoxObjectDestinadion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxObjectDestinadion.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxObjectDestinadion.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxObjectDestinadion.DrawText = true;
            this.m_comboBoxObjectDestinadion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxObjectDestinadion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxObjectDestinadion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_comboBoxObjectDestinadion.FormattingEnabled = true;
            this.m_comboBoxObjectDestinadion.ItemImageShift = 0;
            this.m_comboBoxObjectDestinadion.ItemTextShift = 0F;
            this.m_comboBoxObjectDestinadion.Location = new System.Drawing.Point(158, 55);
            this.m_comboBoxObjectDestinadion.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_comboBoxObjectDestinadion.MaxDropDownItems = 30;
            this.m_comboBoxObjectDestinadion.Name = "m_comboBoxObjectDestinadion";
            this.m_comboBoxObjectDestinadion.Size = new System.Drawing.Size(374, 24);
            this.m_comboBoxObjectDestinadion.TabIndex = 152;
            this.m_comboBoxObjectDestinadion.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxObjectDestinadion_SelectedIndexChanged);
            // 
            // m_comboBoxBaseType
            // 
            this.m_comboBoxBaseType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_comboBoxBaseType.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxBaseType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxBaseType.DrawText = true;
            this.m_comboBoxBaseType.DropDownHeight = 900;
            this.m_comboBoxBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxBaseType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxBaseType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_comboBoxBaseType.FormattingEnabled = true;
            this.m_comboBoxBaseType.IntegralHeight = false;
            this.m_comboBoxBaseType.ItemImageShift = 0;
            this.m_comboBoxBaseType.ItemTextShift = 0F;
            this.m_comboBoxBaseType.Location = new System.Drawing.Point(158, 22);
            this.m_comboBoxBaseType.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_comboBoxBaseType.MaxDropDownItems = 100;
            this.m_comboBoxBaseType.Name = "m_comboBoxBaseType";
            this.m_comboBoxBaseType.Size = new System.Drawing.Size(374, 24);
            this.m_comboBoxBaseType.TabIndex = 151;
            this.m_comboBoxBaseType.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxBaseType_SelectedIndexChanged);
            // 
            // m_typeLabel
            // 
            this.m_typeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_typeLabel.Location = new System.Drawing.Point(22, 22);
            this.m_typeLabel.Name = "m_typeLabel";
            this.m_typeLabel.Size = new System.Drawing.Size(130, 19);
            this.m_typeLabel.TabIndex = 150;
            this.m_typeLabel.Text = "Base type";
            this.m_typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_frontAppearanceAdvancedLabel
            // 
            this.m_frontAppearanceAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_frontAppearanceAdvancedLabel.Location = new System.Drawing.Point(14, 54);
            this.m_frontAppearanceAdvancedLabel.Name = "m_frontAppearanceAdvancedLabel";
            this.m_frontAppearanceAdvancedLabel.Size = new System.Drawing.Size(138, 19);
            this.m_frontAppearanceAdvancedLabel.TabIndex = 148;
            this.m_frontAppearanceAdvancedLabel.Text = "Combination type";
            this.m_frontAppearanceAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_typeClassAdvancedLabel
            // 
            this.m_typeClassAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_typeClassAdvancedLabel.Location = new System.Drawing.Point(24, 120);
            this.m_typeClassAdvancedLabel.Name = "m_typeClassAdvancedLabel";
            this.m_typeClassAdvancedLabel.Size = new System.Drawing.Size(126, 19);
            this.m_typeClassAdvancedLabel.TabIndex = 149;
            this.m_typeClassAdvancedLabel.Text = "Type class";
            this.m_typeClassAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxEquipment
            // 
            this.m_textBoxEquipment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxEquipment.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_textBoxEquipment.DrawHover = true;
            this.m_textBoxEquipment.Location = new System.Drawing.Point(158, 182);
            this.m_textBoxEquipment.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.m_textBoxEquipment.MinimumSize = new System.Drawing.Size(50, 20);
            this.m_textBoxEquipment.Name = "m_textBoxEquipment";
            this.m_textBoxEquipment.ReadOnly = true;
            this.m_textBoxEquipment.Size = new System.Drawing.Size(338, 20);
            this.m_textBoxEquipment.TabIndex = 164;
            // 
            // m_LabelEquipment
            // 
            this.m_LabelEquipment.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelEquipment.Location = new System.Drawing.Point(24, 181);
            this.m_LabelEquipment.Name = "m_LabelEquipment";
            this.m_LabelEquipment.Size = new System.Drawing.Size(126, 19);
            this.m_LabelEquipment.TabIndex = 163;
            this.m_LabelEquipment.Text = "Equipment";
            this.m_LabelEquipment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonSelectEqipment
            // 
            this.m_buttonSelectEqipment.ActiveTextColor = false;
            this.m_buttonSelectEqipment.AdvancedMode = false;
            this.m_buttonSelectEqipment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonSelectEqipment.AutoCheck = false;
            this.m_buttonSelectEqipment.AutoScaleIcon = false;
            this.m_buttonSelectEqipment.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSelectEqipment.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSelectEqipment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSelectEqipment.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonSelectEqipment.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonSelectEqipment.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSelectEqipment.Checked = false;
            this.m_buttonSelectEqipment.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSelectEqipment.Description = "";
            this.m_buttonSelectEqipment.DisabledIcon = null;
            this.m_buttonSelectEqipment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.m_buttonSelectEqipment.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSelectEqipment.Icon = null;
            this.m_buttonSelectEqipment.IconMouseDown = null;
            this.m_buttonSelectEqipment.IconMouseOver = null;
            this.m_buttonSelectEqipment.Id = null;
            this.m_buttonSelectEqipment.IgnoreSkin = false;
            this.m_buttonSelectEqipment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSelectEqipment.Location = new System.Drawing.Point(501, 181);
            this.m_buttonSelectEqipment.Name = "m_buttonSelectEqipment";
            this.m_buttonSelectEqipment.OneLine = false;
            this.m_buttonSelectEqipment.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSelectEqipment.ShowDialogIndicator = false;
            this.m_buttonSelectEqipment.ShowMenuIndicator = false;
            this.m_buttonSelectEqipment.ShowSettingsIndicator = false;
            this.m_buttonSelectEqipment.Size = new System.Drawing.Size(28, 19);
            this.m_buttonSelectEqipment.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonSelectEqipment.TabIndex = 165;
            this.m_buttonSelectEqipment.Text = "...";
            this.m_buttonSelectEqipment.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSelectEqipment.TextAntiAlias = false;
            this.m_buttonSelectEqipment.TextOffset = 0;
            this.m_buttonSelectEqipment.UseOverline = false;
            this.m_buttonSelectEqipment.UseRightLine = false;
            this.m_buttonSelectEqipment.UseVisualStyleBackColor = false;
            this.m_buttonSelectEqipment.Click += new System.EventHandler(this.m_buttonSelectEqipment_Click);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_shapeParametersSizePannel);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 455);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(556, 308);
            this.m_panelBottom.TabIndex = 166;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_typeLabel);
            this.m_panelTop.Controls.Add(this.advancedLabel2);
            this.m_panelTop.Controls.Add(this.m_comboBoxBaseType);
            this.m_panelTop.Controls.Add(this.m_pictureBoxShaepePreview);
            this.m_panelTop.Controls.Add(this.m_buttonSelectEqipment);
            this.m_panelTop.Controls.Add(this.m_comboBoxCarcaseShapes);
            this.m_panelTop.Controls.Add(this.m_typeClassAdvancedLabel);
            this.m_panelTop.Controls.Add(this.m_pictureBoxShapeTech);
            this.m_panelTop.Controls.Add(this.m_textBoxEquipment);
            this.m_panelTop.Controls.Add(this.advancedLabel1);
            this.m_panelTop.Controls.Add(this.m_frontAppearanceAdvancedLabel);
            this.m_panelTop.Controls.Add(this.advancedLabel3);
            this.m_panelTop.Controls.Add(this.m_LabelEquipment);
            this.m_panelTop.Controls.Add(this.m_comboBoxTypeClass);
            this.m_panelTop.Controls.Add(this.m_LabelApperiance);
            this.m_panelTop.Controls.Add(this.m_comboBoxAppearanceTypes);
            this.m_panelTop.Controls.Add(this.m_comboBoxObjectDestinadion);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(556, 455);
            this.m_panelTop.TabIndex = 166;
            // 
            // CarcasePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "IDMObjectCarcasePropertiesControl";
            this.Size = new System.Drawing.Size(556, 763);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxShaepePreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxShapeTech)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel m_shapeParametersSizePannel;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxCarcaseShapes;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxTypeClass;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxObjectDestinadion;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxBaseType;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_typeLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_frontAppearanceAdvancedLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_typeClassAdvancedLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
        private System.Windows.Forms.PictureBox m_pictureBoxShaepePreview;
        private System.Windows.Forms.PictureBox m_pictureBoxShapeTech;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxAppearanceTypes;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelApperiance;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxEquipment;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelEquipment;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSelectEqipment;
        private System.Windows.Forms.Panel m_panelBottom;
        private System.Windows.Forms.Panel m_panelTop;
    }
}
