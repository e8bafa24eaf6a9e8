/*
 * A WinForms user control for editing one decimal value. The value is held internally and shown
 * divided by a unit multiplier, or converted from millimetres to feet and inches on the imperial
 * path. Typed text is parsed when focus leaves the box, when Enter is pressed, on Validated, or on
 * qualifying key-ups in QuickMode. Parsing clamps the number to Minimum–Maximum, stores it,
 * re-renders it through SetValues and raises ValueChanged. The plus and minus buttons and the
 * mouse wheel step the value through IncreaseDecrease, and a held button repeats with acceleration
 * on a timer. The step button opens a menu of increments. OnLoad must run before any button press,
 * because the timer, the icons and the unit and skin subscriptions are created only in
 * InitControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	[DefaultProperty("Value")]
	[DefaultEvent("ValueChanged")]
	public class NumericUpDownEx : UserControl
	{
		/// <summary>
		/// Characters treated as part of a number: digits, both decimal separators, signs, the four
		/// arithmetic operators and backspace (char 8). IsDigit uses them to split a number from
		/// its unit suffix and to filter keys when the unit is hidden.
		/// </summary>
		public static readonly char[] Digits = new[]
		{
			'1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '.', ',', '-', '+', '*', '/', Convert.ToChar(8)
		};

		#region Private Fields

		/// <summary>
		/// Metric step in display units; IncreaseDecrease scales it by GetUnitMultiplier before
		/// adding it to _value.
		/// </summary>
		private decimal _increment = 0.1m;
		/// <summary>
		/// Imperial step in inches, also scaled by GetUnitMultiplier when stepping.
		/// </summary>
		private decimal _incrementImperial = 1;
		private Timer _timer;
		private ContextMenuStrip _contextMenuStrip;
		private ToolStripMenuItem _cutToolStripMenuItem;
		private ToolStripMenuItem _copyToolStripMenuItem;
		private ToolStripMenuItem _pasteToolStripMenuItem;
		private ToolStripMenuItem _deleteToolStripMenuItem;
		private ToolStripMenuItem _selectAllToolStripMenuItem;
		private ToolStripSeparator _separator;
		/// <summary>
		/// Offered by the step menu; with settings-driven millimetres each entry is shown and
		/// applied multiplied by 10 and truncated to an integer.
		/// </summary>
		private decimal[] _listIncrement = { 0.1m, 0.5m, 1, 5, 10, 50, 100 };
		/// <summary>
		/// Inch strings parsed by Unit.ConvertInchStringToDouble; the menu maps a clicked item back
		/// to this array by index.
		/// </summary>
		private string[] _listIncrementForImperialSystem = { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
		private Panel _textBoxNumericPanel;
		private NumericTextBox _textBoxNumeric;
		private AdvancedButton _buttonStep;
		private AdvancedButton _buttonPlus;
		private AdvancedButton _buttonMinus;
		private Panel _buttonsPanel;
		private IContainer _components;

		/// <summary>
		/// Stored in the units that Minimum, Maximum and the scaled increments use, not in the
		/// displayed unit.
		/// </summary>
		private decimal _value;
		/// <summary>
		/// Tick count at button press; ButtonTimer_Event measures elapsed time from it to speed up
		/// repeating.
		/// </summary>
		private int _startTickCount;
		private int _decimalPlaces = 2;
		private Unit.MeasurementSystem _measurementSystem = Unit.MeasurementSystem.Metric;
		private bool _visibleUnit = true;
		private bool _visibleIncrementButton = true;
		/// <summary>
		/// Direction for IncreaseDecrease, set by the button pressed or the wheel delta sign.
		/// </summary>
		private bool _isPlus;
		private bool _visibleButtons = true;
		private bool _empty;
		/// <summary>
		/// True while Ctrl+C or Ctrl+V is down, letting KeyPress through the digit-only filter.
		/// </summary>
		private bool _rightPressed;
		/// <summary>
		/// When null, DefaultUnit and unit-change rescaling do nothing.
		/// </summary>
		private decimal? _incrementDefault;
		/// <summary>
		/// Set by every step in IncreaseDecrease and cleared when the text box confirms a value or
		/// Enter is pressed.
		/// </summary>
		public bool ValueChangedByIncrement { get; private set; }

		private Unit.UnitID _unitID;
		/// <summary>
		/// Indicates if the unit is taken from settings or from UnitID property
		/// </summary>
		private bool _isUnitBasedOnSettings;

		/// <summary>
		/// Keeps OnLoad's one-time setup from repeating when the control is loaded again.
		/// </summary>
		private bool _isInitialized;
		/// <summary>
		/// Unit seen at the last unit change, used to detect cm↔mm switches.
		/// </summary>
		private Unit _lastUnit;
		/// <summary>
		/// Set on GotFocus so that the next MouseDown strips the unit and selects all again, then
		/// clears it.
		/// </summary>
		private bool _isTextBoxNumericMouseDownCalled;
		#endregion



		/// <summary>
		/// Relayed from the inner text box after ValueChangedByIncrement is cleared.
		/// </summary>
		public event EventHandler ValueConfirmedEvent;
		#region Constructor

		/// <summary>
		/// InitializeComponent wires the button mouse handlers; the constructor adds the focus,
		/// Enter-key and confirmation handlers, which Dispose removes.
		/// </summary>
		public NumericUpDownEx()
		{
			InitializeComponent();

			// The panel takes the schema's control colour, not the new BackColor.
			BackColorChanged += (a, b) => _textBoxNumericPanel.BackColor = ColorSchema.ControlBackColor;

			_textBoxNumeric.Enter += TextBoxNumericEnter;
			_textBoxNumeric.MouseDown += TextBoxNumericMouseDownOnFocus;
			_textBoxNumeric.GotFocus += TextBoxNumericGotFocus;
			_textBoxNumeric.LostFocus += OnTextBoxNumericLostFocus;
			_buttonPlus.LostFocus += LostFocus;
			_buttonMinus.LostFocus += LostFocus;
			_buttonPlus.MouseLeave += LostFocus;
			_buttonMinus.MouseLeave += LostFocus;
			_textBoxNumeric.EnterKeyPressed += TextBoxEnterPressed;
			_textBoxNumeric.ValueConfirmedEvent += OnValueConfirmed;

			IsIncrementOnMouseWheel = true;

			Get.EditionManager.EditionLoadedEvent += LoadStringsFromResourceManager;
		}

		private void OnValueConfirmed(object sender, EventArgs e)
		{
			ValueChangedByIncrement = false;
			ValueConfirmedEvent?.Invoke(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Enter commits the typed text through the same parse path as losing focus.
		/// </summary>
		private void TextBoxEnterPressed(object sender, EventArgs eventArgs)
		{
			ValueChangedByIncrement = false;
			TextBoxNumericLostFocus();
		}

		/// <summary>
		/// Also detaches the handlers added in OnLoad and InitControl; removing a delegate that was
		/// never added has no effect in C#.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_components != null) _components.Dispose();

				_textBoxNumeric.Enter -= TextBoxNumericEnter;
				_textBoxNumeric.MouseDown -= TextBoxNumericMouseDownOnFocus;
				_textBoxNumeric.GotFocus -= TextBoxNumericGotFocus;
				_textBoxNumeric.LostFocus -= OnTextBoxNumericLostFocus;
				_buttonPlus.LostFocus -= LostFocus;
				_buttonPlus.MouseLeave -= LostFocus;
				_buttonPlus.MouseDown -= ButtonPlusMouseDown;
				_buttonPlus.MouseUp -= ButtonUpMouseUp;
				_buttonMinus.LostFocus -= LostFocus;
				_buttonMinus.MouseDown -= ButtonMinusMouseDown;
				_buttonMinus.MouseUp -= ButtonMinusMouseUp;
				_buttonMinus.MouseLeave -= LostFocus;
				_buttonStep.MouseDown -= ButtonStepAndUnitMouseDown;
				_textBoxNumeric.EnterKeyPressed -= TextBoxEnterPressed;
				_textBoxNumeric.ValueConfirmedEvent -= OnValueConfirmed;
				Get.EditionManager.EditionLoadedEvent -= LoadStringsFromResourceManager;
				Get.UIManager.MeasurementSystemUnitChanged -= UIManagerMeasurementSystemUnitChanged;
				Get.SkinManager.SkinThemeChanged -= SkinManagerSkinThemeChanged;
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_components = new System.ComponentModel.Container();

			_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(_components);
			_cutToolStripMenuItem = new AdvancedToolStripMenuItem();
			_copyToolStripMenuItem = new AdvancedToolStripMenuItem();
			_pasteToolStripMenuItem = new AdvancedToolStripMenuItem();
			_deleteToolStripMenuItem = new AdvancedToolStripMenuItem();
			_separator = new System.Windows.Forms.ToolStripSeparator();
			_selectAllToolStripMenuItem = new AdvancedToolStripMenuItem();
			_buttonPlus = new AdvancedButton();
			_buttonStep = new AdvancedButton();
			_buttonMinus = new AdvancedButton();
			_textBoxNumericPanel = new Panel();
			_textBoxNumeric = new NumericTextBox();
			_buttonsPanel = new Panel();
			_contextMenuStrip.SuspendLayout();
			_textBoxNumericPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _contextMenuStrip
			// 
			_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			_cutToolStripMenuItem,
			_copyToolStripMenuItem,
			_pasteToolStripMenuItem,
			_deleteToolStripMenuItem,
			_separator,
			_selectAllToolStripMenuItem});
			_contextMenuStrip.Name = "m_contextTextBoxMenu";
			_contextMenuStrip.Size = new System.Drawing.Size(123, 120);
			_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(_contextMenuStrip_Opening);
			// 
			// _cutToolStripMenuItem
			// 
			_cutToolStripMenuItem.Name = "m_menuItemCut";
			_cutToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			_cutToolStripMenuItem.Text = "Cut";
			_cutToolStripMenuItem.Click += new System.EventHandler(_cutToolStripMenuItem_Click);
			// 
			// _copyToolStripMenuItem
			// 
			_copyToolStripMenuItem.Name = "m_menuItemCopy";
			_copyToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			_copyToolStripMenuItem.Text = "Copy";
			_copyToolStripMenuItem.Click += new System.EventHandler(_copyToolStripMenuItem_Click);
			// 
			// _pasteToolStripMenuItem
			// 
			_pasteToolStripMenuItem.Name = "m_menuItemPaste";
			_pasteToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			_pasteToolStripMenuItem.Text = "Paste";
			_pasteToolStripMenuItem.Click += new System.EventHandler(_pasteToolStripMenuItem_Click);
			// 
			// _deleteToolStripMenuItem
			// 
			_deleteToolStripMenuItem.Name = "m_menuItemDelete";
			_deleteToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			_deleteToolStripMenuItem.Text = "Delete";
			_deleteToolStripMenuItem.Click += new System.EventHandler(_deleteToolStripMenuItem_Click);
			// 
			// _separator
			// 
			_separator.Name = "m_menuSepator";
			_separator.Size = new System.Drawing.Size(119, 6);
			// 
			// _selectAllToolStripMenuItem
			// 
			_selectAllToolStripMenuItem.Name = "m_menuItemSelectAll";
			_selectAllToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			_selectAllToolStripMenuItem.Text = "Select All";
			_selectAllToolStripMenuItem.Click += new System.EventHandler(_selectAllToolStripMenuItem_Click);
			// 
			// _buttonPlus
			// 
			_buttonPlus.ActiveTextColor = false;
			_buttonPlus.AdvancedMode = false;
			_buttonPlus.AutoCheck = false;
			_buttonPlus.AutoScaleIcon = false;
			_buttonPlus.BackColorGradient = System.Drawing.Color.White;
			_buttonPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			_buttonPlus.BorderStyleLeft = BorderStyles.None;
			_buttonPlus.BorderStyleRight = BorderStyles.None;
			_buttonPlus.BottomColorGradient = System.Drawing.Color.Empty;
			_buttonPlus.Checked = false;
			_buttonPlus.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			_buttonPlus.Description = "";
			_buttonPlus.DisabledIcon = null;
			_buttonPlus.Dock = System.Windows.Forms.DockStyle.Right;
			_buttonPlus.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			_buttonPlus.Icon = null;
			_buttonPlus.IconMouseDown = null;
			_buttonPlus.IconMouseOver = null;
			_buttonPlus.Id = null;
			_buttonPlus.IgnoreSkin = false;
			_buttonPlus.Location = new System.Drawing.Point(120, 0);
			_buttonPlus.Name = "m_buttonPlus";
			_buttonPlus.Orientation = System.Windows.Forms.Orientation.Horizontal;
			_buttonPlus.ShowDialogIndicator = false;
			_buttonPlus.ShowSettingsIndicator = false;
			_buttonPlus.Size = new System.Drawing.Size(24, 20);
			_buttonPlus.Style = ButtonStyles.Flat;
			_buttonPlus.TabIndex = 3;
			_buttonPlus.TabStop = false;
			_buttonPlus.TextAntiAlias = false;
			_buttonPlus.TextOffset = 0;
			_buttonPlus.UseOverline = false;
			_buttonPlus.UseRightLine = false;
			_buttonPlus.UseVisualStyleBackColor = false;
			_buttonPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(ButtonPlusMouseDown);
			_buttonPlus.MouseUp += new System.Windows.Forms.MouseEventHandler(ButtonUpMouseUp);
			_buttonPlus.Visible = false;
			// 
			// _buttonStep
			// 
			_buttonStep.ActiveTextColor = false;
			_buttonStep.AdvancedMode = false;
			_buttonStep.AutoCheck = false;
			_buttonStep.AutoScaleIcon = false;
			_buttonStep.BackColor = System.Drawing.Color.Transparent;
			_buttonStep.BackColorGradient = System.Drawing.Color.White;
			_buttonStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			_buttonStep.BorderStyleLeft = BorderStyles.None;
			_buttonStep.BorderStyleRight = BorderStyles.None;
			_buttonStep.BottomColorGradient = System.Drawing.Color.Empty;
			_buttonStep.Checked = false;
			_buttonStep.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			_buttonStep.Description = "";
			_buttonStep.DisabledIcon = null;
			_buttonStep.Dock = System.Windows.Forms.DockStyle.Right;
			_buttonStep.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			_buttonStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			_buttonStep.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			_buttonStep.Icon = null;
			_buttonStep.IconMouseDown = null;
			_buttonStep.IconMouseOver = null;
			_buttonStep.Id = null;
			_buttonStep.IgnoreSkin = true;
			_buttonStep.Location = new System.Drawing.Point(88, 0);
			_buttonStep.Name = "m_buttonStep";
			_buttonStep.Orientation = System.Windows.Forms.Orientation.Horizontal;
			_buttonStep.ShowDialogIndicator = false;
			_buttonStep.ShowSettingsIndicator = false;
			_buttonStep.Size = new System.Drawing.Size(32, 20);
			_buttonStep.Style = ButtonStyles.Standard;
			_buttonStep.TabIndex = 2;
			_buttonStep.TabStop = false;
			_buttonStep.Text = "0,1";
			_buttonStep.TextAntiAlias = false;
			_buttonStep.TextOffset = 0;
			_buttonStep.UseOverline = false;
			_buttonStep.UseRightLine = false;
			_buttonStep.UseVisualStyleBackColor = false;
			_buttonStep.MouseDown += new System.Windows.Forms.MouseEventHandler(ButtonStepAndUnitMouseDown);
			_buttonStep.Visible = false;
			// 
			// _buttonMinus
			// 
			_buttonMinus.ActiveTextColor = false;
			_buttonMinus.AdvancedMode = false;
			_buttonMinus.AutoCheck = false;
			_buttonMinus.AutoScaleIcon = false;
			_buttonMinus.BackColorGradient = System.Drawing.Color.White;
			_buttonMinus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			_buttonMinus.BorderStyleLeft = BorderStyles.None;
			_buttonMinus.BorderStyleRight = BorderStyles.None;
			_buttonMinus.BottomColorGradient = System.Drawing.Color.Empty;
			_buttonMinus.Checked = false;
			_buttonMinus.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			_buttonMinus.Description = "";
			_buttonMinus.DisabledIcon = null;
			_buttonMinus.Dock = System.Windows.Forms.DockStyle.Right;
			_buttonMinus.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			_buttonMinus.Icon = null;
			_buttonMinus.IconMouseDown = null;
			_buttonMinus.IconMouseOver = null;
			_buttonMinus.Id = null;
			_buttonMinus.IgnoreSkin = false;
			_buttonMinus.Location = new System.Drawing.Point(64, 0);
			_buttonMinus.Name = "m_buttonMinus";
			_buttonMinus.Orientation = System.Windows.Forms.Orientation.Horizontal;
			_buttonMinus.ShowDialogIndicator = false;
			_buttonMinus.ShowSettingsIndicator = false;
			_buttonMinus.Size = new System.Drawing.Size(24, 20);
			_buttonMinus.Style = ButtonStyles.Flat;
			_buttonMinus.TabIndex = 1;
			_buttonMinus.TabStop = false;
			_buttonMinus.TextAntiAlias = false;
			_buttonMinus.TextOffset = 0;
			_buttonMinus.UseOverline = false;
			_buttonMinus.UseRightLine = false;
			_buttonMinus.UseVisualStyleBackColor = false;
			_buttonMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(ButtonMinusMouseDown);
			_buttonMinus.MouseUp += new System.Windows.Forms.MouseEventHandler(ButtonMinusMouseUp);
			_buttonMinus.Visible = false;
			// 
			// _textBoxNumericPanel
			// 
			_textBoxNumericPanel.BackColor = System.Drawing.Color.White;
			_textBoxNumericPanel.Controls.Add(_textBoxNumeric);
			_textBoxNumericPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_textBoxNumericPanel.Location = new System.Drawing.Point(0, 0);
			_textBoxNumericPanel.Name = "m_textBoxNumericPanel";
			_textBoxNumericPanel.Size = new System.Drawing.Size(62, 20);
			_textBoxNumericPanel.TabIndex = 4;
			_textBoxNumericPanel.Paint += new System.Windows.Forms.PaintEventHandler(_textBoxNumericPanel_Paint);
			// 
			// _textBoxNumeric
			// 
			_textBoxNumeric.Size = new System.Drawing.Size(52, 14);
			_textBoxNumeric.Location = new System.Drawing.Point(4, 3);
			_textBoxNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_textBoxNumeric.BorderStyle = System.Windows.Forms.BorderStyle.None;
			_textBoxNumeric.ContextMenuStrip = _contextMenuStrip;
			_textBoxNumeric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			_textBoxNumeric.Name = "m_textBoxNumeric";
			_textBoxNumeric.TabIndex = 0;
			_textBoxNumeric.Text = "0";
			_textBoxNumeric.KeyDown += new System.Windows.Forms.KeyEventHandler(_textBoxNumeric_KeyDown);
			_textBoxNumeric.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_textBoxNumeric_KeyPress);
			_textBoxNumeric.KeyUp += new System.Windows.Forms.KeyEventHandler(m_textBoxNumeric_KeyUp);
			_textBoxNumeric.Validated += new System.EventHandler(textBox_Numeric_Validated);
			_textBoxNumeric.MouseEnter += new System.EventHandler(textBox_Numeric_MouseEnter);
			_textBoxNumeric.MouseLeave += new System.EventHandler(textBox_Numeric_MouseLeave);
			// 
			// _buttonsPanel
			// 
			_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			_buttonsPanel.Location = new System.Drawing.Point(62, 0);
			_buttonsPanel.Name = "m_buttonsPanel";
			_buttonsPanel.Size = new System.Drawing.Size(2, 20);
			_buttonsPanel.TabIndex = 5;
			_buttonsPanel.Visible = false;
			// 
			// NumericUpDownEx
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			Controls.Add(_textBoxNumericPanel);
			Controls.Add(_buttonsPanel);
			Controls.Add(_buttonMinus);
			Controls.Add(_buttonStep);
			Controls.Add(_buttonPlus);
			MinimumSize = new System.Drawing.Size(0, 20);
			Name = "NumericUpDownEx";
			Size = new System.Drawing.Size(148, 20);
			_contextMenuStrip.ResumeLayout(false);
			_textBoxNumericPanel.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion

		#endregion

		#region OnTimerEvent

		/// <summary>
		/// Acceleration trace for a press at t0: the ticks at about 500 ms keep the 500 ms
		/// interval, at 1000 ms it is set to 500 again, and from 1500 ms it drops to 20 ms, so the
		/// value steps every 20 ms after that.
		/// </summary>
		private void ButtonTimer_Event(object sender, EventArgs e)
		{
			int currTick = Environment.TickCount;

			if (currTick - _startTickCount >= 1000)
			{
				_timer.Interval = 500;
			}
			if (currTick - _startTickCount >= 1500)
			{
				_timer.Interval = 20;
			}

			IncreaseDecrease();
		}

		/// <summary>
		/// Computes the step in internal units. For example, with Increment 0.1 and a multiplier of
		/// 10, one step adds 1 to _value.
		/// </summary>
		private void IncreaseDecrease()
		{
			ValueChangedByIncrement = true;
			decimal newValue;
			decimal increment;
			if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
				increment = (decimal)((double)IncrementImperial 
					* GetUnitMultiplier());
			else
				increment = (decimal)((double)Increment * GetUnitMultiplier());

			// Any single modifier replaces the chosen step with one whole unit, or 1/16 inch in
			// imperial, both scaled by the multiplier.
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control ||
			(Control.ModifierKeys & Keys.Shift) == Keys.Shift ||
			(Control.ModifierKeys & Keys.Alt) == Keys.Alt)
			{
				if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
					increment = (decimal)(0.0625
						* GetUnitMultiplier());
				else
					increment = (decimal)(GetUnitMultiplier());
			}

			// Checked after the single-modifier case, so Ctrl+Shift overrides it with 50 units, or
			// the fixed 304.8 in imperial.
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control
				&& (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
					increment = 304.8m;
				else
					increment = (decimal)(50 * GetUnitMultiplier());
			}


			if (_isPlus)
				newValue = _value + increment;
			else
				newValue = _value - increment;

			// Clamping happens before the comparison, so pressing plus at Maximum leaves _value
			// unchanged and raises no event.
			if (newValue > Maximum)
				newValue = Maximum;

			if (newValue < Minimum)
				newValue = Minimum;

			if (newValue != _value)
			{
				_value = newValue;
				SetValues();
				RaisValueChanged(null);
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Clears Empty and ReadOnly and re-renders the text, but does not raise ValueChanged and
		/// does not clamp to Minimum–Maximum.
		/// </summary>
		public decimal Value
		{
			get { return _value; }

			set
			{
				_value = value;
				Empty = false;
				ReadOnly = false;
				SetValues();
			}
		}

		/// <summary>
		/// The limits are in internal units; only stepping and parsing enforce them.
		/// </summary>
		public decimal Maximum { get; set; } = 1000;

		public decimal Minimum { get; set; } = -1000;

		/// <summary>
		/// The step label is refreshed only in metric; IncrementImperial handles imperial.
		/// </summary>
		public decimal Increment
		{
			get
			{
				return _increment;
			}
			set
			{
				_increment = value;
				if (MeasurementSystem != Unit.MeasurementSystem.Imperial)
					SetButtonStepText(_increment);
			}
		}

		/// <summary>
		/// Stored and applied at once, and only when the current unit is millimetres.
		/// </summary>
		public decimal? DefaultIncrement
		{
			get
			{
				return _incrementDefault;
			}
			set
			{
				_incrementDefault = value;
				DefaultUnit();
			}
		}

		public decimal IncrementImperial
		{
			get
			{
				return _incrementImperial;
			}
			set
			{
				_incrementImperial = value;
				if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
					SetButtonStepText(_incrementImperial);
			}
		}

		/// <summary>
		/// 1000 is shown as "1k". Other values are rounded to two places with banker's rounding, so
		/// 0.125 shows as "0.12".
		/// </summary>
		private void SetButtonStepText(decimal value)
		{
			string result;
			if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
			{
				result = GetImperialStringForCurrentIncrement(value);
			}
			else
			{
				result = value == 1000 ? "1k" : Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
			}
			SetButtonStepText(result);
		}

		/// <summary>
		/// Returns the list entry whose parsed inch value is within 0.0001 of the step, such as the
		/// 1/4 entry for 0.25; otherwise the rounded number followed by an inch mark.
		/// </summary>
		private string GetImperialStringForCurrentIncrement(decimal value)
		{
			foreach (var inchStringIncrement in ListIncrementForImperialSystem)
			{
				if (Math.Abs(Unit.ConvertInchStringToDouble(inchStringIncrement) - (double)value) < 0.0001)
				{
					return inchStringIncrement;
				}
			}
			return $"{Math.Round(value, 2).ToString(CultureInfo.InvariantCulture)}\"";
		}

		private void SetButtonStepText(string str)
		{
			_buttonStep.Text = str;
		}

		public decimal[] ListIncrement
		{
			get
			{
				return _listIncrement;
			}
			set
			{
				_listIncrement = value;
			}
		}

		public string[] ListIncrementForImperialSystem
		{
			get
			{
				return _listIncrementForImperialSystem;
			}
			set
			{
				_listIncrementForImperialSystem = value;
			}
		}

		/// <summary>
		/// With settings-driven units, the unit's own decimal places apply, except that a
		/// millimetre control keeps an explicitly set count other than 2.
		/// </summary>
		public int DecimalPlaces
		{
			get
			{
				if (_isUnitBasedOnSettings && UnitID == Unit.UnitID.mm && _decimalPlaces != 2)
				{
					return _decimalPlaces;
				}
				else
				{
					return _isUnitBasedOnSettings ? CurrentUnit.DecimalPlaces : _decimalPlaces;
				}
			}
			set
			{
				// For example, with settings-driven mm, setting 3 first stores the unit's places
				// and then overrides them with 3, because 3 differs from both that value and 2.
				_decimalPlaces = _isUnitBasedOnSettings ? CurrentUnit.DecimalPlaces : value;

				if (_isUnitBasedOnSettings && UnitID == Unit.UnitID.mm && value != _decimalPlaces && value != 2)
				{
					_decimalPlaces = value;
				}
				SetValues();
			}
		}

		public Font Font
		{
			get { return _textBoxNumeric.Font; }
			set
			{
				_textBoxNumeric.Font = value;
				_buttonStep.Font = value;
			}
		}

		public HorizontalAlignment TextAlign
		{
			get { return _textBoxNumeric.TextAlign; }
			set { _textBoxNumeric.TextAlign = value; }
		}

		/// <summary>
		/// The settings-wide system is used only when UseUnitsFromSettings is on and outside the
		/// designer.
		/// </summary>
		public Unit.MeasurementSystem MeasurementSystem
		{
			get
			{
				if (DesignMode) { return _measurementSystem; }
				if (!_isUnitBasedOnSettings)
				{
					return _measurementSystem;
				}
				return Get.CurrentMeasurementSystem;
			}
			set
			{
				_measurementSystem = value;
			}
		}

		public Unit.UnitID UnitID
		{
			get
			{
				if (DesignMode)
				{
					return _unitID;
				}
				if (_isUnitBasedOnSettings)
				{
					// A control set to mm stays in mm when the settings unit is cm; any other
					// settings unit wins.
					if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit.ID == Unit.cm.ID && _unitID == Unit.UnitID.mm)
						return Unit.UnitID.mm;
					return Get.PritezaSettings.CurrentUserSettings.CurrentUnit.ID;
				}
				return _unitID;
			}
			set
			{
				_unitID = value;
			}
		}

		/// <summary>
		/// A new Unit is built on each read, so comparisons rely on Unit's equality and ID.
		/// </summary>
		private Unit CurrentUnit
		{
			get
			{
				return new Unit(UnitID);
			}
		}

		/// <summary>
		/// Feet and yards step and display with the inch multiplier and metres with the centimetre
		/// multiplier; every other unit uses its own Value.
		/// </summary>
		public double GetUnitMultiplier()
		{
			if (UnitID == Unit.UnitID.foot || UnitID == Unit.UnitID.yard)
			{
				return Unit.inch.Value;
			}
			if (UnitID == Unit.UnitID.m)
			{
				return Unit.cm.Value;
			}
			return CurrentUnit.Value;
		}
		/// <summary>
		/// Indicates if the unit is taken from settings or from UnitID property
		/// </summary>
		public bool UseUnitsFromSettings
		{
			get
			{
				return _isUnitBasedOnSettings;
			}
			set
			{
				_isUnitBasedOnSettings = value;
			}
		}

		public bool IsIncrementOnMouseWheel { get; set; }

		public bool VisibleUnit
		{
			get { return _visibleUnit; }
			set
			{
				_visibleUnit = value;
				SetValues();
			}
		}

		public bool VisibleIncrementButton
		{
			get { return _visibleIncrementButton; }
			set
			{
				// Set VisibleButtons first; it overwrites the step button's visibility, and this
				// setter forces false while the buttons are hidden.
				bool result = VisibleButtons ? value : false;
				_visibleIncrementButton = result;
				_buttonStep.Visible = result;
			}
		}

		public bool VisibleButtons
		{
			get { return _visibleButtons; }
			set
			{
				_visibleButtons = value;
				_buttonsPanel.Visible = value;
				_buttonMinus.Visible = value;
				_buttonStep.Visible = value;
				_buttonPlus.Visible = value;
			}
		}

		/// <summary>
		/// Only the width is applied, and only to plus and minus; the step button keeps its own
		/// width.
		/// </summary>
		public Size SizeButtons
		{
			get { return _buttonMinus.Size; }
			set
			{
				_buttonPlus.Width = value.Width;
				_buttonMinus.Width = value.Width;
			}
		}

		/// <summary>
		/// Takes effect at the next SetValues, which then blanks the text.
		/// </summary>
		public bool ValueHidden { get; set; }

		#endregion

		#region Public Events

		[Category("Action")]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Suppressed entirely while ReadOnly; otherwise notifies subscribers, then records the
		/// change with the interaction analyser.
		/// </summary>
		private void RaisValueChanged(EventArgs e)
		{
			if(ReadOnly)
				return;
			if (ValueChanged != null)
				ValueChanged(this, e);
			Priteza.Framework.Diagnostics.Analyser.UserInteractionAnalyzer.Instance.RecordNumericValueChanged(this);
		}

		#endregion
		#region MENU BUTTONS
		#region In->decrement

		/// <summary>
		/// Steps once at once, then starts the repeat timer from a 500 ms interval.
		/// </summary>
		private void ButtonPlusMouseDown(object sender, MouseEventArgs e)
		{
			_isPlus = true;

			IncreaseDecrease();
			_timer.Interval = 500;
			_timer.Enabled = true;
			_startTickCount = Environment.TickCount;
		}

		/// <summary>
		/// Stops repeating and resets the interval for the next press.
		/// </summary>
		private void ButtonUpMouseUp(object sender, MouseEventArgs e)
		{

			_timer.Enabled = false;
			_timer.Interval = 500;
		}


		private void ButtonMinusMouseDown(object sender, MouseEventArgs e)
		{
			_isPlus = false;

			IncreaseDecrease();
			_timer.Interval = 500;
			_timer.Enabled = true;
			_startTickCount = Environment.TickCount;
		}

		private void ButtonMinusMouseUp(object sender, MouseEventArgs e)
		{
			_timer.Enabled = false;
			_timer.Interval = 500;
		}

		#endregion

		#region CONTEXMENU

		/// <summary>
		/// Cut, copy and delete need a selection, paste needs clipboard text and select-all needs
		/// any text.
		/// </summary>
		private void _contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			if (_textBoxNumeric.SelectedText.Length == 0)
			{
				_cutToolStripMenuItem.Enabled = false;
				_copyToolStripMenuItem.Enabled = false;
				_deleteToolStripMenuItem.Enabled = false;
			}
			else
			{
				_cutToolStripMenuItem.Enabled = true;
				_copyToolStripMenuItem.Enabled = true;
				_deleteToolStripMenuItem.Enabled = true;
			}

			_pasteToolStripMenuItem.Enabled = System.Windows.Clipboard.ContainsText();

			_selectAllToolStripMenuItem.Enabled = _textBoxNumeric.Text.Length != 0;
		}

		private void _cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_textBoxNumeric.Cut();
		}

		private void _copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_textBoxNumeric.Copy();
		}

		private void _pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_textBoxNumeric.Paste();
		}

		/// <summary>
		/// Removes the selection directly and restores the caret to where the selection started.
		/// </summary>
		private void _deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int selectionIndex = _textBoxNumeric.SelectionStart;
			int selectionLength = _textBoxNumeric.SelectionLength;
			_textBoxNumeric.Text = _textBoxNumeric.Text.Remove(selectionIndex, selectionLength);
			_textBoxNumeric.SelectionStart = selectionIndex;
		}

		private void _selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_textBoxNumeric.SelectAll();
		}

		/// <summary>
		/// Runs on each edition load to replace the designer's English menu captions.
		/// </summary>
		private void LoadStringsFromResourceManager()
		{
			_cutToolStripMenuItem.Text = FrameworkStrings.CUT;
			_copyToolStripMenuItem.Text = FrameworkStrings.COPY;
			_pasteToolStripMenuItem.Text = FrameworkStrings.PASTE;
			_selectAllToolStripMenuItem.Text = FrameworkStrings.SELECT_ALL;
			_deleteToolStripMenuItem.Text = FrameworkStrings.DELETE;
		}
		#endregion

		#endregion

		#region Private Functions

		/// <summary>
		/// Renders _value into the text box and refreshes the step label. Empty blanks both, and
		/// ValueHidden blanks only the value.
		/// </summary>
		private void SetValues()
		{
			if (Empty)
			{
				_textBoxNumeric.Text = "";
				SetButtonStepText("");
				return;
			}
			SetButtonStepText(MeasurementSystem == Unit.MeasurementSystem.Imperial ? _incrementImperial : _increment);
			if (ValueHidden)
			{
				_textBoxNumeric.Text = "";
				return;
			}
			// The unit suffix appears only while the box is unfocused, so editing always shows a
			// bare number.
			if (_visibleUnit && !_textBoxNumeric.Focused)
			{
				if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
				{
					Unit.Foot value = Unit.ConvertMillimetersToFeet((double)_value);

					_textBoxNumeric.Text = value.ToString();
				}
				else
				{
					var space = CurrentUnit.ID == Unit.percent.ID ? "" : " ";
					// For example, _value 125 with multiplier 10 and 2 places gives "12.5", then a
					// space and the unit text; the percent unit has no space.
					_textBoxNumeric.Text = decimal.Round((decimal)((double)_value / GetUnitMultiplier()), DecimalPlaces).ToString(CultureInfo.InvariantCulture) + space + CurrentUnit;
				}
			}
			else
			{
				if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
				{
					Unit.Foot value = Unit.ConvertMillimetersToFeet((double)_value);

					// While focused or with the unit hidden, inch marks are stripped from the
					// feet-and-inches text.
					_textBoxNumeric.Text = value.ToString().Replace("\"", "");
				}
				else
				{
					_textBoxNumeric.Text = decimal.Round((decimal)((double)_value / GetUnitMultiplier()), DecimalPlaces).ToString(CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Builds a new increment menu on every press and shows it at a fixed offset below the step
		/// button; it is released and removed after Show returns.
		/// </summary>
		private void ButtonStepAndUnitMouseDown(object sender, MouseEventArgs e)
		{
			var menuFunctionality = new ContextMenuFunctionality();
			var menu = new ContextMenu();
			menuFunctionality.AddContextMenu(menu);
			var point = new Point(-20, 23);

			if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
			{
				foreach (string increment in ListIncrementForImperialSystem)
				{
					var menuItem = new AdvancedMenuItem(_visibleUnit ? increment : increment.Replace("\"", ""), MenuItemIncrementClick)
					{ AccessibleDescription = "NumericUpDownEx" };
					menuItem.Name = "unitImperialMenuItem_" + increment;
					menu.MenuItems.Add(menuItem);
				}
			}
			else
			{
				foreach (decimal increment in _listIncrement)
				{
					decimal increment2 = increment;
					// For example, 0.1, 0.5 and 5 become 1, 5 and 50 here.
					if (Get.CurrentUnit == Unit.mm && UseUnitsFromSettings)
						increment2 = (int)(increment * 10);
					var menuItem = new AdvancedMenuItem(_visibleUnit ? increment2.ToString(CultureInfo.InvariantCulture) + " " + CurrentUnit : increment2.ToString(CultureInfo.InvariantCulture), MenuItemIncrementClick)
					{ AccessibleDescription = "NumericUpDownEx" };
					menuItem.Name = "unitMenuItem_" + increment2;
					menu.MenuItems.Add(menuItem);
				}
			}

			menuFunctionality.Init(this.Handle);
			menu.Show(_buttonStep, point);
			menuFunctionality.Release();
			menuFunctionality.RemoveContextMenu(menu);
		}

		/// <summary>
		/// item.Index must match the list order used when the menu was built.
		/// </summary>
		private void MenuItemIncrementClick(object sender, EventArgs e)
		{
			var item = (MenuItem)sender;
			if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
			{
				IncrementImperial = Convert.ToDecimal(Unit.ConvertInchStringToDouble(ListIncrementForImperialSystem[item.Index]));
				SetButtonStepText(ListIncrementForImperialSystem[item.Index]);
			}
			else
			{
				var inrement = ListIncrement[item.Index];
				if (Get.CurrentUnit == Unit.mm && UseUnitsFromSettings)
					inrement = (int)(inrement * 10);
				Increment = Convert.ToDecimal(inrement);
				SetButtonStepText(inrement);
			}
		}

		/// <summary>
		/// Takes the value in centimetres: for example, 2.54 gives Increment 25.4 in
		/// settings-driven mm, or 2.54 otherwise, and IncrementImperial is its inch equivalent.
		/// </summary>
		public void SetCustomIncrement(double value)
		{
			var multiply = Get.CurrentUnit == Unit.mm && UseUnitsFromSettings;
			Increment = Convert.ToDecimal(multiply ? value * 10 : value);
			IncrementImperial = (decimal)Unit.ConvertCentimeterToInch(value).DoubleValue;
		}

		private void textBox_Numeric_Validated(object sender, EventArgs e)
		{
			TextBoxNumericLostFocus();
		}

		/// <summary>
		/// The common commit point for Enter, Validated, focus loss and QuickMode.
		/// </summary>
		private void TextBoxNumericLostFocus()
		{
			if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
				ParseDataInImperialSystem();
			else
				ParseDataInMetricSystem();
		}

		/// <summary>
		/// An empty box just re-renders the stored value.
		/// </summary>
		private void ParseDataInImperialSystem()
		{
			if (_textBoxNumeric.Text == "")
			{
				SetValues();
				return;
			}
			var valueString = _textBoxNumeric.Text;
			try
			{
				// A bare number is read in the current unit: feet get a foot mark, anything else
				// an inch mark, before it is converted to millimetres rounded to 2 places.
				if (!valueString.EndsWith("\"") && !valueString.EndsWith("'"))
				{
					if (CurrentUnit == Unit.foot)
					{
						valueString += "'";
					}
					else 
					{
						valueString += "\"";
					}
				}
				var newValue = decimal.Round((decimal)Unit.ConvertInchToMilimetre(Unit.ConvertInchStringToDouble(valueString)), 2);
				if (newValue > Maximum)
					newValue = Maximum;

				if (newValue < Minimum)
					newValue = Minimum;

				// While Empty, any parsed value is accepted and raises the event, even if it
				// equals _value.
				if (Empty || newValue != _value)
				{
					_value = newValue;
					Empty = false;
					SetValues();
					RaisValueChanged(new EventArgs());
				}

			}
			catch (Exception ex)
			{
				ErrorManager.Report("NumericUpDownEx", ex);
			}
			// Runs after success or failure, so bad input is replaced by the last good value.
			SetValues();
		}

		/// <summary>
		/// Splits the text at the last character found in Digits. For example, "12.5 cm" gives the
		/// number "12.5" and the unit " cm", which is trimmed and looked up. An unknown unit falls
		/// back to the current one.
		/// </summary>
		private void ParseDataInMetricSystem()
		{
			var completeText = _textBoxNumeric.Text;
			string number = "";
			string unit = "";

			if (_textBoxNumeric.Text == "")
			{
				SetValues();
				return;
			}

			for (int i = completeText.Length - 1; i >= 0; i--)
			{
				if (IsDigit(completeText[i]))
				{
					number = completeText.Substring(0, i + 1);
					unit = completeText.Substring(i + 1);
					break;
				}
			}

			Unit unit_ = CurrentUnit;

			if (unit != "")
			{
				// Both trim loops stop at one character, so unit[0] never reads an empty string.
				while (unit[0] == ' ' && unit.Length != 1)
					unit = unit.Substring(1);
				while (unit[unit.Length - 1] == ' ' && unit.Length != 1)
					unit = unit.Substring(0, unit.Length - 1);
				unit_ = Unit.FromString(unit);
				if (unit_ == Unit.none)
					unit_ = CurrentUnit;
			}

			if (number != "")
			{
				try
				{
					// Allows expressions such as "2*3"; if evaluation fails the raw text is parsed
					// as it is.
					number = Util.VCalc.Eval(number.Replace(',', '.')).ToString();
				}
				catch
				{ }
			}

			try
			{
				string numberSubstring = number;
				double result = 0;
				if (double.TryParse(numberSubstring.Replace(',', '.'), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result))
				{
					// With 2 decimal places the threshold is 0.01. Entering 0 when the value is
					// already within it returns early, without the final re-render.
					if (Math.Abs(_value) < (decimal)Math.Pow(10, -DecimalPlaces) && result.Equals(0))
					{
						// nothing to do, because value is already 0
						return;
					}
					// A number typed in the current unit uses GetUnitMultiplier; an explicit other
					// unit uses that unit's own Value.
					var newValue = (decimal)(result * (unit_.ID == CurrentUnit.ID ? GetUnitMultiplier() : unit_.Value));
					if (newValue > Maximum)
						newValue = Maximum;

					if (newValue < Minimum)
						newValue = Minimum;

					if (Empty || newValue != _value)
					{
						_value = newValue;
						Empty = false;
						SetValues();
						RaisValueChanged(new EventArgs());
					}
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("NumericUpDownex", "ParseDataInMetricSystem ", ex, "numberSubstring =[" + number + "]", true);
			}

			SetValues();
		}

		/// <summary>
		/// Remembers Ctrl+C and Ctrl+V so that KeyPress does not block them.
		/// </summary>
		private void _textBoxNumeric_KeyDown(object sender, KeyEventArgs e)
		{
			_rightPressed = e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.V);
			_textBoxNumeric.Invalidate();
		}

		private void _textBoxNumeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Char 13 is Enter, which commits the text at once.
			if (Convert.ToChar(13) == e.KeyChar)
				textBox_Numeric_Validated(sender, e);

			// When the unit is hidden, only characters in Digits can be typed.
			if (!_visibleUnit && !_rightPressed)
			{
				if (!IsDigit(e.KeyChar))
					e.Handled = true;
			}
			_textBoxNumeric.Invalidate();
		}

		/// <summary>
		/// Sets the text and puts the caret at the end without parsing it.
		/// </summary>
		public void WriteValue(string str)
		{
			_textBoxNumeric.Text = str;
			_textBoxNumeric.Select(str.Length, 0);
		}

		public bool ReadOnly
		{
			get { return _textBoxNumeric.ReadOnly; }
			// Also enables or disables the step buttons.
			set { _textBoxNumeric.ReadOnly = value; SetColors(value); }
		}

		/// <summary>
		/// The colours follow the current ReadOnly property; the buttons follow the argument.
		/// </summary>
		private void SetColors(bool value)
		{
			if (ReadOnly)
			{
				_textBoxNumericPanel.BackColor = ColorSchema.InActiveNumericBackcolor;
				_textBoxNumeric.BackColor = ColorSchema.InActiveNumericBackcolor;
				_textBoxNumeric.ForeColor = ColorSchema.InActiveTextColor;
			}
			else
			{
				_textBoxNumericPanel.BackColor = ColorSchema.ControlBackColor;
				_textBoxNumeric.BackColor = ColorSchema.ControlBackColor;
				_textBoxNumeric.ForeColor = ColorSchema.FontColor;
			}


			SetEnabledCoreButtons(!value);
		}


		public void EnableIncrementButtons()
		{
			SetEnabledCoreButtons(true);
		}

		public void DisableIncrementButtons()
		{
			SetEnabledCoreButtons(false);
		}

		private void SetEnabledCoreButtons(bool value)
		{
			_buttonPlus.Enabled = value;
			_buttonMinus.Enabled = value;
			_buttonStep.Enabled = value;
		}

		public bool Empty
		{
			get { return _empty; }
			// Re-renders at once; Empty blanks the box and the step label.
			set { _empty = value; SetValues(); }
		}

		/// <summary>
		/// A NaN value makes the control empty.
		/// </summary>
		public void SetValue(double value, bool readOnly)
		{
			SetValue(new DoubleEx(value, readOnly));
		}

		public void SetValue(double value)
		{
			SetValue(value, double.IsNaN(value));
		}

		/// <summary>
		/// ReadOnly is applied last, because the Value setter clears it.
		/// </summary>
		public void SetValue(DoubleEx value)
		{
			Empty = value.IsNaN();
			if (!Empty)
				Value = (decimal)value.Value;
			ReadOnly = value.ReadOnly;
		}

		/// <summary>
		/// Returns NaN while Empty, matching SetValue's handling of NaN.
		/// </summary>
		public double GetValue()
		{
			if (!Empty)
				return (double)Value;
			return double.NaN;
		}

		/// <summary>
		/// Each wheel event makes one step whatever the size of its delta; a positive delta steps
		/// up.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (ReadOnly || Empty)
				return;

			//obtine tab page curent (daca exista)
			PritezaTabPage tabPage = GetCurrentTabPage(Parent) as PritezaTabPage;
			var vtp = tabPage as PritezaTabPage;
			if (vtp != null)
			{
				//daca tabPage are scroll si controlul nu are focus, nu modifica valoarea
				if (vtp.HasScroll && !ContainsFocus)
				{
					return;
				}
			}

			if (IsIncrementOnMouseWheel)
			{
				_isPlus = e.Delta > 0;
				IncreaseDecrease();
			}
		}

		/// <summary>
		/// Walks up the parent chain; returns null when no ancestor is a PritezaTabPage.
		/// </summary>
		private Control GetCurrentTabPage(Control p)
		{
			if (p == null)
				return null;
			if (p is PritezaTabPage)
				return p;
			return GetCurrentTabPage(p.Parent);
		}

		public void PerformMouseWheel(MouseEventArgs e)
		{
			this.OnMouseWheel(e); 
		}

		/// <summary>
		/// For settings-driven units other than cm, mm, inch, foot and none, the step becomes the
		/// unit's DefaultStep; millimetres use a step of at least 1.
		/// </summary>
		public void UpdateEx()
		{
			if (UseUnitsFromSettings)
			{
				if (
					UnitID != Unit.UnitID.cm
					&& UnitID != Unit.UnitID.mm
					&& UnitID != Unit.UnitID.inch
					&& UnitID != Unit.UnitID.foot
					&& UnitID != Unit.UnitID.none)
				{
					Increment = (decimal)CurrentUnit.DefaultStep;
				}

				if (UnitID == Unit.UnitID.mm && Increment < 1)
					Increment = 1;
			}

			SetButtonStepText(Increment);
			SetValues();
		}

		public event EventHandler TextChanged;
		public bool QuickMode { get; set; }

		/// <summary>
		/// The colours are reapplied on every load; the remaining setup runs once.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetColors(ReadOnly);
			if (!_isInitialized)
			{
				InitControl();
				_isInitialized = true;
				DefaultUnit();
				_lastUnit = Get.CurrentUnit;
				Get.UIManager.MeasurementSystemUnitChanged += UIManagerMeasurementSystemUnitChanged;
			}
		}

		/// <summary>
		/// Rescales the step only for cm↔mm switches and only when a default increment exists: for
		/// example, 0.5 at cm becomes 5 at mm.
		/// </summary>
		private void UIManagerMeasurementSystemUnitChanged(object sender, EventArgs e)
		{
			if (!_incrementDefault.HasValue)
				return;

			if (_lastUnit.ID == Get.CurrentUnit.ID)
				return;

			if (Get.CurrentUnit.ID == Unit.mm.ID && _lastUnit.ID == Unit.cm.ID)
			{
				Increment *= 10;

			}
			if (Get.CurrentUnit.ID == Unit.cm.ID && _lastUnit.ID == Unit.mm.ID)
			{
				Increment /= 10;
			}
			// Also updated for other switches, so a later cm↔mm change compares against the
			// correct previous unit.
			_lastUnit = Get.CurrentUnit;
		}

		private void DefaultUnit()
		{
			if (!_incrementDefault.HasValue)
				return;
			if (Get.CurrentUnit.ID == Unit.mm.ID)
				Increment = _incrementDefault.Value;
		}

		/// <summary>
		/// Scales the widths and the text box geometry for DPI. The anchor is set to None while
		/// resizing so that anchoring does not fight the manual bounds, then restored.
		/// </summary>
		private void InitControl()
		{
			_textBoxNumericPanel.BackColor = ColorSchema.ControlBackColor;
			_textBoxNumericPanel.SuspendLayout();

			_buttonStep.Width = DpiCompensateHelper.CompensateDpi(_buttonStep.Width);
			_buttonPlus.Width = DpiCompensateHelper.CompensateDpi(_buttonPlus.Width);
			_buttonMinus.Width = DpiCompensateHelper.CompensateDpi(_buttonMinus.Width);

			_textBoxNumeric.Anchor = AnchorStyles.None;
			int xOffset = 4;
			_textBoxNumeric.Location = DpiCompensateHelper.CompensateDpi(new Point(xOffset, 3));
			_textBoxNumeric.Width = _textBoxNumericPanel.Width - DpiCompensateHelper.CompensateDpi(xOffset * 2);
			_textBoxNumeric.Height = _textBoxNumericPanel.Height - DpiCompensateHelper.CompensateDpi(5);
			_textBoxNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			_textBoxNumericPanel.ResumeLayout(false);
			_timer = new Timer();
			_timer.Tick += ButtonTimer_Event;
			_timer.Enabled = false;

			// A missing icon file leaves the buttons without icons and does not stop
			// initialisation.
			try
			{
				LoadButtonIcons();
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			Get.SkinManager.SkinThemeChanged += SkinManagerSkinThemeChanged;
		}

		private void SkinManagerSkinThemeChanged(object sender, EventArgs e)
		{
			LoadButtonIcons();
		}

		private void LoadButtonIcons()
		{
			_buttonPlus.Icon = Get.SkinManager.GetIconById("Main\\plus.ico", 16);
			_buttonMinus.Icon = Get.SkinManager.GetIconById("Main\\minus.ico", 16);
		}

		/// <summary>
		/// Hides Control.Focus and gives focus to the inner text box instead.
		/// </summary>
		public new bool Focus()
		{
			return _textBoxNumeric.Focus();
		}

		/// <summary>
		/// Focuses the box and sizes the selection to the number part, before the unit separator.
		/// If no separator is present, the unit is appended and the old text length is used.
		/// </summary>
		public void FocusAndShowUnit()
		{
			if (!_visibleUnit)
			{
				// nothing to do, just select the existing value
				Focus();
				return;
			}

			_textBoxNumeric.Select();

			var bestSeparator = MeasurementSystem == Unit.MeasurementSystem.Imperial ? CurrentUnit.ToString() : " ";
			int index = _textBoxNumeric.Text.IndexOf(bestSeparator, StringComparison.Ordinal);
			if (index == -1)
			{
				index = _textBoxNumeric.Text.Length;
				_textBoxNumeric.Text += " " + CurrentUnit;
			}

			_textBoxNumeric.SelectionLength = index;
		}

		private void TextBoxNumericEnter(object sender, EventArgs e)
		{
			this.InvokeGotFocus(this, e);
		}

		[Category("Action")]
		public event EventHandler TextBoxNumericMouseDown;

		/// <summary>
		/// Only the first MouseDown after gaining focus repeats the unit strip and select-all.
		/// </summary>
		private void TextBoxNumericMouseDownOnFocus(object sender, MouseEventArgs e)
		{
			if (_isTextBoxNumericMouseDownCalled)
			{
				TextBoxNumericGotFocus();
				_isTextBoxNumericMouseDownCalled = false;
			}

			if (TextBoxNumericMouseDown != null) TextBoxNumericMouseDown(sender, e);
		}

		/// <summary>
		/// Removes " " plus the unit text so that the number can be edited bare.
		/// </summary>
		private void TextBoxNumericGotFocus()
		{
			string text = _textBoxNumeric.Text.Replace(" " + CurrentUnit, "");
			_textBoxNumeric.Text = text;
			_textBoxNumeric.SelectAll();
		}

		private void TextBoxNumericGotFocus(object sender, EventArgs e)
		{
			TextBoxNumericGotFocus();
			_isTextBoxNumericMouseDownCalled = true;
		}

		private void OnTextBoxNumericLostFocus(object sender, EventArgs e)
		{
			TextBoxNumericLostFocus();
		}

		/// <summary>
		/// Used for both focus loss and mouse leave, so dragging off a held button stops repeating.
		/// </summary>
		private void LostFocus(object sender, EventArgs e)
		{
			_timer.Enabled = false;
			_timer.Interval = 500;
		}

		/// <summary>
		/// Restores the normal border colour, or the panel colour when the two are equal.
		/// </summary>
		private void textBox_Numeric_MouseLeave(object sender, EventArgs e)
		{
			var oldColor = ColorSchema.TextBoxBorder;
			if (_textBoxNumericPanel.BackColor != oldColor)
				DrawBorder(oldColor);
			else
				DrawBorder(_textBoxNumericPanel.BackColor);
		}

		private void textBox_Numeric_MouseEnter(object sender, EventArgs e)
		{
			if (!Enabled || ReadOnly) return;
			DrawBorder(ColorSchema.ActiveControlColor);
		}

		/// <summary>
		/// Redraws the normal border after each paint of the panel.
		/// </summary>
		private void _textBoxNumericPanel_Paint(object sender, PaintEventArgs e)
		{
			var oldColor = ColorSchema.TextBoxBorder;
			if (_textBoxNumericPanel.BackColor != oldColor)
				DrawBorder(oldColor);
		}

		/// <summary>
		/// Draws straight to the panel with CreateGraphics, so the next paint overwrites it; the
		/// pen width and inset scale with DPI.
		/// </summary>
		private void DrawBorder(Color newColor)
		{
			int borderWidth = DpiCompensateHelper.CompensateDpi(1);
			int xy = borderWidth - 1;
			using (Pen pen = new Pen(newColor, borderWidth))
			using (Graphics graphics = _textBoxNumericPanel.CreateGraphics())
			{
				graphics.DrawRectangle(pen, xy, xy, _textBoxNumericPanel.ClientRectangle.Width - borderWidth, _textBoxNumericPanel.ClientRectangle.Height - borderWidth);
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				// Clears one extended window style bit from the base parameters.
				CreateParams cp = base.CreateParams;
				cp.ExStyle &= (~0x200);
				return cp;
			}
		}

		private void m_textBoxNumeric_KeyUp(object sender, KeyEventArgs e)
		{
			if (QuickMode)
			{
				// KeyData includes modifier bits, so only unmodified digit keys on the main row
				// and keypad, Enter, Backspace and Delete pass this check.
				int keyData = (int)e.KeyData;
				if ((keyData >= 48 && keyData <= 57) || (keyData >= 96 && keyData <= 105) || keyData == 13 || keyData == 8 || keyData == 46)
				{
					string txt = _textBoxNumeric.Text.Replace(",", ".");
					double value;
					if (MeasurementSystem == Unit.MeasurementSystem.Imperial)
					{
						// Text ending in an inch mark is left for a normal commit.
						if (txt.TrimEnd().EndsWith("\""))
						{
							return;
						}
						value = Unit.ConvertInchStringToDouble(txt);
						value = Unit.ConvertInchToMilimetre(value);
					}
					else
					{
						if (!double.TryParse(txt, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
							return;
					}

					// A value below Minimum is not committed yet, which leaves room for more
					// typing.
					if (value < (double)Minimum)
						return;

					TextBoxNumericLostFocus();

					// Raises this class's own TextChanged event, which hides the inherited one.
					if (TextChanged != null)
						TextChanged(this, e);
				}
			}
		}

		public static bool IsDigit(char value)
		{
			return Digits.Any(a => a == value);
		}

		/// <summary>
		/// Drops entries outside Minimum–Maximum, comparing the raw list values; for example,
		/// Maximum 20 removes 50 and 100.
		/// </summary>
		public void RemoveUnusedIncrementValues()
		{
			var newIncrementArray = new System.Collections.Generic.List<decimal>(_listIncrement);
			foreach (var increment in _listIncrement.Where(increment => increment > Maximum || increment < Minimum).ToList())
			{
				newIncrementArray.Remove(increment);
			}
			_listIncrement = newIncrementArray.ToArray();
		}
		#endregion
	}
}
