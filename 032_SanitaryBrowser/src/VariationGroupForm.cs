/*
 * Provides a dialog for editing a variation property's characteristic ID, version, description and
 * geometry group, plus, for hat variations, a number schema, position and character count. Callers
 * fill it with LoadVariation or LoadHatVariation, show it, and after OK copy the edits back with
 * ApplyToVariation or ApplyToHatVariation. CurrDatabase, set at load time, is shared by the schema
 * lookup, the version generator and the duplicate check. When the dialog closes with OK and the
 * version text differs from the loaded variation's version, an existing version in the database
 * cancels the close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;
using drametro = Priteza.Datamodel.Drametro;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;


namespace SanitaryBrowser
{
	public class VariationGroupForm
		: Form
	{
		#region CharacteristicItem
		/// <summary>
		/// Combobox entry pairing a characteristic ID with its description; ToString supplies the
		/// text "ID - description", e.g. "GL - Material Type of glass".
		/// </summary>
		private class CharacteristicItem
		{
            public CharacteristicItem(string merkmalsId, string description)
            {
                MerkmalsID = merkmalsId;
                Description = description;
            }
            /// <summary>
            /// The value matched by SelectCharacteristic and written back into the variation.
            /// </summary>
            public string MerkmalsID { get; private set; }
			public string Description { get; set; }
			
			public override string ToString()
			{
				return MerkmalsID + " - " + Description;
			}
		}
		#endregion

        public VariationGroupForm()
		{
            InitializeComponent();
            FillCharacteristics();
        }

        /// <summary>
        /// Set by LoadVariation; OnClosing, the schema lookup and version generation all pass it to
        /// DrametroDbService.
        /// </summary>
        private IDrametroDB CurrDatabase { get; set; }
        /// <summary>
        /// The variation last loaded or applied; OnClosing compares its Version with the textbox to
        /// decide whether a duplicate check is needed, so a load call must precede showing the
        /// dialog.
        /// </summary>
        private VariationProperty VariationGroup { get; set; }

		#region events handlers
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            LoadMainIcon();
            UpdateButtonIcons();
        }

		void OnRefreshIcons(object sender, EventArgs e)
		{
			UpdateButtonIcons();
		}
		#endregion

		private void UpdateButtonIcons()
		{
			m_buttonOk.Icon = SkinManager.GetOkIcon();
			m_buttonCancel.Icon = SkinManager.GetCancelIcon();
		}

		#region Load Language
		protected virtual void LoadMainIcon()
		{
			try
			{
				// Any failure loading the icon is swallowed, leaving the form's current icon in
				// place.
				Icon = SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch(Exception)
			{
			}
		}
		#endregion


		public void ClearTexts()
		{
			m_textBox_Version.Text = "";
			m_TextBox_Description.Text = "";
			m_TextBox_Geometriegruppe.Text = "";
		}

		/// <summary>
		/// Hat-only controls: LoadVariation hides them and LoadHatVariation shows them again
		/// afterwards.
		/// </summary>
		public void SetHatFieldsVisible(bool visible)
		{
			m_labelAnzZeichen.Visible = visible;
			m_labelPosition.Visible = visible;
			m_textBox_Schema_ID.Visible = visible;
			m_Label_Shema.Visible = visible;
			m_textBox_Schema.Visible = visible;
			m_labelSchema_ID.Visible = visible;
			m_textBox_Position.Visible = visible;
			m_textBox_AnzZeichen.Visible = visible;
			m_buttonChangeSchema.Visible = visible;
		}

		#region VariationGroup MerkmalsID handling
		/// <summary>
		/// Runs from the constructor, so the list exists before any load call tries to select an
		/// entry.
		/// </summary>
		private void FillCharacteristics()
		{
			m_comboBoxMerkmals.Items.Clear();
			m_comboBoxMerkmals.BeginUpdate();
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("ADJ", "Material Surface"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("GL", "Material Type of glass"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("FP", "Material  Profile color"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("AV", "Equipment variant  (Baugruppe)"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("KG", "Contact Baugruppe"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("VB", "Variant Baugruppe group"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("AT", "Door hinge  (Left/Right)"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("BR", "Dimension Width"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("HO", "Dimension Height"));
			m_comboBoxMerkmals.Items.Add(new CharacteristicItem("DP", "Dimension Depth"));
			m_comboBoxMerkmals.EndUpdate();
		}

		/// <summary>
		/// Linear search; an unknown ID leaves the current selection unchanged.
		/// </summary>
		private void SelectCharacteristic(string merkmalsId)
		{
			foreach (object f in m_comboBoxMerkmals.Items)
			{
				CharacteristicItem c = f as CharacteristicItem;
				if (c.MerkmalsID == merkmalsId)
				{
					m_comboBoxMerkmals.SelectedItem = c;
					return;
				}
			}
		}

		public string GetSelectedCharacteristicId()
		{
			// Null when nothing is selected.
			return (m_comboBoxMerkmals.SelectedItem as CharacteristicItem)?.MerkmalsID;
		}
		#endregion

		#region VariationGroup data support
		private bool IsNewVariationGroup { get; set; }

		public void LoadVariation(IDrametroDB database, VariationProperty variation, bool isNew = false)
		{
			// Cleared before selecting so the SelectedIndexChanged handler fired by the selection
			// does not fetch a new version ID; the real flag is set only afterwards.
			IsNewVariationGroup = false;
			CurrDatabase = database;
			VariationGroup = variation;

			SetHatFieldsVisible(false);
			SelectCharacteristic(variation.MerkmalsID);
			IsNewVariationGroup = isNew;
			// The characteristic can be changed only for a new group.
			m_comboBoxMerkmals.Enabled = isNew;


			m_textBox_Version.Text = variation.Version;
			m_TextBox_Description.Text = variation.InternalDescription;

			// Only these two types carry a geometry group; for any other type the textbox keeps
			// its previous text and enabled state, which ClearTexts can reset.
			if (variation is MaterialVariation)
			{
				MaterialVariation mv = variation as MaterialVariation;
				m_TextBox_Geometriegruppe.Text = mv.Geometriegruppe;
				m_TextBox_Geometriegruppe.Enabled = true;
			}
			else if (variation is OptionalBaugruppeVariation)
			{
				OptionalBaugruppeVariation mv = variation as OptionalBaugruppeVariation;
				m_TextBox_Geometriegruppe.Text = mv.Geometriegruppe;
				m_TextBox_Geometriegruppe.Enabled = true;
			}
		}

		public void LoadHatVariation(IDrametroDB database, HatVariation hatVariation, bool isNew = false)
		{
			// Must run first: LoadVariation hides the hat fields, which are then made visible
			// here.
			LoadVariation(database, hatVariation.Variation, isNew);

			SetHatFieldsVisible(true);

			// Setting the ID fires TextChanged, which looks up a schema code; the next line then
			// overwrites that with the stored schema.
			m_textBox_Schema_ID.Text = hatVariation.NummernSchema.OriginalSchemaID;
			m_textBox_Schema.Text = hatVariation.NummernSchema.Schema;
			m_textBox_Position.Text = hatVariation.Position.ToString();
			m_textBox_AnzZeichen.Text = hatVariation.AnzZeichen.ToString();
		}

		public void ApplyToVariation(VariationProperty variation)
		{
			// Becomes null if no characteristic is selected. Description and InternalDescription
			// both receive the same textbox text.
			variation.MerkmalsID = GetSelectedCharacteristicId();
			variation.Version = m_textBox_Version.Text;
			variation.Description = m_TextBox_Description.Text;
			variation.InternalDescription = m_TextBox_Description.Text;
			VariationGroup = variation;


			// Material and optional Baugruppe variations write the geometry group back.
			if (variation is MaterialVariation)
			{
				((MaterialVariation)variation).Geometriegruppe = m_TextBox_Geometriegruppe.Text;
			}
			else if (variation is OptionalBaugruppeVariation)
			{
				((OptionalBaugruppeVariation)variation).Geometriegruppe = m_TextBox_Geometriegruppe.Text;
			}
		}

		public void ApplyToHatVariation(HatVariation hatVariation)
		{
			ApplyToVariation(hatVariation.Variation);
			
			uint f;
			// TryParse leaves 0 on failure, so empty, non-numeric or negative text (e.g. "-3")
			// stores 0, while "12" stores 12.
			uint.TryParse(m_textBox_Position.Text, out f);
			hatVariation.Position = f;

			uint c;
			uint.TryParse(m_textBox_AnzZeichen.Text, out c);
			hatVariation.AnzZeichen = c;

			// Built from the textbox values, with the schema ID text passed as both of the first
			// two arguments.
			hatVariation.NummernSchema = new NummernSchema(m_textBox_Schema_ID.Text, m_textBox_Schema_ID.Text, m_textBox_Schema.Text);
		}
		#endregion

		/// <summary>
		/// Opens the schema list preselected with the current ID; on OK, setting the ID triggers
		/// the lookup handler, then the schema text is set directly from the chosen schema.
		/// </summary>
		private void m_buttonChangeSchema_Click(object sender, EventArgs e)
		{
			OrderNumberSchemaListForm d = new OrderNumberSchemaListForm();
			d.SetDatabase(CurrDatabase, m_textBox_Schema_ID.Text);
			if (d.ShowDialog() == DialogResult.OK)
			{
				NummernSchema schema = d.GetNumberSchema();
				m_textBox_Schema_ID.Text = schema.SchemaID;
				m_textBox_Schema.Text = schema.Schema;
			}
		}

		private void m_textBox_Schema_ID_TextChanged(object sender, EventArgs e)
		{
			// An empty ID clears the read-only schema box instead of querying the database.
			if (string.IsNullOrEmpty(m_textBox_Schema_ID.Text))
			{
				m_textBox_Schema.Text = string.Empty;
				return;
			}

			m_textBox_Schema.Text = DrametroDbService.Instance.GetSchemaCode(CurrDatabase, m_textBox_Schema_ID.Text);
		}

		/// <summary>
		/// For a new group with a database and a selection, each characteristic change replaces the
		/// version text with the next version ID the service generates for it.
		/// </summary>
		private void m_comboBoxMerkmals_SelectedIndexChanged(object sender, EventArgs e)
		{
			string c = GetSelectedCharacteristicId();
			if(IsNewVariationGroup)
				if ((CurrDatabase != null) && (!string.IsNullOrEmpty(c)))
				{
					string d = DrametroDbService.Instance.NextVariationGroupVersionId(CurrDatabase, c);
					m_textBox_Version.Text = d;
				}
		}
		
		/// <summary>
		/// An unchanged version skips the check, so an existing group saved under its own version
		/// is not reported as a duplicate; setting e.Cancel keeps the dialog open with the version
		/// text selected for correction.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			
			string ver = m_textBox_Version.Text;
			if (DialogResult == DialogResult.OK && VariationGroup.Version != ver)
			{
				if(DrametroDbService.Instance.HasVariationPropertyNode(CurrDatabase, GetSelectedCharacteristicId(), ver))
				{
					PritezaMessageBox.Show("The Variation Group with the same version already exists in the database!");
                    m_textBox_Version.Focus();
                    m_textBox_Version.SelectAll();
                    e.Cancel = true;
                }
			}
		}

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
        }

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OK and Cancel buttons carry DialogResult values, so clicking them closes the dialog
		/// with that result, and CancelButton maps Esc to Cancel. The schema box is read-only, so
		/// its text comes only from the lookup or the Change dialog.
		/// </summary>
		private void InitializeComponent()
		{
			m_panelBottom = new Panel();
			m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_panelMain = new Panel();
			m_buttonChangeSchema = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_labelAnzZeichen = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_textBox_AnzZeichen = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_labelPosition = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_textBox_Position = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_Label_Shema = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_textBox_Schema = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_labelSchema_ID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_textBox_Schema_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_comboBoxMerkmals = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			m_LabelGeometriegruppe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBox_Geometriegruppe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBox_Description = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_labelMerkmalsID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_labelVersion = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_textBox_Version = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_panelBottom.SuspendLayout();
			m_panelMain.SuspendLayout();
			SuspendLayout();
			// 
			// m_panelBottom
			// 
			m_panelBottom.Controls.Add(m_buttonCancel);
			m_panelBottom.Controls.Add(m_buttonOk);
			m_panelBottom.Dock = DockStyle.Bottom;
			m_panelBottom.Location = new System.Drawing.Point(0, 597);
			m_panelBottom.Margin = new Padding(6);
			m_panelBottom.Name = "m_panelBottom";
			m_panelBottom.Size = new System.Drawing.Size(852, 138);
			m_panelBottom.TabIndex = 5;
			// 
			// m_buttonCancel
			// 
			m_buttonCancel.ActiveTextColor = false;
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.AutoScaleIcon = false;
			m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonCancel.Checked = false;
			m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonCancel.Description = "";
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			m_buttonCancel.DisabledIcon = null;
			m_buttonCancel.Dock = DockStyle.Right;
			m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonCancel.Icon = null;
			m_buttonCancel.IconMouseDown = null;
			m_buttonCancel.IconMouseOver = null;
			m_buttonCancel.Id = null;
			m_buttonCancel.IgnoreSkin = false;
			m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_buttonCancel.Location = new System.Drawing.Point(564, 0);
			m_buttonCancel.Margin = new Padding(6);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.OneLine = false;
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowMenuIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new System.Drawing.Size(144, 138);
			m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			m_buttonCancel.TabIndex = 6;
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
			m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonOk.Checked = false;
			m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonOk.Description = "";
			m_buttonOk.DialogResult = DialogResult.OK;
			m_buttonOk.DisabledIcon = null;
			m_buttonOk.Dock = DockStyle.Right;
			m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonOk.Icon = null;
			m_buttonOk.IconMouseDown = null;
			m_buttonOk.IconMouseOver = null;
			m_buttonOk.Id = null;
			m_buttonOk.IgnoreSkin = false;
			m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_buttonOk.Location = new System.Drawing.Point(708, 0);
			m_buttonOk.Margin = new Padding(6);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.OneLine = false;
			m_buttonOk.Orientation = Orientation.Horizontal;
			m_buttonOk.ShowDialogIndicator = false;
			m_buttonOk.ShowMenuIndicator = false;
			m_buttonOk.ShowSettingsIndicator = false;
			m_buttonOk.Size = new System.Drawing.Size(144, 138);
			m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			m_buttonOk.TabIndex = 5;
			m_buttonOk.Text = "OK";
			m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_buttonOk.TextAntiAlias = false;
			m_buttonOk.TextOffset = 0;
			m_buttonOk.UseOverline = false;
			m_buttonOk.UseRightLine = false;
			m_buttonOk.UseVisualStyleBackColor = false;
			m_buttonOk.Click += m_buttonOk_Click;
			// 
			// m_panelMain
			// 
			m_panelMain.Controls.Add(m_buttonChangeSchema);
			m_panelMain.Controls.Add(m_Label_Shema);
			m_panelMain.Controls.Add(m_textBox_Schema);
			m_panelMain.Controls.Add(m_labelAnzZeichen);
			m_panelMain.Controls.Add(m_textBox_AnzZeichen);
			m_panelMain.Controls.Add(m_labelPosition);
			m_panelMain.Controls.Add(m_textBox_Position);
			m_panelMain.Controls.Add(m_labelSchema_ID);
			m_panelMain.Controls.Add(m_textBox_Schema_ID);
			m_panelMain.Controls.Add(m_comboBoxMerkmals);
			m_panelMain.Controls.Add(m_LabelGeometriegruppe);
			m_panelMain.Controls.Add(m_TextBox_Geometriegruppe);
			m_panelMain.Controls.Add(advancedLabel1);
			m_panelMain.Controls.Add(m_TextBox_Description);
			m_panelMain.Controls.Add(m_labelMerkmalsID);
			m_panelMain.Controls.Add(m_labelVersion);
			m_panelMain.Controls.Add(m_textBox_Version);
			m_panelMain.Dock = DockStyle.Fill;
			m_panelMain.Location = new System.Drawing.Point(0, 0);
			m_panelMain.Margin = new Padding(4);
			m_panelMain.Name = "m_panelMain";
			m_panelMain.Size = new System.Drawing.Size(852, 597);
			m_panelMain.TabIndex = 6;
			// 
			// m_buttonChangeSchema
			// 
			m_buttonChangeSchema.ActiveTextColor = false;
			m_buttonChangeSchema.AdvancedMode = false;
			m_buttonChangeSchema.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonChangeSchema.AutoCheck = false;
			m_buttonChangeSchema.AutoScaleIcon = false;
			m_buttonChangeSchema.BackColor = System.Drawing.Color.Transparent;
			m_buttonChangeSchema.BackColorGradient = System.Drawing.Color.White;
			m_buttonChangeSchema.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonChangeSchema.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonChangeSchema.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			m_buttonChangeSchema.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonChangeSchema.Checked = false;
			m_buttonChangeSchema.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonChangeSchema.Description = "";
			m_buttonChangeSchema.DisabledIcon = null;
			m_buttonChangeSchema.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			m_buttonChangeSchema.Icon = null;
			m_buttonChangeSchema.IconMouseDown = null;
			m_buttonChangeSchema.IconMouseOver = null;
			m_buttonChangeSchema.Id = null;
			m_buttonChangeSchema.IgnoreSkin = false;
			m_buttonChangeSchema.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_buttonChangeSchema.Location = new System.Drawing.Point(675, 317);
			m_buttonChangeSchema.Margin = new Padding(6);
			m_buttonChangeSchema.Name = "m_buttonChangeSchema";
			m_buttonChangeSchema.OneLine = false;
			m_buttonChangeSchema.Orientation = Orientation.Horizontal;
			m_buttonChangeSchema.ShowDialogIndicator = false;
			m_buttonChangeSchema.ShowMenuIndicator = false;
			m_buttonChangeSchema.ShowSettingsIndicator = false;
			m_buttonChangeSchema.Size = new System.Drawing.Size(133, 46);
			m_buttonChangeSchema.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			m_buttonChangeSchema.TabIndex = 193;
			m_buttonChangeSchema.Text = "Change";
			m_buttonChangeSchema.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_buttonChangeSchema.TextAntiAlias = false;
			m_buttonChangeSchema.TextOffset = 0;
			m_buttonChangeSchema.UseOverline = false;
			m_buttonChangeSchema.UseRightLine = false;
			m_buttonChangeSchema.UseVisualStyleBackColor = false;
			m_buttonChangeSchema.Click += m_buttonChangeSchema_Click;
			// 
			// m_labelAnzZeichen
			// 
			m_labelAnzZeichen.BackColor = System.Drawing.Color.Transparent;
			m_labelAnzZeichen.Location = new System.Drawing.Point(30, 487);
			m_labelAnzZeichen.Margin = new Padding(6, 0, 6, 0);
			m_labelAnzZeichen.Name = "m_LabelAnzZeichen";
			m_labelAnzZeichen.Size = new System.Drawing.Size(220, 38);
			m_labelAnzZeichen.TabIndex = 166;
			m_labelAnzZeichen.Text = "AnzZeichen";
			m_labelAnzZeichen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBox_AnzZeichen
			// 
			m_textBox_AnzZeichen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_AnzZeichen.DrawHover = true;
			m_textBox_AnzZeichen.Location = new System.Drawing.Point(260, 490);
			m_textBox_AnzZeichen.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_AnzZeichen.Name = "m_textBox_AnzZeichen";
			m_textBox_AnzZeichen.Size = new System.Drawing.Size(548, 31);
			m_textBox_AnzZeichen.TabIndex = 165;
			// 
			// m_labelPosition
			// 
			m_labelPosition.BackColor = System.Drawing.Color.Transparent;
			m_labelPosition.Location = new System.Drawing.Point(30, 435);
			m_labelPosition.Margin = new Padding(6, 0, 6, 0);
			m_labelPosition.Name = "m_LabelPosition";
			m_labelPosition.Size = new System.Drawing.Size(220, 38);
			m_labelPosition.TabIndex = 164;
			m_labelPosition.Text = "Position";
			m_labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBox_Position
			// 
			m_textBox_Position.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Position.DrawHover = true;
			m_textBox_Position.Location = new System.Drawing.Point(260, 439);
			m_textBox_Position.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Position.Name = "m_textBox_Position";
			m_textBox_Position.Size = new System.Drawing.Size(548, 31);
			m_textBox_Position.TabIndex = 163;
			// 
			// m_Label_Shema
			// 
			m_Label_Shema.BackColor = System.Drawing.Color.Transparent;
			m_Label_Shema.Location = new System.Drawing.Point(30, 381);
			m_Label_Shema.Margin = new Padding(6, 0, 6, 0);
			m_Label_Shema.Name = "m_Label_Shema";
			m_Label_Shema.Size = new System.Drawing.Size(220, 38);
			m_Label_Shema.TabIndex = 168;
			m_Label_Shema.Text = "Schema";
			m_Label_Shema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBox_Schema
			// 
			m_textBox_Schema.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Schema.DrawHover = true;
			m_textBox_Schema.Location = new System.Drawing.Point(258, 385);
			m_textBox_Schema.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Schema.Name = "m_textBox_Schema";
			m_textBox_Schema.ReadOnly = true;
			m_textBox_Schema.Size = new System.Drawing.Size(548, 31);
			m_textBox_Schema.TabIndex = 167;
			// 
			// m_labelSchema_ID
			// 
			m_labelSchema_ID.BackColor = System.Drawing.Color.Transparent;
			m_labelSchema_ID.Location = new System.Drawing.Point(30, 322);
			m_labelSchema_ID.Margin = new Padding(6, 0, 6, 0);
			m_labelSchema_ID.Name = "m_labelSchema_ID";
			m_labelSchema_ID.Size = new System.Drawing.Size(220, 38);
			m_labelSchema_ID.TabIndex = 162;
			m_labelSchema_ID.Text = "Schema_ID";
			m_labelSchema_ID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBox_Schema_ID
			// 
			m_textBox_Schema_ID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Schema_ID.DrawHover = true;
			m_textBox_Schema_ID.Location = new System.Drawing.Point(258, 326);
			m_textBox_Schema_ID.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Schema_ID.Name = "m_textBox_Schema_ID";
			m_textBox_Schema_ID.Size = new System.Drawing.Size(408, 31);
			m_textBox_Schema_ID.TabIndex = 161;
			m_textBox_Schema_ID.TextChanged += m_textBox_Schema_ID_TextChanged;
			// 
			// m_comboBoxMerkmals
			// 
			m_comboBoxMerkmals.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			m_comboBoxMerkmals.DrawMode = DrawMode.OwnerDrawVariable;
			m_comboBoxMerkmals.DrawText = true;
			m_comboBoxMerkmals.DropDownHeight = 600;
			m_comboBoxMerkmals.DropDownStyle = ComboBoxStyle.DropDownList;
			m_comboBoxMerkmals.FlatStyle = FlatStyle.Flat;
			m_comboBoxMerkmals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			m_comboBoxMerkmals.FormattingEnabled = true;
			m_comboBoxMerkmals.IntegralHeight = false;
			m_comboBoxMerkmals.ItemHeight = 27;
			m_comboBoxMerkmals.ItemImageShift = 0;
			m_comboBoxMerkmals.ItemTextShift = 0F;
			m_comboBoxMerkmals.Location = new System.Drawing.Point(260, 56);
			m_comboBoxMerkmals.Margin = new Padding(4);
			m_comboBoxMerkmals.MaxDropDownItems = 40;
			m_comboBoxMerkmals.Name = "m_comboBoxMerkmals";
			m_comboBoxMerkmals.Size = new System.Drawing.Size(546, 33);
			m_comboBoxMerkmals.TabIndex = 160;
			m_comboBoxMerkmals.SelectedIndexChanged += m_comboBoxMerkmals_SelectedIndexChanged;
			// 
			// m_LabelGeometriegruppe
			// 
			m_LabelGeometriegruppe.BackColor = System.Drawing.Color.Transparent;
			m_LabelGeometriegruppe.Location = new System.Drawing.Point(30, 237);
			m_LabelGeometriegruppe.Margin = new Padding(6, 0, 6, 0);
			m_LabelGeometriegruppe.Name = "m_LabelGeometriegruppe";
			m_LabelGeometriegruppe.Size = new System.Drawing.Size(220, 38);
			m_LabelGeometriegruppe.TabIndex = 159;
			m_LabelGeometriegruppe.Text = "Geometriegruppe";
			m_LabelGeometriegruppe.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_TextBox_Geometriegruppe
			// 
			m_TextBox_Geometriegruppe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_TextBox_Geometriegruppe.DrawHover = true;
			m_TextBox_Geometriegruppe.Location = new System.Drawing.Point(260, 240);
			m_TextBox_Geometriegruppe.MinimumSize = new System.Drawing.Size(200, 20);
			m_TextBox_Geometriegruppe.Name = "m_TextBox_Geometriegruppe";
			m_TextBox_Geometriegruppe.Size = new System.Drawing.Size(548, 31);
			m_TextBox_Geometriegruppe.TabIndex = 158;
			// 
			// advancedLabel1
			// 
			advancedLabel1.BackColor = System.Drawing.Color.Transparent;
			advancedLabel1.Location = new System.Drawing.Point(30, 171);
			advancedLabel1.Margin = new Padding(6, 0, 6, 0);
			advancedLabel1.Name = "advancedLabel1";
			advancedLabel1.Size = new System.Drawing.Size(220, 38);
			advancedLabel1.TabIndex = 157;
			advancedLabel1.Text = "Description";
			advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_TextBox_Description
			// 
			m_TextBox_Description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_TextBox_Description.DrawHover = true;
			m_TextBox_Description.Location = new System.Drawing.Point(260, 175);
			m_TextBox_Description.MinimumSize = new System.Drawing.Size(200, 20);
			m_TextBox_Description.Name = "m_TextBox_Description";
			m_TextBox_Description.Size = new System.Drawing.Size(548, 31);
			m_TextBox_Description.TabIndex = 156;
			// 
			// m_labelMerkmalsID
			// 
			m_labelMerkmalsID.BackColor = System.Drawing.Color.Transparent;
			m_labelMerkmalsID.Location = new System.Drawing.Point(30, 50);
			m_labelMerkmalsID.Margin = new Padding(6, 0, 6, 0);
			m_labelMerkmalsID.Name = "m_LabelMerkmalsID";
			m_labelMerkmalsID.Size = new System.Drawing.Size(220, 38);
			m_labelMerkmalsID.TabIndex = 155;
			m_labelMerkmalsID.Text = "MerkmalsID";
			m_labelMerkmalsID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelVersion
			// 
			m_labelVersion.BackColor = System.Drawing.Color.Transparent;
			m_labelVersion.Location = new System.Drawing.Point(30, 112);
			m_labelVersion.Margin = new Padding(6, 0, 6, 0);
			m_labelVersion.Name = "m_labelVersion";
			m_labelVersion.Size = new System.Drawing.Size(220, 38);
			m_labelVersion.TabIndex = 153;
			m_labelVersion.Text = "Version";
			m_labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBox_Version
			// 
			m_textBox_Version.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox_Version.DrawHover = true;
			m_textBox_Version.Location = new System.Drawing.Point(260, 115);
			m_textBox_Version.MinimumSize = new System.Drawing.Size(200, 20);
			m_textBox_Version.Name = "m_textBox_Version";
			m_textBox_Version.Size = new System.Drawing.Size(548, 31);
			m_textBox_Version.TabIndex = 152;
			// 
			// DrametroVariationGroupPropertiesForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_buttonCancel;
			ClientSize = new System.Drawing.Size(852, 735);
			Controls.Add(m_panelMain);
			Controls.Add(m_panelBottom);
			Margin = new Padding(4);
			Name = "DrametroVariationGroupPropertiesForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Variation Group Properties";
			m_panelBottom.ResumeLayout(false);
			m_panelMain.ResumeLayout(false);
			m_panelMain.PerformLayout();
			ResumeLayout(false);
		}

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonChangeSchema;

        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelAnzZeichen;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_AnzZeichen;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelPosition;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Position;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_Label_Shema;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Schema;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSchema_ID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Schema_ID;
        /// <summary>
        /// Holds only CharacteristicItem entries; the DropDownList style keeps the user to the ten
        /// added by FillCharacteristics.
        /// </summary>
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxMerkmals;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelGeometriegruppe;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Geometriegruppe;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Description;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMerkmalsID;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelVersion;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Version;
        private Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Panel m_panelMain;

        #endregion
    }
}
