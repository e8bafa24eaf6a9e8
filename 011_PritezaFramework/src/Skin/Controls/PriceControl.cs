/*
 * Edits a price as an amount plus a currency symbol. A numeric box holds the amount and a
 * read-only text box shows the symbol; a drop-down button opens a menu of all currency symbols,
 * and choosing one writes it into the text box. SetPrice pushes a Price into the child controls
 * and GetPrice builds one back from them. An empty numeric box stands for no price on the way out,
 * and NaN stands for empty on the way in. InitializeComponent must run before the other
 * constructor steps, since they all use the child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Details;
using Priteza.Framework.UI;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace Priteza.Framework.Skin.Controls
{
	public class PriceControl : UserControl
	{
		private System.Windows.Forms.TextBox m_textBoxCurrency;	// <- Windows Form designer: null warning, sigh...
		private AdvancedButton m_button;	// <- Windows Form designer: null warning, sigh...
		private ContextMenu m_contextMenuCurrency;	// <- Windows Form designer: null warning, sigh...
		private NumericUpDownEx m_numericUpDown;	// <- Windows Form designer: null warning, sigh...
		private ContextMenuFunctionality m_contextMenuFunctionality;	// <- Windows Form designer: null warning, sigh...
		private System.ComponentModel.Container components;	// <- Windows Form designer: null warning, sigh...
		/// <summary>
		/// Starts as NaN, the control's marker for no amount.
		/// </summary>
		private Price m_price = new Price(Double.NaN, Currency.Default);


		public PriceControl()
		{
			InitializeComponent();
			InitializeContextMenu();
			SetBorderStyle(BorderStyle.FixedSingle);
			SetBackgroundColor();
			InitializeButton();
			// Leaves the amount box empty and editable and the symbol blank.
			Clear();
		}

		private Price Price
		{
			get
			{
				return m_price;
			}
			set
			{
				m_price = value;
			}
		}

		private void InitializeButton()
		{
			m_button.Icon= Get.SkinManager.GetIconById("Main\\comboDown.ico", 16);
		}


		#region public functions
		public void Clear()
		{
			m_numericUpDown.ReadOnly= false;
			m_textBoxCurrency.Text = "";
			m_numericUpDown.Empty = true;
		}

		public Price GetPrice()
		{
			// An empty amount box yields Price.Empty whatever symbol is shown.
			if(m_numericUpDown.Empty)
			{
				Price = Price.Empty;
			}
			else
			{
				// The symbol text is read back through Currency.FromSymbol, and the result is also
				// kept in m_price.
				Price= new Price((double)m_numericUpDown.Value, Currency.FromSymbol(m_textBoxCurrency.Text));
			}
			return Price;
		}

		public static Currency DefaultCurrency
		{
			get
			{
				try
				{
					// Any exception while reading the settings falls back to Currency.Default.
					return   Get.PritezaSettings.CurrentUserSettings.CurrentCurrency;
				}
				catch
				{
					return Currency.Default;
				}
			}
		}
		
		


		public void SetPrice(Price price)
		{
			m_numericUpDown.ReadOnly= false;
			if(price == null)
			{
				// A null price becomes NaN in the default currency, so it ends up shown as an
				// empty amount, just like a NaN price.
				price = new Price(double.NaN, DefaultCurrency);
			}

			if(double.IsNaN(price.Value))
			{
				price = new Price(double.NaN, DefaultCurrency);
				SetEmpty();
			}

			if(Currency.IsUnknown(price.Currency))
			{
				InitializeControlCurrency();
			}
			m_price= price;
			UpdateControlValue();
		}
		#endregion public functions

		#region private functions

		private void InitializeControlCurrency()
		{
			m_textBoxCurrency.Text= "";
		}

		private void SetEmpty()
		{
			m_numericUpDown.Empty= true;
		}

		private void UpdateControlValue()
		{
			m_textBoxCurrency.Text = Price.Currency.Symbol;
			// Returns before assigning Value, because casting NaN to decimal throws.
			if(double.IsNaN(Price.Value))
			{
				m_numericUpDown.Empty= true;
				return;
			}
			m_numericUpDown.Value= (decimal)Price.Value;
		}

		private void SetBackgroundColor()
		{
			// A read-only TextBox would otherwise take the grey read-only back colour; copying the
			// amount box's colour makes both halves look alike.
			m_textBoxCurrency.BackColor= m_numericUpDown.BackColor;
			m_textBoxCurrency.ForeColor= Color.Black;
		}

		#endregion private functions

		public void SetBorderStyle(BorderStyle borderStyle)
		{
			m_numericUpDown.BorderStyle= m_textBoxCurrency.BorderStyle= borderStyle;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeContextMenu()
		{
			m_contextMenuFunctionality = new ContextMenuFunctionality();
			m_contextMenuCurrency= new System.Windows.Forms.ContextMenu();
			// One menu item per currency, named after its symbol; clicking any of them runs
			// OnCarrencyClick.
			foreach(Currency currency in Currency.GetCurrencies())
			{
				AdvancedMenuItem item = new AdvancedMenuItem(currency.Symbol, new EventHandler(OnCarrencyClick));
				item.AccessibleDescription = "PriceControl";
				item.Name= "carrencyMenuItem_" + currency.Symbol;
				m_contextMenuCurrency.MenuItems.Add(item);
			}
			
			m_contextMenuFunctionality.AddContextMenu(m_contextMenuCurrency);
			// Reading Handle creates the control's window handle if it does not exist yet.
			m_contextMenuFunctionality.Init(this.Handle);
		}

		private void InitializeComponent()
		{
			m_textBoxCurrency = new System.Windows.Forms.TextBox();
			m_button = new AdvancedButton();
			m_numericUpDown = new NumericUpDownEx();
			this.SuspendLayout();
			// 
			// m_textBoxCurrency
			// 
			this.m_textBoxCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxCurrency.Location = new System.Drawing.Point(134, 0);
			this.m_textBoxCurrency.Name = "m_textBoxCurrency";
			this.m_textBoxCurrency.ReadOnly = true;
			this.m_textBoxCurrency.Size = new System.Drawing.Size(34, 20);
			this.m_textBoxCurrency.TabIndex = 1;
			this.m_textBoxCurrency.Text = "";
			this.m_textBoxCurrency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// m_button
			// 
			this.m_button.AdvancedMode = false;
			this.m_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_button.AutoCheck = false;
			this.m_button.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_button.BackColorGradient = System.Drawing.Color.White;
			this.m_button.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_button.Checked = false;
			this.m_button.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_button.Description = "";
			this.m_button.DisabledIcon = null;
			this.m_button.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_button.Icon = null;
			this.m_button.Location = new System.Drawing.Point(168, 0);
			this.m_button.Name = "m_button";
			this.m_button.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_button.ShowDialogIndicator = false;
			this.m_button.ShowSettingsIndicator = false;
			this.m_button.Size = new System.Drawing.Size(20, 20);
			this.m_button.TabIndex = 2;
			this.m_button.TextOffset = 0;
			this.m_button.MouseDown += new MouseEventHandler(m_button_MouseDown);
			// 
			// m_numericUpDown
			// 
			this.m_numericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))));
			this.m_numericUpDown.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDown.DecimalPlaces = 2;
			this.m_numericUpDown.Empty = false;
			this.m_numericUpDown.Increment = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   65536});
			this.m_numericUpDown.ListIncrement = new System.Decimal[] {
																		  new System.Decimal(new int[] {
																										   1,
																										   0,
																										   0,
																										   65536}),
																		  new System.Decimal(new int[] {
																										   5,
																										   0,
																										   0,
																										   65536}),
																		  new System.Decimal(new int[] {
																										   1,
																										   0,
																										   0,
																										   0}),
																		  new System.Decimal(new int[] {
																										   5,
																										   0,
																										   0,
																										   0}),
																		  new System.Decimal(new int[] {
																										   10,
																										   0,
																										   0,
																										   0}),
																		  new System.Decimal(new int[] {
																										   50,
																										   0,
																										   0,
																										   0}),
																		  new System.Decimal(new int[] {
																										   100,
																										   0,
																										   0,
																										   0})};
			this.m_numericUpDown.Location = new System.Drawing.Point(0, 0);
			this.m_numericUpDown.Maximum = new System.Decimal(new int[] {
																			1000000000,
																			0,
																			0,
																			0});
			this.m_numericUpDown.Minimum = new System.Decimal(new int[] {
																			0,
																			0,
																			0,
																			0});
			this.m_numericUpDown.Name = "m_numericUpDown";
			this.m_numericUpDown.QuickMode = false;
			this.m_numericUpDown.ReadOnly = false;
			this.m_numericUpDown.Size = new System.Drawing.Size(133, 20);
			this.m_numericUpDown.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDown.TabIndex = 0;
			this.m_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDown.UseUnitsFromSettings = false;
			this.m_numericUpDown.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.m_numericUpDown.VisibleButtons = false;
			this.m_numericUpDown.VisibleIncrementButton = true;
			this.m_numericUpDown.VisibleUnit = false;
			// 
			// PriceControl
			// 
			this.Controls.Add(this.m_numericUpDown);
			this.Controls.Add(this.m_button);
			this.Controls.Add(this.m_textBoxCurrency);
			this.Name = "PriceControl";
			this.Size = new System.Drawing.Size(188, 20);
			this.ResumeLayout(false);

		}

		private void OnCarrencyClick(object sender, System.EventArgs e)
		{
			// Copies the clicked item's text, which is the currency symbol, into the symbol box.
			m_textBoxCurrency.Text = ((MenuItem)sender).Text;
		}

		private void m_button_MouseDown(object sender, MouseEventArgs e)
		{
			// The point is relative to the button: with the designer layout it is (134 - 168, 20)
			// = (-34, 20), so the menu opens under the left edge of the symbol box.
			Point p= new Point(m_textBoxCurrency.Left - m_button.Left , m_textBoxCurrency.Bottom);
			m_contextMenuCurrency.Show(m_button, p);
		}

	}
}
