/*
 * A WinForms panel that edits one front division cell: its height, width, front cell type, handle
 * orientation and position, and shelf count. A host fills it with SetCellData and reads it back
 * through GetFrontCell, GetCellHeight and GetCellWidth. Edits raise DivisionCellItemChanged with
 * the cell number, and a click anywhere on the panel raises ControlClick and then
 * DivisionCellItemChanged. Handle orientation is held as combo box strings that
 * SetHandleOrientation and GetFrontCell map to and from the integers 1 to 4, so the strings must
 * match in both places and in FillHandleOrientations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    public partial class DivisionCellControl : UserControl
    {
        private const string HorizontalOrientation = "Horizontal";
        private const string VerticalOrientation = "Vertical";
        private const string DiagonallyFallingOrientation = "Diagonally falling";
        private const string DiagonallyRisingOrientation = "Diagonally rising";
        /// <summary>
        /// Set by SetCellData, shown in m_labelFrontTypeNumber, and used as the front type when the
        /// type combo has no selection.
        /// </summary>
        private int m_frontTypeNumber;
        private System.ComponentModel.IContainer components;
        private NumericUpDownEx m_numericCellHeight;
        private System.Windows.Forms.Label m_labelCellSize;
        private System.Windows.Forms.Label m_labelView;
        private AdvancedButton m_buttonDelete;
        private NumericUpDownEx m_numericHandlePossition;
        private System.Windows.Forms.Label m_labelWidth;
        private System.Windows.Forms.Label m_labelHandleOrientation;
        private System.Windows.Forms.Label m_labelNumber;
        private System.Windows.Forms.Label m_labelPosition;
        private NumericUpDownEx m_numericWidth;
        private System.Windows.Forms.Label m_labelFrontTypeNumber;
        private AdvancedButton m_changeHandlePossitionButton;
        private AdvancedComboBox m_comboBoxFrontCelllType;
        private AdvancedComboBox m_comboBoxHandleOrientation;
        private NumericUpDownEx m_numericShelfs;
        private System.Windows.Forms.Label m_labelShelfs;
        private AdvancedButton m_buttonCopy;

        public DivisionCellControl()
        {
            this.InitializeComponent();
            // Both fill methods must run after InitializeComponent; FillHandleOrientations clears
            // the four strings the designer added and adds the same four again.
            this.FillFrontCellTypes();
            this.FillHandleOrientations();
            this.m_buttonDelete.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\CloseBar.ico", 32);
            this.m_buttonCopy.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Menu\\Copy.ico", 32);

            // Controls holds only direct children, so this hooks every field, label and button
            // added in InitializeComponent, and clicking any of them selects the cell.
            foreach (object control in this.Controls)
            {
                ((Control)control).Click += new System.EventHandler(this.OnControlClick);
            }

            this.Click += new System.EventHandler(this.OnControlClick);
        }

        /// <summary>
        /// Replaced on each Copy click by any instance; because it is static, every
        /// DivisionCellControl sees the same value.
        /// </summary>
        internal static CellDimensions CopyFrontCell { get; set; }

        public event System.EventHandler<uint> DivisionCellItemChanged;

        public event System.EventHandler DeletedDivisionCellItem;

        public event System.EventHandler ControlClick;

        /// <summary>
        /// Sends this control as the sender, so a click both selects the cell and is reported as a
        /// change of CellNumber.
        /// </summary>
        private void OnControlClick(object sender, System.EventArgs e)
        {
            if (this.ControlClick != null)
            {
                this.ControlClick(this, e);
            }

            if (this.DivisionCellItemChanged != null)
            {
                this.DivisionCellItemChanged(this, this.CellNumber);
            }
        }

        /// <summary>
        /// Lets a host select the cell from code and raises the same two events as a real click.
        /// </summary>
        public void PerformControlClick()
        {
            this.OnControlClick(this, new System.EventArgs());
        }

        public uint CellNumber { get; set; }

        /// <summary>
        /// Stored by SetCellData, where it defaults to 0.
        /// </summary>
        private double MaxHeight { get; set; }

        private void FillFrontCellTypes()
        {
            this.m_comboBoxFrontCelllType.Items.Clear();

            foreach (object value in Enum.GetValues(typeof(IDMFrontCellTypes)))
            {
                this.m_comboBoxFrontCelllType.Items.Add(new DivisionCellControl.FrontCellTypeItem((IDMFrontCellTypes)value));
            }
        }

        /// <summary>
        /// Matches on the enum value of each item; when nothing matches, the current selection
        /// stays as it is.
        /// </summary>
        private void SelectFrontCellType(IDMFrontCellTypes frontCellType)
        {
            foreach (object item in this.m_comboBoxFrontCelllType.Items)
            {
                DivisionCellControl.FrontCellTypeItem typeItem = item as DivisionCellControl.FrontCellTypeItem;

                if (typeItem != null && typeItem.FrontCellType == frontCellType)
                {
                    this.m_comboBoxFrontCelllType.SelectedItem = typeItem;
                    return;
                }
            }
        }

        /// <summary>
        /// The fallback casts the stored number to the enum when the combo has no selection, for
        /// example before SetCellData has matched a type.
        /// </summary>
        private IDMFrontCellTypes GetSelectedFrontCellType()
        {
            DivisionCellControl.FrontCellTypeItem typeItem = this.m_comboBoxFrontCelllType.SelectedItem as DivisionCellControl.FrontCellTypeItem;

            if (typeItem != null)
            {
                return typeItem.FrontCellType;
            }

            return (IDMFrontCellTypes)this.m_frontTypeNumber;
        }

        private void FillHandleOrientations()
        {
            this.m_comboBoxHandleOrientation.Items.Clear();
            this.m_comboBoxHandleOrientation.Items.Add("Horizontal");
            this.m_comboBoxHandleOrientation.Items.Add("Vertical");
            this.m_comboBoxHandleOrientation.Items.Add("Diagonally falling");
            this.m_comboBoxHandleOrientation.Items.Add("Diagonally rising");
        }

        /// <summary>
        /// CellNumber is assigned first because the value and selection setters below can raise
        /// change events that carry it. Setting the handle position to a new value also runs
        /// CheckHandlePosition, so loading 16 shows the error message. The width field is disabled,
        /// so it can change only through SetCellData or SetCellWidth.
        /// </summary>
        public void SetCellData(uint cellNumber, uint height, uint width, IDMFrontCellTypes frontCellType, int frontTypeNumber, int handleOrientation, int handlePosition, int shelfs, double maxHeight = 0)
        {
            this.CellNumber = cellNumber;
            this.MaxHeight = maxHeight;
            this.m_labelNumber.Text = cellNumber.ToString();
            this.m_numericCellHeight.Value = (decimal)height;
            this.SelectFrontCellType(frontCellType);
            this.SetHandleOrientation(handleOrientation);
            this.m_numericHandlePossition.Value = handlePosition;
            this.m_numericWidth.Enabled = false;
            this.m_numericWidth.Value = (decimal)width;
            this.m_frontTypeNumber = frontTypeNumber;
            this.m_numericShelfs.Value = shelfs;
            this.m_labelFrontTypeNumber.Text = frontTypeNumber.ToString();
        }

        /// <summary>
        /// Any number other than 1 to 4 selects "Horizontal". For example, 0 is shown as
        /// Horizontal, and GetFrontCell reads it back as 1.
        /// </summary>
        public void SetHandleOrientation(int orientation)
        {
            string s = "Horizontal";
            switch (orientation)
            {
                case 1:
                    s = "Horizontal";
                    break;

                case 2:
                    s = "Vertical";
                    break;

                case 3:
                    s = "Diagonally falling";
                    break;

                case 4:
                    s = "Diagonally rising";
                    break;
            }

            this.m_comboBoxHandleOrientation.SelectedItem = s;
        }

        /// <summary>
        /// Height and width are not part of the returned cell; callers read them through
        /// GetCellHeight and GetCellWidth. The decimal-to-int casts truncate toward zero.
        /// </summary>
        public IDMFrontCell GetFrontCell()
        {
            IDMFrontCellTypes f = this.GetSelectedFrontCellType();
            string c = (string)this.m_comboBoxHandleOrientation.SelectedItem;
            // A null selection or an unlisted string keeps the default of 1.
            int orientation = 1;
            switch (c)
            {
                case "Horizontal":
                    orientation = 1;
                    break;

                case "Vertical":
                    orientation = 2;
                    break;

                case "Diagonally falling":
                    orientation = 3;
                    break;
                case "Diagonally rising":
                    orientation = 4;
                    break;
            }
            return new IDMFrontCell() { FRONT_CELL_NO = this.CellNumber, FRONT_TYPE = (int)f, HANDLE_ORIENTATION_1 = orientation, HANDLE_POSITION_1 = (int)this.m_numericHandlePossition.Value, PARAMETER_1 = (int)m_numericShelfs.Value };
        }

        public int GetCellHeight()
        {
            // The field allows one decimal place, and the cast drops it: 250.7 becomes 250.
            return (int)this.m_numericCellHeight.Value;
        }

        public uint GetCellWidth()
        {
            return (uint)this.m_numericWidth.Value;
        }

        /// <summary>
        /// The width field has no ValueChanged handler, so this raises no change event.
        /// </summary>
        public void SetCellWidth(uint width)
        {
            this.m_numericWidth.Value = (decimal)width;
        }

        /// <summary>
        /// Shared by both combo boxes; the sender is the combo itself, not this control.
        /// </summary>
        private void OnCellItemChanged(object sender, System.EventArgs e)
        {
            if (this.DivisionCellItemChanged != null)
            {
                this.DivisionCellItemChanged(sender, this.CellNumber);
            }
        }

        /// <summary>
        /// Shared by the height, handle position and shelf fields. The handle position is checked
        /// before listeners are notified, so any error message appears first.
        /// </summary>
        private void OnValueChanged(object sender, System.EventArgs e)
        {
            if (sender == this.m_numericHandlePossition)
            {
                this.CheckHandlePosition();
            }

            if (this.DivisionCellItemChanged != null)
            {
                this.DivisionCellItemChanged(sender, this.CellNumber);
            }
        }

        /// <summary>
        /// Accepts 0 to 13 and 20 to 25. For example, 16 and 30 are reported while 22 passes. The
        /// field's value is kept either way.
        /// </summary>
        private void CheckHandlePosition()
        {
            int num = (int)m_numericHandlePossition.Value;

            bool valueIsForRemoved = true;

            if (num < 0 || num > 25)
            {
                valueIsForRemoved = false;
            }

            if (num > 13 && num < 20)
            {
                valueIsForRemoved = false;
            }

            if (!valueIsForRemoved)
            {
                PritezaMessageBox.Show("Walue can not be " + num, PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// Opens the handle position picker under the button with the cell's position ticked; the
        /// picker hides itself when it loses focus, and the position ticked then (0 when removed)
        /// becomes the cell's handle position.
        /// </summary>
        private void OnChangeHandlePositionClick(object sender, System.EventArgs e)
        {
            PositionPickerForm picker = new PositionPickerForm();
            picker.SelectValue((int)this.m_numericHandlePossition.Value);
            // Converts the button's bottom-left corner to screen coordinates so the picker opens
            // directly under it.
            picker.Location = this.m_changeHandlePossitionButton.PointToScreen(new Point(0, this.m_changeHandlePossitionButton.Height));
            picker.VisibleChanged += (o, a) =>
            {
                if (!picker.Visible)
                {
                    // Assigning Value runs OnValueChanged, so the picked position is checked and
                    // reported like a typed one.
                    this.m_numericHandlePossition.Value = picker.GetSelectedValue();
                    // BeginInvoke defers Dispose until after this VisibleChanged handler returns,
                    // so the form is not disposed while it is still raising its own event.
                    this.BeginInvoke(new System.Action(picker.Dispose));
                }
            };
            // Shown modeless and owned by this control, so the method returns at once and the
            // result arrives later through VisibleChanged.
            picker.Show(this);
        }

        /// <summary>
        /// Only raises the event; the subscriber is responsible for removing the control.
        /// </summary>
        private void OnDeleteClick(object sender, System.EventArgs e)
        {
            if (this.DeletedDivisionCellItem != null)
            {
                this.DeletedDivisionCellItem(this, e);
            }
        }

        /// <summary>
        /// Height is stored as Length. Each click overwrites the previous copy made by any
        /// instance.
        /// </summary>
        private void OnCopyClick(object sender, System.EventArgs e)
        {
            CellDimensions copy = new CellDimensions();
            copy.FrontCell = this.GetFrontCell();
            copy.Length = (double)this.m_numericCellHeight.Value;
            copy.Width = (double)this.m_numericWidth.Value;
            DivisionCellControl.CopyFrontCell = copy;
        }

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires ValueChanged on the height, handle position and shelf fields
        /// and SelectedIndexChanged on both combos; the width field gets no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_numericCellHeight = new NumericUpDownEx();
            this.m_labelCellSize = new System.Windows.Forms.Label();
            this.m_labelView = new System.Windows.Forms.Label();
            this.m_buttonDelete = new AdvancedButton();
            this.m_numericHandlePossition = new NumericUpDownEx();
            this.m_changeHandlePossitionButton = new AdvancedButton();
            this.m_labelWidth = new System.Windows.Forms.Label();
            this.m_labelHandleOrientation = new System.Windows.Forms.Label();
            this.m_labelNumber = new System.Windows.Forms.Label();
            this.m_labelPosition = new System.Windows.Forms.Label();
            this.m_numericWidth = new NumericUpDownEx();
            this.m_labelFrontTypeNumber = new System.Windows.Forms.Label();
            this.m_comboBoxFrontCelllType = new AdvancedComboBox();
            this.m_comboBoxHandleOrientation = new AdvancedComboBox();
            this.m_numericShelfs = new NumericUpDownEx();
            this.m_labelShelfs = new System.Windows.Forms.Label();
            this.m_buttonCopy = new AdvancedButton();
            this.SuspendLayout();
            // 
            // m_numericCellHeight
            // 
            this.m_numericCellHeight.DecimalPlaces = 1;
            this.m_numericCellHeight.DefaultIncrement = null;
            this.m_numericCellHeight.Empty = false;
            this.m_numericCellHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericCellHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericCellHeight.IsIncrementOnMouseWheel = true;
            this.m_numericCellHeight.ListIncrement = new decimal[] {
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
            this.m_numericCellHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericCellHeight.Location = new System.Drawing.Point(72, 46);
            this.m_numericCellHeight.Margin = new System.Windows.Forms.Padding(4);
            this.m_numericCellHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericCellHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericCellHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericCellHeight.MinimumSize = new System.Drawing.Size(0, 19);
            this.m_numericCellHeight.Name = "m_numericCellHeight";
            this.m_numericCellHeight.QuickMode = false;
            this.m_numericCellHeight.ReadOnly = false;
            this.m_numericCellHeight.Size = new System.Drawing.Size(189, 38);
            this.m_numericCellHeight.SizeButtons = new System.Drawing.Size(25165824, 20);
            this.m_numericCellHeight.TabIndex = 12;
            this.m_numericCellHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericCellHeight.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
            this.m_numericCellHeight.UseUnitsFromSettings = true;
            this.m_numericCellHeight.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.m_numericCellHeight.ValueHidden = false;
            this.m_numericCellHeight.VisibleButtons = false;
            this.m_numericCellHeight.VisibleIncrementButton = false;
            this.m_numericCellHeight.VisibleUnit = true;
            this.m_numericCellHeight.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // m_labelCellSize
            // 
            this.m_labelCellSize.Location = new System.Drawing.Point(68, 6);
            this.m_labelCellSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelCellSize.Name = "m_labelCellSize";
            this.m_labelCellSize.Size = new System.Drawing.Size(152, 35);
            this.m_labelCellSize.TabIndex = 11;
            this.m_labelCellSize.Text = "Height:";
            this.m_labelCellSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelView
            // 
            this.m_labelView.Location = new System.Drawing.Point(289, 6);
            this.m_labelView.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelView.Name = "m_labelView";
            this.m_labelView.Size = new System.Drawing.Size(188, 37);
            this.m_labelView.TabIndex = 17;
            this.m_labelView.Text = "Type:";
            this.m_labelView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonDelete
            // 
            this.m_buttonDelete.ActiveTextColor = false;
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.AutoScaleIcon = false;
            this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Id = null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.Location = new System.Drawing.Point(665, 2);
            this.m_buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.OneLine = false;
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowMenuIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(80, 90);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonDelete.TabIndex = 19;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // m_numericHandlePossition
            // 
            this.m_numericHandlePossition.DecimalPlaces = 0;
            this.m_numericHandlePossition.DefaultIncrement = null;
            this.m_numericHandlePossition.Empty = false;
            this.m_numericHandlePossition.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHandlePossition.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHandlePossition.IsIncrementOnMouseWheel = true;
            this.m_numericHandlePossition.ListIncrement = new decimal[] {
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
            this.m_numericHandlePossition.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericHandlePossition.Location = new System.Drawing.Point(495, 129);
            this.m_numericHandlePossition.Margin = new System.Windows.Forms.Padding(4);
            this.m_numericHandlePossition.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericHandlePossition.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericHandlePossition.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHandlePossition.MinimumSize = new System.Drawing.Size(0, 19);
            this.m_numericHandlePossition.Name = "m_numericHandlePossition";
            this.m_numericHandlePossition.QuickMode = false;
            this.m_numericHandlePossition.ReadOnly = false;
            this.m_numericHandlePossition.Size = new System.Drawing.Size(112, 38);
            this.m_numericHandlePossition.SizeButtons = new System.Drawing.Size(50331648, 20);
            this.m_numericHandlePossition.TabIndex = 3;
            this.m_numericHandlePossition.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHandlePossition.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
            this.m_numericHandlePossition.UseUnitsFromSettings = false;
            this.m_numericHandlePossition.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.m_numericHandlePossition.ValueHidden = false;
            this.m_numericHandlePossition.VisibleButtons = false;
            this.m_numericHandlePossition.VisibleIncrementButton = false;
            this.m_numericHandlePossition.VisibleUnit = true;
            this.m_numericHandlePossition.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // m_changeHandlePossitionButton
            // 
            this.m_changeHandlePossitionButton.ActiveTextColor = false;
            this.m_changeHandlePossitionButton.AdvancedMode = false;
            this.m_changeHandlePossitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_changeHandlePossitionButton.AutoCheck = false;
            this.m_changeHandlePossitionButton.AutoScaleIcon = false;
            this.m_changeHandlePossitionButton.BackColorGradient = System.Drawing.Color.White;
            this.m_changeHandlePossitionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_changeHandlePossitionButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_changeHandlePossitionButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_changeHandlePossitionButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_changeHandlePossitionButton.Checked = false;
            this.m_changeHandlePossitionButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_changeHandlePossitionButton.Description = "";
            this.m_changeHandlePossitionButton.DisabledIcon = null;
            this.m_changeHandlePossitionButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_changeHandlePossitionButton.Icon = null;
            this.m_changeHandlePossitionButton.IconMouseDown = null;
            this.m_changeHandlePossitionButton.IconMouseOver = null;
            this.m_changeHandlePossitionButton.Id = null;
            this.m_changeHandlePossitionButton.IgnoreSkin = false;
            this.m_changeHandlePossitionButton.Location = new System.Drawing.Point(615, 129);
            this.m_changeHandlePossitionButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_changeHandlePossitionButton.Name = "m_changeHandlePossitionButton";
            this.m_changeHandlePossitionButton.OneLine = false;
            this.m_changeHandlePossitionButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_changeHandlePossitionButton.ShowDialogIndicator = false;
            this.m_changeHandlePossitionButton.ShowMenuIndicator = false;
            this.m_changeHandlePossitionButton.ShowSettingsIndicator = false;
            this.m_changeHandlePossitionButton.Size = new System.Drawing.Size(40, 38);
            this.m_changeHandlePossitionButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Shining;
            this.m_changeHandlePossitionButton.TabIndex = 20;
            this.m_changeHandlePossitionButton.Text = "...";
            this.m_changeHandlePossitionButton.TextAntiAlias = false;
            this.m_changeHandlePossitionButton.TextOffset = 0;
            this.m_changeHandlePossitionButton.UseOverline = false;
            this.m_changeHandlePossitionButton.UseRightLine = false;
            this.m_changeHandlePossitionButton.UseVisualStyleBackColor = true;
            this.m_changeHandlePossitionButton.Click += new System.EventHandler(this.OnChangeHandlePositionClick);
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.Location = new System.Drawing.Point(68, 90);
            this.m_labelWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(88, 37);
            this.m_labelWidth.TabIndex = 20;
            this.m_labelWidth.Text = "Width:";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelHandleOrientation
            // 
            this.m_labelHandleOrientation.Location = new System.Drawing.Point(287, 88);
            this.m_labelHandleOrientation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelHandleOrientation.Name = "label2";
            this.m_labelHandleOrientation.Size = new System.Drawing.Size(248, 37);
            this.m_labelHandleOrientation.TabIndex = 22;
            this.m_labelHandleOrientation.Text = "Handle orientation:";
            this.m_labelHandleOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelNumber
            // 
            this.m_labelNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelNumber.Location = new System.Drawing.Point(0, 54);
            this.m_labelNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelNumber.Name = "m_labelNumber";
            this.m_labelNumber.Size = new System.Drawing.Size(70, 71);
            this.m_labelNumber.TabIndex = 24;
            this.m_labelNumber.Text = "1";
            this.m_labelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelPosition
            // 
            this.m_labelPosition.Location = new System.Drawing.Point(491, 90);
            this.m_labelPosition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelPosition.Name = "label3";
            this.m_labelPosition.Size = new System.Drawing.Size(144, 37);
            this.m_labelPosition.TabIndex = 25;
            this.m_labelPosition.Text = "Position:";
            this.m_labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericWidth
            // 
            this.m_numericWidth.DecimalPlaces = 1;
            this.m_numericWidth.DefaultIncrement = null;
            this.m_numericWidth.Empty = false;
            this.m_numericWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericWidth.IsIncrementOnMouseWheel = true;
            this.m_numericWidth.ListIncrement = new decimal[] {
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
            this.m_numericWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericWidth.Location = new System.Drawing.Point(72, 129);
            this.m_numericWidth.Margin = new System.Windows.Forms.Padding(4);
            this.m_numericWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 19);
            this.m_numericWidth.Name = "m_numericWidth";
            this.m_numericWidth.QuickMode = false;
            this.m_numericWidth.ReadOnly = false;
            this.m_numericWidth.Size = new System.Drawing.Size(84, 38);
            this.m_numericWidth.SizeButtons = new System.Drawing.Size(50331648, 20);
            this.m_numericWidth.TabIndex = 26;
            this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericWidth.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
            this.m_numericWidth.UseUnitsFromSettings = true;
            this.m_numericWidth.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.m_numericWidth.ValueHidden = false;
            this.m_numericWidth.VisibleButtons = false;
            this.m_numericWidth.VisibleIncrementButton = false;
            this.m_numericWidth.VisibleUnit = true;
            // 
            // m_labelFrontTypeNumber
            // 
            this.m_labelFrontTypeNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelFrontTypeNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelFrontTypeNumber.Location = new System.Drawing.Point(527, 2);
            this.m_labelFrontTypeNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelFrontTypeNumber.Name = "m_labelFrontTypeNumber";
            this.m_labelFrontTypeNumber.Size = new System.Drawing.Size(116, 37);
            this.m_labelFrontTypeNumber.TabIndex = 27;
            this.m_labelFrontTypeNumber.Text = "***";
            this.m_labelFrontTypeNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxFrontCelllType
            // 
            this.m_comboBoxFrontCelllType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxFrontCelllType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxFrontCelllType.DrawText = true;
            this.m_comboBoxFrontCelllType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxFrontCelllType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxFrontCelllType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxFrontCelllType.FormattingEnabled = true;
            this.m_comboBoxFrontCelllType.ItemImageShift = 0;
            this.m_comboBoxFrontCelllType.ItemTextShift = 0F;
            this.m_comboBoxFrontCelllType.Location = new System.Drawing.Point(287, 46);
            this.m_comboBoxFrontCelllType.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxFrontCelllType.MaxDropDownItems = 50;
            this.m_comboBoxFrontCelllType.Name = "m_comboBoxFrontCelllType";
            this.m_comboBoxFrontCelllType.Size = new System.Drawing.Size(369, 33);
            this.m_comboBoxFrontCelllType.TabIndex = 18;
            this.m_comboBoxFrontCelllType.SelectedIndexChanged += new System.EventHandler(this.OnCellItemChanged);
            // 
            // m_comboBoxHandleOrientation
            // 
            this.m_comboBoxHandleOrientation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxHandleOrientation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxHandleOrientation.DrawText = true;
            this.m_comboBoxHandleOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxHandleOrientation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxHandleOrientation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxHandleOrientation.FormattingEnabled = true;
            this.m_comboBoxHandleOrientation.ItemImageShift = 0;
            this.m_comboBoxHandleOrientation.Items.AddRange(new object[] {
            "Horizontal",
            "Vertical",
            "Diagonally falling",
            "Diagonally rising"});
            this.m_comboBoxHandleOrientation.ItemTextShift = 0F;
            this.m_comboBoxHandleOrientation.Location = new System.Drawing.Point(287, 131);
            this.m_comboBoxHandleOrientation.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxHandleOrientation.Name = "m_comboBoxHandleOrientation";
            this.m_comboBoxHandleOrientation.Size = new System.Drawing.Size(190, 33);
            this.m_comboBoxHandleOrientation.TabIndex = 23;
            this.m_comboBoxHandleOrientation.SelectedIndexChanged += new System.EventHandler(this.OnCellItemChanged);
            // 
            // m_numericShelfs
            // 
            this.m_numericShelfs.DecimalPlaces = 1;
            this.m_numericShelfs.DefaultIncrement = null;
            this.m_numericShelfs.Empty = false;
            this.m_numericShelfs.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericShelfs.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericShelfs.IsIncrementOnMouseWheel = true;
            this.m_numericShelfs.ListIncrement = new decimal[] {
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
            this.m_numericShelfs.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericShelfs.Location = new System.Drawing.Point(168, 129);
            this.m_numericShelfs.Margin = new System.Windows.Forms.Padding(4);
            this.m_numericShelfs.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericShelfs.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericShelfs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericShelfs.MinimumSize = new System.Drawing.Size(0, 19);
            this.m_numericShelfs.Name = "m_numericShelfs";
            this.m_numericShelfs.QuickMode = false;
            this.m_numericShelfs.ReadOnly = false;
            this.m_numericShelfs.Size = new System.Drawing.Size(93, 38);
            this.m_numericShelfs.SizeButtons = new System.Drawing.Size(100663296, 20);
            this.m_numericShelfs.TabIndex = 29;
            this.m_numericShelfs.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericShelfs.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
            this.m_numericShelfs.UseUnitsFromSettings = false;
            this.m_numericShelfs.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericShelfs.ValueHidden = false;
            this.m_numericShelfs.VisibleButtons = false;
            this.m_numericShelfs.VisibleIncrementButton = false;
            this.m_numericShelfs.VisibleUnit = true;
            this.m_numericShelfs.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // m_labelShelfs
            // 
            this.m_labelShelfs.Location = new System.Drawing.Point(164, 90);
            this.m_labelShelfs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelShelfs.Name = "label1";
            this.m_labelShelfs.Size = new System.Drawing.Size(88, 37);
            this.m_labelShelfs.TabIndex = 28;
            this.m_labelShelfs.Text = "Shelfs:";
            this.m_labelShelfs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonCopy
            // 
            this.m_buttonCopy.ActiveTextColor = false;
            this.m_buttonCopy.AdvancedMode = false;
            this.m_buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCopy.AutoCheck = false;
            this.m_buttonCopy.AutoScaleIcon = false;
            this.m_buttonCopy.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCopy.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCopy.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCopy.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCopy.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCopy.Checked = false;
            this.m_buttonCopy.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCopy.Description = "";
            this.m_buttonCopy.DisabledIcon = null;
            this.m_buttonCopy.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCopy.Icon = null;
            this.m_buttonCopy.IconMouseDown = null;
            this.m_buttonCopy.IconMouseOver = null;
            this.m_buttonCopy.Id = null;
            this.m_buttonCopy.IgnoreSkin = false;
            this.m_buttonCopy.Location = new System.Drawing.Point(665, 96);
            this.m_buttonCopy.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCopy.Name = "m_buttonCopy";
            this.m_buttonCopy.OneLine = false;
            this.m_buttonCopy.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCopy.ShowDialogIndicator = false;
            this.m_buttonCopy.ShowMenuIndicator = false;
            this.m_buttonCopy.ShowSettingsIndicator = false;
            this.m_buttonCopy.Size = new System.Drawing.Size(80, 90);
            this.m_buttonCopy.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCopy.TabIndex = 30;
            this.m_buttonCopy.Text = "Copy";
            this.m_buttonCopy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCopy.TextAntiAlias = false;
            this.m_buttonCopy.TextOffset = 0;
            this.m_buttonCopy.UseOverline = false;
            this.m_buttonCopy.UseRightLine = false;
            this.m_buttonCopy.UseVisualStyleBackColor = false;
            this.m_buttonCopy.Click += new System.EventHandler(this.OnCopyClick);
            // 
            // IDMFrontDivisionCellItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.m_buttonCopy);
            this.Controls.Add(this.m_numericShelfs);
            this.Controls.Add(this.m_labelShelfs);
            this.Controls.Add(this.m_labelFrontTypeNumber);
            this.Controls.Add(this.m_numericWidth);
            this.Controls.Add(this.m_labelPosition);
            this.Controls.Add(this.m_labelNumber);
            this.Controls.Add(this.m_comboBoxHandleOrientation);
            this.Controls.Add(this.m_labelHandleOrientation);
            this.Controls.Add(this.m_numericHandlePossition);
            this.Controls.Add(this.m_changeHandlePossitionButton);
            this.Controls.Add(this.m_labelWidth);
            this.Controls.Add(this.m_buttonDelete);
            this.Controls.Add(this.m_comboBoxFrontCelllType);
            this.Controls.Add(this.m_labelView);
            this.Controls.Add(this.m_numericCellHeight);
            this.Controls.Add(this.m_labelCellSize);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "IDMFrontDivisionCellItemControl";
            this.Size = new System.Drawing.Size(746, 192);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wraps an enum value so the type combo displays text built by ToString while
        /// SelectFrontCellType and GetSelectedFrontCellType compare the enum value itself.
        /// </summary>
        private class FrontCellTypeItem
        {
            public IDMFrontCellTypes FrontCellType { get; private set; }

            public FrontCellTypeItem(IDMFrontCellTypes frontCellType)
            {
                this.FrontCellType = frontCellType;
            }

            public override string ToString()
            {
                // Shows the enum name followed by its number in parentheses.
                return FrontCellType.ToString() + " (" + (int)FrontCellType + ")";
            }
        }
    }
}
