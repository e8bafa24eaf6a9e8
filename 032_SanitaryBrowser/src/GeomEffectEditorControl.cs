/*
 * Lets a user attach, remove, copy, paste and tune hair effects on the selected object parts of an
 * EditableSaniObject, and previews the selection in an embedded 3D viewer. Callers must call
 * InitializeViewport once to create the viewer, then LoadObject for each object, then SelectParts
 * or SelectPartsForObject for the picked parts. Selection changes and the add, remove and paste
 * actions end in UpdateButtonStates, which enables controls according to whether the selected
 * parts share one effect. Add, remove, paste and property-grid edits raise EffectChanged.
 * m_effects holds effects created here, and the object's RemovedSaniEffects collects effects
 * detached from parts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public partial class GeomEffectEditorControl : UserControl
    {
        #region Controls
        private IContainer components;
        private Splitter m_splitterTop;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxProperties;
        private PropertyGrid m_propertyGrid;
        private Panel m_panelMain;
        private Panel m_panelButtons;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRemoveLight;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddEffect;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelInfo;
        private Panel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_pasteButton;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_copyButton;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_editButton;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_exportButton;
        #endregion Controls

        #region Fields
        /// <summary>
        /// Created by CreateViewer and null until then; SetupViewport and ShowObject dereference
        /// it, so LoadObject, ResetEditor and SelectParts all depend on InitializeViewport having
        /// run.
        /// </summary>
        private ObjectViewer.IObject3DViewer m_objectViewer;
        #endregion Fields

        #region Delegates
        public delegate void EffectChangedHandler(EditableSaniObject editableSaniObject);
        #endregion Delegates

        #region Events
        /// <summary>
        /// Raised with the current EditableSaniObject after add, remove, paste and property-grid
        /// edits; copy, edit and export do not raise it.
        /// </summary>
        public event EffectChangedHandler EffectChanged;
        #endregion Events

        #region Constructors
        /// <summary>
        /// A failure while loading icons is reported instead of thrown, so the control still
        /// constructs; the skin subscription reloads the icons whenever the theme changes.
        /// </summary>
        public GeomEffectEditorControl()
        {
            InitializeComponent();
            try
            {
                UpdateIcons();
            }
            catch (Exception e)
            {
                ErrorManager.Report("GeomEffectEditorControl::Constructor", "", e, "", true);
            }
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set by LoadObject and cleared by ResetEditor; SelectPartsForObject,
        /// CountPartsWithEffect, IsEffectUsed and RemoveEffects dereference it, so a selection
        /// needs a loaded object.
        /// </summary>
        private EditableSaniObject EditableSaniObject { get; set; }

        private ObjectPart SelectedObjectPart { get; set; }

        /// <summary>
        /// The caller's list is stored by reference; null and empty both mean nothing is selected.
        /// </summary>
        private List<ObjectPart> SelectedObjectParts { get; set; }

        #endregion Properties

        #region Public Methods

        public void InitializeViewport()
        {
            CreateViewer();
        }
        #endregion Public Methods

        #region Private Methods

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        /// <summary>
        /// Each icon is fetched at size 24 from the current skin.
        /// </summary>
        private void UpdateIcons()
        {
            m_buttonRemoveLight.Icon = Get.SkinManager.GetIconById("Main\\Delete.ico", 24);
            m_buttonAddEffect.Icon = Get.SkinManager.GetIconById("Main\\AddItem24.ico", 24);
            m_copyButton.Icon = Get.SkinManager.GetIconById("Main\\Copy_24.ico", 24);
            m_pasteButton.Icon = Get.SkinManager.GetIconById("Main\\Paste_24.ico", 24);
            m_editButton.Icon = Get.SkinManager.GetIconById("Main\\Edit.ico", 24);
        }
        private void CreateViewer()
        {
            // Must run before SetupViewport and ShowObject, which cast m_objectViewer to the viewer
            // interface; InitializeViewport has to be called before LoadObject.
            m_objectViewer = new ObjectViewer.Object3DViewerControl(true);
            m_panelTop.Controls.Add((Control)m_objectViewer);
            ((Control)m_objectViewer).Dock = DockStyle.Fill;
        }
        private void SetupViewport()
        {
            ((Control)m_objectViewer).BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ((ObjectViewer.IObject3DViewer)m_objectViewer).Reset((float)Math.PI * 0.125f, (float)Math.PI * -0.125f, 650f);
        }
        /// <summary>
        /// The hint label is visible only while no object is previewed, and its background matches
        /// the viewer so it blends in.
        /// </summary>
        private void ShowObject(Object3D object3D)
        {
            m_labelInfo.Visible = (object3D == null);
            m_labelInfo.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ((ObjectViewer.IObject3DViewer)m_objectViewer).ShowObject(object3D);
        }
        /// <summary>
        /// Does not refresh the buttons; LoadObject calls UpdateButtonStates afterwards.
        /// </summary>
        public void ResetEditor()
        {
            ClearSelection();
            EditableSaniObject = null;
        }
        /// <summary>
        /// Clears m_effects in place, so a list obtained earlier through HairEffects empties too.
        /// </summary>
        private void ClearSelection()
        {
            m_effects.Clear();
            SelectedObjectParts = null;
            m_propertyGrid.SelectedObject = null;
            ShowObject(null);
        }
        /// <summary>
        /// Because ResetEditor has just cleared the selection, UpdateButtonStates returns early
        /// here and leaves every action disabled until parts are selected.
        /// </summary>
        public void LoadObject(EditableSaniObject editableSaniObject)
        {
            ResetEditor();
            EditableSaniObject = editableSaniObject;
            SetupViewport();
            UpdateButtonStates();
        }
        /// <summary>
        /// Starts with every action off and then switches some on in stages: no selection enables
        /// nothing; a selection where no part has an effect enables Add, and Paste if something was
        /// copied; any effect enables Remove; a uniform effect enables Copy and the grid; a uniform
        /// effect that other unselected parts also carry trades the grid for Edit.
        /// </summary>
        public void UpdateButtonStates()
        {
            m_pasteButton.Enabled = false;
            m_copyButton.Enabled = false;
            m_editButton.Enabled = false;
            m_exportButton.Visible = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            m_buttonAddEffect.Enabled = false;
            m_buttonRemoveLight.Enabled = false;
            m_groupBoxProperties.Enabled = false;

            if (SelectedObjectParts == null || SelectedObjectParts.Count == 0)
            {
                return;
            }
            // Null means no selected part has an effect.
            if (GetFirstEffect(SelectedObjectParts) == null)
            {
                // add only
                m_buttonAddEffect.Enabled = true;
                m_pasteButton.Enabled = (m_copiedEffect != null);
                return;
            }

            // Compares every selected part with the first one; a missing effect on either side
            // counts as a difference. Example: parts A(e1) and B(no effect) give differs = true,
            // so only Remove stays enabled.
            bool differs = false;
            if (SelectedObjectParts.Count > 1)
            {
                for (int i = 1; i < SelectedObjectParts.Count; i++)
                {
                    if (SelectedObjectParts[0].SaniEffect == null || SelectedObjectParts[i].SaniEffect == null)
                    {
                        differs = true;
                        break;
                    }
                    if (!IsSameEffect(SelectedObjectParts[0].SaniEffect, SelectedObjectParts[i].SaniEffect))
                    {
                        differs = true;
                        break;
                    }
                }
            }
            // Remove is offered for mixed selections too, because RemoveEffects clears each part
            // on its own.
            m_buttonRemoveLight.Enabled = true;

            // all selected object parts have unified sani effect, so not required add, remove
            if (!differs)
            {
                m_copyButton.Enabled = true;
                m_groupBoxProperties.Enabled = true;
                if (m_exportButton.Visible && SelectedObjectParts.Count == 1)
                {
                    // Export applies only to a single part whose effect is a hair effect, which
                    // matches the cast in OnExportClick.
                    m_exportButton.Enabled = Equals(SaniEffectTypes.GeomHair, SelectedObjectParts[0]?.SaniEffect?.EffectType);
                }
            }

            // all selected parts have unified type sani effect, but not all object parts
            if (m_groupBoxProperties.Enabled)
            {
                SaniEffect selSaniEffect = SelectedObjectParts[0].SaniEffect;
                if (selSaniEffect == null)
                {
                    return;
                }
                // Counts over the whole object, not only the selection. Example: parts P1, P2 and
                // P3 share effect ID 7 and only P1 and P2 are selected; the count is 3 against 2,
                // so the grid is locked and Edit can widen the selection to all three.
                int effectsCount = CountPartsWithEffect(selSaniEffect);
                if (effectsCount != SelectedObjectParts.Count)
                {
                    m_groupBoxProperties.Enabled = false;
                    m_editButton.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Uses IsSameEffect, so effects with a nonzero ID match by ID and ID-0 effects match by
        /// reference.
        /// </summary>
        private int CountPartsWithEffect(SaniEffect effect)
        {
            int count = 0;
            foreach (ObjectPart op in EditableSaniObject.ObjectParts)
            {
                if (op.SaniEffect != null && IsSameEffect(effect, op.SaniEffect))
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// An EffectID of 0 (the ID given to effects made by add and paste) falls back to reference
        /// identity; otherwise IDs are compared. Example: two distinct ID-0 effects differ, while
        /// two objects both with ID 5 match. Only the first argument's ID decides which rule
        /// applies.
        /// </summary>
        private bool IsSameEffect(SaniEffect first, SaniEffect second)
        {
            if (first == null || second == null)
            {
                return false;
            }
            if (first.EffectID == 0)
            {
                if (first == second)
                {
                    return true;
                }
            }
            else
            {
                if (first.EffectID == second.EffectID)
                {
                    return true;
                }
            }
            return false;
        }
        public void SelectPartsForObject(Object3D object3D)
        {
            List<ObjectPart> parts = EditableSaniObject.GetOpjectPartsFromObject3D(object3D);
            SelectParts(parts);
        }
        /// <summary>
        /// The grid shows the parameters of the first effect found, and the preview shows a clone
        /// of a group built from the selected parts.
        /// </summary>
        public void SelectParts(List<ObjectPart> parts)
        {
            SelectedObjectParts = parts;
            if (parts != null && parts.Count > 0)
            {
                m_propertyGrid.SelectedObject = GetFirstEffect(SelectedObjectParts)?.Parameters;
                Object3D group = SanitaryGeometryBuilder.BuildObjectPartGroup(parts, false);
                Object3D copy = group.Clone();
                ShowObject(copy);
                // Button states are refreshed for every selection; an empty one also clears the
                // preview and the grid.
                UpdateButtonStates();
            }
            else
            {
                m_propertyGrid.SelectedObject = null;
                ShowObject(null);
                UpdateButtonStates();
            }
        }
        /// <summary>
        /// Returns the first non-null effect in list order, or null when none has one; the list
        /// itself must not be null.
        /// </summary>
        private SaniEffect GetFirstEffect(List<ObjectPart> parts)
        {
            foreach (ObjectPart op in parts)
            {
                if (op.SaniEffect != null)
                {
                    return op.SaniEffect;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list, not a copy: effects added or pasted here that have not been
        /// removed or reset.
        /// </summary>
        public List<SaniEffect> HairEffects
        {
            get
            {
                return m_effects;
            }
        }

        /// <summary>
        /// Creates one effect and gives the same instance to every selected part, so IsSameEffect
        /// (ID 0, reference compare) treats them as sharing it.
        /// </summary>
        private void AddHairEffect()
        {
            if (SelectedObjectParts == null)
            {
                return;
            }
            // hair effect
            SaniHairEffect effect = new SaniHairEffect(0, "Untitled hair", new GeomHairEffect());
            effect.GeomHairEffect.LengthBase = 15f;
            effect.GeomHairEffect.ThicknessBase = 0.2f;
            effect.GeomHairEffect.PerFace = 2500;
            effect.GeomHairEffect.PerArea = 0.2f;
            effect.GeomHairEffect.Bend = 0.2f;
            effect.GeomHairEffect.Distribution = 1;
            effect.GeomHairEffect.Taper = 0;
            effect.GeomHairEffect.GravityBase = 10;
            effect.GeomHairEffect.Scale = 1f;
            effect.GeomHairEffect.HairSides = 3;
            effect.GeomHairEffect.HairKnots = 8;

            m_effects.Add(effect);

            foreach (ObjectPart op in SelectedObjectParts)
            {
                op.SaniEffect = effect;
            }
        }
        /// <summary>
        /// Records each part's effect in RemovedSaniEffects only once. An effect leaves m_effects
        /// only when no part of the object references it any more, so an effect still used by
        /// unselected parts is kept.
        /// </summary>
        private void RemoveEffects()
        {
            if (SelectedObjectParts == null || SelectedObjectParts.Count == 0)
            {
                return;
            }
            // remove
            foreach (ObjectPart op in SelectedObjectParts)
            {
                var effect = op.SaniEffect;
                if (!EditableSaniObject.RemovedSaniEffects.Contains(effect))
                {
                    EditableSaniObject.RemovedSaniEffects.Add(effect);
                }
                op.SaniEffect = null;

                if (m_effects.Contains(effect) && !IsEffectUsed(effect))
                {
                    m_effects.Remove(effect);
                }
            }

        }
        /// <summary>
        /// Uses reference equality, unlike IsSameEffect, so another effect object with the same ID
        /// does not keep this one alive.
        /// </summary>
        private bool IsEffectUsed(SaniEffect effect)
        {
            foreach (ObjectPart op in EditableSaniObject.ObjectParts)
            {
                if (op.SaniEffect == effect)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The grid is pointed at the new parameters before the buttons are refreshed and listeners
        /// are notified.
        /// </summary>
        private void OnAddEffectClick(object sender, EventArgs e)
        {
            AddHairEffect();
            m_propertyGrid.SelectedObject = GetFirstEffect(SelectedObjectParts)?.Parameters;
            UpdateButtonStates();
            RaiseEffectChanged();
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            RemoveEffects();
            m_propertyGrid.SelectedObject = null;
            UpdateButtonStates();
            RaiseEffectChanged();
        }
        private void RaiseEffectChanged()
        {
            EffectChanged?.Invoke(EditableSaniObject);
        }

        /// <summary>
        /// The grid edits the first effect's parameters in place; reassigning that instance to
        /// every selected part makes them all share it before listeners are notified.
        /// </summary>
        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            SaniEffect effect = GetFirstEffect(SelectedObjectParts);
            if (effect == null)
                return;
            foreach (ObjectPart op in SelectedObjectParts)
            {
                op.SaniEffect = effect;
            }
            RaiseEffectChanged();
        }
        #endregion Private Methods

        #region Memebers
        #endregion Memebers

        #region Free code
        /// <summary>
        /// Effects created in this control through add or paste; cleared by ClearSelection.
        /// </summary>
        List<SaniEffect> m_effects = new List<SaniEffect>();
        /// <summary>
        /// Stores a reference, not a clone, so later edits to that effect are still visible at
        /// paste time; the clone is made in OnPasteClick.
        /// </summary>
        private void OnCopyClick(object sender, EventArgs e)
        {
            if (SelectedObjectParts == null || SelectedObjectParts.Count == 0)
            {
                return;
            }
            // copy
            m_copiedEffect = SelectedObjectParts[0].SaniEffect;
        }

        /// <summary>
        /// Only hair effects can be pasted. The parameters are cloned into a new ID-0 effect shared
        /// by all selected parts, so later edits do not reach the source.
        /// </summary>
        private void OnPasteClick(object sender, EventArgs e)
        {
            // paste
            GeomHairEffect hair = (m_copiedEffect as SaniHairEffect)?.Parameters as Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects.GeomHairEffect;
            if (SelectedObjectParts == null || hair == null)
            {
                return;
            }
            SaniHairEffect effect = new SaniHairEffect(0, "Untitled hair", (Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects.GeomHairEffect)hair.Clone());
            m_effects.Add(effect);
            foreach (ObjectPart op in SelectedObjectParts)
            {
                op.SaniEffect = effect;
            }
            m_propertyGrid.SelectedObject = GetFirstEffect(SelectedObjectParts)?.Parameters;
            UpdateButtonStates();
            RaiseEffectChanged();
        }

        /// <summary>
        /// Widens the selection to every part of the object that carries the first selected part's
        /// effect. SelectParts then refreshes the grid, preview and buttons, and the counts now
        /// match, so the grid becomes editable.
        /// </summary>
        private void OnEditClick(object sender, EventArgs e)
        {
            if (SelectedObjectParts == null || SelectedObjectParts.Count == 0)
            {
                return;
            }
            // edit
            // find all parts with similar ID effects
            var selSaniEffect = SelectedObjectParts[0].SaniEffect;
            if (selSaniEffect == null)
            {
                return;
            }
            List<ObjectPart> ops = new List<ObjectPart>();
            foreach (ObjectPart op in EditableSaniObject.ObjectParts)
            {
                if (IsSameEffect(selSaniEffect, op.SaniEffect))
                {
                    ops.Add(op);
                }
            }
            SelectParts(ops);
        }

        /// <summary>
        /// Null until Copy is used; UpdateButtonStates enables Paste only when it is set.
        /// </summary>
        Priteza.Datamodel.Sani.SaniEffect m_copiedEffect;
        /// <summary>
        /// Writes the parameters of the first selected part's effect to an XML file the user
        /// chooses; the button is enabled only when that effect is a hair effect.
        /// </summary>
        private void OnExportClick(object sender, EventArgs e)
        {
            if (SelectedObjectParts == null || SelectedObjectParts.Count == 0 || SelectedObjectParts[0].SaniEffect == null)
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "XML (*.xml)|*.xml";
            dialog.DefaultExt = "xml";
            dialog.AddExtension = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                HairAndFurTemplateSerializer.SaveTemplate(dialog.FileName, SelectedObjectParts[0].SaniEffect.Parameters as GeomHairEffect);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the top preview panel (which holds the hint label and later the viewer), a
        /// splitter and the main panel with the buttons and property grid, and wires the grid's
        /// value-changed event and each button's click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_splitterTop = new System.Windows.Forms.Splitter();
            this.m_groupBoxProperties = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_buttonRemoveLight = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddEffect = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelInfo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_pasteButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_copyButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_editButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_exportButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxProperties.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_panelButtons.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitterTop
            // 
            this.m_splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_splitterTop.Location = new System.Drawing.Point(0, 182);
            this.m_splitterTop.Name = "m_splitterTop";
            this.m_splitterTop.Size = new System.Drawing.Size(342, 4);
            this.m_splitterTop.TabIndex = 88;
            this.m_splitterTop.TabStop = false;
            // 
            // m_groupBoxProperties
            // 
            this.m_groupBoxProperties.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxProperties.BoldHeader = true;
            this.m_groupBoxProperties.BottomBorderImage = null;
            this.m_groupBoxProperties.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxProperties.Checked = false;
            this.m_groupBoxProperties.Controls.Add(this.m_propertyGrid);
            this.m_groupBoxProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxProperties.DrawLeftLine = false;
            this.m_groupBoxProperties.Location = new System.Drawing.Point(0, 145);
            this.m_groupBoxProperties.Name = "m_groupBoxProperties";
            this.m_groupBoxProperties.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.m_groupBoxProperties.Size = new System.Drawing.Size(342, 442);
            this.m_groupBoxProperties.TabIndex = 84;
            this.m_groupBoxProperties.TabStop = false;
            this.m_groupBoxProperties.Text = "Properties";
            this.m_groupBoxProperties.TextLocationX = 64;
            this.m_groupBoxProperties.TextLocationY = 40;
            this.m_groupBoxProperties.TopBorderImage = null;
            this.m_groupBoxProperties.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxProperties.VisibleCheckbox = false;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 25);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(2);
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.Size = new System.Drawing.Size(342, 417);
            this.m_propertyGrid.TabIndex = 2;
            this.m_propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyValueChanged);
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add(this.m_groupBoxProperties);
            this.m_panelMain.Controls.Add(this.m_panelButtons);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 182);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.m_panelMain.Size = new System.Drawing.Size(342, 587);
            this.m_panelMain.TabIndex = 87;
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.Controls.Add(this.m_editButton);
            this.m_panelButtons.Controls.Add(this.m_exportButton);
            this.m_panelButtons.Controls.Add(this.m_pasteButton);
            this.m_panelButtons.Controls.Add(this.m_copyButton);
            this.m_panelButtons.Controls.Add(this.m_buttonRemoveLight);
            this.m_panelButtons.Controls.Add(this.m_buttonAddEffect);
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtons.Location = new System.Drawing.Point(0, 5);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(342, 140);
            this.m_panelButtons.TabIndex = 28;
            // 
            // m_buttonRemoveLight
            // 
            this.m_buttonRemoveLight.ActiveTextColor = false;
            this.m_buttonRemoveLight.AdvancedMode = true;
            this.m_buttonRemoveLight.AutoCheck = false;
            this.m_buttonRemoveLight.AutoScaleIcon = false;
            this.m_buttonRemoveLight.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRemoveLight.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRemoveLight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRemoveLight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonRemoveLight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonRemoveLight.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRemoveLight.Checked = false;
            this.m_buttonRemoveLight.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRemoveLight.Description = "";
            this.m_buttonRemoveLight.DisabledIcon = null;
            this.m_buttonRemoveLight.Enabled = false;
            this.m_buttonRemoveLight.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRemoveLight.Icon = null;
            this.m_buttonRemoveLight.IconMouseDown = null;
            this.m_buttonRemoveLight.IconMouseOver = null;
            this.m_buttonRemoveLight.Id = null;
            this.m_buttonRemoveLight.IgnoreSkin = false;
            this.m_buttonRemoveLight.Location = new System.Drawing.Point(181, 7);
            this.m_buttonRemoveLight.Name = "m_buttonRemoveLight";
            this.m_buttonRemoveLight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRemoveLight.ShowDialogIndicator = false;
            this.m_buttonRemoveLight.ShowMenuIndicator = false;
            this.m_buttonRemoveLight.ShowSettingsIndicator = false;
            this.m_buttonRemoveLight.Size = new System.Drawing.Size(103, 36);
            this.m_buttonRemoveLight.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_buttonRemoveLight.TabIndex = 26;
            this.m_buttonRemoveLight.Text = "Remove";
            this.m_buttonRemoveLight.TextAntiAlias = false;
            this.m_buttonRemoveLight.TextOffset = 0;
            this.m_buttonRemoveLight.UseOverline = false;
            this.m_buttonRemoveLight.UseRightLine = false;
            this.m_buttonRemoveLight.UseVisualStyleBackColor = false;
            this.m_buttonRemoveLight.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // m_buttonAddEffect
            // 
            this.m_buttonAddEffect.ActiveTextColor = false;
            this.m_buttonAddEffect.AdvancedMode = true;
            this.m_buttonAddEffect.AutoCheck = false;
            this.m_buttonAddEffect.AutoScaleIcon = false;
            this.m_buttonAddEffect.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddEffect.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddEffect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddEffect.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonAddEffect.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonAddEffect.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddEffect.Checked = false;
            this.m_buttonAddEffect.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddEffect.Description = "";
            this.m_buttonAddEffect.DisabledIcon = null;
            this.m_buttonAddEffect.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAddEffect.Icon = null;
            this.m_buttonAddEffect.IconMouseDown = null;
            this.m_buttonAddEffect.IconMouseOver = null;
            this.m_buttonAddEffect.Id = null;
            this.m_buttonAddEffect.IgnoreSkin = false;
            this.m_buttonAddEffect.Location = new System.Drawing.Point(52, 7);
            this.m_buttonAddEffect.Name = "m_buttonAddEffect";
            this.m_buttonAddEffect.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddEffect.ShowDialogIndicator = false;
            this.m_buttonAddEffect.ShowMenuIndicator = false;
            this.m_buttonAddEffect.ShowSettingsIndicator = false;
            this.m_buttonAddEffect.Size = new System.Drawing.Size(103, 36);
            this.m_buttonAddEffect.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_buttonAddEffect.TabIndex = 25;
            this.m_buttonAddEffect.Text = "Add VRay Fur";
            this.m_buttonAddEffect.TextAntiAlias = false;
            this.m_buttonAddEffect.TextOffset = 0;
            this.m_buttonAddEffect.UseOverline = false;
            this.m_buttonAddEffect.UseRightLine = false;
            this.m_buttonAddEffect.UseVisualStyleBackColor = false;
            this.m_buttonAddEffect.Click += new System.EventHandler(this.OnAddEffectClick);
            // 
            // m_labelInfo
            // 
            this.m_labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelInfo.Location = new System.Drawing.Point(7, 82);
            this.m_labelInfo.Name = "m_labelInfo";
            this.m_labelInfo.Size = new System.Drawing.Size(322, 32);
            this.m_labelInfo.TabIndex = 0;
            this.m_labelInfo.Text = "Please, pick a part of object first";
            this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_labelInfo);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(342, 182);
            this.m_panelTop.TabIndex = 86;
            // 
            // m_pasteButton
            // 
            this.m_pasteButton.ActiveTextColor = false;
            this.m_pasteButton.AdvancedMode = true;
            this.m_pasteButton.AutoCheck = false;
            this.m_pasteButton.AutoScaleIcon = false;
            this.m_pasteButton.BackColor = System.Drawing.Color.Transparent;
            this.m_pasteButton.BackColorGradient = System.Drawing.Color.White;
            this.m_pasteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pasteButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_pasteButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_pasteButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_pasteButton.Checked = false;
            this.m_pasteButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pasteButton.Description = "";
            this.m_pasteButton.DisabledIcon = null;
            this.m_pasteButton.Enabled = false;
            this.m_pasteButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_pasteButton.Icon = null;
            this.m_pasteButton.IconMouseDown = null;
            this.m_pasteButton.IconMouseOver = null;
            this.m_pasteButton.Id = null;
            this.m_pasteButton.IgnoreSkin = false;
            this.m_pasteButton.Location = new System.Drawing.Point(181, 49);
            this.m_pasteButton.Name = "m_pasteButton";
            this.m_pasteButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_pasteButton.ShowDialogIndicator = false;
            this.m_pasteButton.ShowMenuIndicator = false;
            this.m_pasteButton.ShowSettingsIndicator = false;
            this.m_pasteButton.Size = new System.Drawing.Size(103, 36);
            this.m_pasteButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_pasteButton.TabIndex = 28;
            this.m_pasteButton.Text = "Paste";
            this.m_pasteButton.TextAntiAlias = false;
            this.m_pasteButton.TextOffset = 0;
            this.m_pasteButton.UseOverline = false;
            this.m_pasteButton.UseRightLine = false;
            this.m_pasteButton.UseVisualStyleBackColor = false;
            this.m_pasteButton.Click += new System.EventHandler(this.OnPasteClick);
            // 
            // m_copyButton
            // 
            this.m_copyButton.ActiveTextColor = false;
            this.m_copyButton.AdvancedMode = true;
            this.m_copyButton.AutoCheck = false;
            this.m_copyButton.AutoScaleIcon = false;
            this.m_copyButton.BackColor = System.Drawing.Color.Transparent;
            this.m_copyButton.BackColorGradient = System.Drawing.Color.White;
            this.m_copyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_copyButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_copyButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_copyButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_copyButton.Checked = false;
            this.m_copyButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_copyButton.Description = "";
            this.m_copyButton.DisabledIcon = null;
            this.m_copyButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_copyButton.Icon = null;
            this.m_copyButton.IconMouseDown = null;
            this.m_copyButton.IconMouseOver = null;
            this.m_copyButton.Id = null;
            this.m_copyButton.IgnoreSkin = false;
            this.m_copyButton.Location = new System.Drawing.Point(52, 49);
            this.m_copyButton.Name = "m_copyButton";
            this.m_copyButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_copyButton.ShowDialogIndicator = false;
            this.m_copyButton.ShowMenuIndicator = false;
            this.m_copyButton.ShowSettingsIndicator = false;
            this.m_copyButton.Size = new System.Drawing.Size(103, 36);
            this.m_copyButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_copyButton.TabIndex = 27;
            this.m_copyButton.Text = "Copy";
            this.m_copyButton.TextAntiAlias = false;
            this.m_copyButton.TextOffset = 0;
            this.m_copyButton.UseOverline = false;
            this.m_copyButton.UseRightLine = false;
            this.m_copyButton.UseVisualStyleBackColor = false;
            this.m_copyButton.Click += new System.EventHandler(this.OnCopyClick);
            // 
            // advancedButton3
            // 
            this.m_editButton.ActiveTextColor = false;
            this.m_editButton.AdvancedMode = true;
            this.m_editButton.AutoCheck = false;
            this.m_editButton.AutoScaleIcon = false;
            this.m_editButton.BackColor = System.Drawing.Color.Transparent;
            this.m_editButton.BackColorGradient = System.Drawing.Color.White;
            this.m_editButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_editButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_editButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_editButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_editButton.Checked = false;
            this.m_editButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_editButton.Description = "";
            this.m_editButton.DisabledIcon = null;
            this.m_editButton.Enabled = false;
            this.m_editButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_editButton.Icon = null;
            this.m_editButton.IconMouseDown = null;
            this.m_editButton.IconMouseOver = null;
            this.m_editButton.Id = null;
            this.m_editButton.IgnoreSkin = false;
            this.m_editButton.Location = new System.Drawing.Point(118, 91);
            this.m_editButton.Name = "advancedButton3";
            this.m_editButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_editButton.ShowDialogIndicator = false;
            this.m_editButton.ShowMenuIndicator = false;
            this.m_editButton.ShowSettingsIndicator = false;
            this.m_editButton.Size = new System.Drawing.Size(103, 36);
            this.m_editButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_editButton.TabIndex = 29;
            this.m_editButton.Text = "Edit";
            this.m_editButton.TextAntiAlias = false;
            this.m_editButton.TextOffset = 0;
            this.m_editButton.UseOverline = false;
            this.m_editButton.UseRightLine = false;
            this.m_editButton.UseVisualStyleBackColor = false;
            this.m_editButton.Click += new System.EventHandler(this.OnEditClick);
            // 
            // m_exportButton
            // 
            this.m_exportButton.ActiveTextColor = false;
            this.m_exportButton.AdvancedMode = true;
            this.m_exportButton.AutoCheck = false;
            this.m_exportButton.AutoScaleIcon = false;
            this.m_exportButton.BackColor = System.Drawing.Color.Transparent;
            this.m_exportButton.BackColorGradient = System.Drawing.Color.White;
            this.m_exportButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_exportButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_exportButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_exportButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_exportButton.Checked = false;
            this.m_exportButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_exportButton.Description = "";
            this.m_exportButton.DisabledIcon = null;
            this.m_exportButton.Enabled = false;
            this.m_exportButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_exportButton.Icon = null;
            this.m_exportButton.IconMouseDown = null;
            this.m_exportButton.IconMouseOver = null;
            this.m_exportButton.Id = null;
            this.m_exportButton.IgnoreSkin = false;
            this.m_exportButton.Location = new System.Drawing.Point(221, 91);
            this.m_exportButton.Name = "m_exportButton";
            this.m_exportButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_exportButton.ShowDialogIndicator = false;
            this.m_exportButton.ShowMenuIndicator = false;
            this.m_exportButton.ShowSettingsIndicator = false;
            this.m_exportButton.Size = new System.Drawing.Size(50, 36);
            this.m_exportButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_exportButton.TabIndex = 29;
            this.m_exportButton.Text = "Export";
            this.m_exportButton.TextAntiAlias = false;
            this.m_exportButton.TextOffset = 0;
            this.m_exportButton.UseOverline = false;
            this.m_exportButton.UseRightLine = false;
            this.m_exportButton.UseVisualStyleBackColor = false;
            this.m_exportButton.Click += new System.EventHandler(this.OnExportClick);
            // 
            // GeomEffectEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitterTop);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GeomEffectEditorControl";
            this.Size = new System.Drawing.Size(342, 769);
            this.m_groupBoxProperties.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelButtons.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Free code

        #region Components
        #endregion Components
    }
}
