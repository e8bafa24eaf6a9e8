/*
 * Shows each color of the current skin's color scheme as an editable row and applies the user's
 * edits to the running skin. FillColorShemas reads a .clr file into currentColorSchema and builds
 * one row per entry. Each row's ColorChanged event records the new color in hashColorSchema as a
 * pending edit. OK or Apply pushes the pending edits into the skin, merges them into
 * currentColorSchema, re-skins the main form and clears them. Save writes the current colors with
 * pending edits laid over them, Load rebuilds the rows from another file, and the theme-changed
 * subscription made in InitForm is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    public class ColorSchemaSelectionForm : PritezaDialog
    {
        #region  Private fields 

        /// <summary>
        /// Colors as last loaded from file, updated with each applied edit; Save reads its ids and
        /// order from here.
        /// </summary>
        private Dictionary<string, Color> currentColorSchema;
        /// <summary>
        /// Pending edits keyed by color id, not yet pushed to the skin. They are emptied by every
        /// reload and after every apply.
        /// </summary>
        private readonly Dictionary<string, Color> hashColorSchema = new Dictionary<string, Color>();
        /// <summary>
        /// Set by an apply; Reset does nothing until this is true.
        /// </summary>
        bool _isSchemaChanged = false;

        #endregion
        #region  Constructors 

        public ColorSchemaSelectionForm()
        {
            this.InitializeComponent();
        }
        #endregion 

        #region  Members 

        protected override void InitForm()
        {
            base.InitForm();
            this.FillColorShemasList();
            // The rows are rebuilt from the skin's file whenever the theme changes, which also
            // discards pending edits.
            Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
        }

        void OnSkinThemeChanged(object sender, EventArgs e)
        {
            FillColorShemasList();
        }

        private void FillColorShemasList()
        {
            string skinUrl = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
            // The file sits under the skin folder, e.g. a skin URL "Blue" gives
            // "<PritezaPath>\Skin\Blue\colorScheme.clr".
            string path = Get.PritezaSettings.PritezaPath + "\\Skin\\" + skinUrl + "\\colorScheme.clr";
            this.FillColorShemas(path);

            // Icons come from the skin, so they are refreshed on every refill, including after a
            // theme change.
            this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        private void FillColorShemas(string path)
        {
            this.m_colorsPanel.Controls.Clear();
            // Clearing removed the right-hand spacer as well, so it is put back before the rows.
            this.m_colorsPanel.Controls.Add(pnlEmptyPanelRight);
            this.currentColorSchema = Skin.ColorSchema.GetSchemaColorsFromFile(path);
            // Drops edits made against the previous file so they are not applied to the newly
            // loaded colors.
            this.hashColorSchema.Clear();
            foreach (KeyValuePair<string, Color> schemaColor in this.currentColorSchema)
            {
                this.AddColorSchemaRow(schemaColor.Key, schemaColor.Value);
            }
        }

        private void AddColorSchemaRow(string colorId, Color color)
        {
            ColorSchemaSelectionControl ctrl = new ColorSchemaSelectionControl(colorId, color);
            ctrl.Dock = DockStyle.Top;
            ctrl.ColorChanged += new EventHandler(OnCtrlColorChanged);
            this.m_colorsPanel.Controls.Add(ctrl);
            // Docking lays out from the back of the z-order. Each new row is brought to the front,
            // so it docks below the earlier ones, and the rows run top-down in the order the loop
            // visits them.
            ctrl.BringToFront();
        }

        private void OnCtrlColorChanged(object sender, EventArgs e)
        {
            ColorSchemaSelectionControl ctrl = sender as ColorSchemaSelectionControl;
            if(null == ctrl)
                return;

            string key = ctrl.ColorId;
            Color color = ctrl.Color;
            // Only the last edit per id is kept.
            if (!this.hashColorSchema.ContainsKey(key))
            {
                this.hashColorSchema.Add(key, color);
            }
            else
            {
                this.hashColorSchema[key] = color;
            }
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            // With no pending edits there is no re-skin, and the Reset flag stays as it was.
            if(this.hashColorSchema.Count == 0)
                return;

            foreach (KeyValuePair<string, Color> cStart in this.hashColorSchema)
            {
                Skin.ColorSchema.SetColorByColorId(cStart.Key, cStart.Value);
				if (this.currentColorSchema.ContainsKey(cStart.Key))
				{
					this.currentColorSchema[cStart.Key] = cStart.Value;
				}
            }
			// Re-skinning happens once, after every color is set, rather than once per edit.
			Get.EditionManager.CurrentEdtion.SkinUpControls(Get.SkinManager.Skin);
			Get.EditionManager.CurrentEdtion.MainForm.Invalidate();
            _isSchemaChanged = true;

            // Emptied so a second Apply does not send the same colors again.
            this.hashColorSchema.Clear();
        }

        private void OnButtonSaveToFileClick(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "Color Schema files (*.clr)|*.clr";
                saveFileDialog.RestoreDirectory = true; 
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                    {
                        foreach (KeyValuePair<string, Color> kvp in this.currentColorSchema)
                        {
                            // A pending edit wins over the stored color. For example, stored Back
                            // = 10,20,30 with pending 200,0,0 writes "Back;200;0;0"; alpha is not
                            // written.
                            Color color = this.hashColorSchema.ContainsKey(kvp.Key) ? this.hashColorSchema[kvp.Key] : kvp.Value;
                            sw.WriteLine(string.Format("{0};{1};{2};{3}", kvp.Key, color.R, color.G, color.B));
                        }
                    }
                }
            }
        }

        private void OnButtonLoadFromFileClick(object sender, EventArgs e)
        {
            using (OpenFileDialog saveFileDialog = new OpenFileDialog())
            {
                saveFileDialog.Filter = "Color Schema files (*.clr)|*.clr";
                saveFileDialog.RestoreDirectory = true; 
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string path = saveFileDialog.FileName;
                    // The rows now show the file's colors, but nothing reaches the skin until OK
                    // or Apply.
                    this.FillColorShemas(path);
                }
            }
        }

        private void OnButtonResetClick(object sender, EventArgs e)
        {
            // Clearing the flag afterwards makes repeated clicks do nothing until the next apply.
            if(!_isSchemaChanged)
                return;
            Get.SkinManager.SetTheme(string.Empty, true);
            _isSchemaChanged = false;
        }

        private void OnButtonApplyFontClick(object sender, EventArgs e)
        {
            // The text box contents are passed on as typed, including when they are empty.
            Get.UIManager.PerformWpfFontFamilyChanged(this.m_wpfFontTextBox.Text);
        }

        #endregion

        #region  Designer 

        private IContainer components;
        private AdvancedButton m_buttonOk;
        private Panel m_buttonsPanel;
        private AdvancedButton m_buttonCancel;
        private Panel m_colorsPanel;
        /// <summary>
        /// Right-docked, 72 pixels wide, so the color rows fill only the space to its left.
        /// </summary>
        private Panel pnlEmptyPanelRight;
        private AdvancedButton m_buttonApply;
        private AdvancedButton m_loadFromFileButton;
        private AdvancedButton m_saveToFileButton;
        private AdvancedButton m_resetButton;
        private Panel m_topPanel;
        private Label m_currentSchemaLabel;
        private AdvancedButton m_applyFontButton;
        private AdvancedTextBox m_wpfFontTextBox;
        private AdvancedLabel m_wpfFontLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in InitForm.
                Get.SkinManager.SkinThemeChanged -= new EventHandler(OnSkinThemeChanged);
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both OK and Apply are wired to OnButtonOkClick. OK and Cancel also carry a DialogResult,
        /// so they close the dialog, while Apply leaves it open.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonOk = new AdvancedButton();
            this.m_buttonsPanel = new Panel();
            this.m_resetButton = new AdvancedButton();
            this.m_buttonApply = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_loadFromFileButton = new AdvancedButton();
            this.m_saveToFileButton = new AdvancedButton();
            this.m_colorsPanel = new Panel();
            this.pnlEmptyPanelRight = new Panel();
            this.m_topPanel = new Panel();
            this.m_currentSchemaLabel = new Label();
            this.m_wpfFontLabel = new AdvancedLabel();
            this.m_wpfFontTextBox = new AdvancedTextBox();
            this.m_applyFontButton = new AdvancedButton();
            this.m_buttonsPanel.SuspendLayout();
            this.m_colorsPanel.SuspendLayout();
            this.m_topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = Color.Transparent;
            this.m_buttonOk.BackColorGradient = Color.White;
            this.m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonOk.BorderStyleRight = BorderStyles.Border;
            this.m_buttonOk.BottomColorGradient = Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new Point(460, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new Size(72, 84);
            this.m_buttonOk.Style = ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new EventHandler(this.OnButtonOkClick);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Controls.Add(this.m_resetButton);
            this.m_buttonsPanel.Controls.Add(this.m_buttonApply);
            this.m_buttonsPanel.Controls.Add(this.m_buttonCancel);
            this.m_buttonsPanel.Controls.Add(this.m_buttonOk);
            this.m_buttonsPanel.Dock = DockStyle.Bottom;
            this.m_buttonsPanel.Location = new Point(0, 674);
            this.m_buttonsPanel.Name = "panel1";
            this.m_buttonsPanel.Size = new Size(532, 84);
            this.m_buttonsPanel.TabIndex = 1;
            // 
            // m_resetButton
            // 
            this.m_resetButton.ActiveTextColor = false;
            this.m_resetButton.AdvancedMode = false;
            this.m_resetButton.AutoCheck = false;
            this.m_resetButton.AutoScaleIcon = false;
            this.m_resetButton.BackColor = Color.Transparent;
            this.m_resetButton.BackColorGradient = Color.White;
            this.m_resetButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_resetButton.BorderStyleLeft = BorderStyles.Border;
            this.m_resetButton.BorderStyleRight = BorderStyles.Border;
            this.m_resetButton.BottomColorGradient = Color.Empty;
            this.m_resetButton.Checked = false;
            this.m_resetButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_resetButton.Description = "";
            this.m_resetButton.DisabledIcon = null;
            this.m_resetButton.Dock = DockStyle.Left;
            this.m_resetButton.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_resetButton.Icon = null;
            this.m_resetButton.IconMouseDown = null;
            this.m_resetButton.IconMouseOver = null;
            this.m_resetButton.Id = null;
            this.m_resetButton.IgnoreSkin = false;
            this.m_resetButton.Location = new Point(72, 0);
            this.m_resetButton.Name = "m_resetButton";
            this.m_resetButton.Orientation = Orientation.Horizontal;
            this.m_resetButton.ShowDialogIndicator = false;
            this.m_resetButton.ShowMenuIndicator = false;
            this.m_resetButton.ShowSettingsIndicator = false;
            this.m_resetButton.Size = new Size(72, 84);
            this.m_resetButton.Style = ButtonStyles.Standard;
            this.m_resetButton.TabIndex = 3;
            this.m_resetButton.Text = "Reset";
            this.m_resetButton.TextAntiAlias = false;
            this.m_resetButton.TextOffset = 0;
            this.m_resetButton.UseOverline = false;
            this.m_resetButton.UseRightLine = false;
            this.m_resetButton.UseVisualStyleBackColor = false;
            this.m_resetButton.Click += new EventHandler(this.OnButtonResetClick);
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.ActiveTextColor = false;
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.AutoScaleIcon = false;
            this.m_buttonApply.BackColor = Color.Transparent;
            this.m_buttonApply.BackColorGradient = Color.White;
            this.m_buttonApply.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonApply.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonApply.BorderStyleRight = BorderStyles.Border;
            this.m_buttonApply.BottomColorGradient = Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.Dock = DockStyle.Left;
            this.m_buttonApply.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Id = null;
            this.m_buttonApply.IgnoreSkin = false;
            this.m_buttonApply.Location = new Point(0, 0);
            this.m_buttonApply.Name = "m_ButtonApply";
            this.m_buttonApply.Orientation = Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowMenuIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new Size(72, 84);
            this.m_buttonApply.Style = ButtonStyles.Standard;
            this.m_buttonApply.TabIndex = 2;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAntiAlias = false;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseOverline = false;
            this.m_buttonApply.UseRightLine = false;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new EventHandler(this.OnButtonOkClick);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = Color.Transparent;
            this.m_buttonCancel.BackColorGradient = Color.White;
            this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.Border;
            this.m_buttonCancel.BottomColorGradient = Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new Point(388, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new Size(72, 84);
            this.m_buttonCancel.Style = ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_loadFromFileButton
            // 
            this.m_loadFromFileButton.ActiveTextColor = false;
            this.m_loadFromFileButton.AdvancedMode = false;
            this.m_loadFromFileButton.AutoCheck = false;
            this.m_loadFromFileButton.AutoScaleIcon = false;
            this.m_loadFromFileButton.BackColor = Color.Transparent;
            this.m_loadFromFileButton.BackColorGradient = Color.White;
            this.m_loadFromFileButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_loadFromFileButton.BorderStyleLeft = BorderStyles.Border;
            this.m_loadFromFileButton.BorderStyleRight = BorderStyles.Border;
            this.m_loadFromFileButton.BottomColorGradient = Color.Empty;
            this.m_loadFromFileButton.Checked = false;
            this.m_loadFromFileButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_loadFromFileButton.Description = "";
            this.m_loadFromFileButton.DisabledIcon = null;
            this.m_loadFromFileButton.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_loadFromFileButton.Icon = null;
            this.m_loadFromFileButton.IconMouseDown = null;
            this.m_loadFromFileButton.IconMouseOver = null;
            this.m_loadFromFileButton.Id = null;
            this.m_loadFromFileButton.IgnoreSkin = false;
            this.m_loadFromFileButton.Location = new Point(388, 3);
            this.m_loadFromFileButton.Name = "m_loadFromFileButton";
            this.m_loadFromFileButton.Orientation = Orientation.Horizontal;
            this.m_loadFromFileButton.ShowDialogIndicator = false;
            this.m_loadFromFileButton.ShowMenuIndicator = false;
            this.m_loadFromFileButton.ShowSettingsIndicator = false;
            this.m_loadFromFileButton.Size = new Size(66, 49);
            this.m_loadFromFileButton.Style = ButtonStyles.Standard;
            this.m_loadFromFileButton.TabIndex = 4;
            this.m_loadFromFileButton.Text = "Load from File";
            this.m_loadFromFileButton.TextAntiAlias = false;
            this.m_loadFromFileButton.TextOffset = 0;
            this.m_loadFromFileButton.UseOverline = false;
            this.m_loadFromFileButton.UseRightLine = false;
            this.m_loadFromFileButton.UseVisualStyleBackColor = false;
            this.m_loadFromFileButton.Click += new EventHandler(this.OnButtonLoadFromFileClick);
            // 
            // m_saveToFileButton
            // 
            this.m_saveToFileButton.ActiveTextColor = false;
            this.m_saveToFileButton.AdvancedMode = false;
            this.m_saveToFileButton.AutoCheck = false;
            this.m_saveToFileButton.AutoScaleIcon = false;
            this.m_saveToFileButton.BackColor = Color.Transparent;
            this.m_saveToFileButton.BackColorGradient = Color.White;
            this.m_saveToFileButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_saveToFileButton.BorderStyleLeft = BorderStyles.Border;
            this.m_saveToFileButton.BorderStyleRight = BorderStyles.Border;
            this.m_saveToFileButton.BottomColorGradient = Color.Empty;
            this.m_saveToFileButton.Checked = false;
            this.m_saveToFileButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_saveToFileButton.Description = "";
            this.m_saveToFileButton.DisabledIcon = null;
            this.m_saveToFileButton.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_saveToFileButton.Icon = null;
            this.m_saveToFileButton.IconMouseDown = null;
            this.m_saveToFileButton.IconMouseOver = null;
            this.m_saveToFileButton.Id = null;
            this.m_saveToFileButton.IgnoreSkin = false;
            this.m_saveToFileButton.Location = new Point(460, 3);
            this.m_saveToFileButton.Name = "m_saveToFileButton";
            this.m_saveToFileButton.Orientation = Orientation.Horizontal;
            this.m_saveToFileButton.ShowDialogIndicator = false;
            this.m_saveToFileButton.ShowMenuIndicator = false;
            this.m_saveToFileButton.ShowSettingsIndicator = false;
            this.m_saveToFileButton.Size = new Size(66, 49);
            this.m_saveToFileButton.Style = ButtonStyles.Standard;
            this.m_saveToFileButton.TabIndex = 3;
            this.m_saveToFileButton.Text = "Save to File";
            this.m_saveToFileButton.TextAntiAlias = false;
            this.m_saveToFileButton.TextOffset = 0;
            this.m_saveToFileButton.UseOverline = false;
            this.m_saveToFileButton.UseRightLine = false;
            this.m_saveToFileButton.UseVisualStyleBackColor = false;
            this.m_saveToFileButton.Click += new EventHandler(this.OnButtonSaveToFileClick);
            // 
            // m_colorsPanel
            // 
            this.m_colorsPanel.AutoScroll = true;
            this.m_colorsPanel.Controls.Add(this.pnlEmptyPanelRight);
            this.m_colorsPanel.Dock = DockStyle.Fill;
            this.m_colorsPanel.Location = new Point(0, 58);
            this.m_colorsPanel.Name = "panel2";
            this.m_colorsPanel.Size = new Size(532, 616);
            this.m_colorsPanel.TabIndex = 2;
            // 
            // pnlEmptyPanelRight
            // 
            this.pnlEmptyPanelRight.Dock = DockStyle.Right;
            this.pnlEmptyPanelRight.Location = new Point(460, 0);
            this.pnlEmptyPanelRight.Name = "panel3";
            this.pnlEmptyPanelRight.Size = new Size(72, 616);
            this.pnlEmptyPanelRight.TabIndex = 0;
            // 
            // m_topPanel
            // 
            this.m_topPanel.Controls.Add(this.m_applyFontButton);
            this.m_topPanel.Controls.Add(this.m_wpfFontTextBox);
            this.m_topPanel.Controls.Add(this.m_wpfFontLabel);
            this.m_topPanel.Controls.Add(this.m_currentSchemaLabel);
            this.m_topPanel.Controls.Add(this.m_loadFromFileButton);
            this.m_topPanel.Controls.Add(this.m_saveToFileButton);
            this.m_topPanel.Dock = DockStyle.Top;
            this.m_topPanel.Location = new Point(0, 0);
            this.m_topPanel.Name = "panel4";
            this.m_topPanel.Size = new Size(532, 58);
            this.m_topPanel.TabIndex = 1;
            // 
            // m_currentSchemaLabel
            // 
            this.m_currentSchemaLabel.AutoSize = true;
            this.m_currentSchemaLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.m_currentSchemaLabel.Location = new Point(18, 16);
            this.m_currentSchemaLabel.Name = "m_currentSchemaLabel";
            this.m_currentSchemaLabel.Size = new Size(0, 17);
            this.m_currentSchemaLabel.TabIndex = 5;
            // 
            // m_wpfFontLabel
            // 
            this.m_wpfFontLabel.AutoSize = true;
            this.m_wpfFontLabel.Location = new Point(12, 9);
            this.m_wpfFontLabel.Name = "advancedLabel1";
            this.m_wpfFontLabel.Size = new Size(121, 13);
            this.m_wpfFontLabel.TabIndex = 6;
            this.m_wpfFontLabel.Text = "Default WPF FontFamily";
            // 
            // m_wpfFontTextBox
            // 
            this.m_wpfFontTextBox.DrawHover = true;
            this.m_wpfFontTextBox.Location = new Point(15, 25);
            this.m_wpfFontTextBox.MinimumSize = new Size(100, 20);
            this.m_wpfFontTextBox.Name = "m_wpfFontTextBox";
            this.m_wpfFontTextBox.Size = new Size(200, 20);
            this.m_wpfFontTextBox.TabIndex = 7;
            // 
            // m_applyFontButton
            // 
            this.m_applyFontButton.ActiveTextColor = false;
            this.m_applyFontButton.AdvancedMode = false;
            this.m_applyFontButton.AutoCheck = false;
            this.m_applyFontButton.AutoScaleIcon = false;
            this.m_applyFontButton.BackColorGradient = Color.White;
            this.m_applyFontButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_applyFontButton.BorderStyleLeft = BorderStyles.Border;
            this.m_applyFontButton.BorderStyleRight = BorderStyles.Border;
            this.m_applyFontButton.BottomColorGradient = Color.Empty;
            this.m_applyFontButton.Checked = false;
            this.m_applyFontButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_applyFontButton.Description = "";
            this.m_applyFontButton.DisabledIcon = null;
            this.m_applyFontButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
            this.m_applyFontButton.Icon = null;
            this.m_applyFontButton.IconMouseDown = null;
            this.m_applyFontButton.IconMouseOver = null;
            this.m_applyFontButton.Id = null;
            this.m_applyFontButton.IgnoreSkin = false;
            this.m_applyFontButton.Location = new Point(221, 3);
            this.m_applyFontButton.Name = "advancedButton1";
            this.m_applyFontButton.Orientation = Orientation.Horizontal;
            this.m_applyFontButton.ShowDialogIndicator = false;
            this.m_applyFontButton.ShowMenuIndicator = false;
            this.m_applyFontButton.ShowSettingsIndicator = false;
            this.m_applyFontButton.Size = new Size(74, 49);
            this.m_applyFontButton.Style = ButtonStyles.Gradient;
            this.m_applyFontButton.TabIndex = 8;
            this.m_applyFontButton.Text = "Apply";
            this.m_applyFontButton.TextAntiAlias = false;
            this.m_applyFontButton.TextOffset = 0;
            this.m_applyFontButton.UseOverline = false;
            this.m_applyFontButton.UseRightLine = false;
            this.m_applyFontButton.UseVisualStyleBackColor = true;
            this.m_applyFontButton.Click += new EventHandler(this.OnButtonApplyFontClick);
            // 
            // ColorSchemaSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(532, 758);
            this.Controls.Add(this.m_colorsPanel);
            this.Controls.Add(this.m_topPanel);
            this.Controls.Add(this.m_buttonsPanel);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = new Size(372, 400);
            this.Name = "ColorSchemaSelectionForm";
            this.Text = "Color Schema Selection";
            this.m_buttonsPanel.ResumeLayout(false);
            this.m_colorsPanel.ResumeLayout(false);
            this.m_topPanel.ResumeLayout(false);
            this.m_topPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
