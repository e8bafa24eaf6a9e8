/*
 * Dialog that copies front-division data from a manufacturer database the user picks into the
 * current database. Call SetCurrentDatabase before OK is pressed, because the migration reads the
 * destination brand from CurrDatabase. On load the form sets its icon and skin and fills the combo
 * box with manufacturer databases. OK runs MigrateFrontDivisions under a wait cursor and shows any
 * exception's message in a message box. The migration pairs objects by ID, overwrites front
 * divisions only on destination objects that have a source match, saves the destination, and
 * reports how many objects changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public class MigrateDataForm : Form
    {
        /// <summary>
        /// Set after the first attempt whether or not the icon loaded, so LoadWindowIcon does its
        /// work at most once per instance.
        /// </summary>
        private bool m_iconLoaded;

        public MigrateDataForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadWindowIcon();
            ApplySkin();
            LoadDatabases(null);
        }

        private void OnSkinChanged(object sender, EventArgs e)
        {
            ApplySkin();
        }

        private void ApplySkin()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
            m_progressBar.ProgressBarColor = Priteza.Framework.Skin.ColorSchema.ActiveControlColor;
        }

        protected virtual void LoadWindowIcon()
        {
            if (m_iconLoaded) return;

            try
            {
                // Any failure here is swallowed, so the form keeps its existing icon and still
                // opens.
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }

            m_iconLoaded = true;
        }

        private void LoadDatabases(IDMSanitaryDatabase currDatabase)
        {
            // Only manufacturer-type databases are listed, because MigrateFrontDivisions opens the
            // selection through GetManufacturerDBManager.
            var databases = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true)
                ?.Where(it => it.DatabaseType == SanitaryDatabaseTypes.Manufacturer);

            m_comboBoxDatabases.Items.Clear();
            // BeginUpdate and EndUpdate bracket the loop, so the list redraws once rather than
            // once per added item.
            m_comboBoxDatabases.BeginUpdate();

            foreach (var database in databases)
            {
                m_comboBoxDatabases.Items.Add(database);

                // If several databases share the given BrandID, the last one added stays selected.
                if (database.BrandID == currDatabase?.BrandID)
                {
                    m_comboBoxDatabases.SelectedItem = database;
                }
            }

            m_comboBoxDatabases.EndUpdate();
            // Sorted is turned on after filling, which sorts the complete list in one pass.
            m_comboBoxDatabases.Sorted = true;
        }

        /// <summary>
        /// Destination of the migration, and the source of the brand passed to
        /// GetManufacturerDBManager for the target.
        /// </summary>
        private IDMSanitaryDatabase CurrDatabase { get; set; }

        public void SetCurrentDatabase(IDMSanitaryDatabase currDatabase)
        {
            CurrDatabase = currDatabase;
        }

        private void CheckBoxFrontDivisionsCheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The using block restores the cursor even when the migration throws, and the catch keeps
        /// the exception from escaping the click handler.
        /// </summary>
        private void ButtonOkClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    MigrateFrontDivisions();
                }
                catch (Exception exception)
                {
                    PritezaMessageBox.Show(exception.Message);
                }
            }
        }

        private void MigrateFrontDivisions()
        {
            // The as cast gives null when nothing is selected, which the check below turns into a
            // prompt.
            var db = m_comboBoxDatabases.SelectedItem as IDMSanitaryDatabase;

            if (db == null)
            {
                PritezaMessageBox.Show("Please select source database.");
                return;
            }

            var srcDb = IDMDbManager.Instance.GetManufacturerDBManager(db.BrandID);
            var destDb = IDMDbManager.Instance.GetManufacturerDBManager(CurrDatabase.BrandID);

            var srcIDMObjects = srcDb.GetAllIDMObjects();
            var destObjects = destDb.GetAllIDMObjects();

            m_progressBar.Value = 0;
            // One step per destination object, so the bar fills as the loop reaches its end.
            m_progressBar.Maximum = destObjects.Count;

            var counter = 0;

            foreach (var destObject in destObjects)
            {
                // Objects are paired by ID. For example, with destination IDs 1, 2, 3 and source
                // IDs 2, 3, 4, only objects 2 and 3 can change, and object 1 keeps its data.
                var src = srcIDMObjects.FirstOrDefault(it => it.ID == destObject.ID);

                if (src != null)
                {
                    // A null source value never overwrites the destination. If the box is
                    // unchecked, nothing is copied, but the loop still steps the bar and the
                    // database is still saved.
                    if (m_checkBoxFrontDivisions.Checked && src.FrontDivisions != null)
                    {
                        destObject.FrontDivisions = src.FrontDivisions;

                        counter++;
                    }
                }

                m_progressBar.PerformStep();
            }

            // Saved once after the loop, even when counter is zero.
            destDb.SaveDB();

            // The counter counts updated objects, not individual divisions.
            PritezaMessageBox.Show("Processed " + counter + " Front Divisions.");
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_progressBar = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_comboBoxDatabases = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelDatabase = new System.Windows.Forms.Label();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxFrontDivisions = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.m_panelBottom.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 547);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(973, 138);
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
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(685, 0);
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
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(829, 0);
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
            this.m_buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_progressBar);
            this.m_panelMain.Controls.Add(this.m_comboBoxDatabases);
            this.m_panelMain.Controls.Add(this.m_labelDatabase);
            this.m_panelMain.Controls.Add(this.checkBox5);
            this.m_panelMain.Controls.Add(this.checkBox4);
            this.m_panelMain.Controls.Add(this.checkBox3);
            this.m_panelMain.Controls.Add(this.m_checkBoxFrontDivisions);
            this.m_panelMain.Controls.Add(this.checkBox1);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(973, 547);
            this.m_panelMain.TabIndex = 5;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_progressBar.Location = new System.Drawing.Point(0, 524);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(973, 23);
            this.m_progressBar.TabIndex = 18;
            // 
            // m_comboBoxDatabases
            // 
            this.m_comboBoxDatabases.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxDatabases.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxDatabases.DrawText = true;
            this.m_comboBoxDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxDatabases.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxDatabases.FormattingEnabled = true;
            this.m_comboBoxDatabases.ItemImageShift = 0;
            this.m_comboBoxDatabases.ItemTextShift = 0F;
            this.m_comboBoxDatabases.Location = new System.Drawing.Point(102, 73);
            this.m_comboBoxDatabases.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxDatabases.Name = "m_comboBoxDatabases";
            this.m_comboBoxDatabases.Size = new System.Drawing.Size(438, 33);
            this.m_comboBoxDatabases.TabIndex = 17;
            // 
            // m_labelDatabase
            // 
            this.m_labelDatabase.Location = new System.Drawing.Point(97, 23);
            this.m_labelDatabase.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelDatabase.Name = "m_labelDatabase";
            this.m_labelDatabase.Size = new System.Drawing.Size(182, 44);
            this.m_labelDatabase.TabIndex = 16;
            this.m_labelDatabase.Text = "From Database:";
            this.m_labelDatabase.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Enabled = false;
            this.checkBox5.Location = new System.Drawing.Point(102, 422);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(117, 29);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "Objects";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Enabled = false;
            this.checkBox4.Location = new System.Drawing.Point(102, 360);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(103, 29);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "Styles";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Enabled = false;
            this.checkBox3.Location = new System.Drawing.Point(102, 298);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(186, 29);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "Variation Items";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxFrontDivisions
            // 
            this.m_checkBoxFrontDivisions.AutoSize = true;
            this.m_checkBoxFrontDivisions.Location = new System.Drawing.Point(102, 234);
            this.m_checkBoxFrontDivisions.Name = "m_checkBoxFrontDivisions";
            this.m_checkBoxFrontDivisions.Size = new System.Drawing.Size(187, 29);
            this.m_checkBoxFrontDivisions.TabIndex = 1;
            this.m_checkBoxFrontDivisions.Text = "Front Divisions";
            this.m_checkBoxFrontDivisions.UseVisualStyleBackColor = true;
            this.m_checkBoxFrontDivisions.CheckedChanged += new System.EventHandler(this.CheckBoxFrontDivisionsCheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(102, 170);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(132, 29);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Materials";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // IDMMigrateDataFromBrandForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(973, 685);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "IDMMigrateDataFromBrandForm";
            this.Text = "Migrate Data From Database";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private System.Windows.Forms.Panel m_panelMain;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox m_checkBoxFrontDivisions;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox4;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDatabases;
        private System.Windows.Forms.Label m_labelDatabase;
        private Priteza.Framework.UI.AdvancedProgressBar m_progressBar;
    }
}
