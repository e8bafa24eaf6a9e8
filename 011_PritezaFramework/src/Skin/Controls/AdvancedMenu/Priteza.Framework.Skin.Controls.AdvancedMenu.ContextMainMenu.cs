/*
 * Shows the items of a WinForms ContextMenu as a custom-drawn dropdown in a borderless PopupForm,
 * with nested instances for submenus linked through ParentContextMenu and ChildContextMenu. A root
 * is opened with Show and a child with ShowAt, called from ShowChildContextMenu. Both create a
 * fresh form, hook its events and wait for the first Paint, where CalculateLayout stacks the
 * visible items and sizes the form. Mouse moves hit-test the cached item rectangles to set the
 * selected item and open submenus on hover. Clicks open a submenu, or close the whole chain and
 * run the item, and the Closed handlers tear down children and return focus up the chain.
 */
namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Priteza.Framework.UI;
    using Priteza.Framework.Util;

    /// <summary>
    /// Contextové fancy menu
    /// </summary>
    public class ContextMainMenu
    {
        /// <summary>
        /// Rectangle of the item under the pointer; SelectItemAt skips work while the pointer stays
        /// inside it, and mouse leave resets it to empty.
        /// </summary>
        private Rectangle selectedRectangle;
        /// <summary>
        /// Items to show; Show refills this from ContextMenu each time, so later changes to that
        /// menu appear.
        /// </summary>
        private ArrayList menuItems = new ArrayList();
        private MenuItem selectedItem;
        /// <summary>
        /// Layout rectangles of the visible items in display order; position i here matches key i
        /// of itemIndexes.
        /// </summary>
        private ArrayList itemRectangles = new ArrayList();
        /// <summary>
        /// Null whenever this level is not shown; CloseMenu, SelectItemAt and mouse leave check it.
        /// </summary>
        private PopupForm menuForm;
        private ContextMainMenu childContextMenu;
        private ContextMainMenu parentContextMenu;
        /// <summary>
        /// False forces CalculateLayout on the next Paint; it is reset whenever a new form is
        /// created and when the form closes.
        /// </summary>
        private bool layoutDone;
        /// <summary>
        /// True while the pointer is over this level or it was just used; it drives the selection
        /// highlight and the LostFocus decision.
        /// </summary>
        private bool menuIsActive;
        private Form ownerForm;
        private ContextMenu contextMenu;
        /// <summary>
        /// Set only while OnMenuFormClosed runs, so CloseParentContextMenu on this instance does
        /// nothing during teardown.
        /// </summary>
        private bool isClosing;
        private AdvancedMainMenu mainMenu;
        private bool visible;
        /// <summary>
        /// Maps an item's Handle, as a string, to the string index of its rectangle; both are added
        /// in the same loop, so key order follows rectangle order.
        /// </summary>
        private NameValueCollection itemIndexes = new NameValueCollection();


        /// <summary>
        /// Root constructor: passes cMenu to a new ContextMenuFunctionality, keeps cMenu and amenu,
        /// and copies the current items.
        /// </summary>
        internal ContextMainMenu(System.Windows.Forms.ContextMenu cMenu, AdvancedMainMenu amenu)
        {
            ContextMenuFunctionality functionality = new ContextMenuFunctionality();
            functionality.AddContextMenu(cMenu);

            this.ContextMenu = cMenu;
            this.MainMenu = amenu;
            foreach (MenuItem item in this.ContextMenu.MenuItems)
            {
                this.MenuItems.Add(item);
            }
        }

        /// <summary>
        /// Uses a new AdvancedMainMenu, so MenuSetting comes from it rather than from
        /// MenuSetting.Instance.
        /// </summary>
        public ContextMainMenu(System.Windows.Forms.ContextMenu cMenu)
            : this(cMenu, new AdvancedMainMenu())
        {
        }

        /// <summary>
        /// Submenu constructor used by ShowChildContextMenu; ContextMenu stays null, so such an
        /// instance is opened through ShowAt, which does not read it.
        /// </summary>
        internal ContextMainMenu(System.Windows.Forms.Menu.MenuItemCollection items, AdvancedMainMenu amenu)
        {
            this.MainMenu = amenu;
            foreach (MenuItem item in items)
            {
                this.MenuItems.Add(item);
            }
        }

        private PopupForm MenuForm
        {
            get
            {
                return this.menuForm;
            }
            set
            {
                this.menuForm = value;
            }
        }

        /// <summary>
        /// Needs MenuForm already set; each handler added here is removed by DetachEvents when the
        /// form closes.
        /// </summary>
        private void AttachEvents()
        {
            this.MenuForm.Paint += new PaintEventHandler(this.OnMenuFormPaint);
            this.MenuForm.MouseMove += new MouseEventHandler(this.OnMenuFormMouseMove);
            this.MenuForm.MouseLeave += new EventHandler(this.OnMenuFormMouseLeave);
            this.MenuForm.MouseEnter += new EventHandler(this.OnMenuFormMouseEnter);
            this.MenuForm.LostFocus += new EventHandler(this.OnMenuFormLostFocus);
            this.MenuForm.Click += new EventHandler(this.OnMenuFormClick);
            this.MenuForm.Closed += new EventHandler(this.OnMenuFormClosed);
            this.MenuForm.KeyDown += new KeyEventHandler(this.OnMenuFormKeyDown);
            this.MenuForm.BackColor = this.MenuSetting.BackGroundColor;
        }

        private void DetachEvents()
        {
            this.MenuForm.Paint -= new PaintEventHandler(this.OnMenuFormPaint);
            this.MenuForm.MouseMove -= new MouseEventHandler(this.OnMenuFormMouseMove);
            this.MenuForm.MouseLeave -= new EventHandler(this.OnMenuFormMouseLeave);
            this.MenuForm.MouseEnter -= new EventHandler(this.OnMenuFormMouseEnter);
            this.MenuForm.LostFocus -= new EventHandler(this.OnMenuFormLostFocus);
            this.MenuForm.Click -= new EventHandler(this.OnMenuFormClick);
            this.MenuForm.Closed -= new EventHandler(this.OnMenuFormClosed);
            this.MenuForm.KeyDown -= new KeyEventHandler(this.OnMenuFormKeyDown);
        }

        public ArrayList MenuItems
        {
            get
            {
                return this.menuItems;
            }
        }

        internal ArrayList ItemRectangles
        {
            get
            {
                return this.itemRectangles;
            }
        }

        /// <summary>
        /// p is in the client coordinates of control and is converted to screen coordinates. The
        /// form starts at zero size and gets its real size on its first Paint, and the owner form
        /// found here is kept for FocusOwner.
        /// </summary>
        public void Show(Control control, Point p, int widthMainMenuItem)
        {
            this.MenuItems.Clear();
            foreach (MenuItem item in this.ContextMenu.MenuItems)
            {
                this.MenuItems.Add(item);
            }
            this.LayoutDone = false;
            this.MenuForm = new PopupForm();
            this.OwnerForm = control.FindForm();
            this.MenuForm.Owner = this.OwnerForm;
            Point location = control.PointToScreen(p);
            this.MenuForm.Location = location;
            this.MenuForm.MenuSetting = this.MenuSetting;
            this.AttachEvents();
            this.MenuForm.WidthMainMenuItem = widthMainMenuItem;
            this.MenuForm.Show();
            this.SetVisible(true);
        }

        /// <summary>
        /// location is already in screen coordinates. ParentContextMenu and its SelectedItem must
        /// be set before this call, because the form name is read from them; ShowChildContextMenu
        /// links the parent first.
        /// </summary>
        private void ShowAt(Point location)
        {
            this.LayoutDone = false;
            this.MenuForm = new PopupForm();
            if (this.ParentContextMenu != null)
            {
                this.MenuForm.Owner = this.ParentContextMenu.MenuForm;
            }
            this.MenuForm.Location = location;
            this.MenuForm.MenuSetting = this.MenuSetting;
            this.AttachEvents();
            this.MenuForm.Name = this.ParentContextMenu.SelectedItem.Text;
            this.MenuForm.Show();
            this.SetVisible(true);
        }

        /// <summary>
        /// A submenu whose own level or an ancestor is active ignores the loss of focus. Otherwise,
        /// if nothing above or below is active, the chain is closed from this level upward, and
        /// this level is marked inactive.
        /// </summary>
        private void OnMenuFormLostFocus(object sender, EventArgs e)
        {
            if ((this.ParentContextMenu != null) && this.ThisOrParentContextMenuIsActive())
            {
                return;
            }
            if (!this.ThisOrParentContextMenuIsActive() && !this.ChildContextMenuIsActive())
            {
                this.CloseParentContextMenu();
            }
            this.MenuIsActive = false;
        }

        /// <summary>
        /// Escape closes only this level and focuses the parent popup or the main menu; Alt, Menu,
        /// Enter and the Windows keys close this level and every ancestor.
        /// </summary>
        private void OnMenuFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.MenuIsActive = false;
                this.CloseMenu();
                this.FocusOwner(false);
            }
            else if ((e.KeyCode == Keys.Menu) || (((e.KeyCode == Keys.Alt) || (e.KeyCode == Keys.Return)) || ((e.KeyCode == Keys.LWin) || (e.KeyCode == Keys.RWin))))
            {
                this.MenuIsActive = false;
                this.CloseParentContextMenu();
                this.FocusOwner(false);
            }
        }

        private bool IsClosing
        {
            get
            {
                return this.isClosing;
            }
            set
            {
                this.isClosing = value;
            }
        }

        /// <summary>
        /// Runs however the form is closed: it closes any child, unhooks events, unlinks from the
        /// parent and moves focus back up, passing true to ForceDisable when this is the root.
        /// </summary>
        private void OnMenuFormClosed(object sender, EventArgs e)
        {
            this.IsClosing = true;
            this.SetVisible(false);
            this.CloseChildContextMenu();
            this.DetachEvents();

            if (this.ParentContextMenu != null)
                this.ParentContextMenu.ChildContextMenu = null;
            this.FocusOwner(true);

            this.IsClosing = false;
            this.LayoutDone = false;
        }

        /// <summary>
        /// Closing the child raises that child's own Closed handler, which closes its child in
        /// turn, so the whole branch below this level goes.
        /// </summary>
        private void CloseChildContextMenu()
        {
            if (this.ChildContextMenu != null)
            {
                this.ChildContextMenu.CloseMenu();
                this.ChildContextMenu = null;
            }
        }

        /// <summary>
        /// A root level gives focus back to the main menu and to the form found in Show; a submenu
        /// gives it to its parent's popup if that popup is still open.
        /// </summary>
        private void FocusOwner(bool closed)
        {
            if ((this.ParentContextMenu == null) && (this.MainMenu != null))
            {
                this.MainMenu.ForceDisable(closed);
                this.MainMenu.Focus();
                this.OwnerForm.Focus();
            }
            else if ((this.ParentContextMenu != null) && (this.ParentContextMenu.MenuForm != null))
            {
                this.ParentContextMenu.MenuForm.Focus();
            }
        }

        /// <summary>
        /// Closes this level and then each ancestor. For root, A and B with B open, calling this on
        /// B closes B, clears A's child link and repeats on A, then on root.
        /// </summary>
        public void CloseParentContextMenu()
        {
            if ((this.MenuForm != null) && !this.IsClosing)
            {
                this.MenuIsActive = false;
                this.CloseMenuForm();
                if (this.ParentContextMenu != null)
                {
                    this.ParentContextMenu.ChildContextMenu = null;
                    this.ParentContextMenu.CloseParentContextMenu();
                }
            }
        }

        internal void CloseMenu()
        {
            if (this.MenuForm != null)
            {
                this.MenuIsActive = false;
                this.CloseMenuForm();
            }
        }

        /// <summary>
        /// A null MenuForm marks this level as closed; the form is disposed and dropped so no later
        /// call reaches it.
        /// </summary>
        private void CloseMenuForm()
        {
            if (this.MenuForm != null)
            {
                this.MenuForm.Close();
                if (this.MenuForm != null)
                {
                    this.MenuForm.Dispose();
                }
                this.MenuForm = null;
            }
        }

        /// <summary>
        /// Layout waits for the first Paint because measuring needs the paint Graphics, and
        /// CalculateLayout also sets the form size.
        /// </summary>
        private void OnMenuFormPaint(object sender, PaintEventArgs e)
        {
            if (!this.LayoutDone)
            {
                this.CalculateLayout(e.Graphics);
            }
            this.DrawItems(e.Graphics);
        }

        private void DrawItems(Graphics g)
        {
            foreach (MenuItem item in this.MenuItems)
            {
                // Hidden items are skipped here as in CalculateLayout, which gives them no
                // rectangle.
                if (item.Visible)
                {
                    Rectangle r = this.GetItemRectangle(item);
                    System.Windows.Forms.DrawItemState state = System.Windows.Forms.DrawItemState.None;
                    if (item.Checked)
                    {
                        state = System.Windows.Forms.DrawItemState.Checked;
                    }
                    if (this.SelectedItem == item)
                    {
                        // The highlight stays while a submenu is open, so the parent item remains
                        // marked when the pointer moves into the child; separators never get it.
                        if (this.MenuIsActive || (this.ChildContextMenu != null))
                        {
                            if (this.SelectedItem?.Text != "-") state |= System.Windows.Forms.DrawItemState.Selected;
                        }
                    }
                    MenuItemDrawing.DrawMenuItem(new DrawItemEventArgs(g, this.MenuSetting.Font, r, 0, state), item, this.MenuSetting, false);
                    // Items with subitems get an arrow drawn over the item.
                    if (item.MenuItems.Count > 0)
                    {
                        this.DrawSubmenuArrow(g, r, item.Enabled);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a small filled triangle pointing right near the right edge, in the font color or
        /// the disabled color.
        /// </summary>
        private void DrawSubmenuArrow(Graphics g, Rectangle bounds, bool enabled)
        {
            Color color;
            if (enabled)
            {
                color = ColorSchema.FontColor;
            }
            else
            {
                color = this.MenuSetting.TextDisabledColor;
            }
            using (Pen pen = new Pen(color))
            {
                using (Brush brush = new SolidBrush(color))
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // The tip sits 6 scaled pixels from the right at mid-height and the base
                        // sits 10 from the right, spanning the middle third; with Top 2 and Height
                        // 24 the tip is at y 14 and the base runs from y 10 to y 18.
                        Point point = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(6), bounds.Top + (bounds.Height / 2));
                        Point point2 = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(10), bounds.Top + (bounds.Height / 3));
                        path.AddLine(point, point2);
                        point = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(6), bounds.Top + (bounds.Height / 2));
                        point2 = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(10), bounds.Bottom - (bounds.Height / 3));
                        path.AddLine(point, point2);
                        point = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(10), bounds.Bottom - (bounds.Height / 3));
                        point2 = new Point(bounds.Width - DpiCompensateHelper.CompensateDpi(10), bounds.Top + (bounds.Height / 3));
                        path.AddLine(point, point2);
                        g.DrawPath(pen, path);
                        g.FillPath(brush, path);
                    }
                }
            }
        }

        private void OnMenuFormMouseMove(object sender, MouseEventArgs e)
        {
            this.MenuIsActive = true;
            this.SelectItemAt(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Acts only when the pointer enters a rectangle other than the current one.
        /// </summary>
        private void SelectItemAt(Point location)
        {
            if (this.MenuForm == null)
            {
                return;
            }
            foreach (Rectangle rectangle in this.ItemRectangles)
            {
                if (rectangle.Contains(location.X, location.Y) && (rectangle != this.SelectedRectangle))
                {
                    // The rectangle's position is turned back into an item through the key order
                    // of ItemIndexes.
                    MenuItem item = this.GetItemAt(this.ItemRectangles.IndexOf(rectangle));
                    if (item == null)
                    {
                        return;
                    }
                    // Moving to another item closes the submenu of the previous one.
                    if ((this.ChildContextMenu != null) && (this.SelectedItem != item))
                    {
                        this.ChildContextMenu.CloseMenu();
                        this.ChildContextMenu = null;
                    }
                    this.SelectedItem = item;
                    // Both the new and the old rectangle are invalidated so the highlight moves.
                    this.MenuForm.Invalidate(rectangle);
                    this.MenuForm.Invalidate(this.SelectedRectangle);
                    this.SelectedRectangle = rectangle;

                    // Submenus open on hover, not only on click, for enabled items with subitems.
                    if ((this.SelectedItem.MenuItems.Count > 0) && item.Enabled)
                    {
                        this.ShowChildContextMenu(item);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing SelectedRectangle lets re-entering the same item select it again; SelectedItem
        /// is kept, so it stays highlighted only while its submenu is open.
        /// </summary>
        private void OnMenuFormMouseLeave(object sender, EventArgs e)
        {
            if (this.MenuForm != null)
            {
                this.MenuForm.Invalidate(this.SelectedRectangle);
                this.SelectedRectangle = new Rectangle();
                this.MenuIsActive = false;
            }
        }

        private void OnMenuFormMouseEnter(object sender, EventArgs e)
        {
            this.MenuIsActive = true;
        }

        /// <summary>
        /// Acts on the item chosen by the last mouse move, not on the click position; disabled
        /// items and separators do nothing here.
        /// </summary>
        private void OnMenuFormClick(object sender, EventArgs e)
        {
            this.MenuIsActive = true;
            MenuItem item = this.SelectedItem;
            if (item != null)
            {
                if ((item.MenuItems.Count > 0) && item.Enabled)
                {
                    if (this.ChildContextMenu == null)
                    {
                        this.MainMenu.PerformPopup(item);
                        this.ShowChildContextMenu(item);
                    }
                    else
                    {
                        // An open submenu is brought forward instead of being opened again.
                        this.ChildContextMenu.MenuForm.Activate();
                    }
                }
                else if (item.Enabled && (item.Text != "-"))
                {
                    // The whole chain is closed before the item's click runs.
                    this.CloseParentContextMenu();

                    if (MainMenu.IsHandleCreated) {
                        // BeginInvoke queues the click on the main menu's thread, so it runs after
                        // this handler returns; without a handle it runs at once.
                        MainMenu.BeginInvoke(new Action(() => item.PerformClick()));
                    } else {
                        item.PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// Places the child one pixel to the right of this form, top-aligned with the selected
        /// item; with Left 100, Width 150, Top 200 and a selected rectangle at top 26 it opens at
        /// (251, 226).
        /// </summary>
        private void ShowChildContextMenu(MenuItem item)
        {
            this.MenuIsActive = true;
            if (this.ChildContextMenu == null)
            {
                // PerformPopup runs before the item's MenuItems are copied into the new instance.
                this.MainMenu.PerformPopup(item);
                ContextMainMenu cmm = new ContextMainMenu(item.MenuItems, this.MainMenu);
                Point mp = new Point(this.MenuForm.Left + this.MenuForm.Width + 1, this.MenuForm.Top + this.SelectedRectangle.Top);
                this.ChildContextMenu = cmm;
                // The parent link must exist before ShowAt, which reads it.
                this.ChildContextMenu.ParentContextMenu = this;
                this.ChildContextMenu.ShowAt(mp);
            }
        }

        private System.Drawing.Rectangle SelectedRectangle
        {
            get
            {
                return this.selectedRectangle;
            }
            set
            {
                this.selectedRectangle = value;
            }
        }

        private MenuItem SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
            }
        }

        public ContextMainMenu ChildContextMenu
        {
            get
            {
                return this.childContextMenu;
            }
            set
            {
                this.childContextMenu = value;
            }
        }

        public ContextMainMenu ParentContextMenu
        {
            get
            {
                return this.parentContextMenu;
            }
            set
            {
                this.parentContextMenu = value;
            }
        }

        /// <summary>
        /// Stacks the visible items from y 2, tracking the widest so far, then widens every
        /// rectangle to that maximum plus 20 and sizes the form with a 2-pixel margin on each side.
        /// Two items 24 high, measuring 80 and 120 wide, give rectangles at tops 2 and 26, both 140
        /// wide, and a form 144 by 52.
        /// </summary>
        private void CalculateLayout(Graphics g)
        {
            int top = 2;
            int width = 0;
            this.ItemRectangles.Clear();
            this.ItemIndexes.Clear();
            foreach (MenuItem item in this.MenuItems)
            {
                if (item.Visible)
                {
                    SizeF ef = this.MeasureItem(g, item);
                    if (ef.Width > width)
                    {
                        width = (int)ef.Width;
                    }
                    // The width here is provisional; the second loop replaces it.
                    Rectangle rectangle = new Rectangle(2, top, width, (int)ef.Height);
                    top += (int)ef.Height;
                    this.ItemRectangles.Add(rectangle);
                    this.ItemIndexes.Add(item.Handle.ToString(), this.ItemRectangles.IndexOf(rectangle).ToString());
                }
            }
            width += 20;
            for (int i = 0; i < this.ItemRectangles.Count; i++)
            {
                Rectangle rectangle2 = (Rectangle)this.ItemRectangles[i];
                Rectangle rectangle3 = new Rectangle(rectangle2.Left, rectangle2.Top, width, rectangle2.Height);
                this.ItemRectangles[i] = rectangle3;
            }
            this.MenuForm.Height = top + 2;
            this.MenuForm.Width = width + 4;
            // FitToScreen needs the final height, so it runs after the size is set.
            this.FitToScreen();
            this.LayoutDone = true;
        }

        private NameValueCollection ItemIndexes
        {
            get
            {
                return this.itemIndexes;
            }
        }

        /// <summary>
        /// Returns an empty rectangle before any layout, and otherwise the first index stored for
        /// the item's handle.
        /// </summary>
        private Rectangle GetItemRectangle(MenuItem item)
        {
            if (this.ItemRectangles.Count == 0)
            {
                return new Rectangle();
            }
            string[] values = this.ItemIndexes.GetValues(item.Handle.ToString());
            return (Rectangle)this.ItemRectangles[Convert.ToInt32(values[0])];
        }

        /// <summary>
        /// Relies on the ItemIndexes keys being in rectangle order; returns null when there is no
        /// layout or no matching item.
        /// </summary>
        private MenuItem GetItemAt(int index)
        {
            if (this.ItemRectangles.Count == 0)
            {
                return null;
            }
            string key = this.ItemIndexes.GetKey(index);
            foreach (MenuItem item in this.MenuItems)
            {
                if (item.Handle.ToString() == key)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Adjusts only vertically: when the bottom passes the screen height, the form moves up by
        /// its own height, clamped at 0. A top of 900 and a height of 300 on a 1080-high screen
        /// give a top of 600.
        /// </summary>
        private void FitToScreen()
        {
            Screen s = UIManager.GetMainFormScreen();
            int height = s.Bounds.Height;
            if (this.MenuForm.Bottom > height)
            {
                int top = this.MenuForm.Top - this.MenuForm.Height;
                if (top < 0)
                {
                    top = 0;
                }
                this.MenuForm.Top = top;
            }
        }

        private bool LayoutDone
        {
            get
            {
                return this.layoutDone;
            }
            set
            {
                this.layoutDone = value;
            }
        }

        

        /// <summary>
        /// Metoda zjištuje, jestli je položka menu nebo nějaké z parent menu je aktivní -> tzn. myš je nad ním
        /// </summary>
        public bool ThisOrParentContextMenuIsActive()
        {
            // Walks the parents recursively, so the result is true if any level from here up to
            // the root is active.
            if (MenuIsActive == true) return true;

            if (ParentContextMenu == null)
                return false;

            if (ParentContextMenu.ThisOrParentContextMenuIsActive() == true) return true;

            return false;
        }

        /// <summary>
        /// Metoda zjištuje, jestli je nějaké z child menu aktivní -> tzn. myš je nad ním
        /// </summary>
        public bool ChildContextMenuIsActive()
        {
            // Walks the children recursively; this level's own MenuIsActive is not checked.
            if (ChildContextMenu == null)
                return false;

            if (ChildContextMenu.MenuIsActive == true) return true;

            if (ChildContextMenu.ChildContextMenuIsActive() == true) return true;

            return false;
        }



        public bool MenuIsActive
        {
            get
            {
                return this.menuIsActive;
            }
            set
            {
                this.menuIsActive = value;
            }
        }

        private System.Windows.Forms.Form OwnerForm
        {
            get
            {
                return this.ownerForm;
            }
            set
            {
                this.ownerForm = value;
            }
        }

        public ContextMenu ContextMenu
        {
            get
            {
                return this.contextMenu;
            }
            set
            {
                this.contextMenu = value;
            }
        }

        private AdvancedMainMenu MainMenu
        {
            get
            {
                return this.mainMenu;
            }
            set
            {
                this.mainMenu = value;
            }
        }

        private SizeF MeasureItem(Graphics g, MenuItem item)
        {
            return MenuItemDrawing.MeasureItem(g, item, this.MenuSetting);
        }

        public bool Visible
        {
            get
            {
                return this.visible;
            }
        }

        private void SetVisible(bool value)
        {
            this.visible = value;
        }

        /// <summary>
        /// Falls back to MenuSetting.Instance when no main menu is set.
        /// </summary>
        public MenuSetting MenuSetting
        {
            get
            {
                if (this.MainMenu != null)
                {
                    return this.MainMenu.MenuSetting;
                }
                else
                {
                    return MenuSetting.Instance;
                }
            }
        }

        /// <summary>
        /// Borderless popup kept out of the taskbar, placed manually and double-buffered; it starts
        /// at zero size until CalculateLayout sets it.
        /// </summary>
        private class PopupForm : Form
        {
            private int widthMainMenuItem;
            private MenuSetting menuSetting;

            public PopupForm()
            {
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.Opaque, false);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                base.FormBorderStyle = FormBorderStyle.None;
                base.ShowInTaskbar = false;
                base.StartPosition = FormStartPosition.Manual;
                this.Width = 0;
                this.Height = 0;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // base.OnPaint raises Paint, where the menu items are drawn, so the one-pixel
                // border in BorderColor goes on top of them.
                base.OnPaint(e);
                using (Pen p = new Pen(this.MenuSetting.BorderColor))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                }
            }

            public int WidthMainMenuItem
            {
                get
                {
                    return this.widthMainMenuItem;
                }
                set
                {
                    this.widthMainMenuItem = value;
                }
            }

            /// <summary>
            /// Falls back to MenuSetting.Instance when none is assigned.
            /// </summary>
            public MenuSetting MenuSetting
            {
                get
                {
                    if (this.menuSetting == null)
                    {
                        return MenuSetting.Instance;
                    }
                    return this.menuSetting;
                }
                set
                {
                    this.menuSetting = value;
                }
            }
        }
    }
}
