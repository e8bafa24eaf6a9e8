/*
 * Measures and paints owner-drawn menu rows for the handlers that call it. MeasureItem sizes a row
 * and DrawMenuItem paints it, and the two use the same icon column width, separator test and
 * shortcut text so that the painted row fits the measured one. Icons live in a weak table keyed by
 * menu item: AddIcon fills it and DrawMenuItem reads it through GetIcon. All pixel sizes pass
 * through DpiCompensateHelper.CompensateDpi, so rows scale with the display.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>
    /// Draws and measures one owner-drawn menu row (text, shortcut, check mark, icon, separator) in
    /// the colors of a MenuSetting. Icons are attached to menu items with AddIcon.
    /// </summary>
    public static class MenuItemDrawing
    {
        /// <summary>
        /// The table holds keys weakly, so an item and its icon are dropped together once the item
        /// is collected, and no explicit removal is needed.
        /// </summary>
        private static readonly ConditionalWeakTable<MenuItem, Icon> icons = new ConditionalWeakTable<MenuItem, Icon>();

        private static int IconColumnWidth
        {
            get { return DpiCompensateHelper.CompensateDpi(24); }
        }

        private static int SeparatorHeight
        {
            get { return DpiCompensateHelper.CompensateDpi(5); }
        }

        public static void AddIcon(MenuItem item, Icon icon)
        {
            if (item == null)
            {
                return;
            }
            // ConditionalWeakTable.Add throws on an existing key, so the old entry is removed
            // first. This makes a second call replace the icon, and a null icon just clears it.
            icons.Remove(item);
            if (icon != null)
            {
                icons.Add(item, icon);
            }
        }

        public static Icon GetIcon(MenuItem item)
        {
            Icon icon;
            return icons.TryGetValue(item, out icon) ? icon : null;
        }

        public static SizeF MeasureItem(Graphics g, MenuItem item, MenuSetting setting)
        {
            // A row whose text is "-" is a separator: it is as wide as the icon column and only
            // SeparatorHeight high.
            if (item.Text == "-")
            {
                return new SizeF(IconColumnWidth, SeparatorHeight);
            }
            SizeF text = g.MeasureString(item.Text, setting.Font);
            // The width is the icon column plus the text plus a padding of 20. For example, where
            // CompensateDpi returns its argument unchanged, a text 60 wide with no shortcut gives
            // 24 + 60 + 20 = 104.
            float width = IconColumnWidth + text.Width + DpiCompensateHelper.CompensateDpi(20);
            string shortcut = GetShortcutText(item);
            if (shortcut.Length > 0)
            {
                width += g.MeasureString(shortcut, setting.Font).Width + DpiCompensateHelper.CompensateDpi(10);
            }
            // The height is 1.6 times the text height, but never below 22. A text 15 high gives
            // 24, and a text 10 high gives 22.
            float height = System.Math.Max(text.Height * 1.6f, DpiCompensateHelper.CompensateDpi(22));
            return new SizeF((int)width, (int)height);
        }

        /// <param name="mainMenuItem">true for an entry of the menu bar itself: no icon column is drawn.</param>
        public static void DrawMenuItem(DrawItemEventArgs e, MenuItem item, MenuSetting setting, bool mainMenuItem)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            using (Brush back = new SolidBrush(setting.BackGroundColor))
            {
                g.FillRectangle(back, bounds);
            }

            // The point where the text and the separator line start: after the icon column for
            // popup rows, and at the left edge for menu bar entries.
            int left = mainMenuItem ? bounds.Left : bounds.Left + IconColumnWidth;
            if (item.Text == "-")
            {
                using (Pen pen = new Pen(setting.BorderColor))
                {
                    // The separator is a single line at the vertical middle of the row, ending 2
                    // pixels before the right edge.
                    int y = bounds.Top + (bounds.Height / 2);
                    g.DrawLine(pen, left, y, bounds.Right - 2, y);
                }
                return;
            }

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Disabled items are never highlighted. Menu bar entries use SelectionMainItemColor,
            // while other rows use an even blend of the active control color and the background.
            if (selected && item.Enabled)
            {
                using (Brush brush = new SolidBrush(mainMenuItem ? setting.SelectionMainItemColor : ColorSchema.Blend(ColorSchema.ActiveControlColor, setting.BackGroundColor, 0.5)))
                {
                    g.FillRectangle(brush, bounds);
                }
            }

            Color textColor = item.Enabled ? ColorSchema.FontColor : setting.TextDisabledColor;
            if (!mainMenuItem)
            {
                Icon icon = GetIcon(item);
                int size = DpiCompensateHelper.CompensateDpi(16);
                // A 16-unit square centred both in the icon column and in the row's height.
                Rectangle iconRect = new Rectangle(bounds.Left + ((IconColumnWidth - size) / 2), bounds.Top + ((bounds.Height - size) / 2), size, size);
                if (icon != null)
                {
                    g.DrawIcon(icon, iconRect);
                }
                else if (item.Checked || (e.State & DrawItemState.Checked) == DrawItemState.Checked)
                {
                    using (Pen pen = new Pen(textColor, 2))
                    {
                        // A three-point tick drawn inside the icon square.
                        g.DrawLines(pen, new[]
                        {
                            new Point(iconRect.Left + 3, iconRect.Top + (size / 2)),
                            new Point(iconRect.Left + (size / 2) - 1, iconRect.Bottom - 4),
                            new Point(iconRect.Right - 3, iconRect.Top + 3)
                        });
                    }
                }
            }

            using (Brush brush = new SolidBrush(textColor))
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                // With Show, an ampersand underlines the letter after it instead of being drawn.
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                Rectangle textRect = new Rectangle(left + 4, bounds.Top, bounds.Right - left - 4, bounds.Height);
                // The event's font is used when it is set; otherwise the setting's font is used.
                g.DrawString(item.Text, e.Font ?? setting.Font, brush, textRect, format);
                string shortcut = GetShortcutText(item);
                if (shortcut.Length > 0)
                {
                    // The shortcut reuses the same format, so it stays vertically centred, but it
                    // is right-aligned 12 units short of the text rectangle's right edge.
                    format.Alignment = StringAlignment.Far;
                    g.DrawString(shortcut, e.Font ?? setting.Font, brush, new Rectangle(textRect.Left, textRect.Top, textRect.Width - DpiCompensateHelper.CompensateDpi(12), textRect.Height), format);
                }
            }
        }

        private static string GetShortcutText(MenuItem item)
        {
            // The result is empty when the shortcut is hidden or unset. Both callers test only its
            // length.
            if (!item.ShowShortcut || item.Shortcut == Shortcut.None)
            {
                return string.Empty;
            }
            // The Shortcut value is cast to Keys so that the Keys converter renders it as display
            // text such as "Ctrl+S".
            return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
        }
    }
}
