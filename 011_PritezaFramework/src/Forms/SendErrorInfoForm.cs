/*
 * Dialog that collects an error category and free-text notes and combines them into one
 * description for an error report. Loading the form fills the combo with five fixed categories and
 * selects the first. Callers read ErrorType, AdditionalErrorInfo or FullErrorDescription after it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms {
    public class SendErrorInfoForm : StandardDialog {
        #region Fields

        private IContainer components;
        private System.Windows.Forms.Label m_labelErrorType;
        private AdvancedComboBox m_comboBoxErrorTypes;
        private System.Windows.Forms.Label m_labelAdditionalInfo;
        private System.Windows.Forms.TextBox m_textBoxAdditionalInfo;

        #endregion

        #region Constructors

        public SendErrorInfoForm() {
            InitializeComponent();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// OK moves 94 pixels left and grows 94 wider, so its right edge stays put while it fits
        /// the longer send-report text; Cancel shifts left by the same amount to make room.
        /// </summary>
        protected override void InitForm() {
            base.InitForm();

            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);

            CancelButton.Location = new Point(CancelButton.Location.X - 94, CancelButton.Location.Y);

            OkButton.Location = new Point(OkButton.Location.X - 94, OkButton.Location.Y);
            OkButton.Width += 94;
            OkButton.Text = FrameworkStrings.SEND_ERROR_REPORT;
        }

        protected override void InitSkinResources() {
            base.InitSkinResources();
            this.OkButton.Icon = Get.SkinManager.GetIconById("Main\\email.ico", 32);
            this.OkButton.IconMouseOver = Get.SkinManager.GetIconById("Main\\email.ico", 32);
        }

        private static List<ErrorType> GetDefaultErrorTypes() => new List<ErrorType> {
            new ErrorType("Program error", FrameworkStrings.ERROR_TYPE_PROGRAM_ERROR),
            new ErrorType("Critical program error", FrameworkStrings.ERROR_TYPE_CRITICAL_PROGRAM_ERROR),
            new ErrorType("Unexpected program behaviour", FrameworkStrings.ERROR_TYPE_UNEXPECTED_PROGRAM_BEHAVIOUR),
            new ErrorType("Proposal for future versions", FrameworkStrings.ERROR_TYPE_PROPOSAL_FOR_FUTURE_VERSIONS),
            new ErrorType("Other", FrameworkStrings.ERROR_TYPE_OTHER)
        };

        #endregion

        #region Properties

        /// <summary>
        /// Returns the category's Name rather than its localized text. OnLoad selects the first
        /// entry, so this cast has an item after loading.
        /// </summary>
        public string ErrorType => ((ErrorType)this.m_comboBoxErrorTypes.SelectedItem).Name;

        public string AdditionalErrorInfo => this.m_textBoxAdditionalInfo.Text;

        /// <summary>
        /// Builds, e.g., "Error type: Other", a blank line, "Additional info:", a blank line, then
        /// the user's text.
        /// </summary>
        public string FullErrorDescription {
            get {
                StringBuilder builder = new StringBuilder();
                builder.Append("Error type: ");
                builder.Append(ErrorType);
                builder.Append("\n\n");
                builder.Append("Additional info:");
                builder.Append("\n\n");
                builder.Append(AdditionalErrorInfo);
                return builder.ToString();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The combo and text box are reset on every load, so a reused form starts with the first
        /// category and empty notes.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.m_comboBoxErrorTypes.Items.Clear();
            this.m_comboBoxErrorTypes.Items.AddRange(GetDefaultErrorTypes().ToArray());
            this.m_comboBoxErrorTypes.SelectedItem = this.m_comboBoxErrorTypes.Items[0];
            this.m_textBoxAdditionalInfo.Text = string.Empty;
        }

        #endregion

        #region Disposal

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        private void InitializeComponent() {
            m_labelErrorType = new System.Windows.Forms.Label();
            m_comboBoxErrorTypes = new AdvancedComboBox();
            m_labelAdditionalInfo = new System.Windows.Forms.Label();
            m_textBoxAdditionalInfo = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // m_labelErrorType
            // 
            m_labelErrorType.AutoSize = true;
            m_labelErrorType.Location = new Point(18, 13);
            m_labelErrorType.Name = "m_labelErrorType";
            m_labelErrorType.Size = new Size(52, 13);
            m_labelErrorType.TabIndex = 2;
            m_labelErrorType.Text = "Error type";
            // 
            // m_comboBoxErrorTypes
            // 
            m_comboBoxErrorTypes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_comboBoxErrorTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxErrorTypes.FormattingEnabled = true;
            m_comboBoxErrorTypes.Location = new Point(21, 34);
            m_comboBoxErrorTypes.Name = "m_comboBoxErrorTypes";
            m_comboBoxErrorTypes.Size = new Size(326, 21);
            m_comboBoxErrorTypes.TabIndex = 3;
            // 
            // m_labelAdditionalInfo
            // 
            m_labelAdditionalInfo.AutoSize = true;
            m_labelAdditionalInfo.Location = new Point(18, 70);
            m_labelAdditionalInfo.Name = "m_labelAdditionalInfo";
            m_labelAdditionalInfo.Size = new Size(73, 13);
            m_labelAdditionalInfo.TabIndex = 0;
            m_labelAdditionalInfo.Text = "Additional info";
            // 
            // m_textBoxAdditionalInfo
            // 
            m_textBoxAdditionalInfo.AcceptsReturn = true;
            m_textBoxAdditionalInfo.AcceptsTab = true;
            m_textBoxAdditionalInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_textBoxAdditionalInfo.Location = new Point(21, 90);
            m_textBoxAdditionalInfo.Multiline = true;
            m_textBoxAdditionalInfo.Name = "m_textBoxAdditionalInfo";
            m_textBoxAdditionalInfo.ScrollBars = ScrollBars.Both;
            m_textBoxAdditionalInfo.Size = new Size(326, 149);
            m_textBoxAdditionalInfo.TabIndex = 1;
            // 
            // SendErrorInfoForm
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            ClientSize = new Size(366, 341);
            Controls.Add(m_textBoxAdditionalInfo);
            Controls.Add(m_comboBoxErrorTypes);
            Controls.Add(m_labelAdditionalInfo);
            Controls.Add(m_labelErrorType);
            Name = "SendErrorInfoForm";
            Text = "Send Information about Error";
            TopMost = true;
            Controls.SetChildIndex(m_labelErrorType, 0);
            Controls.SetChildIndex(m_labelAdditionalInfo, 0);
            Controls.SetChildIndex(m_comboBoxErrorTypes, 0);
            Controls.SetChildIndex(m_textBoxAdditionalInfo, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Pairs a fixed name used in the report with a localized label; ToString returns the label,
    /// which is what the combo box displays.
    /// </summary>
    internal class ErrorType {
        public ErrorType(string name, string value) {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public override string ToString() => Value;
    }
}
