/*
 * Builds a dialog that imports a 3D model, wraps it in a new catalogue entry for a given series,
 * and shows it in a preview viewer beside a properties editor. The caller first calls
 * SetSaniSeries, because ImportObject reads that series when it creates the entry. An import,
 * started by the import button or by calling ImportObject, sets Object3D, SaniObject and
 * ObjectPreviewImage together. Later size edits rescale both the model and the entry. OK copies
 * the order number and price into the entry, and the dialog's result closes it.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;

#endregion

namespace SanitaryBrowser
{
    #region AddSaniObjectForm

    public partial class AddSaniObjectForm : PritezaDialog
    {
        /// <summary>
        /// Created on demand by InitializeObject3DViewer, not by InitializeComponent, so it stays
        /// null until the form first loads or an import runs; Clear and ImportObject check for
        /// that.
        /// </summary>
        private Object3DViewerControl m_object3DViewer;
        #region Members

        private IContainer components;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private Panel m_panelPreview;
        private AdvancedButton m_buttonImportObject;
        private SeparatedGroupBox m_groupBoxProperties;
        private SaniObjectPropertiesControl m_saniObjectPropertiesControl;

        #endregion

        #region Constructors

        public AddSaniObjectForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region InitializeObject3DViewer

        /// <summary>
        /// Adds the viewer to the preview panel and docks it to fill, so the panel's layout size
        /// sets the preview area.
        /// </summary>
        private void InitializeObject3DViewer()
        {
            m_object3DViewer = new Object3DViewerControl(true);
            m_panelPreview.Controls.Add(m_object3DViewer);
            ((IObject3DViewer)m_object3DViewer).SetPickingType(IObject3DViewer.PickingTypes.Object);
            m_object3DViewer.Name = "m_object3DViewer";
            m_object3DViewer.TabIndex = 15;
            m_object3DViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            m_object3DViewer.BringToFront();
            m_object3DViewer.Visible = true;
            m_object3DViewer.Dock = DockStyle.Fill;
        }

        #endregion InitializeObject3DViewer

        #region Properties

        public Object3D Object3D { get; private set; }

        public Image ObjectPreviewImage { get; private set; }

        public SaniObject SaniObject { get; private set; }

        private SaniSeries SaniSeries { get; set; }

        #endregion Properties

        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnFormLoaded();
        }

        #endregion OnLoad

        #region OnFormLoaded

        /// <summary>
        /// Only the first load creates the viewer and gives it an empty scene; an import done
        /// before loading has already created it.
        /// </summary>
        private void OnFormLoaded()
        {
            UpdateIcons();
            if (m_object3DViewer == null)
            {
                InitializeObject3DViewer();
                ((IObject3DViewer)m_object3DViewer).ShowObject(null);
            }

            // Removing before adding keeps a single subscription when the form loads more than
            // once; Dispose removes it again.
            Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        #endregion OnFormLoaded

        #region SkinManager_SkinThemeChanged

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        #endregion SkinManager_SkinThemeChanged

        #region UpdateIcons

        private void UpdateIcons()
        {
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonImportObject.Icon = Get.SkinManager.GetIconById("Main\\Import.ico", 32);
        }

        #endregion UpdateIcons

        #region SetSaniSeries

        /// <summary>
        /// Clear runs first because it also nulls SaniSeries; assigning the series before calling
        /// Clear would discard it.
        /// </summary>
        public void SetSaniSeries(SaniSeries saniSeries)
        {
            Clear();
            SaniSeries = saniSeries;
        }

        #endregion SetSaniSeries

        #region ResetSanitaryObjectPreview

        /// <summary>
        /// Restores the background and resets the camera after the fitted screenshot has been
        /// taken, so the saved image keeps the fitted framing.
        /// </summary>
        private void ResetSanitaryObjectPreview()
        {
            m_object3DViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ((IObject3DViewer)m_object3DViewer).Reset(0.3926991f, -0.3926991f);
        }

        #endregion ResetSanitaryObjectPreview

        #region ImportObject

        /// <summary>
        /// A null fileName passes null to the import operation in the file slot; otherwise the
        /// given file is imported. The result is cast with "as", so any non-Object3D result leaves
        /// Object3D null and skips the rest.
        /// </summary>
        internal void ImportObject(System.Windows.Forms.Form form, string fileName = null)
        {
            if (fileName == null)
            {
                Object3D = Get.OperationManager.Execute(@"void Irrlicht3DView::ImportObject3D(bool)",
                        new object[] { false, null, form }) as Object3D;
            }
            else
            {
                Object3D = Get.OperationManager.Execute(@"void Irrlicht3DView::ImportObject3D(bool)",
                        new object[] { false, fileName, form }) as Object3D;
            }

            if (Object3D != null)
            {
                // Every text field of the new entry, and later IntegrationOriginalFileName, comes
                // from Object3D.Tag, so Tag must be non-null. The entry starts with id 0 and the
                // unknown object type.
                SaniObject = new SaniObject(0u, string.Empty, SaniSeries,
                        Object3D.Tag.ToString(), Object3D.Tag.ToString(), Object3D.Tag.ToString(),
                        SanitaryObjectTypeManager.Instance.UnknownType.ObjectTypeID);

                if (m_object3DViewer == null)
                {
                    InitializeObject3DViewer();
                }

                SaniObject.IntegrationOriginalFileName = Object3D.Tag.ToString();
                // The viewer gets a clone, so scaling the form's Object3D never changes the
                // displayed instance until ObjectSizeChanged sends a new clone.
                m_saniObjectPropertiesControl.Show(SaniObject, Object3D);
                ((IObject3DViewer)m_object3DViewer).ShowObject(Object3D.Clone());
                ((IObject3DViewer)m_object3DViewer).FitObject();
                // The 256 by 256 preview is taken after FitObject, so the whole model is framed in
                // it.
                ObjectPreviewImage = m_object3DViewer.TakeScreenShot(256, 256, 1, 1);
                ResetSanitaryObjectPreview();
            }
        }

        #endregion ImportObject

        #region Clear

        /// <summary>
        /// Keeps the viewer itself and only empties its scene; the viewer may still be null if the
        /// form never loaded.
        /// </summary>
        public void Clear()
        {
            m_saniObjectPropertiesControl.Clear();
            if (m_object3DViewer != null)
            {
                ((IObject3DViewer)m_object3DViewer).ShowObject(null);
            }

            Object3D = null;
            SaniObject = null;
            SaniSeries = null;
            ObjectPreviewImage = null;
        }

        #endregion Clear

        #region m_buttonImportObject_Click

        private void m_buttonImportObject_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                ImportObject(this, null);
            }
        }

        #endregion m_buttonImportObject_Click

        #region m_buttonOk_Click

        /// <summary>
        /// The order number and price entered go into the new catalogue entry.
        /// </summary>
        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // With no import there is no entry, and OK only closes the dialog through its
            // DialogResult.
            if (SaniObject != null)
            {
                SaniObject.OrderNumber = m_saniObjectPropertiesControl.GetOrderNumber();
                SaniObject.SetPrice(m_saniObjectPropertiesControl.GetPrice());
            }
        }

        #endregion m_buttonOk_Click

        #region m_saniObjectPropertiesControl_ObjectSizeChanged

        /// <summary>
        /// A size edit scales the imported model and the entry's sizes, and shows the result.
        /// </summary>
        private void m_saniObjectPropertiesControl_ObjectSizeChanged(object sender, Vector3D scale)
        {
            // Object3D is non-null only after a successful import, which also creates SaniObject,
            // so this check covers both.
            if (Object3D == null)
            {
                return;
            }
            // The transform is replaced by the given scale rather than multiplied into it, while
            // the entry's sizes are multiplied by each new scale. For example, width 80 with
            // scale.X 1.5 becomes 120.
            Object3D.Transform = (ITransform3D)Matrix4D.BuildScale(scale.X, scale.Y, scale.Z);
            Object3D.CompileTransform();
            SaniObject.Width *= scale.X;
            SaniObject.Thickness *= scale.Y;
            SaniObject.Height *= scale.Z;
            ((IObject3DViewer)m_object3DViewer).ShowObject(Object3D.Clone());
        }

        #endregion m_saniObjectPropertiesControl_ObjectSizeChanged

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing here releases the skin manager's reference to this form.
                Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region InitializeComponent

        private void InitializeComponent()
        {
            m_panelBottom = new Panel();
            m_buttonCancel = new AdvancedButton();
            m_buttonOk = new AdvancedButton();
            m_panelPreview = new Panel();
            m_buttonImportObject = new AdvancedButton();
            m_groupBoxProperties = new SeparatedGroupBox();
            m_saniObjectPropertiesControl = new SaniObjectPropertiesControl();
            m_panelBottom.SuspendLayout();
            m_groupBoxProperties.SuspendLayout();
            SuspendLayout();

            // m_panelBottom
            m_panelBottom.BorderStyle = BorderStyle.None;
            m_panelBottom.BackColor = Color.FromArgb(233, 229, 224);
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Location = new Point(0, 418);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size(844, 72);
            m_panelBottom.TabIndex = 3;

            // m_buttonCancel
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new Point(682, 6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(72, 72);
            m_buttonCancel.Style = ButtonStyles.Standard;
            m_buttonCancel.TabIndex = 1;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseVisualStyleBackColor = false;

            // m_buttonOk
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BorderStyleLeft = BorderStyles.None;
            m_buttonOk.BorderStyleRight = BorderStyles.None;
            m_buttonOk.BottomColorGradient = Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = DockStyle.Right;
            m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new Point(760, 6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.Orientation = Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new Size(72, 72);
            m_buttonOk.Style = ButtonStyles.Standard;
            m_buttonOk.TabIndex = 0;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_buttonOk.Click += m_buttonOk_Click;

            // m_panelPreview
            m_panelPreview.BorderStyle = BorderStyle.None;
            m_panelPreview.Location = new Point(371, 12);
            m_panelPreview.Name = "m_panelPreview";
            m_panelPreview.Size = new Size(466, 359);
            m_panelPreview.TabIndex = 1;

            // m_buttonImportObject
            m_buttonImportObject.AdvancedMode = false;
            m_buttonImportObject.AutoCheck = false;
            m_buttonImportObject.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonImportObject.BackColorGradient = Color.White;
            m_buttonImportObject.BorderStyleLeft = BorderStyles.None;
            m_buttonImportObject.BorderStyleRight = BorderStyles.None;
            m_buttonImportObject.BottomColorGradient = Color.Empty;
            m_buttonImportObject.Checked = false;
            m_buttonImportObject.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonImportObject.Description = "";
            m_buttonImportObject.DisabledIcon = null;
            m_buttonImportObject.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonImportObject.Icon = null;
            m_buttonImportObject.IconMouseDown = null;
            m_buttonImportObject.IconMouseOver = null;
            m_buttonImportObject.Location = new Point(371, 377);
            m_buttonImportObject.Name = "m_buttonImportObject";
            m_buttonImportObject.Orientation = Orientation.Horizontal;
            m_buttonImportObject.ShowDialogIndicator = false;
            m_buttonImportObject.ShowSettingsIndicator = false;
            m_buttonImportObject.Size = new Size(466, 41);
            m_buttonImportObject.Style = ButtonStyles.Flat;
            m_buttonImportObject.TabIndex = 0;
            m_buttonImportObject.Text = "Import 3D Object ...";
            m_buttonImportObject.TextOffset = 0;
            m_buttonImportObject.UseVisualStyleBackColor = true;
            m_buttonImportObject.Click += m_buttonImportObject_Click;

            // m_groupBoxProperties
            m_groupBoxProperties.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            m_groupBoxProperties.Controls.Add(m_saniObjectPropertiesControl);
            m_groupBoxProperties.DrawLeftLine = false;
            m_groupBoxProperties.Location = new Point(12, 12);
            m_groupBoxProperties.Name = "m_groupBoxProperties";
            m_groupBoxProperties.Size = new Size(353, 426);
            m_groupBoxProperties.TabIndex = 2;
            m_groupBoxProperties.TabStop = false;
            m_groupBoxProperties.Text = "Properties";
            m_groupBoxProperties.TextLocationX = 0;
            m_groupBoxProperties.TextLocationY = 0;
            m_groupBoxProperties.TopBorderType = SeparatedGroupBoxBorderTypes.None;

            // m_saniObjectPropertiesControl
            m_saniObjectPropertiesControl.AutoScroll = true;
            m_saniObjectPropertiesControl.BackColor = Color.Transparent;
            m_saniObjectPropertiesControl.Location = new Point(3, 15);
            m_saniObjectPropertiesControl.Name = "m_saniObjectPropertiesControl";
            m_saniObjectPropertiesControl.Size = new Size(349, 378);
            m_saniObjectPropertiesControl.TabIndex = 0;
            m_saniObjectPropertiesControl.ObjectSizeChanged +=
                    new SaniObjectPropertiesControl.SizeChangedHandler(m_saniObjectPropertiesControl_ObjectSizeChanged);

            // AddSaniObjectForm
            AcceptButton = m_buttonOk;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(844, 512);
            Controls.Add(m_groupBoxProperties);
            Controls.Add(m_buttonImportObject);
            Controls.Add(m_panelPreview);
            Controls.Add(m_panelBottom);
            Name = "AddSaniObjectForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Object";
            m_panelBottom.ResumeLayout(false);
            m_groupBoxProperties.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion InitializeComponent
    }

    #endregion AddSaniObjectForm
}
