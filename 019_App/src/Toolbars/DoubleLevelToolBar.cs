/*
 * A toolbar with two numeric edits, one for the upper and one for the lower roof dormer height.
 * Each edit accepts values from 10 to 10000 with one decimal place. OnUpdateControls copies both
 * heights from ApertureEditor2 into the edits. Each edit's ValueChanged handler writes its value
 * back through the matching ApertureEditor2 setter, but only while m_NoEvents is false.
 */
namespace Toolbars
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Priteza.Framework.Skin.Controls;

	/// <summary>
	/// The toolbar for upper- and lower heights
	/// </summary>
	public class DoubleLevelToolBar: AdvancedToolBar
	{
		public DoubleLevelToolBar()
		{
			this.InitializeComponent();
			this.Text = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.m_components != null)
				{
					this.m_components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// In the ListIncrement arrays the fourth int holds the decimal scale, so 65536 means scale
		/// 1: {1,0,0,65536} is 0.1, and the step list is 0.1, 0.5, 1, 5, 10, 50 and 100.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_numericLowerHeight = new NumericUpDownEx();
			this.m_labelLowerHeight = new Label();
			this.m_labelUpperHeight = new Label();
			this.m_numericUpperHeight = new NumericUpDownEx();
			this.SuspendLayout();
			//
			// m_numericLowerHeight
			// 
			this.m_numericLowerHeight.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericLowerHeight.DecimalPlaces = 1;
			this.m_numericLowerHeight.Empty = false;
			this.m_numericLowerHeight.Increment = new System.Decimal(new int[] {
																					10,
																					0,
																					0,
																					0});
			this.m_numericLowerHeight.ListIncrement = new System.Decimal[] {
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
			this.m_numericLowerHeight.Location = new Point(120, 43);
			this.m_numericLowerHeight.Maximum = new decimal(new int[]
															{
																10000,
																0,
																0,
																0
															});

			this.m_numericLowerHeight.Minimum = new decimal(new int[]
															{
																10,
																0,
																0,
																0
															});

			this.m_numericLowerHeight.Name = "m_numericLowerHeight";
			this.m_numericLowerHeight.QuickMode = false;
			this.m_numericLowerHeight.ReadOnly = false;
			this.m_numericLowerHeight.Size = new Size(120, 20);
			this.m_numericLowerHeight.SizeButtons = new Size(20, 20);
			this.m_numericLowerHeight.TabIndex = 1;
			this.m_numericLowerHeight.TextAlign = HorizontalAlignment.Left;
			this.m_numericLowerHeight.UseUnitsFromSettings = true;
			this.m_numericLowerHeight.Value = new decimal(new int[]
														  {
															  10,
															  0,
															  0,
															  0
														  });

			this.m_numericLowerHeight.VisibleButtons = true;
			this.m_numericLowerHeight.VisibleIncrementButton = true;
			this.m_numericLowerHeight.VisibleUnit = true;
			this.m_numericLowerHeight.ValueChanged +=
				new EventHandler(this.OnNumericLowerHeight_ValueChanged);
			//
			// m_labelLowerHeight
			//
			this.m_labelLowerHeight.BackColor = Color.Transparent;
			this.m_labelLowerHeight.Location = new Point(8, 40);
			this.m_labelLowerHeight.Name = "m_labelLowerHeight";
			this.m_labelLowerHeight.Size = new Size(104, 24);
			this.m_labelLowerHeight.TabIndex = 1;
			this.m_labelLowerHeight.Text = "Lower height";
			this.m_labelLowerHeight.TextAlign = ContentAlignment.MiddleRight;
			//
			// m_labelUpperHeight
			//
			this.m_labelUpperHeight.BackColor = Color.Transparent;
			this.m_labelUpperHeight.Location = new Point(8, 8);
			this.m_labelUpperHeight.Name = "m_labelUpperHeight";
			this.m_labelUpperHeight.Size = new Size(104, 29);
			this.m_labelUpperHeight.TabIndex = 3;
			this.m_labelUpperHeight.Text = "Upper height";
			this.m_labelUpperHeight.TextAlign = ContentAlignment.MiddleRight;
			//
			// m_numericUpperHeight
			//
			this.m_numericUpperHeight.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericUpperHeight.DecimalPlaces = 1;
			this.m_numericUpperHeight.Empty = false;
			this.m_numericUpperHeight.Increment = new System.Decimal(new int[] {
																					10,
																					0,
																					0,
																					0});
			this.m_numericUpperHeight.ListIncrement = new System.Decimal[] {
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
			this.m_numericUpperHeight.Location = new Point(120, 11);
			this.m_numericUpperHeight.Maximum = new System.Decimal(new int[]
																   {
																	   10000,
																	   0,
																	   0,
																	   0
																   });

			this.m_numericUpperHeight.Minimum = new System.Decimal(new int[]
																   {
																	   10,
																	   0,
																	   0,
																	   0
																   });

			this.m_numericUpperHeight.Name = "m_numericUpperHeight";
			this.m_numericUpperHeight.QuickMode = false;
			this.m_numericUpperHeight.ReadOnly = false;
			this.m_numericUpperHeight.Size = new Size(120, 20);
			this.m_numericUpperHeight.SizeButtons = new Size(20, 20);
			this.m_numericUpperHeight.TabIndex = 0;
			this.m_numericUpperHeight.TextAlign = HorizontalAlignment.Left;
			this.m_numericUpperHeight.UseUnitsFromSettings = true;
			this.m_numericUpperHeight.Value = new System.Decimal(new int[]
																 {
																	 10,
																	 0,
																	 0,
																	 0
																 });

			this.m_numericUpperHeight.VisibleButtons = true;
			this.m_numericUpperHeight.VisibleIncrementButton = true;
			this.m_numericUpperHeight.VisibleUnit = true;
			this.m_numericUpperHeight.ValueChanged +=
				new EventHandler(this.OnNumericUpperHeight_ValueChanged);
			//
			// DoubleLevelToolBar
			//
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.LightSkyBlue;
			this.Controls.Add(this.m_labelUpperHeight);
			this.Controls.Add(this.m_numericUpperHeight);
			this.Controls.Add(this.m_labelLowerHeight);
			this.Controls.Add(this.m_numericLowerHeight);
			this.Location = new Point(0, 0);
			this.Name = "DoubleLevelToolBar";
			this.Size = new Size(250, 71);

			this.ResumeLayout(false);
		}

		#endregion // Windows Form Designer generated code

		/// <summary>
		/// Ribbon control which allows user to provide the lower 
		/// skylight height
		/// </summary>
		private NumericUpDownEx m_numericLowerHeight;

		/// <summary>
		/// Label describing a lower height edit control
		/// </summary>       
		private Label m_labelLowerHeight;

		/// <summary>
		/// Label describing a upper height edit control
		/// </summary>       
		private Label m_labelUpperHeight;

		/// <summary>
		/// Ribbon control which allows user to provide the upper 
		/// skylight height
		/// </summary>
		private NumericUpDownEx m_numericUpperHeight;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container m_components;

		/// <summary>
		/// Pushes the editor's current lower and upper heights into the two edits.
		/// </summary>
		protected override void OnUpdateControls()
		{
			m_numericLowerHeight.SetValue(ApertureEditor2.GetRoofDormerLowerHeight());
			m_numericUpperHeight.SetValue(ApertureEditor2.GetRoofDormerUpperHeight());
		}

		/// <summary>
		/// Invoked when the numeric control  giving the lower skylight 
		/// height is changed
		/// </summary>
		private void OnNumericLowerHeight_ValueChanged(object sender, EventArgs e)
		{
			// While m_NoEvents is set, a value change is not written back to the editor.
			if (m_NoEvents)
				return;
			ApertureEditor2.SetRoofDormerLowerHeight(
				m_numericLowerHeight.GetValue());
		}

		/// <summary>
		/// Invoked when the numeric control  giving the upper skylight 
		/// height is changed
		/// </summary>
		private void OnNumericUpperHeight_ValueChanged(object sender, EventArgs e)
		{
			if (m_NoEvents)
				return;
			// Mirrors the lower-height handler for the upper height.
			ApertureEditor2.SetRoofDormerUpperHeight(
				m_numericUpperHeight.GetValue());
		}
	}
}
