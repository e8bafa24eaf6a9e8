/*
 * A Windows Forms dialog for editing the properties of a MaterialBrand, one material library
 * database. The caller first passes a brand to SetDatabase, which copies it into the controls and
 * can mark it as new. The caller then shows the form, and pressing OK hides it. Finally the caller
 * calls GetDatabase, which writes the control values back into that same brand object and returns
 * it. The Database and NewDB properties connect these steps, so GetDatabase and the name-change
 * handler depend on SetDatabase having run first.
 */
namespace Priteza.MiroTo.MaterialBrowser
{
	using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
	using Priteza.Framework.DB.MaterialLibrary;
	using static Priteza.Framework.Get;
	using Priteza.Framework.Materials;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Framework.Util;
	using Priteza.Framework.UI;
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Database integration properties form
	/// </summary>
	public class DatabaseIntegrationPropertiesForm : Form
	{
		#region Private members
		private Label labelName;
		private TextBox m_textBoxName;
		private TextBox m_textBoxFolderName;
		private Label label1;
		private TextBox m_textBoxDescription;
		private Label label2;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private TextBox m_textBoxVersion;
		private Label m_labelVersion;
		private TextBox m_textBoxHomePage;
		private Label m_labelHomePage;
		private TextBox m_textBoxCountry;
		private Label m_labelCountry;
		private Label m_labelUpdated;
		private DateTimePicker m_dateTimePickerUpdated;
		private AdvancedCheckBox m_checkBoxReadOnly;
		private PictureBox m_pictureBoxLogoImage;
		private Label m_labelLogo;
        private Label label4;
        private Label label5;
        private Label label6;
        private AdvancedComboBox m_comboBoxDatabaseDataType;
        private AdvancedComboBox m_comboBoxMaterilaCategory;
        private ColorBox m_colorBox;

		/// <summary>
		/// The brand being edited. It starts null and ClearData sets it back to null, so
		/// GetDatabase only works after SetDatabase has assigned it.
		/// </summary>
		private MaterialBrand Database
		{
			get;
			set;
		} = null;

		/// <summary>
		/// Taken from the MS Access adapter. ClearData shows it as the default version text, and
		/// ParseVersion uses it as the fallback.
		/// </summary>
		private Version SupportedDatabaseVersion
		{
			get { return MaterialLibraryMSAccessAdapter.SupportedVersion; }
		}

		/// <summary>
		/// When true, the folder name follows the typed name, and GetDatabase assigns the folder
		/// text as the brand ID through SetID.
		/// </summary>
		private bool NewDB
		{
			get;
			set;
		} =false;
	

		#endregion

		#region public members
		/// <summary>
		/// Constructor
		/// </summary>
		public DatabaseIntegrationPropertiesForm()
		{
			this.InitializeComponent();
			m_buttonOk.Icon = SkinManager.GetOkIcon();
			m_buttonCancel.Icon = SkinManager.GetCancelIcon();
			// Both combo boxes are filled only here. SetDatabase just selects among these items,
			// so a value missing from these lists stays unselected.
			FillDatabaseDataTypeComboBox();
			FillMaterialCategoryComboBox();
		}

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

        private void FillDatabaseDataTypeComboBox()
        {
            m_comboBoxDatabaseDataType.Items.Clear();
            // Each enum value is wrapped so the combo box shows its ToString name. Only these two
            // data types are offered.
            m_comboBoxDatabaseDataType.Items.Add(new WrraperDatabaseDataType(MaterialBrand.DatabaseDataTypes.FixedMetallicParameters));
            m_comboBoxDatabaseDataType.Items.Add(new WrraperDatabaseDataType(MaterialBrand.DatabaseDataTypes.FixedDielectricParameters));
        }

