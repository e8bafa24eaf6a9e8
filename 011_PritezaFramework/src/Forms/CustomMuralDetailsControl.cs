/*
 * Edits the catalogue details of a custom mural. Update copies a CustomMuralDetails object, or
 * blanks, into the text boxes, price control and three check boxes, and GetDetails builds a new
 * object from them. A resize handler switches between a wide and a narrow layout at a width of 864
 * pixels by shifting columns 70 pixels. The Name box width recorded in the constructor is the only
 * state that tells which layout is active.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Datamodel.Details;
using Priteza.Framework.Util;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Summary description for CustomMuralDetailsControl.
	/// </summary>
	public class CustomMuralDetailsControl : System.Windows.Forms.UserControl
	{
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxManufacturer;
		private System.Windows.Forms.Label m_labelManufacturer;
		private System.Windows.Forms.Label m_labelSeries;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxSeries;
		private System.Windows.Forms.Label m_labelName;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxName;
		private System.Windows.Forms.Label m_labelDescription;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxDescription;
		private System.Windows.Forms.Label m_labelPrice;
        private System.Windows.Forms.Label m_labelOrderNumber;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxOrderNumber;
        private Priteza.Framework.Skin.Controls.PriceControl m_priceControl;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxGroupDimensions;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxShowDimensionsInOutput;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxSkipInTilingPlans;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Width of the Name box as laid out by InitializeComponent (184); any other current width
        /// means the narrow layout is in effect.
        /// </summary>
        int m_originalTextBoxNameWidth;

        /// <summary>
        /// SupportsTransparentBackColor must be set before BackColor becomes Transparent, because a
        /// control rejects a transparent back colour without that style.
        /// </summary>
        public CustomMuralDetailsControl()
		{		   
			// This call is required by the Windows.Forms Designer.            
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();
            BackColor = Color.Transparent;
            // Read after InitializeComponent, because the text box does not exist before it runs.
            m_originalTextBoxNameWidth = m_textBoxName.Width; 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }                
            }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
        /// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
            this.m_textBoxManufacturer = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelManufacturer = new System.Windows.Forms.Label();
            this.m_labelSeries = new System.Windows.Forms.Label();
            this.m_textBoxSeries = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelPrice = new System.Windows.Forms.Label();
            this.m_labelOrderNumber = new System.Windows.Forms.Label();
            this.m_textBoxOrderNumber = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_priceControl = new Priteza.Framework.Skin.Controls.PriceControl();
            this.m_checkBoxGroupDimensions = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxShowDimensionsInOutput = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxSkipInTilingPlans = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.SuspendLayout();
            // 
            // m_textBoxManufacturer
            // 
            this.m_textBoxManufacturer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxManufacturer.Location = new System.Drawing.Point(384, 4);
            this.m_textBoxManufacturer.Name = "m_textBoxManufacturer";
            this.m_textBoxManufacturer.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxManufacturer.TabIndex = 7;
            // 
            // m_labelManufacturer
            // 
            this.m_labelManufacturer.BackColor = System.Drawing.Color.Transparent;
            this.m_labelManufacturer.Location = new System.Drawing.Point(288, 4);
            this.m_labelManufacturer.Name = "m_labelManufacturer";
            this.m_labelManufacturer.Size = new System.Drawing.Size(88, 20);
            this.m_labelManufacturer.TabIndex = 6;
            this.m_labelManufacturer.Text = "Manufacturer";
            this.m_labelManufacturer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelSeries
            // 
            this.m_labelSeries.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSeries.Location = new System.Drawing.Point(288, 28);
            this.m_labelSeries.Name = "m_labelSeries";
            this.m_labelSeries.Size = new System.Drawing.Size(88, 20);
            this.m_labelSeries.TabIndex = 8;
            this.m_labelSeries.Text = "Series";
            this.m_labelSeries.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxSeries
            // 
            this.m_textBoxSeries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxSeries.Location = new System.Drawing.Point(384, 28);
            this.m_textBoxSeries.Name = "m_textBoxSeries";
            this.m_textBoxSeries.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxSeries.TabIndex = 9;
            // 
            // m_labelName
            // 
            this.m_labelName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelName.Location = new System.Drawing.Point(0, 4);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(88, 20);
            this.m_labelName.TabIndex = 0;
            this.m_labelName.Text = "Name";
            this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxName.Location = new System.Drawing.Point(96, 4);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxName.TabIndex = 1;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_labelDescription.Location = new System.Drawing.Point(288, 52);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(88, 20);
            this.m_labelDescription.TabIndex = 10;
            this.m_labelDescription.Text = "Description";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxDescription.Location = new System.Drawing.Point(384, 52);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxDescription.TabIndex = 11;
            // 
            // m_labelPrice
            // 
            this.m_labelPrice.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPrice.Location = new System.Drawing.Point(0, 52);
            this.m_labelPrice.Name = "m_labelPrice";
            this.m_labelPrice.Size = new System.Drawing.Size(88, 20);
            this.m_labelPrice.TabIndex = 4;
            this.m_labelPrice.Text = "Price";
            this.m_labelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelOrderNumber
            // 
            this.m_labelOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.m_labelOrderNumber.Location = new System.Drawing.Point(0, 28);
            this.m_labelOrderNumber.Name = "m_labelOrderNumber";
            this.m_labelOrderNumber.Size = new System.Drawing.Size(88, 20);
            this.m_labelOrderNumber.TabIndex = 2;
            this.m_labelOrderNumber.Text = "Order Number";
            this.m_labelOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxOrderNumber
            // 
            this.m_textBoxOrderNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_textBoxOrderNumber.Location = new System.Drawing.Point(96, 28);
            this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
            this.m_textBoxOrderNumber.Size = new System.Drawing.Size(184, 20);
            this.m_textBoxOrderNumber.TabIndex = 3;
            // 
            // m_priceControl
            // 
            this.m_priceControl.Location = new System.Drawing.Point(96, 52);
            this.m_priceControl.Name = "m_priceControl";
            this.m_priceControl.Size = new System.Drawing.Size(104, 20);
            this.m_priceControl.TabIndex = 5;
            // 
            // m_checkBoxGroupDimensions
            // 
            this.m_checkBoxGroupDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkBoxGroupDimensions.Location = new System.Drawing.Point(584, 7);
            this.m_checkBoxGroupDimensions.Name = "m_checkBoxGroupDimensions";
            this.m_checkBoxGroupDimensions.Size = new System.Drawing.Size(454, 17);
            this.m_checkBoxGroupDimensions.TabIndex = 12;
            this.m_checkBoxGroupDimensions.Text = "Show dimensions for whole group";
            this.m_checkBoxGroupDimensions.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxShowDimensionsInOutput
            // 
            this.m_checkBoxShowDimensionsInOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkBoxShowDimensionsInOutput.Location = new System.Drawing.Point(584, 31);
            this.m_checkBoxShowDimensionsInOutput.Name = "m_checkBoxShowDimensionsInOutput";
            this.m_checkBoxShowDimensionsInOutput.Size = new System.Drawing.Size(454, 17);
            this.m_checkBoxShowDimensionsInOutput.TabIndex = 13;
            this.m_checkBoxShowDimensionsInOutput.Text = "Show dimensions in Output";
            this.m_checkBoxShowDimensionsInOutput.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxSkipInTilingPlans
            // 
            this.m_checkBoxSkipInTilingPlans.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkBoxSkipInTilingPlans.Location = new System.Drawing.Point(584, 55);
            this.m_checkBoxSkipInTilingPlans.Name = "m_checkBoxSkipInTilingPlans";
            this.m_checkBoxSkipInTilingPlans.Size = new System.Drawing.Size(454, 17);
            this.m_checkBoxSkipInTilingPlans.TabIndex = 14;
            this.m_checkBoxSkipInTilingPlans.Text = "Skip in tiling plans";
            this.m_checkBoxSkipInTilingPlans.UseVisualStyleBackColor = true;
            // 
            // CustomMuralDetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_checkBoxSkipInTilingPlans);
            this.Controls.Add(this.m_checkBoxShowDimensionsInOutput);
            this.Controls.Add(this.m_checkBoxGroupDimensions);
            this.Controls.Add(this.m_priceControl);
            this.Controls.Add(this.m_labelOrderNumber);
            this.Controls.Add(this.m_textBoxOrderNumber);
            this.Controls.Add(this.m_labelPrice);
            this.Controls.Add(this.m_labelDescription);
            this.Controls.Add(this.m_textBoxDescription);
            this.Controls.Add(this.m_labelName);
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.m_labelSeries);
            this.Controls.Add(this.m_textBoxSeries);
            this.Controls.Add(this.m_labelManufacturer);
            this.Controls.Add(this.m_textBoxManufacturer);
            this.Name = "CustomMuralDetailsControl";
            this.Size = new System.Drawing.Size(1054, 76);
            this.Resize += new System.EventHandler(this.CustomMuralDetailsControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Sets every field, so nothing from a previously shown mural survives. The name argument
        /// is used only when details is null or its Name is null or empty; details.Name "" with
        /// name "Mural A" shows "Mural A". A null details also clears the price and unchecks all
        /// three boxes.
        /// </summary>
        public void Update(CustomMuralDetails details, string name)
        {                       
            if (details != null)
            {
                if (details.Name != null && details.Name.Length > 0)
                {
                    m_textBoxName.Text = details.Name;
                }
                else
                {
                    m_textBoxName.Text = name;
                }
                m_priceControl.SetPrice(details.Price);
                m_textBoxManufacturer.Text = details.Manufacturer;
                m_textBoxSeries.Text = details.Series;
                m_textBoxOrderNumber.Text = details.OrderNumber;
                m_textBoxDescription.Text = details.Description;
                m_checkBoxGroupDimensions.Checked = details.ShowWholeGroupDimensions;
                m_checkBoxShowDimensionsInOutput.Checked = details.ShowDimensionsInOutput;
                m_checkBoxSkipInTilingPlans.Checked = details.SkipTilingPlans;
            }
            else
            {
                m_textBoxName.Text = name;
                m_priceControl.SetPrice(null);
                m_textBoxManufacturer.Text = string.Empty;
                m_textBoxSeries.Text = string.Empty;
                m_textBoxOrderNumber.Text = string.Empty;
                m_textBoxDescription.Text = string.Empty;
                m_checkBoxGroupDimensions.Checked = false;
                m_checkBoxShowDimensionsInOutput.Checked = false;
                m_checkBoxSkipInTilingPlans.Checked = false;
            }            
        }

        /// <summary>
        /// Always returns a new object built from what the fields show. A fallback name shown by
        /// Update therefore comes back as Name, and edits are never written into the object passed
        /// to Update.
        /// </summary>
        public CustomMuralDetails GetDetails()
        {
            CustomMuralDetails details = new CustomMuralDetails();
            details.Name = m_textBoxName.Text;
            details.Manufacturer = m_textBoxManufacturer.Text;
            details.Series = m_textBoxSeries.Text;
            details.OrderNumber = m_textBoxOrderNumber.Text;
            details.Description = m_textBoxDescription.Text; 
            details.Price = m_priceControl.GetPrice();
            details.ShowWholeGroupDimensions = m_checkBoxGroupDimensions.Checked;
            details.ShowDimensionsInOutput = m_checkBoxShowDimensionsInOutput.Checked;
            details.SkipTilingPlans = m_checkBoxSkipInTilingPlans.Checked;
            return details;
        }

        private void CustomMuralDetailsControl_Resize(object sender, System.EventArgs e)
        {
            // Skipped in the designer so the stored layout is not altered there.
            if (DesignMode)
            {
                return;
            }
            // Comparing against the original width makes each shift happen once per crossing.
            // Shrinking from 1054 to 800 narrows Name from 184 to 114. Shrinking further to 700
            // finds 114 and does nothing, and growing back to 900 restores 184.
            if (Width < 864)
            {
                if (m_textBoxName.Width == m_originalTextBoxNameWidth)
                {
                    UpdateTextBoxLayout(-70);
                }
            }
            else
            {
                if (m_textBoxName.Width != m_originalTextBoxNameWidth)
                {
                    UpdateTextBoxLayout(70);
                }
            }
        }

        /// <summary>
        /// Shifts the second column by offset and resizes its boxes by offset. The check-box column
        /// moves by twice offset because the first and second columns both change width. With
        /// offset -70 the check boxes go from X 584 to 444, and at a control width of 800 each gets
        /// width 800 - 444 - 16 = 340.
        /// </summary>
        private void UpdateTextBoxLayout(int offset)
        {
            m_textBoxName.Width += offset;
            MovePointToX(m_labelManufacturer, offset);
            MovePointToX(m_labelSeries, offset);
            MovePointToX(m_textBoxManufacturer, offset);
            MovePointToX(m_textBoxSeries, offset);
            m_textBoxManufacturer.Width += offset;
            m_textBoxSeries.Width += offset;
            m_textBoxDescription.Width += offset;
            m_textBoxOrderNumber.Width += offset;
            MovePointToX(m_labelDescription, offset);
            MovePointToX(m_textBoxDescription, offset);
            MovePointToX(m_checkBoxGroupDimensions, offset * 2);
            MovePointToX(m_checkBoxShowDimensionsInOutput, offset * 2);
            MovePointToX(m_checkBoxSkipInTilingPlans, offset * 2);
            m_checkBoxGroupDimensions.Width = Width - m_checkBoxGroupDimensions.Location.X - 16;
            m_checkBoxShowDimensionsInOutput.Width = Width - m_checkBoxShowDimensionsInOutput.Location.X - 16;
            m_checkBoxSkipInTilingPlans.Width = Width - m_checkBoxSkipInTilingPlans.Location.X - 16;
        }

        private static void MovePointToX(Control control, int offsetX)
        {
            // Location is a struct-valued property, so its X cannot be set in place; a new Point
            // is assigned with Y kept.
            control.Location = new Point(control.Location.X + offsetX, control.Location.Y);
        }
    }
}
