/*
 * A settings dialog that edits QR code and barcode print options stored in
 * ModuleProperties.Instance. Init copies the stored values into the controls and keeps a snapshot
 * of four of them. Ok_Click writes the controls back and re-parses the field list, and
 * PropertiesChanged compares the snapshot with the store. The chosen fields and their order are
 * saved as one string such as "Brand*True|Price*False". The static helpers read that string
 * through a shared cached list, so printing code can use them without opening the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.QrBasket
{
    public class QRCodeBarcodeSettings : PritezaDialog
    {
        /// <summary>
        /// Snapshot taken by Init and compared by PropertiesChanged. These fields are not updated
        /// when the user edits controls.
        /// </summary>
        private bool m_qRCodePrintingSelected;
        private bool m_useOrderNumber;
        private string m_qrCodeString;
        private bool m_urlIncluded;
        /// <summary>
        /// Static cache shared by every dialog instance and the static helpers. It is rebuilt from
        /// the stored string, not from unsaved checkbox state. It is refreshed by
        /// PopulateFieldsCheckedList and Ok_Click, or built lazily when still null.
        /// </summary>
        private static List<QrSettingsCheckedListBoxItem> m_fieldsOrder;

        private IContainer components;
        private Panel m_panelBottom;

        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private AdvancedCheckBox m_oneItemOnPageCheckBox;
        private AdvancedLabel m_QRCodeSizeLabel;
        private AdvancedLabel m_QRCodeSizeSymbolLabel;
        private NumericUpDownEx m_numericQRCodeWidth;
        private NumericUpDownEx m_numericQRCodeHeight;
        private AdvancedLabel m_horizontalMarginLabel;
        private AdvancedLabel m_verticalMarginLabel;
        private NumericUpDownEx m_horizontalMargin;
        private NumericUpDownEx m_verticalMargin;
        private AdvancedRadioButton m_radioButtonHorizontal;
        private AdvancedRadioButton m_radioButtonVertical;
        private AdvancedLabel m_orientationLabel;
        private AdvancedLabel m_codeTypeLabel;
        private AdvancedRadioButton m_barcodeRadioButton;
        private AdvancedRadioButton m_qrCodeRadioButton;
        private AdvancedPanel m_topPanel;
        private AdvancedPanel m_mainPanel;
        private AdvancedPanel m_rightPanel;
        private AdvancedLabel m_selectFieldsLabel;
        private AdvancedPanel advancedPanel2;
        private AdvancedCheckedListBox m_checkedListBox;
        private AdvancedPanel m_qrCodeStringPanel;
        private AdvancedLabel m_qrCodeStringLabel;
        private AdvancedRadioButton m_orderNumberRadioButton;
        private AdvancedRadioButton m_objectIdRadioButton;
        private AdvancedCheckBox m_includeUrlCheckBox;

        public QRCodeBarcodeSettings()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();
            SetQrPrintSettingsImages();
            // Re-applies the button icons whenever the skin theme changes, so OK and Cancel keep
            // matching the active skin after the dialog is open.
            Get.SkinManager.SkinThemeChanged += ChangeSkin;
        }

        private void ChangeSkin(object sender, EventArgs e)
        {
            SetQrPrintSettingsImages();
        }

        private void SetQrPrintSettingsImages()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Copies every control into the store. The description string must be stored before the
        /// cache is rebuilt, because GetPropertiesFromModule reads it back from ModuleProperties
        /// rather than from the list box.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.PrintOneItemOnPage = m_oneItemOnPageCheckBox.Checked;
            // The decimal values are cast to int. The designer sets DecimalPlaces to 0, width to
            // 1..10000 and height to 1..1000.
            ModuleProperties.Instance.PrintQRCodeImageSize = new Size((int) m_numericQRCodeWidth.Value, (int) m_numericQRCodeHeight.Value);
            ModuleProperties.Instance.PrintHorizontalMarginBetweenItems = (int)m_horizontalMargin.Value;
            ModuleProperties.Instance.PrintVerticalMarginBetweenItems = (int)m_verticalMargin.Value;
            ModuleProperties.Instance.PrintHorizontalOrientation = m_radioButtonHorizontal.Checked;
            ModuleProperties.Instance.PrintQRcode = m_qrCodeRadioButton.Checked;
            ModuleProperties.Instance.QrCodeDescriptionString = GetFieldOrderString();
            ModuleProperties.Instance.UseOrderNumberForSaniQrCode = m_orderNumberRadioButton.Checked;
            ModuleProperties.Instance.IncludeURLToQrCOde = m_includeUrlCheckBox.Checked;
            // Re-parses the just-saved string so GetCountOfCheckedFields and GetItemInfoTextToShow
            // reflect the new selection immediately.
            m_fieldsOrder = GetPropertiesFromModule();

            Close();
        }

        /// <summary>
        /// Serialises the list box in display order as "Name*Checked" pairs joined by '|'. For
        /// Brand checked and Price unchecked, the loop builds "Brand*True|Price*False|" and the
        /// trim drops the final bar. An empty list gives an empty string.
        /// </summary>
        private string GetFieldOrderString()
        {
            string returnString = string.Empty;

            for (int i = 0; i < m_checkedListBox.Items.Count; i++)
            {
                returnString += (m_checkedListBox.Items[i] as QrSettingsCheckedListBoxItem)?.Name;
                returnString += "*" + m_checkedListBox.GetItemChecked(i).ToString();
                returnString += "|";
            }

            returnString = returnString.TrimEnd('|');

            return returnString;
        }

        /// <summary>
        /// Loads stored settings into the controls and snapshots the values PropertiesChanged later
        /// checks. It is meant to run before the dialog is shown. showOrderNumber decides whether
        /// the QR string source panel is visible.
        /// </summary>
        public void Init(bool showCodeType, bool showOrderNumber)
        {
            m_qRCodePrintingSelected = ModuleProperties.Instance.PrintQRcode;
            m_qrCodeString = ModuleProperties.Instance.QrCodeDescriptionString;
            m_useOrderNumber = ModuleProperties.Instance.UseOrderNumberForSaniQrCode;
            m_urlIncluded = ModuleProperties.Instance.IncludeURLToQrCOde;
            
            m_qrCodeStringPanel.Visible = showOrderNumber;

            // The two source buttons share a panel, so checking one clears the other. Only one
            // assignment is needed per branch.
            if (ModuleProperties.Instance.UseOrderNumberForSaniQrCode)
            {
                m_orderNumberRadioButton.Checked = true;
            }
            else
            {
                m_objectIdRadioButton.Checked = true;
            }

            m_oneItemOnPageCheckBox.Checked = ModuleProperties.Instance.PrintOneItemOnPage;
            m_includeUrlCheckBox.Checked = ModuleProperties.Instance.IncludeURLToQrCOde;

            // Width and height are the two parts of the stored Size, shown either side of the "x"
            // label.
            m_numericQRCodeWidth.Value = ModuleProperties.Instance.PrintQRCodeImageSize.Width;
            m_numericQRCodeHeight.Value = ModuleProperties.Instance.PrintQRCodeImageSize.Height;
            m_horizontalMargin.Value = ModuleProperties.Instance.PrintHorizontalMarginBetweenItems;
            m_verticalMargin.Value = ModuleProperties.Instance.PrintVerticalMarginBetweenItems;
            
            if (ModuleProperties.Instance.PrintHorizontalOrientation)
            {
                m_radioButtonHorizontal.Checked = true;
            }
            else
            {
                m_radioButtonVertical.Checked = true;
            }

            if (ModuleProperties.Instance.PrintQRcode)
            {
                m_qrCodeRadioButton.Checked = true;
            }
            else
            {
                m_barcodeRadioButton.Checked = true;
            }

            // Filled last, from the stored description string, so the list order matches the saved
            // field order.
            PopulateFieldsCheckedList();
        }

        private void PopulateFieldsCheckedList()
        {
            // Cleared first so a second Init call does not append duplicate entries.
            m_checkedListBox.Items.Clear();

            m_fieldsOrder = GetPropertiesFromModule();
            foreach (QrSettingsCheckedListBoxItem fieldOption in m_fieldsOrder)
            {
                // Add with a checked flag keeps insertion order, which is the order
                // GetFieldOrderString later writes back.
                m_checkedListBox.Items.Add(fieldOption, fieldOption.IsChecked);
            }
        }

        /// <summary>
        /// Parses the stored string into list items. Entries that do not split into exactly two
        /// parts are ignored, for example an empty stored string or a stray "Brand". Unknown names
        /// are also ignored, because continue inside the switch moves to the next entry. Duplicated
        /// names are kept.
        /// </summary>
        private static List<QrSettingsCheckedListBoxItem> GetPropertiesFromModule()
        {
            List<QrSettingsCheckedListBoxItem> returnQrFieldsOrderList = new List<QrSettingsCheckedListBoxItem>();

            string descriptionString = ModuleProperties.Instance.QrCodeDescriptionString;
            string[] entries = descriptionString.Split('|');

            foreach (var entry in entries)
            {
                string[] parts = entry.Split('*');
                if (parts.Length == 2)
                {
                    QrSettingsCheckedListBoxItem item = null;
                    // Each item carries a fixed key for storage and a lambda for localised display
                    // text.
                    switch (parts[0])
                    {
                        case "Brand":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.BRAND, "Brand");
                            break;
                        case "Series":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.SERIES, "Series");
                            break;
                        case "Order Number":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.ORDER_NUMBER, "Order Number");
                            break;
                        case "Description":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.DESCRIPTION, "Description");
                            break;
                        case "Size":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.SIZE, "Size");
                            break;
                        case "Price":
                            item = new QrSettingsCheckedListBoxItem(() => FrameworkStrings.PRICE, "Price");
                            break;
                        default:
                            continue;
                    }

                    // Only the exact text "True" counts as checked. That is what bool.ToString
                    // writes in GetFieldOrderString; any other value reads as unchecked.
                    item.IsChecked = parts[1] == "True";

                    returnQrFieldsOrderList.Add(item);
                }
            }

            return returnQrFieldsOrderList;
        }

        /// <summary>
        /// Counts checked fields in the cached list, building it from the store on first use.
        /// </summary>
        public static int GetCountOfCheckedFields()
        {
            int returnCount = 0;
            if (m_fieldsOrder == null)
            {
                m_fieldsOrder = GetPropertiesFromModule();
            }

            foreach (QrSettingsCheckedListBoxItem item in m_fieldsOrder)
            {
                if (item.IsChecked)
                {
                    returnCount++;
                }
            }

            return returnCount;
        }

        /// <summary>
        /// Builds display text from the checked fields in stored order, each value followed by a
        /// newline. With Brand "X1" and Price "12" checked and Series empty, the result is
        /// "X1\n12\n". Empty or null values are skipped, and an empty string comes back when
        /// nothing is checked.
        /// </summary>
        public static string GetItemInfoTextToShow(IQrObjectInfo itemInfo)
        {
            string returnInfoString = string.Empty;
            if (m_fieldsOrder == null)
            {
                m_fieldsOrder = GetPropertiesFromModule();
            }
            
            foreach (QrSettingsCheckedListBoxItem item in m_fieldsOrder)
            {
                if (item.IsChecked)
                {
                    string item_name = item.Name;
                    string infoToAdd = string.Empty;

                    // Maps each stored key to the matching IQrObjectInfo property. A key not
                    // listed here leaves infoToAdd empty, so it adds nothing.
                    switch (item_name)
                    {
                        case "Brand":
                            infoToAdd = itemInfo.Brand;
                            break;
                        case "Series":
                            infoToAdd = itemInfo.Series;
                            break;
                        case "Order Number":
                            infoToAdd = itemInfo.OrderNumber;
                            break;
                        case "Description":
                            infoToAdd = itemInfo.Description;
                            break;
                        case "Size":
                            infoToAdd = itemInfo.Size;
                            break;
                        case "Price":
                            infoToAdd = itemInfo.Price;
                            break;
                    }

                    if (!string.IsNullOrEmpty(infoToAdd))
                    {
                        returnInfoString += infoToAdd + "\n";
                    }
                }
            }

            return returnInfoString;
        }

        /// <summary>
        /// Reports a change only for code type, description string, URL inclusion and the
        /// order-number choice. Size, margins, orientation and one-item-per-page are not compared.
        /// Only Ok_Click writes the store here, so a cancelled dialog returns false.
        /// </summary>
        public bool PropertiesChanged()
        {
            if (m_qRCodePrintingSelected == ModuleProperties.Instance.PrintQRcode &&
                m_qrCodeString == ModuleProperties.Instance.QrCodeDescriptionString &&
                m_urlIncluded == ModuleProperties.Instance.IncludeURLToQrCOde &&
                m_useOrderNumber == ModuleProperties.Instance.UseOrderNumberForSaniQrCode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disposes designer-created components before the base dialog cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A bottom strip holds OK and Cancel, a right panel holds the field
        /// list, and the left area stacks the code type, QR string source and main option panels.
        /// Cancel closes with DialogResult.Cancel, while OK runs Ok_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_oneItemOnPageCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_numericQRCodeHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericQRCodeWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_QRCodeSizeSymbolLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_QRCodeSizeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_verticalMargin = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_horizontalMargin = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_verticalMarginLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_horizontalMarginLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_radioButtonHorizontal = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonVertical = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_orientationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_codeTypeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_barcodeRadioButton = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_qrCodeRadioButton = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_topPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_mainPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_rightPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_checkedListBox = new Priteza.Framework.Skin.Controls.AdvancedCheckedListBox();
            this.m_selectFieldsLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedPanel2 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_qrCodeStringPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_qrCodeStringLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderNumberRadioButton = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_objectIdRadioButton = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_includeUrlCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_panelBottom.SuspendLayout();
            this.m_topPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.m_rightPanel.SuspendLayout();
            this.advancedPanel2.SuspendLayout();
            this.m_qrCodeStringPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_oneItemOnPageCheckBox
            // 
            this.m_oneItemOnPageCheckBox.AutoSize = true;
            this.m_oneItemOnPageCheckBox.Location = new System.Drawing.Point(20, 10);
            this.m_oneItemOnPageCheckBox.Name = "m_OneItemOnPageCheckBox";
            this.m_oneItemOnPageCheckBox.Size = new System.Drawing.Size(110, 17);
            this.m_oneItemOnPageCheckBox.TabIndex = 18;
            this.m_oneItemOnPageCheckBox.Text = "One item on page";
            this.m_oneItemOnPageCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 361);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(554, 84);
            this.m_panelBottom.TabIndex = 17;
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.Location = new System.Drawing.Point(410, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.Location = new System.Drawing.Point(482, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 84);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // m_numericQRCodeHeight
            // 
            this.m_numericQRCodeHeight.DecimalPlaces = 0;
            this.m_numericQRCodeHeight.Empty = false;
            this.m_numericQRCodeHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericQRCodeHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericQRCodeHeight.IsIncrementOnMouseWheel = true;
            this.m_numericQRCodeHeight.ListIncrement = new decimal[] {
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
            this.m_numericQRCodeHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericQRCodeHeight.Location = new System.Drawing.Point(75, 74);
            this.m_numericQRCodeHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericQRCodeHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Unicode;
            this.m_numericQRCodeHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericQRCodeHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericQRCodeHeight.Name = "m_numericQRCodeHeight";
            this.m_numericQRCodeHeight.QuickMode = false;
            this.m_numericQRCodeHeight.ReadOnly = false;
            this.m_numericQRCodeHeight.Size = new System.Drawing.Size(35, 20);
            this.m_numericQRCodeHeight.SizeButtons = new System.Drawing.Size(24, 20);
            this.m_numericQRCodeHeight.TabIndex = 20;
            this.m_numericQRCodeHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericQRCodeHeight.UnitID = Priteza.Framework.Unit.UnitID.Custom;
            this.m_numericQRCodeHeight.UseUnitsFromSettings = false;
            this.m_numericQRCodeHeight.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.m_numericQRCodeHeight.ValueHidden = false;
            this.m_numericQRCodeHeight.VisibleButtons = false;
            this.m_numericQRCodeHeight.VisibleIncrementButton = false;
            this.m_numericQRCodeHeight.VisibleUnit = true;
            // 
            // m_numericQRCodeWidth
            // 
            this.m_numericQRCodeWidth.BackColor = System.Drawing.Color.White;
            this.m_numericQRCodeWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericQRCodeWidth.DecimalPlaces = 0;
            this.m_numericQRCodeWidth.Empty = false;
            this.m_numericQRCodeWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericQRCodeWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericQRCodeWidth.IsIncrementOnMouseWheel = true;
            this.m_numericQRCodeWidth.ListIncrement = new decimal[] {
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
            this.m_numericQRCodeWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericQRCodeWidth.Location = new System.Drawing.Point(20, 74);
            this.m_numericQRCodeWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericQRCodeWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Unicode;
            this.m_numericQRCodeWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericQRCodeWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericQRCodeWidth.Name = "m_numericQRCodeWidth";
            this.m_numericQRCodeWidth.QuickMode = false;
            this.m_numericQRCodeWidth.ReadOnly = false;
            this.m_numericQRCodeWidth.Size = new System.Drawing.Size(35, 20);
            this.m_numericQRCodeWidth.SizeButtons = new System.Drawing.Size(24, 20);
            this.m_numericQRCodeWidth.TabIndex = 240;
            this.m_numericQRCodeWidth.TabStop = false;
            this.m_numericQRCodeWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericQRCodeWidth.UnitID = Priteza.Framework.Unit.UnitID.Custom;
            this.m_numericQRCodeWidth.UseUnitsFromSettings = false;
            this.m_numericQRCodeWidth.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.m_numericQRCodeWidth.ValueHidden = false;
            this.m_numericQRCodeWidth.VisibleButtons = false;
            this.m_numericQRCodeWidth.VisibleIncrementButton = false;
            this.m_numericQRCodeWidth.VisibleUnit = true;
            // 
            // m_QRCodeSizeSymbolLabel
            // 
            this.m_QRCodeSizeSymbolLabel.AutoSize = true;
            this.m_QRCodeSizeSymbolLabel.Location = new System.Drawing.Point(60, 76);
            this.m_QRCodeSizeSymbolLabel.Name = "advancedLabel2";
            this.m_QRCodeSizeSymbolLabel.Size = new System.Drawing.Size(12, 13);
            this.m_QRCodeSizeSymbolLabel.TabIndex = 22;
            this.m_QRCodeSizeSymbolLabel.Text = "x";
            // 
            // m_QRCodeSizeLabel
            // 
            this.m_QRCodeSizeLabel.AutoSize = true;
            this.m_QRCodeSizeLabel.Location = new System.Drawing.Point(113, 77);
            this.m_QRCodeSizeLabel.Name = "m_QRCodeSizeLabel";
            this.m_QRCodeSizeLabel.Size = new System.Drawing.Size(71, 13);
            this.m_QRCodeSizeLabel.TabIndex = 21;
            this.m_QRCodeSizeLabel.Text = "QR code size";
            // 
            // m_verticalMargin
            // 
            this.m_verticalMargin.DecimalPlaces = 0;
            this.m_verticalMargin.Empty = false;
            this.m_verticalMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_verticalMargin.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_verticalMargin.IsIncrementOnMouseWheel = true;
            this.m_verticalMargin.ListIncrement = new decimal[] {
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
            this.m_verticalMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_verticalMargin.Location = new System.Drawing.Point(20, 126);
            this.m_verticalMargin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_verticalMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Unicode;
            this.m_verticalMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_verticalMargin.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_verticalMargin.Name = "numericUpDownEx4";
            this.m_verticalMargin.QuickMode = false;
            this.m_verticalMargin.ReadOnly = false;
            this.m_verticalMargin.Size = new System.Drawing.Size(35, 20);
            this.m_verticalMargin.SizeButtons = new System.Drawing.Size(24, 20);
            this.m_verticalMargin.TabIndex = 24;
            this.m_verticalMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_verticalMargin.UnitID = Priteza.Framework.Unit.UnitID.Custom;
            this.m_verticalMargin.UseUnitsFromSettings = false;
            this.m_verticalMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_verticalMargin.ValueHidden = false;
            this.m_verticalMargin.VisibleButtons = false;
            this.m_verticalMargin.VisibleIncrementButton = false;
            this.m_verticalMargin.VisibleUnit = true;
            // 
            // m_horizontalMargin
            // 
            this.m_horizontalMargin.DecimalPlaces = 0;
            this.m_horizontalMargin.Empty = false;
            this.m_horizontalMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_horizontalMargin.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_horizontalMargin.IsIncrementOnMouseWheel = true;
            this.m_horizontalMargin.ListIncrement = new decimal[] {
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
            this.m_horizontalMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_horizontalMargin.Location = new System.Drawing.Point(20, 100);
            this.m_horizontalMargin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_horizontalMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Unicode;
            this.m_horizontalMargin.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_horizontalMargin.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_horizontalMargin.Name = "numericUpDownEx3";
            this.m_horizontalMargin.QuickMode = false;
            this.m_horizontalMargin.ReadOnly = false;
            this.m_horizontalMargin.Size = new System.Drawing.Size(35, 20);
            this.m_horizontalMargin.SizeButtons = new System.Drawing.Size(24, 20);
            this.m_horizontalMargin.TabIndex = 23;
            this.m_horizontalMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_horizontalMargin.UnitID = Priteza.Framework.Unit.UnitID.Custom;
            this.m_horizontalMargin.UseUnitsFromSettings = false;
            this.m_horizontalMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_horizontalMargin.ValueHidden = false;
            this.m_horizontalMargin.VisibleButtons = false;
            this.m_horizontalMargin.VisibleIncrementButton = false;
            this.m_horizontalMargin.VisibleUnit = true;
            // 
            // m_verticalMarginLabel
            // 
            this.m_verticalMarginLabel.AutoSize = true;
            this.m_verticalMarginLabel.Location = new System.Drawing.Point(58, 129);
            this.m_verticalMarginLabel.Name = "m_verticalMarginLabel";
            this.m_verticalMarginLabel.Size = new System.Drawing.Size(147, 13);
            this.m_verticalMarginLabel.TabIndex = 25;
            this.m_verticalMarginLabel.Text = "Vertical margin between items";
            // 
            // m_horizontalMarginLabel
            // 
            this.m_horizontalMarginLabel.AutoSize = true;
            this.m_horizontalMarginLabel.Location = new System.Drawing.Point(58, 103);
            this.m_horizontalMarginLabel.Name = "m_horizontalMarginLabel";
            this.m_horizontalMarginLabel.Size = new System.Drawing.Size(159, 13);
            this.m_horizontalMarginLabel.TabIndex = 26;
            this.m_horizontalMarginLabel.Text = "Horizontal margin between items";
            // 
            // m_radioButtonHorizontal
            // 
            this.m_radioButtonHorizontal.AutoSize = true;
            this.m_radioButtonHorizontal.Location = new System.Drawing.Point(30, 194);
            this.m_radioButtonHorizontal.Name = "m_radioButtonHorizontal";
            this.m_radioButtonHorizontal.Size = new System.Drawing.Size(72, 17);
            this.m_radioButtonHorizontal.TabIndex = 1;
            this.m_radioButtonHorizontal.TabStop = true;
            this.m_radioButtonHorizontal.Text = "Horizontal";
            this.m_radioButtonHorizontal.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonVertical
            // 
            this.m_radioButtonVertical.AutoSize = true;
            this.m_radioButtonVertical.Location = new System.Drawing.Point(135, 194);
            this.m_radioButtonVertical.Name = "m_radioButtonVertical";
            this.m_radioButtonVertical.Size = new System.Drawing.Size(60, 17);
            this.m_radioButtonVertical.TabIndex = 0;
            this.m_radioButtonVertical.TabStop = true;
            this.m_radioButtonVertical.Text = "Vertical";
            this.m_radioButtonVertical.UseVisualStyleBackColor = true;
            // 
            // m_orientationLabel
            // 
            this.m_orientationLabel.AutoSize = true;
            this.m_orientationLabel.Location = new System.Drawing.Point(20, 166);
            this.m_orientationLabel.Name = "m_orientationLabel";
            this.m_orientationLabel.Size = new System.Drawing.Size(58, 13);
            this.m_orientationLabel.TabIndex = 241;
            this.m_orientationLabel.Text = "Orientation";
            // 
            // m_codeTypeLabel
            // 
            this.m_codeTypeLabel.AutoSize = true;
            this.m_codeTypeLabel.Location = new System.Drawing.Point(20, 10);
            this.m_codeTypeLabel.Name = "m_codeTypeLabel";
            this.m_codeTypeLabel.Size = new System.Drawing.Size(55, 13);
            this.m_codeTypeLabel.TabIndex = 242;
            this.m_codeTypeLabel.Text = "Code type";
            // 
            // m_barcodeRadioButton
            // 
            this.m_barcodeRadioButton.AutoSize = true;
            this.m_barcodeRadioButton.Location = new System.Drawing.Point(135, 38);
            this.m_barcodeRadioButton.Name = "m_barcodeRadioButton";
            this.m_barcodeRadioButton.Size = new System.Drawing.Size(65, 17);
            this.m_barcodeRadioButton.TabIndex = 243;
            this.m_barcodeRadioButton.TabStop = true;
            this.m_barcodeRadioButton.Text = "Barcode";
            this.m_barcodeRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_qrCodeRadioButton
            // 
            this.m_qrCodeRadioButton.AutoSize = true;
            this.m_qrCodeRadioButton.Location = new System.Drawing.Point(30, 38);
            this.m_qrCodeRadioButton.Name = "m_qrCodeRadioButton";
            this.m_qrCodeRadioButton.Size = new System.Drawing.Size(69, 17);
            this.m_qrCodeRadioButton.TabIndex = 244;
            this.m_qrCodeRadioButton.TabStop = true;
            this.m_qrCodeRadioButton.Text = "QR Code";
            this.m_qrCodeRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_topPanel
            // 
            this.m_topPanel.Advanced3DBorder = false;
            this.m_topPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_topPanel.BottomBorder = false;
            this.m_topPanel.Controls.Add(this.m_codeTypeLabel);
            this.m_topPanel.Controls.Add(this.m_barcodeRadioButton);
            this.m_topPanel.Controls.Add(this.m_qrCodeRadioButton);
            this.m_topPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_topPanel.IgnoreSkin = false;
            this.m_topPanel.IsCurrent = false;
            this.m_topPanel.Location = new System.Drawing.Point(0, 0);
            this.m_topPanel.Name = "m_topPanel";
            this.m_topPanel.NeedPaintDeepness = false;
            this.m_topPanel.Size = new System.Drawing.Size(301, 70);
            this.m_topPanel.TabIndex = 245;
            this.m_topPanel.TopBorder = false;
            this.m_topPanel.UseGradient = false;
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Advanced3DBorder = false;
            this.m_mainPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_mainPanel.BottomBorder = false;
            this.m_mainPanel.Controls.Add(this.m_includeUrlCheckBox);
            this.m_mainPanel.Controls.Add(this.m_oneItemOnPageCheckBox);
            this.m_mainPanel.Controls.Add(this.m_numericQRCodeWidth);
            this.m_mainPanel.Controls.Add(this.m_orientationLabel);
            this.m_mainPanel.Controls.Add(this.m_numericQRCodeHeight);
            this.m_mainPanel.Controls.Add(this.m_radioButtonVertical);
            this.m_mainPanel.Controls.Add(this.m_QRCodeSizeLabel);
            this.m_mainPanel.Controls.Add(this.m_radioButtonHorizontal);
            this.m_mainPanel.Controls.Add(this.m_QRCodeSizeSymbolLabel);
            this.m_mainPanel.Controls.Add(this.m_horizontalMarginLabel);
            this.m_mainPanel.Controls.Add(this.m_horizontalMargin);
            this.m_mainPanel.Controls.Add(this.m_verticalMarginLabel);
            this.m_mainPanel.Controls.Add(this.m_verticalMargin);
            this.m_mainPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_mainPanel.IgnoreSkin = false;
            this.m_mainPanel.IsCurrent = false;
            this.m_mainPanel.Location = new System.Drawing.Point(0, 140);
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.NeedPaintDeepness = false;
            this.m_mainPanel.Size = new System.Drawing.Size(301, 221);
            this.m_mainPanel.TabIndex = 246;
            this.m_mainPanel.TopBorder = false;
            this.m_mainPanel.UseGradient = false;
            // 
            // m_rightPanel
            // 
            this.m_rightPanel.Advanced3DBorder = false;
            this.m_rightPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_rightPanel.BottomBorder = false;
            this.m_rightPanel.Controls.Add(this.m_checkedListBox);
            this.m_rightPanel.Controls.Add(this.m_selectFieldsLabel);
            this.m_rightPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_rightPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_rightPanel.IgnoreSkin = false;
            this.m_rightPanel.IsCurrent = false;
            this.m_rightPanel.Location = new System.Drawing.Point(301, 0);
            this.m_rightPanel.Name = "m_rightPanel";
            this.m_rightPanel.NeedPaintDeepness = false;
            this.m_rightPanel.Size = new System.Drawing.Size(253, 361);
            this.m_rightPanel.TabIndex = 247;
            this.m_rightPanel.TopBorder = false;
            this.m_rightPanel.UseGradient = false;
            // 
            // m_checkedListBox
            // 
            this.m_checkedListBox.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_checkedListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_checkedListBox.FormattingEnabled = true;
            this.m_checkedListBox.Location = new System.Drawing.Point(30, 38);
            this.m_checkedListBox.Name = "m_checkedListBox";
            this.m_checkedListBox.Size = new System.Drawing.Size(166, 150);
            this.m_checkedListBox.TabIndex = 2;
            // 
            // m_selectFieldsLabel
            // 
            this.m_selectFieldsLabel.AutoSize = true;
            this.m_selectFieldsLabel.Location = new System.Drawing.Point(20, 10);
            this.m_selectFieldsLabel.Name = "m_selectFieldsLabel";
            this.m_selectFieldsLabel.Size = new System.Drawing.Size(64, 13);
            this.m_selectFieldsLabel.TabIndex = 1;
            this.m_selectFieldsLabel.Text = "Select fields";
            // 
            // advancedPanel2
            // 
            this.advancedPanel2.Advanced3DBorder = false;
            this.advancedPanel2.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel2.BottomBorder = false;
            this.advancedPanel2.Controls.Add(this.m_mainPanel);
            this.advancedPanel2.Controls.Add(this.m_qrCodeStringPanel);
            this.advancedPanel2.Controls.Add(this.m_topPanel);
            this.advancedPanel2.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.advancedPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPanel2.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedPanel2.IgnoreSkin = false;
            this.advancedPanel2.IsCurrent = false;
            this.advancedPanel2.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel2.Name = "advancedPanel2";
            this.advancedPanel2.NeedPaintDeepness = false;
            this.advancedPanel2.Size = new System.Drawing.Size(301, 361);
            this.advancedPanel2.TabIndex = 248;
            this.advancedPanel2.TopBorder = false;
            this.advancedPanel2.UseGradient = false;
            // 
            // m_qrCodeStringPanel
            // 
            this.m_qrCodeStringPanel.Advanced3DBorder = false;
            this.m_qrCodeStringPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_qrCodeStringPanel.BottomBorder = false;
            this.m_qrCodeStringPanel.Controls.Add(this.m_qrCodeStringLabel);
            this.m_qrCodeStringPanel.Controls.Add(this.m_orderNumberRadioButton);
            this.m_qrCodeStringPanel.Controls.Add(this.m_objectIdRadioButton);
            this.m_qrCodeStringPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_qrCodeStringPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_qrCodeStringPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_qrCodeStringPanel.IgnoreSkin = false;
            this.m_qrCodeStringPanel.IsCurrent = false;
            this.m_qrCodeStringPanel.Location = new System.Drawing.Point(0, 70);
            this.m_qrCodeStringPanel.Name = "m_qrCodeStringPanel";
            this.m_qrCodeStringPanel.NeedPaintDeepness = false;
            this.m_qrCodeStringPanel.Size = new System.Drawing.Size(301, 70);
            this.m_qrCodeStringPanel.TabIndex = 247;
            this.m_qrCodeStringPanel.TopBorder = false;
            this.m_qrCodeStringPanel.UseGradient = false;
            // 
            // m_qrCodeStringLabel
            // 
            this.m_qrCodeStringLabel.AutoSize = true;
            this.m_qrCodeStringLabel.Location = new System.Drawing.Point(20, 10);
            this.m_qrCodeStringLabel.Name = "m_qrCodeStringLabel";
            this.m_qrCodeStringLabel.Size = new System.Drawing.Size(79, 13);
            this.m_qrCodeStringLabel.TabIndex = 242;
            this.m_qrCodeStringLabel.Text = "QR Code string";
            // 
            // m_orderNumberRadioButton
            // 
            this.m_orderNumberRadioButton.AutoSize = true;
            this.m_orderNumberRadioButton.Location = new System.Drawing.Point(135, 38);
            this.m_orderNumberRadioButton.Name = "m_orderNumberRadioButton";
            this.m_orderNumberRadioButton.Size = new System.Drawing.Size(91, 17);
            this.m_orderNumberRadioButton.TabIndex = 243;
            this.m_orderNumberRadioButton.TabStop = true;
            this.m_orderNumberRadioButton.Text = "Order Number";
            this.m_orderNumberRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_objectIdRadioButton
            // 
            this.m_objectIdRadioButton.AutoSize = true;
            this.m_objectIdRadioButton.Location = new System.Drawing.Point(30, 38);
            this.m_objectIdRadioButton.Name = "m_objectIdRadioButton";
            this.m_objectIdRadioButton.Size = new System.Drawing.Size(70, 17);
            this.m_objectIdRadioButton.TabIndex = 244;
            this.m_objectIdRadioButton.TabStop = true;
            this.m_objectIdRadioButton.Text = "Object ID";
            this.m_objectIdRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_includeUrlCheckBox
            // 
            this.m_includeUrlCheckBox.AutoSize = true;
            this.m_includeUrlCheckBox.Location = new System.Drawing.Point(20, 37);
            this.m_includeUrlCheckBox.Name = "m_includeUrlCheckBox";
            this.m_includeUrlCheckBox.Size = new System.Drawing.Size(86, 17);
            this.m_includeUrlCheckBox.TabIndex = 242;
            this.m_includeUrlCheckBox.Text = "Include URL";
            this.m_includeUrlCheckBox.UseVisualStyleBackColor = true;
            // 
            // QRCodeBarcodeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 445);
            this.Controls.Add(this.advancedPanel2);
            this.Controls.Add(this.m_rightPanel);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "QRCodeBarcodeSettings";
            this.Text = "Print Settings";
            this.m_panelBottom.ResumeLayout(false);
            this.m_topPanel.ResumeLayout(false);
            this.m_topPanel.PerformLayout();
            this.m_mainPanel.ResumeLayout(false);
            this.m_mainPanel.PerformLayout();
            this.m_rightPanel.ResumeLayout(false);
            this.m_rightPanel.PerformLayout();
            this.advancedPanel2.ResumeLayout(false);
            this.m_qrCodeStringPanel.ResumeLayout(false);
            this.m_qrCodeStringPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
