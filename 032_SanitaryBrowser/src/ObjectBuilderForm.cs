/*
 * A modal dialog for editing an IDM object. The left tabs hold a carcase-properties control and an
 * editable-properties control, and the right side shows a 3D preview. LoadObject sets up the form
 * once, hands the object to both controls, resets the camera and builds the preview. Carcase edits
 * raise ObjectParametersChanged, which rebuilds the preview through OnObjectChanged. After the
 * dialog closes, PropagateObject writes both controls' state into an object the caller supplies.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using static Priteza.Framework.Get;
using CommonClasses;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using System.Windows.Forms;
using ObjectViewer;

namespace SanitaryBrowser
{
	public partial class ObjectBuilderForm : System.Windows.Forms.Form
	{
		private Object3DViewerControl m_object3DViewer;
		/// <summary>
		/// Guards EnsureInitialized so that skin, viewer and combo boxes are set up once, whether
		/// OnLoad or LoadObject runs first.
		/// </summary>
		private bool m_isInitilized;

		/// <summary>
		/// Flipped by the Open/Close button and cleared by each LoadObject, so a new object starts
		/// in the non-group view.
		/// </summary>
		private bool m_showSymmetricalObjects;

		private bool m_forceRefresh;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel m_panelBottom;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;

		private System.Windows.Forms.Panel m_panelLeft;

		private System.Windows.Forms.Splitter m_splitterLeft;

		private System.Windows.Forms.Panel m_panelObject3DViewer;

		private CarcasePropertiesControl m_idmObjectCarcasePropertiesControl;

		private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlObjectBuilder;

		private System.Windows.Forms.TabPage m_tabPageCarcaseShape;

		private System.Windows.Forms.TabPage m_tabPageProperties;

		private IdmObjectEditorControl m_idmObjectEditablePropertiesControl;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAnimationOpenClose;

		public ObjectBuilderForm()
		{
			InitializeComponent();
			// At 96 DPI the designer sizes are used as they are. At any other DPI, the tab item
			// size is replaced by a compensated 160x30.
			if (base.DeviceDpi != 96)
			{
				m_tabControlObjectBuilder.ItemSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(160, 30));
			}
		}

		private Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject CurrIDMObject
		{
			get;
			set;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			EnsureInitialized();
		}

		private void OnObjectParametersChanged(object sender, System.EventArgs e)
		{
			ApplySkin();
		}

		private void ApplySkin()
		{
			m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
			m_buttonAnimationOpenClose.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\PaintDWTexture.ico", 32);
		}

		private void InitializeObject3DViewer()
		{
			m_object3DViewer = new Object3DViewerControl(true);
			m_panelObject3DViewer.Controls.Add(m_object3DViewer);
			m_object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			m_object3DViewer.SetCameraDistance(250f);
			m_object3DViewer.SetViewMode(IObject3DViewer.ViewMode.DepthCuevingMatte);
			m_object3DViewer.Name = "m_object3DViewer";
			m_object3DViewer.TabIndex = 15;
			m_object3DViewer.BringToFront();
			m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
			m_object3DViewer.Visible = true;
		}

		private void ResetObject3DViewerSettings()
		{
			m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
			// 0.3926991 is π/8 radians, so the camera angles are 22.5° and -22.5°. The distance of
			// 740 replaces the 250 set in InitializeObject3DViewer.
			m_object3DViewer.Reset(0.3926991f, -0.3926991f, 740f);
		}

		protected virtual void EnsureInitialized()
		{
			if (!m_isInitilized)
			{
				ApplySkin();
				InitializeObject3DViewer();
				// Failures while loading the icon are swallowed, so the form still opens with its
				// default icon.
				try
				{
					base.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
				}
				catch (System.Exception)
				{
				}
				// Runs before any LoadObject reaches the control, because LoadObject calls
				// EnsureInitialized first.
				m_idmObjectCarcasePropertiesControl.PopulateComboBoxes();
				m_isInitilized = true;
			}
		}

		public void LoadObject(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject currIDMObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMDatabaseInfo databaseInfo)
		{
			EnsureInitialized();
			// Must be set before the Open/Close button is used, because its handler clones this
			// object.
			CurrIDMObject = currIDMObject;
			m_idmObjectCarcasePropertiesControl.LoadObject(currIDMObject, databaseInfo);
			m_idmObjectEditablePropertiesControl.DisplayObject(currIDMObject);
			ResetObject3DViewerSettings();
			UpdateObject(currIDMObject);
			m_showSymmetricalObjects = false;
		}

		private void UpdateObject(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject currIDMObject)
		{
			Object3D object3D = SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(currIDMObject));
			m_object3DViewer.ShowObject(object3D);
			// Refresh repaints the preview at once instead of waiting for the next paint message.
			m_object3DViewer.Refresh();
		}

		private void OnObjectChanged(object sender, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject currIDMObject)
		{
			UpdateObject(currIDMObject);
		}

		internal void PropagateObject(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
		{
			// The caller owns the target object. Carcase state is copied first, then the editable
			// fields are written.
			m_idmObjectCarcasePropertiesControl.CopyStateTo(idmObject);
			m_idmObjectEditablePropertiesControl.WriteToObject(idmObject);
		}

		internal string GetEditableName()
		{
			return m_idmObjectEditablePropertiesControl.GetOrderNumber();
		}

		private void OnButtonOpenCloseClick(object sender, System.EventArgs e)
		{
			using (new WaitCursor())
			{
				m_showSymmetricalObjects = !m_showSymmetricalObjects;
				// Cloning keeps CurrIDMObject unchanged. The second argument is the inverse of the
				// flag, so the first click sets the flag true and passes false.
				Object3D object3D = SanitaryGeometryBuilder.BuildObject3DGroup(new IDMObjectData(CurrIDMObject.Clone()), !m_showSymmetricalObjects);
				m_object3DViewer.ShowObject(object3D);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires carcase parameter changes to OnObjectChanged and the Open/Close click to its
		/// handler. Cancel is the form's CancelButton, and OK returns DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.m_tabControlObjectBuilder = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_tabPageCarcaseShape = new System.Windows.Forms.TabPage();
			this.m_idmObjectCarcasePropertiesControl = new CarcasePropertiesControl();
			this.m_tabPageProperties = new System.Windows.Forms.TabPage();
			this.m_idmObjectEditablePropertiesControl = new IdmObjectEditorControl();
			this.m_splitterLeft = new System.Windows.Forms.Splitter();
			this.m_panelObject3DViewer = new System.Windows.Forms.Panel();
			this.m_buttonAnimationOpenClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelBottom.SuspendLayout();
			this.m_panelLeft.SuspendLayout();
			this.m_tabControlObjectBuilder.SuspendLayout();
			this.m_tabPageCarcaseShape.SuspendLayout();
			this.m_tabPageProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_buttonAnimationOpenClose);
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 1514);
			this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(2858, 138);
			this.m_panelBottom.TabIndex = 4;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new System.Drawing.Point(2570, 0);
			this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonCancel.TabIndex = 6;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new System.Drawing.Point(2714, 0);
			this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
			this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonOk.TabIndex = 5;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Controls.Add(this.m_tabControlObjectBuilder);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(1114, 1514);
			this.m_panelLeft.TabIndex = 145;
			// 
			// m_tabControlObjectBuilder
			// 
			this.m_tabControlObjectBuilder.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
			this.m_tabControlObjectBuilder.BackColorGradient = System.Drawing.Color.Silver;
			this.m_tabControlObjectBuilder.BackColorGradientSelected = System.Drawing.Color.LightGray;
			this.m_tabControlObjectBuilder.BoldFont = true;
			this.m_tabControlObjectBuilder.ControlColor = System.Drawing.SystemColors.Control;
			this.m_tabControlObjectBuilder.Controls.Add(this.m_tabPageCarcaseShape);
			this.m_tabControlObjectBuilder.Controls.Add(this.m_tabPageProperties);
			this.m_tabControlObjectBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControlObjectBuilder.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlObjectBuilder.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_tabControlObjectBuilder.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
			this.m_tabControlObjectBuilder.HotTrack = true;
			this.m_tabControlObjectBuilder.ItemSize = new System.Drawing.Size(160, 36);
			this.m_tabControlObjectBuilder.LeftActiveLine = false;
			this.m_tabControlObjectBuilder.LeftBorder = false;
			this.m_tabControlObjectBuilder.LineActiveStatusColor = System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_tabControlObjectBuilder.LineStatusColor = System.Drawing.Color.FromArgb(213, 213, 213);
			this.m_tabControlObjectBuilder.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlObjectBuilder.Margin = new System.Windows.Forms.Padding(0);
			this.m_tabControlObjectBuilder.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.m_tabControlObjectBuilder.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(178, 178, 178);
			this.m_tabControlObjectBuilder.Multiline = true;
			this.m_tabControlObjectBuilder.Name = "m_tabControlObjectBuilder";
			this.m_tabControlObjectBuilder.Padding = new System.Drawing.Point(6, 8);
			this.m_tabControlObjectBuilder.SelectedIndex = 0;
			this.m_tabControlObjectBuilder.Size = new System.Drawing.Size(1114, 1514);
			this.m_tabControlObjectBuilder.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlObjectBuilder.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Normal;
			this.m_tabControlObjectBuilder.TabButtonBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_tabControlObjectBuilder.TabIndex = 149;
			this.m_tabControlObjectBuilder.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
			// 
			// m_tabPageCarcaseShape
			// 
			this.m_tabPageCarcaseShape.Controls.Add(this.m_idmObjectCarcasePropertiesControl);
			this.m_tabPageCarcaseShape.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageCarcaseShape.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_tabPageCarcaseShape.Name = "m_tabPageCarcaseShape";
			this.m_tabPageCarcaseShape.Size = new System.Drawing.Size(1106, 1470);
			this.m_tabPageCarcaseShape.TabIndex = 13;
			this.m_tabPageCarcaseShape.Text = "Carcase Shape ";
			this.m_tabPageCarcaseShape.UseVisualStyleBackColor = true;
			// 
			// m_idmObjectCarcasePropertiesControl
			// 
			this.m_idmObjectCarcasePropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_idmObjectCarcasePropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_idmObjectCarcasePropertiesControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_idmObjectCarcasePropertiesControl.Name = "m_idmObjectCarcasePropertiesControl";
			this.m_idmObjectCarcasePropertiesControl.Size = new System.Drawing.Size(1106, 1470);
			this.m_idmObjectCarcasePropertiesControl.TabIndex = 148;
			this.m_idmObjectCarcasePropertiesControl.ObjectParametersChanged += new System.EventHandler<Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject>(this.OnObjectChanged);
			// 
			// m_tabPageProperties
			// 
			this.m_tabPageProperties.Controls.Add(this.m_idmObjectEditablePropertiesControl);
			this.m_tabPageProperties.Location = new System.Drawing.Point(4, 40);
			this.m_tabPageProperties.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_tabPageProperties.Name = "m_tabPageProperties";
			this.m_tabPageProperties.Size = new System.Drawing.Size(1106, 1469);
			this.m_tabPageProperties.TabIndex = 14;
			this.m_tabPageProperties.Text = "Properties";
			this.m_tabPageProperties.UseVisualStyleBackColor = true;
			// 
			// m_idmObjectEditablePropertiesControl
			// 
			this.m_idmObjectEditablePropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_idmObjectEditablePropertiesControl.Location = new System.Drawing.Point(0, 0);
			this.m_idmObjectEditablePropertiesControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_idmObjectEditablePropertiesControl.Name = "m_idmObjectEditablePropertiesControl";
			this.m_idmObjectEditablePropertiesControl.Size = new System.Drawing.Size(1106, 1469);
			this.m_idmObjectEditablePropertiesControl.TabIndex = 0;
			// 
			// m_splitterLeft
			// 
			this.m_splitterLeft.Location = new System.Drawing.Point(1114, 0);
			this.m_splitterLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_splitterLeft.Name = "m_splitterLeft";
			this.m_splitterLeft.Size = new System.Drawing.Size(4, 1514);
			this.m_splitterLeft.TabIndex = 146;
			this.m_splitterLeft.TabStop = false;
			// 
			// m_panelObject3DViewer
			// 
			this.m_panelObject3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelObject3DViewer.Location = new System.Drawing.Point(1118, 0);
			this.m_panelObject3DViewer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelObject3DViewer.Name = "m_panelObject3DViewer";
			this.m_panelObject3DViewer.Size = new System.Drawing.Size(1740, 1514);
			this.m_panelObject3DViewer.TabIndex = 147;
			// 
			// m_buttonAnimationOpenClose
			// 
			this.m_buttonAnimationOpenClose.ActiveTextColor = false;
			this.m_buttonAnimationOpenClose.AdvancedMode = false;
			this.m_buttonAnimationOpenClose.AutoCheck = false;
			this.m_buttonAnimationOpenClose.AutoScaleIcon = false;
			this.m_buttonAnimationOpenClose.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAnimationOpenClose.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAnimationOpenClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAnimationOpenClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAnimationOpenClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAnimationOpenClose.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAnimationOpenClose.Checked = false;
			this.m_buttonAnimationOpenClose.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAnimationOpenClose.Description = "";
			this.m_buttonAnimationOpenClose.DisabledIcon = null;
			this.m_buttonAnimationOpenClose.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonAnimationOpenClose.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAnimationOpenClose.Icon = null;
			this.m_buttonAnimationOpenClose.IconMouseDown = null;
			this.m_buttonAnimationOpenClose.IconMouseOver = null;
			this.m_buttonAnimationOpenClose.Id = null;
			this.m_buttonAnimationOpenClose.IgnoreSkin = false;
			this.m_buttonAnimationOpenClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAnimationOpenClose.Location = new System.Drawing.Point(2346, 0);
			this.m_buttonAnimationOpenClose.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonAnimationOpenClose.Name = "m_buttonAnimationOpenClose";
			this.m_buttonAnimationOpenClose.OneLine = false;
			this.m_buttonAnimationOpenClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAnimationOpenClose.ShowDialogIndicator = false;
			this.m_buttonAnimationOpenClose.ShowMenuIndicator = false;
			this.m_buttonAnimationOpenClose.ShowSettingsIndicator = false;
			this.m_buttonAnimationOpenClose.Size = new System.Drawing.Size(224, 138);
			this.m_buttonAnimationOpenClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonAnimationOpenClose.TabIndex = 18;
			this.m_buttonAnimationOpenClose.Text = "Open\\Close";
			this.m_buttonAnimationOpenClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonAnimationOpenClose.TextAntiAlias = false;
			this.m_buttonAnimationOpenClose.TextOffset = 0;
			this.m_buttonAnimationOpenClose.UseOverline = false;
			this.m_buttonAnimationOpenClose.UseRightLine = false;
			this.m_buttonAnimationOpenClose.UseVisualStyleBackColor = false;
			this.m_buttonAnimationOpenClose.Click += new System.EventHandler(this.OnButtonOpenCloseClick);
			// 
			// IDMObjectBuilderForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(2858, 1652);
			this.Controls.Add(this.m_panelObject3DViewer);
			this.Controls.Add(this.m_splitterLeft);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelBottom);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "IDMObjectBuilderForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Kitchen Object Builder";
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelLeft.ResumeLayout(false);
			this.m_tabControlObjectBuilder.ResumeLayout(false);
			this.m_tabPageCarcaseShape.ResumeLayout(false);
			this.m_tabPageProperties.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
