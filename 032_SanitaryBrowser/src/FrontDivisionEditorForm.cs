/*
 * Dialog for editing the front divisions of an IDMObject: a division list control sits on the left
 * and a 3D preview on the right. LoadObject keeps the caller's object and edits a clone of it.
 * Each DivisionChanged event from the left control writes the divisions into the clone, rebuilds
 * its geometry and shows the changed division half opened. OK copies the clone's divisions back
 * onto the original, while Cancel leaves the original untouched. The viewer exists only after
 * EnsureInitialized, so both OnLoad and LoadObject call it first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObjectViewer;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public class FrontDivisionEditorForm : PritezaDialog
    {
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent; its DivisionChanged event
        /// drives every preview rebuild.
        /// </summary>
        private FrontDivisionControl m_frontDivisionControl;

        /// <summary>
        /// Stays null until EnsureInitialized runs, so every method that touches the viewer depends
        /// on that call having happened.
        /// </summary>
        private Object3DViewerControl m_object3DViewer;

        /// <summary>
        /// Keeps EnsureInitialized to one run, so the skin is applied once and SkinThemeChanged
        /// gets a single handler.
        /// </summary>
        private bool m_initialized;

        /// <summary>
        /// Open/close toggle state for the preview; LoadObject resets it to false for each new
        /// object.
        /// </summary>
        private bool m_animationOpen;

        private IContainer components;

        private Panel m_panelLeft;

        private Panel m_panelBottom;

        private AdvancedButton m_buttonCancel;

        private AdvancedButton m_buttonOk;

        private Splitter m_splitter;

        private Panel m_panelMain;

        private RichTextBox m_textBoxDescription;

        private AdvancedButton m_buttonSaveToDb;

        private AdvancedButton m_buttonAnimationOpenClose;

        public FrontDivisionEditorForm()
        {
            InitializeComponent();
            m_frontDivisionControl = new FrontDivisionControl();
            m_frontDivisionControl.Dock = DockStyle.Fill;
            m_frontDivisionControl.DivisionChanged += OnDivisionChanged;
            m_panelLeft.Controls.Add(m_frontDivisionControl);
        }

        /// <summary>
        /// Working clone that all edits go to; null until LoadObject, which is why OnShown checks
        /// it.
        /// </summary>
        private IDMObject IdmObject { get; set; }

        /// <summary>
        /// Object passed to LoadObject; only its FrontDivisions is ever written, and only on OK.
        /// </summary>
        private IDMObject IdmObjectOriginal { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnsureInitialized();
        }

        protected void EnsureInitialized()
        {
            if (m_initialized)
            {
                return;
            }

            ApplySkin();
            CreateObjectViewer();
            // Dispose removes this handler, and the m_initialized flag keeps it from being added
            // twice.
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
            m_initialized = true;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkin();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Redraws the clone once the form is visible; if no object was loaded, the viewer
            // stays empty.
            if (IdmObject != null)
            {
                m_object3DViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
                m_object3DViewer.Refresh();
            }
        }

        private void ApplySkin()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            m_buttonAnimationOpenClose.Icon = Get.SkinManager.GetIconById("Main\\PaintDWTexture.ico", 32);
        }

        private void CreateObjectViewer()
        {
            // Added to m_panelMain and docked to fill it; the 250 camera distance is replaced
            // later by ResetViewerCamera.
            m_object3DViewer = new Object3DViewerControl(true);
            m_panelMain.Controls.Add(m_object3DViewer);
            m_object3DViewer.Dock = DockStyle.Fill;
            m_object3DViewer.SetCameraDistance(250f);
            m_object3DViewer.SetViewMode(IObject3DViewer.ViewMode.Shaded);
            m_object3DViewer.Name = "m_object3DViewer";
            m_object3DViewer.TabIndex = 15;
            m_object3DViewer.BringToFront();
            m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
            m_object3DViewer.Visible = true;
            m_object3DViewer.Size = new Size(900, 500);
        }

        private void ResetViewerCamera()
        {
            m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
            // 0.017453292 is pi/180, so the first two arguments are +22.5 and -22.5 degrees in
            // radians (about ±0.393), with 740 as the distance.
            m_object3DViewer.Reset(22.5f * 0.017453292f, -22.5f * 0.017453292f, 740f);
        }

        public void LoadObject(IDMObject idmObject)
        {
            EnsureInitialized();
            IdmObjectOriginal = idmObject;
            // Edits go to the clone so that the caller's object only changes when OK is pressed.
            IdmObject = idmObject.Clone();
            // The clone takes its Readonly flag straight from the original's database info.
            IdmObject.ProductGroup.Series.DatabaseInfo.Readonly = IdmObjectOriginal.ProductGroup.Series.DatabaseInfo.Readonly;
            m_animationOpen = false;
            string description = idmObject.Description;
            if (!string.IsNullOrEmpty(description))
            {
                // Stored descriptions mark line breaks with <br>, and these become newlines for
                // the RichTextBox; null or empty text passes through unchanged.
                description = description.Replace("<br>", "\n");
            }

            m_textBoxDescription.Text = description;
            IDMStringHelper.GetInstallationInformationKeyName(idmObject.InstallationInformationKeys.FirstOrDefault());
            // Builds the title from order number and sizes, for example width 600, thickness 18
            // and height 700 gives "600 x 18 x 700", followed by type, front appearance and class
            // names.
            Text = "Front Division -  " + idmObject.OrderNumber + ";   " + idmObject.Width + " x " + idmObject.Thickness + " x " + idmObject.Height;
            Text += ";   " + IDMStringHelper.GetTypeKeyName(idmObject.BaseType);
            Text = Text + "; " + IDMStringHelper.GetFrontAppearanceName(idmObject.TypeKey.TK_FRONT_APPEARANCE) + "; " + IDMStringHelper.GetTypeKeyClass(idmObject.TypeKeyClass);
            m_object3DViewer.ShowObject(SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(IdmObject)));
            // Cleared before LoadDivisions fills the left control for this object.
            DivisionCache.RowCells.Clear();
            m_frontDivisionControl.LoadDivisions(idmObject);
            // Runs after ShowObject so every newly loaded object starts from the same camera
            // angles and distance.
            ResetViewerCamera();
            m_object3DViewer.Refresh();
            m_object3DViewer.Visible = true;
            m_object3DViewer.BringToFront();
        }

        /// <summary>
        /// Rebuilds the preview from the current divisions. Only cached parts whose Tag equals
        /// divisionId are posed half opened; untagged and other parts are shown as built.
        /// </summary>
        private void OnDivisionChanged(object sender, uint divisionId)
        {
            IdmObject.FrontDivisions = m_frontDivisionControl.GetFrontDivisions();
            IDMObjectData idmobjectData = new IDMObjectData(IdmObject);
            Priteza.Geom3D.Objects3d.Object3D object3D = idmobjectData.IDMObject.BuildGeometry(false);
            Object3DGroup previewGroup = new Object3DGroup();
            previewGroup.Children.Add(object3D);
            foreach(var transformableObject3DPart in idmobjectData.IDMObject.CachedTransformableParts)
            {
                if(transformableObject3DPart.Object3D.Tag != null && (uint)transformableObject3DPart.Object3D.Tag == divisionId)
                {
                    if(transformableObject3DPart.TransformationType == TransformationTypes.Translation && (uint)transformableObject3DPart.Object3D.Tag == divisionId)
                    {
                        // Half of the allowed travel: MaxShift 400 gives Shift 200, moved as 200
                        // times each ShiftDirection component.
                        transformableObject3DPart.Shift = transformableObject3DPart.MaxShift / 2.0;
                        Priteza.Geom3D.Matrix4D transform = Priteza.Geom3D.Matrix4D.BuildTranslation(transformableObject3DPart.Shift * transformableObject3DPart.ShiftDirection.X, transformableObject3DPart.Shift * transformableObject3DPart.ShiftDirection.Y, transformableObject3DPart.Shift * transformableObject3DPart.ShiftDirection.Z);
                        transformableObject3DPart.CompileTransform(transform); // adds to the part's existing transform
                    }
                    else if(transformableObject3DPart.TransformationType == TransformationTypes.Rotation)
                    {
                        // Half of the allowed swing, for example MaxAngle 90 gives Angle 45.
                        transformableObject3DPart.Angle = transformableObject3DPart.MaxAngle / 2.0;
                        Priteza.Geom3D.Matrix4D rotation = Priteza.Geom3D.Matrix4D.BuildRotation(transformableObject3DPart.RotVector, transformableObject3DPart.Angle);
                        Priteza.Geom3D.Matrix4D pivotTranslation = Priteza.Geom3D.Matrix4D.BuildTranslation(-transformableObject3DPart.MaxX, -transformableObject3DPart.MaxY, -transformableObject3DPart.MaxZ);
                        Priteza.Geom3D.Matrix4D pivotRotation = new Priteza.Geom3D.Matrix4D();
                        // Places the rotation between the pivot translation and its inverse, so
                        // the part turns about the point set by MaxX, MaxY and MaxZ and not about
                        // the origin.
                        pivotRotation = pivotRotation * pivotTranslation.Inverse;
                        pivotRotation = pivotRotation * rotation;
                        pivotRotation = pivotRotation * pivotTranslation;
                        transformableObject3DPart.CompileTransform(pivotRotation); // adds to the part's existing transform
                    }
                }
                // Every cached part is added whether or not it was posed, so the preview shows the
                // whole object.
                previewGroup.Children.Add(transformableObject3DPart.Object3D);
            }
            // Runs after the parts are collected; previewGroup still holds references to them.
            idmobjectData.IDMObject.ClearGeometryCache();
            m_object3DViewer.ShowObject(previewGroup);
            m_object3DViewer.Refresh();
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            // Only the divisions go back to the original; the button's DialogResult.OK closes the
            // dialog.
            IdmObjectOriginal.FrontDivisions = IdmObject.FrontDivisions;
        }

        private void OnButtonSaveToDbClick(object sender, EventArgs e)
        {
        }

        private void OnButtonAnimationOpenCloseClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_animationOpen = !m_animationOpen;
                // Builds from a fresh clone so that toggling never changes IdmObject; the second
                // argument is the inverse of the new open state.
                var previewGroup = SanitaryGeometryBuilder.BuildObject3DGroup(new IDMObjectData(IdmObject.Clone()), !m_animationOpen);
                m_object3DViewer.ShowObject(previewGroup);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Unsubscribes so the skin manager no longer holds a reference to this form after
                // disposal.
                Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a left panel for the division control, a splitter, a bottom strip with the
        /// description and buttons, and a main panel that the viewer later fills. Cancel is the
        /// form's CancelButton, and Save to Db starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            m_panelLeft = new System.Windows.Forms.Panel();
            m_panelBottom = new System.Windows.Forms.Panel();
            m_buttonAnimationOpenClose = new AdvancedButton();
            m_textBoxDescription = new System.Windows.Forms.RichTextBox();
            m_buttonSaveToDb = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_splitter = new System.Windows.Forms.Splitter();
            m_panelMain = new System.Windows.Forms.Panel();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelLeft
            // 
            m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelLeft.Location = new System.Drawing.Point(0, 0);
            m_panelLeft.Margin = new System.Windows.Forms.Padding(4);
            m_panelLeft.Name = "m_panelLeft";
            m_panelLeft.Size = new System.Drawing.Size(1662, 1579);
            m_panelLeft.TabIndex = 0;
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonAnimationOpenClose);
            m_panelBottom.Controls.Add(m_textBoxDescription);
            m_panelBottom.Controls.Add(m_buttonSaveToDb);
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(1662, 1416);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(2);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(1196, 163);
            m_panelBottom.TabIndex = 2;
            // 
            // m_buttonAnimationOpenClose
            // 
            m_buttonAnimationOpenClose.ActiveTextColor = false;
            m_buttonAnimationOpenClose.AdvancedMode = false;
            m_buttonAnimationOpenClose.AutoCheck = false;
            m_buttonAnimationOpenClose.AutoScaleIcon = false;
            m_buttonAnimationOpenClose.BackColor = System.Drawing.Color.Transparent;
            m_buttonAnimationOpenClose.BackColorGradient = System.Drawing.Color.White;
            m_buttonAnimationOpenClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonAnimationOpenClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonAnimationOpenClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonAnimationOpenClose.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonAnimationOpenClose.Checked = false;
            m_buttonAnimationOpenClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonAnimationOpenClose.Description = "";
            m_buttonAnimationOpenClose.DisabledIcon = null;
            m_buttonAnimationOpenClose.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonAnimationOpenClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonAnimationOpenClose.Icon = null;
            m_buttonAnimationOpenClose.IconMouseDown = null;
            m_buttonAnimationOpenClose.IconMouseOver = null;
            m_buttonAnimationOpenClose.Id = null;
            m_buttonAnimationOpenClose.IgnoreSkin = false;
            m_buttonAnimationOpenClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonAnimationOpenClose.Location = new System.Drawing.Point(684, 0);
            m_buttonAnimationOpenClose.Margin = new System.Windows.Forms.Padding(6);
            m_buttonAnimationOpenClose.Name = "m_buttonAnimationOpenClose";
            m_buttonAnimationOpenClose.OneLine = false;
            m_buttonAnimationOpenClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonAnimationOpenClose.ShowDialogIndicator = false;
            m_buttonAnimationOpenClose.ShowMenuIndicator = false;
            m_buttonAnimationOpenClose.ShowSettingsIndicator = false;
            m_buttonAnimationOpenClose.Size = new System.Drawing.Size(224, 163);
            m_buttonAnimationOpenClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonAnimationOpenClose.TabIndex = 17;
            m_buttonAnimationOpenClose.Text = "Open\\Close";
            m_buttonAnimationOpenClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonAnimationOpenClose.TextAntiAlias = false;
            m_buttonAnimationOpenClose.TextOffset = 0;
            m_buttonAnimationOpenClose.UseOverline = false;
            m_buttonAnimationOpenClose.UseRightLine = false;
            m_buttonAnimationOpenClose.UseVisualStyleBackColor = false;
            m_buttonAnimationOpenClose.Click += OnButtonAnimationOpenCloseClick;
            // 
            // m_textBoxDescription
            // 
            m_textBoxDescription.Dock = System.Windows.Forms.DockStyle.Left;
            m_textBoxDescription.Location = new System.Drawing.Point(154, 0);
            m_textBoxDescription.Margin = new System.Windows.Forms.Padding(4);
            m_textBoxDescription.Name = "m_textBoxDescription";
            m_textBoxDescription.ReadOnly = true;
            m_textBoxDescription.Size = new System.Drawing.Size(500, 163);
            m_textBoxDescription.TabIndex = 1;
            m_textBoxDescription.Text = "";
            // 
            // m_buttonSaveToDb
            // 
            m_buttonSaveToDb.ActiveTextColor = false;
            m_buttonSaveToDb.AdvancedMode = false;
            m_buttonSaveToDb.AutoCheck = false;
            m_buttonSaveToDb.AutoScaleIcon = false;
            m_buttonSaveToDb.BackColor = System.Drawing.Color.Transparent;
            m_buttonSaveToDb.BackColorGradient = System.Drawing.Color.White;
            m_buttonSaveToDb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonSaveToDb.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonSaveToDb.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonSaveToDb.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonSaveToDb.Checked = false;
            m_buttonSaveToDb.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonSaveToDb.Description = "";
            m_buttonSaveToDb.DisabledIcon = null;
            m_buttonSaveToDb.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonSaveToDb.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonSaveToDb.Icon = null;
            m_buttonSaveToDb.IconMouseDown = null;
            m_buttonSaveToDb.IconMouseOver = null;
            m_buttonSaveToDb.Id = null;
            m_buttonSaveToDb.IgnoreSkin = false;
            m_buttonSaveToDb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonSaveToDb.Location = new System.Drawing.Point(0, 0);
            m_buttonSaveToDb.Margin = new System.Windows.Forms.Padding(6);
            m_buttonSaveToDb.Name = "m_buttonSaveToDb";
            m_buttonSaveToDb.OneLine = false;
            m_buttonSaveToDb.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonSaveToDb.ShowDialogIndicator = false;
            m_buttonSaveToDb.ShowMenuIndicator = false;
            m_buttonSaveToDb.ShowSettingsIndicator = false;
            m_buttonSaveToDb.Size = new System.Drawing.Size(154, 163);
            m_buttonSaveToDb.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonSaveToDb.TabIndex = 5;
            m_buttonSaveToDb.Text = "Save to Db";
            m_buttonSaveToDb.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonSaveToDb.TextAntiAlias = false;
            m_buttonSaveToDb.TextOffset = 0;
            m_buttonSaveToDb.UseOverline = false;
            m_buttonSaveToDb.UseRightLine = false;
            m_buttonSaveToDb.UseVisualStyleBackColor = false;
            m_buttonSaveToDb.Visible = false;
            m_buttonSaveToDb.Click += OnButtonSaveToDbClick;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(908, 0);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(144, 163);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonCancel.TabIndex = 4;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(1052, 0);
            m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(144, 163);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonOk.TabIndex = 3;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_buttonOk.Click += OnButtonOkClick;
            // 
            // m_splitter
            // 
            m_splitter.BackColor = System.Drawing.SystemColors.ControlDark;
            m_splitter.Location = new System.Drawing.Point(1662, 0);
            m_splitter.Margin = new System.Windows.Forms.Padding(4);
            m_splitter.Name = "m_splitter";
            m_splitter.Size = new System.Drawing.Size(4, 1416);
            m_splitter.TabIndex = 3;
            m_splitter.TabStop = false;
            // 
            // m_panelMain
            // 
            m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelMain.Location = new System.Drawing.Point(1666, 0);
            m_panelMain.Margin = new System.Windows.Forms.Padding(4);
            m_panelMain.Name = "m_panelMain";
            m_panelMain.Size = new System.Drawing.Size(1192, 1416);
            m_panelMain.TabIndex = 4;
            // 
            // IDMFrontDivisionEditorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new System.Drawing.Size(2858, 1579);
            Controls.Add(m_panelMain);
            Controls.Add(m_splitter);
            Controls.Add(m_panelBottom);
            Controls.Add(m_panelLeft);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = true;
            Name = "IDMFrontDivisionEditorForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "IDM Front Division Editor";
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
