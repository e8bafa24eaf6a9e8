/*
 * Provides a side panel for choosing one of five geometry modifiers and applying it to the object
 * being edited, through the IModifiable passed in at construction. Each selector button checks
 * itself, unchecks the rest and swaps its sub-control into the options panel. Each sub-control
 * raises an apply event, and this class turns that event into an IModifiable call that carries the
 * sub-control's values. While the panel is visible it listens for edited-object changes; on each
 * change it resets the mapping and rotation controls and re-enables buttons by object type. Hiding
 * the panel stops that listening, and skin theme changes reload the button icons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.Modifiers3DForm.ModifiersControls;

namespace Priteza.MiroTo.Modifiers3DForm
{
    public class Modifiers3DControl : UserControl
    {
        /// <summary>
        /// Sole route to the edited object and to every geometry operation; all apply handlers and
        /// button-state checks query it.
        /// </summary>
        private readonly IModifiable m_iModifiable;

        private System.ComponentModel.IContainer components;
        private AdvancedButton m_buttonMirrorModifyer;
        private AdvancedButton m_buttonRecalculateNormalsModifyer;
        private AdvancedButton m_buttonFlipFacesModifyer;
        private AdvancedButton m_buttonSetupMappingModifyer;
        private Panel m_panelModifierProperties;
        private AdvancedButton m_buttonRotateModifier;
        private SeparatedGroupBox separatedGroupBox2;
        private SeparatedGroupBox m_GroupBoxModifierOptions;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Each sub-control is one instance created with this panel and reused across selections,
        /// so it keeps entered values when shown again unless a reset method is called on it.
        /// </summary>
        internal readonly FlipFacesModifierControl m_flipFacesControl = new FlipFacesModifierControl();

        internal readonly MirrorModifierControl m_mirrorControl = new MirrorModifierControl();

        internal readonly RecalculateNormalsModifierControl m_recalculateNormalsControl = new RecalculateNormalsModifierControl();

        internal readonly RotateModifierControl m_rotateControl = new RotateModifierControl();

        internal readonly SetupMappingModifierControl m_setupMappingControl = new SetupMappingModifierControl();

        /// <summary>
        /// InitializeComponent must run first because Initialize sets icons on the buttons it
        /// creates, and m_iModifiable must be assigned before Initialize because UpdateInfo queries
        /// it.
        /// </summary>
        public Modifiers3DControl(IModifiable iModifiable)
        {
            InitializeComponent();
            m_iModifiable = iModifiable;
            Initialize();
        }

        /// <summary>
        /// Shown: refresh button states and the selected panel, then subscribe. Hidden:
        /// unsubscribe, so object changes arrive only while the panel can be seen.
        /// </summary>
        private void M_visibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                UpdateInfo();
                SubscribeToEditedObjectChanged();
            }
            else
                UnsubscribeFromEditedObjectChanged();
        }

        private void UnsubscribeFromEditedObjectChanged()
        {
            m_iModifiable.UnsubscribeFromEditedObjectChangedCallBack();
        }

        private void SubscribeToEditedObjectChanged()
        {
            m_iModifiable.SubscribeToEditedObjectChangedCallBack(OnObjectToEditChanged);
        }

        /// <summary>
        /// Does not change which modifier panel is selected; only mapping and rotation state and
        /// button enabling follow the new object.
        /// </summary>
        private void OnObjectToEditChanged(Geom3D.Objects3d.Object3D obj)
        {
            SetEditedObjectForSetupMappingModifyer();
            ResetRotationNumerics();
            SetVisibleOfButtonsByObjectType(m_iModifiable.GetRoomObjectToEdit());
        }

        /// <summary>
        /// All buttons are enabled first and the exceptions are switched off afterwards, so nothing
        /// stays disabled from a previous object. A room object with a rectangular object light
        /// keeps only recalculate normals and mapping enabled, and the rotate control is disabled
        /// too. A Billboard keeps only mapping enabled, but its rotate control stays enabled. A
        /// null object is not a Billboard, so everything stays enabled.
        /// </summary>
        private void SetVisibleOfButtonsByObjectType(Datamodel.Architect.RoomObject roomObject)
        {
            m_buttonMirrorModifyer.Enabled = m_buttonFlipFacesModifyer.Enabled = m_buttonRecalculateNormalsModifyer.Enabled = m_buttonRotateModifier.Enabled = m_buttonSetupMappingModifyer.Enabled = true;
            m_rotateControl.Enabled = true;
            if (roomObject != null)
            {
                var lightProps = roomObject.CreateRoomObjectLight();
                if (lightProps != null && lightProps.ContainsRectangularObjectLight())
                {
                    m_buttonMirrorModifyer.Enabled = m_buttonFlipFacesModifyer.Enabled = m_buttonRotateModifier.Enabled = m_rotateControl.Enabled = false;
                    return;
                }
            }

            if (roomObject is Datamodel.Architect.Billboard)
            {
                m_buttonMirrorModifyer.Enabled = m_buttonFlipFacesModifyer.Enabled = m_buttonRecalculateNormalsModifyer.Enabled = m_buttonRotateModifier.Enabled = false;
                return;
            }
        }

        private void ResetRotationNumerics()
        {
            m_rotateControl.ResetToStartState();
        }

        /// <summary>
        /// Order matters: icons are set, handlers are attached, then UpdateInfo selects the initial
        /// panel.
        /// </summary>
        private void Initialize()
        {
            OnSkinThemeChanged();

            InitializeEvents();

            UpdateInfo();
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            OnSkinThemeChanged();
        }

        private void OnSkinThemeChanged()
        {
            SetButtonIcons();
        }

        private void UpdateInfo()
        {
            SetVisibleOfButtonsByObjectType(m_iModifiable.GetRoomObjectToEdit());

            SetPanelForEditedObjectType(m_iModifiable.GetRoomObjectToEdit());
        }

        /// <summary>
        /// A Billboard opens the mapping panel, the one button left enabled for it; anything else
        /// opens the mirror panel. Null sender and args are passed because the handlers ignore
        /// both.
        /// </summary>
        private void SetPanelForEditedObjectType(Datamodel.Architect.RoomObject obj)
        {
            if (obj is Datamodel.Architect.Billboard)
                ButtonSetupMappingModifierClicked(null, null);
            else
                ButtonFlipGeometryModifierClicked(null, null);
        }

        /// <summary>
        /// Controls.Clear only detaches the previous sub-control without disposing it, so the same
        /// instance can be attached again later.
        /// </summary>
        private void SetPanelModifierProperties(Control control, Panel panel)
        {
            panel.Controls.Clear();
            panel.Controls.Add(control);
        }


        private void InitializeEvents()
        {
            VisibleChanged += M_visibleChanged;
            // Rotation has no apply button: every change to a rotation numeric applies
            // immediately.
            m_rotateControl.RotationNumericsValueChanged += ButtonApplyRotationClicked;
            m_flipFacesControl.ApplyButtonClicked += ButtonApplyFlipFacesClicked;
            m_setupMappingControl.ButtonApplyClicked += ButtonApplyMappingClicked;
            m_mirrorControl.ButtonApplyClicked += ButtonApplyMirrorClicked;
            m_recalculateNormalsControl.ButtonApplyClicked += ButtonApplyRecalculateNormalsClicked;
            
            // Static event subscription. The SkinManager holds a reference to this panel until
            // Dispose removes it.
            SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void ButtonApplyRecalculateNormalsClicked(object sender, EventArgs e)
        {
            m_iModifiable.RecalculateNormalsUsingSmoothAngle(m_recalculateNormalsControl.SmoothAngle);
        }

        private void ButtonApplyMirrorClicked(object sender, EventArgs e)
        {
            m_iModifiable.Mirror(m_mirrorControl.MirrorAlongX, m_mirrorControl.MirrorAlongY, m_mirrorControl.MirrorAlongZ);
        }

        private void ButtonApplyRotationClicked(object sender, EventArgs e)
        {
            // Passes the angle changes computed by the rotate control, not absolute angles.
            m_iModifiable.Rotate(m_rotateControl.CalculateChangedAngleX(), m_rotateControl.CalculateChangedAngleY(), m_rotateControl.CalculateChangedAngleZ());
        }

        private void ButtonApplyMappingClicked(object sender, EventArgs e)
        {
            // Rotations are entered in degrees and converted to radians, for example 90 * π / 180
            // ≈ 1.5708; sizes and translations pass through unchanged.
            m_iModifiable.ApplyMapping(m_setupMappingControl.MappingLength,
                m_setupMappingControl.MappingWidth,
                m_setupMappingControl.MappingHeight,
                m_setupMappingControl.MappingRotationX*Math.PI/180,
                m_setupMappingControl.MappingRotationY*Math.PI/180,
                m_setupMappingControl.MappingRotationZ*Math.PI/180,
                m_setupMappingControl.MappingTranslationX,
                m_setupMappingControl.MappingTranslationY,
                m_setupMappingControl.MappingTranslationZ);
        }

        private void ButtonApplyFlipFacesClicked(object sender, EventArgs e)
        {
            m_iModifiable.FlipNormals();
        }

        private void SetButtonIcons()
        {
            // If one icon lookup throws, the assignments after it in this block are skipped and
            // the error is reported instead of being thrown.
            try
            {
                m_buttonRecalculateNormalsModifyer.Icon = SkinManager.GetIconById("MaterialEditor\\Recalculate_Normals.ico", 32);
                m_buttonSetupMappingModifyer.Icon = SkinManager.GetIconById("MaterialEditor\\Box_Mapping.ico", 32);
                m_buttonRotateModifier.Icon = SkinManager.GetIconById("LevelEditor\\RotateCW.ico", 32);
                m_buttonFlipFacesModifyer.Icon = SkinManager.GetIconById("Modifiers\\Flip_faces.ico", 32);
                m_buttonMirrorModifyer.Icon = SkinManager.GetIconById("Modifiers\\Flip_geometry.ico", 32);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("TextureBoxMappingDialog::Constructor", "", ex, "", true);
            }
        }

        private void ButtonFlipFacesModifierClicked(object sender, EventArgs e)
        {
            SetCheckOfButtons(m_buttonFlipFacesModifyer);
            SetPanelModifierProperties(m_flipFacesControl, m_panelModifierProperties);
        }

        private void ButtonFlipGeometryModifierClicked(object sender, EventArgs e)
        {
            SetCheckOfButtons(m_buttonMirrorModifyer);
            SetPanelModifierProperties(m_mirrorControl, m_panelModifierProperties);
        }

        private void ButtonSetupMappingModifierClicked(object sender, EventArgs e)
        {
            SetCheckOfButtons(m_buttonSetupMappingModifyer);
            SetPanelModifierProperties(m_setupMappingControl, m_panelModifierProperties);
            SetEditedObjectForSetupMappingModifyer();
        }

        /// <summary>
        /// Called both on selecting mapping and on object change, so the mapping control is
        /// re-pointed at the current object and reset each time.
        /// </summary>
        private void SetEditedObjectForSetupMappingModifyer()
        {
            m_setupMappingControl.SetEditedObject(m_iModifiable.GetObject3DToEdit());
            m_setupMappingControl.ResetToStartState();
        }

        private void ButtonRecalculateNormalsModifierClicked(object sender, EventArgs e)
        {
            SetCheckOfButtons(m_buttonRecalculateNormalsModifyer);
            SetPanelModifierProperties(m_recalculateNormalsControl, m_panelModifierProperties);
        }

        private void ButtonRotateModifierClicked(object sender, EventArgs e)
        {
            SetCheckOfButtons(m_buttonRotateModifier);
            SetPanelModifierProperties(m_rotateControl, m_panelModifierProperties);
        }


        /// <summary>
        /// The buttons have AutoCheck off, so checking is managed here; after this call exactly one
        /// of the five is checked.
        /// </summary>
        private void SetCheckOfButtons(AdvancedButton button)
        {
            SetAllButtonSelectionsToFalse();
            button.Checked = true;
        }

        private void SetAllButtonSelectionsToFalse()
        {
            m_buttonFlipFacesModifyer.Checked = m_buttonMirrorModifyer.Checked = m_buttonRecalculateNormalsModifyer.Checked = m_buttonRotateModifier.Checked = m_buttonSetupMappingModifyer.Checked = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a single-column table with a fixed 212 px row for the selector group and a
        /// fixed 425 px row for the options group; the options panel docks to the bottom of its
        /// group.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelModifierProperties = new System.Windows.Forms.Panel();
            this.m_buttonSetupMappingModifyer = new AdvancedButton();
            this.m_buttonFlipFacesModifyer = new AdvancedButton();
            this.m_buttonRecalculateNormalsModifyer = new AdvancedButton();
            this.m_buttonMirrorModifyer = new AdvancedButton();
            this.m_buttonRotateModifier = new AdvancedButton();
            this.separatedGroupBox2 = new SeparatedGroupBox(this.components);
            this.m_GroupBoxModifierOptions = new SeparatedGroupBox(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.separatedGroupBox2.SuspendLayout();
            this.m_GroupBoxModifierOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelModifierProperties
            // 
            this.m_panelModifierProperties.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panelModifierProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelModifierProperties.Location = new System.Drawing.Point(3, 36);
            this.m_panelModifierProperties.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelModifierProperties.Name = "m_panelModifierProperties";
            this.m_panelModifierProperties.Size = new System.Drawing.Size(289, 610);
            this.m_panelModifierProperties.TabIndex = 0;
            // 
            // m_buttonSetupMappingModifyer
            // 
            this.m_buttonSetupMappingModifyer.AdvancedMode = false;
            this.m_buttonSetupMappingModifyer.AutoCheck = false;
            this.m_buttonSetupMappingModifyer.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSetupMappingModifyer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSetupMappingModifyer.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonSetupMappingModifyer.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonSetupMappingModifyer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSetupMappingModifyer.Checked = false;
            this.m_buttonSetupMappingModifyer.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSetupMappingModifyer.Description = "Customize texture wrapping";
            this.m_buttonSetupMappingModifyer.DisabledIcon = null;
            this.m_buttonSetupMappingModifyer.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSetupMappingModifyer.Icon = null;
            this.m_buttonSetupMappingModifyer.IconMouseDown = null;
            this.m_buttonSetupMappingModifyer.IconMouseOver = null;
            this.m_buttonSetupMappingModifyer.Location = new System.Drawing.Point(104, 38);
            this.m_buttonSetupMappingModifyer.Name = "m_buttonSetupMappingModifyer";
            this.m_buttonSetupMappingModifyer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSetupMappingModifyer.ShowDialogIndicator = false;
            this.m_buttonSetupMappingModifyer.ShowSettingsIndicator = false;
            this.m_buttonSetupMappingModifyer.Size = new System.Drawing.Size(85, 80);
            this.m_buttonSetupMappingModifyer.Style = ButtonStyles.Normal;
            this.m_buttonSetupMappingModifyer.TabIndex = 1;
            this.m_buttonSetupMappingModifyer.Text = "Map texture";
            this.m_buttonSetupMappingModifyer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSetupMappingModifyer.TextOffset = 0;
            this.m_buttonSetupMappingModifyer.UseVisualStyleBackColor = false;
            this.m_buttonSetupMappingModifyer.Click += new System.EventHandler(this.ButtonSetupMappingModifierClicked);
            // 
            // m_buttonFlipFacesModifyer
            // 
            this.m_buttonFlipFacesModifyer.AdvancedMode = false;
            this.m_buttonFlipFacesModifyer.AutoCheck = false;
            this.m_buttonFlipFacesModifyer.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFlipFacesModifyer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlipFacesModifyer.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonFlipFacesModifyer.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonFlipFacesModifyer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlipFacesModifyer.Checked = false;
            this.m_buttonFlipFacesModifyer.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonFlipFacesModifyer.Description = "Flip faces of object";
            this.m_buttonFlipFacesModifyer.DisabledIcon = null;
            this.m_buttonFlipFacesModifyer.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlipFacesModifyer.Icon = null;
            this.m_buttonFlipFacesModifyer.IconMouseDown = null;
            this.m_buttonFlipFacesModifyer.IconMouseOver = null;
            this.m_buttonFlipFacesModifyer.Location = new System.Drawing.Point(56, 124);
            this.m_buttonFlipFacesModifyer.Name = "m_buttonFlipFacesModifyer";
            this.m_buttonFlipFacesModifyer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlipFacesModifyer.ShowDialogIndicator = false;
            this.m_buttonFlipFacesModifyer.ShowSettingsIndicator = false;
            this.m_buttonFlipFacesModifyer.Size = new System.Drawing.Size(85, 80);
            this.m_buttonFlipFacesModifyer.Style = ButtonStyles.Normal;
            this.m_buttonFlipFacesModifyer.TabIndex = 3;
            this.m_buttonFlipFacesModifyer.Text = "Flip faces";
            this.m_buttonFlipFacesModifyer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonFlipFacesModifyer.TextOffset = 0;
            this.m_buttonFlipFacesModifyer.UseVisualStyleBackColor = false;
            this.m_buttonFlipFacesModifyer.Click += new System.EventHandler(this.ButtonFlipFacesModifierClicked);
            // 
            // m_buttonRecalculateNormalsModifyer
            // 
            this.m_buttonRecalculateNormalsModifyer.AdvancedMode = false;
            this.m_buttonRecalculateNormalsModifyer.AutoCheck = false;
            this.m_buttonRecalculateNormalsModifyer.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRecalculateNormalsModifyer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRecalculateNormalsModifyer.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonRecalculateNormalsModifyer.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonRecalculateNormalsModifyer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRecalculateNormalsModifyer.Checked = false;
            this.m_buttonRecalculateNormalsModifyer.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRecalculateNormalsModifyer.Description = "Recalculate normals using specified smooth angle";
            this.m_buttonRecalculateNormalsModifyer.DisabledIcon = null;
            this.m_buttonRecalculateNormalsModifyer.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRecalculateNormalsModifyer.Icon = null;
            this.m_buttonRecalculateNormalsModifyer.IconMouseDown = null;
            this.m_buttonRecalculateNormalsModifyer.IconMouseOver = null;
            this.m_buttonRecalculateNormalsModifyer.Location = new System.Drawing.Point(195, 38);
            this.m_buttonRecalculateNormalsModifyer.Name = "m_buttonRecalculateNormalsModifyer";
            this.m_buttonRecalculateNormalsModifyer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRecalculateNormalsModifyer.ShowDialogIndicator = false;
            this.m_buttonRecalculateNormalsModifyer.ShowSettingsIndicator = false;
            this.m_buttonRecalculateNormalsModifyer.Size = new System.Drawing.Size(85, 80);
            this.m_buttonRecalculateNormalsModifyer.Style = ButtonStyles.Normal;
            this.m_buttonRecalculateNormalsModifyer.TabIndex = 2;
            this.m_buttonRecalculateNormalsModifyer.Text = "Recalculate normals";
            this.m_buttonRecalculateNormalsModifyer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRecalculateNormalsModifyer.TextOffset = 0;
            this.m_buttonRecalculateNormalsModifyer.UseVisualStyleBackColor = false;
            this.m_buttonRecalculateNormalsModifyer.Click += new System.EventHandler(this.ButtonRecalculateNormalsModifierClicked);
            // 
            // m_buttonMirrorModifyer
            // 
            this.m_buttonMirrorModifyer.AdvancedMode = false;
            this.m_buttonMirrorModifyer.AutoCheck = false;
            this.m_buttonMirrorModifyer.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonMirrorModifyer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonMirrorModifyer.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonMirrorModifyer.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonMirrorModifyer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonMirrorModifyer.Checked = false;
            this.m_buttonMirrorModifyer.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonMirrorModifyer.Description = "Mirror geometry along specified axis";
            this.m_buttonMirrorModifyer.DisabledIcon = null;
            this.m_buttonMirrorModifyer.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonMirrorModifyer.Icon = null;
            this.m_buttonMirrorModifyer.IconMouseDown = null;
            this.m_buttonMirrorModifyer.IconMouseOver = null;
            this.m_buttonMirrorModifyer.Location = new System.Drawing.Point(13, 38);
            this.m_buttonMirrorModifyer.Name = "m_buttonMirrorModifyer";
            this.m_buttonMirrorModifyer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonMirrorModifyer.ShowDialogIndicator = false;
            this.m_buttonMirrorModifyer.ShowSettingsIndicator = false;
            this.m_buttonMirrorModifyer.Size = new System.Drawing.Size(85, 80);
            this.m_buttonMirrorModifyer.Style = ButtonStyles.Normal;
            this.m_buttonMirrorModifyer.TabIndex = 0;
            this.m_buttonMirrorModifyer.Text = "Flip geometry";
            this.m_buttonMirrorModifyer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonMirrorModifyer.TextOffset = 0;
            this.m_buttonMirrorModifyer.UseVisualStyleBackColor = false;
            this.m_buttonMirrorModifyer.Click += new System.EventHandler(this.ButtonFlipGeometryModifierClicked);
            // 
            // m_buttonRotateModifier
            // 
            this.m_buttonRotateModifier.AdvancedMode = false;
            this.m_buttonRotateModifier.AutoCheck = false;
            this.m_buttonRotateModifier.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRotateModifier.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRotateModifier.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonRotateModifier.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonRotateModifier.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRotateModifier.Checked = false;
            this.m_buttonRotateModifier.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRotateModifier.Description = "Rotate geometry of object along specified axes";
            this.m_buttonRotateModifier.DisabledIcon = null;
            this.m_buttonRotateModifier.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRotateModifier.Icon = null;
            this.m_buttonRotateModifier.IconMouseDown = null;
            this.m_buttonRotateModifier.IconMouseOver = null;
            this.m_buttonRotateModifier.Location = new System.Drawing.Point(147, 124);
            this.m_buttonRotateModifier.Name = "m_buttonRotateModifier";
            this.m_buttonRotateModifier.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRotateModifier.ShowDialogIndicator = false;
            this.m_buttonRotateModifier.ShowSettingsIndicator = false;
            this.m_buttonRotateModifier.Size = new System.Drawing.Size(85, 80);
            this.m_buttonRotateModifier.Style = ButtonStyles.Normal;
            this.m_buttonRotateModifier.TabIndex = 4;
            this.m_buttonRotateModifier.Text = "Rotate";
            this.m_buttonRotateModifier.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRotateModifier.TextOffset = 0;
            this.m_buttonRotateModifier.UseVisualStyleBackColor = false;
            this.m_buttonRotateModifier.Click += new System.EventHandler(this.ButtonRotateModifierClicked);
            // 
            // separatedGroupBox2
            // 
            this.separatedGroupBox2.BottomBorderImage = null;
            this.separatedGroupBox2.BottomBorderType = SeparatedGroupBoxBorderTypes.Shadow;
            this.separatedGroupBox2.Controls.Add(this.m_buttonMirrorModifyer);
            this.separatedGroupBox2.Controls.Add(this.m_buttonRecalculateNormalsModifyer);
            this.separatedGroupBox2.Controls.Add(this.m_buttonRotateModifier);
            this.separatedGroupBox2.Controls.Add(this.m_buttonFlipFacesModifyer);
            this.separatedGroupBox2.Controls.Add(this.m_buttonSetupMappingModifyer);
            this.separatedGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatedGroupBox2.DrawLeftLine = false;
            this.separatedGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.separatedGroupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.separatedGroupBox2.Name = "separatedGroupBox2";
            this.separatedGroupBox2.Size = new System.Drawing.Size(295, 212);
            this.separatedGroupBox2.TabIndex = 0;
            this.separatedGroupBox2.TabStop = false;
            this.separatedGroupBox2.Text = "Select Modifier";
            this.separatedGroupBox2.TopBorderImage = null;
            this.separatedGroupBox2.TopBorderType = SeparatedGroupBoxBorderTypes.Gradient;
            // 
            // m_GroupBoxModifierOptions
            // 
            this.m_GroupBoxModifierOptions.BottomBorderImage = null;
            this.m_GroupBoxModifierOptions.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_GroupBoxModifierOptions.Controls.Add(this.m_panelModifierProperties);
            this.m_GroupBoxModifierOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GroupBoxModifierOptions.DrawLeftLine = false;
            this.m_GroupBoxModifierOptions.Location = new System.Drawing.Point(0, 212);
            this.m_GroupBoxModifierOptions.Margin = new System.Windows.Forms.Padding(0);
            this.m_GroupBoxModifierOptions.Name = "m_GroupBoxModifierOptions";
            this.m_GroupBoxModifierOptions.Padding = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.m_GroupBoxModifierOptions.Size = new System.Drawing.Size(295, 643);
            this.m_GroupBoxModifierOptions.TabIndex = 1;
            this.m_GroupBoxModifierOptions.TabStop = false;
            this.m_GroupBoxModifierOptions.Text = "Modifier options";
            this.m_GroupBoxModifierOptions.TopBorderImage = null;
            this.m_GroupBoxModifierOptions.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_GroupBoxModifierOptions, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.separatedGroupBox2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 212F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 425F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(295, 855);
            this.tableLayoutPanel1.TabIndex = 34;
            // 
            // Modifiers3DControl
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Modifiers3DControl";
            this.Size = new System.Drawing.Size(295, 855);
            this.separatedGroupBox2.ResumeLayout(false);
            this.m_GroupBoxModifierOptions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
