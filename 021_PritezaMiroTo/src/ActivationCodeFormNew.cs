/*
 * Runs a Windows Forms dialog where the user enters activation codes for the main program and its
 * add-ons, with a WPF list of program items hosted on the left. Selecting an item in the list
 * loads its code, expiry text and state into the right-hand controls. Editing the code box writes
 * the text back to the selected item, and the OK button checks the user info, stores each code in
 * the settings or its add-on object, and saves. In server mode, RefillServerItems shows a server
 * code box instead, and the activation code is derived from that box's text. Two flags,
 * m_ignoreActivationUpdate and m_ignoreSelectionChange, stop the change handlers from reacting
 * while the form fills its own controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Priteza;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Forms;
using System.Threading;
using Priteza.Utils.WPF;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using System.ComponentModel;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;
using WPFControls.ActivationCodeListView;

namespace Priteza.MiroTo
{
	/// <summary>
	/// Activation code form
	/// </summary>
	public class ActivationCodeFormNew : BaseActivationCodeForm
	{
		#region Fields

		/// <summary>
		/// WPF list of program items, created in the constructor and placed in m_hostInfoPanel;
		/// every handler reads the current item from it through GetSelectedProgramItem.
		/// </summary>
		private readonly WPFControls.ActivationCodeListView.ActivationCodeListView m_wpfActivationCodeList;
		/// <summary>
		/// While true, the selection and code-box handlers return at once, so that text the form
		/// sets itself while refilling or selecting is not written back into the items.
		/// </summary>
		private bool m_ignoreActivationUpdate;
		/// <summary>
		/// Re-entrancy guard for UpdateItemInfo: setting m_textBoxActCode.Text there raises
		/// TextChanged, which calls UpdateItemInfo again, and this flag makes that inner call
		/// return.
		/// </summary>
		private bool m_ignoreSelectionChange;
		/// <summary>
		/// Item shown before the current selection change, so OnListSelectionChanged can save the
		/// typed code into it before switching.
		/// </summary>
		private ProgramItem m_lastSelectedItem;
		public bool m_wasShowed = false;

		private const uint CONTROLS_UPDATING_ID = 10000025;

		/// <summary>
		/// Last trimmed activation code seen, used by CheckDelayTimes as the baseline for counting
		/// changed characters; it is reset to the new item's code on each selection change.
		/// </summary>
		private string m_strTmpActivationCode;

		#endregion

		/// <summary>
		/// Allowed characters for numeric customer IDs, checked one character at a time in
		/// CheckIfCustomerIDValid.
		/// </summary>
		private const string VALID_CUSTOMER_ID_CHARS = "0123456789";

		private System.ComponentModel.IContainer components;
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
		private System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;

		/// <summary>
		/// The WPF list is created after InitializeComponent because it is attached to
		/// m_hostInfoPanel, which InitializeComponent creates with no child.
		/// </summary>
		public ActivationCodeFormNew()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_wpfActivationCodeList = new WPFControls.ActivationCodeListView.ActivationCodeListView();

			m_wpfActivationCodeList.SelectionChanged += OnListSelectionChanged;

			m_hostInfoPanel.Child = m_wpfActivationCodeList;
		}

		#region Public methods

		public override bool WasShowed
		{
			get
			{
				return m_wasShowed;
			}
		}

		/// <summary>
		/// These four properties read the Text of the label controls, which InitializeComponent
		/// sets to captions such as "Customer ID"; the values the user types are in the matching
		/// text boxes.
		/// </summary>
		public override string CustomerID
		{
			get { return m_labelCustomerID.Text; }
		}

		public override string Company
		{
			get { return m_labelCompany.Text; }
		}

		public override string CustomerName
		{
			get { return m_labelName.Text; }
		}

		public override string HID
		{
			get { return m_labelHID.Text; }
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// OK handler. It stops with no change when the user info fails CheckUserInfoFields. Items
		/// with an empty code are skipped, except ID 200604, which is always checked: if its code
		/// is invalid, an error is shown and the method returns before anything is saved. An add-on
		/// with an invalid code only gets a message; the loop and the save still go on.
		/// </summary>
		private void OnButtonActivate_Click(object sender, EventArgs e)
		{
			if (!CheckUserInfoFields())
			{
				return;
			}

			// Save activation codes and info
			List<ProgramItem> visibleList = m_wpfActivationCodeList.GetProgramItems();
			foreach (ProgramItem item in m_wpfActivationCodeList.GetProgramItems())
			{
				string actCode = item.ActivationCode;
				if (actCode != string.Empty || item.ID == 200604)
				{
					if (item.ID == 200604)
					{
						if (!IsActivationCodeOK(actCode))
						{
							PritezaMessageBox.Show(item.ProductName + @": " + FrameworkStrings.I_A_C, PritezaMessageBoxTypes.Error);
							return;
						}

						Get.PritezaSettings.ActivationCode = actCode;
					}
					else
					{
						// Handle addons
						AddOnInfo addOn = AddOnsManager.AddOns[item.ID];

						if (addOn != null)
						{
							addOn.ActivationCode = actCode;

							if (!IsAddOnActivationCodeValid(addOn))
							{
								PritezaMessageBox.Show(addOn.Name + @": " + FrameworkStrings.I_A_C, PritezaMessageBoxTypes.Error, true);
							}
						}
					}

				}

			}

			Get.PritezaSettings.CurrentUserSettings.CurrentName = m_textBoxName.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCompany = m_textBoxCompany.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = m_textBoxCustomerID.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail = m_textBoxEmail.Text;

            // The server code box is visible only after RefillServerItems, so the server code is
            // stored only in server mode.
            if (m_textBoxServerActivationCode.Visible)
            {
				Get.PritezaSettings.ServerActivationCode = m_textBoxServerActivationCode.Text;
			}
			
			// Save settings
			Get.PritezaSettings.SaveSettings(true, null);

			// Hide rather than Close keeps the instance so the caller can read DialogResult and
			// the properties and show it again.
			DialogResult = DialogResult.OK;
			Hide();
		}

		/// <summary>
		/// The user info goes into CurrentUserSettings here, but SaveSettings is not called, so it
		/// is written to disk only if OK is pressed later. The online dialog runs through
		/// OperationManager with the selected item's ID, and its result is cast to string.
		/// </summary>
		private void OnButtonOnlineActivation_Click(object sender, EventArgs e)
		{
			if (!CheckUserInfoFields())
			{
				return;
			}

			Get.PritezaSettings.CurrentUserSettings.CurrentName = m_textBoxName.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCompany = m_textBoxCompany.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = m_textBoxCustomerID.Text;
			Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail = m_textBoxEmail.Text;

			ProgramItem item = m_wpfActivationCodeList.GetSelectedProgramItem();
			if (item == null)
			{
				return;
			}
			string actCode = (string)OperationManager.Execute(
				"void ShowOnlineActivationDialog(Form)",
				this,
				item.ID);

			// For the item with ID 200604 in a product whose name contains "PriteZa Server"
			// (case-insensitive), the returned value is a server code. The activation code shown
			// is the one derived from it.
			if (!string.IsNullOrEmpty(actCode) && item.ID == 200604 && Application.ProductName.ToLower().Contains("PriteZa Server".ToLower()))
            {
				// Setting this text raises the server box's TextChanged, which also runs
				// CheckServerLicenseCode for the selected item unless updates are being ignored.
				m_textBoxServerActivationCode.Text = actCode;
				int nExpireDay = 0;
				string strNewActivationcode = "";
				bool bCheck = ServerLicenseCodeHelper.CheckServerActivationCode(actCode, ref nExpireDay, ref strNewActivationcode);
				m_textBoxActCode.Text = strNewActivationcode;
				return ;
			}

			if (!string.IsNullOrEmpty(actCode))
			{
				m_textBoxActCode.Text = actCode;
			}
		}

		/// <summary>
		/// Refill controls
		/// </summary>
		public override void Refill()
		{
			// Suppresses the change handlers while the boxes and list are filled; finally clears
			// the flag even if loading throws.
			m_ignoreActivationUpdate = true;

			try
			{
				// User info
				string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
				string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
				string customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
				string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;

				FillUserInfo(company, name, customerID, email);

				ObservableCollection<ActivationCodeListViewItem> allItemsList = new ObservableCollection<ActivationCodeListViewItem>();

				ProgramItem item = GetSoftwareItem();
				System.Drawing.Image bmpLogo = SkinManager.GetImageById(@"\Activation\MainApp.png");
				ActivationCodeListViewItem itemMain = new ActivationCodeListViewItem((@"PriteZa Premium"), item, (bmpLogo != null) ? bmpLogo.ToImageSource() : null);
				// Each list entry gets the active or inactive state image from its item's
				// IsActivated result at fill time.
				UpdateActivationStateLogo(itemMain);
				allItemsList.Add(itemMain);

				// Add product items
				foreach (ProgramItem item1 in GetAddOnItems())
				{
					// Add program images
					System.Drawing.Image bmpLogo1 = SkinManager.GetImageById(@"\Activation\" + item1.ID + ".png");

					ActivationCodeListViewItem item2 = new ActivationCodeListViewItem((item1.ProductName), item1, (bmpLogo1 != null) ? bmpLogo1.ToImageSource() : null);

					UpdateActivationStateLogo(item2);

					allItemsList.Add(item2);
				}

                // SetItems may change the selection, and OnListSelectionChanged ignores that while
                // the flag is set.
                m_wpfActivationCodeList.SetItems(allItemsList);
            }
			finally
			{
				m_ignoreActivationUpdate = false;
			}
		}

		public override void RefillServerItems()
		{
			// Server mode puts the server code box at the activation box's location and hides the
			// activation box, so both share one place on the form. The list holds one entry, whose
			// icon is chosen by whether the stored activation code passes IsActivationCodeOK.
			m_ignoreActivationUpdate = true;

			try
			{
				// User info
				string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
				string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
				string customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
				string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;

				FillUserInfo(company, name, customerID, email);

				m_textBoxServerActivationCode.Visible = true;
				m_textBoxServerActivationCode.Location = m_textBoxActCode.Location;
				m_textBoxActCode.Visible = false;
				// This assignment's TextChanged is ignored under the flag; the explicit
				// CheckServerLicenseCode at the end runs the check once, after the item is in the
				// list.
				m_textBoxServerActivationCode.Text = Get.PritezaSettings.ServerActivationCode;

				ProgramItem item = GetSoftwareItem();
				bool bActivated = IsActivationCodeOK(Get.PritezaSettings.ActivationCode);
				string strFileName = @"";
				if (bActivated)
				{
					strFileName = @"MainApp.ico";
				}
				else
				{
					strFileName = @"MainApp_.ico";
				}
				Icon iconProgram = SkinManager.GetIconById(@"\Activation\" + strFileName, 128);
				ActivationCodeListViewItem itemMain = new ActivationCodeListViewItem(BaseActivationCodeForm.GetVersion(), item, (iconProgram != null) ? iconProgram.ToImageSource() : null);
				UpdateActivationStateLogo(itemMain);

				item.SetServerActivationCode(Get.PritezaSettings.ServerActivationCode);
				m_wpfActivationCodeList.SetItems(new ObservableCollection<ActivationCodeListViewItem>() { itemMain });

				CheckServerLicenseCode(item);
			}
			finally
			{
				m_ignoreActivationUpdate = false;
			}
		}

		/// <summary>
		/// Selecting under the flag keeps OnListSelectionChanged from running, so the boxes are
		/// filled directly through UpdateItemInfo instead; m_lastSelectedItem is left unchanged.
		/// </summary>
		public override void SelectByID(uint id)
		{
			try
			{
				m_ignoreActivationUpdate = true;
				ProgramItem item = m_wpfActivationCodeList.SelectItemByID(id);
				if (item != null)
				{
					UpdateItemInfo(item);
				}

				FocusActivationCodeBox();
			}
			finally
			{
				m_ignoreActivationUpdate = false;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Focuses the first empty field in the order name, company, e-mail, activation code; when
		/// all are filled, focus goes to the OK button.
		/// </summary>
		private void FocusActivationCodeBox()
		{
			if (m_textBoxName.Text.Length == 0)
			{
				m_textBoxName.Select();
			}
			else if (m_textBoxCompany.Text.Length == 0)
			{
				m_textBoxCompany.Select();
			}
			else if (m_textBoxEmail.Text.Length == 0)
			{
				m_textBoxEmail.Select();
			}
			else if (m_textBoxActCode.Text.Length == 0)
			{
				m_textBoxActCode.Select();
			}
			else
			{
				m_buttonActivate.Select();
			}
		}

		private void FillUserInfo(string company, string name, string customerID, string email)
		{
			m_textBoxName.Text = name;
			m_textBoxCompany.Text = company;
			m_textBoxCustomerID.Text = customerID;
			m_textBoxEmail.Text = email;
		}

		/// <summary>
		/// Before loading the new item, it saves the typed code into the previous item, but only
		/// when that item's code is not null and the box is not empty. UpdateItemInfo runs only
		/// when the selection really moved to another item, so choosing the same item again keeps
		/// the current box contents.
		/// </summary>
		private void OnListSelectionChanged()
		{
			if (m_ignoreActivationUpdate)
			{
				return;
			}

			using (new Priteza.Framework.Util.WaitCursor())
			{
				ProgramItem item = m_wpfActivationCodeList.GetSelectedProgramItem();
				if (item == null)
				{
					return;
				}

				// Update activation code of current selected item
				if (m_lastSelectedItem != null
					&& m_lastSelectedItem.ActivationCode != null
				    && m_textBoxActCode.Text != string.Empty)
				{
					// and then save last selected item's settings (when activation code updated)
					m_lastSelectedItem.SetActivationCode(m_textBoxActCode.Text);
				}

				// Gives CheckDelayTimes a fresh baseline for the newly selected item, so changes
				// are counted against that item's own code.
				m_strTmpActivationCode = item.ActivationCode?.Trim();

				if (m_lastSelectedItem != item)
				{
					UpdateItemInfo(item);
				}

				m_lastSelectedItem = item;

				// Set focus on activation code text field
				m_textBoxActCode.Focus();
			}
		}

		/// <summary>
		/// The expiry text is shown only for a non-empty code that passes IsActivationCodeOK;
		/// otherwise the label stays empty. Errors from the color and state-image updates are
		/// reported instead of being thrown, and the guard is cleared in finally.
		/// </summary>
		private void UpdateItemInfo(ProgramItem item)
		{
			if (m_ignoreSelectionChange)
			{
				return;
			}
			try
			{
				m_ignoreSelectionChange = true;

				// Fill activation code text field
				m_textBoxActCode.Text = item.ActivationCode;
				m_textBoxVersion.Text = item.ProductName;
				m_textBoxServerActivationCode.Text = item.LicenseCode;

				// Reset trial period info display text
				m_labelTrialInfo.Text = "";

                // Update activation period display
                if (!string.IsNullOrEmpty(item.ActivationCode) && IsActivationCodeOK(item.ActivationCode))
				{
					m_labelTrialInfo.Text = GetExpireTxt(item);
				}

				try
				{
					UpdateActCodeBackgoundColor(item);		// Update activation code textbox color

					UpdateActivationStateLogo(m_wpfActivationCodeList.GetItemByID(item.ID));
				}

				catch
				{
					ErrorManager.Report("UpdateItemInfo", "Error updating activation code background", true);
				}
			}
			finally
			{
				m_ignoreSelectionChange = false;
			}
		}

		/// <summary>
		/// A null entry is ignored. Otherwise the state image is chosen from the item's IsActivated
		/// result.
		/// </summary>
		private void UpdateActivationStateLogo(ActivationCodeListViewItem item)
		{
			if (item == null)
			{
				return;
			}
			bool isActivated = item.ProgramItem.IsActivated();
            if (isActivated)
			{
				item.StateThumbnail = SkinManager.GetImageById(@"\Activation\ActiveState.png").ToImageSource();
			}
			else
			{
				item.StateThumbnail = SkinManager.GetImageById(@"\Activation\InActiveState.png").ToImageSource();
			}
		}

		/// <summary>
		/// Light green when the item reports itself activated, light red otherwise; the same pair
		/// is used for the server box below, based on the server check result.
		/// </summary>
		private void UpdateActCodeBackgoundColor(ProgramItem item)
		{
			m_textBoxActCode.BackColor = item.IsActivated() ? Color.FromArgb(192, 255, 192) : Color.FromArgb(255, 192, 192);
		}

		private void SetActCodeBackgroundColor(bool bActivated)
		{
			m_textBoxServerActivationCode.BackColor = bActivated ? Color.FromArgb(192, 255, 192) : Color.FromArgb(255, 192, 192);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			m_textBoxHID.Text = GetHardwareID();
		}

		/// <summary>
		/// The customer ID box is disabled when either of the two CurrentUserSettings customer-ID
		/// checks returns true. Subscribing to SkinThemeChanged reloads the three button icons
		/// whenever the skin theme changes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			Icon = SkinManager.GetIconById(@"MainApp.ico", 32);
			m_buttonActivate.Icon = SkinManager.GetOkIcon();
			m_buttonCancel.Icon = SkinManager.GetCancelIcon();

			InitSkinIcons();

			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel()
			    || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
			{
				m_textBoxCustomerID.Enabled = false;
			}

			m_wasShowed = true;
			SkinManager.SkinThemeChanged += UpdateSkinKindedIcons;
		}

		private void UpdateSkinKindedIcons(object sender, EventArgs e)
		{
			InitSkinIcons();
		}

		private void InitSkinIcons()
		{
			m_buttonSendEMail.Icon = SkinManager.GetIconById(@"Main\email.ico", 32);
			m_buttonPhone.Icon = SkinManager.GetIconById(@"Main\Phone.ico", 32);
			m_buttonOnlineActivation.Icon = SkinManager.GetIconById(@"Main\PriteZa360_s.ico", 32);
		}

		/// <summary>
		/// Makes OnFormShow do its work only on its first call for this instance.
		/// </summary>
		bool bReady = false;
		private void OnFormShow(object sender, EventArgs e)
		{
			if (bReady)
			{
				return;
			}

			// When a valid code is already present, the user info is checked at once, so any
			// missing or invalid field brings up its warning on open.
			if (!string.IsNullOrEmpty(m_textBoxActCode.Text) && IsActivationCodeOK(m_textBoxActCode.Text))
			{
				CheckUserInfoFields();
			}

			// Clears any result left from an earlier showing of this instance.
			DialogResult = DialogResult.None;
			bReady = true;
		}

		/// <summary>
		/// Offers only the items that are not activated. The index of the selected item is counted
		/// in that filtered list, so with items A (activated), B and C (selected), the list is [B,
		/// C] and the index is 1. The index stays 0 when the selected item is activated or nothing
		/// is selected.
		/// </summary>
		private void OnButtonEmail_Click(object sender, EventArgs e)
		{
			if (!CheckUserInfoFields())
			{
				return;
			}

			List<string> lstActivationCodes = new List<string>();
			var selectedItem = m_wpfActivationCodeList.GetSelectedProgramItem();

			int selectedItemIdx = 0;
			foreach (var item in m_wpfActivationCodeList.GetProgramItems())
			{
				if (!item.IsActivated())
				{
					lstActivationCodes.Add(item.ProductName);
					if (item == selectedItem)
					{
						selectedItemIdx = lstActivationCodes.Count - 1;
					}
				}
			}

			CommonForms.SelectAddonsForm.InitItems(lstActivationCodes, selectedItemIdx);

			if (CommonForms.SelectAddonsForm.ShowDialog(this) == DialogResult.OK)
			{
				var resultItems = CommonForms.SelectAddonsForm.SelectedItems;
				if (resultItems.Count > 0)
				{
					InitEmail(resultItems);
				}
			}
		}

		/// <summary>
		/// Builds a mailto command. Line breaks are written as the URL-encoded CR LF sequence
		/// %0D%0A, and the label captions serve as field names. Each requested product name is
		/// upper-cased on its own line. Any failure to start the mail handler is ignored.
		/// </summary>
		private void InitEmail(List<string> itemsName)
		{
			// Create mailto url
			string strSubject = FrameworkStrings.V_A_R +
				@" " + m_labelCustomerID.Text + ": " + m_textBoxCustomerID.Text;

			// Body Text
			string strBody = FrameworkStrings.V_A_R;

			strBody += @"%0D%0A%0D%0A" + // NewLine
				m_labelCustomerID.Text + ": " + m_textBoxCustomerID.Text + @"%0D%0A" +
				m_labelCompany.Text + ": " + m_textBoxCompany.Text + @"%0D%0A" +
				m_labelEmail.Text + ": " + m_textBoxEmail.Text +
				@"%0D%0A" +
				m_labelName.Text + ": " + m_textBoxName.Text +
				@"%0D%0A";

			strBody +=
				"PriteZa Premium " +
				FrameworkStrings.VERSION + ": " + BaseActivationCodeForm.GetVersion() + @"%0D%0A";

			// Add blank spaces for better layout
			strBody += @"%0D%0A";

			strBody += FrameworkStrings.REQUEST_ACTIVATION_FOR + ":";
			strBody += @"%0D%0A"; // NewLine

			foreach (string itemName in itemsName)
			{
				strBody += itemName.ToUpper() + @"%0D%0A"; // NewLine
			}

			// Add blank spaces for better layout
			strBody += @"%0D%0A";

			strBody += m_labelHID.Text + " " + m_textBoxHID.Text;

			string mailToCmd = String.Format("mailto:{0}?subject={1}&body={2}",
				"license@vendor.example",	// email
				strSubject,            // subject
				strBody                // message
				);

			try
			{
				Process.Start(mailToCmd);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Accepts any ID starting with "PRITEZA-" or "PU-", in any case. Otherwise it requires
		/// only digits and at least 5 of them: "12345" passes, "1234" and "12a45" fail.
		/// </summary>
		public static bool CheckIfCustomerIDValid(string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return false;
			}

			if (code.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("PRITEZA-"))
			{
				return true;
			}

			if (code.ToUpper(System.Globalization.CultureInfo.InvariantCulture).StartsWith("PU-"))
			{
				return true;
			}

			// Other customers
			foreach (char c in code)
			{
				if (VALID_CUSTOMER_ID_CHARS.IndexOf(c) == -1)
				{
					return false;
				}
			}

			if (code.Length < 5)
			{
				return false;
			}

			return true;
		}

		public bool CheckIfEmailIsValid(string emailaddress)
		{
			// Lenient address pattern, ignoring case. The local part is dot-separated runs of
			// allowed symbols; the domain needs at least one dot, and its labels may not start or
			// end with a hyphen. For example, "a.b@x-y.com" passes, while "a@localhost" and
			// "a@-x.com" fail.
			string patternLenient = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

			return System.Text.RegularExpressions.Regex.IsMatch(emailaddress, patternLenient, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Checks run in this order: name and company, then customer ID, then e-mail. The first
		/// failure shows its warning and returns false, so only one message appears per call.
		/// </summary>
		private bool CheckUserInfoFields()
		{
			if (m_textBoxName.Text == string.Empty || m_textBoxCompany.Text == string.Empty)
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_FILL_ALL_FIELDS, PritezaMessageBoxTypes.Warning);
				return false;
			}

			if (string.IsNullOrEmpty(m_textBoxCustomerID.Text) || !CheckIfCustomerIDValid(m_textBoxCustomerID.Text))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_ENTER_VALID_CUSTOMERID, PritezaMessageBoxTypes.Warning);
				return false;
			}

			if (!CheckIfEmailIsValid(m_textBoxEmail.Text))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_ENTER_VALID_EMAIL, PritezaMessageBoxTypes.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// TextChanged handler of the main activation code box. It writes the trimmed text into the
		/// selected item, pauses through CheckDelayTimes, and then refreshes the display.
		/// Exceptions are reported, not thrown.
		/// </summary>
		private void OnTextBoxActCodeTextChanged(object sender, EventArgs e)
		{
			try
			{
				if (m_ignoreActivationUpdate)
				{
					return;
				}

				ProgramItem item = m_wpfActivationCodeList.GetSelectedProgramItem();
				if (item == null)
				{
					return;
				}

				// Update program activation code
				item.ActivationCode = m_textBoxActCode.Text.Trim();

                CheckDelayTimes();

				UpdateItemInfo(item);
			}
			catch
			{
				ErrorManager.Report("OnTextBoxActCode_TextChanged", "Error updating activation code background/icon", true);
			}
		}

		/// <summary>
		/// Pauses after a change of the activation code, depending on how many characters changed.
		/// </summary>
		private void CheckDelayTimes()
		{
			// Worked cases: baseline "ABC" and new text "ABCDE" give 2, so the sleep is 600 ms.
			// Equal length with different text gives the full length. A shorter text keeps 1,
			// which is 300 ms. An empty baseline takes the whole new length, and 0 becomes 1. Any
			// value above 20 is cut to 2, so pasting 25 characters also waits 600 ms. Thread.Sleep
			// blocks the UI thread for that time.
			int nDelay = 1;
			if (string.IsNullOrEmpty(m_strTmpActivationCode))
			{
				m_strTmpActivationCode = m_textBoxActCode.Text.Trim();
				nDelay *= m_strTmpActivationCode.Length;
			}
			else
			{
				string strCurr = m_textBoxActCode.Text.Trim();
				int nCurr = strCurr.Length;
				int nOld = m_strTmpActivationCode.Length;
				if (nCurr > nOld)
				{
					nDelay *= (nCurr - nOld);
				}
				if ((nCurr == nOld) && m_strTmpActivationCode != strCurr)
				{
					nDelay *= strCurr.Length;
				}

				m_strTmpActivationCode = strCurr;
			}

			if (nDelay == 0)
			{
				nDelay = 1;
			}

			Cursor = Cursors.WaitCursor;
			if (nDelay > 20)
            {
				nDelay = 2;
			}
			Thread.Sleep(300*nDelay);
			Cursor = DefaultCursor;
		}

		/// <summary>
		/// TextChanged handler of the server code box, wired in InitializeComponent; it rechecks
		/// the server code for the selected item on every edit.
		/// </summary>
		private void OnTextBoxActCode_TextChanged(object sender, EventArgs e)
		{
			if (m_ignoreActivationUpdate)
			{
				return;
			}

			ProgramItem item = m_wpfActivationCodeList.GetSelectedProgramItem();
			if (item == null)
			{
				return;
			}

			CheckServerLicenseCode(item);
		}

		/// <summary>
		/// An empty server box counts as a failed check. The box turns green or red from the
		/// result. On success, the item gets the activation code derived from the server code; on
		/// failure, its activation code is cleared. The list entry's state image is then updated.
		/// Any exception is reported.
		/// </summary>
		private void CheckServerLicenseCode(ProgramItem item)
		{
			try
			{
				using (new Priteza.Framework.Util.WaitCursor())
				{
					int nExpireDay = 0;
					string strNewActivationCode = "";
					bool bResult = false;
					if (!string.IsNullOrEmpty(m_textBoxServerActivationCode.Text))
					{
						bResult = ServerLicenseCodeHelper.CheckServerActivationCode(m_textBoxServerActivationCode.Text, ref nExpireDay, ref strNewActivationCode);
					}

					System.Threading.Thread.Sleep(500); 
                    SetActCodeBackgroundColor(bResult);
					if (bResult && item != null)
					{
						item.SetActivationCode(strNewActivationCode);
					}

					if (item != null)
					{
						if (!bResult)
						{
							item.SetActivationCode("");
						}

						UpdateActivationStateLogo(m_wpfActivationCodeList.GetItemByID(item.ID));
					}
				}
			}
			catch
			{
				ErrorManager.Report("CheckServerLicenseCode", "Error check server license code ", true);
			}
		}

		/// <summary>
		/// Opens the support page in the default handler. A current language equal to "German",
		/// ignoring case, picks the alternate page. Errors, such as a null language setting, are
		/// reported instead of thrown.
		/// </summary>
		private void OnButtonPhone_Click(object sender, EventArgs e)
		{
			try
			{
				string strCurrentLanguage = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
				string strUrl = "https://www.vendor.example/service/?lang=en#hotline";
				if (strCurrentLanguage.ToLower() == ("German".ToLower()))
				{
					strUrl = "https://www.vendor.example/service/#hotline";
				}

				Process.Start(strUrl);
			}
			catch (System.Exception ErrorObject)
			{
				ErrorManager.Report("OnButtonPhone_Click", "Error accessing web page", ErrorObject);
			}
		}
		#endregion

		/// <summary>
		/// The components container holds the three group boxes created with it, so disposing it
		/// here disposes them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the dialog. The server code box sits at the same point as the activation code
		/// box and starts hidden. The two boxes use different TextChanged handlers. OK is the
		/// AcceptButton, and Cancel is the CancelButton with DialogResult.Cancel, so Enter and
		/// Escape map to them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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
			this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
			this.m_panelRight.SuspendLayout();
			this.m_groupBoxActivationCodeResult.SuspendLayout();
			this.m_groupBoxActivationWays.SuspendLayout();
			this.m_groupBoxUserInfo.SuspendLayout();
			this.m_panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_textBoxActCode
			// 
			this.m_textBoxActCode.BackColor = Color.FromArgb(192, 255, 192);
			this.m_textBoxActCode.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxActCode.Location = new Point(21, 55);
			this.m_textBoxActCode.Name = "m_textBoxActCode";
			this.m_textBoxActCode.Size = new Size(356, 24);
			this.m_textBoxActCode.TabIndex = 7;
			this.m_textBoxActCode.TextChanged += new EventHandler(this.OnTextBoxActCodeTextChanged);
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
			this.m_buttonActivate.BorderStyleLeft = BorderStyles.None;
			this.m_buttonActivate.BorderStyleRight = BorderStyles.None;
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
			this.m_buttonActivate.Style = ButtonStyles.Default;
			this.m_buttonActivate.TabIndex = 8;
			this.m_buttonActivate.Text = "OK";
			this.m_buttonActivate.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonActivate.TextOffset = 0;
			this.m_buttonActivate.UseVisualStyleBackColor = false;
			this.m_buttonActivate.Click += new EventHandler(this.OnButtonActivate_Click);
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
			this.m_textBoxServerActivationCode.TextChanged += new EventHandler(this.OnTextBoxActCode_TextChanged);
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
			this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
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
			this.m_buttonCancel.Style = ButtonStyles.Default;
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
			this.m_panelRight.Location = new Point(196, 16);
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
			this.m_groupBoxActivationCodeResult.TopBorderType = SeparatedGroupBoxBorderTypes.Separator;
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
			this.m_groupBoxActivationWays.TopBorderType = SeparatedGroupBoxBorderTypes.Separator;
			// 
			// m_buttonOnlineActivation
			// 
			this.m_buttonOnlineActivation.AdvancedMode = false;
			this.m_buttonOnlineActivation.AutoCheck = false;
			this.m_buttonOnlineActivation.BackColor = Color.Transparent;
			this.m_buttonOnlineActivation.BackColorGradient = Color.White;
			this.m_buttonOnlineActivation.BorderStyleLeft = BorderStyles.None;
			this.m_buttonOnlineActivation.BorderStyleRight = BorderStyles.None;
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
			this.m_buttonOnlineActivation.Style = ButtonStyles.Default;
			this.m_buttonOnlineActivation.TabIndex = 30;
			this.m_buttonOnlineActivation.Text = "Get Code Online";
			this.m_buttonOnlineActivation.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonOnlineActivation.TextOffset = 0;
			this.m_buttonOnlineActivation.UseVisualStyleBackColor = false;
			this.m_buttonOnlineActivation.Click += new EventHandler(this.OnButtonOnlineActivation_Click);
			// 
			// m_buttonPhone
			// 
			this.m_buttonPhone.AdvancedMode = false;
			this.m_buttonPhone.AutoCheck = false;
			this.m_buttonPhone.BackColor = Color.Transparent;
			this.m_buttonPhone.BackColorGradient = Color.White;
			this.m_buttonPhone.BorderStyleLeft = BorderStyles.None;
			this.m_buttonPhone.BorderStyleRight = BorderStyles.None;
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
			this.m_buttonPhone.Style = ButtonStyles.Default;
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
			this.m_buttonSendEMail.BorderStyleLeft = BorderStyles.None;
			this.m_buttonSendEMail.BorderStyleRight = BorderStyles.None;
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
			this.m_buttonSendEMail.Style = ButtonStyles.Default;
			this.m_buttonSendEMail.TabIndex = 26;
			this.m_buttonSendEMail.Text = "by E-Mail";
			this.m_buttonSendEMail.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonSendEMail.TextOffset = 0;
			this.m_buttonSendEMail.UseVisualStyleBackColor = false;
			this.m_buttonSendEMail.Click += new EventHandler(this.OnButtonEmail_Click);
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
			this.m_groupBoxUserInfo.TopBorderType = SeparatedGroupBoxBorderTypes.Separator;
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
			this.m_panelBottom.Size = new Size(595, 84);
			this.m_panelBottom.TabIndex = 23;
			// 
			// m_hostInfoPanel
			// 
			this.m_hostInfoPanel.BackColor = Color.Transparent;
			this.m_hostInfoPanel.Dock = DockStyle.Left;
			this.m_hostInfoPanel.Location = new Point(0, 0);
			this.m_hostInfoPanel.Name = "m_hostInfoPanel";
			this.m_hostInfoPanel.Size = new Size(200, 636);
			this.m_hostInfoPanel.TabIndex = 24;
			this.m_hostInfoPanel.Text = "elementHost1";
			this.m_hostInfoPanel.Child = null;
			// 
			// ActivationCodeFormNew
			// 
			this.AcceptButton = this.m_buttonActivate;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new Size(595, 720);
			this.Controls.Add(this.m_hostInfoPanel);
			this.Controls.Add(this.m_panelBottom);
			this.Controls.Add(this.m_panelRight);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivationCodeFormNew";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "PriteZa Activation";
			this.TopMost = true;
			this.Load += new EventHandler(this.OnFormLoad);
			this.Shown += new EventHandler(this.OnFormShow);
			this.ShowInTaskbar = false;
			this.m_panelRight.ResumeLayout(false);
			this.m_groupBoxActivationCodeResult.ResumeLayout(false);
			this.m_groupBoxActivationCodeResult.PerformLayout();
			this.m_groupBoxActivationWays.ResumeLayout(false);
			this.m_groupBoxUserInfo.ResumeLayout(false);
			this.m_groupBoxUserInfo.PerformLayout();
			this.m_panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
