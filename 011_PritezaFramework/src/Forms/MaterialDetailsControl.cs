/*
 * A material record is shown and edited across three panels of text boxes, numeric spinners and a
 * price control. SetMaterialDetails goes through the ResultDetails setter, which stores the record
 * and calls SetData to fill the fields. GetMaterialDetails copies the fields back into that same
 * stored object and returns it, so the caller's instance is changed in place. On each resize the
 * panels are placed side by side or wrapped below. SetAngleForm is a dialog around a single angle
 * spinner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;

using Form = System.Windows.Forms.Form;
using Control = System.Windows.Forms.Control;
using Priteza.Datamodel.Details;
using Priteza.Datamodel;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
	public class MaterialDetailsControl : UserControl
	{
		#region Private Members

		private System.ComponentModel.Container components = null;
		
		private System.Windows.Forms.Label m_labelName;
		private AdvancedTextBox m_textBoxName;
		private System.Windows.Forms.Label m_labelSeries;
		private AdvancedTextBox m_textBoxSeries;
		private AdvancedTextBox m_textBoxManufacturer;
		private System.Windows.Forms.Label m_labelManufacturer;
		private Panel m_panel1;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownHeight;
		private Priteza.Framework.Skin.Controls.PriceControl m_priceControl;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownReflection;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownWidth;
		private System.Windows.Forms.Label m_labelSize;
		private System.Windows.Forms.Label m_labelReflection;
		private System.Windows.Forms.Label m_labelPrice;
		private AdvancedTextBox m_textBoxOrderNumber;
		private System.Windows.Forms.Label m_labelOrderNumber;
		private AdvancedTextBox m_textBoxDescription;
		private System.Windows.Forms.Label m_labelDescription;
		private Panel m_panel2;
		private Panel m_panel3;

		private const int Spacing				= 4;
		private const int VerticalSpacing		= 4;

		private MaterialDetails m_resultDetails;
		
		#endregion
		
		/// <summary>
		/// Constructor
		/// </summary>
		public MaterialDetailsControl()
		{
			// The transparent-background style must be enabled before BackColor is set to
			// Transparent below, or WinForms rejects the transparent colour.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();
			InitializeCustomComponent();
			

			BackColor = Color.Transparent;

			// The field is assigned directly, so SetData does not run and the designer defaults
			// stay visible until SetMaterialDetails is called.
			m_resultDetails = new MaterialDetails();
		}
		
		#region Public Properties

		/// <summary>
		/// The setter refuses null, and every assignment refreshes all fields through SetData.
		/// </summary>
		private MaterialDetails ResultDetails
		{
			get
			{
				return m_resultDetails;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("MaterialDetails can't be null!");
				}
				m_resultDetails = value;

				SetData();
			}
		}

		public void SetMaterialDetails(MaterialDetails details)
		{
			ResultDetails = details;
		}

		public MaterialDetails GetMaterialDetails()
		{	
			ResultDetails.Description = m_textBoxDescription.Text;
			ResultDetails.Manufacturer = m_textBoxManufacturer.Text;
            ResultDetails.Name = m_textBoxName.Text;			
            // An empty spinner is stored as 0, but SetData shows the spinner empty only for -1, so
            // reloading the result shows 0.
            if(!m_numericUpDownReflection.Empty){
                // The int cast truncates the spinner's two decimal places, so 12.75 is stored as
                // 12.
                ResultDetails.Reflection = (int)m_numericUpDownReflection.Value;
            } else{
                ResultDetails.Reflection = 0;
            }
			ResultDetails.Series = m_textBoxSeries.Text;
			// Size is kept only when both spinners hold values; for example, width 120 with an
			// empty height gives SizeF.Empty.
			if (m_numericUpDownWidth.Empty || m_numericUpDownHeight.Empty)
			{
				ResultDetails.Size = SizeF.Empty;
			}
			else
			{
				ResultDetails.Size = new SizeF((float)m_numericUpDownWidth.Value,
					(float)m_numericUpDownHeight.Value);
			}			
			ResultDetails.Price = m_priceControl.GetPrice();
			ResultDetails.OrderNumber = m_textBoxOrderNumber.Text;
			
			return ResultDetails;
		}

		#endregion
		
		#region Public Event Types
		public delegate void ButtonSaveClickedHandler();
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Clean up any resources being used.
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
		
		private void InitializeCustomComponent()	
		{
		}

		public void Clear()
		{
			m_textBoxDescription.Text = m_textBoxManufacturer.Text = m_textBoxName.Text = m_textBoxOrderNumber.Text =
				m_textBoxSeries.Text = "";
			
			m_numericUpDownReflection.Empty = m_numericUpDownWidth.Empty = m_numericUpDownHeight.Empty = true;
			m_priceControl.Clear();
			// The fresh object goes through the setter, so SetData refills the fields just cleared
			// with its values.
			ResultDetails = new MaterialDetails();
		}


		public string MaterialName
		{
			get
			{
				return m_textBoxName.Text;
			}
			set
			{
				m_textBoxName.Text = value;
			}
		}
		#endregion

		/// <summary>
		/// Panel2 is placed before panel3 because panel3's test uses panel2.Right. At Width 820,
		/// 268+4+272=544 fits, so panel2 sits at x=272. Then 544+4+268=816 fits, so panel3 sits at
		/// x=548. At Width 600, panel3 wraps to x=0, y=71+4=75.
		/// </summary>
		private void SetHeightOfPanels()
		{
			if (Width >= (m_panel1.Right + Spacing + m_panel2.Width))
			{
				m_panel2.Location = new Point(m_panel1.Right + Spacing, m_panel1.Top);
			}
			else 
			{
				m_panel2.Location = new Point(m_panel1.Left, m_panel1.Bottom + Spacing);
			}			
			if (Width >= (m_panel2.Right + Spacing + m_panel3.Width))
			{
				m_panel3.Location = new Point(m_panel2.Right + Spacing, m_panel2.Top);
			}
			else 
			{
				m_panel3.Location = new Point(m_panel1.Left, m_panel2.Bottom + Spacing);
			}
		}
		
		private void SetData() 
		{
			m_textBoxDescription.Text = ResultDetails.Description;
			m_textBoxManufacturer.Text = ResultDetails.Manufacturer;
			m_textBoxName.Text = ResultDetails.Name;
			m_textBoxSeries.Text = ResultDetails.Series;
			// SizeF.IsEmpty holds only when width and height are both 0, and then both spinners
			// are shown empty.
			if (ResultDetails.Size.IsEmpty)
			{
				m_numericUpDownHeight.Empty = m_numericUpDownWidth.Empty = true;
			}
			else 
			{
				m_numericUpDownHeight.Value = (decimal)ResultDetails.Size.Height;
				m_numericUpDownWidth.Value = (decimal)ResultDetails.Size.Width;
			}
			m_priceControl.SetPrice(ResultDetails.Price);
            // A reflection of -1 marks an unset value.
            if (ResultDetails.Reflection == -1)
            {
                m_numericUpDownReflection.Empty = true;
            }
            else
            {
                m_numericUpDownReflection.Value = (decimal)ResultDetails.Reflection;
            }
			m_textBoxOrderNumber.Text = ResultDetails.OrderNumber;
		}
		
		/// <summary>
		/// This handler is wired to Resize in InitializeComponent.
		/// </summary>
		private void OnResize(object sender, EventArgs e)
		{
			SetHeightOfPanels();
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.m_panel1 = new System.Windows.Forms.Panel();
            this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxSeries = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxManufacturer = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_labelSeries = new System.Windows.Forms.Label();
            this.m_labelManufacturer = new System.Windows.Forms.Label();
            this.m_panel2 = new System.Windows.Forms.Panel();
            this.m_numericUpDownHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_priceControl = new Priteza.Framework.Skin.Controls.PriceControl();
            this.m_numericUpDownReflection = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericUpDownWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelPrice = new System.Windows.Forms.Label();
            this.m_labelReflection = new System.Windows.Forms.Label();
            this.m_labelSize = new System.Windows.Forms.Label();
            this.m_panel3 = new System.Windows.Forms.Panel();
            this.m_textBoxOrderNumber = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelOrderNumber = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_panel1.SuspendLayout();
            this.m_panel2.SuspendLayout();
            this.m_panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel1
            // 
            this.m_panel1.Controls.Add(this.m_textBoxName);
            this.m_panel1.Controls.Add(this.m_textBoxSeries);
            this.m_panel1.Controls.Add(this.m_textBoxManufacturer);
            this.m_panel1.Controls.Add(this.m_labelName);
            this.m_panel1.Controls.Add(this.m_labelSeries);
            this.m_panel1.Controls.Add(this.m_labelManufacturer);
            this.m_panel1.Location = new System.Drawing.Point(0, 3);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new System.Drawing.Size(268, 68);
            this.m_panel1.TabIndex = 31;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.BackColor = System.Drawing.Color.White;
            this.m_textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxName.Location = new System.Drawing.Point(99, 0);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.ReadOnly = true;
            this.m_textBoxName.Size = new System.Drawing.Size(167, 20);
            this.m_textBoxName.TabIndex = 24;
            // 
            // m_textBoxSeries
            // 
            this.m_textBoxSeries.BackColor = System.Drawing.Color.White;
            this.m_textBoxSeries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxSeries.Location = new System.Drawing.Point(99, 48);
            this.m_textBoxSeries.Name = "m_textBoxSeries";
            this.m_textBoxSeries.ReadOnly = true;
            this.m_textBoxSeries.Size = new System.Drawing.Size(167, 20);
            this.m_textBoxSeries.TabIndex = 26;
            // 
            // m_textBoxManufacturer
            // 
            this.m_textBoxManufacturer.BackColor = System.Drawing.Color.White;
            this.m_textBoxManufacturer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxManufacturer.Location = new System.Drawing.Point(99, 24);
            this.m_textBoxManufacturer.Name = "m_textBoxManufacturer";
            this.m_textBoxManufacturer.ReadOnly = true;
            this.m_textBoxManufacturer.Size = new System.Drawing.Size(167, 20);
            this.m_textBoxManufacturer.TabIndex = 25;
            // 
            // m_labelName
            // 
            this.m_labelName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelName.Location = new System.Drawing.Point(0, 0);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(93, 20);
            this.m_labelName.TabIndex = 29;
            this.m_labelName.Text = "Name";
            this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelSeries
            // 
            this.m_labelSeries.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSeries.Location = new System.Drawing.Point(0, 48);
            this.m_labelSeries.Name = "m_labelSeries";
            this.m_labelSeries.Size = new System.Drawing.Size(93, 20);
            this.m_labelSeries.TabIndex = 28;
            this.m_labelSeries.Text = "Series";
            this.m_labelSeries.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelManufacturer
            // 
            this.m_labelManufacturer.BackColor = System.Drawing.Color.Transparent;
            this.m_labelManufacturer.Location = new System.Drawing.Point(0, 24);
            this.m_labelManufacturer.Name = "m_labelManufacturer";
            this.m_labelManufacturer.Size = new System.Drawing.Size(93, 20);
            this.m_labelManufacturer.TabIndex = 27;
            this.m_labelManufacturer.Text = "Manufacturer";
            this.m_labelManufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panel2
            // 
            this.m_panel2.Controls.Add(this.m_numericUpDownHeight);
            this.m_panel2.Controls.Add(this.m_priceControl);
            this.m_panel2.Controls.Add(this.m_numericUpDownReflection);
            this.m_panel2.Controls.Add(this.m_numericUpDownWidth);
            this.m_panel2.Controls.Add(this.m_labelPrice);
            this.m_panel2.Controls.Add(this.m_labelReflection);
            this.m_panel2.Controls.Add(this.m_labelSize);
            this.m_panel2.Location = new System.Drawing.Point(272, 3);
            this.m_panel2.Name = "m_panel2";
            this.m_panel2.Size = new System.Drawing.Size(272, 68);
            this.m_panel2.TabIndex = 32;
            // 
            // m_numericUpDownHeight
            // 
            this.m_numericUpDownHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownHeight.DecimalPlaces = 1;
            this.m_numericUpDownHeight.Empty = false;
            this.m_numericUpDownHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
                1,
                0,
                0,
                65536}),
        new decimal(new int[] {
                5,
                0,
                0,
                65536}),
        new decimal(new int[] {
                1,
                0,
                0,
                0}),
        new decimal(new int[] {
                5,
                0,
                0,
                0}),
        new decimal(new int[] {
                10,
                0,
                0,
                0}),
        new decimal(new int[] {
                50,
                0,
                0,
                0}),
        new decimal(new int[] {
                100,
                0,
                0,
                0})};
            this.m_numericUpDownHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownHeight.Location = new System.Drawing.Point(180, 0);
            this.m_numericUpDownHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericUpDownHeight.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericUpDownHeight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownHeight.Name = "m_numericUpDownHeight";
            this.m_numericUpDownHeight.QuickMode = false;
            this.m_numericUpDownHeight.ReadOnly = false;
            this.m_numericUpDownHeight.Size = new System.Drawing.Size(88, 20);
            this.m_numericUpDownHeight.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericUpDownHeight.TabIndex = 27;
            this.m_numericUpDownHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownHeight.UnitID = Unit.UnitID.none;
            this.m_numericUpDownHeight.UseUnitsFromSettings = true;
            this.m_numericUpDownHeight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownHeight.VisibleButtons = true;
            this.m_numericUpDownHeight.VisibleIncrementButton = false;
            this.m_numericUpDownHeight.VisibleUnit = true;
            // 
            // m_priceControl
            // 
            this.m_priceControl.Location = new System.Drawing.Point(84, 24);
            this.m_priceControl.Name = "m_priceControl";
            this.m_priceControl.Size = new System.Drawing.Size(184, 20);
            this.m_priceControl.TabIndex = 28;
            // 
            // m_numericUpDownReflection
            // 
            this.m_numericUpDownReflection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownReflection.DecimalPlaces = 2;
            this.m_numericUpDownReflection.Empty = false;
            this.m_numericUpDownReflection.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownReflection.ListIncrement = new decimal[] {
        new decimal(new int[] {
                1,
                0,
                0,
                65536}),
        new decimal(new int[] {
                5,
                0,
                0,
                65536}),
        new decimal(new int[] {
                1,
                0,
                0,
                0}),
        new decimal(new int[] {
                5,
                0,
                0,
                0}),
        new decimal(new int[] {
                10,
                0,
                0,
                0}),
        new decimal(new int[] {
                50,
                0,
                0,
                0}),
        new decimal(new int[] {
                100,
                0,
                0,
                0})};
            this.m_numericUpDownReflection.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownReflection.Location = new System.Drawing.Point(84, 48);
            this.m_numericUpDownReflection.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericUpDownReflection.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericUpDownReflection.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericUpDownReflection.Name = "m_numericUpDownReflection";
            this.m_numericUpDownReflection.QuickMode = false;
            this.m_numericUpDownReflection.ReadOnly = false;
            this.m_numericUpDownReflection.Size = new System.Drawing.Size(88, 20);
            this.m_numericUpDownReflection.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericUpDownReflection.TabIndex = 29;
            this.m_numericUpDownReflection.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownReflection.UnitID = Unit.UnitID.mm;
            this.m_numericUpDownReflection.UseUnitsFromSettings = false;
            this.m_numericUpDownReflection.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericUpDownReflection.VisibleButtons = true;
            this.m_numericUpDownReflection.VisibleIncrementButton = false;
            this.m_numericUpDownReflection.VisibleUnit = false;
            // 
            // m_numericUpDownWidth
            // 
            this.m_numericUpDownWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownWidth.DecimalPlaces = 1;
            this.m_numericUpDownWidth.Empty = false;
            this.m_numericUpDownWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownWidth.ListIncrement = new decimal[] {
        new decimal(new int[] {
                1,
                0,
                0,
                65536}),
        new decimal(new int[] {
                5,
                0,
                0,
                65536}),
        new decimal(new int[] {
                1,
                0,
                0,
                0}),
        new decimal(new int[] {
                5,
                0,
                0,
                0}),
        new decimal(new int[] {
                10,
                0,
                0,
                0}),
        new decimal(new int[] {
                50,
                0,
                0,
                0}),
        new decimal(new int[] {
                100,
                0,
                0,
                0})};
            this.m_numericUpDownWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownWidth.Location = new System.Drawing.Point(84, 0);
            this.m_numericUpDownWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericUpDownWidth.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericUpDownWidth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownWidth.Name = "m_numericUpDownWidth";
            this.m_numericUpDownWidth.QuickMode = false;
            this.m_numericUpDownWidth.ReadOnly = false;
            this.m_numericUpDownWidth.Size = new System.Drawing.Size(88, 20);
            this.m_numericUpDownWidth.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericUpDownWidth.TabIndex = 26;
            this.m_numericUpDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownWidth.UnitID = Unit.UnitID.none;
            this.m_numericUpDownWidth.UseUnitsFromSettings = true;
            this.m_numericUpDownWidth.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownWidth.VisibleButtons = true;
            this.m_numericUpDownWidth.VisibleIncrementButton = false;
            this.m_numericUpDownWidth.VisibleUnit = true;
            // 
            // m_labelSize
            // 
            this.m_labelSize.Location = new System.Drawing.Point(0, 0);
            this.m_labelSize.Name = "m_labelSize";
            this.m_labelSize.Size = new System.Drawing.Size(80, 20);
            this.m_labelSize.TabIndex = 30;
            this.m_labelSize.Text = "Size";
            this.m_labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelReflection
            // 
            this.m_labelReflection.Location = new System.Drawing.Point(0, 48);
            this.m_labelReflection.Name = "m_labelReflection";
            this.m_labelReflection.Size = new System.Drawing.Size(80, 20);
            this.m_labelReflection.TabIndex = 31;
            this.m_labelReflection.Text = "Reflection";
            this.m_labelReflection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelPrice
            // 
            this.m_labelPrice.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPrice.Location = new System.Drawing.Point(0, 24);
            this.m_labelPrice.Name = "m_labelPrice";
            this.m_labelPrice.Size = new System.Drawing.Size(80, 20);
            this.m_labelPrice.TabIndex = 32;
            this.m_labelPrice.Text = "Price";
            this.m_labelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panel3
            // 
            this.m_panel3.Controls.Add(this.m_textBoxOrderNumber);
            this.m_panel3.Controls.Add(this.m_labelOrderNumber);
            this.m_panel3.Controls.Add(this.m_labelDescription);
            this.m_panel3.Controls.Add(this.m_textBoxDescription);
            this.m_panel3.Location = new System.Drawing.Point(552, 3);
            this.m_panel3.Name = "m_panel3";
            this.m_panel3.Size = new System.Drawing.Size(268, 68);
            this.m_panel3.TabIndex = 33;
            // 
            // m_textBoxOrderNumber
            // 
            this.m_textBoxOrderNumber.BackColor = System.Drawing.Color.White;
            this.m_textBoxOrderNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxOrderNumber.Location = new System.Drawing.Point(84, 0);
            this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
            this.m_textBoxOrderNumber.ReadOnly = true;
            this.m_textBoxOrderNumber.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxOrderNumber.TabIndex = 31;
            // 
            // m_labelOrderNumber
            // 
            this.m_labelOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.m_labelOrderNumber.Location = new System.Drawing.Point(0, 0);
            this.m_labelOrderNumber.Name = "m_labelOrderNumber";
            this.m_labelOrderNumber.Size = new System.Drawing.Size(80, 20);
            this.m_labelOrderNumber.TabIndex = 34;
            this.m_labelOrderNumber.Text = "Order number";
            this.m_labelOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_labelDescription.Location = new System.Drawing.Point(0, 24);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(80, 20);
            this.m_labelDescription.TabIndex = 33;
            this.m_labelDescription.Text = "Description";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.BackColor = System.Drawing.Color.White;
            this.m_textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxDescription.Location = new System.Drawing.Point(84, 24);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.ReadOnly = true;
            this.m_textBoxDescription.Size = new System.Drawing.Size(184, 42);
            this.m_textBoxDescription.TabIndex = 32;
            // 
            // MaterialDetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panel3);
            this.Controls.Add(this.m_panel2);
            this.Controls.Add(this.m_panel1);
            this.Name = "MaterialDetailsControl";
            this.Size = new System.Drawing.Size(820, 74);
            this.Resize += new System.EventHandler(this.OnResize);
            this.m_panel1.ResumeLayout(false);
            this.m_panel1.PerformLayout();
            this.m_panel2.ResumeLayout(false);
            this.m_panel3.ResumeLayout(false);
            this.m_panel3.PerformLayout();
            this.ResumeLayout(false);

		}

        #endregion             
    }

    /// <summary>
    /// The spinner's range is -360 to 360 with one decimal place; the sign bit in the Minimum
    /// decimal flags makes that bound negative.
    /// </summary>
    public class SetAngleForm : StandardDialog
    {
        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericAngle;
        private System.Windows.Forms.Label m_labelAngle;

        public SetAngleForm() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// The angle is reset to 0 on every load, so a value set through Angle before the dialog is
        /// shown is overwritten.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Angle = 0;
        }


        /// <summary>
        /// Angle reads and writes the spinner directly, with no conversion.
        /// </summary>
        public decimal Angle
        {
            get
            {
                return m_numericAngle.Value;
            }
            set
            {
                m_numericAngle.Value = value;
            }
            
        }
        

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_numericAngle = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelAngle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_numericAngle
            // 
            this.m_numericAngle.BackColor = System.Drawing.Color.White;
            this.m_numericAngle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericAngle.DecimalPlaces = 1;
            this.m_numericAngle.Empty = false;
            this.m_numericAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericAngle.ListIncrement = new decimal[] {
        new decimal(new int[] {
                1,
                0,
                0,
                0}),
        new decimal(new int[] {
                5,
                0,
                0,
                0}),
        new decimal(new int[] {
                10,
                0,
                0,
                0}),
        new decimal(new int[] {
                30,
                0,
                0,
                0}),
        new decimal(new int[] {
                45,
                0,
                0,
                0}),
        new decimal(new int[] {
                90,
                0,
                0,
                0})};
            this.m_numericAngle.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericAngle.Location = new System.Drawing.Point(95, 32);
            this.m_numericAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.m_numericAngle.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.m_numericAngle.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericAngle.Name = "m_numericAngle";
            this.m_numericAngle.QuickMode = false;
            this.m_numericAngle.ReadOnly = false;
            this.m_numericAngle.Size = new System.Drawing.Size(118, 21);
            this.m_numericAngle.SizeButtons = new System.Drawing.Size(20, 19);
            this.m_numericAngle.TabIndex = 0;
            this.m_numericAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericAngle.UnitID = Unit.UnitID.mm;
            this.m_numericAngle.UseUnitsFromSettings = false;
            this.m_numericAngle.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericAngle.VisibleButtons = true;
            this.m_numericAngle.VisibleIncrementButton = true;
            this.m_numericAngle.VisibleUnit = false;
            // 
            // m_labelAngle
            // 
            this.m_labelAngle.Location = new System.Drawing.Point(12, 25);
            this.m_labelAngle.Name = "m_labelAngle";
            this.m_labelAngle.Size = new System.Drawing.Size(77, 35);
            this.m_labelAngle.TabIndex = 1;
            this.m_labelAngle.Text = "Angle:";
            this.m_labelAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SetAngleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 165);
            this.Controls.Add(this.m_numericAngle);
            this.Controls.Add(this.m_labelAngle);
            this.Name = "SetAngleForm";
            this.Text = "Set Angle";
            this.Controls.SetChildIndex(this.m_labelAngle, 0);
            this.Controls.SetChildIndex(this.m_numericAngle, 0);
            this.ResumeLayout(false);

        }
    }
}
