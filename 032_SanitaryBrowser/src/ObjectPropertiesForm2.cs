/*
 * Edits a clone of a sanitary object in a dialog and copies the edits back onto the caller's
 * object only when OK is pressed. SetObject keeps the caller's object as OriginalObject, clones
 * it, and points the 3D preview, variation panel, property controls and info panel at the clone's
 * IDMObject. Change handlers return early unless the original exists in the database; otherwise
 * they update the clone, set the public change flags and usually rebuild the preview. BtnOk_Click
 * then transfers handing, generated-part switches, shape parameters, variations and worktop
 * connection type, and applies room changes. SetObject must run before any handler or OK click,
 * because they all dereference OriginalObject and IdmObject.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.drametro.Geo;
using System.Windows.Forms.Integration;
using WPFControls.Sanitary;
using Priteza.Geom3D;
using Priteza.Framework.Edition;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;
using ObjectViewer;

namespace SanitaryBrowser
{
    public partial class ObjectPropertiesForm2 : PritezaDialog
    {
        /// <summary>
        /// 3D preview, created by InitializeAdvancedObjectPreviewControl and refilled with a newly
        /// built geometry copy of the working object after most edits.
        /// </summary>
        private GridViewerBase m_objectViewer;
        /// <summary>
        /// The window height to width ratio.
        /// </summary>
        private const double WINDOW_HEIGHT_TO_WIDTH = 1.30d;

        /// <summary>
        /// WPF panel hosted as the child of the m_hostInfoPanel ElementHost; SetObject hands it a
        /// new wrapper around the working IDMObject.
        /// </summary>
        private readonly SanitaryPropertiesInfoPanel m_workTopWidthAndDepthInfoPanel;

        /// <summary>
        /// Docked into m_panelLeft by the constructor; both are hidden when the object has no
        /// variation features.
        /// </summary>
        private IDMObjectVariationsControl m_variationPanel;

        /// <summary>
        /// Makes InitializeAfterLoad run on the first OnLoad only, so the skin and edition event
        /// subscriptions are not added twice.
        /// </summary>
        private bool m_isFirstTimeLoaded;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// IDMObject of the clone; every edit lands here and reaches the original only in
        /// BtnOk_Click.
        /// </summary>
        private IDMObject IdmObject { get; set; }

        /// <summary>
        /// The cloned wrapper built in SetObject, never the caller's instance.
        /// </summary>
        private IDMObjectData SanitaryObject { get; set; }

        /// <summary>
        /// The original sanitary object with its properties.
        /// </summary>
        private IDMObjectData OriginalObject { get; set; }

        /// <summary>
        /// Gets a value indicating whether any of the sanitary properties has been modified.
        /// </summary>
        public bool ParameterChanged { get; private set; } = false;

        /// <summary>
        /// Gets a value indicating whether the equipments contained in the IDM object has been modified.
        /// </summary>
        public bool EquipmentChanged { get; private set; } = false;

        /// <summary>
        /// Gets a value indicating whether the sanitary object's variation has been modified.
        /// </summary>
        public bool VariationChanged { get; private set; } = false;

        /// <summary>
        /// Gets a value indicating whether any other properties has been changed.
        /// </summary>
        public bool PropertiesChanged { get; private set; } = false;

        /// <summary>
        /// Gets a value indicating whether generated part has been changed (worktop, plinth).
        /// </summary>
        public bool GeneratedPartChanged { get; private set; } = false;

        /// <summary>
        /// InitializeComponent must come first, because the preview and variation panel are added
        /// into panels it creates.
        /// </summary>
        public ObjectPropertiesForm2()
        {
            InitializeComponent();
            InitializeAdvancedObjectPreviewControl();

            // 96 is the 100% Windows DPI, so the tab header size is scaled only at other display
            // scales.
            if (DeviceDpi != 96)
            {
                this.m_tabControlObjectProperties.ItemSize = DpiCompensateHelper.CompensateDpi(this.m_tabControlObjectProperties.ItemSize);
            }
            // Its VariationChanged event refreshes the preview and the displayed price.
            this.m_variationPanel = new IDMObjectVariationsControl();
            this.m_variationPanel.Dock = DockStyle.Fill;
            this.m_variationPanel.InitializeImageList();
            this.m_panelLeft.Controls.Add(this.m_variationPanel);
            this.m_variationPanel.VariationChanged += new EventHandler(this.m_variationPanel_VariationChanged);

            // Readonly, so it can only be assigned here; it becomes the ElementHost's WPF child.
            m_workTopWidthAndDepthInfoPanel = new SanitaryPropertiesInfoPanel();
            
            this.m_hostInfoPanel.Child = m_workTopWidthAndDepthInfoPanel;
            

            // ShapeParameterChanged is subscribed in InitializeComponent; these three are
            // subscribed in code.
            this.m_propertiesControl.LeftRightHandleTypeChanged += new EventHandler<IDMLeftRightHandingTypes>(this.PropertiesControl_LeftRightHandleTypeChanged);
            this.m_propertiesControl.WorktopConnectionTypeChanged += new EventHandler<IDMWorktopConnectionTypes>(this.PropertiesControl_WorktopConnectionTypeChanged);
            this.m_propertiesControl.GeneratedPartsChanged += new EventHandler(this.PropertiesControl_GeneratedPartsChanged);
        }


        /// <summary>
        /// Runs once from OnLoad: applies skin icons, leaves small mode on the equipment control,
        /// subscribes to the global theme and edition events, and reloads the connection types
        /// list.
        /// </summary>
        protected void InitializeAfterLoad()
        {
            this.InitLanguage();
            this.m_objectEquipmentsControl.ExitSmallMode();

            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(this.SkinManager_SkinThemeChanged);
            Priteza.Framework.Get.EditionManager.EditionLoadedEvent += new EditionLoadedDelegate(this.EditionManager_EditionLoadedEvent);
            this.m_propertiesControl.ReloadConnectionTypes();
        }

        /// <summary>
        /// Reapplies icons and control skins when the theme switches.
        /// </summary>
        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.InitLanguage();
        }

        /// <summary>
        /// Fetches the OK, Cancel and Open/Close icons from the skin manager and reapplies the skin
        /// to the variation, properties and debug-grid controls.
        /// </summary>
        private void InitLanguage()
        {
            this.btnOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            this.btnCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
            this.m_variationPanel.ApplySkin();
            this.m_propertiesControl.ApplySkin();
            this.m_objectPropertyGrid.ApplySkin();
            this.buttonOpenClose.Icon = Get.SkinManager.GetIconById("Main\\PaintDWTexture.ico", 32);
        }

        /// <summary>
        /// Reloads the equipment control's strings once an edition has loaded.
        /// </summary>
        private void EditionManager_EditionLoadedEvent()
        {
            this.InitEquipmentLanguage();
        }

        private void InitEquipmentLanguage()
        {
            this.m_objectEquipmentsControl.ReloadStringResources();
        }


        /// <summary>
        /// The viewer fills m_panelMain, the centre area between the two splitters.
        /// </summary>
        private void InitializeAdvancedObjectPreviewControl()
        {
            m_objectViewer = new GridViewerBase(true);
            this.m_panelMain.Controls.Add(m_objectViewer);
            m_objectViewer.Dock = DockStyle.Fill;
            m_objectViewer.ReloadGrid();
        }

        /// <summary>
        /// Sets the background colour, then resets the viewer with PI/8 and -PI/8 (about 0.3927
        /// radians each) and 740.
        /// </summary>
        private void PrepareObjectPreview()
        {
            m_objectViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;


            ((IObject3DViewer)m_objectViewer).Reset((float)(System.Math.PI / 8d), -(float)(System.Math.PI / 8d), 740);
        }

        /// <summary>
        /// obj must not be null, since Clone is called on it directly before any null check.
        /// </summary>
        public void SetObject(IDMObjectData obj)
        {
            // Kept so BtnOk_Click can write the accepted edits back into the caller's object.
            OriginalObject = obj;
            
            // From here on obj is the clone, so Cancel leaves the caller's object untouched.
            obj = (IDMObjectData)obj.Clone();

            var idmObject = obj?.IDMObject;
            SanitaryObject = obj;
            IdmObject = obj.IDMObject;
            this.m_objectPropertyGrid.SetIDMObject(idmObject);

            PrepareObjectPreview();

            // Database objects get geometry rebuilt from their definition; others are shown by
            // grouping clones of the cached geometry and every cached transformable part.
            if (obj.ExistInDatabase())
            {

                m_objectViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(idmObject)));
            }
            else
            {
                Object3DGroup modelGroup = new Object3DGroup();

                modelGroup.Children.Add(idmObject.CachedGeometry.Clone());

                foreach (TransformableObject3DPart part in idmObject.CachedTransformableParts)
                {
                    modelGroup.Children.Add(part.Object3D.Clone());
                }

                m_objectViewer.ShowObject(modelGroup);
            }

            // The variation panel and its left host are shown only when at least one variation
            // feature exists.
            if (IDMVariationManager.GetFeatures(idmObject).Count > 0)
            {
                m_variationPanel.Visible = true;
                m_panelLeft.Visible = true;
                this.m_variationPanel.LoadVariations(idmObject);
            }
            else
            {
                m_panelLeft.Visible = false;
                m_variationPanel.Visible = false;
            }
            this.m_propertiesControl.ShowObject(idmObject);
            this.m_objectEquipmentsControl.LoadObjectEquipments(idmObject);
            this.m_tabControlObjectProperties.SelectedTab = m_tabPageProperties;

            m_workTopWidthAndDepthInfoPanel.SetSanitaryObject(new IDMObjectData(idmObject));

            var cachedOriginalObject = OriginalObject;

            // The Edit tab stays only when DatabaseInfo exists and Readonly is false; a null
            // DatabaseInfo makes the comparison false and removes it. The Contains check prevents
            // adding it twice when the form is reused.
            if (cachedOriginalObject?.IDMObject?.DatabaseInfo?.Readonly == false)
            {
                if (!m_tabControlObjectProperties.TabPages.Contains(m_tabPageEditProperties))
                    m_tabControlObjectProperties.TabPages.Add(m_tabPageEditProperties);

                this.m_idmObjectEditPropertiesControl.DisplayObject(idmObject);
            }
            else
            {
                m_tabControlObjectProperties.TabPages.Remove(m_tabPageEditProperties);
            }

            // Resets the flags and the Open/Close state so a reused form starts clean for the new
            // object.
            VariationChanged = false;
            PropertiesChanged = false;
            ParameterChanged = false;
            EquipmentChanged = false;
            isOpen = false;
        }

        /// <summary>
        /// Writes the new value and custom-modified flag into the first shape parameter with a
        /// matching name, then rebuilds the preview.
        /// </summary>
        private void IdmObjectPropertiesControl_ShapeParameterChanged(string parameterName, double value, bool IsCustomModified)
        {
            if (!OriginalObject.ExistInDatabase())
            {
                return;
            }

            ParameterChanged = true;

            // An unknown name changes nothing here, yet ParameterChanged is still set and the
            // preview still rebuilt.
            foreach (var pair in IdmObject.BasicProfile.ShapeParameters)
            {
                if (pair.Key == parameterName)
                {
                    pair.Value.Value = value;
                    pair.Value.IsCustomModified = IsCustomModified;
                    break;
                }
            }
            m_objectViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
        }

        /// <summary>
        /// When ChangeCarcaseShapeWithHanding returns true the switch counts as a parameter change,
        /// which on OK triggers MakeBasicProfileCopy for worktop objects; otherwise it only sets
        /// PropertiesChanged.
        /// </summary>
        private void PropertiesControl_LeftRightHandleTypeChanged(object sender, IDMLeftRightHandingTypes e)
        {
            if (!OriginalObject.ExistInDatabase())
            {
                return;
            }
            if (IdmObject.ChangeCarcaseShapeWithHanding())
            {
                ParameterChanged = true;
            }
            else
            {
                PropertiesChanged = true;
            }
            IdmObject.LeftRightHandingType = e;
            m_objectViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
        }

        /// <summary>
        /// The connection type lives on the parent; with no parent the event is ignored and the
        /// preview is not rebuilt.
        /// </summary>
        private void PropertiesControl_WorktopConnectionTypeChanged(object sender, IDMWorktopConnectionTypes e)
        {
            if (!OriginalObject.ExistInDatabase())
            {
                return;
            }
            if (IdmObject.Parent != null)
            {
                // ParameterChanged is set only when the value really differs, e.g. picking the
                // current type again leaves it unchanged.
                if(IdmObject.Parent.WorktopConnectionType != e)
                {
                    ParameterChanged = true;
                }
                IdmObject.Parent.WorktopConnectionType = e;
                m_objectViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
            }
        }


        /// <summary>
        /// Copies all four generation switches from the control onto the working object; the
        /// preview is not rebuilt.
        /// </summary>
        private void PropertiesControl_GeneratedPartsChanged(object sender, EventArgs e)
        {
            if (!OriginalObject.ExistInDatabase())
            {
                return;
            }
            IdmObject.GeneratePlinth = m_propertiesControl.GeneratesPlinth;
            IdmObject.GenerateWorktop = m_propertiesControl.GeneratesWorktop;
            IdmObject.GenerateRecessElements = m_propertiesControl.GeneratesRecessElements;
            IdmObject.GenerateCeilingFiller = m_propertiesControl.GeneratesCeilingFiller;
            // Recomputed on every event against the original, so toggling a switch back to its
            // initial state clears the flag again.
            GeneratedPartChanged = false;

            if (IdmObject.GeneratePlinth != OriginalObject.IDMObject.GeneratePlinth ||
                IdmObject.GenerateWorktop != OriginalObject.IDMObject.GenerateWorktop ||
                IdmObject.GenerateRecessElements != OriginalObject.IDMObject.GenerateRecessElements ||
                IdmObject.GenerateCeilingFiller != OriginalObject.IDMObject.GenerateCeilingFiller)
            {
                GeneratedPartChanged = true;
            }
        }

        /// <summary>
        /// Rebuilds the preview and recalculates the displayed price from the working object.
        /// </summary>
        private void m_variationPanel_VariationChanged(object sender, EventArgs e)
        {
            if (!OriginalObject.ExistInDatabase())
            {
                return;
            }

            VariationChanged = true;

            m_objectViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
            m_propertiesControl.SetPrice(IdmObject.CalculatePrice());
        }

        /// <summary>
        /// Runs each time the form becomes visible, with layout suspended so the tab and size
        /// changes are applied together.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                this.SuspendLayout();

                // The debug tab is shown only in developer mode and is added or removed on every
                // show.
                if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                    if (this.m_tabControlObjectProperties.Contains(this.m_tabPageDebugInfo))
                    {
                        this.m_tabControlObjectProperties.TabPages.Remove(this.m_tabPageDebugInfo);
                    }
                }
                else
                {
                    if (!this.m_tabControlObjectProperties.Contains(this.m_tabPageDebugInfo))
                    {
                        this.m_tabControlObjectProperties.TabPages.Add(this.m_tabPageDebugInfo);
                    }
                }

                // Fits the form to the screen it is on, passing a DPI-compensated 90.
                UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(90), Screen.FromControl(this));

                // Trims the width to 92%, e.g. 2000 px becomes 1840; only widths so small that
                // rounding returns the same value stay as they are.
                int width = Convert.ToInt32(this.Width * 0.92f);

                if (width < this.Width)
                {
                    this.Width = width;
                }

                CenterToScreen();

                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Clears the SanitaryRegistry on every load, before the one-time initialisation.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SanitaryRegistry.Instance.ClearAll();
            if (!m_isFirstTimeLoaded)
            {
                m_isFirstTimeLoaded = true;
                InitializeAfterLoad();
            }
        }

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK, which btnOk sets.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            OriginalObject.IDMObject.LeftRightHandingType = IdmObject.LeftRightHandingType;

            OriginalObject.IDMObject.GeneratePlinth  = IdmObject.GeneratePlinth;
            OriginalObject.IDMObject.GenerateWorktop = IdmObject.GenerateWorktop;
            OriginalObject.IDMObject.GenerateRecessElements = IdmObject.GenerateRecessElements;
            OriginalObject.IDMObject.GenerateCeilingFiller = IdmObject.GenerateCeilingFiller;

            // Done before the shape-parameter loop below, so the copied values go onto whatever
            // profile the worktop holds afterwards.
            if (ParameterChanged)
            {
                if (OriginalObject.IDMObject is IDMWorktopObject worktopObject)
                {
                    worktopObject.MakeBasicProfileCopy();
                }
            }

            // Skipped entirely when the working object has no basic profile or no shape
            // parameters.
            if (IdmObject.BasicProfile?.ShapeParameters != null)
            {
                foreach (var pair in IdmObject.BasicProfile.ShapeParameters)
                {
                    CopyBasicProfileShapeParameter(OriginalObject.IDMObject, pair);
                }
            }

            // Cleared first, so the original ends up with exactly the clone's selection and no
            // stale entries.
            OriginalObject.IDMObject.SelectedVariationIDs.Clear();
            foreach (var pair in IdmObject.SelectedVariationIDs)
            {
                OriginalObject.IDMObject.SelectedVariationIDs.Add(pair.Key, pair.Value);
            }

            // Applies room changes under a wait cursor; the result becomes EquipmentChanged.
            using (new WaitCursor())
            {
                EquipmentChanged = SanitaryRegistry.Instance.ApplyRoomChanges(OriginalObject);
            }

            if (OriginalObject.IDMObject.Parent!=null)
                OriginalObject.IDMObject.Parent.WorktopConnectionType = IdmObject.Parent.WorktopConnectionType;

            // Only writable database objects get the Edit-tab values written back and are passed
            // to the objects editor.
            if (OriginalObject.IDMObject.DatabaseInfo?.Readonly == false)
            {
                m_idmObjectEditPropertiesControl.WriteToObject(OriginalObject.IDMObject);

                IdmObjectsEditor.Instance.UpdateObject(OriginalObject.IDMObject);
            }

        }

        /// <summary>
        /// Unlike the change handler this does not stop at the first hit: every entry with the same
        /// key gets the value and custom flag. targetObject.BasicProfile must not be null.
        /// </summary>
        private void CopyBasicProfileShapeParameter(IDMObject targetObject, KeyValuePair<string, IDMProfileShapeParameter> parameter)
        {
            foreach (var pair in targetObject.BasicProfile.ShapeParameters)
            {
                if (pair.Key == parameter.Key)
                {
                    pair.Value.Value = parameter.Value.Value;
                    pair.Value.IsCustomModified = parameter.Value.IsCustomModified;
                }
            }
        }


        /// <summary>
        /// Toggled by the Open/Close button and reset to false by SetObject.
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// Each click builds from a new clone of the working object, so the preview never shares
        /// its geometry; the first click passes false.
        /// </summary>
        private void ButtonOpenClose_Click(object sender, EventArgs e)
        {
            isOpen = !isOpen;
            var ob = SanitaryGeometryBuilder.BuildObject3DGroup(new IDMObjectData(IdmObject.Clone()), !isOpen);
            m_objectViewer.ShowObject(ob);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only on an explicit dispose.
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.buttonOpenClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
            this.btnCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.btnOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelLeft = new System.Windows.Forms.Panel();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_splitterLeft = new System.Windows.Forms.Splitter();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_tabControlObjectProperties = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageProperties = new System.Windows.Forms.TabPage();
            this.m_propertiesControl = new SanitaryBrowser.IdmObjectPropertiesControl();
            this.m_tabPageEquipments = new System.Windows.Forms.TabPage();
            this.m_objectEquipmentsControl = new SanitaryBrowser.ObjectEquipmentsControl();
            this.m_tabPageDebugInfo = new System.Windows.Forms.TabPage();
            this.m_objectPropertyGrid = new ObjectPropertyGrid();
            this.m_tabPageEditProperties = new System.Windows.Forms.TabPage();
            this.m_idmObjectEditPropertiesControl = new SanitaryBrowser.IdmObjectEditorControl();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_panelBottom.SuspendLayout();
            this.m_panelRight.SuspendLayout();
            this.m_tabControlObjectProperties.SuspendLayout();
            this.m_tabPageProperties.SuspendLayout();
            this.m_tabPageEquipments.SuspendLayout();
            this.m_tabPageDebugInfo.SuspendLayout();
            this.m_tabPageEditProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.buttonOpenClose);
            this.m_panelBottom.Controls.Add(this.m_hostInfoPanel);
            this.m_panelBottom.Controls.Add(this.btnCancel);
            this.m_panelBottom.Controls.Add(this.btnOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1224);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(2);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(2813, 163);
            this.m_panelBottom.TabIndex = 0;
            // 
            // m_buttonOpenClose
            // 
            this.buttonOpenClose.ActiveTextColor = false;
            this.buttonOpenClose.AdvancedMode = false;
            this.buttonOpenClose.AutoCheck = false;
            this.buttonOpenClose.AutoScaleIcon = false;
            this.buttonOpenClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonOpenClose.BackColorGradient = System.Drawing.Color.White;
            this.buttonOpenClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonOpenClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonOpenClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonOpenClose.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonOpenClose.Checked = false;
            this.buttonOpenClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonOpenClose.Description = "";
            this.buttonOpenClose.DisabledIcon = null;
            this.buttonOpenClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpenClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonOpenClose.Icon = null;
            this.buttonOpenClose.IconMouseDown = null;
            this.buttonOpenClose.IconMouseOver = null;
            this.buttonOpenClose.Id = null;
            this.buttonOpenClose.IgnoreSkin = false;
            this.buttonOpenClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOpenClose.Location = new System.Drawing.Point(2301, 0);
            this.buttonOpenClose.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOpenClose.Name = "m_buttonOpenClose";
            this.buttonOpenClose.OneLine = false;
            this.buttonOpenClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonOpenClose.ShowDialogIndicator = false;
            this.buttonOpenClose.ShowMenuIndicator = false;
            this.buttonOpenClose.ShowSettingsIndicator = false;
            this.buttonOpenClose.Size = new System.Drawing.Size(224, 163);
            this.buttonOpenClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonOpenClose.TabIndex = 16;
            this.buttonOpenClose.Text = "Open\\Close";
            this.buttonOpenClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonOpenClose.TextAntiAlias = false;
            this.buttonOpenClose.TextOffset = 0;
            this.buttonOpenClose.UseOverline = false;
            this.buttonOpenClose.UseRightLine = false;
            this.buttonOpenClose.UseVisualStyleBackColor = false;
            this.buttonOpenClose.Click += new System.EventHandler(this.ButtonOpenClose_Click);
            // 
            // m_hostInfoPanel
            // 
            this.m_hostInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_hostInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_hostInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_hostInfoPanel.Name = "m_hostInfoPanel";
            this.m_hostInfoPanel.Size = new System.Drawing.Size(2525, 163);
            this.m_hostInfoPanel.TabIndex = 15;
            this.m_hostInfoPanel.Text = "elementHost1";
            this.m_hostInfoPanel.Child = null;
            // 
            // btnCancel
            // 
            this.btnCancel.ActiveTextColor = false;
            this.btnCancel.AdvancedMode = false;
            this.btnCancel.AutoCheck = false;
            this.btnCancel.AutoScaleIcon = false;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackColorGradient = System.Drawing.Color.White;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.btnCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.btnCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.btnCancel.Checked = false;
            this.btnCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.btnCancel.Description = "";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.DisabledIcon = null;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.btnCancel.Icon = null;
            this.btnCancel.IconMouseDown = null;
            this.btnCancel.IconMouseOver = null;
            this.btnCancel.Id = null;
            this.btnCancel.IgnoreSkin = false;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(2525, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Name = "m_buttonCancel";
            this.btnCancel.OneLine = false;
            this.btnCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnCancel.ShowDialogIndicator = false;
            this.btnCancel.ShowMenuIndicator = false;
            this.btnCancel.ShowSettingsIndicator = false;
            this.btnCancel.Size = new System.Drawing.Size(144, 163);
            this.btnCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCancel.TextAntiAlias = false;
            this.btnCancel.TextOffset = 0;
            this.btnCancel.UseOverline = false;
            this.btnCancel.UseRightLine = false;
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOk
            // 
            this.btnOk.ActiveTextColor = false;
            this.btnOk.AdvancedMode = false;
            this.btnOk.AutoCheck = false;
            this.btnOk.AutoScaleIcon = false;
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.BackColorGradient = System.Drawing.Color.White;
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.btnOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.btnOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.btnOk.Checked = false;
            this.btnOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.btnOk.Description = "";
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.DisabledIcon = null;
            this.btnOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.btnOk.Icon = null;
            this.btnOk.IconMouseDown = null;
            this.btnOk.IconMouseOver = null;
            this.btnOk.Id = null;
            this.btnOk.IgnoreSkin = false;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(2669, 0);
            this.btnOk.Margin = new System.Windows.Forms.Padding(6);
            this.btnOk.Name = "m_buttonOk";
            this.btnOk.OneLine = false;
            this.btnOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnOk.ShowDialogIndicator = false;
            this.btnOk.ShowMenuIndicator = false;
            this.btnOk.ShowSettingsIndicator = false;
            this.btnOk.Size = new System.Drawing.Size(144, 163);
            this.btnOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnOk.TextAntiAlias = false;
            this.btnOk.TextOffset = 0;
            this.btnOk.UseOverline = false;
            this.btnOk.UseRightLine = false;
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // m_panelLeft
            // 
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelLeft.Margin = new System.Windows.Forms.Padding(2);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new System.Drawing.Size(797, 1224);
            this.m_panelLeft.TabIndex = 1;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(807, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(1310, 1224);
            this.m_panelMain.TabIndex = 2;
            // 
            // m_splitterLeft
            // 
            this.m_splitterLeft.Location = new System.Drawing.Point(797, 0);
            this.m_splitterLeft.Margin = new System.Windows.Forms.Padding(6);
            this.m_splitterLeft.Name = "m_splitterLeft";
            this.m_splitterLeft.Size = new System.Drawing.Size(10, 1224);
            this.m_splitterLeft.TabIndex = 3;
            this.m_splitterLeft.TabStop = false;
            // 
            // m_panelRight
            // 
            this.m_panelRight.Controls.Add(this.m_tabControlObjectProperties);
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(2127, 0);
            this.m_panelRight.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(686, 1224);
            this.m_panelRight.TabIndex = 3;
            // 
            // m_tabControlObjectProperties
            // 
            this.m_tabControlObjectProperties.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlObjectProperties.BackColorGradient = System.Drawing.Color.Silver;
            this.m_tabControlObjectProperties.BackColorGradientSelected = System.Drawing.Color.LightGray;
            this.m_tabControlObjectProperties.BoldFont = true;
            this.m_tabControlObjectProperties.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageProperties);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageEquipments);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageDebugInfo);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageEditProperties);
            this.m_tabControlObjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlObjectProperties.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlObjectProperties.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlObjectProperties.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlObjectProperties.HotTrack = true;
            this.m_tabControlObjectProperties.ItemSize = new System.Drawing.Size(80, 30);
            this.m_tabControlObjectProperties.LeftActiveLine = false;
            this.m_tabControlObjectProperties.LeftBorder = false;
            this.m_tabControlObjectProperties.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_tabControlObjectProperties.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_tabControlObjectProperties.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlObjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlObjectProperties.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_tabControlObjectProperties.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_tabControlObjectProperties.Multiline = true;
            this.m_tabControlObjectProperties.Name = "m_tabControlObjectProperties";
            this.m_tabControlObjectProperties.Padding = new System.Drawing.Point(6, 8);
            this.m_tabControlObjectProperties.SelectedIndex = 0;
            this.m_tabControlObjectProperties.Size = new System.Drawing.Size(686, 1224);
            this.m_tabControlObjectProperties.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlObjectProperties.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Style2003;
            this.m_tabControlObjectProperties.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tabControlObjectProperties.TabIndex = 0;
            this.m_tabControlObjectProperties.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // m_tabPageProperties
            // 
            this.m_tabPageProperties.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_tabPageProperties.Controls.Add(this.m_propertiesControl);
            this.m_tabPageProperties.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageProperties.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageProperties.Name = "m_tabPageProperties";
            this.m_tabPageProperties.Size = new System.Drawing.Size(678, 1186);
            this.m_tabPageProperties.TabIndex = 1;
            this.m_tabPageProperties.Text = "Properties";
            // 
            // m_propertiesControl
            // 
            this.m_propertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertiesControl.Location = new System.Drawing.Point(0, 0);
            this.m_propertiesControl.Margin = new System.Windows.Forms.Padding(6);
            this.m_propertiesControl.Name = "m_propertiesControl";
            this.m_propertiesControl.Size = new System.Drawing.Size(678, 1186);
            this.m_propertiesControl.TabIndex = 7;
            this.m_propertiesControl.ShapeParameterChanged += new SanitaryBrowser.IdmObjectPropertiesControl.ShapeParameterChangedHandler(this.IdmObjectPropertiesControl_ShapeParameterChanged);
            // 
            // m_tabPageEquipments
            // 
            this.m_tabPageEquipments.Controls.Add(this.m_objectEquipmentsControl);
            this.m_tabPageEquipments.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageEquipments.Name = "m_tabPageEquipments";
            this.m_tabPageEquipments.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageEquipments.Size = new System.Drawing.Size(678, 1186);
            this.m_tabPageEquipments.TabIndex = 3;
            this.m_tabPageEquipments.Text = "Equipments";
            this.m_tabPageEquipments.UseVisualStyleBackColor = true;
            // 
            // m_objectEquipmentsControl
            // 
            this.m_objectEquipmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objectEquipmentsControl.Location = new System.Drawing.Point(3, 3);
            this.m_objectEquipmentsControl.Name = "m_objectEquipmentsControl";
            this.m_objectEquipmentsControl.Size = new System.Drawing.Size(672, 1180);
            this.m_objectEquipmentsControl.TabIndex = 0;
            // 
            // m_tabPageDebugInfo
            // 
            this.m_tabPageDebugInfo.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_tabPageDebugInfo.Controls.Add(this.m_objectPropertyGrid);
            this.m_tabPageDebugInfo.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageDebugInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageDebugInfo.Name = "m_tabPageDebugInfo";
            this.m_tabPageDebugInfo.Size = new System.Drawing.Size(678, 1186);
            this.m_tabPageDebugInfo.TabIndex = 2;
            this.m_tabPageDebugInfo.Text = "Debug info";
            // 
            // m_objectPropertyGrid
            // 
            this.m_objectPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objectPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_objectPropertyGrid.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_objectPropertyGrid.Name = "m_objectPropertyGrid";
            this.m_objectPropertyGrid.Size = new System.Drawing.Size(678, 1186);
            this.m_objectPropertyGrid.TabIndex = 7;
            // 
            // m_tabPageEditProperties
            // 
            this.m_tabPageEditProperties.Controls.Add(this.m_idmObjectEditPropertiesControl);
            this.m_tabPageEditProperties.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageEditProperties.Name = "m_tabPageEditProperties";
            this.m_tabPageEditProperties.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageEditProperties.Size = new System.Drawing.Size(678, 1186);
            this.m_tabPageEditProperties.TabIndex = 4;
            this.m_tabPageEditProperties.Text = "Edit";
            this.m_tabPageEditProperties.UseVisualStyleBackColor = true;
            // 
            // m_idmObjectEditPropertiesControl
            // 
            this.m_idmObjectEditPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_idmObjectEditPropertiesControl.Location = new System.Drawing.Point(3, 3);
            this.m_idmObjectEditPropertiesControl.Margin = new System.Windows.Forms.Padding(6);
            this.m_idmObjectEditPropertiesControl.Name = "m_idmObjectEditPropertiesControl";
            this.m_idmObjectEditPropertiesControl.Size = new System.Drawing.Size(672, 1180);
            this.m_idmObjectEditPropertiesControl.TabIndex = 8;
            // 
            // m_splitterRight
            // 
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(2117, 0);
            this.m_splitterRight.Margin = new System.Windows.Forms.Padding(6);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(10, 1224);
            this.m_splitterRight.TabIndex = 4;
            this.m_splitterRight.TabStop = false;
            // 
            // IDMObjectPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(2813, 1387);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_splitterLeft);
            this.Controls.Add(this.m_panelLeft);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "IDMObjectPropertiesForm";
            this.Text = "Kitchen Object Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelRight.ResumeLayout(false);
            this.m_tabControlObjectProperties.ResumeLayout(false);
            this.m_tabPageProperties.ResumeLayout(false);
            this.m_tabPageEquipments.ResumeLayout(false);
            this.m_tabPageDebugInfo.ResumeLayout(false);
            this.m_tabPageEditProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Designer-created controls; the bottom panel holds the info host and the OK, Cancel and
        /// Open/Close buttons.
        /// </summary>
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton btnOk;
        private Priteza.Framework.Skin.Controls.AdvancedButton btnCancel;
        private System.Windows.Forms.Panel m_panelLeft;
        private System.Windows.Forms.Panel m_panelMain;
        private System.Windows.Forms.Splitter m_splitterLeft;

        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlObjectProperties;
        private System.Windows.Forms.TabPage m_tabPageProperties;
        /// <summary>
        /// Added or removed in OnVisibleChanged depending on developer mode.
        /// </summary>
        private System.Windows.Forms.TabPage m_tabPageDebugInfo;

        private System.Windows.Forms.Splitter m_splitterRight;
        private System.Windows.Forms.Panel m_panelRight;
        private ObjectPropertyGrid m_objectPropertyGrid;
        private IdmObjectPropertiesControl m_propertiesControl;
        private System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;
        private System.Windows.Forms.TabPage m_tabPageEquipments;
        private ObjectEquipmentsControl m_objectEquipmentsControl;
        /// <summary>
        /// Present only for objects whose database entry is not read-only; see SetObject.
        /// </summary>
        private System.Windows.Forms.TabPage m_tabPageEditProperties;
        private IdmObjectEditorControl m_idmObjectEditPropertiesControl;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonOpenClose;
    }
}
