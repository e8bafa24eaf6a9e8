/*
 * Applies one colour scheme and one font family to Windows Forms controls. ProcessControl picks a
 * single branch by the control's runtime type, sets colours from ColorSchema and fonts from
 * Get.SkinManager, then repaints the control. ProcessControlHirerarchy walks a control tree
 * depth-first, styling each parent before its children and skipping excluded types together with
 * everything beneath them. ProcessForm styles only the form itself. Grids are styled separately by
 * ProcessDataGridView, whose cell colours follow the grid's parent. The New* factory methods
 * return plain framework controls with no styling applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin {
    /// <summary>
    /// Concrete skin whose look comes entirely from ColorSchema colours and fonts created by
    /// Get.SkinManager.
    /// </summary>
    public class DefaultSkin : Skin {
        /// <summary>
        /// Inicializuje novou instanci třídy <see cref="DefaultSkin"/>.
        /// </summary>
        public DefaultSkin()
            : base(new Version(1, 0), typeof(DefaultSkin).Assembly.Location.ToLower(CultureInfo.InvariantCulture)) {
            // The base constructor receives version 1.0 and this assembly's file path, lowercased
            // with the invariant culture, as the descriptor url. SetName then replaces the base
            // default name "unknown".
            SetName("Default skin");
        }

        /// <summary>
        /// Aplikuje styly na zadaný control.
        /// </summary>
        /// <param name="control">Control, na který se mají aplikovat styly.</param>
        public override void ProcessControl(Control control) {
            // Only the first type test that matches runs, so a control matching several tests gets
            // only the earlier branch's styling. A branch for a subclass must sit above any branch
            // for its base type, or it is never reached.
            if (control is AdvancedButton) {
                var ab = control as AdvancedButton;
                float size = ab.Font.Size;
                // Small fonts are raised while larger ones are kept: 7pt becomes 8.25pt, 8pt stays
                // 8pt because the test is strict, and 12pt stays 12pt. The existing font style is
                // kept in every case.
                if (size < 8f) {
                    size = 8.25f;
                }
                ab.Font = Get.SkinManager.GetDefaultFont(size, ab.Font.Style);
                ab.ForeColor = ColorSchema.FontColor;
                // IgnoreSkin protects only the background colour. Font and fore colour above are
                // still overwritten.
                if (!ab.IgnoreSkin)
                    ab.BackColor = ColorSchema.ButtonBackColor;
                // Buttons hosted inside a NumericUpDownEx take the secondary font colour,
                // replacing the fore colour set two lines earlier.
                if (ab.Parent is NumericUpDownEx) {
                    ab.ForeColor = ColorSchema.FontSecondaryColor;
                }
            }
            else if (control is AdvancedGroupBox || control is GroupBox) {
                control.BackColor = ColorSchema.GroupBoxBackColor;
                control.ForeColor = ColorSchema.FontColor;
                // This branch is reached only by AdvancedGroupBox or GroupBox instances. The
                // SeparatedGroupBox test then swaps the group box colour for the plain panel
                // background.
                if (control is SeparatedGroupBox) {
                    control.BackColor = ColorSchema.PanelBackgroundColor;
                }
            }
            else if (control is AdvancedTabControl) {
                var ct = control as AdvancedTabControl;
                // The tab control holds its own copies of the tab colours. Normal, active and
                // hover states each have a background and a status-line colour, and all of them
                // are set here from the scheme.
                ct.BackColor = ColorSchema.TabButtonBackColor;
                ct.Font = Get.SkinManager.GetDefaultFont(8.25f, ct.Font.Style);
                ct.ForeColor = ColorSchema.FontColor;
                ct.LineStatusColor = ColorSchema.HeaderSeparatorColor;
                ct.LineActiveStatusColor = ColorSchema.ActiveControlColor;
                ct.ActiveBackgroundColor = ColorSchema.TabButtonSelectedBackColor;
                ct.MouseOverBackgroundColor = ColorSchema.TabHoverDown;
                ct.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                ct.TabButtonBackColor = ColorSchema.TabButtonBackColor;
                ct.TextColor = ColorSchema.FontColor;
                ct.ControlColor = ColorSchema.PanelBackgroundColor;
                ct.Invalidate();
            }
            else if (control is AdvancedTabButton) {
                var tb = control as AdvancedTabButton;
                // Uses the same palette as the tab control branch, plus a left status line
                // coloured like splitters.
                tb.BackColor = ColorSchema.TabButtonBackColor;
                tb.Font = Get.SkinManager.GetDefaultFont(8.25f, tb.Font.Style);
                tb.ForeColor = ColorSchema.FontColor;
                tb.LineStatusColor = ColorSchema.HeaderSeparatorColor;
                tb.LineActiveStatusColor = ColorSchema.ActiveControlColor;
                tb.ActiveBackgroundColor = ColorSchema.TabButtonSelectedBackColor;
                tb.MouseOverBackgroundColor = ColorSchema.TabHoverDown;
                tb.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                tb.LineStatusLeftColor = ColorSchema.SplitterBackColor;
                tb.Invalidate();
            }
            else if (control is Panel) {
                // Panels nested in text or search controls are handled by their parent's type. For
                // SearchBox and SearchTextBoxControlBase the parent's background is recoloured,
                // and the panel itself is left as it was.
                if (control.Parent is AdvancedTextBox) {
                    control.BackColor = ColorSchema.ControlBackColor;
                }
                else if (control.Parent is SearchBox) {
                    control.Parent.BackColor = ColorSchema.ControlBackColor;
                }
                else if (control.Parent is SearchTextBoxControlBase) {
                    control.Parent.BackColor = ColorSchema.ControlBackColor;
                }
                else if (control is AdvancedPanel) {
                    AdvancedPanel ap = control as AdvancedPanel;
                    // An AdvancedPanel keeps its colour when IgnoreSkin is set or when its
                    // background is explicitly Transparent. Otherwise it takes the panel
                    // background.
                    if (!((AdvancedPanel)control).IgnoreSkin && ((AdvancedPanel)control).BackColor != System.Drawing.Color.Transparent) {
                        ap.BackColor = ColorSchema.PanelBackgroundColor;
                    }
                }
                else {
                    control.BackColor = ColorSchema.PanelBackgroundColor;
                }
                Panel p = control as Panel;
                // Runs after every panel case above, so a panel with this exact name always ends
                // up gray, whatever its parent is.
                if (p.Name == "ParentTableLayout") {
                    p.BackColor = Color.Gray;
                }
            }
            else if (control is ListViewEx) {
                control.BackColor = ColorSchema.ListViewBackColor;
                control.ForeColor = ColorSchema.FontColor;
            }
            else if (control is AdvancedToolBar) {
                control.BackColor = ColorSchema.PanelBackgroundColor;
                control.ForeColor = ColorSchema.FontColor;
            }
            else if (control is TreeView) {
                var tn = control as TreeView;
                tn.BackColor = ColorSchema.TreeViewBackColor;
                // Tree views get a fixed 10pt regular font, which discards the current size and
                // style. Connector lines use the font colour.
                tn.Font = Get.SkinManager.GetDefaultFont(10f, FontStyle.Regular);
                tn.ForeColor = ColorSchema.FontColor;
                tn.LineColor = ColorSchema.FontColor;
            }
            else if (control is Splitter) {
                control.BackColor = ColorSchema.SplitterBackColor;
                // Splitters docked Top or Bottom get the HSplitter cursor. Every other dock value,
                // including Left, Right, Fill and None, gets the VSplitter cursor.
                control.Cursor = control.Dock == DockStyle.Bottom || control.Dock == DockStyle.Top ?
                    Get.SkinManager.GetCursorById("HSplitter.cur") : Get.SkinManager.GetCursorById("VSplitter.cur");
            }
            else if (control is VerticalSeparator) {
                VerticalSeparator vs = control as VerticalSeparator;
                vs.DarkColor = ColorSchema.HeaderSeparatorColor;
                // Only the drawn line takes a scheme colour. The background is transparent so the
                // parent shows through.
                vs.BackColor = Color.Transparent;
            }
            else if (control is ImageListView) {
                ImageListView imgLstView = control as ImageListView;
                // Image list views get no colours here; they are only refreshed.
                imgLstView.Refresh();
            }
            else if (control is AdvancedPictureBox) {
                AdvancedPictureBox pictureBox = control as AdvancedPictureBox;
                pictureBox.DarkShadeColor = ColorSchema.AdvancedPictureBoxBackcolor;
                pictureBox.BackColor = ColorSchema.AdvancedPictureBoxBackcolor;
            }
            else if (control is AdvancedTextBoxWatermark) {
                AdvancedTextBoxWatermark advancedTextBoxWatermark = control as AdvancedTextBoxWatermark;
                advancedTextBoxWatermark.Font = Get.SkinManager.GetDefaultFont(8.25f, control.Font.Style);
                advancedTextBoxWatermark.HintColor = ColorSchema.FontSecondaryColor;
            }
            else if (control is TextBox
                || control is Button
                || control is TextPrevNextControl
                || control is AdvancedComboBox
                || control.GetType() == typeof(TrackBar)) {
                // TrackBar is matched by exact type, so classes derived from it do not enter this
                // branch and fall through to later tests. A context menu attached to the control
                // is styled as well.
                control.Font = Get.SkinManager.GetDefaultFont(8.25f, control.Font.Style);
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = ColorSchema.ControlBackColor;
                if (control.ContextMenuStrip != null) {
                    ContextMenuRenderer.SetContextMenuStyle(control.ContextMenuStrip);
                }
            }
            else if (control is CustomTrackBar) {
                CustomTrackBar trackBar = control as CustomTrackBar;
                // Custom track bars keep their font style and are drawn over a transparent
                // background. Ticks use the font colour.
                trackBar.Font = Get.SkinManager.GetDefaultFont(8.25f, trackBar.Font.Style);
                trackBar.ForeColor = ColorSchema.FontColor;
                trackBar.BackColor = Color.Transparent;
                trackBar.TickColor = ColorSchema.FontColor;
            }
            else if (control is Label || control is CheckBox || control is RadioButton) {
                // Sizes up to and including 9pt are normalised to 8.25pt, and larger sizes are
                // kept: 9pt becomes 8.25pt, while 9.75pt stays 9.75pt.
                var size = control.Font.Size <= 9 ? 8.25f : control.Font.Size;
                control.Font = Get.SkinManager.GetDefaultFont(size, control.Font.Style);
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = Color.Transparent;
                // LinkLabel derives from Label, so it arrives in this branch. It also needs its
                // normal and active link colours set.
                var linkLabel = control as LinkLabel;
                if (linkLabel != null) {
                    linkLabel.LinkColor = ColorSchema.FontColor;
                    linkLabel.ActiveLinkColor = ColorSchema.ActiveControlColor;
                }
            }
            else if (control is Form) {
                control.BackColor = ColorSchema.FormBackColor;
            }
            else if (control is PictureBox || control is TabPage) {
                control.BackColor = ColorSchema.PanelBackgroundColor;
            }
            else if (control is TextPrevNextControl) {
                control.BackColor = ColorSchema.ControlBackColor;
            }
            else if (control is NumericUpDownEx) {
                NumericUpDownEx upDown = control as NumericUpDownEx;
                upDown.BackColor = ColorSchema.PanelBackgroundColor;
                upDown.ForeColor = ColorSchema.FontColor;
                // UpdateEx is called only after both colours have been assigned.
                upDown.UpdateEx();
            }
            else if (control is ImageBox || control is ColorBox || control is ColorIndicator) {
                control.BackColor = ColorSchema.PanelBackgroundColor;
            }
            else if (control is ListBox || control is CheckedListBox) {
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = ColorSchema.ControlBackColor;
            }
            else if (control is DataGridView) {
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = ColorSchema.PanelBackgroundColor;
            }
            else if (control is PaletteControl) {
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = ColorSchema.PanelBackgroundColor;
            }
            else if (control is RichTextBox) {
                control.Font = Get.SkinManager.GetDefaultFont(8.25f, control.Font.Style);
                control.ForeColor = ColorSchema.FontColor;
                control.BackColor = ColorSchema.PanelBackgroundColor;
            }
            else if (control is UserControl) {
                // Acts as the fallback for user controls that did not match any earlier, more
                // specific test.
                UserControl usrControl = control as UserControl;
                usrControl.BackColor = ColorSchema.PanelBackgroundColor;
            }
            // Every control is invalidated once, including controls of types that matched no
            // branch and were not changed.
            control.Invalidate();
        }

        /// <summary>
        /// Dostane výchozí font.
        /// </summary>
        /// <value>The default font family.</value>
        public override FontFamily DefaultFontFamily {
            get { return Get.SkinManager.RegularFontFamily; }
        }

        /// <summary>
        /// Aplikuje styly na <see cref="Form"/>.
        /// </summary>
        /// <param name="form">
        /// <see cref="Form"/>, na kterou se mají aplikovat styly.
        /// </param>
        public override void ProcessForm(Form form) {
            // Styles only the form's own background. Use ProcessControlHirerarchy to reach the
            // form's child controls.
            ProcessControl(form);
        }

        public override void ProcessControlHirerarchy(Control control, List<Type> unexpectedTypes) {
            // Exclusion compares exact types, so subclasses of a listed type are still processed.
            // Returning here also skips the whole subtree below the excluded control. The list
            // must not be null; the one-argument base overload passes an empty list.
            if (unexpectedTypes.Contains(control.GetType())) {
                return;
            }
            // Each parent is styled before its children. The Panel branch can write to its
            // parent's BackColor, so a child panel inside a SearchBox overrides whatever colour
            // the SearchBox received in its own pass.
            ProcessControl(control);
            foreach (var child in control.Controls) {
                ProcessControlHirerarchy(child as Control, unexpectedTypes);
            }
        }

        /// <summary>
        /// Aplikuje styly na <see cref="ToolStripItem"/>. 
        /// </summary>
        /// <param name="items">
        /// <see cref="ToolStripItem"/> na které se mají aplikovat styly.
        /// </param>
        public override void ProcessToolStripItems(ToolStripItem[] items) {
            foreach (var item in items) {
                // Each item gets a new regular font of 12 pixels after DPI compensation. Any bold
                // or italic style the item had is dropped.
                item.Font = new Font(Get.SkinManager.RegularFontFamily, DpiCompensateHelper.CompensateDpi(12), FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Applies styles to the specified data grid view.
        /// </summary>
        /// <param name="dataGridView">The data grid view.</param>
        public override void ProcessDataGridView(DataGridView dataGridView) {
            // Header cell colours assigned below only take effect once visual styles for headers
            // are switched off.
            dataGridView.EnableHeadersVisualStyles = false;
            // Grid and cell backgrounds blend with the parent control. A grid with no parent falls
            // back to the panel background colour.
            Color baseBackColor = dataGridView.Parent?.BackColor ?? ColorSchema.PanelBackgroundColor;
            // The default, row header, rows and column header styles all get the same font colour,
            // background and selection colours.
            ApplyDataGridViewCellStyle(dataGridView.DefaultCellStyle, baseBackColor);
            ApplyDataGridViewCellStyle(dataGridView.RowHeadersDefaultCellStyle, baseBackColor);
            ApplyDataGridViewCellStyle(dataGridView.RowsDefaultCellStyle, baseBackColor);
            ApplyDataGridViewCellStyle(dataGridView.ColumnHeadersDefaultCellStyle, baseBackColor);
            dataGridView.BackgroundColor = baseBackColor;
            // Header cells of existing columns override the column header default style with tab
            // colours. Columns added after this call use ColumnHeadersDefaultCellStyle instead,
            // which has the parent colour.
            for (int i = 0; i < dataGridView.ColumnCount; i++) {
                dataGridView.Columns[i].HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
                dataGridView.Columns[i].HeaderCell.Style.ForeColor = ColorSchema.FontColor;
            }
            // The top-left corner header is coloured to match the column headers.
            DataGridViewHeaderCell topLeftHeaderCell = dataGridView.TopLeftHeaderCell;
            if (topLeftHeaderCell != null) {
                topLeftHeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
                topLeftHeaderCell.Style.ForeColor = ColorSchema.FontColor;
            }
        }

        private void ApplyDataGridViewCellStyle(DataGridViewCellStyle cellStyle, Color backgroundColor) {
            cellStyle.ForeColor = ColorSchema.FontColor;
            cellStyle.BackColor = backgroundColor;
            // The selection colour is computed by ColorSchema from the active control colour, the
            // cell background and a factor of 0.5, so selected rows stay tied to the grid
            // background.
            cellStyle.SelectionBackColor = ColorSchema.GetActiveControlColorWithOpacity(backgroundColor, 0.5f);
            cellStyle.SelectionForeColor = ColorSchema.FontColor;
        }

        /// <summary>
        /// Get new <see cref="Button"/>.
        /// </summary>
        /// <returns>New <see cref="Button"/>.</returns>
        public override Button NewButton() {
            // No skin is applied here. Colours and fonts come later from ProcessControl or
            // ProcessControlHirerarchy.
            return new Button();
        }

        /// <summary>
        /// Get new <see cref="Label"/>.
        /// </summary>
        /// <returns>New <see cref="Label"/>.</returns>
        public override Label NewLabel() {
            return new Label();
        }

        /// <summary>
        /// Get new <see cref="TabControl"/>.
        /// </summary>
        /// <returns>New <see cref="TabControl"/>.</returns>
        public override TabControl NewTabControl() {
            return new TabControl();
        }

        /// <summary>
        /// Get new <see cref="Panel"/>.
        /// </summary>
        /// <returns>New <see cref="Panel"/>.</returns>
        public override Panel NewPanel() {
            return new Panel();
        }

        /// <summary>
        /// Get new <see cref="TextBox"/>.
        /// </summary>
        /// <returns>New <see cref="TextBox"/>.</returns>
        public override TextBox NewTextBox() {
            return new TextBox();
        }
		
        /// <summary>
        /// Get new <see cref="Splitter"/>.
        /// </summary>
        /// <returns>New <see cref="Splitter"/>.</returns>
        public override Splitter NewSplitter() {
            return new Splitter();
        }

        /// <summary>
        /// Get new <see cref="ImageListView"/>.
        /// </summary>
        /// <returns>New <see cref="ImageListView"/>.</returns>
        public override ImageListView NewImageListView() {
            // Like the other factories, this returns an unstyled instance. ProcessControl only
            // refreshes image list views and sets no colours on them.
            return new ImageListView();
        }
    }
}
