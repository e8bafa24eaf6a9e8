/*
 * A dialog that shows one material object: an editor control in the left panel and a viewer that
 * fills the main panel, with buttons along the bottom. Callers pass either a MaterialObject or a
 * RegionMaterial to SetMaterialObject; a RegionMaterial is first wrapped into a new
 * MaterialObject. Both controls are initialized once, on whichever comes first: form init, a skin
 * theme change or the first SetMaterialObject. Edits raised by the editor replace the
 * MaterialObject property, which OK and Cancel leave for the caller to read through DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Rendering;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using MaterialObject = Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject;

namespace Priteza.MiroTo.MaterialBrowser
{
	public class MaterialPropertiesForm : PritezaDialog
	{
		#region Fields

		private MaterialObjectViewer m_viewerControl;

		private System.ComponentModel.IContainer components = null;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonOpen;
		private AdvancedButton m_buttonCancel;
		private Panel m_panelLeft;
		private Splitter m_splitter;
		private Panel m_panelMain;
		private MaterialEditorControl m_materialEditorControl;
		private AdvancedButton m_buttonMentalRayrender;
		private AdvancedButton m_button3Drender;
		private AdvancedButton m_buttonPTSettings;

		#endregion

		#region Constructors

		public MaterialPropertiesForm()
		{
			InitializeComponent();

			// The viewer is created in code after InitializeComponent, so it exists only once the
			// designer panels are built.
			m_viewerControl = new MaterialObjectViewer();
			m_viewerControl.Dock = DockStyle.Fill;
			m_panelMain.Controls.Add(m_viewerControl);

			//Editor ControlS material change event
			m_materialEditorControl.MaterialChanged += m_materialEditorControl_MaterialChanged;

			//Subscribe to skin manager event
			Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			UpdateTexts();
		}

		/// <summary>
		/// Runs from InitForm and on every theme change, so the one-time control initialization in
		/// StartWork may first happen here.
		/// </summary>
		private void UpdateTexts()
		{
			m_buttonOpen    .Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel  .Icon = Get.SkinManager.GetCancelIcon();
			m_button3Drender.Icon = Get.SkinManager.GetIconById("Main\\3d.ico",32);
			StartWork();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Set by StartWork and never cleared, so the viewer and editor initialize at most once per
		/// form.
		/// </summary>
		private bool IsInitalizedControl { get; set; } = false;
		public MaterialObject MaterialObject { get; private set; }
		private bool ReadOnly { get; set; }

		#endregion

		protected override void InitForm()
		{
			base.InitForm();
			UpdateTexts();
		}

		private void StartWork()
		{
			if (!IsInitalizedControl)
			{
				m_viewerControl		.InitControlIfNeed(false);
				m_materialEditorControl.InitControl();
				IsInitalizedControl = true;
			}
		}
		/// <summary>
		/// Устанавливает объект
		/// </summary>
		/// <param name="regionMaterial"></param>
		public void SetMaterialObject(RegionMaterial regionMaterial,bool readOnly=false)
		{
			// Copies the region material's details, texture size and price into a new
			// MaterialObject, which also keeps a reference to the region material itself.
			var  materialObject = new MaterialObject(0u);
			materialObject.OrderNumber = regionMaterial.Details.OrderNumber;
			materialObject.Name			 = regionMaterial.Details.Name;
			materialObject.Description  = regionMaterial.Details.Description;
			materialObject.TextureWidth = regionMaterial.TextureSize.Width;
			materialObject.TextureHeight = regionMaterial.TextureSize.Height;
			materialObject.Price  = regionMaterial.Details.Price.Value;
			materialObject.Material  = regionMaterial;
			materialObject.PreviewGeometryType = MaterialObject.PreviewGeometryTypes.MaterialSet;
      
			SetMaterialObject(materialObject, readOnly);
		}

		public void SetMaterialObject(MaterialObject materialObject,bool readOnly)
		{
			// Initializing first lets callers set an object before the form is shown.
			StartWork();

			ReadOnly = readOnly;
			MaterialObject = materialObject;

			m_viewerControl.Show(MaterialObject, false);
			m_materialEditorControl.SetMaterialObject(MaterialObject, ReadOnly);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			m_viewerControl.StopRenderMentalrayIfNeed();
		}

		#region Event Handlers

		/// <summary>
		/// The editor's latest object always becomes MaterialObject, but the viewer is redrawn only
		/// when the texture set changed.
		/// </summary>
		private void m_materialEditorControl_MaterialChanged(MaterialObject materialObject, bool textureSetChanged)
		{
			MaterialObject = materialObject;

			if (textureSetChanged)
			{
				m_viewerControl.Show(MaterialObject, false);
			}

		}

		private void m_buttonMentalRayrender_Click(object sender, EventArgs e)
		{
			// Both mode buttons auto-check, so the other one is unchecked to keep a single mode
			// shown as active.
			m_button3Drender.Checked = false;
			m_viewerControl.ViewerMode = ViewerModes.Mentalray;
			m_viewerControl.StartMentalrayRender(true);
		}

		private void m_button3D_Click(object sender, EventArgs e)
		{
			// Any running mental ray render is stopped before the viewer switches to 3D and
			// redraws the current object.
			m_viewerControl.StopRenderMentalrayIfNeed();
			m_buttonMentalRayrender.Checked = false;
			m_viewerControl.ViewerMode = ViewerModes._3D;
			m_viewerControl.Show(MaterialObject, false);
		}

		private void m_buttonMaterialEditor_Click(object sender, EventArgs e)
		{
			// The render settings are shown first, so the render that follows starts with them.
			PhotoTuningImageGenerator.Generator.ShowRednderSettings();
			m_viewerControl.ViewerMode = ViewerModes.Mentalray;
			m_viewerControl.StartMentalrayRender(true);

		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The skin manager's event holds a reference to this form, so the handler is
				// removed on dispose.
				Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_panelBottom = new Panel();
			m_buttonPTSettings = new AdvancedButton();
			m_buttonMentalRayrender = new AdvancedButton();
			m_button3Drender = new AdvancedButton();
			m_buttonOpen = new AdvancedButton();
			m_buttonCancel = new AdvancedButton();
			m_panelLeft = new Panel();
			m_materialEditorControl = new MaterialEditorControl();
			m_splitter = new Splitter();
			m_panelMain = new Panel();
			m_panelBottom.SuspendLayout();
			m_panelLeft.SuspendLayout();
			SuspendLayout();
			// 
			// m_panelBottom
			// 
			m_panelBottom.Controls.Add(m_buttonPTSettings);
			m_panelBottom.Controls.Add(m_buttonMentalRayrender);
			m_panelBottom.Controls.Add(m_button3Drender);
			m_panelBottom.Controls.Add(m_buttonCancel);
			m_panelBottom.Controls.Add(m_buttonOpen);
			m_panelBottom.Dock = DockStyle.Bottom;
			m_panelBottom.Location = new Point(0, 809);
			m_panelBottom.Name = "m_panelBottom";
			m_panelBottom.Size = new Size(1017, 84);
			m_panelBottom.TabIndex = 1;
			// 
			// m_buttonPTSettings
			// 
			m_buttonPTSettings.AdvancedMode = false;
			m_buttonPTSettings.Dock = DockStyle.Right;
			m_buttonPTSettings.AutoCheck = false;
			m_buttonPTSettings.BackColor = Color.Transparent;
			m_buttonPTSettings.BackColorGradient = Color.White;
			m_buttonPTSettings.BorderStyleLeft = default(BorderStyles);
			m_buttonPTSettings.BorderStyleRight = default(BorderStyles);
			m_buttonPTSettings.BottomColorGradient = Color.Empty;
			m_buttonPTSettings.Checked = false;
			m_buttonPTSettings.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonPTSettings.Description = "";
			m_buttonPTSettings.DisabledIcon = null;
			m_buttonPTSettings.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonPTSettings.Icon = null;
			m_buttonPTSettings.IconMouseDown = null;
			m_buttonPTSettings.IconMouseOver = null;
			m_buttonPTSettings.Location = new Point(758, 5);
			m_buttonPTSettings.Name = "m_buttonPTSettings";
			m_buttonPTSettings.Orientation = Orientation.Horizontal;
			m_buttonPTSettings.ShowDialogIndicator = false;
			m_buttonPTSettings.ShowSettingsIndicator = false;
			m_buttonPTSettings.Size = new Size(74, 74);
			m_buttonPTSettings.Style = default(ButtonStyles);
			m_buttonPTSettings.TabIndex = 6;
			m_buttonPTSettings.Text = "PT Settings";
			m_buttonPTSettings.TextAlign = ContentAlignment.BottomCenter;
			m_buttonPTSettings.TextAntiAlias = false;
			m_buttonPTSettings.TextOffset = 0;
			m_buttonPTSettings.UseVisualStyleBackColor = false;
			m_buttonPTSettings.Visible = false;
			m_buttonPTSettings.Click += new EventHandler(m_buttonMaterialEditor_Click);
			// 
			// m_buttonMentalRayrender
			// 
			m_buttonMentalRayrender.AdvancedMode = false;
			m_buttonMentalRayrender.Dock = DockStyle.Right;
			m_buttonMentalRayrender.AutoCheck = true;
			m_buttonMentalRayrender.BackColor = Color.Transparent;
			m_buttonMentalRayrender.BackColorGradient = Color.White;
			m_buttonMentalRayrender.BorderStyleLeft = default(BorderStyles);
			m_buttonMentalRayrender.BorderStyleRight = default(BorderStyles);
			m_buttonMentalRayrender.BottomColorGradient = Color.Empty;
			m_buttonMentalRayrender.Checked = false;
			m_buttonMentalRayrender.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonMentalRayrender.Description = "";
			m_buttonMentalRayrender.DisabledIcon = null;
			m_buttonMentalRayrender.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonMentalRayrender.Icon = null;
			m_buttonMentalRayrender.IconMouseDown = null;
			m_buttonMentalRayrender.IconMouseOver = null;
			m_buttonMentalRayrender.Location = new Point(678, 5);
			m_buttonMentalRayrender.Name = "m_buttonMentalRayrender";
			m_buttonMentalRayrender.Orientation = Orientation.Horizontal;
			m_buttonMentalRayrender.ShowDialogIndicator = false;
			m_buttonMentalRayrender.ShowSettingsIndicator = false;
			m_buttonMentalRayrender.Size = new Size(74, 74);
			m_buttonMentalRayrender.Style = default(ButtonStyles);
			m_buttonMentalRayrender.TabIndex = 4;
			m_buttonMentalRayrender.Text = "Photo tuning";
			m_buttonMentalRayrender.TextAlign = ContentAlignment.BottomCenter;
			m_buttonMentalRayrender.TextAntiAlias = false;
			m_buttonMentalRayrender.TextOffset = 0;
			m_buttonMentalRayrender.UseVisualStyleBackColor = false;
			m_buttonMentalRayrender.Click += new EventHandler(m_buttonMentalRayrender_Click);
			m_buttonMentalRayrender.Visible = false;
			// 
			// m_button3Drender
			// 
			m_button3Drender.AdvancedMode = false;
			m_button3Drender.Dock = DockStyle.Right;
			m_button3Drender.AutoCheck = true;
			m_button3Drender.BackColor = Color.Transparent;
			m_button3Drender.BackColorGradient = Color.White;
			m_button3Drender.BorderStyleLeft = default(BorderStyles);
			m_button3Drender.BorderStyleRight = default(BorderStyles);
			m_button3Drender.BottomColorGradient = Color.Empty;
			m_button3Drender.Checked = false;
			m_button3Drender.Visible = false;
			m_button3Drender.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_button3Drender.Description = "";
			m_button3Drender.DisabledIcon = null;
			m_button3Drender.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_button3Drender.Icon = null;
			m_button3Drender.IconMouseDown = null;
			m_button3Drender.IconMouseOver = null;
			m_button3Drender.Location = new Point(599, 5);
			m_button3Drender.Name = "m_button3Drender";
			m_button3Drender.Orientation = Orientation.Horizontal;
			m_button3Drender.ShowDialogIndicator = false;
			m_button3Drender.ShowSettingsIndicator = false;
			m_button3Drender.Size = new Size(74, 74);
			m_button3Drender.Style = default(ButtonStyles);
			m_button3Drender.TabIndex = 5;
			m_button3Drender.Text = "3D";
			m_button3Drender.TextAlign = ContentAlignment.BottomCenter;
			m_button3Drender.TextAntiAlias = false;
			m_button3Drender.TextOffset = 0;
			m_button3Drender.UseVisualStyleBackColor = false;
			m_button3Drender.Click += new EventHandler(m_button3D_Click);
			// 
			// m_buttonOpen
			// 
			m_buttonOpen.AdvancedMode = false;
			m_buttonOpen.Dock = DockStyle.Right;
			m_buttonOpen.AutoCheck = false;
			m_buttonOpen.BackColor = Color.Transparent;
			m_buttonOpen.BackColorGradient = Color.White;
			m_buttonOpen.BorderStyleLeft = default(BorderStyles);
			m_buttonOpen.BorderStyleRight = default(BorderStyles);
			m_buttonOpen.BottomColorGradient = Color.Empty;
			m_buttonOpen.Checked = false;
			m_buttonOpen.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonOpen.Description = "";
			m_buttonOpen.DialogResult = DialogResult.OK;
			m_buttonOpen.DisabledIcon = null;
			m_buttonOpen.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonOpen.Icon = null;
			m_buttonOpen.IconMouseDown = null;
			m_buttonOpen.IconMouseOver = null;
			m_buttonOpen.Location = new Point(931, 5);
			m_buttonOpen.Name = "m_buttonOpen";
			m_buttonOpen.Orientation = Orientation.Horizontal;
			m_buttonOpen.ShowDialogIndicator = false;
			m_buttonOpen.ShowSettingsIndicator = false;
			m_buttonOpen.Size = new Size(74, 74);
			m_buttonOpen.Style = default(ButtonStyles);
			m_buttonOpen.TabIndex = 2;
			m_buttonOpen.Text = "OK";
			m_buttonOpen.TextAlign = ContentAlignment.BottomCenter;
			m_buttonOpen.TextAntiAlias = false;
			m_buttonOpen.TextOffset = 0;
			m_buttonOpen.UseVisualStyleBackColor = false;
			// 
			// m_buttonCancel
			// 
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.Dock = DockStyle.Right;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.BackColor = Color.Transparent;
			m_buttonCancel.BackColorGradient = Color.White;
			m_buttonCancel.BorderStyleLeft = default(BorderStyles);
			m_buttonCancel.BorderStyleRight = default(BorderStyles);
			m_buttonCancel.BottomColorGradient = Color.Empty;
			m_buttonCancel.Checked = false;
			m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonCancel.Description = "";
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			m_buttonCancel.DisabledIcon = null;
			m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonCancel.Icon = null;
			m_buttonCancel.IconMouseDown = null;
			m_buttonCancel.IconMouseOver = null;
			m_buttonCancel.Location = new Point(852, 5);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new Size(74, 74);
			m_buttonCancel.Style = default(ButtonStyles);
			m_buttonCancel.TabIndex = 3;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			m_buttonCancel.TextAntiAlias = false;
			m_buttonCancel.TextOffset = 0;
			m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_panelLeft
			// 
			m_panelLeft.BackColor = SystemColors.ActiveBorder;
			m_panelLeft.Controls.Add(m_materialEditorControl);
			m_panelLeft.Dock = DockStyle.Left;
			m_panelLeft.Location = new Point(0, 0);
			m_panelLeft.Name = "m_panelLeft";
			m_panelLeft.Size = new Size(380, 809);
			m_panelLeft.TabIndex = 2;
			// 
			// m_materialEditorControl
			// 
			m_materialEditorControl.Dock = DockStyle.Fill;
			m_materialEditorControl.Location = new Point(0, 0);
			m_materialEditorControl.Name = "m_materialEditorControl";
			m_materialEditorControl.Size = new Size(340, 809);
			m_materialEditorControl.TabIndex = 0;
			// 
			// m_splitter
			// 
			m_splitter.BackColor = Color.FromArgb(180, 180, 180);
			m_splitter.Location = new Point(340, 0);
			m_splitter.Name = "m_splitter";
			m_splitter.Size = new Size(4, 809);
			m_splitter.TabIndex = 0;
			m_splitter.TabStop = false;
			// 
			// m_panelMain
			// 
			m_panelMain.Dock = DockStyle.Fill;
			m_panelMain.Location = new Point(344, 0);
			m_panelMain.Name = "m_panelMain";
			m_panelMain.Size = new Size(673, 809);
			m_panelMain.TabIndex = 1;
			// 
			// MaterialPropertiesForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_buttonCancel;
			ClientSize = new Size(1017, 893);
			Controls.Add(m_panelMain);
			Controls.Add(m_splitter);
			Controls.Add(m_panelLeft);
			Controls.Add(m_panelBottom);
			FormBorderStyle = FormBorderStyle.Sizable;
			Name = "MaterialPropertiesForm";
			Text = "Material Properties";
			m_panelBottom.ResumeLayout(false);
			m_panelLeft.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
