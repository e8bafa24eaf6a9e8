using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
#if OTHER_VERSION
using Priteza.Datamodel.Architect.Enum;
#endif
using Priteza.Datamodel.Architect.SanitaryObjects;
#if OTHER_VERSION
using Priteza.Datamodel.GlobalModel;
#endif
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
#if OTHER_VERSION
using Priteza.Framework.Localization;
#endif
#if OTHER_VERSION
using Priteza.Framework.Log;
#endif
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;

namespace SanitaryBrowser
{
	public partial class SanitaryPropertiesForm : PritezaDialog
	{
		private GridViewerBase m_object3DViewer;
		#region Consts

		// Panel oranı
		private const double m_fRatio = 1.3;

		#endregion

		#region Private Fields

		private readonly WPFControls.Sanitary.SanitaryPropertiesInfoPanel m_wpfInfoPanel;
		private List<ISanitary> m_sanitaryObjects = null;

		private IContainer components;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
		private System.Windows.Forms.Panel m_panelLeft;
		private System.Windows.Forms.Splitter m_splitterLeft;
		private EditDrametroInfoControl m_saniObjectPropertiesControl;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel m_panelMain;
		private System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;

		#endregion

		#region Constructor & Destructor

		public SanitaryPropertiesForm()
		{
			InitializeComponent();
			InitializeObject3DViewer();

			m_wpfInfoPanel = new WPFControls.Sanitary.SanitaryPropertiesInfoPanel();
			m_hostInfoPanel.Child = m_wpfInfoPanel;

			// The handler is registered on a static event and removed again in Dispose.
			SkinManager.SkinThemeChanged += OnSkinUpdate;
		}
		#endregion

		#region Protected Methods

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				// Layout is suspended so the resize, width cap and centering are laid out in one
				// pass.
				SuspendLayout();
				Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 60, Screen.FromControl(this));
				// Caps the width at 1.3 times the height after the screen fit, so on a wide screen
				// the dialog does not stretch past that shape. For example, a height of 600 allows
				// a width of at most 780; a narrower form is left as it is.
				int iSize = Convert.ToInt32(this.Height * m_fRatio);
				if (iSize < this.Width)
				{
					this.Width = iSize;
				}
				CenterToScreen();
				ResumeLayout();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try
			{
				((IObject3DViewer)m_object3DViewer).Reset(0.3926991f, -0.3926991f);
				ShowMesh();
				m_saniObjectPropertiesControl.LoadObjects(m_sanitaryObjects);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("EditDrametroInfoForm::OnLoad", "", ex, "", true);
				this.Close();
			}

			// This check runs even when the try block has already closed the form, so both reports
			// can appear for one failed load.
			if (m_object3DViewer.IsSceneGraphNull())
			{
				ErrorManager.Report("EditDrametroInfoForm::OnLoad", "m_object3DViewer.Failed - 'SceneGraph == null'", true, true, "");
				this.Close();
			}
		}

		#endregion

		#region Private Methods

		private void OnSkinUpdate(object sender, EventArgs e)
		{
			UpdateIcons();
		}

		private void UpdateIcons()
		{
			m_buttonOk.Icon = SkinManager.GetOkIcon();
			m_buttonCancel.Icon = SkinManager.GetCancelIcon();
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				// The edits are applied before the OK button's DialogResult closes the dialog.
				m_saniObjectPropertiesControl.ApplyChanges();
			}
		}

		/// <summary>
		/// Must be called before the form loads, because OnLoad reads this list.
		/// </summary>
		public void SetSanitaryObjects(List<ISanitary> saniList)
		{
			m_sanitaryObjects = saniList;
		}

		private void InitializeObject3DViewer()
		{
			m_object3DViewer = new GridViewerBase(true);
			m_panelMain.Controls.Add(m_object3DViewer);
			m_object3DViewer.Dock = DockStyle.Fill;
			m_object3DViewer.AllowDrop = true;
			m_object3DViewer.ReloadGrid();
		}

		private void ShowMesh()
		{
			// The preview and info panel only show something when exactly one object is set and it
			// is an DrametroObjectData; an empty, null or multi-item list clears the viewer instead.
			DrametroObjectData saniData = (null != m_sanitaryObjects && 1 == m_sanitaryObjects.Count) ? m_sanitaryObjects[0] as DrametroObjectData : null;

			if (null != saniData)
			{
				Object3D geo = saniData.DrametroObject.Build();
				// The built geometry is cloned before CompileTransform, so the transform is
				// compiled on the copy and not on the object returned by Build.
				geo = geo.Clone();
				geo.CompileTransform();
				((IObject3DViewer)m_object3DViewer).ShowObject(geo);
				m_wpfInfoPanel.SetSanitaryObject(m_sanitaryObjects[0]);
			}
			else
			{
				((IObject3DViewer)m_object3DViewer).ShowObject((Object3D)null);
			}

			m_object3DViewer.Refresh();
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SkinManager.SkinThemeChanged -= OnSkinUpdate;
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelLeft = new System.Windows.Forms.Panel();
            this.m_saniObjectPropertiesControl = new EditDrametroInfoControl();
            this.m_splitterLeft = new System.Windows.Forms.Splitter();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_panelBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_panelLeft.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_hostInfoPanel);
            this.m_panelBottom.Controls.Add(this.panel1);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 877);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(1134, 85);
            this.m_panelBottom.TabIndex = 34;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_hostInfoPanel
            // 
            this.m_hostInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_hostInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_hostInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_hostInfoPanel.Name = "m_hostInfoPanel";
            this.m_hostInfoPanel.Size = new System.Drawing.Size(963, 85);
            this.m_hostInfoPanel.TabIndex = 6;
            this.m_hostInfoPanel.Text = "elementHost1";
            this.m_hostInfoPanel.Child = null;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.m_buttonCancel);
            this.panel1.Controls.Add(this.m_buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(963, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(171, 85);
            this.panel1.TabIndex = 5;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(27, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 85);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 2;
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
            this.m_buttonOk.Location = new System.Drawing.Point(99, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 85);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // m_panelLeft
            // 
            this.m_panelLeft.Controls.Add(this.m_saniObjectPropertiesControl);
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new System.Drawing.Size(382, 877);
            this.m_panelLeft.TabIndex = 35;
            // 
            // m_saniObjectPropertiesControl
            // 
            this.m_saniObjectPropertiesControl.AutoScroll = true;
            this.m_saniObjectPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_saniObjectPropertiesControl.Location = new System.Drawing.Point(0, 0);
            this.m_saniObjectPropertiesControl.Name = "m_saniObjectPropertiesControl";
            this.m_saniObjectPropertiesControl.Size = new System.Drawing.Size(354, 809);
            this.m_saniObjectPropertiesControl.TabIndex = 0;
            // 
            // m_splitterLeft
            // 
            this.m_splitterLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitterLeft.Location = new System.Drawing.Point(362, 0);
            this.m_splitterLeft.Name = "m_splitterLeft";
            this.m_splitterLeft.Size = new System.Drawing.Size(6, 877);
            this.m_splitterLeft.TabIndex = 0;
            this.m_splitterLeft.TabStop = false;
            // 
            // m_panelMain
            // 
            this.m_panelMain.BackColor = System.Drawing.Color.Transparent;
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(368, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(511, 877);
            this.m_panelMain.TabIndex = 1;
            // 
            // SaniObjectPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(1134, 962);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_splitterLeft);
            this.Controls.Add(this.m_panelLeft);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(980, 600);
            this.Name = "SaniObjectPropertiesForm";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Object Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.m_panelLeft.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
