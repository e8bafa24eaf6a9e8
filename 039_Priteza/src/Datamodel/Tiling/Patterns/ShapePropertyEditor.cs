/*
 * Shows a fixed dialog for editing a pattern element's width, height, quarter-turn angle and
 * element index, with its source template number shown read-only. The caller sets the properties,
 * shows the dialog and reads them back after OK. The first activation copies the fields into the
 * controls, OK parses the controls back into the fields, and closing clears the loaded flag so a
 * later showing of the same instance reloads. RectLocation is only stored and never shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// Dialog for editing the properties of a pattern element.
	/// </summary>
	public class ShapePropertyEditor : System.Windows.Forms.Form
	{
        #region Construction & Destruction...
		public ShapePropertyEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null unless non-visual components are added, hence the check.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion Construction & Destruction...

         #region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelWidth = new System.Windows.Forms.Label();
			this.m_labelHeight = new System.Windows.Forms.Label();
			this.m_textBoxWidth = new System.Windows.Forms.TextBox();
			this.m_textBoxHeight = new System.Windows.Forms.TextBox();
			this.m_buttonOk = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_labelAngle = new System.Windows.Forms.Label();
			this.AngleComboBox = new System.Windows.Forms.ComboBox();
			this.m_groupBoxProperties = new System.Windows.Forms.GroupBox();
			this.m_labelElementIndex = new System.Windows.Forms.Label();
			this.m_textBoxElementIndex = new System.Windows.Forms.TextBox();
			this.m_labelFromTemplate = new System.Windows.Forms.Label();
			this.m_textBoxFromTemplate = new System.Windows.Forms.TextBox();
			this.m_groupBoxProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.Location = new System.Drawing.Point(24, 32);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new System.Drawing.Size(56, 23);
			this.m_labelWidth.TabIndex = 0;
			this.m_labelWidth.Text = "Width";
			this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.Location = new System.Drawing.Point(24, 64);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new System.Drawing.Size(56, 23);
			this.m_labelHeight.TabIndex = 2;
			this.m_labelHeight.Text = "Height";
			this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_textBoxWidth
			// 
			this.m_textBoxWidth.Location = new System.Drawing.Point(88, 32);
			this.m_textBoxWidth.Name = "m_textBoxWidth";
			this.m_textBoxWidth.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.m_textBoxWidth.Size = new System.Drawing.Size(96, 20);
			this.m_textBoxWidth.TabIndex = 1;
			this.m_textBoxWidth.Text = "100";
			// 
			// m_textBoxHeight
			// 
			this.m_textBoxHeight.Location = new System.Drawing.Point(88, 64);
			this.m_textBoxHeight.Name = "m_textBoxHeight";
			this.m_textBoxHeight.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.m_textBoxHeight.Size = new System.Drawing.Size(96, 20);
			this.m_textBoxHeight.TabIndex = 3;
			this.m_textBoxHeight.Text = "100";
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new System.Drawing.Point(144, 256);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.Size = new System.Drawing.Size(88, 23);
			this.m_buttonOk.TabIndex = 7;
			this.m_buttonOk.Text = "&Ok";
			this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOk_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new System.Drawing.Point(48, 256);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.m_buttonCancel.TabIndex = 8;
			this.m_buttonCancel.Text = "&Cancel";
			this.m_buttonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
			// 
			// m_labelAngle
			// 
			this.m_labelAngle.Location = new System.Drawing.Point(24, 96);
			this.m_labelAngle.Name = "m_labelAngle";
			this.m_labelAngle.Size = new System.Drawing.Size(56, 23);
			this.m_labelAngle.TabIndex = 4;
			this.m_labelAngle.Text = "Angle";
			this.m_labelAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// AngleComboBox
			// 
			this.AngleComboBox.DisplayMember = "0";
			this.AngleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AngleComboBox.Items.AddRange(new object[] {
															   "0",
															   "90",
															   "180",
															   "270"});
			this.AngleComboBox.Location = new System.Drawing.Point(88, 96);
			this.AngleComboBox.Name = "AngleComboBox";
			this.AngleComboBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.AngleComboBox.Size = new System.Drawing.Size(96, 21);
			this.AngleComboBox.TabIndex = 5;
			// 
			// m_groupBoxProperties
			// 
			this.m_groupBoxProperties.Controls.Add(this.m_labelElementIndex);
			this.m_groupBoxProperties.Controls.Add(this.m_textBoxElementIndex);
			this.m_groupBoxProperties.Controls.Add(this.m_labelFromTemplate);
			this.m_groupBoxProperties.Controls.Add(this.m_textBoxFromTemplate);
			this.m_groupBoxProperties.Location = new System.Drawing.Point(8, 144);
			this.m_groupBoxProperties.Name = "m_groupBoxProperties";
			this.m_groupBoxProperties.Size = new System.Drawing.Size(224, 88);
			this.m_groupBoxProperties.TabIndex = 6;
			this.m_groupBoxProperties.TabStop = false;
			// 
			// m_labelElementIndex
			// 
			this.m_labelElementIndex.Location = new System.Drawing.Point(24, 53);
			this.m_labelElementIndex.Name = "m_labelElementIndex";
			this.m_labelElementIndex.Size = new System.Drawing.Size(88, 16);
			this.m_labelElementIndex.TabIndex = 2;
			this.m_labelElementIndex.Text = "Element Index";
			this.m_labelElementIndex.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_textBoxElementIndex
			// 
			this.m_textBoxElementIndex.Location = new System.Drawing.Point(120, 50);
			this.m_textBoxElementIndex.Name = "m_textBoxElementIndex";
			this.m_textBoxElementIndex.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.m_textBoxElementIndex.Size = new System.Drawing.Size(58, 20);
			this.m_textBoxElementIndex.TabIndex = 3;
			this.m_textBoxElementIndex.Text = "-1";
			// 
			// m_labelFromTemplate
			// 
			this.m_labelFromTemplate.Location = new System.Drawing.Point(24, 24);
			this.m_labelFromTemplate.Name = "m_labelFromTemplate";
			this.m_labelFromTemplate.Size = new System.Drawing.Size(88, 16);
			this.m_labelFromTemplate.TabIndex = 0;
			this.m_labelFromTemplate.Text = "From Template";
			this.m_labelFromTemplate.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_textBoxFromTemplate
			// 
			this.m_textBoxFromTemplate.Location = new System.Drawing.Point(120, 21);
			this.m_textBoxFromTemplate.Name = "m_textBoxFromTemplate";
			this.m_textBoxFromTemplate.ReadOnly = true;
			this.m_textBoxFromTemplate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.m_textBoxFromTemplate.Size = new System.Drawing.Size(59, 20);
			this.m_textBoxFromTemplate.TabIndex = 1;
			this.m_textBoxFromTemplate.Text = "-1";
			// 
			// ShapePropertyEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(242, 295);
			this.Controls.Add(this.m_groupBoxProperties);
			this.Controls.Add(this.AngleComboBox);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonOk);
			this.Controls.Add(this.m_textBoxHeight);
			this.Controls.Add(this.m_textBoxWidth);
			this.Controls.Add(this.m_labelHeight);
			this.Controls.Add(this.m_labelWidth);
			this.Controls.Add(this.m_labelAngle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShapePropertyEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pattern Element Properties";
			this.Activated += new System.EventHandler(this.ShapePropertyEditor_Activated);
			this.m_groupBoxProperties.ResumeLayout(false);
			this.m_groupBoxProperties.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #region Public: Properties
        public int ElementIndex 
        {
            get { return m_elementIndex;}
            set { m_elementIndex = value;}
        }

        /// <summary>
        /// Write-only: the value only fills the read-only From Template box.
        /// </summary>
        public int FromTemplate
        {
            set { m_fromTemplate = value;}
        }

        public PointF RectLocation
        {
            get { return m_location; }
            set { m_location = value; }
        }

        public SizeF RectSize
        {
            get { return m_size;}
            set { m_size = value;}
        }

        /// <summary>
        /// Kept as the angle combo's item position: items 0, 90, 180 and 270 sit at positions 0 to
        /// 3, so the enum values are written and read back by position.
        /// </summary>
        public Angles RectAngle
        {
            get { return m_angle; }
            set { m_angle = value;}
        }
        #endregion Public: Properties

        #region Public: Events Handlers
        /// <summary>
        /// The dialog closes with OK through the button's DialogResult. Width, height and index are
        /// parsed, and non-numeric text keeps the dialog open without changing the properties.
        /// </summary>
        private void OnButtonOk_Click(object sender, System.EventArgs e)
        {
            double width, height;
            int index;
            if (!double.TryParse(m_textBoxWidth.Text, out width) ||
                !double.TryParse(m_textBoxHeight.Text, out height) ||
                !int.TryParse(m_textBoxElementIndex.Text, out index))
            {
                DialogResult = DialogResult.None;
                return;
            }
            // Values are parsed as double and narrowed to float, the type SizeF stores.
            m_size = new SizeF((float)width, (float)height);
            m_angle = (Angles)AngleComboBox.SelectedIndex;
            m_elementIndex = index;
        }

        private void OnButtonCancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is Cancel, so the caller sees Cancel and the fields keep
            // the values they had before.
            Close();
        }

        /// <summary>
        /// This fills the controls on the first activation after the dialog is shown. Values are copied
        /// from the fields into the controls, so the caller must set the properties before showing the dialog.
        /// </summary>
        private void ShapePropertyEditor_Activated(object sender, System.EventArgs e)
        {
            // Activated also fires each time the dialog regains focus; without this flag the
            // user's unsaved edits would be overwritten by the stored values.
            if (m_controlsLoaded)
                return;
            m_controlsLoaded = true;
            m_textBoxHeight.Text = m_size.Height.ToString();
            m_textBoxWidth.Text = m_size.Width.ToString();
            // An Angles value whose number lies outside 0 to 3 makes the SelectedIndex setter
            // throw ArgumentOutOfRangeException.
            AngleComboBox.SelectedIndex = Convert.ToInt32(m_angle);
            m_textBoxFromTemplate.Text = m_fromTemplate.ToString();
            m_textBoxElementIndex.Text = ElementIndex.ToString();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cleared so that showing this same instance again loads the current property values.
            m_controlsLoaded = false;
            base.OnFormClosed(e);
        }
        #endregion Public: Events Handlers

        #region Data members...

        private System.Windows.Forms.Label m_labelWidth;
		private System.Windows.Forms.Label m_labelHeight;
		private System.Windows.Forms.TextBox m_textBoxWidth;
		private System.Windows.Forms.TextBox m_textBoxHeight;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.ComboBox AngleComboBox;
		private System.Windows.Forms.Button m_buttonOk;
		private System.Windows.Forms.TextBox m_textBoxElementIndex;
		private System.Windows.Forms.Label m_labelAngle;
		private System.Windows.Forms.Label m_labelElementIndex;
		private System.Windows.Forms.Label m_labelFromTemplate;
		private System.Windows.Forms.GroupBox m_groupBoxProperties;
		private System.Windows.Forms.TextBox m_textBoxFromTemplate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private int m_elementIndex;

        private int m_fromTemplate;

        private PointF m_location;

        private SizeF m_size;
        
        private Angles m_angle;

        /// <summary>
        /// Set by the first activation and cleared on close.
        /// </summary>
        private bool m_controlsLoaded;

        #endregion Data members...
    }
}
