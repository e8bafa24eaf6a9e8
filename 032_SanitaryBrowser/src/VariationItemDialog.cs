/*
 * A Windows Forms dialog for editing one variation property item. ShowVariationItem fills the
 * shared text boxes and, depending on the item's runtime type, shows either the material preview
 * panel or the dimension panel. ApplyControlsToItem writes the edited text back, re-keying the
 * item in its property's Values collection when the code changes. OnClosing stops an OK close if
 * another item in that collection already uses the typed code. Picking a material only updates the
 * Auswahl box and the preview; the item's Material is set later, in ApplyControlsToItem, by
 * looking up that id in the database stored by ShowVariationItem.
 */
namespace SanitaryBrowser
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Priteza.Datamodel.Drametro;
	using Priteza.Datamodel.Drametro.Geo;
	using Priteza.Datamodel.Drametro.Var;
	using Priteza.Datamodel.Architect.SanitaryObjects;
	using Priteza.Framework;
	using Priteza.Framework.DB.IDM;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Framework.UI;
	using Priteza.Framework.Util;
	using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;

	public class VariationItemDialog : System.Windows.Forms.Form
	{
		public VariationItemDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Icons are applied after the base load, and again by the skin handler, so the OK and
		/// Cancel buttons follow the current skin.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.LoadFormIcon();
			this.UpdateIcons();
		}

		private void SkinManager1_SkinChanged(object sender, EventArgs e)
		{
			this.UpdateIcons();
		}

		private void UpdateIcons()
		{
			this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
		}

		/// <summary>
		/// Any failure loading the window icon is swallowed, so the form keeps its default icon.
		/// </summary>
		protected virtual void LoadFormIcon()
		{
			try
			{
				this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// True only while ShowVariationItem fills the controls; its finally block resets it even
		/// when filling throws.
		/// </summary>
		private bool FilligDataToContros {get;set;}
		/// <summary>
		/// Set by ShowVariationItem and read by ApplyControlsToItem and ChooseMaterial, so
		/// ShowVariationItem must run first.
		/// </summary>
		private IDrametroDB Database { get; set; }
		private VariationPropertyItem VariationPropertyItem{get;set;}

		public void ShowVariationItem(VariationPropertyItem item, IDrametroDB database)
		{
			this.FilligDataToContros = true;
			try
			{
				// Both panels are hidden first so that only the one matching the item's type
				// becomes visible; an item of neither type shows neither panel.
				this.m_panelDimensinalInfo.Visible = false;
				this.m_panelMaterialPreview.Visible = false;
				this.Database = database;
				this.VariationPropertyItem = item;

				this.m_LabelVariatioGroup.Text = item.VariationProperty.MerkmalsID.ToString() + " - " + item.VariationProperty.InternalDescription;
				this.m_textBox_Code.Text = item.Code;
				this.m_TextBox_Description.Text = item.InternalDescription;
				this.m_textBoxInfo_Auswahl.Text = item.InternalAuswahl;
				this.m_textBox_AuspraegungKey.Text = item.Key.ToString();


				MaterialVariationItem mItem = item as MaterialVariationItem;
				GeometryTransformationVariationItem gItem = item as GeometryTransformationVariationItem;

				if(mItem != null)
				{
					this.m_panelMaterialPreview.Visible = true;
					this.SetMaterialPreview(mItem.Material);
				}
				else if(gItem != null)
				{
					this.m_panelDimensinalInfo.Visible = true;
					this.m_textBox_Wert_OG.Text = gItem.Wert_OG.ToString();
					this.m_textBox_Wert_UG.Text = gItem.Wert_UG.ToString();
					this.m_textBox_Intervall.Text = gItem.Intervall.ToString();
					this.m_textBox_Standardwert.Text = gItem.Standardwert.ToString();
				}
			}
			finally
			{
				this.FilligDataToContros = false;
			}
		}

		public void ApplyControlsToItem(VariationPropertyItem variationPropertyItem)
		{
			// The comparison ignores case, so a case-only edit (for example "ab" to "AB") is
			// neither re-keyed nor stored. Any other change removes the old key, renames the item
			// and adds it back under the new code.
			if(variationPropertyItem.Code.ToLower() != this.m_textBox_Code.Text.ToLower())
			{
				variationPropertyItem.VariationProperty.Values.Remove(variationPropertyItem.Code);
				variationPropertyItem.Code = this.m_textBox_Code.Text;
				variationPropertyItem.VariationProperty.Values.Add(variationPropertyItem.Code, variationPropertyItem);
			}
			variationPropertyItem.InternalDescription = this.m_TextBox_Description.Text;
			variationPropertyItem.Description = this.m_TextBox_Description.Text;
			variationPropertyItem.InternalAuswahl = this.m_textBoxInfo_Auswahl.Text;
			variationPropertyItem.Auswahl = this.m_textBoxInfo_Auswahl.Text;

			uint key;
			// If parsing fails, for example on empty or non-numeric text, TryParse leaves key at 0
			// and 0 is stored.
			uint.TryParse(this.m_textBox_AuspraegungKey.Text, out key);
			variationPropertyItem.Key = key;

			MaterialVariationItem mItem = variationPropertyItem as MaterialVariationItem;
			GeometryTransformationVariationItem gItem = variationPropertyItem as GeometryTransformationVariationItem;

			if(mItem != null)
			{
				uint value;
				// For material items the Auswahl text is expected to hold a material id;
				// unparsable text gives 0, and 0 is then used as the Materials index.
				uint.TryParse(variationPropertyItem.InternalAuswahl, out value);
				mItem.Material = this.Database.Materials[value];
			}
			else if(gItem != null)
			{
				// The parsed double is cast to uint, which drops the fraction: "12.7" is stored as
				// 12.
				gItem.Wert_OG = (uint)IDMManufacturerDBManager.ParseDouble(this.m_textBox_Wert_OG.Text);
				gItem.Wert_UG = (uint)IDMManufacturerDBManager.ParseDouble(this.m_textBox_Wert_UG.Text);
				gItem.Intervall = (uint)IDMManufacturerDBManager.ParseDouble(this.m_textBox_Intervall.Text);
				gItem.Standardwert = (uint)IDMManufacturerDBManager.ParseDouble(this.m_textBox_Standardwert.Text);
			}
		}

		private void SetMaterialPreview(Material dataSet)
		{

			// A null material clears the preview instead of drawing a thumbnail.
			if(dataSet == null)
			{
				this.m_pictureBoxMaterial.Image = null;
				return;
			}
			this.m_pictureBoxMaterial.Image = MaterialListItem.CreateMaterialThumbnail(dataSet, this.m_pictureBoxMaterial.Size, 1);
		}

		private void MaterialPreview_Click(object sender, EventArgs e)
		{
			this.ChooseMaterial(sender, e);
		}

		/// <summary>
		/// The browser opens with the current material preselected, or null for non-material items.
		/// The item itself is not changed here. Choosing null leaves the Auswahl box empty.
		/// </summary>
		private void ChooseMaterial(object sender, EventArgs e)
		{
			using(new WaitCursor())
			{
				MaterialBrowserForm2 materialGui = new MaterialBrowserForm2();
				materialGui.LoadMaterials(new DrametroDatabase(Database), (VariationPropertyItem as MaterialVariationItem)?.Material);
				if(materialGui.ShowDialog() == DialogResult.OK)
				{
					Material newMaterial = materialGui.GetSelectedMaterial();
					this.m_textBoxInfo_Auswahl.Text = newMaterial?.MaterialID.ToString();
					this.SetMaterialPreview(newMaterial);
				}
			}
		}

		/// <summary>
		/// Runs only for an OK close with a changed code. Unlike ApplyControlsToItem, it compares
		/// codes case-sensitively. Setting Cancel keeps the dialog open with the code text
		/// selected.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			string newCode = this.m_textBox_Code.Text;
			if(this.DialogResult == DialogResult.OK && this.VariationPropertyItem.Code != newCode)
			{
				foreach(VariationPropertyItem item in this.VariationPropertyItem.VariationProperty.Values.Values)
				{
					if(item.Code == newCode && item != this.VariationPropertyItem)
					{
						PritezaMessageBox.Show("A variation item with the same code already exists in the database!");
						this.m_textBox_Code.Focus();
						this.m_textBox_Code.SelectAll();
						e.Cancel = true;
						break;
					}
				}
			}
		}

		private void Value_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Selecting all on focus lets a new code replace the old one in a single edit.
		/// </summary>
		private void OnCodeEnter(object sender, EventArgs e)
		{
			((AdvancedTextBox)sender).SelectAll();
		}

		private void advancedLabel10_Paint(object sender, PaintEventArgs e)
		{
		}


		#region Designer
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OK and Cancel buttons carry DialogResult values, so clicking either one closes the
		/// dialog. The three top-docked panels stack inside the main panel. Clicking the picture
		/// box or the Change button both lead to ChooseMaterial.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelBottom = new Panel();
			this.m_buttonCancel = new AdvancedButton();
			this.m_buttonOk = new AdvancedButton();
			this.m_panelMain = new Panel();
			this.m_panelDimensinalInfo = new Panel();
			this.m_textBox_Intervall = new AdvancedTextBox();
			this.advancedLabel5 = new AdvancedLabel();
			this.m_textBox_Wert_OG = new AdvancedTextBox();
			this.advancedLabel6 = new AdvancedLabel();
			this.advancedLabel7 = new AdvancedLabel();
			this.m_textBox_Standardwert = new AdvancedTextBox();
			this.m_textBox_Wert_UG = new AdvancedTextBox();
			this.advancedLabel8 = new AdvancedLabel();
			this.m_panelMaterialPreview = new Panel();
			this.advancedLabel4 = new AdvancedLabel();
			this.m_buttonDelete = new AdvancedButton();
			this.m_pictureBoxMaterial = new PictureBox();
			this.m_buttonChangeMaterial = new AdvancedButton();
			this.m_panelMainProperties = new Panel();
			this.advancedLabel3 = new AdvancedLabel();
			this.m_textBoxInfo_Auswahl = new AdvancedTextBox();
			this.m_LabelVariatioGroup = new AdvancedLabel();
			this.m_labelVersion = new AdvancedLabel();
			this.m_textBox_Code = new AdvancedTextBox();
			this.advancedLabel2 = new AdvancedLabel();
			this.m_LabelCode = new AdvancedLabel();
			this.m_textBox_AuspraegungKey = new AdvancedTextBox();
			this.m_TextBox_Description = new AdvancedTextBox();
			this.advancedLabel1 = new AdvancedLabel();
			m_panelBottom.SuspendLayout();
			m_panelMain.SuspendLayout();
			m_panelDimensinalInfo.SuspendLayout();
			m_panelMaterialPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_pictureBoxMaterial).BeginInit();
			m_panelMainProperties.SuspendLayout();
			SuspendLayout();

			m_panelBottom.Controls.Add(m_buttonCancel);
			m_panelBottom.Controls.Add(m_buttonOk);
			m_panelBottom.Dock = DockStyle.Bottom;
			m_panelBottom.Location = new Point(0, 823);
			m_panelBottom.Margin = new Padding(6);
			m_panelBottom.Name = "m_panelBottom";
			m_panelBottom.Size = new Size(915, 138);
			m_panelBottom.TabIndex = 6;

			m_buttonCancel.ActiveTextColor = false;
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.AutoScaleIcon = false;
			m_buttonCancel.BackColor = Color.Transparent;
			m_buttonCancel.BackColorGradient = Color.White;
			m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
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
			m_buttonCancel.Id = null;
			m_buttonCancel.IgnoreSkin = false;
			m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
			m_buttonCancel.Location = new Point(627, 0);
			m_buttonCancel.Margin = new Padding(6);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.OneLine = false;
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowMenuIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new Size(144, 138);
			m_buttonCancel.Style = ButtonStyles.Standard;
			m_buttonCancel.TabIndex = 6;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			m_buttonCancel.TextAntiAlias = false;
			m_buttonCancel.TextOffset = 0;
			m_buttonCancel.UseOverline = false;
			m_buttonCancel.UseRightLine = false;
			m_buttonCancel.UseVisualStyleBackColor = false;

			m_buttonOk.ActiveTextColor = false;
			m_buttonOk.AdvancedMode = false;
			m_buttonOk.AutoCheck = false;
			m_buttonOk.AutoScaleIcon = false;
			m_buttonOk.BackColor = Color.Transparent;
			m_buttonOk.BackColorGradient = Color.White;
			m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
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
			m_buttonOk.Id = null;
			m_buttonOk.IgnoreSkin = false;
			m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
			m_buttonOk.Location = new Point(771, 0);
			m_buttonOk.Margin = new Padding(6);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.OneLine = false;
			m_buttonOk.Orientation = Orientation.Horizontal;
			m_buttonOk.ShowDialogIndicator = false;
			m_buttonOk.ShowMenuIndicator = false;
			m_buttonOk.ShowSettingsIndicator = false;
			m_buttonOk.Size = new Size(144, 138);
			m_buttonOk.Style = ButtonStyles.Standard;
			m_buttonOk.TabIndex = 5;
			m_buttonOk.Text = "OK";
			m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
			m_buttonOk.TextAntiAlias = false;
			m_buttonOk.TextOffset = 0;
			m_buttonOk.UseOverline = false;
			m_buttonOk.UseRightLine = false;
			m_buttonOk.UseVisualStyleBackColor = false;

			m_panelMain.Controls.Add(m_panelDimensinalInfo);
			m_panelMain.Controls.Add(m_panelMaterialPreview);
			m_panelMain.Controls.Add(m_panelMainProperties);
			m_panelMain.Dock = DockStyle.Fill;
			m_panelMain.Location = new Point(0, 0);
			m_panelMain.Name = "m_panelMain";
			m_panelMain.Size = new Size(915, 961);
			m_panelMain.TabIndex = 7;

			m_panelDimensinalInfo.Controls.Add(m_textBox_Intervall);
			m_panelDimensinalInfo.Controls.Add(advancedLabel5);
			m_panelDimensinalInfo.Controls.Add(m_textBox_Wert_OG);
			m_panelDimensinalInfo.Controls.Add(advancedLabel6);
			m_panelDimensinalInfo.Controls.Add(advancedLabel7);
			m_panelDimensinalInfo.Controls.Add(m_textBox_Standardwert);
			m_panelDimensinalInfo.Controls.Add(m_textBox_Wert_UG);
			m_panelDimensinalInfo.Controls.Add(advancedLabel8);
			m_panelDimensinalInfo.Dock = DockStyle.Top;
			m_panelDimensinalInfo.Location = new Point(0, 625);
			m_panelDimensinalInfo.Name = "m_panelDimensinalInfo";
			m_panelDimensinalInfo.Size = new Size(915, 289);
			m_panelDimensinalInfo.TabIndex = 163;

			m_textBox_Intervall.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Intervall.DrawHover = true;
			m_textBox_Intervall.Location = new Point(235, 153);
			m_textBox_Intervall.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Intervall.Name = "m_textBox_Intervall";
			m_textBox_Intervall.Size = new Size(639, 31);
			m_textBox_Intervall.TabIndex = 160;

			advancedLabel5.BackColor = Color.Transparent;
			advancedLabel5.Location = new Point(6, 149);
			advancedLabel5.Margin = new Padding(6, 0, 6, 0);
			advancedLabel5.Name = "advancedLabel5";
			advancedLabel5.Size = new Size(220, 39);
			advancedLabel5.TabIndex = 161;
			advancedLabel5.Text = "Intervall";
			advancedLabel5.TextAlign = ContentAlignment.MiddleRight;

			m_textBox_Wert_OG.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Wert_OG.DrawHover = true;
			m_textBox_Wert_OG.Location = new Point(235, 90);
			m_textBox_Wert_OG.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Wert_OG.Name = "m_textBox_Wert_OG";
			m_textBox_Wert_OG.Size = new Size(639, 31);
			m_textBox_Wert_OG.TabIndex = 162;

			advancedLabel6.BackColor = Color.Transparent;
			advancedLabel6.Location = new Point(6, 214);
			advancedLabel6.Margin = new Padding(6, 0, 6, 0);
			advancedLabel6.Name = "advancedLabel6";
			advancedLabel6.Size = new Size(220, 39);
			advancedLabel6.TabIndex = 167;
			advancedLabel6.Text = "Standardwert";
			advancedLabel6.TextAlign = ContentAlignment.MiddleRight;

			advancedLabel7.BackColor = Color.Transparent;
			advancedLabel7.Location = new Point(6, 86);
			advancedLabel7.Margin = new Padding(6, 0, 6, 0);
			advancedLabel7.Name = "advancedLabel7";
			advancedLabel7.Size = new Size(220, 39);
			advancedLabel7.TabIndex = 163;
			advancedLabel7.Text = "Wert_OG";
			advancedLabel7.TextAlign = ContentAlignment.MiddleRight;

			m_textBox_Standardwert.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Standardwert.DrawHover = true;
			m_textBox_Standardwert.Location = new Point(235, 218);
			m_textBox_Standardwert.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Standardwert.Name = "m_textBox_Standardwert";
			m_textBox_Standardwert.Size = new Size(639, 31);
			m_textBox_Standardwert.TabIndex = 166;

			m_textBox_Wert_UG.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Wert_UG.DrawHover = true;
			m_textBox_Wert_UG.Location = new Point(235, 24);
			m_textBox_Wert_UG.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Wert_UG.Name = "m_textBox_Wert_UG";
			m_textBox_Wert_UG.Size = new Size(639, 31);
			m_textBox_Wert_UG.TabIndex = 164;

			advancedLabel8.BackColor=Color.Transparent ;
			advancedLabel8.Location=new Point (6,20);
			advancedLabel8.Margin=new Padding (6,0,6,0);
			advancedLabel8.Name="advancedLabel8";
			advancedLabel8.Size=new Size (220,39);
			advancedLabel8.TabIndex=165;
			advancedLabel8.Text="Wert_UG";
			advancedLabel8.TextAlign=ContentAlignment.MiddleRight;

			m_panelMaterialPreview.Controls.Add(advancedLabel4);
			m_panelMaterialPreview.Controls.Add(m_buttonDelete);
			m_panelMaterialPreview.Controls.Add(m_pictureBoxMaterial);
			m_panelMaterialPreview.Controls.Add(m_buttonChangeMaterial);
			m_panelMaterialPreview.Dock=DockStyle.Top ;
			m_panelMaterialPreview.Location=new Point (0,377);
			m_panelMaterialPreview.Name="m_panelMaterialPreview";
			m_panelMaterialPreview.Size=new Size (915,248);
			m_panelMaterialPreview.TabIndex=162;
			m_panelMaterialPreview.Paint+=new PaintEventHandler (advancedLabel10_Paint);

			advancedLabel4.BackColor=Color.Transparent ;
			advancedLabel4.Location=new Point (18,72);
			advancedLabel4.Margin=new Padding (6,0,6,0);
			advancedLabel4.Name="advancedLabel4";
			advancedLabel4.Size=new Size (220,85);
			advancedLabel4.TabIndex=124;
			advancedLabel4.Text="Material preview";
			advancedLabel4.TextAlign=ContentAlignment.MiddleRight;

			m_buttonDelete.ActiveTextColor=false ;
			m_buttonDelete.AdvancedMode=false ;
			m_buttonDelete.Anchor=AnchorStyles.Top | AnchorStyles.Right;
			m_buttonDelete.AutoCheck=false ;
			m_buttonDelete.AutoScaleIcon=false ;
			m_buttonDelete.BackColor=Color.Transparent ;
			m_buttonDelete.BackColorGradient=Color.White ;
			m_buttonDelete.BackgroundImageLayout=ImageLayout.Stretch ;
			m_buttonDelete.BorderStyleLeft=BorderStyles.None;
			m_buttonDelete.BorderStyleRight=BorderStyles.None;
			m_buttonDelete.BottomColorGradient=Color.Empty ;
			m_buttonDelete.Checked=false ;
			m_buttonDelete.DarkShadeColor=Color.FromArgb (168,155,140);
			m_buttonDelete.Description="";
			m_buttonDelete.DisabledIcon=null;
			m_buttonDelete.Font=new Font ("Microsoft Sans Serif",9f,FontStyle.Regular,GraphicsUnit.Point,0);
			m_buttonDelete.ForeColorGradient=Color.FromArgb (168,155,140);
			m_buttonDelete.Icon=null;
			m_buttonDelete.IconMouseDown=null;
			m_buttonDelete.IconMouseOver=null;
			m_buttonDelete.Id=null;
			m_buttonDelete.IgnoreSkin=false ;
			m_buttonDelete.ImageAlign=ContentAlignment.MiddleLeft;
			m_buttonDelete.Location=new Point (639,131);
			m_buttonDelete.Margin=new Padding (6);
			m_buttonDelete.Name="m_buttonDelete";
			m_buttonDelete.OneLine=false ;
			m_buttonDelete.Orientation=Orientation.Horizontal ;
			m_buttonDelete.ShowDialogIndicator=false ;
			m_buttonDelete.ShowMenuIndicator=false ;
			m_buttonDelete.ShowSettingsIndicator=false ;
			m_buttonDelete.Size=new Size (242,56);
			m_buttonDelete.Style=ButtonStyles.Standard;
			m_buttonDelete.TabIndex=123;
			m_buttonDelete.Text="Delete";
			m_buttonDelete.TextAlign=ContentAlignment.BottomCenter;
			m_buttonDelete.TextAntiAlias=false ;
			m_buttonDelete.TextOffset=0;
			m_buttonDelete.UseOverline=false ;
			m_buttonDelete.UseRightLine=false ;
			m_buttonDelete.UseVisualStyleBackColor=false ;

			m_pictureBoxMaterial.BorderStyle=BorderStyle.FixedSingle ;
			m_pictureBoxMaterial.Cursor=Cursors.Hand;
			m_pictureBoxMaterial.Location=new Point (248,37);
			m_pictureBoxMaterial.Margin=new Padding (4);
			m_pictureBoxMaterial.Name="m_pictureBoxMaterial";
			m_pictureBoxMaterial.Size=new Size (310,162);
			m_pictureBoxMaterial.SizeMode=PictureBoxSizeMode.Zoom;
			m_pictureBoxMaterial.TabIndex=122;
			m_pictureBoxMaterial.TabStop=false ;
			m_pictureBoxMaterial.Click+=new EventHandler (MaterialPreview_Click);

			m_buttonChangeMaterial.ActiveTextColor=false ;
			m_buttonChangeMaterial.AdvancedMode=false ;
			m_buttonChangeMaterial.Anchor=AnchorStyles.Top | AnchorStyles.Right;
			m_buttonChangeMaterial.AutoCheck=false ;
			m_buttonChangeMaterial.AutoScaleIcon=false ;
			m_buttonChangeMaterial.BackColor=Color.Transparent ;
			m_buttonChangeMaterial.BackColorGradient=Color.White ;
			m_buttonChangeMaterial.BackgroundImageLayout=ImageLayout.Stretch ;
			m_buttonChangeMaterial.BorderStyleLeft=BorderStyles.None;
			m_buttonChangeMaterial.BorderStyleRight=BorderStyles.None;
			m_buttonChangeMaterial.BottomColorGradient=Color.Empty ;
			m_buttonChangeMaterial.Checked=false ;
			m_buttonChangeMaterial.DarkShadeColor=Color.FromArgb (168,155,140);
			m_buttonChangeMaterial.Description="";
			m_buttonChangeMaterial.DisabledIcon=null;
			m_buttonChangeMaterial.Font=new Font ("Microsoft Sans Serif",9f,FontStyle.Regular,GraphicsUnit.Point,0);
			m_buttonChangeMaterial.ForeColorGradient=Color.FromArgb (168,155,140);
			m_buttonChangeMaterial.Icon=null;
			m_buttonChangeMaterial.IconMouseDown=null;
			m_buttonChangeMaterial.IconMouseOver=null;
			m_buttonChangeMaterial.Id=null;
			m_buttonChangeMaterial.IgnoreSkin=false ;
			m_buttonChangeMaterial.ImageAlign=ContentAlignment.MiddleLeft;
			m_buttonChangeMaterial.Location=new Point (639,51);
			m_buttonChangeMaterial.Margin=new Padding (6);
			m_buttonChangeMaterial.Name="m_buttonChangeMaterial";
			m_buttonChangeMaterial.OneLine=false ;
			m_buttonChangeMaterial.Orientation=Orientation.Horizontal ;
			m_buttonChangeMaterial.ShowDialogIndicator=false ;
			m_buttonChangeMaterial.ShowMenuIndicator=false ;
			m_buttonChangeMaterial.ShowSettingsIndicator=false ;
			m_buttonChangeMaterial.Size=new Size (242,56);
			m_buttonChangeMaterial.Style=ButtonStyles.Standard;
			m_buttonChangeMaterial.TabIndex=121;
			m_buttonChangeMaterial.Text="Change";
			m_buttonChangeMaterial.TextAlign=ContentAlignment.BottomCenter;
			m_buttonChangeMaterial.TextAntiAlias=false ;
			m_buttonChangeMaterial.TextOffset=0;
			m_buttonChangeMaterial.UseOverline=false ;
			m_buttonChangeMaterial.UseRightLine=false ;
			m_buttonChangeMaterial.UseVisualStyleBackColor=false ;
			m_buttonChangeMaterial.Click+=new EventHandler (ChooseMaterial);

			m_panelMainProperties.Controls.Add(advancedLabel3);
			m_panelMainProperties.Controls.Add(m_textBoxInfo_Auswahl);
			m_panelMainProperties.Controls.Add(m_LabelVariatioGroup);
			m_panelMainProperties.Controls.Add(m_labelVersion);
			m_panelMainProperties.Controls.Add(m_textBox_Code);
			m_panelMainProperties.Controls.Add(advancedLabel2);
			m_panelMainProperties.Controls.Add(m_LabelCode);
			m_panelMainProperties.Controls.Add(m_textBox_AuspraegungKey);
			m_panelMainProperties.Controls.Add(m_TextBox_Description);
			m_panelMainProperties.Controls.Add(advancedLabel1);
			m_panelMainProperties.Dock=DockStyle.Top ;
			m_panelMainProperties.Location=new Point (0,0);
			m_panelMainProperties.Name="m_panelMainProperties";
			m_panelMainProperties.Size=new Size (915,377);
			m_panelMainProperties.TabIndex=163;

			advancedLabel3.BackColor=Color.Transparent ;
			advancedLabel3.Location=new Point (6,33);
			advancedLabel3.Margin=new Padding (6,0,6,0);
			advancedLabel3.Name="advancedLabel3";
			advancedLabel3.Size=new Size (220,39);
			advancedLabel3.TabIndex=160;
			advancedLabel3.Text="Variatio Group";
			advancedLabel3.TextAlign=ContentAlignment.MiddleRight;

			m_textBoxInfo_Auswahl.Anchor=AnchorStyles.Top | AnchorStyles.Left  | AnchorStyles.Right;
			m_textBoxInfo_Auswahl.DrawHover=true ;
			m_textBoxInfo_Auswahl.Location=new Point (235,228);
			m_textBoxInfo_Auswahl.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBoxInfo_Auswahl.Name="m_textBoxInfo_Auswahl";
			m_textBoxInfo_Auswahl.Size=new Size (639,31);
			m_textBoxInfo_Auswahl.TabIndex=152;

			m_LabelVariatioGroup.BackColor=Color.Transparent ;
			m_LabelVariatioGroup.Font=new Font ("Microsoft Sans Serif",7.875f,FontStyle.Bold,GraphicsUnit.Point,0);
			m_LabelVariatioGroup.Location=new Point (230,33);
			m_LabelVariatioGroup.Margin=new Padding (6,0,6,0);
			m_LabelVariatioGroup.Name="m_LabelVariatioGroup";
			m_LabelVariatioGroup.Size=new Size (594,39);
			m_LabelVariatioGroup.TabIndex=161;
			m_LabelVariatioGroup.Text="Variatio Group";
			m_LabelVariatioGroup.TextAlign=ContentAlignment.MiddleLeft;

			m_labelVersion.BackColor=Color.Transparent ;
			m_labelVersion.Location=new Point (6,224);
			m_labelVersion.Margin=new Padding (6,0,6,0);
			m_labelVersion.Name="m_labelVersion";
			m_labelVersion.Size=new Size (220,39);
			m_labelVersion.TabIndex=153;
			m_labelVersion.Text="Auswahl";
			m_labelVersion.TextAlign=ContentAlignment.MiddleRight;

			m_textBox_Code.Anchor=AnchorStyles.Top | AnchorStyles.Left  | AnchorStyles.Right;
			m_textBox_Code.DrawHover=true ;
			m_textBox_Code.Location=new Point (235,112);
			m_textBox_Code.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Code.Name="m_textBox_Code";
			m_textBox_Code.Size=new Size (639,31);
			m_textBox_Code.TabIndex=154;
			m_textBox_Code.TextChanged+=new EventHandler (Value_TextChanged);
			m_textBox_Code.Enter+=new EventHandler (OnCodeEnter);

			advancedLabel2.BackColor=Color.Transparent ;
			advancedLabel2.Location=new Point (6,289);
			advancedLabel2.Margin=new Padding (6,0,6,0);
			advancedLabel2.Name="advancedLabel2";
			advancedLabel2.Size=new Size (220,39);
			advancedLabel2.TabIndex=159;
			advancedLabel2.Text="Auspraegung Key";
			advancedLabel2.TextAlign=ContentAlignment.MiddleRight;

			m_LabelCode.BackColor=Color.Transparent ;
			m_LabelCode.Location=new Point (6,108);
			m_LabelCode.Margin=new Padding (6,0,6,0);
			m_LabelCode.Name="m_LabelCode";
			m_LabelCode.Size=new Size (220,39);
			m_LabelCode.TabIndex=155;
			m_LabelCode.Text="Code";
			m_LabelCode.TextAlign=ContentAlignment.MiddleRight;

			m_textBox_AuspraegungKey.Anchor=AnchorStyles.Top | AnchorStyles.Left  | AnchorStyles.Right;
			m_textBox_AuspraegungKey.DrawHover=true ;
			m_textBox_AuspraegungKey.Location=new Point (235,293);
			m_textBox_AuspraegungKey.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_AuspraegungKey.Name="m_textBox_AuspraegungKey";
			m_textBox_AuspraegungKey.Size=new Size (639,31);
			m_textBox_AuspraegungKey.TabIndex=158;

			m_TextBox_Description.Anchor=AnchorStyles.Top | AnchorStyles.Left  | AnchorStyles.Right;
			m_TextBox_Description.DrawHover=true ;
			m_TextBox_Description.Location=new Point (235,169);
			m_TextBox_Description.MinimumSize = new System.Drawing.Size(200, 20);
			m_TextBox_Description.Name="m_TextBox_Description";
			m_TextBox_Description.Size=new Size (639,31);
			m_TextBox_Description.TabIndex=156;

			advancedLabel1.BackColor=Color.Transparent ;
			advancedLabel1.Location=new Point (6,165);
			advancedLabel1.Margin=new Padding (6,0,6,0);
			advancedLabel1.Name="advancedLabel1";
			advancedLabel1.Size=new Size (220,39);
			advancedLabel1.TabIndex=157;
			advancedLabel1.Text="Description";
			advancedLabel1.TextAlign=ContentAlignment.MiddleRight;
			
			AutoScaleDimensions=new SizeF (12f,25f);
			AutoScaleMode=AutoScaleMode.Font;
			ClientSize=new Size (915,961);
			Controls.Add(m_panelBottom);
			Controls.Add(m_panelMain);
			Name="DrametroVariationItemPropertiesForm";
			StartPosition=FormStartPosition.CenterScreen;
			Text="Variation Item Properties";

			m_panelBottom.ResumeLayout(false);
			m_panelMain.ResumeLayout(false);
			m_panelDimensinalInfo.ResumeLayout(false);
			m_panelDimensinalInfo.PerformLayout();
			m_panelMaterialPreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)m_pictureBoxMaterial).EndInit();
			m_panelMainProperties.ResumeLayout(false);
			m_panelMainProperties.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
		private IContainer components;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private Panel m_panelMain;
		private Panel m_panelMainProperties;
		private AdvancedTextBox m_textBox_Code;
		private AdvancedLabel advancedLabel2;
		private AdvancedLabel m_LabelCode;
		private AdvancedTextBox m_textBox_AuspraegungKey;
		private AdvancedTextBox m_TextBox_Description;
		private AdvancedLabel advancedLabel1;
		private AdvancedLabel m_LabelVariatioGroup;
		private AdvancedTextBox m_textBoxInfo_Auswahl;
		private AdvancedLabel m_labelVersion;
		private AdvancedLabel advancedLabel3;

		/// <summary>
		/// ShowVariationItem shows at most one of this panel and m_panelDimensinalInfo.
		/// </summary>
		private Panel m_panelMaterialPreview;
		private AdvancedLabel advancedLabel4;
		private AdvancedButton m_buttonDelete;
		private System.Windows.Forms.PictureBox m_pictureBoxMaterial;
		private AdvancedButton m_buttonChangeMaterial;
		private Panel m_panelDimensinalInfo;
		private AdvancedTextBox m_textBox_Intervall;
		private AdvancedLabel advancedLabel5;
		private AdvancedTextBox m_textBox_Wert_OG;
		private AdvancedLabel advancedLabel6;
		private AdvancedLabel advancedLabel7;

		private AdvancedTextBox m_textBox_Standardwert;
		private AdvancedTextBox m_textBox_Wert_UG;
		private AdvancedLabel advancedLabel8;
	}
}
