/*
 * Shows a dialog where a user enters registration details and activation codes for the main
 * program and its add-ons, each held as a ProgramItem in the Tag of a list-view entry. Refill or
 * RefillServerItems fills the list and the user fields from Get.PritezaSettings, and SelectByID
 * picks an entry and moves focus to the first empty field. Selecting an entry copies its codes
 * into the text boxes through UpdateBoxes, and typing in the code box writes the code back to the
 * selected ProgramItem and refreshes its colour and icon. The m_filling flag makes those change
 * handlers ignore events raised while the list or selection is being set by code. OK validates the
 * user fields with CheckData, checks the codes, stores everything in the settings and hides the
 * form with an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using aq;

namespace Priteza.Framework.Forms
{
	#region Activation Program Enum and Class

	/// <summary>
	/// Base control for Activation of software (Addons and Main)
	/// </summary>
	public class ActivationCodeForm : BaseActivationCodeForm
	{
		/// <summary>
		/// The handlers cast each entry's Tag back to ProgramItem; both fill methods add the main
		/// program entry first.
		/// </summary>
		private ListViewEx m_listViewItems;
		private AdvancedTextBox m_textBoxActCode;
		private AdvancedTextBox m_textBoxName;
		private AdvancedTextBox m_textBoxCompany;
		internal Label m_labelCompany;
		internal Label m_labelName;
		internal Label m_labelCustomerID;
		private Label m_labelTrialInfo;
		internal Label m_labelEmail;
		internal Label m_labelHID;
		internal Label m_labelVersion;
		private AdvancedButton m_buttonActivate;
		private AdvancedTextBox m_textBoxCustomerID;
		/// <summary>
		/// Hidden in the layout; RefillServerItems shows it in place of the activation-code box,
		/// and OK saves its text only while it is visible.
		/// </summary>
		private AdvancedTextBox m_textBoxServerActivationCode;
		private AdvancedTextBox m_textBoxEmail;
		private AdvancedButton m_buttonCancel;
		private Panel m_panelRight;
		private SeparatedGroupBox m_groupBoxActivationCodeResult;
		private SeparatedGroupBox m_groupBoxActivationWays;
		private AdvancedButton m_buttonOnlineActivation;
		private AdvancedButton m_buttonPhone;
		private AdvancedButton m_buttonSendEMail;
		private AdvancedTextBox m_textBoxHID;
		private AdvancedTextBox m_textBoxVersion;
		private SeparatedGroupBox m_groupBoxUserInfo;
		private Panel m_panelBottom;
		private Panel m_panelLeft;
		private IContainer components;

		/// <summary>
		/// Set while FillBoxes runs, so the UpdateBoxes call raised by FillBoxes setting the code
		/// text does nothing.
		/// </summary>
		private bool m_changeCursor;
		/// <summary>
		/// The item whose codes were last put into the boxes by a user selection; it receives the
		/// typed code when the selection moves and prevents a refill when the same item is picked
		/// again.
		/// </summary>
		private ProgramItem currentlySelectedItem;
		/// <summary>
		/// Set to true in OnLoad and returned by WasShowed.
		/// </summary>
		public bool m_wasShowed;
		/// <summary>
		/// Limits the OnShown checks to the first Shown event of this instance.
		/// </summary>
		private bool m_shown;
		/// <summary>
		/// Trimmed code text that EmulateChangingCursor compares against; it is reset to the new
		/// item's code on each selection change.
		/// </summary>
		private string lastTextBoxString;

		/// <summary>
		/// Item ID that OK, FillBoxes and online activation treat as the main program rather than
		/// an add-on.
		/// </summary>
		private const uint MAIN_PROGRAM_ID = 200604u;
		/// <summary>
		/// Allowed characters for customer IDs that have neither of the accepted prefixes.
		/// </summary>
		private const string VALID_CUSTOMER_ID_CHARS = "0123456789";

		/// <summary>
		/// Initializes a new instance of the <see cref="ActivationCodeForm"/> class.
		/// </summary>
		public ActivationCodeForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The left panel holds the program list. The right panel stacks the
		/// user-info, activation-ways and code-result group boxes from top to bottom. The bottom
		/// panel holds Cancel and OK docked to the right. The Load event is bound to
		/// OnMTextBoxHIDLoad, which runs alongside the OnLoad override.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationCodeForm));
			this.m_listViewItems = new ListViewEx();
			this.m_textBoxActCode = new AdvancedTextBox();
			this.m_textBoxName = new AdvancedTextBox();
			this.m_textBoxCompany = new AdvancedTextBox();
			this.m_labelCompany = new Label();
			this.m_labelName = new Label();
			this.m_buttonActivate = new AdvancedButton();
			this.m_labelCustomerID = new Label();
			this.m_textBoxCustomerID = new AdvancedTextBox();
			this.m_textBoxServerActivationCode = new AdvancedTextBox();
			this.m_labelTrialInfo = new Label();
			this.m_textBoxEmail = new AdvancedTextBox();
			this.m_labelEmail = new Label();
			this.m_buttonCancel = new AdvancedButton();
			this.m_panelRight = new Panel();
			this.m_groupBoxActivationCodeResult = new SeparatedGroupBox(this.components);
			this.m_groupBoxActivationWays = new SeparatedGroupBox(this.components);
			this.m_buttonOnlineActivation = new AdvancedButton();
			this.m_buttonPhone = new AdvancedButton();
			this.m_buttonSendEMail = new AdvancedButton();
			this.m_groupBoxUserInfo = new SeparatedGroupBox(this.components);
			this.m_textBoxHID = new AdvancedTextBox();
			this.m_textBoxVersion = new AdvancedTextBox();
			this.m_labelHID = new Label();
			this.m_labelVersion = new Label();
			this.m_panelBottom = new Panel();
			this.m_panelLeft = new Panel();
			this.m_panelRight.SuspendLayout();
			this.m_groupBoxActivationCodeResult.SuspendLayout();
			this.m_groupBoxActivationWays.SuspendLayout();
			this.m_groupBoxUserInfo.SuspendLayout();
			this.m_panelBottom.SuspendLayout();
			this.m_panelLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_listViewItems
			// 
			this.m_listViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.m_listViewItems.AutoArrange = false;
			this.m_listViewItems.BorderStyle = BorderStyle.None;
			this.m_listViewItems.BottomTextMargin = 1;
			this.m_listViewItems.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_listViewItems.GradientLightenPercentage = 50;
			this.m_listViewItems.HideSelection = false;
			this.m_listViewItems.HideSelectionAdvanced = false;
			this.m_listViewItems.Location = new Point(24, 16);
			this.m_listViewItems.MultiSelect = false;
			this.m_listViewItems.NAImg = null;
			this.m_listViewItems.Name = "m_listViewItems";
			this.m_listViewItems.ShadowHeight = 4;
			this.m_listViewItems.ShadowStartColor = Color.FromArgb(100, 100, 100);
			this.m_listViewItems.ShadowWidth = 4;
			this.m_listViewItems.Size = new Size(157, 601);
			this.m_listViewItems.TabIndex = 11;
			this.m_listViewItems.TopImageMargin = 1;
			this.m_listViewItems.UseCompatibleStateImageBehavior = false;
			this.m_listViewItems.SelectedIndexChanged += new EventHandler(this.OnListViewItems_SelectedIndexChanged);
			// 
			// m_textBoxActCode
			// 
			this.m_textBoxActCode.BackColor = Color.FromArgb(192, 255, 192);
			this.m_textBoxActCode.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxActCode.Location = new Point(21, 55);
			this.m_textBoxActCode.Name = "m_textBoxActCode";
			this.m_textBoxActCode.Size = new Size(356, 24);
			this.m_textBoxActCode.TabIndex = 7;
			this.m_textBoxActCode.TextChanged += new EventHandler(this.OnTextBoxActCode_TextChanged);
			// 
			// m_textBoxName
			// 
			this.m_textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxName.Location = new Point(49, 60);
			this.m_textBoxName.Name = "m_textBoxName";
			this.m_textBoxName.Size = new Size(302, 21);
			this.m_textBoxName.TabIndex = 0;
			// 
			// m_textBoxCompany
			// 
			this.m_textBoxCompany.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxCompany.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxCompany.Location = new Point(49, 100);
			this.m_textBoxCompany.Name = "m_textBoxCompany";
			this.m_textBoxCompany.Size = new Size(302, 21);
			this.m_textBoxCompany.TabIndex = 1;
			// 
			// m_labelCompany
			// 
			this.m_labelCompany.BackColor = Color.Transparent;
			this.m_labelCompany.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelCompany.Location = new Point(49, 84);
			this.m_labelCompany.Name = "m_labelCompany";
			this.m_labelCompany.Size = new Size(302, 16);
			this.m_labelCompany.TabIndex = 13;
			this.m_labelCompany.Text = "Company";
			// 
			// m_labelName
			// 
			this.m_labelName.BackColor = Color.Transparent;
			this.m_labelName.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelName.Location = new Point(49, 42);
			this.m_labelName.Name = "m_labelName";
			this.m_labelName.Size = new Size(302, 16);
			this.m_labelName.TabIndex = 12;
			this.m_labelName.Text = "Name";
			// 
			// m_buttonActivate
			// 
			this.m_buttonActivate.AdvancedMode = false;
			this.m_buttonActivate.Dock = DockStyle.Right;
			this.m_buttonActivate.AutoCheck = false;
			this.m_buttonActivate.BackColor = Color.Transparent;
			this.m_buttonActivate.BackColorGradient = Color.White;
			this.m_buttonActivate.BorderStyleLeft = BorderStyles.Border;
			this.m_buttonActivate.BorderStyleRight = BorderStyles.Border;
			this.m_buttonActivate.BottomColorGradient = Color.Empty;
			this.m_buttonActivate.Checked = false;
			this.m_buttonActivate.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonActivate.Description = "";
			this.m_buttonActivate.DisabledIcon = null;
			this.m_buttonActivate.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonActivate.Icon = null;
			this.m_buttonActivate.IconMouseDown = null;
			this.m_buttonActivate.IconMouseOver = null;
			this.m_buttonActivate.Location = new Point(490, 5);
			this.m_buttonActivate.Name = "m_buttonActivate";
			this.m_buttonActivate.Orientation = Orientation.Horizontal;
			this.m_buttonActivate.ShowDialogIndicator = false;
			this.m_buttonActivate.ShowSettingsIndicator = false;
			this.m_buttonActivate.Size = new Size(74, 74);
			this.m_buttonActivate.Style = ButtonStyles.Standard;
			this.m_buttonActivate.TabIndex = 8;
			this.m_buttonActivate.Text = "OK";
			this.m_buttonActivate.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonActivate.TextOffset = 0;
			this.m_buttonActivate.UseVisualStyleBackColor = false;
			this.m_buttonActivate.Click += new EventHandler(this.OnOK);
			// 
			// m_labelCustomerID
			// 
			this.m_labelCustomerID.BackColor = Color.Transparent;
			this.m_labelCustomerID.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelCustomerID.Location = new Point(49, 124);
			this.m_labelCustomerID.Name = "m_labelCustomerID";
			this.m_labelCustomerID.Size = new Size(302, 16);
			this.m_labelCustomerID.TabIndex = 14;
			this.m_labelCustomerID.Text = "Customer ID";
			// 
			// m_textBoxCustomerID
			// 
			this.m_textBoxCustomerID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxCustomerID.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxCustomerID.Location = new Point(49, 140);
			this.m_textBoxCustomerID.Name = "m_textBoxCustomerID";
			this.m_textBoxCustomerID.Size = new Size(302, 21);
			this.m_textBoxCustomerID.TabIndex = 2;
			// 
			// m_textBoxServerActivationCode
			// 
			this.m_textBoxServerActivationCode.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxServerActivationCode.Location = new Point(21, 55);
			this.m_textBoxServerActivationCode.Name = "m_textBoxServerActivationCode";
			this.m_textBoxServerActivationCode.Size = new Size(356, 24);
			this.m_textBoxServerActivationCode.TabIndex = 6;
			this.m_textBoxServerActivationCode.Visible = false;
			this.m_textBoxServerActivationCode.TextChanged += new EventHandler(this.OnTextBoxServerLicenseCode_TextChanged);
			// 
			// m_labelTrialInfo
			// 
			this.m_labelTrialInfo.Location = new Point(21, 82);
			this.m_labelTrialInfo.Name = "m_labelTrialInfo";
			this.m_labelTrialInfo.Size = new Size(356, 38);
			this.m_labelTrialInfo.TabIndex = 18;
			// 
			// m_textBoxEmail
			// 
			this.m_textBoxEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxEmail.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxEmail.Location = new Point(49, 180);
			this.m_textBoxEmail.Name = "m_textBoxEmail";
			this.m_textBoxEmail.Size = new Size(302, 21);
			this.m_textBoxEmail.TabIndex = 3;
			// 
			// m_labelEmail
			// 
			this.m_labelEmail.BackColor = Color.Transparent;
			this.m_labelEmail.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelEmail.Location = new Point(49, 164);
			this.m_labelEmail.Name = "m_labelEmail";
			this.m_labelEmail.Size = new Size(302, 16);
			this.m_labelEmail.TabIndex = 15;
			this.m_labelEmail.Text = "E-mail";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.Dock = DockStyle.Right;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.BackColor = Color.Transparent;
			this.m_buttonCancel.BackColorGradient = Color.White;
			this.m_buttonCancel.BorderStyleLeft = BorderStyles.Border;
			this.m_buttonCancel.BorderStyleRight = BorderStyles.Border;
			this.m_buttonCancel.BottomColorGradient = Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Location = new Point(410, 5);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Orientation = Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new Size(74, 74);
			this.m_buttonCancel.Style = ButtonStyles.Standard;
			this.m_buttonCancel.TabIndex = 8;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_panelRight
			// 
			this.m_panelRight.Controls.Add(this.m_groupBoxActivationCodeResult);
			this.m_panelRight.Controls.Add(this.m_groupBoxActivationWays);
			this.m_panelRight.Controls.Add(this.m_groupBoxUserInfo);
			this.m_panelRight.Location = new Point(177, 16);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new Size(399, 617);
			this.m_panelRight.TabIndex = 22;
			// 
			// m_groupBoxActivationCodeResult
			// 
			this.m_groupBoxActivationCodeResult.BottomBorderImage = null;
			this.m_groupBoxActivationCodeResult.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxActivationCodeResult.Controls.Add(this.m_labelTrialInfo);
			this.m_groupBoxActivationCodeResult.Controls.Add(this.m_textBoxActCode);
			this.m_groupBoxActivationCodeResult.Controls.Add(this.m_textBoxServerActivationCode);
			this.m_groupBoxActivationCodeResult.Dock = DockStyle.Top;
			this.m_groupBoxActivationCodeResult.DrawLeftLine = false;
			this.m_groupBoxActivationCodeResult.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_groupBoxActivationCodeResult.Location = new Point(0, 481);
			this.m_groupBoxActivationCodeResult.Name = "m_groupBoxActivationCodeResult";
			this.m_groupBoxActivationCodeResult.Size = new Size(399, 132);
			this.m_groupBoxActivationCodeResult.TabIndex = 17;
			this.m_groupBoxActivationCodeResult.TabStop = false;
			this.m_groupBoxActivationCodeResult.Text = "Your activation code:";
			this.m_groupBoxActivationCodeResult.TopBorderImage = null;
			this.m_groupBoxActivationCodeResult.TopBorderType = SeparatedGroupBoxBorderTypes.Double;
			// 
			// m_groupBoxActivationWays
			// 
			this.m_groupBoxActivationWays.BottomBorderImage = null;
			this.m_groupBoxActivationWays.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxActivationWays.Controls.Add(this.m_buttonOnlineActivation);
			this.m_groupBoxActivationWays.Controls.Add(this.m_buttonPhone);
			this.m_groupBoxActivationWays.Controls.Add(this.m_buttonSendEMail);
			this.m_groupBoxActivationWays.Dock = DockStyle.Top;
			this.m_groupBoxActivationWays.DrawLeftLine = false;
			this.m_groupBoxActivationWays.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_groupBoxActivationWays.Location = new Point(0, 332);
			this.m_groupBoxActivationWays.Name = "m_groupBoxActivationWays";
			this.m_groupBoxActivationWays.Size = new Size(399, 149);
			this.m_groupBoxActivationWays.TabIndex = 16;
			this.m_groupBoxActivationWays.TabStop = false;
			this.m_groupBoxActivationWays.Text = "Possible activation ways:";
			this.m_groupBoxActivationWays.TopBorderImage = null;
			this.m_groupBoxActivationWays.TopBorderType = SeparatedGroupBoxBorderTypes.Double;
			// 
			// m_buttonOnlineActivation
			// 
			this.m_buttonOnlineActivation.AdvancedMode = false;
			this.m_buttonOnlineActivation.AutoCheck = false;
			this.m_buttonOnlineActivation.BackColor = Color.Transparent;
			this.m_buttonOnlineActivation.BackColorGradient = Color.White;
			this.m_buttonOnlineActivation.BorderStyleLeft = BorderStyles.Border;
			this.m_buttonOnlineActivation.BorderStyleRight = BorderStyles.Border;
			this.m_buttonOnlineActivation.BottomColorGradient = Color.Empty;
			this.m_buttonOnlineActivation.Checked = false;
			this.m_buttonOnlineActivation.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonOnlineActivation.Description = "";
			this.m_buttonOnlineActivation.DisabledIcon = null;
			this.m_buttonOnlineActivation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonOnlineActivation.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonOnlineActivation.Icon = null;
			this.m_buttonOnlineActivation.IconMouseDown = null;
			this.m_buttonOnlineActivation.IconMouseOver = null;
			this.m_buttonOnlineActivation.Location = new Point(31, 49);
			this.m_buttonOnlineActivation.Name = "m_buttonOnlineActivation";
			this.m_buttonOnlineActivation.Orientation = Orientation.Horizontal;
			this.m_buttonOnlineActivation.ShowDialogIndicator = false;
			this.m_buttonOnlineActivation.ShowSettingsIndicator = false;
			this.m_buttonOnlineActivation.Size = new Size(84, 80);
			this.m_buttonOnlineActivation.Style = ButtonStyles.Standard;
			this.m_buttonOnlineActivation.TabIndex = 30;
			this.m_buttonOnlineActivation.Text = "Get Code Online";
			this.m_buttonOnlineActivation.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonOnlineActivation.TextOffset = 0;
			this.m_buttonOnlineActivation.UseVisualStyleBackColor = false;
			this.m_buttonOnlineActivation.Click += new EventHandler(this.OnButtonOnlineActivation);
			// 
			// m_buttonPhone
			// 
			this.m_buttonPhone.AdvancedMode = false;
			this.m_buttonPhone.AutoCheck = false;
			this.m_buttonPhone.BackColor = Color.Transparent;
			this.m_buttonPhone.BackColorGradient = Color.White;
			this.m_buttonPhone.BorderStyleLeft = BorderStyles.Border;
			this.m_buttonPhone.BorderStyleRight = BorderStyles.Border;
			this.m_buttonPhone.BottomColorGradient = Color.Empty;
			this.m_buttonPhone.Checked = false;
			this.m_buttonPhone.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonPhone.Description = "";
			this.m_buttonPhone.DisabledIcon = null;
			this.m_buttonPhone.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonPhone.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonPhone.Icon = null;
			this.m_buttonPhone.IconMouseDown = null;
			this.m_buttonPhone.IconMouseOver = null;
			this.m_buttonPhone.Location = new Point(207, 49);
			this.m_buttonPhone.Name = "m_buttonPhone";
			this.m_buttonPhone.Orientation = Orientation.Horizontal;
			this.m_buttonPhone.ShowDialogIndicator = false;
			this.m_buttonPhone.ShowSettingsIndicator = false;
			this.m_buttonPhone.Size = new Size(80, 80);
			this.m_buttonPhone.Style = ButtonStyles.Standard;
			this.m_buttonPhone.TabIndex = 25;
			this.m_buttonPhone.Text = "by Phone";
			this.m_buttonPhone.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonPhone.TextOffset = 0;
			this.m_buttonPhone.UseVisualStyleBackColor = false;
			this.m_buttonPhone.Click += new EventHandler(this.OnButtonPhone_Click);
			// 
			// m_buttonSendEMail
			// 
			this.m_buttonSendEMail.AdvancedMode = false;
			this.m_buttonSendEMail.AutoCheck = false;
			this.m_buttonSendEMail.BackColor = Color.Transparent;
			this.m_buttonSendEMail.BackColorGradient = Color.White;
			this.m_buttonSendEMail.BorderStyleLeft = BorderStyles.Border;
			this.m_buttonSendEMail.BorderStyleRight = BorderStyles.Border;
			this.m_buttonSendEMail.BottomColorGradient = Color.Empty;
			this.m_buttonSendEMail.Checked = false;
			this.m_buttonSendEMail.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonSendEMail.Description = "";
			this.m_buttonSendEMail.DisabledIcon = null;
			this.m_buttonSendEMail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonSendEMail.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonSendEMail.Icon = null;
			this.m_buttonSendEMail.IconMouseDown = null;
			this.m_buttonSendEMail.IconMouseOver = null;
			this.m_buttonSendEMail.Location = new Point(121, 49);
			this.m_buttonSendEMail.Name = "m_buttonSendEMail";
			this.m_buttonSendEMail.Orientation = Orientation.Horizontal;
			this.m_buttonSendEMail.ShowDialogIndicator = false;
			this.m_buttonSendEMail.ShowSettingsIndicator = false;
			this.m_buttonSendEMail.Size = new Size(80, 80);
			this.m_buttonSendEMail.Style = ButtonStyles.Standard;
			this.m_buttonSendEMail.TabIndex = 26;
			this.m_buttonSendEMail.Text = "by E-Mail";
			this.m_buttonSendEMail.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonSendEMail.TextOffset = 0;
			this.m_buttonSendEMail.UseVisualStyleBackColor = false;
			this.m_buttonSendEMail.Click += new EventHandler(this.OnButtonSendEMail_Click);
			// 
			// m_groupBoxUserInfo
			// 
			this.m_groupBoxUserInfo.BottomBorderImage = null;
			this.m_groupBoxUserInfo.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxCompany);
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxCustomerID);
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxEmail);
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxHID);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelCustomerID);
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxVersion);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelEmail);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelName);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelHID);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelCompany);
			this.m_groupBoxUserInfo.Controls.Add(this.m_labelVersion);
			this.m_groupBoxUserInfo.Controls.Add(this.m_textBoxName);
			this.m_groupBoxUserInfo.Dock = DockStyle.Top;
			this.m_groupBoxUserInfo.DrawLeftLine = false;
			this.m_groupBoxUserInfo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.m_groupBoxUserInfo.Location = new Point(0, 0);
			this.m_groupBoxUserInfo.Name = "m_groupBoxUserInfo";
			this.m_groupBoxUserInfo.Size = new Size(399, 332);
			this.m_groupBoxUserInfo.TabIndex = 1;
			this.m_groupBoxUserInfo.TabStop = false;
			this.m_groupBoxUserInfo.Text = "Fill your registration info:";
			this.m_groupBoxUserInfo.TopBorderImage = null;
			this.m_groupBoxUserInfo.TopBorderType = SeparatedGroupBoxBorderTypes.Double;
			// 
			// m_textBoxHID
			// 
			this.m_textBoxHID.BackColor = Color.WhiteSmoke;
			this.m_textBoxHID.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxHID.Location = new Point(49, 281);
			this.m_textBoxHID.Name = "m_textBoxHID";
			this.m_textBoxHID.ReadOnly = true;
			this.m_textBoxHID.Size = new Size(302, 22);
			this.m_textBoxHID.TabIndex = 23;
			this.m_textBoxHID.TextAlign = HorizontalAlignment.Center;
			// 
			// m_textBoxVersion
			// 
			this.m_textBoxVersion.BackColor = Color.WhiteSmoke;
			this.m_textBoxVersion.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxVersion.Location = new Point(49, 235);
			this.m_textBoxVersion.Name = "m_textBoxVersion";
			this.m_textBoxVersion.ReadOnly = true;
			this.m_textBoxVersion.Size = new Size(302, 22);
			this.m_textBoxVersion.TabIndex = 22;
			this.m_textBoxVersion.TextAlign = HorizontalAlignment.Center;
			// 
			// m_labelHID
			// 
			this.m_labelHID.BackColor = Color.Transparent;
			this.m_labelHID.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelHID.Location = new Point(49, 264);
			this.m_labelHID.Name = "m_labelHID";
			this.m_labelHID.Size = new Size(302, 16);
			this.m_labelHID.TabIndex = 29;
			this.m_labelHID.Text = "License Code";
			// 
			// m_labelVersion
			// 
			this.m_labelVersion.BackColor = Color.Transparent;
			this.m_labelVersion.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.m_labelVersion.Location = new Point(49, 218);
			this.m_labelVersion.Name = "m_labelVersion";
			this.m_labelVersion.Size = new Size(302, 16);
			this.m_labelVersion.TabIndex = 27;
			this.m_labelVersion.Text = "Version";
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonActivate);
			this.m_panelBottom.Dock = DockStyle.Bottom;
			this.m_panelBottom.Location = new Point(0, 636);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new Size(576, 84);
			this.m_panelBottom.TabIndex = 23;
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.BorderStyle = BorderStyle.None;
			this.m_panelLeft.Controls.Add(this.m_listViewItems);
			this.m_panelLeft.Dock = DockStyle.Left;
			this.m_panelLeft.Location = new Point(0, 0);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new Size(181, 636);
			this.m_panelLeft.TabIndex = 24;
			// 
			// ActivationCodeForm
			// 
			this.AcceptButton = this.m_buttonActivate;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new Size(576, 720);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelBottom);
			this.Controls.Add(this.m_panelRight);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivationCodeForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "PriteZa Activation";
			this.TopMost = true;
			this.Load += new EventHandler(this.OnMTextBoxHIDLoad);
			this.Shown += new EventHandler(this.OnShown);
			this.ShowInTaskbar = false;
			this.m_panelRight.ResumeLayout(false);
			this.m_groupBoxActivationCodeResult.ResumeLayout(false);
			this.m_groupBoxActivationCodeResult.PerformLayout();
			this.m_groupBoxActivationWays.ResumeLayout(false);
			this.m_groupBoxUserInfo.ResumeLayout(false);
			this.m_groupBoxUserInfo.PerformLayout();
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelLeft.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Gets a value indicating whether form was showed
		/// </summary>
		public override bool WasShowed
		{
			get { return m_wasShowed; }
		}

		/// <summary>
		/// Gets or sets the customer ID.
		/// </summary>
		/// <value>The customer ID.</value>
		public override string CustomerID
		{
			get { return m_labelCustomerID.Text; }
		}

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>The company.</value>
		public override string Company
		{
			get { return m_labelCompany.Text; }
		}

		/// <summary>
		/// Gets or sets the name of the customer.
		/// </summary>
		/// <value>The name of the customer.</value>
		public override string CustomerName
		{
			get { return m_labelName.Text; }
		}

		/// <summary>
		/// Gets the HID, used for low-level protection against reactivation
		/// </summary>
		/// <value>HID</value>
		public override string HID
		{
			get { return m_labelHID.Text; }
		}

		/// <summary>
		/// Handles the Click event of the OnOK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnOK(object sender, EventArgs e)
		{
			// Nothing is checked or saved until name, company, customer ID and e-mail pass
			// CheckData.
			if (!CheckData()) { return; }

			// Every entry is checked, not only the selected one, so codes typed for several items
			// are handled in one pass.
			for (int i = 0; i < m_listViewItems.Items.Count; i++)
			{
				ProgramItem item = (ProgramItem)m_listViewItems.Items[i].Tag;
				string actCode = item.ActivationCode;
				// Entries with an empty code are skipped, but the main program entry is checked
				// even when its code is empty.
				if (actCode != string.Empty || item.ID == MAIN_PROGRAM_ID)
				{
					if (item.ID == MAIN_PROGRAM_ID)
					{
						// An invalid main code stops the whole save. Refill adds the main entry
						// first, so no add-on code has been written yet when this happens.
						if (!IsActivationCodeOK(actCode))
						{
							PritezaMessageBox.Show(item.ProductName + ": " + FrameworkStrings.I_A_C, PritezaMessageBoxTypes.Error);
							return;
						}
						else
						{
							Get.PritezaSettings.ActivationCode = actCode;
						}
					}
					else //Checking if addons code are true, else show Invalid Code box
					{
						// The code is stored on the AddOnInfo before it is validated. An invalid
						// add-on code only shows an error box; the loop and the save continue.
						AddOnInfo addon = AddOnsManager.AddOns[item.ID];
						if (addon != null)
						{
							addon.ActivationCode = actCode;
							if (!IsAddOnActivationCodeValid(addon))
							{
								PritezaMessageBox.Show(addon.Name + ": " + FrameworkStrings.I_A_C, PritezaMessageBoxTypes.Error, true);
							}
						}
					}
				}
			}

			Get.PritezaSettings.CurrentUserSettings.CurrentName = m_textBoxName.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCompany = m_textBoxCompany.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = m_textBoxCustomerID.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail = m_textBoxEmail.Text;

			// The server code is stored only in server mode, where RefillServerItems made its box
			// visible.
			if (m_textBoxServerActivationCode.Visible) { Get.PritezaSettings.ServerActivationCode = m_textBoxServerActivationCode.Text; }

			// Runs after all user fields and codes have been copied into the settings, so one save
			// writes them together.
			Get.PritezaSettings.SaveSettings(true, null);

			// The result is set before hiding so the caller can read OK from the form.
			DialogResult = DialogResult.OK;
			this.Hide();
		}

		/// <summary>
		/// Handles the Click event of the OnButtonOnlineActivation control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnButtonOnlineActivation(object sender, EventArgs e)
		{
			// The user details are validated and copied into the current user settings before the
			// online dialog, but they are not saved here.
			if (!CheckData()) { return; }

			Get.PritezaSettings.CurrentUserSettings.CurrentName = m_textBoxName.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCompany = m_textBoxCompany.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = m_textBoxCustomerID.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail = m_textBoxEmail.Text;

			// With nothing selected there is no item ID to pass on, so only the copied user
			// details remain.
			if (m_listViewItems.SelectedItems.Count == 0) { return; }

			ProgramItem item = (ProgramItem)m_listViewItems.SelectedItems[0].Tag;

			// Runs the operation registered under this signature string with the form and the item
			// ID, and treats the result as a code string; null or empty means no code came back.
			string actCode = (string)Get.OperationManager.Execute("void ShowOnlineActivationDialog(Form)", this, item.ID);

			// For the main program in a server product, detected case-insensitively from
			// Application.ProductName, the result is a server code. It goes into the server box,
			// and the regular code decoded from it goes into the activation box.
			if (!string.IsNullOrEmpty(actCode) && item.ID == MAIN_PROGRAM_ID && Application.ProductName.ToLower().Contains("PriteZa Server".ToLower()))
			{
				m_textBoxServerActivationCode.Text = actCode;
				int remainingDays = 0;
				string strActivationCode = "";
				ServerLicenseCodeHelper.CheckServerActivationCode(actCode, ref remainingDays, ref strActivationCode);
				m_textBoxActCode.Text = strActivationCode;
			}
			else
				if (!string.IsNullOrEmpty(actCode))
				{
					// Setting the text raises OnTextBoxActCode_TextChanged, which stores the code
					// on the selected item and refreshes its colour and icon.
					m_textBoxActCode.Text = actCode;
				}
		}

		#endregion

		#region Form Init and methods

		/// <summary>
		/// True while the list or selection is being set by code, so the SelectedIndexChanged and
		/// TextChanged handlers ignore the events this raises.
		/// </summary>
		private bool m_filling;

		/// <summary>
		/// Refills the list
		/// </summary>
		public override void Refill()
		{
			// A new ImageList of 96x96 images, scaled for DPI, is built on each call, so icons
			// from an earlier fill are dropped. The main program entry is added first and the
			// add-ons after it.
			m_filling = true;
			try
			{
				ImageList imageList = new ImageList();
				imageList.ColorDepth = ColorDepth.Depth24Bit;
				imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(96, 96));

				m_listViewItems.Clear();
				m_listViewItems.LargeImageList = imageList;
				m_listViewItems.SmallImageList = imageList;

				string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
				string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
				string customerId = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
				string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;

				FillUserInfo(company, name, customerId, email);
				ListViewItem item = CreateMainProgramItem(imageList);
				m_listViewItems.Items.Add(item);

				CreateAddonItems(imageList);
			}
			finally
			{
				m_filling = false;
			}
		}

		/// <summary>
		/// Refills the server items when server version is activated
		/// </summary>
		public override void RefillServerItems()
		{
			// Same as Refill but in server mode: only the main program entry is listed, and its
			// code is taken from the saved server activation code.
			m_filling = true;
			try
			{
				ImageList imageList = new ImageList();
				imageList.ColorDepth = ColorDepth.Depth24Bit;
				imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(96, 96));

				m_listViewItems.Clear();
				m_listViewItems.LargeImageList = imageList;
				m_listViewItems.SmallImageList = imageList;

				string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
				string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
				string customerId = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
				string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;

				FillUserInfo(company, name, customerId, email);

				// The server box takes the activation box's place on screen, and the activation
				// box is hidden.
				m_textBoxServerActivationCode.Visible = true;
				m_textBoxServerActivationCode.Location = m_textBoxActCode.Location;

				m_textBoxActCode.Visible = false;
				// Because m_filling is set, assigning this text does not trigger a check;
				// CheckServerLicenseCode runs once the item has been added to the list.
				m_textBoxServerActivationCode.Text = Get.PritezaSettings.ServerActivationCode;
				ListViewItem item = CreateMainProgramItem(imageList);
				ProgramItem progItem = item.Tag as ProgramItem;
				if (progItem != null)
				{
					progItem.SetServerActivationCode(Get.PritezaSettings.ServerActivationCode);
				}

				m_listViewItems.Items.Add(item);
				// Validates the saved server code, sets or clears the item's activation code to
				// match, and colours the box and icon.
				CheckServerLicenseCode(progItem);
			}
			finally
			{
				m_filling = false;
			}
		}

		/// <summary>
		/// Selects item by ID
		/// </summary>
		/// <param name="id"></param>
		public override void SelectByID(uint id)
		{
			// Because m_filling is set, the selection change does not update
			// currentlySelectedItem; the boxes are filled directly through UpdateBoxes. Only the
			// first entry with a matching ID is selected, and focus still moves when none matches.
			try
			{
				m_filling = true;
				foreach (ListViewItem item in m_listViewItems.Items)
				{
					ProgramItem progItem = (ProgramItem)item.Tag;
					if (progItem.ID == id)
					{
						item.Selected = true;
						UpdateBoxes(progItem);
						break;
					}
				}
				SelectNotFilled();
			}
			finally
			{
				m_filling = false;
			}
		}

		/// <summary>
		/// Selects the not filled.
		/// </summary>
		private void SelectNotFilled()
		{
			// Focuses the first empty field in the order name, company, e-mail, activation code;
			// customer ID is not among them. When all are filled, focus goes to the OK button.
			if (m_textBoxName.Text.Length == 0)
			{
				m_textBoxName.Select();
				return;
			}
			if (m_textBoxCompany.Text.Length == 0)
			{
				m_textBoxCompany.Select();
				return;
			}
			if (m_textBoxEmail.Text.Length == 0)
			{
				m_textBoxEmail.Select();
				return;
			}
			if (m_textBoxActCode.Text.Length == 0)
			{
				m_textBoxActCode.Select();
				return;
			}
			m_buttonActivate.Select();
		}

		/// <summary>
		/// Fills the user info.
		/// </summary>
		/// <param name="company">The company.</param>
		/// <param name="name">The name.</param>
		/// <param name="customerId">The customer id.</param>
		/// <param name="email">The email.</param>
		private void FillUserInfo(string company, string name, string customerId, string email)
		{
			m_textBoxName.Text = name;
			m_textBoxCompany.Text = company;
			m_textBoxCustomerID.Text = customerId;
			m_textBoxEmail.Text = email;
		}

		/// <summary>
		/// Creates the addon items.
		/// </summary>
		/// <param name="imageList">The image list.</param>
		private void CreateAddonItems(ImageList imageList)
		{
			//Creating item for each product
			ProgramItem[] items = GetAddOnItems().ToArray();
			// Each add-on from GetAddOnItems becomes an entry whose icon key is built from its ID.
			// A trailing underscore selects the icon variant used for add-ons that AddOnsManager
			// does not allow.
			foreach (ProgramItem toAdd in items)
			{
				ListViewItem item = new ListViewItem(toAdd.ProductName);
				item.Tag = toAdd;

				bool isAllowed = AddOnsManager.IsAllowed(toAdd.ID);
				bool isTrial = IsCodeTrial(Get.PritezaSettings.ActivationCode);
				string redPostfix = string.Empty;

				//Generating and adding image for each item
				redPostfix = isAllowed ? string.Empty : "_";
				// For example, an allowed add-on with ID 5 uses \Activation\5.ico, and a
				// disallowed one uses \Activation\5_.ico.
				string imgName = "\\Activation\\" + toAdd.ID + redPostfix + ".ico";
				Icon img = Get.SkinManager.GetIconById(imgName, 128);
				// With no icon found, the entry keeps its default ImageIndex of -1 and shows no
				// image.
				if (img != null)
				{
					imageList.Images.Add(imgName, img);
					// The image just added is the last one in the list, so its index is Count - 1.
					item.ImageIndex = imageList.Images.Count - 1;
				}

				m_listViewItems.Items.Add(item);
			}
		}

		/// <summary>
		/// Creates the main program item.
		/// </summary>
		/// <param name="imageList">The image list.</param>
		/// <returns></returns>
		private ListViewItem CreateMainProgramItem(ImageList imageList)
		{
			// The icon depends on the saved main code: MainApp.ico when it passes
			// IsActivationCodeOK, MainApp_.ico otherwise.
			ProgramItem mainProgramItem = GetSoftwareItem();
			ListViewItem item = new ListViewItem(mainProgramItem.ProductName);
			item.Tag = mainProgramItem;

			bool isTheMainOk = IsActivationCodeOK(Get.PritezaSettings.ActivationCode);
			bool isTrial = IsCodeTrial(Get.PritezaSettings.ActivationCode);
			string redPostfix = isTheMainOk ? string.Empty : "_";
			string mainImgName = "\\Activation\\MainApp" + redPostfix + ".ico";
			Icon mainImg = Get.SkinManager.GetIconById(mainImgName, 128);

			if (mainImg != null)
			{
				imageList.Images.Add(mainImgName, mainImg);
				item.ImageIndex = imageList.Images.Count - 1;
			}
			return item;
		}

		/// <summary>
		/// Called when [listView items_ selected index changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnListViewItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignore selection events raised while entries or the selection are being set by code.
			if (m_filling)
				return;
			// Deselecting also raises this event with an empty selection; such events are ignored
			// here.
			if (m_listViewItems.SelectedItems.Count == 0)
				return;

			//Preventing first code with old selected item
			if (currentlySelectedItem != null && currentlySelectedItem.ActivationCode != null && m_textBoxActCode.Text != string.Empty)
			{
				currentlySelectedItem.SetActivationCode(m_textBoxActCode.Text);
			}

			ProgramItem progItem = (ProgramItem)m_listViewItems.SelectedItems[0].Tag;
			// Sets the comparison baseline for EmulateChangingCursor to the newly selected item's
			// trimmed code; a null code leaves it null.
			lastTextBoxString = progItem.ActivationCode?.Trim();
			// Picking the same item again does not refill the boxes, so text being edited is kept.
			if (currentlySelectedItem != progItem)
			{
				UpdateBoxes(progItem);
			}
			currentlySelectedItem = progItem;

			m_textBoxActCode.Focus();
		}

		/// <summary>
		/// Updates the boxes.
		/// </summary>
		/// <param name="item">The item.</param>
		private void UpdateBoxes(ProgramItem item)
		{
			// Returns at once when already inside FillBoxes, which stops the nested call raised by
			// the code-text change.
			if (m_changeCursor)
				return;

			try
			{
				m_changeCursor = true;
				FillBoxes(item);
			}
			finally
			{
				m_changeCursor = false;
			}
		}

		/// <summary>
		/// Fills the boxes.
		/// </summary>
		/// <param name="item">The item.</param>
		private void FillBoxes(ProgramItem item)
		{
			// Setting this text raises TextChanged. The handler stores the trimmed code on the
			// selected item and runs EmulateChangingCursor, but its UpdateBoxes call returns
			// because m_changeCursor is set.
			m_textBoxActCode.Text = item.ActivationCode;
			m_textBoxVersion.Text = item.ProductName;
			m_textBoxServerActivationCode.Text = item.LicenseCode;
			m_labelTrialInfo.Text = string.Empty;

			// Trial text is shown only for a non-empty code that IsCodeTrial accepts; otherwise
			// the label stays empty.
			if (!string.IsNullOrEmpty(item.ActivationCode) && IsCodeTrial(item.ActivationCode))
			{
				int remainingDays = 0;
				if (item.ID == MAIN_PROGRAM_ID)
				{
					// For the main program, remaining days come from TrialManager only when the
					// code is also valid; otherwise they stay 0 and the expired message appears.
					if (IsActivationCodeOK(item.ActivationCode) && TrialManager.Instance.MainAppInfo != null)
					{
						remainingDays = TrialManager.Instance.MainAppInfo.RemainDays;
					}
				}
				else
				{
					AddOnInfo addon = AddOnsManager.AddOns[item.ID];
					if (addon != null)
					{
						int day = 0;
						DateTime date = default(DateTime);
						// For an add-on, the code is decoded with the add-on's ID into a day count
						// and a date. These are passed to TrialManager.AllowRunAddon and then
						// GetAddOnTrialInfo, which supplies the remaining days.
						LicenseCore.Coder.DecodeCode(item.ActivationCode, addon.ID, ref day, ref date);
						TrialManager.Instance.AllowRunAddon(addon.Name, day, item.ActivationCode, date, 0);
						TrialInfo ti = TrialManager.Instance.GetAddOnTrialInfo(addon.Name, day, item.ActivationCode, date, false);
						if (ti != null)
						{
							remainingDays = ti.RemainDays;
						}
					}
				}

				// Negative counts are clamped to 0, and 0 selects the expired text. For example, 3
				// days formats SOFTWARE_TRIAL_EXPIRES with 3, while -2 becomes 0 and shows
				// SOFTWARE_TRIAL_EXPIRED.
				if (remainingDays < 0) remainingDays = 0;

				string msg = String.Format(FrameworkStrings.SOFTWARE_TRIAL_EXPIRES, remainingDays);
				if (remainingDays <= 0)
					msg = FrameworkStrings.SOFTWARE_TRIAL_EXPIRED;
				m_labelTrialInfo.Text = msg;
			}

			// A failure while recolouring or changing the icon is reported through ErrorManager
			// and does not reach the calling event handler.
			try
			{
				UpdateItemColor(item);
				RefreshItemIcon(item);
			}
			catch
			{
				ErrorManager.Report("UpdateItemInfo", "Error updating activation code background", true);
			}

			m_listViewItems.Update();
			m_listViewItems.Refresh();
		}

		/// <summary>
		/// Refreshes the icon for a specific program item
		/// </summary>
		/// <param name="item"></param>
		private void RefreshItemIcon(ProgramItem item)
		{
			// Finds the first entry whose ProgramItem has the same ID and sets its image from the
			// key that GetIconFileName builds from the activation and trial state.
			foreach (ListViewItem lvi in m_listViewItems.Items)
			{
				ProgramItem  progItem = lvi.Tag as ProgramItem;
				if (progItem != null && progItem.ID == item.ID)
				{
					
					bool isActivated=item.IsActivated();
					bool isTrial = item.IsTrial();
					string key = item.GetIconFileName(isActivated, isTrial);

					// A missing key is loaded from the skin at size 32. If the skin has no such
					// icon, the entry keeps its current image.
					if (!m_listViewItems.LargeImageList.Images.ContainsKey(key))
					{
						//this should rarely happen, but in case program code changes
						Icon icon = Get.SkinManager.GetIconById(key, 32);
						if (icon == null)
						{
							return;
						}
						m_listViewItems.LargeImageList.Images.Add(key, icon);
					}
					// Looking up by key works whether the image was added just now or earlier.
					lvi.ImageIndex = m_listViewItems.LargeImageList.Images.IndexOfKey(key);
					m_listViewItems.Update();
					m_listViewItems.Refresh();
					return;
				}
			}
		}

		/// <summary>
		/// Updates the item color.
		/// </summary>
		/// <param name="item">The item.</param>
		private void UpdateItemColor(ProgramItem item)
		{
			// Green when the item reports itself activated, red otherwise; the server box uses the
			// same two colours.
			m_textBoxActCode.BackColor = item.IsActivated() ? Color.FromArgb(192, 255, 192) : Color.FromArgb(255, 192, 192);
		}

		/// <summary>
		/// Colors the server license code box.
		/// </summary>
		/// <param name="correct">if set to <c>true</c> [correct].</param>
		private void ColorServerLicenseCodeBox(bool correct)
		{
			m_textBoxServerActivationCode.BackColor = correct ? Color.FromArgb(192, 255, 192) : Color.FromArgb(255, 192, 192);
		}


		/// <summary>
		/// Called when [m text box h ID load].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnMTextBoxHIDLoad(object sender, EventArgs e)
		{
			// Fills the read-only HID box from GetHardwareID each time the form loads.
			m_textBoxHID.Text = GetHardwareID();
		}

		/// <summary>
		/// Handles the Load event of the OnLoad control.
		/// </summary>
		/// <param name="e">a</param>
		protected override void OnLoad(EventArgs e)
		{
			// The base OnLoad raises the Load event, so OnMTextBoxHIDLoad runs before the icons
			// below are set.
			base.OnLoad(e);
			Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
			m_buttonActivate.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			LoadSkinIcons();
			// When either CurrentUserSettings customer check matches, the customer ID box is
			// disabled, so the value loaded from settings cannot be edited.
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
			{
				m_textBoxCustomerID.Enabled = false;
			}

			m_wasShowed = true;

			// After this, skin theme changes reload the button icons through LoadSkinIcons.
			Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
		}

		/// <summary>
		/// Called when [skin theme changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			LoadSkinIcons();
		}


		/// <summary>
		/// Loads the skin icons.
		/// </summary>
		private void LoadSkinIcons()
		{
			// Also resets the list's icon spacing, so spacing is restored on every theme change as
			// well.
			m_buttonSendEMail.Icon = Get.SkinManager.GetIconById("Main\\email.ico", 32);
			m_buttonPhone.Icon = Get.SkinManager.GetIconById("Main\\Phone.ico", 32);
			m_listViewItems.SetDefaultIconSpacing();
			m_buttonOnlineActivation.Icon = Get.SkinManager.GetIconById("Main\\PriteZa360_s.ico", 32);
		}

		/// <summary>
		/// Called when [shown].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnShown(object sender, EventArgs e)
		{
			// The check below runs for the first showing only, even if the form is shown again
			// after OK has hidden it.
			if (m_shown)
				return; //Forcing only on show event

			// When the box already holds a valid code, CheckData runs so that missing or invalid
			// user fields are reported at once; its result is not used.
			if (!string.IsNullOrEmpty(m_textBoxActCode.Text) && IsActivationCodeOK(m_textBoxActCode.Text))
			{
				CheckData();
			}

			DialogResult = DialogResult.None;
			m_shown = true;
		}

		/// <summary>
		/// Called when [button send e mail_ click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnButtonSendEMail_Click(object sender, EventArgs e)
		{
			// Collects the names of entries whose ProgramItem is not activated and lets the user
			// choose among them in SelectAddonsForm before the mail is composed.
			if (!CheckData()) { return; }

			List<string> actCodeNeed = new List<string>();

			foreach (ListViewItem lvi in m_listViewItems.Items)
			{
				ProgramItem programItem = lvi.Tag as ProgramItem;
				if (programItem == null)
				{
					continue;
				}
				if (!programItem.IsActivated())
				{
					actCodeNeed.Add(lvi.Text);
				}
			}
			// Preselects the list index of the single selected entry, or 0 when no single entry is
			// selected.
			int selectedIndex = 0;
			if (m_listViewItems.SelectedItems.Count == 1)
			{
				selectedIndex = m_listViewItems.SelectedItems[0].Index;
			}

			Priteza.Framework.Forms.CommonForms.SelectAddonsForm.InitItems(actCodeNeed, selectedIndex);

			if (Priteza.Framework.Forms.CommonForms.SelectAddonsForm.ShowDialog(this) == DialogResult.OK)
			{
				List<string> toActivate = Priteza.Framework.Forms.CommonForms.SelectAddonsForm.SelectedItems;
				// No mail is opened when the dialog is cancelled or nothing is chosen.
				if (toActivate.Count > 0)
				{
					TextBoxOpenEmail(toActivate);
				}
			}
		}



		/// <summary>
		/// Texts the box open email.
		/// </summary>
		/// <param name="itemsToActivate">The items to activate.</param>
		private void TextBoxOpenEmail(List<string> itemsToActivate)
		{
			// The subject and body are joined into a mailto URI, so line breaks in the body are
			// written as %0D%0A, the encoded CR LF pair.
			string emailSubject =
				FrameworkStrings.V_A_R
				+ " " + m_labelCustomerID.Text + ": " + m_textBoxCustomerID.Text;

			string body = FrameworkStrings.V_A_R + "%0D%0A%0D%0A";
			body += m_labelCustomerID.Text + ": " + m_textBoxCustomerID.Text + "%0D%0A";
			body += m_labelCompany.Text + ": " + m_textBoxCompany.Text + "%0D%0A";
			body += m_labelEmail.Text + ": " + m_textBoxEmail.Text + "%0D%0A";
			body += m_labelName.Text + ": " + m_textBoxName.Text + "%0D%0A";
			// Each requested item name goes on its own line in upper case, and the HID line comes
			// last after a blank line.
			body += @"PriteZa Premium " + FrameworkStrings.VERSION + ": " + BaseActivationCodeForm.GetVersion() + "%0D%0A";
			body += "%0D%0A";
			body += FrameworkStrings.REQUEST_ACTIVATION_FOR + ":";
			body += "%0D%0A";
			foreach (string item in itemsToActivate)
			{
				body += item.ToUpper() + "%0D%0A";
			}
			body += "%0D%0A";
			body += m_labelHID.Text + " " + m_textBoxHID.Text;


			// The URI is passed to Process.Start, which hands it to the shell's default mail
			// handler; any failure to start it is ignored.
			string mailto = "mailto:"
				+ "license@vendor.example"
				+ @"?subject=" + emailSubject
				+ "&body=" + body;
			try
			{
				System.Diagnostics.Process.Start(mailto);
			}
			catch (Exception)
			{
			}
		}



		/// <summary>
		/// Checks if customer ID is valid.
		/// </summary>
		/// <param name="code">The code to check</param>
		/// <returns>TRUE if valid</returns>
		public static bool CheckIfCustomerIDValid(string code)
		{
			// Accepts any ID that starts with either prefix, whatever the case and the rest of the
			// text. Otherwise every character must be a digit and there must be at least 5. For
			// example, "pu-x" and "12345" pass, while "1234" and "12a45" fail.
			if (string.IsNullOrEmpty(code)) { return false; }
			if (code.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("PRITEZA-")) { return true; }
			if (code.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("PU-")) { return true; }

			foreach (char c in code)
			{
				if (VALID_CUSTOMER_ID_CHARS.IndexOf(c) == -1)
				{
					return false;
				}
			}

			//Last check - length...
			if (code.Length < 5) { return false; }

			return true;
		}

		/// <summary>
		/// Checks if Emaili is valid
		/// </summary>
		/// <param name="emailaddress"></param>
		/// <returns></returns>
		public bool CheckIfEmailIsValid(string emailaddress)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(emailaddress, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Checks form data
		/// </summary>
		/// <returns></returns>
		private bool CheckData()
		{
			// Checks in order and stops at the first failure with a warning: name and company
			// non-empty, then a valid customer ID, then a valid e-mail.
			if (m_textBoxName.Text == string.Empty || m_textBoxCompany.Text == string.Empty)
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_FILL_ALL_FIELDS, PritezaMessageBoxTypes.Warning);
				return false;
			}

			if (String.IsNullOrEmpty(m_textBoxCustomerID.Text) || CheckIfCustomerIDValid(m_textBoxCustomerID.Text) == false)
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_ENTER_VALID_CUSTOMERID, PritezaMessageBoxTypes.Warning);
				return false;
			}

			if (CheckIfEmailIsValid(m_textBoxEmail.Text) == false)
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_ENTER_VALID_EMAIL, PritezaMessageBoxTypes.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called when [text box act code_ text changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnTextBoxActCode_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Ignored during fills; otherwise the trimmed text becomes the selected item's
				// code before the delay and refresh.
				if (m_filling)
					return;
				if (m_listViewItems.SelectedItems.Count == 0)
					return;

				ProgramItem progItem = (ProgramItem)m_listViewItems.SelectedItems[0].Tag;
				progItem.ActivationCode = m_textBoxActCode.Text.Trim();

				// The delay runs before UpdateBoxes, so the UI thread is blocked before the new
				// colour and icon appear.
				EmulateChangingCursor();
				UpdateBoxes(progItem);
			}
			catch
			{
				ErrorManager.Report("OnTextBoxActCode_TextChanged", "Error updating activation code background/icon", true);
			}
		}

		/// <summary>
		/// Emulates the changing cursor.
		/// </summary>
		private void EmulateChangingCursor()
		{
			// Blocks the UI thread under a wait cursor for 300 ms times a multiplier. With no
			// baseline, the multiplier is the whole trimmed length, so pasting 12 characters waits
			// 3600 ms. With a baseline, it is the number of characters added, or the full length
			// when the text changed at equal length; deletions leave it at 1.
			int multiplifier = 1;
			if (string.IsNullOrEmpty(lastTextBoxString))
			{
				lastTextBoxString = m_textBoxActCode.Text.Trim();
				multiplifier = multiplifier * lastTextBoxString.Length;
			}
			else
			{
				string currentString = m_textBoxActCode.Text.Trim();
				int currentStringLength = currentString.Length;
				int lastStringLength = lastTextBoxString.Length;


				if (currentStringLength > lastStringLength)
				{
					multiplifier = multiplifier * (currentStringLength - lastStringLength);
				}
				if ((currentStringLength == lastStringLength) && (lastTextBoxString != currentString))
				{
					multiplifier = multiplifier * currentString.Length;
				}
				lastTextBoxString = currentString;
			}

			// An empty text gives 0, which is raised to 1, so the shortest wait is 300 ms.
			if (multiplifier == 0) { multiplifier = 1; }

			Cursor = Cursors.WaitCursor;
			// Multipliers above 20 drop to 2, so 20 gives the longest wait of 6000 ms while 21
			// waits only 600 ms.
			if (multiplifier > 20) { multiplifier = 2; }
			System.Threading.Thread.Sleep(300 * multiplifier);
			Cursor = DefaultCursor;
		}

		/// <summary>
		/// Called when [text box server license code_ text changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnTextBoxServerLicenseCode_TextChanged(object sender, EventArgs e)
		{
			// Ignored while m_filling is set, as RefillServerItems does when it loads the saved
			// code.
			if (m_filling)
				return;

			if (m_listViewItems.SelectedItems.Count == 0)
				return;

			ProgramItem progItem = (ProgramItem)m_listViewItems.SelectedItems[0].Tag;
			CheckServerLicenseCode(progItem);
		}

		/// <summary>
		/// Checks the server license code
		/// </summary>
		/// <param name="item"></param>
		private void CheckServerLicenseCode(ProgramItem item)
		{
			// An empty server box counts as invalid without calling the helper. A valid code sets
			// the decoded regular code as the item's activation code. An invalid one clears the
			// item's code, so the entry also shows as not activated.
			try
			{
				using (new WaitCursor())
				{
					int ri = 0;
					bool isOk = false;
					string actCode = "";

					if (!string.IsNullOrEmpty(m_textBoxServerActivationCode.Text))
					{
						isOk = ServerLicenseCodeHelper.CheckServerActivationCode(m_textBoxServerActivationCode.Text, ref ri, ref actCode);
					}

					// Every check waits 500 ms, valid or not, before the box is coloured.
					System.Threading.Thread.Sleep(500);
					ColorServerLicenseCodeBox(isOk);
					if (isOk)
					{
						if (item != null)
						{
							item.SetActivationCode(actCode);
						}
					}
					if (item != null)
					{
						if (!isOk)
						{
							item.SetActivationCode("");
						}
						RefreshItemIcon(item);
					}
				}
			}
			catch
			{
				ErrorManager.Report("CheckServerLicenseCode", "Error check server license code ", true);
			}
		}
		/// <summary>
		/// Called when [button phone_ click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnButtonPhone_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens a site notice page in the browser. The German page is used when the
				// current language setting equals "German", ignoring case; otherwise the English
				// page is used.
				string language = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
				string url = "https://www.vendor.example/site-notice/?lang=en";
				if (language.ToLower() == "German".ToLower())
				{
					url = "https://www.vendor.example/impressum/";
				}
				Process.Start(url);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("OnButtonPhone_Click", "Error accessing web page", ex, "", true);
			}
		}



	}
	#endregion
}
