using System;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo {
    public class AboutDialog : PritezaDialog {
        private AdvancedLabel _labelProductName;
        private AdvancedLabel _labelProductVersion;
        private AdvancedLabel _labelCopyright;
        private AdvancedButton _buttonOk;
        private AdvancedButton _buttonSystemInfo;
        private LinkLabel m_linkLabel;
        private System.ComponentModel.Container components;

        public AboutDialog() {
            InitializeComponent();
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            m_linkLabel = new System.Windows.Forms.LinkLabel();
            _labelProductName = new AdvancedLabel();
            _labelProductVersion = new AdvancedLabel();
            _labelCopyright = new AdvancedLabel();
            _buttonOk = new AdvancedButton();
            _buttonSystemInfo = new AdvancedButton();
            SuspendLayout();
            // 
            // m_textBoxAbout0
            // 
            _labelProductName.BackColor = System.Drawing.Color.Gray;
            _labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            _labelProductName.Location = new System.Drawing.Point(215, 21);
            _labelProductName.Name = "m_textBoxAbout0";
            _labelProductName.Size = new System.Drawing.Size(296, 25);
            _labelProductName.TabIndex = 0;
            _labelProductName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_textBoxAbout1
            // 
            _labelProductVersion.BackColor = System.Drawing.Color.Red;
            _labelProductVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            _labelProductVersion.Location = new System.Drawing.Point(215, 50);
            _labelProductVersion.Name = "m_textBoxAbout1";
            _labelProductVersion.Size = new System.Drawing.Size(296, 150);
            _labelProductVersion.TabIndex = 0;
            _labelProductVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_textBoxAbout2
            // 
            _labelCopyright.BackColor = System.Drawing.Color.AliceBlue;
            _labelCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            _labelCopyright.Location = new System.Drawing.Point(215, 220);
            _labelCopyright.Name = "m_textBoxAbout2";
            _labelCopyright.Size = new System.Drawing.Size(296, 60);
            _labelCopyright.TabIndex = 0;
            _labelCopyright.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // linkLabel
            // 
            m_linkLabel.Text = "license agreement";
            m_linkLabel.Location = new System.Drawing.Point(215, 200);
            m_linkLabel.Name = "m_linkLabel";
            m_linkLabel.Size = new System.Drawing.Size(296, 20);
            m_linkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            m_linkLabel.TabIndex = 3;
            m_linkLabel.Click += new System.EventHandler(this.LicenseDisplayClick);
            // 
            // m_buttonOk
            // 
            _buttonOk.AdvancedMode = false;
            _buttonOk.AutoCheck = false;
            _buttonOk.BackColor = System.Drawing.Color.Transparent;
            _buttonOk.BackColorGradient = System.Drawing.Color.White;
            _buttonOk.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            _buttonOk.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            _buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            _buttonOk.Checked = false;
            _buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            _buttonOk.Description = "";
            _buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _buttonOk.DisabledIcon = null;
            _buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            _buttonOk.Icon = null;
            _buttonOk.IconMouseDown = null;
            _buttonOk.IconMouseOver = null;
            _buttonOk.IgnoreSkin = false;
            _buttonOk.Location = new System.Drawing.Point(454, 260);
            _buttonOk.Name = "m_buttonOk";
            _buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            _buttonOk.ShowDialogIndicator = false;
            _buttonOk.ShowSettingsIndicator = false;
            _buttonOk.Size = new System.Drawing.Size(80, 80);
            _buttonOk.Style = Framework.Skin.Controls.ButtonStyles.Standard;
            _buttonOk.TabIndex = 2;
            _buttonOk.Text = "OK";
            _buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _buttonOk.TextAntiAlias = false;
            _buttonOk.TextOffset = 0;
            _buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_buttonSystemInfo
            // 
            _buttonSystemInfo.AdvancedMode = false;
            _buttonSystemInfo.AutoCheck = false;
            _buttonSystemInfo.BackColor = System.Drawing.Color.Transparent;
            _buttonSystemInfo.BackColorGradient = System.Drawing.Color.White;
            _buttonSystemInfo.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            _buttonSystemInfo.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            _buttonSystemInfo.BottomColorGradient = System.Drawing.Color.Empty;
            _buttonSystemInfo.Checked = false;
            _buttonSystemInfo.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            _buttonSystemInfo.Description = "";
            _buttonSystemInfo.DisabledIcon = null;
            _buttonSystemInfo.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            _buttonSystemInfo.Icon = null;
            _buttonSystemInfo.IconMouseDown = null;
            _buttonSystemInfo.IconMouseOver = null;
            _buttonSystemInfo.IgnoreSkin = false;
            _buttonSystemInfo.Location = new System.Drawing.Point(374, 260);
            _buttonSystemInfo.Name = "m_buttonSystemInfo";
            _buttonSystemInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            _buttonSystemInfo.ShowDialogIndicator = false;
            _buttonSystemInfo.ShowSettingsIndicator = false;
            _buttonSystemInfo.Size = new System.Drawing.Size(80, 80);
            _buttonSystemInfo.Style = Framework.Skin.Controls.ButtonStyles.Standard;
            _buttonSystemInfo.TabIndex = 1;
            _buttonSystemInfo.Text = "System Info";
            _buttonSystemInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _buttonSystemInfo.TextAntiAlias = false;
            _buttonSystemInfo.TextOffset = 0;
            _buttonSystemInfo.UseVisualStyleBackColor = false;
            _buttonSystemInfo.Click += new System.EventHandler(this.SystemInfoClick);
            // 
            // AboutDialog
            // 
            AcceptButton = _buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = _buttonOk;
            ClientSize = new System.Drawing.Size(534, 340);
            Controls.Add(_buttonSystemInfo);
            Controls.Add(_buttonOk);
            Controls.Add(_labelProductName);
            Controls.Add(_labelProductVersion);
            Controls.Add(_labelCopyright);
            Controls.Add(m_linkLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "AboutDialog";
            Text = "About PriteZa";
            ResumeLayout(false);
        }

        #endregion
        #region Override

        protected override void InitForm() {
            base.InitForm();
            // Applied here and again from the theme-change handler, so the background, the OK icon
            // and the info icon follow the active skin.
            SetupBackgroundGradientAndBitmap();
            Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        void OnSkinThemeChanged(object sender, EventArgs e) {
            SetupBackgroundGradientAndBitmap();
        }

        void SetupBackgroundGradientAndBitmap() {
            BackgroundImage = Framework.Get.SkinManager.GetImageById("WellcomeScreen\\AboutDlg.jpg");
            BackgroundImageLayout = ImageLayout.Stretch;
            _buttonOk.Icon = Framework.Get.SkinManager.GetOkIcon();
            _buttonSystemInfo.Icon = Framework.Get.SkinManager.GetIconById("Main\\Info32.ico", 32);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // The licence link is shown only for PriteZa products.
            m_linkLabel.Visible = Framework.ProductVersionInfo.IsPriteZaProduct();
            // Runs after the base load so the label texts are in place before the form is first
            // shown.
            UpdateProductAndVersionInfo();
        }

        protected override void OnFirstPaint() {
            base.OnFirstPaint();
            // Focus is set at first paint so that Enter or Escape act on the OK button straight
            // away.
            _buttonOk.Focus();
        }
        #endregion

        #region Members

        /// <summary>
        ///   Updates the m_textBoxAbout1 member.
        /// </summary>
        void UpdateProductAndVersionInfo() {
            //1. First part of the screen
            _labelProductName.Text = Framework.ProductVersionInfo.EditionVersion;


            //3. Third part of the screen
            _labelCopyright.Text = Strings.COPYRIGHT + "\n" + Strings.ALL_RIGHTS_RESERVED;

            //2. Second part of the screen
            string info = "";

            // Build
            string strPlatformVersion = Datamodel.ApplicationPlatform.GetPlatform() == Datamodel.Platform.X64 ? "64 bit" : "32 bit";
            string strBuildVersion = string.Empty;
            // Takes the second dot-separated part, so "5.123.4" gives "123"; a version without a
            // dot leaves the value empty.
            string[] versionParts = Framework.ProductVersionInfo.ProductVersion.Split('.');
            if (versionParts.Length > 1) {
                strBuildVersion = versionParts[1];
            }

            //Version Info Case 14824.
            string versionNumber = Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode ? Framework.ProductVersionInfo.ProductVersion : Framework.ProductVersionInfo.ProductVersionShort;

            // Developers mode shows the full ProductVersion, while other users see
            // ProductVersionShort.
            info += Strings.VERSION + ": " + versionNumber + "\n";
            //Version Info Case 14824.

            info += "\n\n";

            if (Framework.ProductVersionInfo.IsLorleRelProduct()) {
                _labelProductVersion.Text = info;
                _labelProductVersion.Height = Framework.Util.DpiCompensateHelper.CompensateDpi(30);
                _labelCopyright.Location = new System.Drawing.Point(_labelCopyright.Location.X, Framework.Util.DpiCompensateHelper.CompensateDpi(80));
                return;
            }

            //Is Product a trial version?
            if (Framework.Coding.StringCoderHelper.IsMainAppTrial()) {
                info += Strings.TRIAL_VERSION + "\n";
            }

            //Now display the licensing information.
            info += Strings.LICENSED_TO + ":\n";

            //Get the license account Name property.
            String priteza360AccountName = Framework.Get.PritezaSettings.GetLicensePriteza360AccountName();

            string name = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentName;
            string company = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
            string license = Framework.Get.PritezaSettings.ActivationCode;
            string customerID = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;

            // Licensee details are shown only when an activation code is present; a null or empty
            // code produces the unregistered text instead.
            if (!string.IsNullOrEmpty(license)) {
                // With name "A" and company "B" this yields "A, B"; with an empty company it
                // yields "A, ".
                if (name != "") {
                    info += name + ", ";
                }
                if (company != "") {
                    info += company;
                }
                //The product is licensed
                if (customerID != "") {
                    info += "\n" + Framework.FrameworkStrings.CUSTOMER_ID + ": " + customerID;
                }

                //if trial is expired is tested on load of the program 8120.
                if (Framework.Coding.StringCoderHelper.IsMainAppTrial()) {
                    // RemainDays is formatted into the localized expiry message, which is placed
                    // on its own line.
                    info += "\n" + String.Format(Framework.FrameworkStrings.SOFTWARE_TRIAL_EXPIRES, Framework.Coding.StringCoderHelper.RemainDays());
                }
            } else {
                //User not register, or not activate, or trial expired
                info += Strings.UNREGISTERED;
            }
            info += "\n";

            info += Framework.ProductVersionInfo.ProductName + " [B" + Framework.ProductVersionInfo.GetProductVersion().Revision + "]\n";
            _labelProductVersion.Text = info;


            // The text is assigned before the thread starts, so the appended date always follows
            // the licence lines. Because it is a background thread, it does not keep the process
            // alive after exit.
            System.Threading.Thread displaySupportDate = new System.Threading.Thread(GetSupportExpirationDateAndDisplayOn_m_textBoxAbout1);
            displaySupportDate.IsBackground = true;
            displaySupportDate.Start();
        }

        void LicenseDisplayClick(object sender, EventArgs e) {
            //Open license agreement in the EULA folder.
            string documentationPath = System.IO.Path.Combine(Framework.Get.PritezaSettings.PritezaPath, "Help", "Licenses", "EULA");

            // Only the exact language value "German" selects the DE file; every other language
            // gets the EN file.
            string licensesFile = "";
            string licensesFilePath;

            string ActivePriteZaLanguage = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;

            //If the current choosen language is German show the German software license agreement.
            if (ActivePriteZaLanguage == "German") {
                licensesFile = "PriteZa EULA DE.txt";
            } else {
                licensesFile = "PriteZa EULA EN.txt";
            }

            //Combine the path
            licensesFilePath = System.IO.Path.Combine(documentationPath, licensesFile);

            //Check if file exists
            if (System.IO.File.Exists(licensesFilePath)) {
                //Open file
                try {
                    // The file is opened with its associated application. A missing file does
                    // nothing, and any launch failure is ignored.
                    System.Diagnostics.Process.Start(licensesFilePath);
                } catch {
                }
            }
        }

        void GetSupportExpirationDateAndDisplayOn_m_textBoxAbout1() {
            // This runs on the worker thread, so the lookup does not block the UI while the dialog
            // is open.
            DateTime supportDate = OnlineServices.ActivationHelper.GetSupportExpirationDate(false);
            // BeginInvoke moves the label update onto the UI thread. The date is appended to the
            // text set just before the thread was started.
            // If the dialog has already been closed, the date is not shown.
            try {
                this.BeginInvoke(new Action(() => _labelProductVersion.Text += "\n" + Strings.SUPPORT_DATE_TILL + ": " + supportDate.ToLongDateString()));
            } catch (ObjectDisposedException) {
            } catch (InvalidOperationException) {
            }
        }

        private void SystemInfoClick(object sender, EventArgs e) {
            string systemInfoFilename = Framework.Get.PritezaSettings.SystemInfoFilename;
            // The report is regenerated only when the target file already exists; otherwise the
            // click has no effect.
            if (System.IO.File.Exists(systemInfoFilename)) {
                using (new Framework.Util.WaitCursor()) {
                    try {
                        Framework.Util.SystemInfo.SaveToFile(systemInfoFilename);
                        // Wait until the output file is closed by the started Process or after 2500 polls of 100ms
                        int i = 0;
                        // The loop blocks the UI thread behind a wait cursor. It sleeps 100 ms
                        // before each check and stops once SystemInfo.Process is null or has
                        // exited. Because the counter is tested before it is incremented, the
                        // limit breaks on the 2501st check, about 250 seconds in.
                        while (true) {
                            System.Threading.Thread.Sleep(100);
                            if ((Framework.Util.SystemInfo.Process == null) || Framework.Util.SystemInfo.Process.HasExited || i == 2500)
                                break;
                            ++i;
                        }
                        // Opens the finished report with its associated application. Any exception
                        // from writing, waiting or opening is swallowed.
                        System.Diagnostics.Process.Start(systemInfoFilename);
                    } catch (Exception) {
                        //do nothing since this is not important to user
                    }
                }
            }
        }
        #endregion
    }
}
