/*
 * Wraps Geometrie objects in nodes that expose their fields as display strings, and defines a
 * dialog where the user chooses between exporting to a custom database and exporting to a file.
 * GeometryNode holds only a parent link and a child list; nothing shown here builds the tree. The
 * dialog's OK and Cancel buttons carry the OK and Cancel DialogResult values, and the caller reads
 * ExportToFileSelected afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Geo;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    internal class GeometryNode
    {
        public GeometryNode(Geometrie geometrie)
        {
            Geometrie = geometrie;
            Children = new List<GeometryNode>();
        }

        public Geometrie Geometrie { get; internal set; }

        public string GeometryId { get { return Geometrie?.GeometryID.ToString(); } }
        public string FileName { get { return Geometrie?.WrmFileName; } }
        public string GeometryTypeName
        {
            get
            {
                uint? geometryType = Geometrie?.GeometryType;
                // Casts the raw number to the enum, so a value with no named member prints as its
                // digits rather than a name.
                return geometryType.HasValue ? ((Geometrie.GeometrieTypes)geometryType.Value).ToString() : null;
            }
        }
        public string Description { get { return Geometrie?.Description; } }
        /// <summary>
        /// Gives an empty string instead of null when Geometrie is missing or the id is zero or
        /// below, unlike the other display properties.
        /// </summary>
        public string VariationId { get { return (Geometrie != null && Geometrie.Variation_ID > 0) ? Geometrie?.Variation_ID.ToString() : ""; } }

        public List<GeometryNode> Children { get; private set; }
        public GeometryNode Parent { get; set; }
    }

    public class ExportDialog : Form
    {
        /// <summary>
        /// Makes sure the skin icons are loaded only once, even if OnLoad runs again.
        /// </summary>
        bool m_initialized = false;

        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.Panel m_panelBottom;

        AdvancedButton m_buttonCancel;
        AdvancedButton m_buttonOk;
        RadioButton m_radioButtonExportToCustomDatabase;
        RadioButton m_radioButtonExportToFile;
        
        public ExportDialog()
        {
            InitializeComponent();
        }

        void UpdateIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
            Icon = SkinManager.GetIconById("MainApp.ico", 32);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!m_initialized)
            {
                UpdateIcons();
                m_initialized = true;
            }
        }

        /// <summary>
        /// The database option starts checked, so this is false unless the user picked the file
        /// option.
        /// </summary>
        public bool ExportToFileSelected { get { return m_radioButtonExportToFile.Checked; } }
        
        void OkButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            m_panelBottom = new System.Windows.Forms.Panel();
            m_radioButtonExportToCustomDatabase = new System.Windows.Forms.RadioButton();
            m_radioButtonExportToFile = new System.Windows.Forms.RadioButton();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();

            m_panelBottom.SuspendLayout();
            SuspendLayout();

            m_panelBottom.Controls.Add(this.m_buttonCancel);
            m_panelBottom.Controls.Add(this.m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(0, 269);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(800, 138);
            m_panelBottom.TabIndex = 10;

            m_radioButtonExportToCustomDatabase.AutoSize = true;
            m_radioButtonExportToCustomDatabase.Checked = true;
            m_radioButtonExportToCustomDatabase.Location = new System.Drawing.Point(118, 73);
            m_radioButtonExportToCustomDatabase.Name = "m_radioButtonExportToCusyomDatabase";
            m_radioButtonExportToCustomDatabase.Size = new System.Drawing.Size(306, 29);
            m_radioButtonExportToCustomDatabase.TabIndex = 11;
            m_radioButtonExportToCustomDatabase.TabStop = true;
            m_radioButtonExportToCustomDatabase.Text = "Export to Custom Database";
            m_radioButtonExportToCustomDatabase.UseVisualStyleBackColor = true;

            m_radioButtonExportToFile.AutoSize = true;
            m_radioButtonExportToFile.Location = new System.Drawing.Point(118, 151);
            m_radioButtonExportToFile.Name = "m_radioButtonExportToFile";
            m_radioButtonExportToFile.Size = new System.Drawing.Size(170, 29);
            m_radioButtonExportToFile.TabIndex = 12;
            m_radioButtonExportToFile.Text = "Export to File";
            m_radioButtonExportToFile.UseVisualStyleBackColor = true;

            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BottomColorGradient = new System.Drawing.Color();
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(512, 0);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Blank;
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;

            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BorderStyleRight =  Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BottomColorGradient = new System.Drawing.Color();
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(656, 0);
            m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(144, 138);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Blank;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;

            m_buttonOk.Click += new System.EventHandler(this.OkButton_Click);

            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 407);
            Controls.Add(this.m_radioButtonExportToFile);
            Controls.Add(this.m_radioButtonExportToCustomDatabase);
            Controls.Add(this.m_panelBottom);
            Name = "DrametroGeometryExportForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Geometry Exporting";

            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
