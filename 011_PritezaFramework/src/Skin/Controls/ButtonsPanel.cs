/*
 * A group box that positions its visible AdvancedButton children and returns the height the panel
 * then needs. GetVisibleButtons collects the visible buttons sorted by their current position, row
 * by row, so reading order survives each relayout. ToolPanel mode places fixed-size buttons in up
 * to three centred rows of three, with a single-row case for four small buttons, and reloads their
 * icons at the chosen size. ActionPanel mode uses a three-column grid when small and a stack of
 * top-docked list buttons otherwise. GetMinHeight and GetMaxHeight estimate the small and large
 * heights without moving any button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class ButtonsPanel : SeparatedGroupBox
    {
        private LayoutModes layoutMode;
        /// <summary>
        /// This is the row size for the tool layout: rows hold buttons 0–2, 3–5 and 6–8.
        /// </summary>
        private int DEFAULT_BUTTONS_PER_ROW = 3;
        /// <summary>
        /// This is used as the row height of small tool buttons, both in layout and in
        /// GetToolLayoutMinHeight.
        /// </summary>
        private int smallButtonWidth = 66;
        private IContainer components;

        public ButtonsPanel()
        {
            InitializeComponent();

            BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            TopBorderType = SeparatedGroupBoxBorderTypes.None;
        }

        public LayoutModes LayoutMode
        {
            get { return layoutMode; }
            set { layoutMode = value; }
        }

        /// <summary>
        /// IsSmall is set before the layout runs because UpdateToolPanelLayout loads icons through
        /// UpdateButtonIcons, which reads IsSmall and not this argument. For any other mode the
        /// current Height is returned unchanged.
        /// </summary>
        public int UpdateLayout(bool small)
        {
            IsSmall = small;
            if(LayoutMode == LayoutModes.ToolPanel)
            {
                return UpdateToolPanelLayout(small);
            }
            else if(LayoutMode == LayoutModes.ActionPanel)
            {
                return UpdateActionPanelLayout(small);
            }
            return this.Height;
        }

        private int UpdateActionPanelLayout(bool isSmall)
        {
            List<AdvancedButton> buttons = GetVisibleButtons();

            if(isSmall)
            {
                int width = DpiCompensateHelper.CompensateDpi(96);
                int height = DpiCompensateHelper.CompensateDpi(60);

                int BUTTON_PADDING = DpiCompensateHelper.CompensateDpi(8);
                int ICON_PADDING = DpiCompensateHelper.CompensateDpi(16);

                // Rows are the button count divided by three and rounded up, so seven buttons make
                // three rows.
                int rows = (int)System.Math.Ceiling(buttons.Count / 3.0);
                int columns = 3;

                for(int i = 0; i < rows; i++)//height
                {
                    for(int j = 0; j < columns; j++)//width
                    {
                        int index = i * columns + j;
                        if(buttons.Count > index)
                        {
                            buttons[index].Padding = new Padding(0, 0, 0, 0);
                            buttons[index].Dock = DockStyle.None;
                            // Columns touch each other, while rows are separated by
                            // BUTTON_PADDING. In unscaled terms, the button at row 1, column 2 is
                            // placed at x = 8 + 96·2 = 200 and y = 8 + 68·1 = 76.
                            buttons[index].Location = new Point(BUTTON_PADDING + width * j,
                                                                BUTTON_PADDING + (height + BUTTON_PADDING) * i);
                            buttons[index].Size = new Size(width, height);
                            buttons[index].TextAlign = ContentAlignment.BottomCenter;
                            buttons[index].Style = ButtonStyles.Standard;
                            buttons[index].OneLine = true;
                        }
                    }
                }


                // In unscaled terms this is 68 per row plus 5, so seven buttons need 3·68 + 5 =
                // 209.
                return rows * (BUTTON_PADDING + height) +
                    DpiCompensateHelper.CompensateDpi(5);
            }
            else
            {
                foreach(var button in buttons)
                {
                    button.Padding = new Padding(DpiCompensateHelper.CompensateDpi(75), 0, 0, 0);
                    button.Dock = DockStyle.Top;
                    button.Size = DpiCompensateHelper.CompensateDpi(new Size(220, 35));
                    button.TextAlign = ContentAlignment.MiddleLeft;
                    button.Style = ButtonStyles.List;
                    button.OneLine = false;
                }

                // Each list button adds 35, plus 10 and 5 of margin. GetActionLayoutMaxHeight adds
                // the same 15.
                return buttons.Count * DpiCompensateHelper.CompensateDpi(35) +
                    DpiCompensateHelper.CompensateDpi(10) +
                    DpiCompensateHelper.CompensateDpi(5);
            }
        }

        public int UpdateToolPanelLayout(bool small)
        {
            List<AdvancedButton> buttons = GetVisibleButtons();

            UpdateButtonIcons();

            // Exactly four small buttons fit in one row of narrower buttons, so the three-per-row
            // logic is skipped.
            if(small && buttons.Count == 4)
                return UpdateSize4button(buttons);

            int BUTTON_HEIGHT = small ? DpiCompensateHelper.CompensateDpi(smallButtonWidth) :
                                         DpiCompensateHelper.CompensateDpi(88);

            // With fewer than three buttons, all of them go into the first row.
            var firstRowButtons = buttons;
            if(buttons.Count >= DEFAULT_BUTTONS_PER_ROW)
            {
                firstRowButtons = buttons.Take(DEFAULT_BUTTONS_PER_ROW).ToList();
            }
            UpdateSize3button(firstRowButtons, BUTTON_HEIGHT, 0, small);

            // One row is enough for up to three buttons, or four when not small.
            if(buttons.Count < 4)
            {
                return BUTTON_HEIGHT + DpiCompensateHelper.CompensateDpi(10);
            }

            List<AdvancedButton> secondRowButtons = new List<AdvancedButton>();
            if(buttons.Count > DEFAULT_BUTTONS_PER_ROW)
            {
                secondRowButtons = buttons.GetRange(DEFAULT_BUTTONS_PER_ROW, buttons.Count - DEFAULT_BUTTONS_PER_ROW);
            }
            // The second row takes buttons 3–5 and is placed one button height plus a 2-pixel gap
            // lower.
            if(secondRowButtons.Count > DEFAULT_BUTTONS_PER_ROW)
            {
                secondRowButtons = secondRowButtons.GetRange(0, DEFAULT_BUTTONS_PER_ROW);
            }
            UpdateSize3button(secondRowButtons, BUTTON_HEIGHT
                              , BUTTON_HEIGHT + DpiCompensateHelper.CompensateDpi(2)
                            , small);
            if(buttons.Count < 7)
            {
                return BUTTON_HEIGHT * 2 + DpiCompensateHelper.CompensateDpi(2)
                    + DpiCompensateHelper.CompensateDpi(10);
            }

            // The third row takes buttons 6–8. Visible buttons after the ninth keep their current
            // positions.
            List<AdvancedButton> thirdRowButtons = new List<AdvancedButton>();
            if(buttons.Count > DEFAULT_BUTTONS_PER_ROW * 2)
            {
                thirdRowButtons = buttons.GetRange(DEFAULT_BUTTONS_PER_ROW * 2, 
                                                   buttons.Count - DEFAULT_BUTTONS_PER_ROW * 2);
            }
            if(thirdRowButtons.Count > DEFAULT_BUTTONS_PER_ROW)
            {
                thirdRowButtons = thirdRowButtons.GetRange(0, DEFAULT_BUTTONS_PER_ROW);
            }
            // With dockToLeft set, a two-button third row uses the plain left-to-right placement
            // and is not centred. The isSmall argument is only read in the centred branch.
            UpdateSize3button(thirdRowButtons, BUTTON_HEIGHT
                              , (BUTTON_HEIGHT + DpiCompensateHelper.CompensateDpi(2)) * 2
                            , false, true);

            // This is three rows, two 2-pixel gaps and 10 pixels of margin.
            int height = BUTTON_HEIGHT * 3 + DpiCompensateHelper.CompensateDpi(4)
                    + DpiCompensateHelper.CompensateDpi(10);
            return height;
        }
#region Updated buttons layout
        public bool IsSmall
        {
            get; set;
        }

        public void UpdateButtonIcons()
        {
            var buttons = GetVisibleButtons();
            UpdateButtonLayoutIcons(buttons, this.IsSmall);
        }

        /// <summary>
        /// Icons are fetched at 64 pixels and shrunk to 48 for the small layout. An exception is
        /// reported and not rethrown, so buttons processed before it keep their new icons.
        /// </summary>
        private void UpdateButtonLayoutIcons(List<AdvancedButton> buttons, bool isSmall)
        {
            try
            {
                foreach(AdvancedButton button in buttons)
                {
                    if(!String.IsNullOrEmpty(button.IconID))
                    {
                        Icon icon = Get.SkinManager.GetIconById(button.IconID, 64);
                        if(isSmall)
                        {
                            icon = ImageUtil.ResizeIcon(icon, DpiCompensateHelper.CompensateDpi(48),
                                                        DpiCompensateHelper.CompensateDpi(48));
                        }
                        button.Icon = icon;
                        button.OneLine = isSmall;
                    }
                }
            }
            catch(Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("ButtonsPanel::UpdateButtonIcons", "", ex, "", true);
            }
        }

        /// <summary>
        /// Buttons are centred on the three-column grid. In unscaled terms the columns span 16 to
        /// 284, so the centre is 150. A large pair at 54 and 158 (each 88 wide) and a small pair at
        /// 42 and 158 (each 100 wide) both centre on 150. A single button is shifted by 88, to x =
        /// 104, close to the middle column at 106.
        /// </summary>
        public void UpdateSize3button(List<AdvancedButton> buttons, int buttonHeight, int yLocation, 
                                      bool isSmall, bool dockToLeft = false)
        {
            int padding = 0;
            if(buttons.Count == 1)
            {
                padding = DpiCompensateHelper.CompensateDpi(88);
            }
            if(!dockToLeft && buttons.Count == 2)
            {
                int buttonWidth = isSmall ? DpiCompensateHelper.CompensateDpi(100) : DpiCompensateHelper.CompensateDpi(88);
                int xPos = isSmall ? DpiCompensateHelper.CompensateDpi(42) : DpiCompensateHelper.CompensateDpi(54);
                buttons[0].Size = new Size(buttonWidth, buttonHeight);
                buttons[0].Location = new Point(xPos, yLocation);
                buttons[0].TextLineAlignment = StringAlignment.Center;
                buttons[1].Size = new Size(buttonWidth, buttonHeight);
                buttons[1].Location = new Point(xPos + buttonWidth + DpiCompensateHelper.CompensateDpi(16), yLocation);
                buttons[1].TextLineAlignment = StringAlignment.Center;
            }
            else
            {
                for(int i = 0; i < buttons.Count; i++)
                {
                    buttons[i].Size = new Size(DpiCompensateHelper.CompensateDpi(88), buttonHeight);
                    // The button's Width is read after Size is set, so the step is the scaled 88
                    // plus a 2-pixel gap, giving x = 16, 106, 196 before scaling.
                    buttons[i].Location = new Point(DpiCompensateHelper.CompensateDpi(16) + i * (buttons[i].Width +
                        DpiCompensateHelper.CompensateDpi(2)) + padding, yLocation);
                    buttons[i].TextLineAlignment = StringAlignment.Center;
                }
            }
        }
#endregion
        /// <summary>
        /// Only direct children are collected. Sorting by Y and then X makes the list follow where
        /// the buttons currently sit, and each layout method depends on that order.
        /// </summary>
        private List<AdvancedButton> GetVisibleButtons()
        {
            List<AdvancedButton> buttons = new List<AdvancedButton>();
            foreach(var control in Controls)
            {
                if(control is AdvancedButton button && button.Visible)
                {
                    buttons.Add(button);
                }
            }
                    
            buttons.Sort((a, b) =>
            {
                if(a.Location.Y == b.Location.Y)
                {
                    return a.Location.X.CompareTo(b.Location.X);
                }
                return a.Location.Y.CompareTo(b.Location.Y);
            });
            return buttons;
        }

        /// <summary>
        /// Four buttons, 66 by 70, are placed side by side with no gap, at x = 16, 82, 148 and 214
        /// before scaling. The panel height is fixed at 80.
        /// </summary>
        public int UpdateSize4button(List<AdvancedButton> buttons)
        {
            for(int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Size = DpiCompensateHelper.CompensateDpi(new Size(66, 70));
                buttons[i].Location = new Point(DpiCompensateHelper.CompensateDpi(16) + i * buttons[i].Width, 0);
                buttons[i].TextLineAlignment = StringAlignment.Near;
            }

            return DpiCompensateHelper.CompensateDpi(80);
        }

        public int GetMaxHeight()
        {
            switch(LayoutMode)
            {
                case LayoutModes.ToolPanel:
                    return GetToolLayoutMaxHeight();
                case LayoutModes.ActionPanel:
                    return GetActionLayoutMaxHeight();
                default:
                    return Height;
            }
        }

        public int GetMinHeight()
        {
            switch(LayoutMode)
            {
                case LayoutModes.ToolPanel:
                    return GetToolLayoutMinHeight();
                case LayoutModes.ActionPanel:
                    return GetActionLayoutMinHeight();
                default:
                    return Height;
            }
        }

        /// <summary>
        /// Each visible button adds one list-row height of 35, plus 15 of margin, matching the
        /// large ActionPanel layout.
        /// </summary>
        private int GetActionLayoutMaxHeight()
        {
            int height = 0;

            foreach(var control in Controls)
            {
                if(control is AdvancedButton button && button.Visible)
                {
                    height += DpiCompensateHelper.CompensateDpi(35);
                }
            }

            height += DpiCompensateHelper.CompensateDpi(15);

            return height;
        }

        /// <summary>
        /// This uses the same row formula as the small ActionPanel layout: 68 per row plus 5,
        /// before scaling.
        /// </summary>
        private int GetActionLayoutMinHeight()
        {
            List<AdvancedButton> buttons = GetVisibleButtons();
            int width = DpiCompensateHelper.CompensateDpi(60);

            int BUTTON_PADDING = DpiCompensateHelper.CompensateDpi(8);
            int rows = (int)System.Math.Ceiling(buttons.Count / 3.0);

            return rows * (BUTTON_PADDING + width) +
                    DpiCompensateHelper.CompensateDpi(5);
        }

        /// <summary>
        /// Only visible ToolButton children are counted here, and the row height is 88. Five
        /// buttons give 2 rows: 176 + 2 + 10 = 188. With no buttons, rows is 0 and the result is −2
        /// + 10 = 8.
        /// </summary>
        private int GetToolLayoutMaxHeight()
        {
            int height = 0;
            int rows = 0;
            int totalButtons = 0;
            bool biggerButons = false;
            foreach(Control control in Controls)
            {
                if(control is ToolButton button && button.Visible)
                {
                    totalButtons++;
                }
            }

            rows = (int)System.Math.Ceiling(totalButtons / 3.0);

            int BUTTON_HEIGHT = biggerButons ? DpiCompensateHelper.CompensateDpi(88 + 16)
                                         : DpiCompensateHelper.CompensateDpi(88);

            height += BUTTON_HEIGHT * rows;
            height += DpiCompensateHelper.CompensateDpi(2) * (rows - 1);
            height += DpiCompensateHelper.CompensateDpi(10);
            return height;
        }

        /// <summary>
        /// This repeats the heights returned by the small branch of UpdateToolPanelLayout for 4,
        /// fewer than 4, 4–6 and 7 or more buttons.
        /// </summary>
        private int GetToolLayoutMinHeight()
        {
            List<AdvancedButton> buttons = GetVisibleButtons();

            if(buttons.Count == 4)
            {
                return DpiCompensateHelper.CompensateDpi(80);
            }
            else if(buttons.Count < 4)
            {
                return DpiCompensateHelper.CompensateDpi(smallButtonWidth) + DpiCompensateHelper.CompensateDpi(10);
            }
            else if(buttons.Count < 7)
            {
                return DpiCompensateHelper.CompensateDpi(smallButtonWidth) * 2
                    + DpiCompensateHelper.CompensateDpi(2) + DpiCompensateHelper.CompensateDpi(10);
            }

            return DpiCompensateHelper.CompensateDpi(smallButtonWidth) * 3
                    + DpiCompensateHelper.CompensateDpi(4) + DpiCompensateHelper.CompensateDpi(10);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ButtonsPanel
            // 
            Name = "ButtonsPanel";
            Size = new Size(752, 273);
            Padding = new Padding(1, 10, 0, 0);
            ResumeLayout(false);
        }

        #endregion
    }
}
