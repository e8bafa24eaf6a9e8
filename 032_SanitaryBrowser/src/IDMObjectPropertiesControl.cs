/*
 * Shows an IDM object's properties, mostly read-only, and lets the user change its handing,
 * worktop connection type, generated-part flags and shape parameters. ShowObject fills the text
 * boxes, rebuilds the size panel with one ShapeParameterEditor per visible parameter, and sets the
 * handing buttons and the connection combo box. User changes are not written to the object here;
 * they are passed out through the ShapeParameterChanged, LeftRightHandleTypeChanged,
 * WorktopConnectionTypeChanged and GeneratedPartsChanged events. The one write to the model is in
 * ShowObject, which may store the database default connection type on the carcase. The
 * m_updatingCheckBoxes flag keeps ShowObject's own checkbox assignments from raising
 * GeneratedPartsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Util;

using MiroTo;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;


namespace SanitaryBrowser
{
    /// <summary>
    /// Control for viewing and editing basic IDM object data
    /// </summary>
    public partial class IdmObjectPropertiesControl : UserControl
    {
        /// <summary>
        /// Signature of ShapeParameterChanged; the arguments are passed through unchanged from a
        /// ShapeParameterEditor's ValueChanged.
        /// </summary>
        public delegate void ShapeParameterChangedHandler(string parameterID, double value, bool customModified);

        /// <summary>
        /// True only while ShowObject assigns the four generated-part checkboxes, so
        /// OnGeneratedPartsCheckedChanged ignores those assignments and reports only changes made
        /// by the user.
        /// </summary>
        private bool m_updatingCheckBoxes = false;

        internal void ApplySkin()
        {
            // Passes an empty type list to the skin's hierarchy walk so the current skin is
            // applied to this control and its children.
            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new System.Collections.Generic.List<Type>());
        }

        public IdmObjectPropertiesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills list of connection types
        /// </summary>
        public void ReloadConnectionTypes()
        {
            // Delegates to PopulateConnectionTypes, so it does nothing once the combo box already
            // holds items.
            PopulateConnectionTypes();
        }

        /// <summary>
        /// Fills list of connection types
        /// </summary>
        public void PopulateConnectionTypes()
        {
            // Don't need to fill combobox again
            if (m_connectionTypeComboBox.Items.Count > 0)
            {
                // Because of this return the three items are added only once;
                // SetConnectionTypeVisible later inserts or removes the NONE entry on top of them.
                return;
            }

            m_connectionTypeComboBox.Items.Clear();
            // BeginUpdate and EndUpdate suppress repainting while the items are added.
            m_connectionTypeComboBox.BeginUpdate();

            // The items are the FrameworkStrings values themselves, and ShowObject and
            // OnConnectionTypeSelectedIndexChanged match SelectedItem against these same values,
            // so any rename must happen in all three places.
            m_connectionTypeComboBox.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_LEFT);
            m_connectionTypeComboBox.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_RIGHT);
            m_connectionTypeComboBox.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_DIAGONAL);

            m_connectionTypeComboBox.EndUpdate();
        }

        public void SetPrice(double price)
        {
            // Uses default current-culture formatting, so 12.5 shows as "12,5" under a
            // comma-decimal culture.
            m_TextBoxPrice.Text = price.ToString();
        }

        /// <summary>
        /// Shows properties of given object
        /// </summary>
        internal void ShowObject(IDMObject selectedObject)
        {
            m_textBoxOrderNumber.ReadOnly = true;
            // selectedObject and its TypeKey are dereferenced without checks, so callers must pass
            // a non-null object.
            m_textBoxOrderNumber.Text = selectedObject.OrderNumber;

            string desc = selectedObject.Description;
            if (!string.IsNullOrEmpty(desc))
            {
                // HTML line breaks become newlines for the RichTextBox; a null or empty
                // description is shown as is.
                desc = desc.Replace("<br>", "\n");
            }
            m_textBoxDescription.Text = desc;

            m_textBoxName.Text = selectedObject.Name;

            // The price is recalculated from the object on every call; SetPrice can overwrite it
            // afterwards.
            m_TextBoxPrice.Text = selectedObject.CalculatePrice().ToString();

            m_frontAppearanceAdvancedTextBox.Text = IDMStringHelper.GetFrontAppearanceName(selectedObject.TypeKey.TK_FRONT_APPEARANCE);

            string equipment = "";
            foreach (IDMEquipmentTypes type in selectedObject.EquipmentTypes)
            {
                // Every name gets a trailing "; ", so two types give "A; B; " and no types give an
                // empty box; the installation loop below builds its text the same way.
                equipment += IDMStringHelper.GetEquipmentKeyName(type) + "; ";
            }
            m_equipmentAdvancedTextBox.Text = equipment;

            string installation = "";
            foreach (IDMInstallationInformationKey infoKey in selectedObject.InstallationInformationKeys)
            {
                installation += IDMStringHelper.GetInstallationInformationKeyName(infoKey) + "; ";
            }
            m_installationTextBox.Text = installation;

            m_typeClassAdvancedTextBox.Text = IDMStringHelper.GetTypeKeyClass(selectedObject.TypeKeyClass);

            // TK_SHAPE and TK_MATERIAL are cast to their enum types before the name lookup.
            m_shapeTextBox.Text = IDMStringHelper.GetShapeKeyName((IDMShapeKeys)selectedObject.TypeKey.TK_SHAPE);

            m_materialTextBox.Text = IDMStringHelper.GetMaterialKeyName((IDMMaterialKeys)selectedObject.TypeKey.TK_MATERIAL);

            // The as cast yields null when CATALOG_PAGE is not a string, which leaves the box
            // empty.
            m_catalogPageTextBox.Text = selectedObject.CATALOG_PAGE as string;

            m_typeTextBox.Text = IDMDbBuilder.GetTypeKeyName(selectedObject.TypeKey.TK_TYPE);

            // Checkboxes
            this.m_updatingCheckBoxes = true;
            m_checkBoxGenerateWorktop.Checked = selectedObject.GenerateWorktop;
            m_checkBoxGeneratePlinth.Checked = selectedObject.GeneratePlinth;
            m_checkBoxGenerateRecessElement.Checked = selectedObject.GenerateRecessElements;
            m_checkBoxGenerateCeilingFiller.Checked = selectedObject.GenerateCeilingFiller;
            this.m_updatingCheckBoxes = false;

            // Size params
            foreach (Control ctrl in m_sizePanel.Controls.Cast<Control>().ToList())
            {
                // Disposing a child removes it from m_sizePanel.Controls, which is why the loop
                // runs over a copied list; this also drops the previous editors and their
                // ValueChanged subscriptions before new ones are built.
                ctrl.Dispose();
            }
            m_sizePanel.Controls.Clear();
            List<Control> sizeControls = new List<Control>();
            ShapeParameterEditor parameterB = null;
            ShapeParameterEditor parameterT = null;
            ShapeParameterEditor parameterH = null;
            if (selectedObject.BasicProfile != null)
            {
                // Shape IDs 20 and 27 make every editor receive hasRelatedToTop as true.
                bool hasRelatedToTop = selectedObject.BasicProfile.CarcaseBasicShapeID == 20 || selectedObject.BasicProfile.CarcaseBasicShapeID == 27; // L-Shape 1 shape Corner cabinet 20, Base corner cabinet rectangular 27
                foreach (KeyValuePair<string, IDMProfileShapeParameter> prop in selectedObject.BasicProfile.ShapeParameters)
                {
                    if (!this.IsParameterHidden(prop.Value, selectedObject))
                    {
                        bool hasOffset = true;
                        // One editor for each visible parameter, tagged with its key, docked to
                        // the top at this control's width, and wired to
                        // OnShapeParameterValueChanged.
                        ShapeParameterEditor param = new ShapeParameterEditor();
                        param.UpdateParameter(prop.Key, prop.Value, hasOffset, hasRelatedToTop);
                        param.ApplySkin();
                        param.Tag = prop.Key;
                        param.Width = this.Width;
                        param.Dock = DockStyle.Top;
                        param.ValueChanged += new ShapeParameterEditor.ValueChangedHandler(OnShapeParameterValueChanged);
                        if (prop.Value.Name == "b")
                        {
                            parameterB = param;
                        }
                        // t is remembered only if at least one visible editor came before it, and
                        // h only if at least two did; otherwise they keep their place in the list.
                        if (prop.Value.Name == "t" && sizeControls.Count > 0)
                        {
                            parameterT = param;
                        }
                        if (prop.Value.Name == "h" && sizeControls.Count > 1)
                        {
                            parameterH = param;
                        }
                        sizeControls.Add(param);
                    }
                }
            }

            // B and T used when carcase shape has offsets to those top corners
            // Shift them below H param, because it bigger and probably is more useful
            if (parameterH != null)
            {
                // Each Remove followed by Insert(0) moves an editor to the front, and doing H,
                // then T, then B leaves the order B, T, H, followed by the rest in their original
                // order.
                sizeControls.Remove(parameterH);
                sizeControls.Insert(0, parameterH);
            }
            if (parameterT != null)
            {
                sizeControls.Remove(parameterT);
                sizeControls.Insert(0, parameterT);
            }
            if (parameterB != null)
            {
                sizeControls.Remove(parameterB);
                sizeControls.Insert(0, parameterB);
            }

            // reverse order
            sizeControls.Reverse();
            // Top-docked controls lay out from the end of the collection, so after the reversal
            // the last one added, B, ends up at the top and the editors appear as B, T, H, then
            // the rest.
            m_sizePanel.Controls.AddRange(sizeControls.ToArray());

            // Left right handling type
            if (selectedObject.LeftRightHandingType == IDMLeftRightHandingTypes.Right)
            {
                // Only Right shows the right button checked; every other value, including
                // undefined ones, shows Left.
                m_buttonLeft.Checked = false;
                m_buttonRight.Checked = true;
            }
            else
            {
                m_buttonLeft.Checked = true;
                m_buttonRight.Checked = false;
            }

            // Worktop connection
            // Use the parent as carcase if there is one
            IDMObject carcase = selectedObject.Parent != null ? selectedObject.Parent : selectedObject;

            // The connection type is read from the parent when there is one, so a child shows its
            // carcase's setting.
            IDMWorktopConnectionTypes workConnectionType = carcase.WorktopConnectionType;

            if (IDMWorktopObject.SupportsConnection(selectedObject))
            {
                // Load connection style parameter from database for worktops which do not have it
                if (workConnectionType == IDMWorktopConnectionTypes.none)
                {
                    // Writes the database default onto the carcase model itself, not only the UI,
                    // when the selected object supports connections and has none.
                    carcase.WorktopConnectionType = IDMDatabaseBuilder.Instance.WorktopConnectionType;
                }
            }

            // Show drop down worktop connection
            SetConnectionTypeVisible(selectedObject.TypeKey.TK_TYPE == 17 && IDMWorktopObject.SupportsConnection(carcase));

            if (m_connectionTypeComboBox.Items.Count == 0)
            {
                this.PopulateConnectionTypes();
            }

            // set combobox connection types
            if (carcase.WorktopConnectionType == IDMWorktopConnectionTypes.leftConnection)
            {
                // Changing the selection here raises SelectedIndexChanged, so
                // WorktopConnectionTypeChanged can fire during ShowObject.
                m_connectionTypeComboBox.SelectedItem = FrameworkStrings.WORKTOP_CONNECTION_LEFT;
            }
            else if (carcase.WorktopConnectionType == IDMWorktopConnectionTypes.rightConnection)
            {
                m_connectionTypeComboBox.SelectedItem = FrameworkStrings.WORKTOP_CONNECTION_RIGHT;
            }
            else if (carcase.WorktopConnectionType == IDMWorktopConnectionTypes.diagonalConnection)
            {
                m_connectionTypeComboBox.SelectedItem = FrameworkStrings.WORKTOP_CONNECTION_DIAGONAL;
            }
            else
            {
                m_connectionTypeComboBox.SelectedItem = FrameworkStrings.NONE;
            }
        }

        /// <summary>
        /// Should hide the size parameter in the UI
        /// </summary>
        private bool IsParameterHidden(IDMProfileShapeParameter para, IDMObject selectedObject)
        {
            // Hide extended uv and non-uniform parameters from possible worktops
            if (IDMProfileShapeParameter.IsVirtual(para.Name) && selectedObject.BaseType == IDMTypeKeys.worktop)
            {
                // h stays 0 when the profile has no "h" parameter, which counts as below the
                // height limit.
                double h = 0;
                if (selectedObject.BasicProfile.ShapeParameters.ContainsKey("h"))
                {
                    h = selectedObject.BasicProfile.ShapeParameters["h"].Value;
                }
                // Virtual parameters are hidden on worktops only when there is no equipment and h
                // is below BaseCabinetWorktopMaxHeight; this test runs before the developer-mode
                // check, so developers don't see them either.
                if (selectedObject.EquipmentTypes.Count == 0 && h < IDMCarcaseBasicShape.BaseCabinetWorktopMaxHeight)
                {
                    return true;
                }
            }

            // Developer can work with this variable
            // If Developer mode is off. Only size properties are displayed
            if (PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                // In developer mode every parameter that passes the worktop test above is shown.
                return false;
            }

            if (para.From != null && para.To != null && para.StepSize != null) // size param
            {
                // A parameter with From, To and StepSize all set counts as a size parameter and is
                // shown.
                return false;
            }

            if (para.Name == "b" || para.Name == "h" || para.Name == "t")
            {
                // b, h and t are always shown; the shape-specific cases follow, and anything that
                // matches none of them is hidden.
                return false;
            }
            // L-Shape 1 20, base corner cabinet 24, base corner cabinet rectangular 27
            if (selectedObject.BasicProfile.CarcaseBasicShapeID == 20 || selectedObject.BasicProfile.CarcaseBasicShapeID == 24 || selectedObject.BasicProfile.CarcaseBasicShapeID == 27)
            {
                if (para.Name == "b1" || para.Name == "t1")
                {
                    return false;
                }
            }

            // Base corner cabinet
            if (selectedObject.BasicProfile.CarcaseBasicShapeID == 24 && para.Name == "a")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Triggers when shape property changed
        /// </summary>
        public event IdmObjectPropertiesControl.ShapeParameterChangedHandler ShapeParameterChanged;

        /// <summary>
        /// Called when value changed inside Property panel
        /// </summary>
        private void OnShapeParameterValueChanged(string parameterID, double value, bool customModified)
        {
            // Forwards the editor's arguments unchanged; nothing happens when there is no
            // subscriber.
            this.ShapeParameterChanged?.Invoke(parameterID, value, customModified);
        }

        /// <summary>
        /// Event to be triggered when left/right handing type changes by UI
        /// </summary>
        public event EventHandler<IDMLeftRightHandingTypes> LeftRightHandleTypeChanged;
        // Left hand type button
        private void OnLeftButtonClick(object sender, EventArgs e)
        {
            // Update radio buttons
            m_buttonLeft.Checked = true;
            // The designer sets AutoCheck to false on both buttons, so each click handler sets
            // both checked states itself before raising the event.
            m_buttonRight.Checked = false;

            // Trigger event
            LeftRightHandleTypeChanged?.Invoke(this, IDMLeftRightHandingTypes.Left);
        }

        // Right hand type button
        private void OnRightButtonClick(object sender, EventArgs e)
        {
            // Update radio buttons
            m_buttonLeft.Checked = false;
            m_buttonRight.Checked = true;

            // Trigger event
            LeftRightHandleTypeChanged?.Invoke(this, IDMLeftRightHandingTypes.Right);
        }

        private void OnButtonsPanelSizeChanged(object sender, EventArgs e)
        {
            // The right button is docked right and the left one fills the rest, so a width of 441
            // gives 220 to the right button and 221 to the left.
            m_buttonRight.Width = m_buttonsPanel.Width / 2;
        }

        /// <summary>
        /// Worktop connection type
        /// </summary>
        private void SetConnectionTypeVisible(bool isVisible)
        {
            // The hidden combo box gets NONE at index 0 and the visible one loses it, so a visible
            // combo box offers only left, right and diagonal.
            m_connectionTypeComboBox.Visible = isVisible;

            if (isVisible)
            {
                if (m_connectionTypeComboBox.Items.Contains(FrameworkStrings.NONE))
                {
                    m_connectionTypeComboBox.Items.Remove(FrameworkStrings.NONE);
                }
            }
            else
            {
                if (!m_connectionTypeComboBox.Items.Contains(FrameworkStrings.NONE))
                {
                    m_connectionTypeComboBox.Items.Insert(0, FrameworkStrings.NONE);
                }
            }
            m_connectionTypeLabel.Visible = isVisible;
            if (isVisible)
            {
                // When shown, the top panel ends 5 DPI-scaled pixels below the combo box; when
                // hidden, it is cut at the combo box's top so that row is clipped away.
                m_topPanel.Height = m_connectionTypeComboBox.Bottom + DpiCompensateHelper.CompensateDpi(5);
            }
            else
            {
                m_topPanel.Height = m_connectionTypeComboBox.Top;
            }
        }

        /// <summary>
        /// Worktop connection type is changed
        /// </summary>
        private void OnConnectionTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection other than the three connection items, such as NONE or no selection,
            // reports none.
            IDMWorktopConnectionTypes selectedType = IDMWorktopConnectionTypes.none; // default should be

            // SelectedItem is typed object, so == compares references and matches only when the
            // item is the same instance as the FrameworkStrings value.
            if (m_connectionTypeComboBox.SelectedItem == FrameworkStrings.WORKTOP_CONNECTION_LEFT)
            {
                selectedType = IDMWorktopConnectionTypes.leftConnection;
            }
            else if (m_connectionTypeComboBox.SelectedItem == FrameworkStrings.WORKTOP_CONNECTION_RIGHT)
            {
                selectedType = IDMWorktopConnectionTypes.rightConnection;
            }
            else if (m_connectionTypeComboBox.SelectedItem == FrameworkStrings.WORKTOP_CONNECTION_DIAGONAL)
            {
                selectedType = IDMWorktopConnectionTypes.diagonalConnection;
            }

            this.WorktopConnectionTypeChanged?.Invoke(this, selectedType);
        }

        /// <summary>
        /// Event to be triggered when connection type changes by UI
        /// </summary>
        public event EventHandler<IDMWorktopConnectionTypes> WorktopConnectionTypeChanged;

        public event EventHandler GeneratedPartsChanged;

        private void OnGeneratedPartsCheckedChanged(object sender, EventArgs e)
        {
            if (this.m_updatingCheckBoxes)
            {
                return;
            }
            // The sender is the changed checkbox; subscribers read the Generates properties for
            // the new state.
            this.GeneratedPartsChanged?.Invoke(sender, new EventArgs());
        }

        public bool GeneratesWorktop
        {
            get
            {
                // These properties reflect the checkboxes, which the designer starts as checked
                // until ShowObject assigns them.
                return m_checkBoxGenerateWorktop.Checked;
            }
        }

        public bool GeneratesPlinth
        {
            get
            {
                return m_checkBoxGeneratePlinth.Checked;
            }
        }

        public bool GeneratesRecessElements
        {
            get
            {
                return m_checkBoxGenerateRecessElement.Checked;
            }
        }

        public bool GeneratesCeilingFiller
        {
            get
            {
                return m_checkBoxGenerateCeilingFiller.Checked;
            }
        }
    }
}