        private void FillMaterialCategoryComboBox()
        {
            m_comboBoxMaterilaCategory.Items.Clear();
            // Categories come from the MaterialTypeManager singleton. SetDatabase matches them by
            // CategoryID, not by reference.
            foreach (var item in MaterialTypeManager.Instance.MaterialCategories)
            {
                m_comboBoxMaterilaCategory.Items.Add(item);
            }
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void ClearData()
		{
			// Resets every editor to a blank state: the version shows the supported version, the
			// date shows now, the folder name is editable again and the current brand is dropped.
			m_textBoxFolderName.Text = "";
			m_textBoxName.Text = "";
			m_textBoxDescription.Text = "";
			m_textBoxCountry.Text = "";
			m_textBoxVersion.Text = SupportedDatabaseVersion.ToString();
			m_textBoxHomePage.Text = "";
			m_checkBoxReadOnly.Checked = false;
			m_dateTimePickerUpdated.Value = DateTime.Now;
            m_pictureBoxLogoImage.Image = null;
            Database = null;

			m_textBoxFolderName.Enabled = true;
        }

        /// <summary>
        /// Set database
        /// </summary>
        /// <param name="database"></param>
        public void SetDatabase(MaterialBrand database, bool newDB = false)
		{
			// Clearing first means no value from a previously shown brand, such as its logo,
			// survives. It also nulls Database, which is why Database is reassigned right after.
			ClearData();

            Database = database;
            NewDB = newDB;

            // Setting the name text below raises TextChanged. With newDB true, the folder box is
            // then overwritten with the name. For example, BrandID "B1" with Name "Steel" ends up
            // showing "Steel".
            m_textBoxFolderName.Text = database.BrandID;
            m_textBoxFolderName.Enabled = false;
            m_textBoxName.Text = database.Name;
			m_textBoxDescription.Text = database.Description;
			m_textBoxCountry.Text = database.Country;
			m_textBoxVersion.Text = database.StructureVersion.ToString();
			m_textBoxHomePage.Text = database.HomePage;
			m_checkBoxReadOnly.Checked = database.IsReadOnly;
			m_dateTimePickerUpdated.Value = database.Updated;
            // BackgroundColor is stored as an ARGB int. GetDatabase writes it back with ToArgb, so
            // the value round-trips unchanged.
            m_colorBox.Color = Color.FromArgb(Database.BackgroundColor);

            // Cleared first so that if no item matches, nothing stays selected from a previous
            // brand.
            m_comboBoxDatabaseDataType.SelectedIndex = -1;
            m_comboBoxMaterilaCategory.SelectedIndex = -1;

            foreach (var item in m_comboBoxDatabaseDataType.Items)
            {
                var type = (item as WrraperDatabaseDataType).DataType;
                if (type == database.DataType)
                {
                    m_comboBoxDatabaseDataType.SelectedItem = item;
                    break;
                }
            }

            // A category is only preselected for dielectric databases. For metallic ones the box
            // stays empty, so GetDatabase then writes a null category.
            if (database.DataType == MaterialBrand.DatabaseDataTypes.FixedDielectricParameters)
            {
                foreach (var item in m_comboBoxMaterilaCategory.Items)
                {
                    var cat = item as MaterialCategory;
                    if (database.MaterilaCategory != null && database.MaterilaCategory.CategoryID == cat.CategoryID)
                    {
                        m_comboBoxMaterilaCategory.SelectedItem = item;
                        break;
                    }
                }
            }


            try
            {
                Image tagImage = null;
                // The logo is read from MaterialLibraryPath/B1/B1.jpg for BrandID "B1". A missing
                // file leaves the box empty, and any exception shows the scaled NothingFound
                // placeholder instead.
                var imgPath = Path.Combine(PritezaSettings.MaterialLibraryPath, database.BrandID, database.BrandID + ".jpg");
                if (File.Exists(imgPath))
                {
                    tagImage = ImageUtil.ReadImageFromFile(imgPath, true);
                }
                this.m_pictureBoxLogoImage.Image = tagImage;
            }
            catch
            {
                this.m_pictureBoxLogoImage.Image = ImageUtil.FitImageToScale(SkinManager.GetImageById("NothingFound.png"), this.m_pictureBoxLogoImage.Size);
            }
        }

		private void m_buttonOk_Click(object sender, EventArgs e)
		{
            // The designer gives this button DialogResult OK, so a modal ShowDialog returns OK.
            // Hiding rather than closing keeps the controls readable for GetDatabase.
            Hide();
		}

        /// <summary>
        /// Get database properties
        /// </summary>
        /// <returns></returns>
        public MaterialBrand GetDatabase()
		{

            // Fills the brand held since SetDatabase and returns that same instance. The version
            // text is not written back.
            if (NewDB)
            {
                Database.SetID(m_textBoxFolderName.Text);
            }
            Database.Name = m_textBoxName.Text;
            Database.Description = m_textBoxDescription.Text;
			Database.HomePage = m_textBoxHomePage.Text;
			Database.Country = m_textBoxCountry.Text;
			Database.Updated = m_dateTimePickerUpdated.Value;
			Database.IsReadOnly = m_checkBoxReadOnly.Checked;
			Database.BackgroundColor = m_colorBox.Color.ToArgb();
            // With no data type selected, the brand falls back to metallic. The category cleared
            // here is decided again by the block below.
            if (m_comboBoxDatabaseDataType.SelectedItem != null)
            {
                Database.DataType = (m_comboBoxDatabaseDataType.SelectedItem as WrraperDatabaseDataType).DataType;
            }
            else
            {
                Database.DataType = MaterialBrand.DatabaseDataTypes.FixedMetallicParameters;
                Database.MaterilaCategory = null;
            }

            // The category is taken whenever one is selected, whatever the data type.
            if (m_comboBoxMaterilaCategory.SelectedItem != null)
            {
                Database.MaterilaCategory = m_comboBoxMaterilaCategory.SelectedItem as MaterialCategory;
            }
            else
            {
                Database.MaterilaCategory = null;
            }
			return Database;
		}

		private Version ParseVersion()
		{
			Version version = SupportedDatabaseVersion;
			// TryParse overwrites version through out even when it fails, so the fallback is
			// assigned again. For example, "1.x" fails, warns the user and returns the supported
			// version.
			if(!Version.TryParse(m_textBoxVersion.Text, out version))
			{
				version = SupportedDatabaseVersion;
				PritezaMessageBox.Show(this, "You entered incorect version. ",
						PritezaMessageBoxTypes.Warning);
			}
			return version;
		}

		private void m_textBoxName_TextChanged(object sender, EventArgs e)
		{
            // Only new databases derive their folder name from the name. This also runs when
            // SetDatabase fills the name box.
            if (NewDB)
            {
                m_textBoxFolderName.Text = m_textBoxName.Text;
            }
		}
		#endregion

		#region Windows code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components only when called from Dispose, not from the finalizer.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseIntegrationPropertiesForm));
            this.labelName = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_textBoxFolderName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxVersion = new System.Windows.Forms.TextBox();
            this.m_labelVersion = new System.Windows.Forms.Label();
            this.m_textBoxHomePage = new System.Windows.Forms.TextBox();
            this.m_labelHomePage = new System.Windows.Forms.Label();
            this.m_textBoxCountry = new System.Windows.Forms.TextBox();
            this.m_labelCountry = new System.Windows.Forms.Label();
            this.m_labelUpdated = new System.Windows.Forms.Label();
            this.m_dateTimePickerUpdated = new System.Windows.Forms.DateTimePicker();
            this.m_checkBoxReadOnly = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_pictureBoxLogoImage = new System.Windows.Forms.PictureBox();
            this.m_labelLogo = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_comboBoxDatabaseDataType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_comboBoxMaterilaCategory = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_colorBox = new Priteza.Framework.Skin.Controls.ColorBox();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(63, 76);
            this.labelName.Name = "label1";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.Location = new System.Drawing.Point(110, 76);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxName.TabIndex = 2;
            this.m_textBoxName.TextChanged += new System.EventHandler(this.m_textBoxName_TextChanged);
            // 
            // m_textBoxFolderName
            // 
            this.m_textBoxFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFolderName.Location = new System.Drawing.Point(110, 102);
            this.m_textBoxFolderName.Name = "m_textBoxFolderName";
            this.m_textBoxFolderName.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxFolderName.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 102);
            this.label1.Name = "label2";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Folder name:";
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxDescription.Location = new System.Drawing.Point(110, 128);
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxDescription.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 128);
            this.label2.Name = "label3";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Description:";
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 406);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(341, 84);
            this.m_panelBottom.TabIndex = 22;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(180, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(257, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_textBoxVersion
            // 
            this.m_textBoxVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxVersion.Location = new System.Drawing.Point(110, 154);
            this.m_textBoxVersion.Name = "m_textBoxVersion";
            this.m_textBoxVersion.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxVersion.TabIndex = 8;
            // 
            // m_labelVersion
            // 
            this.m_labelVersion.AutoSize = true;
            this.m_labelVersion.Location = new System.Drawing.Point(4, 154);
            this.m_labelVersion.Name = "m_labelVersion";
            this.m_labelVersion.Size = new System.Drawing.Size(91, 13);
            this.m_labelVersion.TabIndex = 7;
            this.m_labelVersion.Text = "Structure Version:";
            // 
            // m_textBoxHomePage
            // 
            this.m_textBoxHomePage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxHomePage.Location = new System.Drawing.Point(110, 180);
            this.m_textBoxHomePage.Name = "m_textBoxHomePage";
            this.m_textBoxHomePage.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxHomePage.TabIndex = 10;
            // 
            // m_labelHomePage
            // 
            this.m_labelHomePage.AutoSize = true;
            this.m_labelHomePage.Location = new System.Drawing.Point(31, 180);
            this.m_labelHomePage.Name = "m_labelHomePage";
            this.m_labelHomePage.Size = new System.Drawing.Size(65, 13);
            this.m_labelHomePage.TabIndex = 9;
            this.m_labelHomePage.Text = "Home page:";
            // 
            // m_textBoxCountry
            // 
            this.m_textBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxCountry.Location = new System.Drawing.Point(110, 206);
            this.m_textBoxCountry.Name = "m_textBoxCountry";
            this.m_textBoxCountry.Size = new System.Drawing.Size(211, 20);
            this.m_textBoxCountry.TabIndex = 12;
            // 
            // m_labelCountry
            // 
            this.m_labelCountry.AutoSize = true;
            this.m_labelCountry.Location = new System.Drawing.Point(55, 207);
            this.m_labelCountry.Name = "m_labelCountry";
            this.m_labelCountry.Size = new System.Drawing.Size(46, 13);
            this.m_labelCountry.TabIndex = 11;
            this.m_labelCountry.Text = "Country:";
            // 
            // m_labelUpdated
            // 
            this.m_labelUpdated.AutoSize = true;
            this.m_labelUpdated.Location = new System.Drawing.Point(49, 232);
            this.m_labelUpdated.Name = "m_labelUpdated";
            this.m_labelUpdated.Size = new System.Drawing.Size(51, 13);
            this.m_labelUpdated.TabIndex = 13;
            this.m_labelUpdated.Text = "Updated:";
            // 
            // m_dateTimePickerUpdated
            // 
            this.m_dateTimePickerUpdated.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dateTimePickerUpdated.Location = new System.Drawing.Point(110, 232);
            this.m_dateTimePickerUpdated.Name = "m_dateTimePickerUpdated";
            this.m_dateTimePickerUpdated.Size = new System.Drawing.Size(211, 20);
            this.m_dateTimePickerUpdated.TabIndex = 14;
            // 
            // m_checkBoxReadOnly
            // 
            this.m_checkBoxReadOnly.AutoSize = true;
            this.m_checkBoxReadOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_checkBoxReadOnly.Location = new System.Drawing.Point(47, 261);
            this.m_checkBoxReadOnly.Name = "m_checkBoxReadOnly";
            this.m_checkBoxReadOnly.Size = new System.Drawing.Size(71, 17);
            this.m_checkBoxReadOnly.TabIndex = 15;
            this.m_checkBoxReadOnly.Text = "Readonly";
            this.m_checkBoxReadOnly.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_checkBoxReadOnly.UseVisualStyleBackColor = true;
            // 
            // m_pictureBoxLogoImage
            // 
            this.m_pictureBoxLogoImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxLogoImage.Location = new System.Drawing.Point(110, 11);
            this.m_pictureBoxLogoImage.Name = "m_pictureBoxLogoImage";
            this.m_pictureBoxLogoImage.Size = new System.Drawing.Size(160, 48);
            this.m_pictureBoxLogoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxLogoImage.TabIndex = 16;
            this.m_pictureBoxLogoImage.TabStop = false;
            // 
            // m_labelLogo
            // 
            this.m_labelLogo.AutoSize = true;
            this.m_labelLogo.Location = new System.Drawing.Point(62, 31);
            this.m_labelLogo.Name = "m_labelLogo";
            this.m_labelLogo.Size = new System.Drawing.Size(34, 13);
            this.m_labelLogo.TabIndex = 0;
            this.m_labelLogo.Text = "Logo:";
            //
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 288);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 27);
            this.label4.TabIndex = 16;
            this.label4.Text = "Database data type:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxDatabaseDataType
            //
            this.m_comboBoxDatabaseDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxDatabaseDataType.Location = new System.Drawing.Point(110, 288);
            this.m_comboBoxDatabaseDataType.Name = "m_comboBoxDatabaseDataType";
            this.m_comboBoxDatabaseDataType.Size = new System.Drawing.Size(211, 21);
            this.m_comboBoxDatabaseDataType.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 327);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Material category:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxMaterilaCategory
            // 
            this.m_comboBoxMaterilaCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxMaterilaCategory.Location = new System.Drawing.Point(110, 324);
            this.m_comboBoxMaterilaCategory.Name = "m_comboBoxMaterilaCategory";
            this.m_comboBoxMaterilaCategory.Size = new System.Drawing.Size(211, 21);
            this.m_comboBoxMaterilaCategory.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 362);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Background color:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_colorBox
            //
            this.m_colorBox.Color = System.Drawing.Color.Empty;
            this.m_colorBox.Location = new System.Drawing.Point(110, 360);
            this.m_colorBox.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_colorBox.Name = "m_colorBox";
            this.m_colorBox.Size = new System.Drawing.Size(211, 20);
            this.m_colorBox.TabIndex = 21;
            // 
            // DatabaseIntegrationPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(341, 490);
            this.Controls.Add(this.m_colorBox);
            this.Controls.Add(this.m_comboBoxMaterilaCategory);
            this.Controls.Add(this.m_comboBoxDatabaseDataType);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_labelLogo);
            this.Controls.Add(this.m_pictureBoxLogoImage);
            this.Controls.Add(this.m_checkBoxReadOnly);
            this.Controls.Add(this.m_dateTimePickerUpdated);
            this.Controls.Add(this.m_labelUpdated);
            this.Controls.Add(this.m_textBoxCountry);
            this.Controls.Add(this.m_labelCountry);
            this.Controls.Add(this.m_textBoxHomePage);
            this.Controls.Add(this.m_labelHomePage);
            this.Controls.Add(this.m_textBoxVersion);
            this.Controls.Add(this.m_labelVersion);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_textBoxDescription);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_textBoxFolderName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseIntegrationPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database interation properties";
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
    /// <summary>
    /// Wraps a DatabaseDataTypes value for the combo box. ToString supplies the display text, and
    /// SetDatabase reads DataType to match the brand's type.
    /// </summary>
    class WrraperDatabaseDataType
    {
        public WrraperDatabaseDataType(MaterialBrand.DatabaseDataTypes dataType)
        {
            DataType = dataType;
        }

        public MaterialBrand.DatabaseDataTypes DataType
        {
            get;
            set;
        }

        public override string ToString()
        {
            return DataType.ToString();
        }
    }
}
