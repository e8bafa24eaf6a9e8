/*
 * An owner-drawn TreeView that paints node text with theme colours from ColorSchema instead of the
 * system defaults. The constructor switches to OwnerDrawText, so the control calls OnDrawNode for
 * each node's text area, and that call forwards to a public static painter other tree views can
 * reuse with their own back and font colours. A second, private painter (DrawStrings) lays text
 * out relative to ImageList icon sizes, using the text-measure helpers and ClickMode.
 * EnsureVisible scrolls horizontally through the Win32 SetScrollPos call declared at the end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedTreeView : TreeView
    {
        /// <summary>
        /// Win32 identifier for the horizontal scroll bar, passed as nBar to SetScrollPos.
        /// </summary>
        private const int SB_HORZ = 0;

        private enum ClickModes
        {
            TextAtBottomIconAtTop = 0,
            HorizontalTextCenter = 1
        }

        private IContainer components;

        /// <summary>
        /// Scaled from 6 pixels for the current screen DPI when the control is created.
        /// </summary>
        int nodeSpacing = DpiCompensateHelper.CompensateDpi(6);

        Color selectedNodeTextColor = Color.Blue;

        public AdvancedTreeView()
        {
            this.InitializeComponent();
            // With OwnerDrawText the system still draws lines, icons and check boxes, and only the
            // text area goes through OnDrawNode.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        public int NodeSpacing
        {
            get { return nodeSpacing; }
            set { nodeSpacing = value; }
        }

        /// <summary>
        /// Chosen from the icon size: icons wider than 50 pixels give HorizontalTextCenter, while a
        /// null ImageList or smaller icons give TextAtBottomIconAtTop.
        /// </summary>
        private ClickModes ClickMode
        {
            get
            {
                if (this.ImageList != null)
                {
                    if (this.ImageList.ImageSize.Width > 50)
                    {
                        return ClickModes.HorizontalTextCenter;
                    }
                }
                return ClickModes.TextAtBottomIconAtTop;

            }
        }

        public Color SelectedNodeTextColor
        {
            get { return selectedNodeTextColor; }
            set { selectedNodeTextColor = value; }
        }

        private Font GetNodeFont(bool node)
        {
            // A new Font is built on each call, copying family, size and unit, keeping bold and
            // dropping any other style.
            return new Font(Font.FontFamily, Font.Size, Font.Bold ? FontStyle.Bold : FontStyle.Regular, Font.Unit);
        }

        /// <summary>
        /// Returns the measured text height in pixels, plus one in some cases. Half the rounded
        /// height is formatted in exponential notation, and one pixel is added when that string
        /// does not end in "0". Height 20 gives "1.0E+001", so 21 is returned; height 15 gives
        /// "7.5E+000", so 15 is returned.
        /// </summary>
        private int GetTextShiftY(Graphics g, string textLabel)
        {
            float textHeight = TextRenderer.MeasureText(textLabel, GetNodeFont(true)).Height;

            float syet = (float)Math.Round(textHeight, 0) / 2.0f; // semi text w

            if (!syet.ToString("E01").EndsWith(0.ToString()))
            {
                textHeight += 1.0f;
            }

            return (int)textHeight;
        }

        /// <summary>
        /// Same rule as GetTextShiftY, applied to the measured width.
        /// </summary>
        private int GetTextShiftX(Graphics g, string textLabel)
        {
            float textWidth = TextRenderer.MeasureText(textLabel, GetNodeFont(true)).Width;

            float sxet = (float)Math.Round(textWidth, 0) / 2.0f; // semi text x

            if (!sxet.ToString("E01").EndsWith(0.ToString()))
            {
                textWidth += 1.0f;
            }

            return (int)textWidth;
        }

        public void EnsureVisible(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            BeginUpdate();
            // Scroll offset grows by one icon width per level below the root; with Margin.Left 3,
            // 16-pixel icons and level 2 it is 3 + 32 = 35.
            var scrollPosToShow = Margin.Left + (ImageList.ImageSize.Width * node.Level);
            if (scrollPosToShow > 0) {
                // bRedraw is false, and the repaint comes with EndUpdate.
                SetScrollPos(Handle, SB_HORZ, scrollPosToShow, false);
            }
            EndUpdate();
        }

        public void EnsureVisibleSelected() {
            EnsureVisible(SelectedNode);
        }

        void DrawStrings(Graphics g, TreeNode node)
        {
            var nodeFont = GetNodeFont(node.IsSelected);

            Color fontColor = node.IsSelected ? SelectedNodeTextColor : ForeColor;

            float rx = node.Bounds.X;
            float ry = node.Bounds.Y;

            // Large icons: text is shifted left under the icon and placed below it. If the text is
            // wider than the icon, it moves left by the icon width. Otherwise it moves left by
            // half of icon plus text width, e.g. 64 and 40 give 52.
            if (ClickMode == ClickModes.HorizontalTextCenter)
            {
                rx += g.MeasureString(node.Text, nodeFont).Width > ImageList.ImageSize.Width ? -ImageList.ImageSize.Width : -(ImageList.ImageSize.Width + g.MeasureString(node.Text, nodeFont).Width) / 2;
                ry += ImageList.ImageSize.Height * 1.2f + GetTextShiftY(g, node.Text) / 2;
            }
            else
            {
                // Small icons: text is centred vertically in the row.
                ry += ItemHeight / 2 - GetTextShiftY(g, node.Text) / 2;
            }

            if (node.IsSelected)
            {
                var textWidth = GetTextShiftX(g, node.Text);
                var nodeHeight = GetTextShiftY(g, node.Text);
                // The highlight is 1.7 times the text height and starts a quarter of that height
                // above the text, so it frames the text vertically.
                nodeHeight = (int)(nodeHeight * 1.7);

                g.FillRectangle(new SolidBrush(ColorSchema.ActiveControlColor), rx, ry - (int)(nodeHeight / 4.0f) + 1,
                    textWidth + 3, nodeHeight - 1);
                TextRenderer.DrawText(g, node.Text, nodeFont, new Point((int)rx, (int)ry),
                    ColorSchema.FontColor);
            }
            else
            {
                TextRenderer.DrawText(g, node.Text, nodeFont, new Point((int)rx, (int)ry), fontColor);
            }

        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            OnDrawNode(e, this.BackColor);
        }

        /// <summary>
        /// Public and static so any tree view can paint its nodes this way. fontColor overrides
        /// only the text colour of unselected nodes; selected nodes always use the ColorSchema
        /// colours.
        /// </summary>
        public static void OnDrawNode(DrawTreeNodeEventArgs e, Color backColor, Color? fontColor = null)
        {
            if (e?.Node == null)
            {
                return;
            }

            // Bounds with X of -1 and Y of 0 are skipped without painting.
            if (e.Bounds.X == -1)
            {
                if (e.Bounds.Y == 0)
                {
                    return;
                }
            }

            if (e.Bounds.Height < 1 || e.Bounds.Width < 1)
            {
                return;
            }

            var nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;

            var nodeSize = TextRenderer.MeasureText(e.Node.Text, nodeFont, System.Drawing.Size.Empty, TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);

            int nodeTextWidth = nodeSize.Width;

            if (string.IsNullOrEmpty(e.Node.Text))
            {
                // Empty text still gets a 10-pixel-wide rectangle so the node has a visible paint
                // area.
                nodeTextWidth = 10;
            }
            Rectangle textRect = new System.Drawing.Rectangle(new Point(e.Bounds.X, e.Bounds.Y), new System.Drawing.Size(nodeTextWidth, e.Bounds.Height));

            if (e.Node.TreeView.CheckBoxes)
            {
                // With check boxes on, the text rectangle moves one pixel right.
                textRect = new System.Drawing.Rectangle(new Point(e.Bounds.X + 1, e.Bounds.Y), new System.Drawing.Size(nodeTextWidth, e.Bounds.Height));
            }

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                // Selection colour is the active colour blended at 50% opacity against backColor.
                // A node with empty text uses the tree's BackColor instead, so it shows no
                // highlight.
                var nodeColor = ColorSchema.GetActiveControlColorWithOpacity(backColor, 0.5F);
                if (string.IsNullOrEmpty(e.Node.Text))
                {
                    nodeColor = e.Node.TreeView.BackColor;
                }

                using (var selectedBrush = new SolidBrush(nodeColor))
                {
                    e.Graphics.FillRectangle(selectedBrush, textRect);
                }


                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, textRect,
                    ColorSchema.FontForBackgroundWithOpacityColor,
                    nodeColor, TextFormatFlags.NoClipping |
                               TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
            }
            else
            {
                // The rectangle is filled with the tree's back colour before drawing, which clears
                // any default selection or hot painting left there.
                using (var noSelectedBrush = new SolidBrush(e.Node.TreeView.BackColor))
                {
                    e.Graphics.FillRectangle(noSelectedBrush, textRect);
                }

                var color = ColorSchema.FontColor;
                if(fontColor != null) {
                    color = (Color)fontColor;
                }

                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, textRect, color, TextFormatFlags.NoClipping |
                    TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
            }

            // Only the exact Hot state gets the dashed border, so a node that is hot and also has
            // another state flag gets none.
            if (e.State == TreeNodeStates.Hot)
            {
                ControlPaint.DrawBorder(e.Graphics, textRect, ColorSchema.FontSecondaryColor, ButtonBorderStyle.Dashed);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Forms Designer.
        // It can be modified using the Windows Forms Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ShowNodeToolTips = true;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sets the scroll bar thumb position only; the window content is not scrolled by this call
        /// itself.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
    }
}
