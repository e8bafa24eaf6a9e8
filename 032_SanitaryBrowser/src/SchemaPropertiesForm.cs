/*
 * Shows a modal dialog for editing a schema's ID and name, and keeps the ID unique for new
 * schemas. The caller runs Initialize before showing the form, then reads GetSchemaId and
 * GetSchemaName after it closes. For a new schema, each edit of the name regenerates the ID from
 * the name plus five uppercased hex digits of a fresh Guid. When OK closes a new-schema dialog,
 * OnClosing looks the ID up through DrametroDbService and cancels the close if it is already
 * taken.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using System.Drawing;
using Priteza.Framework.UI;
using Priteza.Datamodel.Drametro;

namespace SanitaryBrowser
{
    public class SchemaPropertiesForm : Form
    {

        private IContainer components;
        private Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Panel m_panelMain;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelInfo;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxSchema;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSchema;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxSchemaId;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSchemaId;


        #region Constructors

        public SchemaPropertiesForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Protected Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadFormIcon();
            UpdateButtonIcons();
        }

        #endregion

        #region Other Functions

        void UpdateButtonIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        #region Initialize Form

        protected virtual void LoadFormIcon()
        {
            try
            {
                // Any failure while loading the icon is swallowed, so the form keeps its default
                // icon.
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        bool IsNewSchema { get; set; }
        IDrametroDB DrametroDB { get; set; }

        public void Initialize(IDrametroDB drametroDb, string schemaId, string schemaName, bool isNewSchema)
        {
            this.DrametroDB = drametroDb;
            this.m_textBoxSchemaId.Text = schemaId;
            this.m_textBoxSchemaId.ReadOnly = false;
            // A null or empty ID gets a generated one. For schemaName "Pipe", the result of
            // BuildMaterialCode("Pipe_") is followed by characters 3 to 7 of the Guid's "X" form,
            // which are the first five hex digits of its first field, uppercased.
            if (string.IsNullOrEmpty(schemaId))
            {
                Guid i = Guid.NewGuid();
                string s = schemaName + "_";
                s = SanitaryHelpers.BuildMaterialCode(s);
                s += (i.ToString("X").Substring(3, 5).ToUpper());
                this.m_textBoxSchemaId.Text = s;
            }
            // Setting the name raises TextChanged. IsNewSchema is assigned only afterwards, so the
            // handler sees the earlier flag value and, on a first call, leaves the ID chosen above
            // untouched.
            this.m_textBoxSchema.Text = schemaName;

            this.IsNewSchema = isNewSchema;
        }

        public string GetSchemaId()
        {
            return m_textBoxSchemaId.Text;
        }

        public string GetSchemaName()
        {
            return m_textBoxSchema.Text;
        }

        /// <summary>
        /// Runs on every edit of the name. For a new schema it overwrites any ID the user typed,
        /// with a different random suffix each time.
        /// </summary>
        void m_textBoxSchema_TextChanged(object sender, EventArgs e)
        {
            if (this.IsNewSchema)
            {
                Guid i = Guid.NewGuid();
                string s = SanitaryHelpers.BuildMaterialCode(m_textBoxSchema.Text);
                s += ("_" + i.ToString("X").Substring(3, 5).ToUpper());
                this.m_textBoxSchemaId.Text = s;
            }
        }

        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The lookup runs only when OK closes a new-schema dialog, so Cancel skips it. A
            // non-null result from GetSchemaCode means the ID is taken.
            if (this.IsNewSchema && DialogResult == DialogResult.OK && DrametroDbService.Instance.GetSchemaCode(this.DrametroDB, this.m_textBoxSchemaId.Text) != null)
            {
                PritezaMessageBox.Show("The schema with this ID already exists in the database.!");
                m_textBoxSchemaId.Focus();
                this.m_textBoxSchemaId.SelectAll();
                // Cancelling the close keeps the dialog open with the ID selected, so the user can
                // change it.
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Both buttons carry a DialogResult, so clicking either one closes the form through
        /// OnClosing. Escape maps to Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaPropertiesForm));
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_labelInfo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxSchema = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelSchema = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxSchemaId = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelSchemaId = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_panelBottom.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 673);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(867, 138);
            this.m_panelBottom.TabIndex = 5;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(579, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoBorder;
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
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(723, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoBorder;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_labelInfo);
            this.m_panelMain.Controls.Add(this.m_textBoxSchema);
            this.m_panelMain.Controls.Add(this.m_labelSchema);
            this.m_panelMain.Controls.Add(this.m_textBoxSchemaId);
            this.m_panelMain.Controls.Add(this.m_labelSchemaId);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(867, 673);
            this.m_panelMain.TabIndex = 6;
            // 
            // advancedLabel1
            // 
            this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelInfo.Location = new System.Drawing.Point(124, 173);
            this.m_labelInfo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelInfo.Name = "advancedLabel1";
            this.m_labelInfo.Size = new System.Drawing.Size(677, 457);
            this.m_labelInfo.TabIndex = 156;
            this.m_labelInfo.Text = resources.GetString("advancedLabel1.Text");
            this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBox_Schema
            // 
            this.m_textBoxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxSchema.DrawHover = true;
            this.m_textBoxSchema.Location = new System.Drawing.Point(258, 111);
            this.m_textBoxSchema.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxSchema.Name = "m_textBox_Schema";
            this.m_textBoxSchema.Size = new System.Drawing.Size(543, 31);
            this.m_textBoxSchema.TabIndex = 152;
            this.m_textBoxSchema.TextChanged += new System.EventHandler(this.m_textBoxSchema_TextChanged);
            // 
            // m_orderInfotext
            // 
            this.m_labelSchema.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSchema.Location = new System.Drawing.Point(30, 106);
            this.m_labelSchema.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelSchema.Name = "m_orderInfotext";
            this.m_labelSchema.Size = new System.Drawing.Size(220, 38);
            this.m_labelSchema.TabIndex = 153;
            this.m_labelSchema.Text = "Schema";
            this.m_labelSchema.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Schema_ID
            // 
            this.m_textBoxSchemaId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxSchemaId.DrawHover = true;
            this.m_textBoxSchemaId.Location = new System.Drawing.Point(258, 63);
            this.m_textBoxSchemaId.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxSchemaId.Name = "m_textBox_Schema_ID";
            this.m_textBoxSchemaId.Size = new System.Drawing.Size(543, 31);
            this.m_textBoxSchemaId.TabIndex = 154;
            // 
            // m_LabelMaterial_ID
            // 
            this.m_labelSchemaId.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSchemaId.Location = new System.Drawing.Point(30, 60);
            this.m_labelSchemaId.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelSchemaId.Name = "m_LabelMaterial_ID";
            this.m_labelSchemaId.Size = new System.Drawing.Size(220, 38);
            this.m_labelSchemaId.TabIndex = 155;
            this.m_labelSchemaId.Text = "Schema_ID";
            this.m_labelSchemaId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DrametroSchemaPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(867, 811);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "DrametroSchemaPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schema Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
