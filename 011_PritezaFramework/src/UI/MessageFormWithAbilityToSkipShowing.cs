/*
 * Shows a message through a single shared dialog instance. The dialog has either an OK button or
 * Yes/No buttons, plus a check box the user can tick to stop the message from being shown again.
 * The static Show call writes the type, text and check box caption into the instance, makes only
 * the matching buttons visible, sets the window icon, runs the dialog modally, and then stores the
 * inverse of the check box in ShowMessageAgain. The icon panel's paint handler reads the stored
 * type to draw a centred icon. A skin theme change reloads the button icons, and each button click
 * sets the dialog result and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Message form with ability to not show it message anymore through the check box on form
    /// </summary>
    public class MessageFormWithAbilityToSkipShowing : PritezaDialog
    {
        #region Private fields
        /// <summary>
        /// Singleton
        /// </summary>
        private static readonly MessageFormWithAbilityToSkipShowing m_instance = new MessageFormWithAbilityToSkipShowing();

        #region Form components

        private Panel m_panelIcon;
        private Panel m_panelRight;

        private AdvancedPanel m_panelBottom;
        private AdvancedCheckBox m_checkBoxShowAgain;
        private AdvancedButton m_buttonYes;
        private AdvancedButton m_buttonNo;
        private AdvancedButton m_buttonOk;
        private Label m_labelText;
        #endregion

        /// <summary>
        /// The type of the currently shown message.
        /// </summary>
        private MessageFormWithAbilityToSkipShowingTypes m_messageBoxType;

        #endregion

        #region Singleton
        /// <summary>
        /// Gets the message form with the ability to skip shoing.
        /// </summary>
        public static MessageFormWithAbilityToSkipShowing MessageWithAbilityToSkipShowing
        {
            get
            {
                // Returns the one instance built by the static initializer, so every call to Show
                // reuses the same form and its controls.
                return m_instance;
            }
        }
        #endregion

        #region Show again option
        /// <summary>
        /// Gets or sets a value indicating whether to show the message again.
        /// </summary>
        public static bool ShowMessageAgain
        {
            // Written only by Show after the dialog closes, so it keeps its default of false until
            // the first Show call returns.
            get;
            set;
        }
        #endregion

        #region Private .ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFormWithAbilityToSkipShowing"/> class.
        /// </summary>
        private MessageFormWithAbilityToSkipShowing()
        {
            // Base initialize
            InitializeComponent();
        }
        #endregion

        #region Skin methods
        /// <summary>
        /// Handles the SkinThemeChanged event.
        /// </summary>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            // Reloads the button icons so they follow the new skin theme.
            ResetIcons();
        }

        /// <summary>
        /// Resets the icons.
        /// </summary>
        private void ResetIcons()
        {
            // Loads the same icons that InitializeComponent assigns: size-32 Yes/No icons by id,
            // and the skin manager's own OK icon.
            m_buttonYes.Icon = Get.SkinManager.GetIconById(@"Main\Yes_b.ico", 32);
            m_buttonNo.Icon = Get.SkinManager.GetIconById(@"Main\No_b.ico", 32);
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
        }
        #endregion

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PritezaMessageBox));
            m_panelBottom = new AdvancedPanel();
            m_panelIcon = new Panel();
            m_labelText = new Label();
            m_panelRight = new Panel();
            m_buttonOk = new AdvancedButton();
            m_buttonYes = new AdvancedButton();
            m_buttonNo = new AdvancedButton();
            m_checkBoxShowAgain = new AdvancedCheckBox();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelBottom
            // 
            m_panelBottom.BackColor = Color.Transparent;
            m_panelBottom.Controls.Add(m_buttonYes);
            m_panelBottom.Controls.Add(m_buttonNo);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Controls.Add(m_checkBoxShowAgain);
            m_panelBottom.IgnoreSkin = true;
            m_panelBottom.Margin = new Padding(0);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Location = new Point(0, 139);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size(647, 84);
            m_panelBottom.TabIndex = 6;
            // 
            // m_checkBoxShowAgain
            // 
            m_checkBoxShowAgain.AutoSize = true;
            m_checkBoxShowAgain.Location = new Point(45, 45);
            m_checkBoxShowAgain.Name = "m_checkBoxShowAgain";
            m_checkBoxShowAgain.Size = new Size(88, 17);
            m_checkBoxShowAgain.TabIndex = 0;
            m_checkBoxShowAgain.Text = "m_checkBox";
            m_checkBoxShowAgain.UseVisualStyleBackColor = true;
            // 
            // m_panelIcon
            // 
            m_panelIcon.BackColor = Color.Transparent;
            m_panelIcon.Dock = DockStyle.Left;
            m_panelIcon.Location = new Point(0, 0);
            m_panelIcon.Name = "m_panelIcon";
            m_panelIcon.Size = new Size(113, 139);
            m_panelIcon.TabIndex = 7;
            m_panelIcon.Paint += this.OnIconPanelPaint;
            // 
            // m_labelText
            // 
            m_labelText.BackColor = Color.Transparent;
            m_labelText.Dock = DockStyle.Fill;
            m_labelText.Location = new Point(113, 0);
            m_labelText.Name = "m_labelText";
            m_labelText.Size = new Size(486, 139);
            m_labelText.TabIndex = 8;
            m_labelText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_panelRight
            // 
            m_panelRight.BackColor = Color.Transparent;
            m_panelRight.Dock = DockStyle.Right;
            m_panelRight.Location = new Point(599, 0);
            m_panelRight.Name = "m_panelRight";
            m_panelRight.Size = new Size(48, 139);
            m_panelRight.TabIndex = 10;
            // 
            // m_buttonOk
            // 
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_buttonOk.Dock = DockStyle.Right;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BorderStyleLeft = BorderStyles.Border;
            m_buttonOk.BorderStyleRight = BorderStyles.Border;
            m_buttonOk.BottomColorGradient = Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonOk.Description = "";
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.FlatStyle = FlatStyle.Flat;
            m_buttonOk.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Location = new System.Drawing.Point(221, 4);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(76, 76);
            m_buttonOk.Style = ButtonStyles.Standard;
            m_buttonOk.TabIndex = 6;
            m_buttonOk.Text = FrameworkStrings.OK;
            m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_buttonOk.Visible = false;
            m_buttonOk.Click += this.OnOkButtonClick;
            // 
            // m_buttonYes
            // 
            m_buttonYes.AdvancedMode = false;
            m_buttonYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_buttonYes.Dock = DockStyle.Right;
            m_buttonYes.AutoCheck = false;
            m_buttonYes.BackColor = Color.Transparent;
            m_buttonYes.BackColorGradient = Color.White;
            m_buttonYes.BorderStyleLeft = BorderStyles.Border;
            m_buttonYes.BorderStyleRight = BorderStyles.Border;
            m_buttonYes.BottomColorGradient = Color.Empty;
            m_buttonYes.Checked = false;
            m_buttonYes.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonYes.Description = "";
            m_buttonYes.DisabledIcon = null;
            m_buttonYes.FlatStyle = FlatStyle.Flat;
            m_buttonYes.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonYes.Icon = Get.SkinManager.GetIconById(@"Main\Yes_b.ico", 32);
            m_buttonYes.IconMouseDown = null;
            m_buttonYes.IconMouseOver = null;
            m_buttonYes.Location = new System.Drawing.Point(132, 4);
            m_buttonYes.Name = "m_buttonYes";
            m_buttonYes.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonYes.ShowDialogIndicator = false;
            m_buttonYes.ShowSettingsIndicator = false;
            m_buttonYes.Size = new System.Drawing.Size(76, 76);
            m_buttonYes.Style = ButtonStyles.Standard;
            m_buttonYes.TabIndex = 5;
            m_buttonYes.Text = FrameworkStrings.YES;
            m_buttonYes.TextAlign = ContentAlignment.BottomCenter;
            m_buttonYes.TextOffset = 0;
            m_buttonYes.UseVisualStyleBackColor = false;
            m_buttonYes.Visible = false;
            m_buttonYes.Click += this.OnYesButtonClick;
            // 
            // m_buttonNo
            // 
            m_buttonNo.AdvancedMode = false;
            m_buttonNo.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_buttonNo.Dock = DockStyle.Right;
            m_buttonNo.AutoCheck = false;
            m_buttonNo.BackColor = Color.Transparent;
            m_buttonNo.BackColorGradient = Color.White;
            m_buttonNo.BorderStyleLeft = BorderStyles.Border;
            m_buttonNo.BorderStyleRight = BorderStyles.Border;
            m_buttonNo.BottomColorGradient = Color.Empty;
            m_buttonNo.Checked = false;
            m_buttonNo.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonNo.Description = "";
            m_buttonNo.DisabledIcon = null;
            m_buttonNo.FlatStyle = FlatStyle.Flat;
            m_buttonNo.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonNo.Icon = Get.SkinManager.GetIconById(@"Main\No_b.ico", 32);
            m_buttonNo.IconMouseDown = null;
            m_buttonNo.IconMouseOver = null;
            m_buttonNo.Location = new System.Drawing.Point(221, 4);
            m_buttonNo.Name = "m_buttonNo";
            m_buttonNo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonNo.ShowDialogIndicator = false;
            m_buttonNo.ShowSettingsIndicator = false;
            m_buttonNo.Size = new System.Drawing.Size(76, 76);
            m_buttonNo.Style = ButtonStyles.Standard;
            m_buttonNo.TabIndex = 6;
            m_buttonNo.Text = FrameworkStrings.NO;
            m_buttonNo.TextAlign = ContentAlignment.BottomCenter;
            m_buttonNo.TextOffset = 0;
            m_buttonNo.UseVisualStyleBackColor = false;
            m_buttonNo.Visible = false;
            m_buttonNo.Click += this.OnNoButtonClick;
            // 
            // MessageFormWithAbilityToSkipShowing
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(647, 223);
            Controls.Add(m_labelText); 
            Controls.Add(m_panelRight);
            Controls.Add(m_panelIcon);
            Controls.Add(m_panelBottom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(400, 150);
            Name = "PritezaMessageBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            Text = "PritezaMessageBox";
            TopMost = true;
            Get.SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
            m_panelRight.ResumeLayout(false);
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Reads the message type from the shared instance, so Show must set the type before the
        /// dialog paints.
        /// </summary>
        private void OnIconPanelPaint(object sender, PaintEventArgs e)
        {
            Icon icon = GetIconByMessageType(MessageFormWithAbilityToSkipShowing.m_instance.m_messageBoxType);
            if (icon == null)
                return;
            // Centres the icon in the panel; for example, a 64-pixel icon in the 113×139 panel is
            // drawn at x = (113-64)/2 = 24 (integer division) and y = (139-64)/2 = 37.
            int x = (m_panelIcon.ClientRectangle.Width - icon.Width) / 2;
            int y = (m_panelIcon.ClientRectangle.Height - icon.Height) / 2;
            e.Graphics.DrawIcon(icon, x, y);
        }

        /// <summary>
        /// Shows the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="checkBoxMessage">The check box text.</param>
        /// <param name="type">The type.</param>
        public static DialogResult Show(string message, string checkBoxMessage, MessageFormWithAbilityToSkipShowingTypes type)
        {
            // All fields are set before ShowDialog, because it blocks until a button closes the
            // form and the paint handler needs the new type.
            MessageWithAbilityToSkipShowing.m_messageBoxType = type;
            MessageWithAbilityToSkipShowing.m_labelText.Text = message;
            MessageWithAbilityToSkipShowing.m_checkBoxShowAgain.Text = checkBoxMessage;
            InitButtons(type);
            MessageWithAbilityToSkipShowing.Icon = GetIconByMessageType(type);
            DialogResult result = MessageWithAbilityToSkipShowing.ShowDialog();
            // Read only after ShowDialog returns; a ticked box gives false, meaning the message
            // should not be shown again.
            ShowMessageAgain = !MessageWithAbilityToSkipShowing.m_checkBoxShowAgain.Checked;
            return result;
        }
        /// <summary>
        /// Inits the buttons.
        /// </summary>
        /// <param name="type">The type.</param>
        private static void InitButtons(MessageFormWithAbilityToSkipShowingTypes type)
        {
            // Hides every button first so buttons from an earlier call do not stay visible; a type
            // other than Message or Question leaves no button shown.
            HideAllButtons();

            switch (type)
            {
                case MessageFormWithAbilityToSkipShowingTypes.Message:
                    MessageWithAbilityToSkipShowing.m_buttonOk.Visible = true;
                    break;
                case MessageFormWithAbilityToSkipShowingTypes.Question:
                    MessageWithAbilityToSkipShowing.m_buttonYes.Visible = true;
                    MessageWithAbilityToSkipShowing.m_buttonNo.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// Hides all buttons.
        /// </summary>
        private static void HideAllButtons()
        {
            MessageWithAbilityToSkipShowing.m_buttonYes.Visible = false;
            MessageWithAbilityToSkipShowing.m_buttonNo.Visible = false;
            MessageWithAbilityToSkipShowing.m_buttonOk.Visible = false;
        }
        /// <summary>
        /// Gets the icon by message type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Icon</returns>
        private static Icon GetIconByMessageType(MessageFormWithAbilityToSkipShowingTypes type)
        {
            // Question gets the question icon and every other type gets the information icon; if
            // the skin has no such icon, the system icon is used.
            if (type == MessageFormWithAbilityToSkipShowingTypes.Question)
                return Get.SkinManager.GetIconById(@"Common\Question.ico", 64) ?? SystemIcons.Question;
            return Get.SkinManager.GetIconById(@"Common\Info.ico", 64) ?? SystemIcons.Information;
        }

        private void OnYesButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult on the modal form ends ShowDialog, which returns this value to
            // Show.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        private void OnNoButtonClick(object sender, EventArgs e)
        {
            // Gives Show a No result to return to its caller.
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // Gives Show an OK result; only the Message type shows this button.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }
}
