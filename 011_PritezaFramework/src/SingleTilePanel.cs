/*
 * A pop-up WinForms panel for choosing the tile, its rotation, its width and height, and whether
 * one tile or a grid of tiles is used. Every control change goes through ValueChanged into
 * UpdateParametersForcibly, which reads all the controls and raises the static
 * UpdateSingleTileParameters event. Width and height are reloaded from
 * Get.TileSelector.CurrentTile when the panel is built, when it becomes visible, when the shared
 * current tile changes, and when a browser pick is accepted. Clicking the picture opens the tiles
 * browser, and a flag carries the pick through to the browser-closed callback. Confirming a value,
 * pressing OK or leaving the panel hides it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Svg;

using Priteza.Framework.Diagnostics;

using Priteza.Framework.DB;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Skin;
using Priteza.Framework.Document;
using Priteza.Framework;

namespace Priteza.Framework
{
    public sealed class SingleTilePanel : UserControl
	{
		private AdvancedPanel m_panelSingleTile;
		private SeparatedGroupBox m_groupTileAngle;
		internal RadioButton m_radioButton45Degrees;
		internal RadioButton m_radioButtonMinus45;
		internal RadioButton m_radioButtonZeroDegrees;
		private Label m_labelSelectTile;
		private AdvancedPictureBox m_pictureBoxSelectedTile;
		internal NumericUpDownEx m_numericAngle;
		internal RadioButton m_radioButtonCustomAngle;
		private readonly System.ComponentModel.Container components;

        private enum EnumSelectedTileChanged
        {
            None,
            TileSelected
        }
		/// <summary>
		/// Set to TileSelected by a left click on the picture and put back to None on every browser
		/// close, so a close that happens with the flag at None leaves the tile alone.
		/// </summary>
		private EnumSelectedTileChanged SelectedTileChanged_m;
		
		private SeparatedGroupBox m_groupBoxSize;
		private AdvancedLabel m_labelHeight;
		private AdvancedLabel m_labelWidth;
		private NumericUpDownEx m_upDownHeight;
		private NumericUpDownEx m_upDownWidth;
		private AdvancedButton m_buttonOriginalSize;
		internal AdvancedRadioButton m_radioButtonMultiTile;
		internal AdvancedRadioButton m_radioButtonSingle;
		private AdvancedLabel m_labelNumberHorizontal;
		internal NumericUpDownEx m_numericNumberHorizontal;
		private AdvancedLabel m_labelNumberVertical;
		internal NumericUpDownEx m_numericNumberVertical;
		private SeparatedGroupBox m_groupSingleMulti;
		private AdvancedButton m_buttonOk;
        private System.Windows.Forms.Panel m_panelBottom;

		
		/// <summary>
		/// Holds the delegate given to the operation manager for browser-closed notifications.
		/// </summary>
		private TileBrowserClosedHandler m_OnTileBrowserClosedHandler;
		/// <summary>
		/// Makes InitializeControls run on the first show only.
		/// </summary>
		private bool m_bIsFirstTime = true;
		
		public SingleTilePanel()
		{
			InitializeComponent();

			// These values override the designer's 1–20 range and starting value of 1, so the grid
			// counts run from 1 to 99 and start at 2.
			m_numericNumberHorizontal.Minimum = 1;
			m_numericNumberHorizontal.Maximum = 99;
			m_numericNumberHorizontal.Value = 2;
			m_numericNumberVertical.Minimum = 1;
			m_numericNumberVertical.Maximum = 99;
			m_numericNumberVertical.Value = 2;

			m_numericAngle.ValueConfirmedEvent += new EventHandler( ValueConfirmed );
			m_numericNumberHorizontal.ValueConfirmedEvent += new EventHandler( ValueConfirmed );
			m_numericNumberVertical.ValueConfirmedEvent += new EventHandler( ValueConfirmed );
			m_upDownWidth.ValueConfirmedEvent += new EventHandler( ValueConfirmed );
			m_upDownHeight.ValueConfirmedEvent += new EventHandler( ValueConfirmed );
			
			// Reads Get.TileSelector.CurrentTile at construction, so a current tile must already
			// exist when the panel is built.
			SetOriginalSize();
			Get.TileSelector.CurrentTileChangedEvent += new Priteza.Framework.Document.TileSelector.TileChangeHandler( ProcessTileSelected );
        }

        /// <summary>
        /// Confirming a value in any of the five numeric fields acts like pressing OK.
        /// </summary>
        private void ValueConfirmed(object sender, System.EventArgs e)
        {
            Ok_Click(sender, e);
        }

        private void InitializeControls()
        {
            // Called once from OnVisibleChanged, on the first time the panel becomes visible.
            SubscribeForOnBrowserClosedEvent();

			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_pictureBoxSelectedTile.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
		}

        private void SubscribeForOnBrowserClosedEvent()
        {
            try
            {
                m_OnTileBrowserClosedHandler = new TileBrowserClosedHandler( Proceess_TileBrowserClosed );
                // The operation is called by its signature string, so a failure shows up only at
                // run time and is handled by the catch below.
                Get.OperationManager.Execute( "void TilingFunctionality::SubscribeForClosingEvent(TileBrowserClosedHandler)", new object[] { m_OnTileBrowserClosedHandler } );
            }
            catch( Exception ex )
            {
                // The error is reported and the panel goes on without browser-closed
                // notifications, so picks made in the browser are never applied.
                ErrorManager.Report( "SingleTilePanel::constructor", "Error subscribing for tiles browser closing event", ex, "", true );
            }
        }

        private void Proceess_TileBrowserClosed(DialogResult result)
        {
            if (result != DialogResult.OK)
            {
                SelectedTileChanged_m = EnumSelectedTileChanged.None;
                return;
            }
            else
            {
                // A selected tile is fetched only when the browser was opened from this panel's
                // picture and closed with OK. Any other close only resets the flag.
                if (SelectedTileChanged_m == EnumSelectedTileChanged.TileSelected)
                {
                    Tile selectedTile = Get.OperationManager.Execute( "Tile TilingFunctionality::GetSelectedTile(void)", null ) as Tile;

                    if (selectedTile != null)
                    {
                        Get.TileSelector.CurrentTile = selectedTile;
                        // The new tile becomes the shared current tile, then the preview, size
                        // fields and listeners are updated from it.
                        m_pictureBoxSelectedTile.Image = TileImageManager.GetTileImage( Get.TileSelector.CurrentTile, m_pictureBoxSelectedTile.Size, false );
                        InitUpDownWidthAndHeight();
                        ValueChanged( null, System.EventArgs.Empty );
                    }
                }

                SelectedTileChanged_m = EnumSelectedTileChanged.None;
            }

        }

		private void InitUpDownWidthAndHeight()
		{
			m_upDownWidth.Value = (decimal)Get.TileSelector.CurrentTile.Width;
			m_upDownHeight.Value = (decimal)Get.TileSelector.CurrentTile.Height;
		}

        /// <summary>
        /// The panel becomes a child of the active form. Its right edge is aligned with the given
        /// screen X: with X = 800 and Width = 507, the left edge is at screen X 293 before
        /// conversion to client coordinates. If no form is active, nothing is shown.
        /// </summary>
        public void Show(Point locationOnScreen)
        {
            Parent = Form.ActiveForm;

            if (Parent == null)
            {
                return;
            }

            SendToBack();
            Visible = true;
            Location = Parent.PointToClient( new Point(locationOnScreen.X - Width, locationOnScreen.Y) );
            BringToFront();
            Show();
            Focus();
        }

        /// <summary>
        /// Handler for TileSelector.CurrentTileChangedEvent. It resets the size fields to the new
        /// tile and pushes the parameters again.
        /// </summary>
        private void ProcessTileSelected()
        {
            InitUpDownWidthAndHeight();
            ValueChanged( null, new System.EventArgs() );
        }
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		

        /// <summary>
        /// Losing focus hides the panel without raising OnSingleTilePanelOkPressed.
        /// </summary>
        private void Leave_theControl(object sender, System.EventArgs e)
        {
            Hide();
        }
		

		private void ValueChanged( object sender, System.EventArgs e )
		{
            UpdateParametersForcibly();
		}

        /// <summary>
        /// tileAngle is in radians. tileSize holds the width and height field values cut to whole
        /// numbers.
        /// </summary>
        public delegate void UpdateSingleTileParametersDelegate(bool isSingle, int numHorizontal, int numVertical, double tileAngle, Size tileSize);

        /// <summary>
        /// The event is static, so every subscriber gets the changes from any instance of this
        /// panel.
        /// </summary>
        public static event UpdateSingleTileParametersDelegate UpdateSingleTileParameters;

        public void UpdateParametersForcibly()
        {
            // The angle field can be used only while "Custom" is selected.
            m_numericAngle.Enabled = m_radioButtonCustomAngle.Checked;
            
            bool isSingle = m_radioButtonSingle.Checked;
            // The grid counts are sent even when single mode is chosen, and subscribers must
            // ignore them then.
            int numHorizontal = decimal.ToInt32( m_numericNumberHorizontal.Value );
            int numVertical   = decimal.ToInt32( m_numericNumberVertical.Value );

            double angle = 0;
            // The radio buttons are checked in order, and "0" falls through to the initial 0. A
            // custom value of 90 becomes 90 × π / 180 ≈ 1.571 rad, and 45 maps to π/4 ≈ 0.785.
            if (m_radioButton45Degrees.Checked)
            {
                angle = Math.PI / 4.0;
            }
            else if (m_radioButtonMinus45.Checked)
            {
                angle = -Math.PI / 4.0;
            }
            else if( m_radioButtonCustomAngle.Checked )
            {
                angle = ((double)m_numericAngle.Value) * Math.PI / 180.0;
            }

            // The designer limits both fields to 30–1000 with no decimals, so the int casts keep
            // the whole value.
            Size customTileSize = new Size((int)m_upDownWidth.Value, (int)m_upDownHeight.Value);
            if (UpdateSingleTileParameters != null)
            {
                UpdateSingleTileParameters(isSingle, numHorizontal, numVertical, angle, customTileSize);
            }
        }

        public void SetOriginalSize()
        {
            m_upDownWidth.Value  = (decimal)Get.TileSelector.CurrentTile.Width;
            m_upDownHeight.Value = (decimal)Get.TileSelector.CurrentTile.Height;
        }
		
        /// <summary>
        /// The sender passed on to subscribers is null.
        /// </summary>
        private void Ok_Click(object sender, System.EventArgs e)
        {
            Hide();

            if ( OnSingleTilePanelOkPressed != null )
            {
                OnSingleTilePanelOkPressed( null, System.EventArgs.Empty );
            }
        }

        public event System.EventHandler OnSingleTilePanelOkPressed;
		
		private void pictureBoxSelectedTile_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button opens the browser.
			if( e.Button != MouseButtons.Left )
			{
				return;
			}

            // The current tile and the Tile target are given to the browser before it is shown.
            // The flag is set before ShowTilesBrowser so that the close handler sees it.
            Get.OperationManager.Execute( "void TilingFunctionality::SetSelectedTile(Tile)", new object[] { Get.TileSelector.CurrentTile } );
            Get.OperationManager.Execute( "void TilingFunctionality::SetTargetSelection(TBObjects)", new object[] { TBObjects.Tile } );

            Cursor.Current = Cursors.WaitCursor;

            SelectedTileChanged_m = EnumSelectedTileChanged.TileSelected;

            Get.OperationManager.Execute( "void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { TBViewModes.Tiles, true, true } );
		}

		private void SingleTilePanel_VisibleChanged(object sender, System.EventArgs e)
		{
			if (!this.Visible)
			{
				return;
			}
			if (Get.TileSelector.CurrentTile != null)
			{
				m_pictureBoxSelectedTile.Image = TileImageManager.GetTileImage(Get.TileSelector.CurrentTile, m_pictureBoxSelectedTile.Size, false);
			}
		}

        /// <summary>
        /// base.OnVisibleChanged raises VisibleChanged, so SingleTilePanel_VisibleChanged refreshes
        /// the preview before the size fields are reloaded here. Each show resets width and height
        /// to the current tile's size and pushes the parameters again.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged( e );

            if (this.Visible)
            {
                if( m_bIsFirstTime )
                {
                    InitializeControls();
                    m_bIsFirstTime = false;
                }

                InitUpDownWidthAndHeight();
                ValueChanged( null, System.EventArgs.Empty );
            }
        }
		
		private void ButtonOriginalSize_Click(object sender, EventArgs e)
		{
			SetOriginalSize();
			ValueChanged(null, e);
		}

        private void UpDownWidthAndHeight_ValueChanged(object sender, EventArgs e)
        {
            ValueChanged( sender, e );
        }

        /// <summary>
        /// The horizontal and vertical counts and their labels are enabled only in multi-tile mode.
        /// Both mode radio buttons are wired here.
        /// </summary>
        private void SingleMulti_ValueChanged(object sender, System.EventArgs e)
        {
            bool isMulti = m_radioButtonMultiTile.Checked;

            m_numericNumberHorizontal.Enabled = isMulti;
            m_numericNumberVertical.Enabled   = isMulti;
            m_labelNumberHorizontal.Enabled   = isMulti;
            m_labelNumberVertical.Enabled     = isMulti;
            
            ValueChanged( sender, e );
        }

		/// <summary>
		/// Layout built in the designer. It sets the width and height fields to 30–1000, the angle
		/// field to 0–360 in steps of 5, and the grid counts to 1–20. It wires the radio buttons
		/// and numeric fields to ValueChanged and the Leave event to hiding the panel.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_panelSingleTile = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxSize = new Priteza.Framework.Skin.Controls.SeparatedGroupBox();
            this.m_buttonOriginalSize = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelHeight = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_upDownHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_upDownWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_groupSingleMulti = new Priteza.Framework.Skin.Controls.SeparatedGroupBox();
            this.m_radioButtonMultiTile = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonSingle = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_labelNumberHorizontal = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericNumberHorizontal = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelNumberVertical = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericNumberVertical = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_groupTileAngle = new Priteza.Framework.Skin.Controls.SeparatedGroupBox();
            this.m_numericAngle = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_radioButtonMinus45 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButton45Degrees = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonZeroDegrees = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonCustomAngle = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_labelSelectTile = new System.Windows.Forms.Label();
            this.m_pictureBoxSelectedTile = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_panelSingleTile.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.m_groupBoxSize.SuspendLayout();
            this.m_groupSingleMulti.SuspendLayout();
            this.m_groupTileAngle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSelectedTile)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelSingleTile
            // 
            this.m_panelSingleTile.Advanced3DBorder = false;
            this.m_panelSingleTile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelSingleTile.BackColorGradient = System.Drawing.Color.White;
            this.m_panelSingleTile.Controls.Add(this.m_panelBottom);
            this.m_panelSingleTile.Controls.Add(this.m_groupBoxSize);
            this.m_panelSingleTile.Controls.Add(this.m_groupSingleMulti);
            this.m_panelSingleTile.Controls.Add(this.m_groupTileAngle);
            this.m_panelSingleTile.Controls.Add(this.m_labelSelectTile);
            this.m_panelSingleTile.Controls.Add(this.m_pictureBoxSelectedTile);
            this.m_panelSingleTile.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelSingleTile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelSingleTile.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelSingleTile.IsCurrent = false;
            this.m_panelSingleTile.Location = new System.Drawing.Point(0, 0);
            this.m_panelSingleTile.Name = "m_panelSingleTile";
            this.m_panelSingleTile.NeedPaintDeepness = false;
            this.m_panelSingleTile.Size = new System.Drawing.Size(507, 460);
            this.m_panelSingleTile.TabIndex = 0;
            this.m_panelSingleTile.UseGradient = false;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 376);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(507, 84);
            this.m_panelBottom.TabIndex = 20;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Location = new System.Drawing.Point(419, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 19;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // m_groupBoxSize
            // 
            this.m_groupBoxSize.BackColor = System.Drawing.Color.Transparent;
            this.m_groupBoxSize.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxSize.Controls.Add(this.m_buttonOriginalSize);
            this.m_groupBoxSize.Controls.Add(this.m_labelHeight);
            this.m_groupBoxSize.Controls.Add(this.m_labelWidth);
            this.m_groupBoxSize.Controls.Add(this.m_upDownHeight);
            this.m_groupBoxSize.Controls.Add(this.m_upDownWidth);
            this.m_groupBoxSize.DrawLeftLine = false;
            this.m_groupBoxSize.Location = new System.Drawing.Point(204, 103);
            this.m_groupBoxSize.Name = "m_groupBoxSize";
            this.m_groupBoxSize.Size = new System.Drawing.Size(300, 106);
            this.m_groupBoxSize.TabIndex = 14;
            this.m_groupBoxSize.TabStop = false;
            this.m_groupBoxSize.Text = "Tile Size";
            this.m_groupBoxSize.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_buttonOriginalSize
            // 
            this.m_buttonOriginalSize.AdvancedMode = false;
            this.m_buttonOriginalSize.AutoCheck = false;
            this.m_buttonOriginalSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOriginalSize.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOriginalSize.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOriginalSize.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOriginalSize.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOriginalSize.Checked = false;
            this.m_buttonOriginalSize.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOriginalSize.Description = "Returns to tile original size";
            this.m_buttonOriginalSize.DisabledIcon = null;
            this.m_buttonOriginalSize.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOriginalSize.Icon = null;
            this.m_buttonOriginalSize.IconMouseDown = null;
            this.m_buttonOriginalSize.IconMouseOver = null;
            this.m_buttonOriginalSize.Location = new System.Drawing.Point(55, 86);
            this.m_buttonOriginalSize.Name = "m_buttonOriginalSize";
            this.m_buttonOriginalSize.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOriginalSize.ShowDialogIndicator = false;
            this.m_buttonOriginalSize.ShowSettingsIndicator = false;
            this.m_buttonOriginalSize.Size = new System.Drawing.Size(188, 20);
            this.m_buttonOriginalSize.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonOriginalSize.TabIndex = 18;
            this.m_buttonOriginalSize.Text = "Reset";
            this.m_buttonOriginalSize.TextAntiAlias = false;
            this.m_buttonOriginalSize.TextOffset = 0;
            this.m_buttonOriginalSize.UseVisualStyleBackColor = false;
            this.m_buttonOriginalSize.Click += new System.EventHandler(this.ButtonOriginalSize_Click);
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelHeight.Location = new System.Drawing.Point(167, 35);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(88, 16);
            this.m_labelHeight.TabIndex = 17;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWidth.Location = new System.Drawing.Point(18, 35);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(88, 16);
            this.m_labelWidth.TabIndex = 16;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_upDownHeight
            // 
            this.m_upDownHeight.BackColor = System.Drawing.Color.White;
            this.m_upDownHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_upDownHeight.DecimalPlaces = 0;
            this.m_upDownHeight.Empty = false;
            this.m_upDownHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_upDownHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_upDownHeight.ListIncrement = new decimal[] {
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
            this.m_upDownHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_upDownHeight.Location = new System.Drawing.Point(167, 54);
            this.m_upDownHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_upDownHeight.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_upDownHeight.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.m_upDownHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_upDownHeight.Name = "m_upDownHeight";
            this.m_upDownHeight.QuickMode = false;
            this.m_upDownHeight.ReadOnly = false;
            this.m_upDownHeight.Size = new System.Drawing.Size(136, 20);
            this.m_upDownHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_upDownHeight.TabIndex = 15;
            this.m_upDownHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_upDownHeight.UnitID = Unit.UnitID.mm;
            this.m_upDownHeight.UseUnitsFromSettings = true;
            this.m_upDownHeight.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.m_upDownHeight.VisibleButtons = true;
            this.m_upDownHeight.VisibleIncrementButton = true;
            this.m_upDownHeight.VisibleUnit = true;
            this.m_upDownHeight.ValueChanged += new System.EventHandler(this.UpDownWidthAndHeight_ValueChanged);
            // 
            // m_upDownWidth
            // 
            this.m_upDownWidth.BackColor = System.Drawing.Color.White;
            this.m_upDownWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_upDownWidth.DecimalPlaces = 0;
            this.m_upDownWidth.Empty = false;
            this.m_upDownWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_upDownWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_upDownWidth.ListIncrement = new decimal[] {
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
            this.m_upDownWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_upDownWidth.Location = new System.Drawing.Point(18, 54);
            this.m_upDownWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_upDownWidth.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_upDownWidth.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.m_upDownWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_upDownWidth.Name = "m_upDownWidth";
            this.m_upDownWidth.QuickMode = false;
            this.m_upDownWidth.ReadOnly = false;
            this.m_upDownWidth.Size = new System.Drawing.Size(136, 20);
            this.m_upDownWidth.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_upDownWidth.TabIndex = 14;
            this.m_upDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_upDownWidth.UnitID = Unit.UnitID.mm;
            this.m_upDownWidth.UseUnitsFromSettings = true;
            this.m_upDownWidth.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.m_upDownWidth.VisibleButtons = true;
            this.m_upDownWidth.VisibleIncrementButton = true;
            this.m_upDownWidth.VisibleUnit = true;
            this.m_upDownWidth.ValueChanged += new System.EventHandler(this.UpDownWidthAndHeight_ValueChanged);
            // 
            // m_groupSingleMulti
            // 
            this.m_groupSingleMulti.BackColor = System.Drawing.Color.Transparent;
            this.m_groupSingleMulti.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupSingleMulti.Controls.Add(this.m_radioButtonMultiTile);
            this.m_groupSingleMulti.Controls.Add(this.m_radioButtonSingle);
            this.m_groupSingleMulti.Controls.Add(this.m_labelNumberHorizontal);
            this.m_groupSingleMulti.Controls.Add(this.m_numericNumberHorizontal);
            this.m_groupSingleMulti.Controls.Add(this.m_labelNumberVertical);
            this.m_groupSingleMulti.Controls.Add(this.m_numericNumberVertical);
            this.m_groupSingleMulti.DrawLeftLine = false;
            this.m_groupSingleMulti.Location = new System.Drawing.Point(3, 223);
            this.m_groupSingleMulti.Name = "m_groupSingleMulti";
            this.m_groupSingleMulti.Size = new System.Drawing.Size(501, 140);
            this.m_groupSingleMulti.TabIndex = 9;
            this.m_groupSingleMulti.TabStop = false;
            this.m_groupSingleMulti.Text = "Type";
            this.m_groupSingleMulti.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_radioButtonMultiTile
            // 
            this.m_radioButtonMultiTile.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonMultiTile.Checked = true;
            this.m_radioButtonMultiTile.Location = new System.Drawing.Point(150, 51);
            this.m_radioButtonMultiTile.Name = "m_radioButtonMultiTile";
            this.m_radioButtonMultiTile.Size = new System.Drawing.Size(191, 24);
            this.m_radioButtonMultiTile.TabIndex = 9;
            this.m_radioButtonMultiTile.TabStop = true;
            this.m_radioButtonMultiTile.Text = "Multi Tile";
            this.m_radioButtonMultiTile.UseVisualStyleBackColor = false;
            this.m_radioButtonMultiTile.CheckedChanged += new System.EventHandler(this.SingleMulti_ValueChanged);
            // 
            // m_radioButtonSingle
            // 
            this.m_radioButtonSingle.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonSingle.Checked = true;
            this.m_radioButtonSingle.Location = new System.Drawing.Point(150, 19);
            this.m_radioButtonSingle.Name = "m_radioButtonSingle";
            this.m_radioButtonSingle.Size = new System.Drawing.Size(191, 24);
            this.m_radioButtonSingle.TabIndex = 8;
            this.m_radioButtonSingle.TabStop = true;
            this.m_radioButtonSingle.Text = "Single Tile";
            this.m_radioButtonSingle.UseVisualStyleBackColor = false;
            this.m_radioButtonSingle.CheckedChanged += new System.EventHandler(this.SingleMulti_ValueChanged);
            // 
            // m_labelNumberHorizontal
            // 
            this.m_labelNumberHorizontal.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumberHorizontal.Location = new System.Drawing.Point(87, 76);
            this.m_labelNumberHorizontal.Name = "m_labelNumberHorizontal";
            this.m_labelNumberHorizontal.Size = new System.Drawing.Size(186, 20);
            this.m_labelNumberHorizontal.TabIndex = 0;
            this.m_labelNumberHorizontal.Text = "Number horizontal:";
            this.m_labelNumberHorizontal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericNumberHorizontal
            // 
            this.m_numericNumberHorizontal.BackColor = System.Drawing.Color.White;
            this.m_numericNumberHorizontal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericNumberHorizontal.DecimalPlaces = 0;
            this.m_numericNumberHorizontal.Empty = false;
            this.m_numericNumberHorizontal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberHorizontal.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberHorizontal.ListIncrement = new decimal[] {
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
            this.m_numericNumberHorizontal.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericNumberHorizontal.Location = new System.Drawing.Point(279, 76);
            this.m_numericNumberHorizontal.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.m_numericNumberHorizontal.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericNumberHorizontal.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberHorizontal.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericNumberHorizontal.Name = "m_numericNumberHorizontal";
            this.m_numericNumberHorizontal.QuickMode = false;
            this.m_numericNumberHorizontal.ReadOnly = false;
            this.m_numericNumberHorizontal.Size = new System.Drawing.Size(72, 20);
            this.m_numericNumberHorizontal.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericNumberHorizontal.TabIndex = 1;
            this.m_numericNumberHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericNumberHorizontal.UnitID = Unit.UnitID.mm;
            this.m_numericNumberHorizontal.UseUnitsFromSettings = false;
            this.m_numericNumberHorizontal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberHorizontal.VisibleButtons = true;
            this.m_numericNumberHorizontal.VisibleIncrementButton = false;
            this.m_numericNumberHorizontal.VisibleUnit = false;
            this.m_numericNumberHorizontal.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_labelNumberVertical
            // 
            this.m_labelNumberVertical.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumberVertical.Location = new System.Drawing.Point(63, 102);
            this.m_labelNumberVertical.Name = "m_labelNumberVertical";
            this.m_labelNumberVertical.Size = new System.Drawing.Size(200, 20);
            this.m_labelNumberVertical.TabIndex = 2;
            this.m_labelNumberVertical.Text = "Number vertical:";
            this.m_labelNumberVertical.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericNumberVertical
            // 
            this.m_numericNumberVertical.BackColor = System.Drawing.Color.White;
            this.m_numericNumberVertical.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericNumberVertical.DecimalPlaces = 0;
            this.m_numericNumberVertical.Empty = false;
            this.m_numericNumberVertical.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberVertical.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberVertical.ListIncrement = new decimal[] {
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
            this.m_numericNumberVertical.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericNumberVertical.Location = new System.Drawing.Point(279, 102);
            this.m_numericNumberVertical.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.m_numericNumberVertical.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericNumberVertical.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberVertical.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericNumberVertical.Name = "m_numericNumberVertical";
            this.m_numericNumberVertical.QuickMode = false;
            this.m_numericNumberVertical.ReadOnly = false;
            this.m_numericNumberVertical.Size = new System.Drawing.Size(72, 20);
            this.m_numericNumberVertical.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericNumberVertical.TabIndex = 3;
            this.m_numericNumberVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericNumberVertical.UnitID = Unit.UnitID.mm;
            this.m_numericNumberVertical.UseUnitsFromSettings = false;
            this.m_numericNumberVertical.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericNumberVertical.VisibleButtons = true;
            this.m_numericNumberVertical.VisibleIncrementButton = false;
            this.m_numericNumberVertical.VisibleUnit = false;
            this.m_numericNumberVertical.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_groupTileAngle
            // 
            this.m_groupTileAngle.BackColor = System.Drawing.Color.Transparent;
            this.m_groupTileAngle.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupTileAngle.Controls.Add(this.m_numericAngle);
            this.m_groupTileAngle.Controls.Add(this.m_radioButtonMinus45);
            this.m_groupTileAngle.Controls.Add(this.m_radioButton45Degrees);
            this.m_groupTileAngle.Controls.Add(this.m_radioButtonZeroDegrees);
            this.m_groupTileAngle.Controls.Add(this.m_radioButtonCustomAngle);
            this.m_groupTileAngle.DrawLeftLine = false;
            this.m_groupTileAngle.Location = new System.Drawing.Point(204, 21);
            this.m_groupTileAngle.Name = "m_groupTileAngle";
            this.m_groupTileAngle.Size = new System.Drawing.Size(300, 82);
            this.m_groupTileAngle.TabIndex = 8;
            this.m_groupTileAngle.TabStop = false;
            this.m_groupTileAngle.Text = "Tile Angle";
            this.m_groupTileAngle.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_numericAngle
            // 
            this.m_numericAngle.BackColor = System.Drawing.Color.White;
            this.m_numericAngle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericAngle.DecimalPlaces = 0;
            this.m_numericAngle.Empty = false;
            this.m_numericAngle.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.m_numericAngle.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericAngle.ListIncrement = new decimal[] {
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
            this.m_numericAngle.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericAngle.Location = new System.Drawing.Point(160, 60);
            this.m_numericAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.m_numericAngle.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericAngle.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericAngle.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericAngle.Name = "m_numericAngle";
            this.m_numericAngle.QuickMode = false;
            this.m_numericAngle.ReadOnly = false;
            this.m_numericAngle.Size = new System.Drawing.Size(72, 20);
            this.m_numericAngle.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericAngle.TabIndex = 11;
            this.m_numericAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericAngle.UnitID = Unit.UnitID.mm;
            this.m_numericAngle.UseUnitsFromSettings = false;
            this.m_numericAngle.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericAngle.VisibleButtons = true;
            this.m_numericAngle.VisibleIncrementButton = false;
            this.m_numericAngle.VisibleUnit = false;
            this.m_numericAngle.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_radioButtonMinus45
            // 
            this.m_radioButtonMinus45.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonMinus45.Location = new System.Drawing.Point(168, 35);
            this.m_radioButtonMinus45.Name = "m_radioButtonMinus45";
            this.m_radioButtonMinus45.Size = new System.Drawing.Size(50, 16);
            this.m_radioButtonMinus45.TabIndex = 9;
            this.m_radioButtonMinus45.Text = "-45";
            this.m_radioButtonMinus45.UseVisualStyleBackColor = false;
            this.m_radioButtonMinus45.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_radioButton45Degrees
            // 
            this.m_radioButton45Degrees.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButton45Degrees.Location = new System.Drawing.Point(118, 35);
            this.m_radioButton45Degrees.Name = "m_radioButton45Degrees";
            this.m_radioButton45Degrees.Size = new System.Drawing.Size(40, 16);
            this.m_radioButton45Degrees.TabIndex = 8;
            this.m_radioButton45Degrees.Text = "45";
            this.m_radioButton45Degrees.UseVisualStyleBackColor = false;
            this.m_radioButton45Degrees.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_radioButtonZeroDegrees
            // 
            this.m_radioButtonZeroDegrees.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonZeroDegrees.Checked = true;
            this.m_radioButtonZeroDegrees.Location = new System.Drawing.Point(68, 35);
            this.m_radioButtonZeroDegrees.Name = "m_radioButtonZeroDegrees";
            this.m_radioButtonZeroDegrees.Size = new System.Drawing.Size(40, 16);
            this.m_radioButtonZeroDegrees.TabIndex = 7;
            this.m_radioButtonZeroDegrees.TabStop = true;
            this.m_radioButtonZeroDegrees.Text = "0";
            this.m_radioButtonZeroDegrees.UseVisualStyleBackColor = false;
            this.m_radioButtonZeroDegrees.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_radioButtonCustomAngle
            // 
            this.m_radioButtonCustomAngle.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonCustomAngle.Location = new System.Drawing.Point(68, 56);
            this.m_radioButtonCustomAngle.Name = "m_radioButtonCustomAngle";
            this.m_radioButtonCustomAngle.Size = new System.Drawing.Size(90, 32);
            this.m_radioButtonCustomAngle.TabIndex = 9;
            this.m_radioButtonCustomAngle.Text = "Custom";
            this.m_radioButtonCustomAngle.UseVisualStyleBackColor = false;
            this.m_radioButtonCustomAngle.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_labelSelectTile
            // 
            this.m_labelSelectTile.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSelectTile.Location = new System.Drawing.Point(3, 15);
            this.m_labelSelectTile.Name = "m_labelSelectTile";
            this.m_labelSelectTile.Size = new System.Drawing.Size(136, 16);
            this.m_labelSelectTile.TabIndex = 7;
            this.m_labelSelectTile.Text = "Selected Tile:";
            // 
            // m_pictureBoxSelectedTile
            // 
            this.m_pictureBoxSelectedTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxSelectedTile.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxSelectedTile.Location = new System.Drawing.Point(3, 34);
            this.m_pictureBoxSelectedTile.Name = "m_pictureBoxSelectedTile";
            this.m_pictureBoxSelectedTile.ShowDialogIndicator = false;
            this.m_pictureBoxSelectedTile.ShowSettingsIndicator = false;
            this.m_pictureBoxSelectedTile.Size = new System.Drawing.Size(195, 183);
            this.m_pictureBoxSelectedTile.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Flat;
            this.m_pictureBoxSelectedTile.TabIndex = 6;
            this.m_pictureBoxSelectedTile.TabStop = false;
            this.m_pictureBoxSelectedTile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSelectedTile_MouseDown);
            // 
            // SingleTilePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelSingleTile);
            this.Name = "SingleTilePanel";
            this.Size = new System.Drawing.Size(507, 470);
            this.VisibleChanged += new System.EventHandler(this.SingleTilePanel_VisibleChanged);
            this.Leave += new System.EventHandler(this.Leave_theControl);
            this.m_panelSingleTile.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.m_groupBoxSize.ResumeLayout(false);
            this.m_groupSingleMulti.ResumeLayout(false);
            this.m_groupTileAngle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSelectedTile)).EndInit();
            this.ResumeLayout(false);

		}

	}
}
