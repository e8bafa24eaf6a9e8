/*
 * Combines a borderless TextBox with a clear button into a search field that stores a search
 * string and raises SearchStringChanged whenever it changes. SearchString holds the value.
 * UpdateData pushes it into the textbox, or, when the value is blank, shows the gray
 * EmptySearchText watermark unless the textbox has focus, and swaps the button's icon and enabled
 * state. The isChangedInternally flag keeps those programmatic writes from flowing back through
 * TextChanged into SearchText. Colors, icons and the watermark text are loaded at construction and
 * reloaded on the skin manager's theme event, which Dispose unsubscribes from.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Груба за търсене
    /// </summary>
    [DefaultEvent("SearchStringChanged")]
    public class SearchBox : UserControl
    {
        /// <summary>
        /// Възниква когато търсенето трябва да бъде изпълнено
        /// </summary>
        public event EventHandler SearchStringChanged;

        /// <summary>
        /// IcnMain is shown on the disabled button while the search is blank, and IcnClear on the
        /// enabled button once there is text.
        /// </summary>
        private Icon IcnMain;
        private Icon IcnClear;
        /// <summary>
        /// Set only while UpdateData writes to the textbox, so that m_textBox_TextChanged ignores
        /// those writes.
        /// </summary>
        private bool isChangedInternally;

        private System.ComponentModel.IContainer components;
        private TextBox m_textBox;
        private AdvancedButton m_buttonClear;
        private AdvancedPanel m_panelButtonClear;
        private Panel m_panelTextBox;

        /// <summary>
        /// Стойността в тестбокса
        /// </summary>
        public string SearchText
        {
            get { return SearchString; }
            set
            {
                // Example: the user types "a", TextChanged sets SearchText to "a", the string is
                // stored, UpdateData rewrites the box under the guard flag, and then the event
                // fires once. Assigning the current value raises nothing.
                if (SearchString != value)
                {
                    SearchString = value;
                    UpdateData();
                    if (SearchStringChanged != null)
                    {
                        // The event is raised after UpdateData, so handlers see the textbox
                        // already in sync with the new value.
                        SearchStringChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Текстът който се изобразява когато стойността в тестбокса е празна
        /// </summary>
        public string EmptySearchText
        {
            get { return emptySearchStr; }
            set
            {
                // There is no change check, so every assignment refreshes the display. LoadSkin
                // overwrites this field, so a custom value is replaced on each theme change.
                emptySearchStr = value;
                UpdateData();
            }
        }

        /// <summary>
        /// Вика се когато компонентата се зареди
        /// </summary>
        /// <param name="e">Аргументи на събитието</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs once the control is loaded and its final Width is known, since the textbox
            // width depends on it.
            TextboxSizeChanged();
        }

        private Color watermarkForeColor = Color.Gray;

        /// <summary>
        /// Инициализира нова инстанция от тип <see cref="SearchBox"/>.
        /// </summary>
        public SearchBox()
        {
            InitializeComponents();

            // Both focus events refresh the display, so the watermark is cleared on focus and
            // shown again on blur while the value is blank.
            this.m_textBox.GotFocus += new EventHandler(m_textBox_FocusChanged);
            this.m_textBox.LostFocus += new EventHandler(m_textBox_FocusChanged);
            LoadSkin();
            // The handler is attached to the shared skin manager, so Dispose must detach it or the
            // manager keeps a reference to this control.
            Get.SkinManager.SkinThemeChanged += this.SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            LoadSkin();
        }

        private void LoadSkin()
        {
            // The panel colors are applied outside the try, so they update even if loading an icon
            // fails.
            this.m_panelButtonClear.BackColor = ColorSchema.ControlBackColor;
            this.m_panelTextBox.BackColor = ColorSchema.ControlBackColor;

            // If any call here throws, the remaining assignments are skipped, the earlier values
            // stay, and UpdateData still runs below.
            try
            {
                IcnMain = Get.SkinManager.GetIconById("Main\\SearchSmall.ico", 16);
                IcnClear = Get.SkinManager.GetIconById("Main\\arrow_reset.ico", 16);
                emptySearchStr = FrameworkStrings.SEARCHBOX_EMPTY;
                textForeColor = ColorSchema.FontColor;
            }
            catch
            {
            }

            UpdateData();
        }

        private string emptySearchStr;
        private Color textForeColor = ColorSchema.FontColor;
        /// <summary>
        /// The value starts empty, so the first UpdateData shows the watermark.
        /// </summary>
        private string SearchString = string.Empty;
        void m_textBox_FocusChanged(object sender, EventArgs e)
        {
            UpdateData();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // UpdateData returns early while the control is hidden, so the display is refreshed
            // when it becomes visible.
            UpdateData();
        }

        private void UpdateData()
        {
            if (!Visible)
                return;

            isChangedInternally = true;
            // Whitespace-only values count as blank for display, even though SearchText keeps them
            // as typed.
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                m_textBox.ForeColor = watermarkForeColor;
                // A focused box is emptied so the user types into a clean field. An unfocused box
                // shows the watermark as real text, which the guard flag keeps out of SearchText.
                m_textBox.Text = m_textBox.Focused ? string.Empty : EmptySearchText;

                this.m_buttonClear.Icon = IcnMain;
                this.m_buttonClear.Enabled = false;
            }
            else
            {
                m_textBox.Text = SearchText;
                m_textBox.ForeColor = textForeColor;
                this.m_buttonClear.Icon = IcnClear;
                this.m_buttonClear.Enabled = true;
            }

            isChangedInternally = false;
        }

        /// <summary>
        /// Вика се когато се сменя съдържанието на текст бокса
        /// </summary>
        /// <param name="sender">Изпращача</param>
        /// <param name="e">Аргументите на събитието</param>
        private void m_textBox_TextChanged(object sender, EventArgs e)
        {
            // Writes made by UpdateData must not loop back into SearchText or raise the event
            // again.
            if (isChangedInternally)
                return;
            // User edits go through the SearchText setter, which stores the value, refreshes the
            // display and raises SearchStringChanged.
            SearchText = m_textBox.Text;
        }

        /// <summary>
        /// Вика се когато бутона за чистене бъде натиснат
        /// </summary>
        /// <param name="sender">Изпращача</param>
        /// <param name="e">Аргументите на събитието</param>
        private void m_buttonClear_Click(object sender, EventArgs e)
        {
            // Clearing goes through the setter, so the watermark returns and the event fires,
            // unless the value was already empty.
            SearchText = string.Empty;
        }

        /// <summary>
        /// Вика се когато размера на панела с тестбокса се промени
        /// </summary>
        /// <param name="sender">Изпращач</param>
        /// <param name="e">Аргументи</param>
        private void m_textBox_SizeChanged(object sender, EventArgs e)
        {
            TextboxSizeChanged();
        }

        /// <summary>
        /// Подравнява текст бокса в панела
        /// </summary>
        private void TextboxSizeChanged()
        {
            // Example: Width 196, button panel 21 and a margin of 3 from CompensateDpi(3) give a
            // 172-pixel-wide textbox at x = 3. A Height of 20 and a textbox 14 high give y = 3,
            // which centers it vertically.
            this.m_textBox.Width = this.Width - m_panelButtonClear.Width - DpiCompensateHelper.CompensateDpi(3);
            this.m_textBox.Location = new Point(DpiCompensateHelper.CompensateDpi(3), (this.Height -
                          this.m_textBox.Height) / 2);
        }
        /// <summary>
        /// Освобождава неуправляваните ресурси и освобождава управляваните ресурси.
        /// </summary>
        /// <param name="disposing">Вярно, когато управляваните ресурси трябва да бъдат освободени; false, за да освободи само неуправляваните ресурси.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching from the theme event happens only on an explicit dispose, matching the
                // subscription made in the constructor.
                Get.SkinManager.SkinThemeChanged -= this.SkinManager_SkinThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            this.m_panelTextBox = new Panel();
            this.m_textBox = new TextBox();
            this.m_panelButtonClear = new AdvancedPanel();
            this.m_buttonClear = new AdvancedButton();
            // Layout is suspended while the children are configured and added, so docking is
            // computed once at the end.
            this.m_panelTextBox.SuspendLayout();
            this.m_panelButtonClear.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTextBox
            // 
            this.m_panelTextBox.BackColor = SystemColors.Window;
            this.m_panelTextBox.Controls.Add(this.m_textBox);
            this.m_panelTextBox.Dock = DockStyle.Fill;
            this.m_panelTextBox.Location = new Point(0, 0);
            this.m_panelTextBox.Name = "m_panelTextBox";
            this.m_panelTextBox.Size = new Size(175, 20);
            this.m_panelTextBox.TabIndex = 4;
            // The text panel fills the control, so its SizeChanged fires whenever the SearchBox is
            // resized and realigns the textbox.
            this.m_panelTextBox.SizeChanged += new EventHandler(this.m_textBox_SizeChanged);
            // 
            // m_textBox
            // 
            this.m_textBox.BorderStyle = BorderStyle.None;
            this.m_textBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.m_textBox.ForeColor = Color.LightGray;
            this.m_textBox.Location = new Point(3, 3);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new Size(169, 14);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.TextChanged += new EventHandler(this.m_textBox_TextChanged);
            // 
            // m_panelButtonClear
            // 
            this.m_panelButtonClear.Advanced3DBorder = false;
            this.m_panelButtonClear.BackColor = Color.Transparent;
            this.m_panelButtonClear.BackColorGradient = Color.Transparent;
            this.m_panelButtonClear.Controls.Add(this.m_buttonClear);
            this.m_panelButtonClear.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_panelButtonClear.Dock = DockStyle.Right;
            this.m_panelButtonClear.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_panelButtonClear.IgnoreSkin = true;
            this.m_panelButtonClear.IsCurrent = false;
            this.m_panelButtonClear.Location = new Point(175, 0);
            this.m_panelButtonClear.Name = "m_panelButtonClear";
            this.m_panelButtonClear.NeedPaintDeepness = false;
            this.m_panelButtonClear.Size = new Size(21, 20);
            this.m_panelButtonClear.TabIndex = 3;
            this.m_panelButtonClear.UseGradient = false;
            // 
            // m_buttonClear
            // 
            this.m_buttonClear.AdvancedMode = true;
            this.m_buttonClear.AutoCheck = false;
            this.m_buttonClear.BackColor = Color.Transparent;
            this.m_buttonClear.BackColorGradient = Color.White;
            this.m_buttonClear.BorderStyleLeft = BorderStyles.None;
            this.m_buttonClear.BorderStyleRight = BorderStyles.None;
            this.m_buttonClear.BottomColorGradient = Color.Empty;
            this.m_buttonClear.Checked = false;
            this.m_buttonClear.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonClear.Description = "";
            this.m_buttonClear.DisabledIcon = null;
            this.m_buttonClear.Dock = DockStyle.Fill;
            this.m_buttonClear.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonClear.Icon = null;
            this.m_buttonClear.IconMouseDown = null;
            this.m_buttonClear.IconMouseOver = null;
            this.m_buttonClear.IgnoreSkin = true;
            this.m_buttonClear.Location = new Point(0, 0);
            this.m_buttonClear.Name = "m_buttonClear";
            this.m_buttonClear.Orientation = Orientation.Horizontal;
            this.m_buttonClear.ShowDialogIndicator = false;
            this.m_buttonClear.ShowSettingsIndicator = false;
            this.m_buttonClear.Size = new Size(21, 20);
            this.m_buttonClear.Style = ButtonStyles.Advanced;
            this.m_buttonClear.TabIndex = 1;
            this.m_buttonClear.TextAntiAlias = false;
            this.m_buttonClear.TextOffset = 0;
            this.m_buttonClear.UseVisualStyleBackColor = false;
            this.m_buttonClear.Click += new EventHandler(this.m_buttonClear_Click);
            // 
            // SearchBox
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            // Docking is applied from the last-added control back to the first, so the button
            // panel takes the right edge and the text panel fills the rest.
            this.Controls.Add(this.m_panelTextBox);
            this.Controls.Add(this.m_panelButtonClear);
            this.Name = "SearchBox";
            this.Size = new Size(196, 20);
            this.m_panelTextBox.ResumeLayout(false);
            this.m_panelTextBox.PerformLayout();
            this.m_panelButtonClear.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
