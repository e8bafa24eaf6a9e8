/*
 * A toolbar for building paths, with a numeric thickness field and three buttons that pick the
 * outline direction. Each button's Tag holds its direction. A click stores that direction, raises
 * OnChangeOutlineDirection and rechecks the buttons so that only the stored one is checked.
 * Changing the number raises OnChangeOutlineValue, and both events pass a null sender.
 * CompensateDpiSize repeats the designer layout with sizes and positions scaled for DPI.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI.Tools.Create
{
	/// <summary>
	/// ToolBar with path construction options: outline thickness and direction.
	/// </summary>
	public class DrawPathToolBar : AdvancedToolBar
	{
		#region Private fields
		private IContainer components = null;

		public Label m_labelThickness;
		public Label m_labelDirection;
		/// <summary>
		/// Starts as Center, which matches the designer's initial Checked state for the Center
		/// button.
		/// </summary>
		private OutlineDirection m_outlineDirection = OutlineDirection.Center;

		public NumericUpDownEx m_numericLength;
		private AdvancedButton m_buttonLeftDirection;
		private AdvancedButton m_buttonRightDirection;
		private AdvancedButton m_buttonCenterDirection;
		#endregion Private fields

		#region Constructors
		public DrawPathToolBar()
		{
			this.InitializeComponent();
			// The toolbar title is set only once an edition has loaded, not here.
			Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;
			// OnOutlineDirectionChanged reads these tags, so they must be set before any button
			// can be clicked.
			m_buttonLeftDirection.Tag = OutlineDirection.Left;
			m_buttonRightDirection.Tag = OutlineDirection.Right;
			m_buttonCenterDirection.Tag = OutlineDirection.Center;
		}

		private void OnEditionLoaded()
		{
			this.Text = FrameworkStrings.PATH_CONSTRUCTION_OPTIONS;
		}
		#endregion Constructors

		#region Public events
		/// <summary>
		/// Both events are raised with a null sender and EventArgs.Empty; handlers read
		/// OutlineDirection or OutlineValue to get the new state.
		/// </summary>
		public event EventHandler OnChangeOutlineValue = null;
		public event EventHandler OnChangeOutlineDirection = null;
		#endregion

		#region Public properties
		public OutlineDirection OutlineDirection
		{
			get { return this.m_outlineDirection; }
		}

		public double OutlineValue
		{
			// The control's decimal value is converted to double; it starts at 300 with a range of
			// 1 to 10000 set by the designer.
			get { return (double)this.m_numericLength.Value; }
		}
		#endregion Public properties

		#region Protected methods
		protected override void OnVisibleChanged(EventArgs e)
		{
			// Syncing when the toolbar is shown keeps the checked button in line with
			// m_outlineDirection.
			if(this.Visible)
				this.UpdateDirectionButtons();
			base.OnVisibleChanged(e);
		}
		#endregion Protected methods

		#region Private methods
		private void OnOutlineDirectionChanged(object sender, EventArgs e)
		{
			// The sender's Tag is cast to OutlineDirection, so this handler must only be attached
			// to the three direction buttons.
			m_outlineDirection = (OutlineDirection)((Button)sender).Tag;
			if(OnChangeOutlineDirection != null) OnChangeOutlineDirection(null, EventArgs.Empty);
			UpdateDirectionButtons();
		}

		/// <summary>
		/// AutoCheck is false on the buttons, so their checked state comes only from this method.
		/// </summary>
		private void UpdateDirectionButtons()
		{
			m_buttonLeftDirection.Checked = (m_outlineDirection == OutlineDirection.Left);
			m_buttonRightDirection.Checked = (m_outlineDirection == OutlineDirection.Right);
			m_buttonCenterDirection.Checked = (m_outlineDirection == OutlineDirection.Center);
		}

		private void m_numericOutlineValue_ValueChanged(object sender, EventArgs e)
		{
			if (OnChangeOutlineValue != null) OnChangeOutlineValue(null, EventArgs.Empty);
		}
		#endregion Private methods

		public void SetOutlineValue(double thickness)
		{
			// Setting the value this way goes through the control's ValueChanged handler, so
			// OnChangeOutlineValue is raised as if the user had typed it.
			m_numericLength.Value = (decimal)thickness;
		}

		/// <summary>
		/// Compensate DPI.
		/// </summary>
		public void CompensateDpiSize()
		{
			// Each size and position equals the one set in InitializeComponent, passed through
			// DpiCompensateHelper.
			this.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(283, 56));

			m_labelThickness.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(3, 5));
			m_labelThickness.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(87, 18));

			m_labelDirection.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(3, 27));
			m_labelDirection.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(87, 18));

			m_numericLength.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(96, 5));
			m_numericLength.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(180, 20));

			m_buttonLeftDirection.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(96, 27));
			m_buttonLeftDirection.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(60, 21));

			m_buttonRightDirection.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(156, 27));
			m_buttonRightDirection.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(60, 21));

			m_buttonCenterDirection.Location = DpiCompensateHelper.CompensateDpi(new System.Drawing.Point(216, 27));
			m_buttonCenterDirection.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(60, 21));
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelThickness = new System.Windows.Forms.Label();
			this.m_labelDirection = new System.Windows.Forms.Label();
			this.m_numericLength = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_buttonLeftDirection = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonRightDirection = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCenterDirection = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.SuspendLayout();
			// 
			// m_labelThickness
			// 
			this.m_labelThickness.Location = new System.Drawing.Point(3, 5);
			this.m_labelThickness.Name = "m_labelThickness";
			this.m_labelThickness.Size = new System.Drawing.Size(87, 18);
			this.m_labelThickness.TabIndex = 5;
			this.m_labelThickness.Text = "Thickness";
			this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelDirection
			// 
			this.m_labelDirection.Location = new System.Drawing.Point(3, 27);
			this.m_labelDirection.Name = "m_labelDirection";
			this.m_labelDirection.Size = new System.Drawing.Size(87, 18);
			this.m_labelDirection.TabIndex = 5;
			this.m_labelDirection.Text = "Direction";
			this.m_labelDirection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericLength
			// 
			this.m_numericLength.BackColor = System.Drawing.SystemColors.Control;
			this.m_numericLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericLength.DecimalPlaces = 1;
			this.m_numericLength.Empty = false;
			this.m_numericLength.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericLength.ListIncrement = new decimal[] {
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
			this.m_numericLength.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericLength.Location = new System.Drawing.Point(96, 5);
			this.m_numericLength.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.m_numericLength.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericLength.Name = "m_numericLength";
			this.m_numericLength.QuickMode = false;
			this.m_numericLength.ReadOnly = false;
			this.m_numericLength.Size = new System.Drawing.Size(180, 20);
			this.m_numericLength.SizeButtons = new System.Drawing.Size(15, 20);
			this.m_numericLength.TabIndex = 7;
			this.m_numericLength.TabStop = false;
			this.m_numericLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericLength.UnitID = Priteza.Framework.Unit.UnitID.cm;
			this.m_numericLength.UseUnitsFromSettings = true;
			this.m_numericLength.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericLength.VisibleButtons = true;
			this.m_numericLength.VisibleIncrementButton = true;
			this.m_numericLength.VisibleUnit = true;
			this.m_numericLength.ValueChanged += new System.EventHandler(this.m_numericOutlineValue_ValueChanged);
			// 
			// m_buttonLeftDirection
			// 
			this.m_buttonLeftDirection.AdvancedMode = true;
			this.m_buttonLeftDirection.AutoCheck = false;
			this.m_buttonLeftDirection.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonLeftDirection.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonLeftDirection.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonLeftDirection.Checked = false;
			this.m_buttonLeftDirection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonLeftDirection.Description = "Left Outline Direction";
			this.m_buttonLeftDirection.DisabledIcon = null;
			this.m_buttonLeftDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonLeftDirection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonLeftDirection.Icon = null;
			this.m_buttonLeftDirection.Location = new System.Drawing.Point(96, 27);
			this.m_buttonLeftDirection.Name = "m_buttonLeftDirection";
			this.m_buttonLeftDirection.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonLeftDirection.ShowDialogIndicator = false;
			this.m_buttonLeftDirection.ShowSettingsIndicator = false;
			this.m_buttonLeftDirection.Size = new System.Drawing.Size(60, 21);
			this.m_buttonLeftDirection.TabIndex = 8;
			this.m_buttonLeftDirection.TabStop = false;
			this.m_buttonLeftDirection.Text = "Left";
			this.m_buttonLeftDirection.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonLeftDirection.TextOffset = 0;
			this.m_buttonLeftDirection.UseVisualStyleBackColor = false;
			this.m_buttonLeftDirection.Click += new System.EventHandler(this.OnOutlineDirectionChanged);
			// 
			// m_buttonRightDirection
			// 
			this.m_buttonRightDirection.AdvancedMode = true;
			this.m_buttonRightDirection.AutoCheck = false;
			this.m_buttonRightDirection.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonRightDirection.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonRightDirection.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonRightDirection.Checked = false;
			this.m_buttonRightDirection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonRightDirection.Description = "Right Outline Direction";
			this.m_buttonRightDirection.DisabledIcon = null;
			this.m_buttonRightDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonRightDirection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonRightDirection.Icon = null;
			this.m_buttonRightDirection.Location = new System.Drawing.Point(156, 27);
			this.m_buttonRightDirection.Name = "m_buttonRightDirection";
			this.m_buttonRightDirection.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonRightDirection.ShowDialogIndicator = false;
			this.m_buttonRightDirection.ShowSettingsIndicator = false;
			this.m_buttonRightDirection.Size = new System.Drawing.Size(60, 21);
			this.m_buttonRightDirection.TabIndex = 9;
			this.m_buttonRightDirection.TabStop = false;
			this.m_buttonRightDirection.Text = "Right";
			this.m_buttonRightDirection.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonRightDirection.TextOffset = 0;
			this.m_buttonRightDirection.UseVisualStyleBackColor = false;
			this.m_buttonRightDirection.Click += new System.EventHandler(this.OnOutlineDirectionChanged);
			// 
			// m_buttonCenterDirection
			// 
			this.m_buttonCenterDirection.AdvancedMode = true;
			this.m_buttonCenterDirection.AutoCheck = false;
			this.m_buttonCenterDirection.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCenterDirection.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCenterDirection.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCenterDirection.Checked = true;
			this.m_buttonCenterDirection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCenterDirection.Description = "Center Outline";
			this.m_buttonCenterDirection.DisabledIcon = null;
			this.m_buttonCenterDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonCenterDirection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCenterDirection.Icon = null;
			this.m_buttonCenterDirection.Location = new System.Drawing.Point(216, 27);
			this.m_buttonCenterDirection.Name = "m_buttonCenterDirection";
			this.m_buttonCenterDirection.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCenterDirection.ShowDialogIndicator = false;
			this.m_buttonCenterDirection.ShowSettingsIndicator = false;
			this.m_buttonCenterDirection.Size = new System.Drawing.Size(60, 21);
			this.m_buttonCenterDirection.TabIndex = 10;
			this.m_buttonCenterDirection.TabStop = false;
			this.m_buttonCenterDirection.Text = "Center";
			this.m_buttonCenterDirection.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCenterDirection.TextOffset = 0;
			this.m_buttonCenterDirection.UseVisualStyleBackColor = false;
			this.m_buttonCenterDirection.Click += new System.EventHandler(this.OnOutlineDirectionChanged);
			// 
			// DrawPathToolBar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_buttonCenterDirection);
			this.Controls.Add(this.m_buttonRightDirection);
			this.Controls.Add(this.m_buttonLeftDirection);
			this.Controls.Add(this.m_numericLength);
			this.Controls.Add(this.m_labelDirection);
			this.Controls.Add(this.m_labelThickness);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DrawPathToolBar";
			this.Size = new System.Drawing.Size(283, 56);
			this.ResumeLayout(false);

		}
		#endregion

		#region Dispose
		/// <summary>
		/// Only the components container is disposed here; the child controls are released by the
		/// base class through Controls.
		/// </summary>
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
		#endregion Dispose
	}
}
