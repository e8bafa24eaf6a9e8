/*
 * Shows a dialog that collects one new customer's name, contact and address data and sends it to a
 * web service for creation. On OK, CreateCustomer copies the inputs into a
 * bauelementeKundeOhneNummer holding a single address, and OkButtonClick logs and submits it, then
 * reacts to the response. A successful response keeps the returned customer, sets
 * SaccessfulCreation and closes the form; a failed one or an exception leaves the dialog open with
 * its inputs. Every time the form becomes visible, the stored result and the fields are reset.
 */
using System;

using System.ComponentModel;

using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Web.Services.PriviVelServices;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    public class CreateNewDalvazaB3CustomerForm : PritezaDialog
    {
        /// <summary>
        /// Customer returned by the service after a successful creation; null until then and reset
        /// on every show.
        /// </summary>
        private bauelementeKunde m_customer;
        private IContainer components;
        private AdvancedPanel m_bottomPanel;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOK;
        private AdvancedGroupBox m_customerDataGroupBox;
        private AdvancedLabel m_additiveLabel;
        private AdvancedLabel m_firstNameLabel;
        private AdvancedLabel m_lastNameLabel;
        private AdvancedLabel m_titleLabel;
        private AdvancedLabel m_greetingLabel;
        private AdvancedTextBox m_additiveTextBox;
        private AdvancedTextBox m_firstNameTextBox;
        private AdvancedTextBox m_lastNameTextBox;
        private AdvancedComboBox m_titleComboBox;
        private AdvancedComboBox m_greetingComboBox;
        private AdvancedGroupBox m_kontactDAtaGroupBox;
        private AdvancedTextBox m_phoneTextBox;
        private AdvancedTextBox m_mobileTextBox;
        private AdvancedLabel m_webLabel;
        private AdvancedLabel m_mailLabel;
        private AdvancedLabel m_faxLabel;
        private AdvancedLabel m_mobileLabel;
        private AdvancedLabel m_phoneLabel;
        private AdvancedTextBox m_webTextBox;
        private AdvancedTextBox m_mailTextBox;
        private AdvancedTextBox m_faxTextBox;
        private AdvancedGroupBox m_adressGroupBox;
        private AdvancedLabel m_cityLabel;
        private AdvancedLabel m_countryLabel;
        private AdvancedComboBox m_countryComboBox;
        private AdvancedLabel m_streetLabel;
        private AdvancedTextBox m_streetTextBox;
        private AdvancedLabel m_plzLabel;
        private AdvancedTextBox m_plzTextBox;
        private AdvancedTextBox m_cityTextBox;

        public CreateNewDalvazaB3CustomerForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The combo boxes must be filled here before the form is first shown, because
        /// ClearInputData sets SelectedIndex 0 on both and would throw on an empty list.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            this.InitComboboxes();
            SetupDialogIcons();
            // Re-applies the OK and Cancel icons whenever the skin theme changes.
            Get.SkinManager.SkinThemeChanged += this.SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            SetupDialogIcons();
        }

        private void SetupDialogIcons()
        {
            m_buttonOK.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        private void InitComboboxes()
        {
            // Each entry pairs its display text with the number sent to the service, so choosing
            // "Frau" puts 2 into anrede.
            GreetingComboboxItem[] greetings = new GreetingComboboxItem[]
            {
                new GreetingComboboxItem("Herr", 1),
                new GreetingComboboxItem("Frau", 2),
                new GreetingComboboxItem("Familie", 3),
                new GreetingComboboxItem("Firma", 4),
                new GreetingComboboxItem("", 5),
                new GreetingComboboxItem("Eheleute", 6),
                new GreetingComboboxItem("Baugemeinschaf", 7)
            };

            m_greetingComboBox.Items.AddRange(greetings);
            m_greetingComboBox.SelectedIndex = 0;

            // Only one country is offered, so land is always sent as "DE" while this list stays as
            // is.
            CountryComboboxItem[] countries = new CountryComboboxItem[]
            {
                new CountryComboboxItem("Deutschland", "DE")
            };

            m_countryComboBox.Items.AddRange(countries);
            m_countryComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Callers should read this rather than DialogResult, because the OK button sets no
        /// DialogResult and only Close() ends the dialog.
        /// </summary>
        public bool SaccessfulCreation { get; internal set; }

        /// <summary>
        /// Combo entry whose ToString gives the shown text while ByteValue carries the code.
        /// </summary>
        private class GreetingComboboxItem
        {
            public GreetingComboboxItem(string text, sbyte value)
            {
                this.Text = text;
                this.ByteValue = value;
            }

            public string Text { get; }

            public sbyte ByteValue { get; }

            public override string ToString()
            {
                return this.Text;
            }
        }

        /// <summary>
        /// Combo entry showing the country name while Code is what gets sent.
        /// </summary>
        private class CountryComboboxItem
        {
            public CountryComboboxItem(string countryName, string countryCode)
            {
                this.Name = countryName;
                this.Code = countryCode;
            }

            public string Name { get; }

            public string Code { get; }

            public override string ToString()
            {
                return this.Name;
            }
        }

        void CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the request and logs it before the call, so the input is logged even when the
        /// call throws.
        /// </summary>
        void OkButtonClick(object sender, EventArgs e)
        {
            bauelementeKundeOhneNummer customer = CreateCustomer();
            bauelementeKundeResponse response = null;

            DalvazaLogManager.DoShowInput(customer);
            try
            {
                response = DalvazaB3ServiceHalper.Instance.CreateCustomer(customer);
                DalvazaLogManager.DoShowOutput(response);
            }
            catch (Exception exception)
            {
                // On an exception the error is logged, reported and shown, and the method returns
                // so the user can correct the data and retry.
                DalvazaLogManager.DoShowException(exception);
                DalvazaLogManager.SendError(exception);
                PritezaMessageBox.Show(exception.Message, PritezaMessageBoxTypes.Error);
                return;
            }

            // A null response returns silently and leaves the dialog open with no message.
            if (response == null)
            {
                return;
            }

            // Success stores the customer for NewCustomer before closing; a failure shows the
            // service's outcome text as a warning.
            if (response.successful)
            {
                this.m_customer = response.kunde;
                this.SaccessfulCreation = true;
                this.Close();
            }
            else
            {
                PritezaMessageBox.Show(response.operationOutcomeDescription, PritezaMessageBoxTypes.Warning);
            }
        }

        /// <summary>
        /// Copies the current input into a new request object; it reads only the controls and
        /// changes no form state.
        /// </summary>
        private bauelementeKundeOhneNummer CreateCustomer()
        {
            var customer = new bauelementeKundeOhneNummer();

            if (this.m_greetingComboBox.SelectedItem is GreetingComboboxItem greeting)
            {
                customer.anrede = greeting.ByteValue;
            }
            // The Specified flags mark the optional value fields as present for serialization, so
            // anrede is sent even if no greeting item is selected.
            customer.anredeSpecified = true;
            // The title combo is not a drop-down list, so whatever text the user typed is sent as
            // the title.
            customer.titel = this.m_titleComboBox.Text?.ToString();
            customer.name = this.m_lastNameTextBox.Text;
            customer.name2 = this.m_additiveTextBox.Text;
            customer.vorname = this.m_firstNameTextBox.Text;

            bauelementeAdresse adress = new bauelementeAdresse();
            // The single address always goes out with type 0.
            adress.adressTyp = 0;
            adress.adressTypSpecified = true;
            if (this.m_countryComboBox.SelectedItem is CountryComboboxItem country)
            {
                adress.land = country.Code;
            }
            adress.plz = this.m_plzTextBox.Text;
            adress.stadt = this.m_cityTextBox.Text;
            adress.email = this.m_mailTextBox.Text;
            adress.faxnummer = this.m_faxTextBox.Text;
            adress.mobilnummer = this.m_mobileTextBox.Text;
            adress.strasse = this.m_streetTextBox.Text;
            adress.telefonnummer = this.m_phoneTextBox.Text;
            adress.web = this.m_webTextBox.Text;

            // The request always holds exactly one address.
            customer.adressen = new bauelementeAdresse[] { adress };

            return customer;
        }

        /// <summary>
        /// Null unless the last OK led to a successful response since the form was last shown.
        /// </summary>
        internal bauelementeKunde NewCustomer { get { return m_customer; } }

        /// <summary>
        /// Resetting on each show lets one form instance be reused without leftover data or a stale
        /// result.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
            {
                this.m_customer = null;
                this.SaccessfulCreation = false;
                this.ClearInputData();
            }
        }

        /// <summary>
        /// Empties the text fields and selects the first greeting and country entry.
        /// </summary>
        private void ClearInputData()
        {
            this.m_plzTextBox.Text = String.Empty;
            this.m_cityTextBox.Text = String.Empty;
            this.m_mailTextBox.Text = String.Empty;
            this.m_faxTextBox.Text = String.Empty;
            this.m_mobileTextBox.Text = String.Empty;
            this.m_streetTextBox.Text = String.Empty;
            this.m_phoneTextBox.Text = String.Empty;
            this.m_webTextBox.Text = String.Empty;
            this.m_lastNameTextBox.Text = String.Empty;
            this.m_additiveTextBox.Text = String.Empty;
            this.m_firstNameTextBox.Text = String.Empty;
            this.m_greetingComboBox.SelectedIndex = 0;
            this.m_countryComboBox.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three group boxes (customer, contact, address) and the bottom panel with
        /// Cancel and OK; Cancel is wired to CloseClick and OK to OkButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_bottomPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOK = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_customerDataGroupBox = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
            this.m_additiveLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_firstNameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_lastNameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_titleLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_greetingLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_additiveTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_firstNameTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_lastNameTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_titleComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_greetingComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_kontactDAtaGroupBox = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
            this.m_phoneTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_mobileTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_webLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_mailLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_faxLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_mobileLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_phoneLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_webTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_mailTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_faxTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_adressGroupBox = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
            this.m_cityLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_cityTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_countryLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_countryComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_streetLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_streetTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_plzLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_plzTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_bottomPanel.SuspendLayout();
            this.m_customerDataGroupBox.SuspendLayout();
            this.m_kontactDAtaGroupBox.SuspendLayout();
            this.m_adressGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomPanel
            // 
            this.m_bottomPanel.Advanced3DBorder = false;
            this.m_bottomPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_bottomPanel.BottomBorder = false;
            this.m_bottomPanel.Controls.Add(this.m_buttonCancel);
            this.m_bottomPanel.Controls.Add(this.m_buttonOK);
            this.m_bottomPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_bottomPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_bottomPanel.IgnoreSkin = false;
            this.m_bottomPanel.IsCurrent = false;
            this.m_bottomPanel.Location = new System.Drawing.Point(0, 279);
            this.m_bottomPanel.Name = "m_bottomPanel";
            this.m_bottomPanel.NeedPaintDeepness = false;
            this.m_bottomPanel.Size = new System.Drawing.Size(658, 84);
            this.m_bottomPanel.TabIndex = 0;
            this.m_bottomPanel.TopBorder = false;
            this.m_bottomPanel.UseGradient = false;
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
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.Location = new System.Drawing.Point(512, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Abbruch";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.CloseClick);
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.ActiveTextColor = false;
            this.m_buttonOK.AdvancedMode = false;
            this.m_buttonOK.AutoCheck = false;
            this.m_buttonOK.AutoScaleIcon = false;
            this.m_buttonOK.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOK.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOK.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOK.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOK.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOK.Checked = false;
            this.m_buttonOK.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOK.Description = "";
            this.m_buttonOK.DisabledIcon = null;
            this.m_buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOK.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOK.Icon = null;
            this.m_buttonOK.IconMouseDown = null;
            this.m_buttonOK.IconMouseOver = null;
            this.m_buttonOK.Id = null;
            this.m_buttonOK.IgnoreSkin = false;
            this.m_buttonOK.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOK.Location = new System.Drawing.Point(584, 0);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOK.ShowDialogIndicator = false;
            this.m_buttonOK.ShowSettingsIndicator = false;
            this.m_buttonOK.Size = new System.Drawing.Size(74, 84);
            this.m_buttonOK.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOK.TabIndex = 2;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOK.TextAntiAlias = false;
            this.m_buttonOK.TextOffset = 0;
            this.m_buttonOK.UseOverline = false;
            this.m_buttonOK.UseRightLine = false;
            this.m_buttonOK.UseVisualStyleBackColor = true;
            this.m_buttonOK.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // m_customerDataGroupBox
            // 
            this.m_customerDataGroupBox.BackColorGradient = System.Drawing.Color.Black;
            this.m_customerDataGroupBox.Controls.Add(this.m_additiveLabel);
            this.m_customerDataGroupBox.Controls.Add(this.m_firstNameLabel);
            this.m_customerDataGroupBox.Controls.Add(this.m_lastNameLabel);
            this.m_customerDataGroupBox.Controls.Add(this.m_titleLabel);
            this.m_customerDataGroupBox.Controls.Add(this.m_greetingLabel);
            this.m_customerDataGroupBox.Controls.Add(this.m_additiveTextBox);
            this.m_customerDataGroupBox.Controls.Add(this.m_firstNameTextBox);
            this.m_customerDataGroupBox.Controls.Add(this.m_lastNameTextBox);
            this.m_customerDataGroupBox.Controls.Add(this.m_titleComboBox);
            this.m_customerDataGroupBox.Controls.Add(this.m_greetingComboBox);
            this.m_customerDataGroupBox.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_customerDataGroupBox.InverdedGradient = false;
            this.m_customerDataGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_customerDataGroupBox.Name = "m_customerDataGroupBox";
            this.m_customerDataGroupBox.Size = new System.Drawing.Size(315, 150);
            this.m_customerDataGroupBox.TabIndex = 1;
            this.m_customerDataGroupBox.TabStop = false;
            this.m_customerDataGroupBox.Text = "Kundendaten";
            // 
            // m_additiveLabel
            // 
            this.m_additiveLabel.Location = new System.Drawing.Point(18, 128);
            this.m_additiveLabel.Name = "m_additiveLabel";
            this.m_additiveLabel.Size = new System.Drawing.Size(73, 13);
            this.m_additiveLabel.TabIndex = 9;
            this.m_additiveLabel.Text = "Zusatz:";
            this.m_additiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_firstNameLabel
            // 
            this.m_firstNameLabel.Location = new System.Drawing.Point(15, 102);
            this.m_firstNameLabel.Name = "m_firstNameLabel";
            this.m_firstNameLabel.Size = new System.Drawing.Size(76, 13);
            this.m_firstNameLabel.TabIndex = 8;
            this.m_firstNameLabel.Text = "Vorname:";
            this.m_firstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lastNameLabel
            // 
            this.m_lastNameLabel.Location = new System.Drawing.Point(12, 76);
            this.m_lastNameLabel.Name = "m_lastNameLabel";
            this.m_lastNameLabel.Size = new System.Drawing.Size(79, 13);
            this.m_lastNameLabel.TabIndex = 7;
            this.m_lastNameLabel.Text = "Nachname:";
            this.m_lastNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.Location = new System.Drawing.Point(9, 49);
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.Size = new System.Drawing.Size(82, 13);
            this.m_titleLabel.TabIndex = 6;
            this.m_titleLabel.Text = "Titel:";
            this.m_titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_greetingLabel
            // 
            this.m_greetingLabel.Location = new System.Drawing.Point(6, 22);
            this.m_greetingLabel.Name = "m_greetingLabel";
            this.m_greetingLabel.Size = new System.Drawing.Size(85, 13);
            this.m_greetingLabel.TabIndex = 5;
            this.m_greetingLabel.Text = "Anrede:";
            this.m_greetingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_additiveTextBox
            // 
            this.m_additiveTextBox.DrawHover = true;
            this.m_additiveTextBox.Location = new System.Drawing.Point(97, 125);
            this.m_additiveTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_additiveTextBox.Name = "m_additiveTextBox";
            this.m_additiveTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_additiveTextBox.TabIndex = 4;
            // 
            // m_firstNameTextBox
            // 
            this.m_firstNameTextBox.DrawHover = true;
            this.m_firstNameTextBox.Location = new System.Drawing.Point(97, 99);
            this.m_firstNameTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_firstNameTextBox.Name = "m_firstNameTextBox";
            this.m_firstNameTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_firstNameTextBox.TabIndex = 3;
            this.m_firstNameTextBox.TabStop = true;
            // 
            // m_lastNameTextBox
            // 
            this.m_lastNameTextBox.DrawHover = true;
            this.m_lastNameTextBox.Location = new System.Drawing.Point(97, 73);
            this.m_lastNameTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_lastNameTextBox.Name = "m_lastNameTextBox";
            this.m_lastNameTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_lastNameTextBox.TabIndex = 2;
            // 
            // m_titleComboBox
            // 
            this.m_titleComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_titleComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_titleComboBox.DrawText = true;
            this.m_titleComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_titleComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_titleComboBox.FormattingEnabled = true;
            this.m_titleComboBox.ItemImageShift = 0;
            this.m_titleComboBox.ItemTextShift = ((float)(0));
            this.m_titleComboBox.Location = new System.Drawing.Point(97, 46);
            this.m_titleComboBox.Name = "m_titleComboBox";
            this.m_titleComboBox.Size = new System.Drawing.Size(212, 21);
            this.m_titleComboBox.TabIndex = 1;
            // 
            // m_greetingComboBox
            // 
            this.m_greetingComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_greetingComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_greetingComboBox.DrawText = true;
            this.m_greetingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_greetingComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_greetingComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_greetingComboBox.ItemImageShift = 0;
            this.m_greetingComboBox.ItemTextShift = ((float)(0));
            this.m_greetingComboBox.Location = new System.Drawing.Point(97, 19);
            this.m_greetingComboBox.Name = "m_greetingComboBox";
            this.m_greetingComboBox.Size = new System.Drawing.Size(212, 21);
            this.m_greetingComboBox.TabIndex = 0;
            // 
            // m_kontactDAtaGroupBox
            // 
            this.m_kontactDAtaGroupBox.BackColorGradient = System.Drawing.Color.Black;
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_phoneTextBox);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_mobileTextBox);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_webLabel);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_mailLabel);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_faxLabel);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_mobileLabel);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_phoneLabel);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_webTextBox);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_mailTextBox);
            this.m_kontactDAtaGroupBox.Controls.Add(this.m_faxTextBox);
            this.m_kontactDAtaGroupBox.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_kontactDAtaGroupBox.InverdedGradient = false;
            this.m_kontactDAtaGroupBox.Location = new System.Drawing.Point(333, 12);
            this.m_kontactDAtaGroupBox.Name = "m_kontactDAtaGroupBox";
            this.m_kontactDAtaGroupBox.Size = new System.Drawing.Size(315, 150);
            this.m_kontactDAtaGroupBox.TabIndex = 2;
            this.m_kontactDAtaGroupBox.TabStop = false;
            this.m_kontactDAtaGroupBox.Text = "Kontaktdaten";
            // 
            // m_phoneTextBox
            // 
            this.m_phoneTextBox.DrawHover = true;
            this.m_phoneTextBox.Location = new System.Drawing.Point(97, 20);
            this.m_phoneTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_phoneTextBox.Name = "m_phoneTextBox";
            this.m_phoneTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_phoneTextBox.TabIndex = 12;
            // 
            // m_mobileTextBox
            // 
            this.m_mobileTextBox.DrawHover = true;
            this.m_mobileTextBox.Location = new System.Drawing.Point(97, 46);
            this.m_mobileTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_mobileTextBox.Name = "m_mobileTextBox";
            this.m_mobileTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_mobileTextBox.TabIndex = 13;
            // 
            // m_webLabel
            // 
            this.m_webLabel.Location = new System.Drawing.Point(11, 128);
            this.m_webLabel.Name = "m_webLabel";
            this.m_webLabel.Size = new System.Drawing.Size(80, 13);
            this.m_webLabel.TabIndex = 19;
            this.m_webLabel.Text = "Web:";
            this.m_webLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_mailLabel
            // 
            this.m_mailLabel.Location = new System.Drawing.Point(11, 102);
            this.m_mailLabel.Name = "m_mailLabel";
            this.m_mailLabel.Size = new System.Drawing.Size(80, 13);
            this.m_mailLabel.TabIndex = 18;
            this.m_mailLabel.Text = "E-Mail:";
            this.m_mailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_faxLabel
            // 
            this.m_faxLabel.Location = new System.Drawing.Point(11, 76);
            this.m_faxLabel.Name = "m_faxLabel";
            this.m_faxLabel.Size = new System.Drawing.Size(80, 13);
            this.m_faxLabel.TabIndex = 17;
            this.m_faxLabel.Text = "Faxnummer:";
            this.m_faxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_mobileLabel
            // 
            this.m_mobileLabel.Location = new System.Drawing.Point(11, 49);
            this.m_mobileLabel.Name = "m_mobileLabel";
            this.m_mobileLabel.Size = new System.Drawing.Size(80, 13);
            this.m_mobileLabel.TabIndex = 16;
            this.m_mobileLabel.Text = "Mobilnummer:";
            this.m_mobileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_phoneLabel
            // 
            this.m_phoneLabel.Location = new System.Drawing.Point(8, 23);
            this.m_phoneLabel.Name = "m_phoneLabel";
            this.m_phoneLabel.Size = new System.Drawing.Size(83, 13);
            this.m_phoneLabel.TabIndex = 15;
            this.m_phoneLabel.Text = "Telefonnummer:";
            this.m_phoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_webTextBox
            // 
            this.m_webTextBox.DrawHover = true;
            this.m_webTextBox.Location = new System.Drawing.Point(97, 125);
            this.m_webTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_webTextBox.Name = "m_webTextBox";
            this.m_webTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_webTextBox.TabIndex = 21;
            // 
            // m_mailTextBox
            // 
            this.m_mailTextBox.DrawHover = true;
            this.m_mailTextBox.Location = new System.Drawing.Point(97, 99);
            this.m_mailTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_mailTextBox.Name = "m_mailTextBox";
            this.m_mailTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_mailTextBox.TabIndex = 20;
            // 
            // m_faxTextBox
            // 
            this.m_faxTextBox.DrawHover = true;
            this.m_faxTextBox.Location = new System.Drawing.Point(97, 73);
            this.m_faxTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_faxTextBox.Name = "m_faxTextBox";
            this.m_faxTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_faxTextBox.TabIndex = 14;
            // 
            // m_adressGroupBox
            // 
            this.m_adressGroupBox.BackColorGradient = System.Drawing.Color.Black;
            this.m_adressGroupBox.Controls.Add(this.m_cityLabel);
            this.m_adressGroupBox.Controls.Add(this.m_cityTextBox);
            this.m_adressGroupBox.Controls.Add(this.m_countryLabel);
            this.m_adressGroupBox.Controls.Add(this.m_countryComboBox);
            this.m_adressGroupBox.Controls.Add(this.m_streetLabel);
            this.m_adressGroupBox.Controls.Add(this.m_streetTextBox);
            this.m_adressGroupBox.Controls.Add(this.m_plzLabel);
            this.m_adressGroupBox.Controls.Add(this.m_plzTextBox);
            this.m_adressGroupBox.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_adressGroupBox.InverdedGradient = false;
            this.m_adressGroupBox.Location = new System.Drawing.Point(12, 168);
            this.m_adressGroupBox.Name = "m_adressGroupBox";
            this.m_adressGroupBox.Size = new System.Drawing.Size(636, 105);
            this.m_adressGroupBox.TabIndex = 3;
            this.m_adressGroupBox.TabStop = false;
            this.m_adressGroupBox.Text = "Adresse";
            // 
            // m_cityLabel
            // 
            this.m_cityLabel.Location = new System.Drawing.Point(163, 76);
            this.m_cityLabel.Name = "m_cityLabel";
            this.m_cityLabel.Size = new System.Drawing.Size(78, 13);
            this.m_cityLabel.TabIndex = 17;
            this.m_cityLabel.Text = "Stadt:";
            this.m_cityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_cityTextBox
            // 
            this.m_cityTextBox.DrawHover = true;
            this.m_cityTextBox.Location = new System.Drawing.Point(247, 73);
            this.m_cityTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_cityTextBox.Name = "m_cityTextBox";
            this.m_cityTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_cityTextBox.TabIndex = 16;
            // 
            // m_countryLabel
            // 
            this.m_countryLabel.Location = new System.Drawing.Point(24, 49);
            this.m_countryLabel.Name = "m_countryLabel";
            this.m_countryLabel.Size = new System.Drawing.Size(67, 13);
            this.m_countryLabel.TabIndex = 15;
            this.m_countryLabel.Text = "Land:";
            this.m_countryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_countryComboBox
            // 
            this.m_countryComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_countryComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_countryComboBox.DrawText = true;
            this.m_countryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_countryComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_countryComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_countryComboBox.ItemImageShift = 0;
            this.m_countryComboBox.ItemTextShift = ((float)(0));
            this.m_countryComboBox.Location = new System.Drawing.Point(97, 46);
            this.m_countryComboBox.Name = "m_countryComboBox";
            this.m_countryComboBox.Size = new System.Drawing.Size(212, 21);
            this.m_countryComboBox.TabIndex = 13;
            // 
            // m_streetLabel
            // 
            this.m_streetLabel.Location = new System.Drawing.Point(21, 23);
            this.m_streetLabel.Name = "m_streetLabel";
            this.m_streetLabel.Size = new System.Drawing.Size(69, 13);
            this.m_streetLabel.TabIndex = 10;
            this.m_streetLabel.Text = "Straße:";
            this.m_streetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_streetTextBox
            // 
            this.m_streetTextBox.DrawHover = true;
            this.m_streetTextBox.Location = new System.Drawing.Point(97, 20);
            this.m_streetTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_streetTextBox.Name = "m_streetTextBox";
            this.m_streetTextBox.Size = new System.Drawing.Size(212, 20);
            this.m_streetTextBox.TabIndex = 12;
            // 
            // m_plzLabel
            // 
            this.m_plzLabel.Location = new System.Drawing.Point(27, 76);
            this.m_plzLabel.Name = "m_plzLabel";
            this.m_plzLabel.Size = new System.Drawing.Size(64, 13);
            this.m_plzLabel.TabIndex = 11;
            this.m_plzLabel.Text = "PLZ:";
            this.m_plzLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_plzTextBox
            // 
            this.m_plzTextBox.DrawHover = true;
            this.m_plzTextBox.Location = new System.Drawing.Point(97, 73);
            this.m_plzTextBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.m_plzTextBox.Name = "m_plzTextBox";
            this.m_plzTextBox.Size = new System.Drawing.Size(60, 20);
            this.m_plzTextBox.TabIndex = 14;
            // 
            // CreateNewDalvazaB3CustomerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 363);
            this.Controls.Add(this.m_adressGroupBox);
            this.Controls.Add(this.m_kontactDAtaGroupBox);
            this.Controls.Add(this.m_customerDataGroupBox);
            this.Controls.Add(this.m_bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CreateNewDalvazaB3CustomerForm";
            this.Text = "Kundenneuanlage";
            this.m_bottomPanel.ResumeLayout(false);
            this.m_customerDataGroupBox.ResumeLayout(false);
            this.m_customerDataGroupBox.PerformLayout();
            this.m_kontactDAtaGroupBox.ResumeLayout(false);
            this.m_kontactDAtaGroupBox.PerformLayout();
            this.m_adressGroupBox.ResumeLayout(false);
            this.m_adressGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
