/*
 * Builds a customer search request from the search text boxes, sends it through a web service
 * helper singleton, and lists the matching customers in the upper grid and the selected customer's
 * addresses in the lower grid. The field m_customer holds the current choice. It is set when the
 * grid selection changes, or when a customer is created in a child dialog, and the caller reads it
 * through SelestedCustomer after this dialog closes. The choose button carries DialogResult.OK,
 * and its click handler resets that to None to keep the dialog open when validation fails. Grid
 * styling and button icons are applied again whenever the skin theme changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Web.Services.PriviVelServices;
using GalmeRel;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
	/// <summary>
	/// Dialog form to connect to DALVAZA B2B community.
	/// </summary>
	public class BelriVelToB3Form : PritezaDialog
	{
		// Members

		#region global members

			// services
			private bauelementeKunde m_customer = null;
		#endregion

		#region basic form members

			/// <summary>
			/// Disposed in Dispose only when non-null.
			/// </summary>
			private System.ComponentModel.IContainer components;

			private Priteza.Framework.Skin.Controls.AdvancedButton m_searchButton;
			private Priteza.Framework.Skin.Controls.AdvancedButton m_newCustomerButton;
			private Priteza.Framework.Skin.Controls.AdvancedButton m_chooseButton;
			private Priteza.Framework.Skin.Controls.AdvancedPanel panel_search;
			/// <summary>
			/// Each row's Tag holds the bauelementeKunde it shows, which UpdateSelectedCustomer
			/// reads back; cells are filled by index in the order of the columns added in
			/// InitializeComponent.
			/// </summary>
			private System.Windows.Forms.DataGridView m_customerInfoGrid;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_title;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_name2;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_greeting;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_firstName;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_lastName;
			private System.Windows.Forms.DataGridViewTextBoxColumn clm_customerNumber;
			private Priteza.Framework.Skin.Controls.AdvancedGroupBox advancedGroupBox1;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_cityTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_plzTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_streetTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_orderNumberTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_cityLabel;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_plzLabel;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_streetLabel;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderNumberLabel;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_name2TextBox;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_firstNameTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedTextBox m_nameTextBox;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_name2Label;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_firstNameLabel;
			private Priteza.Framework.Skin.Controls.AdvancedLabel m_nameLabel;
			private Priteza.Framework.Skin.Controls.AdvancedPanel panel_customerInfodGrid;
			/// <summary>
			/// Rebuilt from the selected customer's address list on every selection change; cell
			/// indices 0 to 9 follow the column order.
			/// </summary>
			private System.Windows.Forms.DataGridView m_adressGridView;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_adressTypeGridColumne;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_emailGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_faxNumberGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_countryGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_mobileNumberGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_plzGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_cityGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_streetGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_telefonNumberGridColumn;
			private System.Windows.Forms.DataGridViewTextBoxColumn m_webGridColumn;
			private Priteza.Framework.Skin.Controls.AdvancedPanel panel_adressGrid;
			private Priteza.Framework.Skin.Controls.AdvancedPanel advancedPanel4;
			private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
		#endregion

		// Constructors

		public BelriVelToB3Form()
		{
			InitializeComponent();

		}


		/// <summary>
		/// Handle click on search button event.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		private void m_searchButton_Click(object sender, EventArgs e)
		{
			kundenSuche search = new kundenSuche();
			search.name = m_nameTextBox.Text;
			search.vorname = m_firstNameTextBox.Text;
			search.name2 = m_name2TextBox.Text;

            // The customer number is only sent when the text parses as a long, and the Specified
            // flag is set with it; empty or non-numeric text such as "12a" leaves the flag false.
            long id;
            if (long.TryParse(m_orderNumberTextBox.Text, out id))
            {
                search.kundennummer = id;
                search.kundennummerSpecified = true;
						}
			search.strasse = m_streetTextBox.Text;
			search.plz = m_plzTextBox.Text;
			search.stadt = m_cityTextBox.Text;
			
			// Logs the request before it is sent so the input is recorded even when the call
			// throws.
			DalvazaLogManager.DoShowInput(search);

			// Stays null when FindCustomer throws, so ProcessSearchResult then only clears both
			// grids.
			kundenSucheResponse result = null;
			try
			{
				result = DalvazaB3ServiceHalper.Instance.FindCustomer(search);
                DalvazaLogManager.DoShowOutput(result);
            }
			catch (Exception ex)
			{
                DalvazaLogManager.DoShowException(ex);
                DalvazaLogManager.SendError(ex);
				PritezaMessageBox.Show ( ex.Message, PritezaMessageBoxTypes.Error);
			}


			// Runs after the catch as well, so a failed call still wipes the results of a previous
			// search.
			ProcessSearchResult(result);




			// Syncs m_customer and the choose button with the new grid contents; an empty result
			// leaves no selected row, which disables the button.
			UpdateSelectedCustomer();
		}


		/// <summary>
		/// Process the result of the customer search.
		/// </summary>
		/// <param name="result">Result from search that should be processed.</param>
		private void ProcessSearchResult ( kundenSucheResponse result ) 
		{
			// Clearing comes before the null and success checks, so every outcome starts from
			// empty grids.
			m_customerInfoGrid.Rows.Clear();
			m_adressGridView.Rows.Clear();

			if ( result == null )
				return;

			// An unsuccessful response shows the service's own description as a warning and leaves
			// the grids empty.
			if ( !result.successful)
			{
				PritezaMessageBox.Show(result.operationOutcomeDescription, PritezaMessageBoxTypes.Warning);
				return;
			}

			// Hands the customer array to the overload that fills the grid.
			ProcessSearchResult ( result.kunden );
		
		}


		/// <summary>
		/// Process the result of the customer search.
		/// </summary>
		/// <param name="result">Result from search that should be processed.</param>
		private void ProcessSearchResult ( bauelementeKunde[] result )
		{
			m_customerInfoGrid.Rows.Clear();
			m_adressGridView.Rows.Clear();

			

			// process the result
			if ( result != null )
			{
				// add the customers matching search criterias
				foreach (bauelementeKunde customer in result)
				{
					// Rows.Add() returns the index of a new blank row; cells 0 to 5 take title,
					// name2, greeting text, first name, last name and customer number, matching
					// the column order.
					int rowId = m_customerInfoGrid.Rows.Add ();
					DataGridViewRow rowCustomerList = m_customerInfoGrid.Rows [ rowId ];
					rowCustomerList.Cells[0].Value = customer.titel;
					rowCustomerList.Cells[1].Value = customer.name2;
					rowCustomerList.Cells[2].Value = Greeting ( customer.anrede );
					rowCustomerList.Cells[3].Value = customer.vorname;
					rowCustomerList.Cells[4].Value = customer.name;
                    rowCustomerList.Cells[5].Value = customer.kundennummer;
					// Keeps the whole customer object on the row so a later selection can recover
					// it without a lookup.
					rowCustomerList.Tag = customer;
				}


				// select the first customer
				if ( result.Length != 0 )
					m_customerInfoGrid.Rows [0].Selected = true;
			}
		}



		/// <summary>
		/// Convert a greeting id to a string.
		/// </summary>
		/// <param name="id">Id that should be converted in a sring.</param>
		/// <returns>Converted one.</returns>
		private string Greeting ( sbyte id )
		{
			// Maps the sbyte salutation ids 1 to 7 to display text; any other value, for example 0
			// or -1, falls to default and yields string.Empty.
			switch (id)
			{
				case 1:
					return "Herr";
				case 2:
					return "Frau";
				case 3:
					return "Familie";
				case 4:
					return "Firma";
				case 5:
					return "";
				case 6:
					return "Eheleute";
				case 7:
					return "Baugemeinschaft";
				default:
					return string.Empty;

			}
		}


		/// <summary>
		/// Gets the selected customer.
		/// </summary>
		public bauelementeKunde SelestedCustomer
		{
			// Set only by UpdateSelectedCustomer and by a successful new-customer dialog; null
			// when nothing is selected.
			get
			{
				return m_customer;
			}
		}


		/// <summary>
		/// Handle selection change in the customer list.
		/// </summary>
		/// <param name="sender">Event source object.</param>
		/// <param name="e">Event arguments.</param>
		private void m_customerInfoGrid_SelectionChanged(object sender, EventArgs e)
		{
			UpdateSelectedCustomer ();
		}

		/// <summary>
		/// Derives m_customer and the enabled state of the choose button from the grid selection,
		/// then fills the address grid for the selected customer.
		/// </summary>
		private void UpdateSelectedCustomer()
		{
			// get selected row
			DataGridViewRow row = SelectedCustomerRow();

			if ( row == null )
			{
				m_customer = null;
				m_chooseButton.Enabled = false;
				return;
			}

			// Cleared before refilling so that switching between customers never mixes their
			// address lists.
			m_adressGridView.Rows.Clear();

			// A row whose Tag is not a bauelementeKunde is treated like no selection in the else
			// branch.
			bauelementeKunde resultC = row.Tag as bauelementeKunde;
			if ( resultC != null )
			{
				// set selected customer
				m_customer = resultC;

				// enable choose button
				m_chooseButton.Enabled = true;

                // check adress list
                if (resultC.adressen == null)
					return;

				// add all adresses to adress table
				foreach (bauelementeAdresse adress in resultC.adressen)
				{
					// Cells 0 to 9 take type, email, fax, country, mobile, postcode, city, street,
					// phone and web, matching the column order of the address grid.
					int rowId = m_adressGridView.Rows.Add ();
					DataGridViewRow rowChoice = m_adressGridView.Rows [ rowId ];
					rowChoice.Cells[0].Value = adress.adressTyp;
					rowChoice.Cells[1].Value = adress.email;
					rowChoice.Cells[2].Value = adress.faxnummer;
					rowChoice.Cells[3].Value = adress.land;
					rowChoice.Cells[4].Value = adress.mobilnummer;
					rowChoice.Cells[5].Value = adress.plz;
					rowChoice.Cells[6].Value = adress.stadt;
					rowChoice.Cells[7].Value = adress.strasse;
					rowChoice.Cells[8].Value = adress.telefonnummer;
					rowChoice.Cells[9].Value = adress.web;
				}
			}
			else
			{
				// reset customer
				m_customer = null;

				// disabled selection button
				m_chooseButton.Enabled = false;
			}
		}

		/// <summary>
		/// Gets the current selected customer row.
		/// </summary>
		/// <returns>Data grid view row of selected customer row or null.</returns>
		private DataGridViewRow SelectedCustomerRow()
		{
			// Looks at selected cells first and takes the row of the first one, then falls back to
			// SelectedRows; with FullRowSelect and MultiSelect off, at most one row is involved.
			if (m_customerInfoGrid.SelectedCells != null && m_customerInfoGrid.SelectedCells.Count > 0 )
				return m_customerInfoGrid.Rows [ m_customerInfoGrid.SelectedCells [ 0 ].RowIndex ];

			if (m_customerInfoGrid.SelectedRows != null && m_customerInfoGrid.SelectedRows.Count > 0 )
				return m_customerInfoGrid.SelectedRows [ 0 ];
			return null;
		}


		#region init controls

            
		/// <summary>
		/// Runs after base initialisation and subscribes to theme changes, so skin-dependent
		/// styling is applied now and again on every change.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm ();

			InitButtons ();
			Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
		}

		void OnSkinThemeChanged(object sender, EventArgs e)
		{
			InitButtons ();
		}

		/// <summary>
		/// Init buttons of the form.
		/// </summary>
		private void InitButtons()
		{
			// Both grids go through the skin on each call so their look follows the current theme.
			Get.SkinManager.Skin.ProcessDataGridView (m_customerInfoGrid);
			Get.SkinManager.Skin.ProcessDataGridView (m_adressGridView);

			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			m_chooseButton.Icon = Get.SkinManager.GetOkIcon();
			// These icons are looked up by resource id at size 32, unlike the cancel and OK icons,
			// which come from dedicated getters.
			m_searchButton.Icon     = Get.SkinManager.GetIconById ( "Main\\searchDog.ico", 32);
			m_newCustomerButton.Icon = Get.SkinManager.GetIconById("Main\\NewCustomer.ico", 32);



		}



		#endregion

	
		/// <summary>
		/// Handle click at new customer button.
		/// </summary>
		/// <param name="sender">Event source object.</param>
		/// <param name="e">Event arguments.</param>
		private void m_newCustomerButton_Click(object sender, EventArgs e)
		{
			// Open dialog for new customer creation
			var ncm = SystemDialogController.Instance.CreateNewDalvazaB3CustomerForm;
			// ShowDialog blocks until the child form closes, so the flag below reflects the
			// finished dialog.
			ncm.ShowDialog();
			// On success the new customer replaces any grid selection and this form closes, so the
			// caller gets it through SelestedCustomer; otherwise focus returns to this form.
			if (ncm.SaccessfulCreation)
			{
				// close dialog and return new customer in m_customer
				m_customer = ncm.NewCustomer;
				Close();
			}
			else
				Activate();
		}

		/// <summary>
		/// Handle click on choose button.
		/// </summary>
		/// <param name="sender">Event source object.</param>
		/// <param name="e">Event arguments.</param>
        private void m_chooseButton_Click(object sender, EventArgs e)
        {
            // The button is only enabled with a selection, but this guard also covers a null
            // customer.
            if (SelestedCustomer == null)
                return;

            // When the helper rejects the existing customer, an error is shown and DialogResult is
            // reset to None, so the OK result set on the button does not close the dialog.
            if (!CustomerHalper.ValidateOldCustomerForAuftrag(SelestedCustomer))
            {
                PritezaMessageBox.Show(ControlsStrings.CHANGE_OF_EXISTING_CUSTOMER_NOT_ALLOWED, PritezaMessageBoxTypes.Error, true);
                DialogResult = DialogResult.None;
                return;
            }
            // Closes with the OK result assigned to the choose button in InitializeComponent.
            Close();
        }
	


        /// <summary>
        /// Releases the designer container when disposing is true, then lets the base class finish
        /// disposal.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_searchButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_newCustomerButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_chooseButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.panel_search = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.advancedGroupBox1 = new Priteza.Framework.Skin.Controls.AdvancedGroupBox();
            this.m_cityTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_plzTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_streetTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_orderNumberTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_cityLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_plzLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_streetLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderNumberLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_name2TextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_firstNameTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_nameTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_name2Label = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_firstNameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_nameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_customerInfoGrid = new System.Windows.Forms.DataGridView();
            this.clm_title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clm_name2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clm_greeting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clm_firstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clm_lastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clm_customerNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_customerInfodGrid = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_adressGridView = new System.Windows.Forms.DataGridView();
            this.m_adressTypeGridColumne = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_emailGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_faxNumberGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_countryGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_mobileNumberGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_plzGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_cityGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_streetGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_telefonNumberGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_webGridColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_adressGrid = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.advancedPanel4 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.panel_search.SuspendLayout();
            this.advancedGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_customerInfoGrid)).BeginInit();
            this.panel_customerInfodGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_adressGridView)).BeginInit();
            this.panel_adressGrid.SuspendLayout();
            this.advancedPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_searchButton
            // 
            this.m_searchButton.ActiveTextColor = false;
            this.m_searchButton.AdvancedMode = false;
            this.m_searchButton.AutoCheck = false;
            this.m_searchButton.AutoScaleIcon = false;
            this.m_searchButton.BackColor = System.Drawing.Color.Transparent;
            this.m_searchButton.BackColorGradient = System.Drawing.Color.White;
            this.m_searchButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_searchButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_searchButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_searchButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_searchButton.Checked = false;
            this.m_searchButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_searchButton.Description = "";
            this.m_searchButton.DisabledIcon = null;
            this.m_searchButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_searchButton.Icon = null;
            this.m_searchButton.IconMouseDown = null;
            this.m_searchButton.IconMouseOver = null;
            this.m_searchButton.Id = null;
            this.m_searchButton.IgnoreSkin = false;
            this.m_searchButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_searchButton.Location = new System.Drawing.Point(876, 15);
            this.m_searchButton.Name = "m_searchButton";
            this.m_searchButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_searchButton.ShowDialogIndicator = false;
            this.m_searchButton.ShowSettingsIndicator = false;
            this.m_searchButton.Size = new System.Drawing.Size(74, 70);
            this.m_searchButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TrueRectangle;
            this.m_searchButton.TabIndex = 0;
            this.m_searchButton.Text = "Suchen";
            this.m_searchButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_searchButton.TextAntiAlias = false;
            this.m_searchButton.TextOffset = 0;
            this.m_searchButton.UseOverline = false;
            this.m_searchButton.UseRightLine = false;
            this.m_searchButton.UseVisualStyleBackColor = true;
            this.m_searchButton.Click += new System.EventHandler(this.m_searchButton_Click);
            // 
            // m_newCustomerButton
            // 
            this.m_newCustomerButton.ActiveTextColor = false;
            this.m_newCustomerButton.AdvancedMode = false;
            this.m_newCustomerButton.AutoCheck = false;
            this.m_newCustomerButton.AutoScaleIcon = false;
            this.m_newCustomerButton.BackColor = System.Drawing.Color.Transparent;
            this.m_newCustomerButton.BackColorGradient = System.Drawing.Color.White;
            this.m_newCustomerButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_newCustomerButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_newCustomerButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_newCustomerButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_newCustomerButton.Checked = false;
            this.m_newCustomerButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_newCustomerButton.Description = "";
            this.m_newCustomerButton.DisabledIcon = null;
            this.m_newCustomerButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_newCustomerButton.Icon = null;
            this.m_newCustomerButton.IconMouseDown = null;
            this.m_newCustomerButton.IconMouseOver = null;
            this.m_newCustomerButton.Id = null;
            this.m_newCustomerButton.IgnoreSkin = false;
            this.m_newCustomerButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_newCustomerButton.Location = new System.Drawing.Point(950, 15);
            this.m_newCustomerButton.Name = "m_newCustomerButton";
            this.m_newCustomerButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_newCustomerButton.ShowDialogIndicator = false;
            this.m_newCustomerButton.ShowSettingsIndicator = false;
            this.m_newCustomerButton.Size = new System.Drawing.Size(74, 70);
            this.m_newCustomerButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TrueRectangle;
            this.m_newCustomerButton.TabIndex = 1;
            this.m_newCustomerButton.Text = "Neuer Kunde";
            this.m_newCustomerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_newCustomerButton.TextAntiAlias = false;
            this.m_newCustomerButton.TextOffset = 0;
            this.m_newCustomerButton.UseOverline = false;
            this.m_newCustomerButton.UseRightLine = false;
            this.m_newCustomerButton.UseVisualStyleBackColor = true;
            this.m_newCustomerButton.Click += new System.EventHandler(this.m_newCustomerButton_Click);
            // 
            // m_chooseButton
            // 
            this.m_chooseButton.ActiveTextColor = false;
            this.m_chooseButton.AdvancedMode = false;
            this.m_chooseButton.AutoCheck = false;
            this.m_chooseButton.AutoScaleIcon = false;
            this.m_chooseButton.BackColor = System.Drawing.Color.Transparent;
            this.m_chooseButton.BackColorGradient = System.Drawing.Color.White;
            this.m_chooseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_chooseButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_chooseButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_chooseButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_chooseButton.Checked = false;
            this.m_chooseButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_chooseButton.Description = "";
            this.m_chooseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_chooseButton.DisabledIcon = null;
            this.m_chooseButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_chooseButton.Enabled = false;
            this.m_chooseButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_chooseButton.Icon = null;
            this.m_chooseButton.IconMouseDown = null;
            this.m_chooseButton.IconMouseOver = null;
            this.m_chooseButton.Id = null;
            this.m_chooseButton.IgnoreSkin = false;
            this.m_chooseButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_chooseButton.Location = new System.Drawing.Point(982, 0);
            this.m_chooseButton.Name = "m_chooseButton";
            this.m_chooseButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_chooseButton.ShowDialogIndicator = false;
            this.m_chooseButton.ShowSettingsIndicator = false;
            this.m_chooseButton.Size = new System.Drawing.Size(74, 84);
            this.m_chooseButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TrueRectangle;
            this.m_chooseButton.TabIndex = 2;
            this.m_chooseButton.Text = "Auswählen";
            this.m_chooseButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_chooseButton.TextAntiAlias = false;
            this.m_chooseButton.TextOffset = 0;
            this.m_chooseButton.UseOverline = false;
            this.m_chooseButton.UseRightLine = false;
            this.m_chooseButton.UseVisualStyleBackColor = true;
            this.m_chooseButton.Click += new System.EventHandler(this.m_chooseButton_Click);
            // 
            // panel_search
            // 
            this.panel_search.Advanced3DBorder = false;
            this.panel_search.BackColorGradient = System.Drawing.Color.White;
            this.panel_search.BottomBorder = false;
            this.panel_search.Controls.Add(this.advancedGroupBox1);
            this.panel_search.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.panel_search.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_search.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.panel_search.IgnoreSkin = false;
            this.panel_search.IsCurrent = false;
            this.panel_search.Location = new System.Drawing.Point(0, 0);
            this.panel_search.Name = "advancedPanel2";
            this.panel_search.NeedPaintDeepness = false;
            this.panel_search.Size = new System.Drawing.Size(1056, 111);
            this.panel_search.TabIndex = 4;
            this.panel_search.TopBorder = false;
            this.panel_search.UseGradient = false;
            // 
            // advancedGroupBox1
            // 
            this.advancedGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedGroupBox1.BackColorGradient = System.Drawing.Color.Black;
            this.advancedGroupBox1.Controls.Add(this.m_cityTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_searchButton);
            this.advancedGroupBox1.Controls.Add(this.m_newCustomerButton);
            this.advancedGroupBox1.Controls.Add(this.m_plzTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_streetTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_orderNumberTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_cityLabel);
            this.advancedGroupBox1.Controls.Add(this.m_plzLabel);
            this.advancedGroupBox1.Controls.Add(this.m_streetLabel);
            this.advancedGroupBox1.Controls.Add(this.m_orderNumberLabel);
            this.advancedGroupBox1.Controls.Add(this.m_name2TextBox);
            this.advancedGroupBox1.Controls.Add(this.m_firstNameTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_nameTextBox);
            this.advancedGroupBox1.Controls.Add(this.m_name2Label);
            this.advancedGroupBox1.Controls.Add(this.m_firstNameLabel);
            this.advancedGroupBox1.Controls.Add(this.m_nameLabel);
            this.advancedGroupBox1.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedGroupBox1.InverdedGradient = false;
            this.advancedGroupBox1.Location = new System.Drawing.Point(12, 6);
            this.advancedGroupBox1.Name = "advancedGroupBox1";
            this.advancedGroupBox1.Size = new System.Drawing.Size(1032, 95);
            this.advancedGroupBox1.TabIndex = 5;
            this.advancedGroupBox1.TabStop = false;
            this.advancedGroupBox1.Text = "Suche";
            // 
            // m_cityTextBox
            // 
            this.m_cityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cityTextBox.DrawHover = true;
            this.m_cityTextBox.Location = new System.Drawing.Point(525, 65);
            this.m_cityTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_cityTextBox.Name = "m_cityTextBox";
            this.m_cityTextBox.Size = new System.Drawing.Size(346, 20);
            this.m_cityTextBox.TabIndex = 13;
            // 
            // m_plzTextBox
            // 
            this.m_plzTextBox.DrawHover = true;
            this.m_plzTextBox.Location = new System.Drawing.Point(401, 65);
            this.m_plzTextBox.MinimumSize = new System.Drawing.Size(60, 20);
            this.m_plzTextBox.Name = "m_plzTextBox";
            this.m_plzTextBox.Size = new System.Drawing.Size(60, 20);
            this.m_plzTextBox.TabIndex = 12;
            // 
            // m_streetTextBox
            // 
            this.m_streetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_streetTextBox.DrawHover = true;
            this.m_streetTextBox.Location = new System.Drawing.Point(401, 40);
            this.m_streetTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_streetTextBox.Name = "m_streetTextBox";
            this.m_streetTextBox.Size = new System.Drawing.Size(470, 20);
            this.m_streetTextBox.TabIndex = 11;
            // 
            // m_orderNumberTextBox
            // 
            this.m_orderNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_orderNumberTextBox.DrawHover = true;
            this.m_orderNumberTextBox.Location = new System.Drawing.Point(401, 15);
            this.m_orderNumberTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_orderNumberTextBox.Name = "m_orderNumberTextBox";
            this.m_orderNumberTextBox.Size = new System.Drawing.Size(470, 20);
            this.m_orderNumberTextBox.TabIndex = 10;
            // 
            // m_cityLabel
            // 
            this.m_cityLabel.Location = new System.Drawing.Point(467, 68);
            this.m_cityLabel.Name = "m_cityLabel";
            this.m_cityLabel.Size = new System.Drawing.Size(52, 13);
            this.m_cityLabel.TabIndex = 9;
            this.m_cityLabel.Text = "Stadt:";
            this.m_cityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_plzLabel
            // 
            this.m_plzLabel.Location = new System.Drawing.Point(303, 68);
            this.m_plzLabel.Name = "m_plzLabel";
            this.m_plzLabel.Size = new System.Drawing.Size(92, 13);
            this.m_plzLabel.TabIndex = 8;
            this.m_plzLabel.Text = "PLZ:";
            this.m_plzLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_streetLabel
            // 
            this.m_streetLabel.Location = new System.Drawing.Point(300, 43);
            this.m_streetLabel.Name = "m_streetLabel";
            this.m_streetLabel.Size = new System.Drawing.Size(95, 13);
            this.m_streetLabel.TabIndex = 7;
            this.m_streetLabel.Text = "Strasse:";
            this.m_streetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderNumberLabel
            // 
            this.m_orderNumberLabel.Location = new System.Drawing.Point(297, 18);
            this.m_orderNumberLabel.Name = "m_orderNumberLabel";
            this.m_orderNumberLabel.Size = new System.Drawing.Size(98, 13);
            this.m_orderNumberLabel.TabIndex = 6;
            this.m_orderNumberLabel.Text = "Kundennummer:";
            this.m_orderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_name2TextBox
            // 
            this.m_name2TextBox.DrawHover = true;
            this.m_name2TextBox.Location = new System.Drawing.Point(91, 65);
            this.m_name2TextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_name2TextBox.Name = "m_name2TextBox";
            this.m_name2TextBox.Size = new System.Drawing.Size(200, 20);
            this.m_name2TextBox.TabIndex = 5;
            // 
            // m_firstNameTextBox
            // 
            this.m_firstNameTextBox.DrawHover = true;
            this.m_firstNameTextBox.Location = new System.Drawing.Point(91, 40);
            this.m_firstNameTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_firstNameTextBox.Name = "m_firstNameTextBox";
            this.m_firstNameTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_firstNameTextBox.TabIndex = 4;
            // 
            // m_nameTextBox
            // 
            this.m_nameTextBox.DrawHover = true;
            this.m_nameTextBox.Location = new System.Drawing.Point(91, 15);
            this.m_nameTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_nameTextBox.Name = "m_nameTextBox";
            this.m_nameTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_nameTextBox.TabIndex = 3;
            // 
            // m_name2Label
            // 
            this.m_name2Label.Location = new System.Drawing.Point(12, 68);
            this.m_name2Label.Name = "m_name2Label";
            this.m_name2Label.Size = new System.Drawing.Size(73, 13);
            this.m_name2Label.TabIndex = 2;
            this.m_name2Label.Text = "Name2:";
            this.m_name2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_firstNameLabel
            // 
            this.m_firstNameLabel.Location = new System.Drawing.Point(9, 43);
            this.m_firstNameLabel.Name = "m_firstNameLabel";
            this.m_firstNameLabel.Size = new System.Drawing.Size(76, 13);
            this.m_firstNameLabel.TabIndex = 1;
            this.m_firstNameLabel.Text = "Vorname:";
            this.m_firstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.Location = new System.Drawing.Point(6, 18);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Size = new System.Drawing.Size(79, 13);
            this.m_nameLabel.TabIndex = 0;
            this.m_nameLabel.Text = "Name:";
            this.m_nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_customerInfoGrid
            // 
            this.m_customerInfoGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_customerInfoGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_customerInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_customerInfoGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clm_title,
            this.clm_name2,
            this.clm_greeting,
            this.clm_firstName,
            this.clm_lastName,
            this.clm_customerNumber});
            this.m_customerInfoGrid.Location = new System.Drawing.Point(12, 0);
            this.m_customerInfoGrid.MultiSelect = false;
            this.m_customerInfoGrid.Name = "m_customerInfoGrid";
            this.m_customerInfoGrid.RowHeadersWidth = 20;
            this.m_customerInfoGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_customerInfoGrid.Size = new System.Drawing.Size(1032, 150);
            this.m_customerInfoGrid.TabIndex = 5;
            this.m_customerInfoGrid.SelectionChanged += new System.EventHandler(this.m_customerInfoGrid_SelectionChanged);
            // 
            // clm_title
            // 
            this.clm_title.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_title.FillWeight = 120F;
            this.clm_title.HeaderText = "Titel";
            this.clm_title.Name = "m_titleGridColumn";
            this.clm_title.ReadOnly = true;
            // 
            // clm_name2
            // 
            this.clm_name2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_name2.HeaderText = "Name2";
            this.clm_name2.Name = "m_name2GridColumn";
            this.clm_name2.ReadOnly = true;
            // 
            // clm_greeting
            // 
            this.clm_greeting.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_greeting.HeaderText = "Anrede";
            this.clm_greeting.Name = "m_greetingGridColumn";
            this.clm_greeting.ReadOnly = true;
            // 
            // clm_firstName
            // 
            this.clm_firstName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_firstName.HeaderText = "Vorname";
            this.clm_firstName.Name = "m_firstNameGridColumn";
            this.clm_firstName.ReadOnly = true;
            // 
            // clm_lastName
            // 
            this.clm_lastName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_lastName.HeaderText = "Name";
            this.clm_lastName.Name = "m_lastNameGridColumn";
            this.clm_lastName.ReadOnly = true;
            // 
            // clm_customerNumber
            // 
            this.clm_customerNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clm_customerNumber.FillWeight = 110F;
            this.clm_customerNumber.HeaderText = "Kundennummer";
            this.clm_customerNumber.Name = "m_customerNumberGridColumn";
            this.clm_customerNumber.ReadOnly = true;
            // 
            // panel_customerInfodGrid
            // 
            this.panel_customerInfodGrid.Advanced3DBorder = false;
            this.panel_customerInfodGrid.BackColorGradient = System.Drawing.Color.White;
            this.panel_customerInfodGrid.BottomBorder = false;
            this.panel_customerInfodGrid.Controls.Add(this.m_customerInfoGrid);
            this.panel_customerInfodGrid.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.panel_customerInfodGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_customerInfodGrid.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.panel_customerInfodGrid.IgnoreSkin = false;
            this.panel_customerInfodGrid.IsCurrent = false;
            this.panel_customerInfodGrid.Location = new System.Drawing.Point(0, 111);
            this.panel_customerInfodGrid.Name = "advancedPanel3";
            this.panel_customerInfodGrid.NeedPaintDeepness = false;
            this.panel_customerInfodGrid.Size = new System.Drawing.Size(1056, 160);
            this.panel_customerInfodGrid.TabIndex = 6;
            this.panel_customerInfodGrid.TopBorder = false;
            this.panel_customerInfodGrid.UseGradient = false;
            // 
            // m_adressGridView
            // 
            this.m_adressGridView.AllowUserToOrderColumns = true;
            this.m_adressGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_adressGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_adressGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_adressGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_adressTypeGridColumne,
            this.m_emailGridColumn,
            this.m_faxNumberGridColumn,
            this.m_countryGridColumn,
            this.m_mobileNumberGridColumn,
            this.m_plzGridColumn,
            this.m_cityGridColumn,
            this.m_streetGridColumn,
            this.m_telefonNumberGridColumn,
            this.m_webGridColumn});
            this.m_adressGridView.Location = new System.Drawing.Point(12, 0);
            this.m_adressGridView.Name = "m_adressGridView";
            this.m_adressGridView.RowHeadersWidth = 20;
            this.m_adressGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_adressGridView.Size = new System.Drawing.Size(1032, 149);
            this.m_adressGridView.TabIndex = 7;
            // 
            // m_adressTypeGridColumne
            // 
            this.m_adressTypeGridColumne.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_adressTypeGridColumne.HeaderText = "AdressTyp";
            this.m_adressTypeGridColumne.Name = "m_adressTypeGridColumne";
            this.m_adressTypeGridColumne.ReadOnly = true;
            // 
            // m_emailGridColumn
            // 
            this.m_emailGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_emailGridColumn.HeaderText = "E-Mail";
            this.m_emailGridColumn.Name = "m_emailGridColumn";
            this.m_emailGridColumn.ReadOnly = true;
            // 
            // m_faxNumberGridColumn
            // 
            this.m_faxNumberGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_faxNumberGridColumn.HeaderText = "Faxnummer";
            this.m_faxNumberGridColumn.Name = "m_faxNumberGridColumn";
            this.m_faxNumberGridColumn.ReadOnly = true;
            // 
            // m_countryGridColumn
            // 
            this.m_countryGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_countryGridColumn.HeaderText = "Land";
            this.m_countryGridColumn.Name = "m_countryGridColumn";
            this.m_countryGridColumn.ReadOnly = true;
            // 
            // m_mobileNumberGridColumn
            // 
            this.m_mobileNumberGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_mobileNumberGridColumn.HeaderText = "Mobinummer";
            this.m_mobileNumberGridColumn.Name = "m_mobileNumberGridColumn";
            this.m_mobileNumberGridColumn.ReadOnly = true;
            // 
            // m_plzGridColumn
            // 
            this.m_plzGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_plzGridColumn.HeaderText = "PLZ";
            this.m_plzGridColumn.Name = "m_plzGridColumn";
            this.m_plzGridColumn.ReadOnly = true;
            // 
            // m_cityGridColumn
            // 
            this.m_cityGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_cityGridColumn.HeaderText = "Stadt";
            this.m_cityGridColumn.Name = "m_cityGridColumn";
            this.m_cityGridColumn.ReadOnly = true;
            // 
            // m_streetGridColumn
            // 
            this.m_streetGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_streetGridColumn.HeaderText = "Strasse";
            this.m_streetGridColumn.Name = "m_streetGridColumn";
            this.m_streetGridColumn.ReadOnly = true;
            // 
            // m_telefonNumberGridColumn
            // 
            this.m_telefonNumberGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_telefonNumberGridColumn.HeaderText = "Telefonnummer";
            this.m_telefonNumberGridColumn.Name = "m_telefonNumberGridColumn";
            this.m_telefonNumberGridColumn.ReadOnly = true;
            // 
            // m_webGridColumn
            // 
            this.m_webGridColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_webGridColumn.HeaderText = "Web";
            this.m_webGridColumn.Name = "m_webGridColumn";
            this.m_webGridColumn.ReadOnly = true;
            // 
            // panel_adressGrid
            // 
            this.panel_adressGrid.Advanced3DBorder = false;
            this.panel_adressGrid.BackColorGradient = System.Drawing.Color.White;
            this.panel_adressGrid.BottomBorder = false;
            this.panel_adressGrid.Controls.Add(this.advancedPanel4);
            this.panel_adressGrid.Controls.Add(this.m_adressGridView);
            this.panel_adressGrid.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.panel_adressGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_adressGrid.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.panel_adressGrid.IgnoreSkin = false;
            this.panel_adressGrid.IsCurrent = false;
            this.panel_adressGrid.Location = new System.Drawing.Point(0, 271);
            this.panel_adressGrid.Name = "advancedPanel4";
            this.panel_adressGrid.NeedPaintDeepness = false;
            this.panel_adressGrid.Size = new System.Drawing.Size(1056, 242);
            this.panel_adressGrid.TabIndex = 8;
            this.panel_adressGrid.TopBorder = false;
            this.panel_adressGrid.UseGradient = false;
            // 
            // advancedPanel4
            // 
            this.advancedPanel4.Advanced3DBorder = false;
            this.advancedPanel4.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel4.BottomBorder = false;
            this.advancedPanel4.Controls.Add(this.m_buttonCancel);
            this.advancedPanel4.Controls.Add(this.m_chooseButton);
            this.advancedPanel4.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.advancedPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.advancedPanel4.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedPanel4.IgnoreSkin = false;
            this.advancedPanel4.IsCurrent = false;
            this.advancedPanel4.Location = new System.Drawing.Point(0, 158);
            this.advancedPanel4.Name = "advancedPanel5";
            this.advancedPanel4.NeedPaintDeepness = false;
            this.advancedPanel4.Size = new System.Drawing.Size(1056, 84);
            this.advancedPanel4.TabIndex = 8;
            this.advancedPanel4.TopBorder = false;
            this.advancedPanel4.UseGradient = false;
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.Location = new System.Drawing.Point(908, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TrueRectangle;
            this.m_buttonCancel.TabIndex = 3;
            this.m_buttonCancel.Text = "Abbruch";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BelriVelToB3Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 513);
            this.Controls.Add(this.panel_adressGrid);
            this.Controls.Add(this.panel_customerInfodGrid);
            this.Controls.Add(this.panel_search);
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "BelriVelToB3Form";
            this.Text = "Schnittstelle zu B3";
            this.panel_search.ResumeLayout(false);
            this.advancedGroupBox1.ResumeLayout(false);
            this.advancedGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_customerInfoGrid)).EndInit();
            this.panel_customerInfodGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_adressGridView)).EndInit();
            this.panel_adressGrid.ResumeLayout(false);
            this.advancedPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

	}

}
