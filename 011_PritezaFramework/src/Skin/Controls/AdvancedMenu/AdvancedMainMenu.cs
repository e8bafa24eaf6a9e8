/*
 * Draws a horizontal bar of top-level menu entries and opens the drop-down that belongs to the
 * entry under the mouse. Entries are kept in an ArrayList, with a second ArrayList of bounding
 * rectangles at the same indices. OnPaint rebuilds the rectangles whenever flag_calculate_width is
 * false, then draws each entry from them. Mouse moves hit-test those rectangles to set the
 * highlighted index. A click toggles ShowContextMainMenu, which decides whether
 * CreateInternalContextMenu shows or closes the highlighted entry's ContextMainMenu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
  public class AdvancedMainMenu : System.Windows.Forms.UserControl
	{
    /// <SUMMARY> 
    /// Required designer variable.
    /// </SUMMARY>
    private System.ComponentModel.Container components = null;

    // Declaration props and attributes
    private ArrayList					listMenuItemControl = new ArrayList();
    /// <summary>
    /// Position of the highlighted entry in both lists; -1 means none. Hovering sets it, and
    /// leaving clears it only while no drop-down is shown.
    /// </summary>
    private int               _IndexItem = -1;
    /// <summary>
    /// One Rectangle per entry, in the same order as listMenuItemControl. CalculateWidth fills it
    /// during paint, and removing entries clears it.
    /// </summary>
    private ArrayList         _BoundsItems = new ArrayList();
    /// <summary>
    /// Entry and rectangle last hit by the mouse. PerformGestureItems compares each hit with
    /// m_Rectangle, so moving inside the same entry does nothing.
    /// </summary>
    private MenuItemControl		m_MenuItemControl;
    private Rectangle         m_Rectangle;
    /// <summary>
    /// False means BoundsItems and Width are stale, and OnPaint recalculates them before drawing.
    /// </summary>
    private bool              flag_calculate_width;
    /// <summary>
    /// True between MouseEnter and MouseLeave. ForceDisable uses it to keep the highlight while the
    /// pointer is still over the bar.
    /// </summary>
    private bool              flag_mouse_in = false;
    /// <summary>
    /// Each click flips this. While it is true, hovering another entry opens that entry's drop-down
    /// at once.
    /// </summary>
    private bool              _ShowContextMainMenu = false;

    /// <summary>
    /// Popup carries a single MenuItem and PopupEx the whole ContextMenu about to open.
    /// PerformPopupEx is raised just before a drop-down is shown.
    /// </summary>
    public delegate void PopupHandler(MenuItem menuItem);
    public delegate void PopupExHandler(ContextMenu cmenu);
    public event PopupHandler Popup;
    public event PopupExHandler PopupEx;

    /// <summary>
    /// Raises Popup only when a handler is attached; with none the call does nothing.
    /// </summary>
    public void PerformPopup(MenuItem menuItem)
    {
      if (this.Popup != null)
        this.Popup(menuItem);
    }

    public void PerformPopupEx(ContextMenu cmenu)
    {
      if (this.PopupEx != null)
        this.PopupEx(cmenu);
    }

    public AdvancedMainMenu()
    {
      // Double buffering, with all painting done in OnPaint, keeps the bar from flickering when
      // each hover change invalidates it.
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.Opaque, false);
      // SupportsTransparentBackColor must be on before BackColor is set to Transparent below,
      // because WinForms rejects a transparent back color otherwise.
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

      this.BackColor = System.Drawing.Color.Transparent;

      this.InitializeComponent();
    }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
        {
          if (components != null) 
            {
              components.Dispose();
            }
        }
      base.Dispose( disposing );
    }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "AdvancedMainMenu";
			this.Size = new System.Drawing.Size(488, 24);
		}

		#endregion

    /// <summary>
    /// Returns the live list, so the add and remove methods change the same instance that the paint
    /// code reads.
    /// </summary>
    private ArrayList MenuItemControl
    {
      get { return this.listMenuItemControl; }
    }

    public void AddMenuItem(string nameMenu, ContextMenu cMenu)
    {
      // The new entry gets this bar as its owner. Only the width flag is reset; the rectangles are
      // rebuilt on the next paint, and this method does not request one.
      MenuItemControl item = new MenuItemControl(nameMenu, cMenu, this);

      this.MenuItemControl.Add(item);
      this.flag_calculate_width = false;
    }

    public void RemoveMenuItem(string nameMenu)
    {
      // Removes only the first entry whose Text matches. The break right after Remove is needed,
      // because continuing a foreach over an ArrayList after changing it throws
      // InvalidOperationException.
      foreach (MenuItemControl mic in this.MenuItemControl)
        if (mic.Text == nameMenu)
        {
          this.MenuItemControl.Remove(mic);
          this.BoundsItems.Clear();
          this.flag_calculate_width = false;
          this.Invalidate();
          break;
        }
    }

    public void RemoveAllItems()
    {
      // Clears the cached bounds and the width flag, so the next paint rebuilds them.
      this.MenuItemControl.Clear();
      this.BoundsItems.Clear();
      this.flag_calculate_width = false;
      this.Invalidate();
    }

    /// <summary>
    /// Passes the icon and the menu item straight to MenuItemDrawing.AddIcon; this control keeps no
    /// copy.
    /// </summary>
    public void AddIconForItem(Icon icon, MenuItem mi)
    {
      MenuItemDrawing.AddIcon(mi, icon);
    }
    
    /// <summary>
    /// Shows mic's drop-down at origin only when an entry is highlighted and ShowContextMainMenu is
    /// true. Otherwise it closes the drop-down remembered in m_ContextMainMenu, if there is one.
    /// </summary>
    private void CreateInternalContextMenu(MenuItemControl mic, System.Drawing.Point origin)
    {
      if (this.IndexItem != -1 && this.ShowContextMainMenu)
        {
          ContextMainMenu tmpContextMenu = mic.ContextMainMenu;

          // A remembered drop-down that belongs to another entry is closed here only when it is
          // not visible.
          if (this.m_ContextMainMenu != null && this.m_ContextMainMenu != tmpContextMenu && !this.m_ContextMainMenu.Visible)
            this.m_ContextMainMenu.CloseMenu();
                    
          this.m_ContextMainMenu = tmpContextMenu;

          // Showing is skipped when this drop-down is already visible, so hovering the same entry
          // again neither reopens it nor raises PopupEx again.
          if (!tmpContextMenu.Visible)
            {
              this.PerformPopupEx(this.m_ContextMainMenu.ContextMenu);
              // The drop-down width is the entry's width minus 2: an entry 55 pixels wide gives
              // 53.
              tmpContextMenu.Show(this, origin, ((Rectangle)this._BoundsItems[this._IndexItem]).Width-2);
            }          
        }
      else if (this.m_ContextMainMenu != null)
        this.m_ContextMainMenu.CloseMenu();
    }

    private ContextMainMenu m_ContextMainMenu
    {
      get { return this._ContextMainMenu; }
      set { this._ContextMainMenu = value; }
    }

    private ContextMainMenu _ContextMainMenu = null;

    protected override void OnPaint(PaintEventArgs e)
    {
      // Bounds must exist before DrawMenuItemControl indexes BoundsItems by entry position.
      // Recalculating also resizes the control.
      if (!this.flag_calculate_width)
        this.CalculateWidth(e.Graphics);
      
      base.OnPaint(e);
      this.DrawMenuItemControl(e.Graphics);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove (e);
      this.PerformGestureItems(new System.Drawing.Point(e.X, e.Y));
    }

    /// <summary>
    /// Walks the rectangles, using k as the matching index into the entry list. A hit on the
    /// remembered rectangle is ignored unless no entry is remembered yet. A hit on a new rectangle
    /// closes the previous entry's drop-down, records the entry, rectangle and index, and opens the
    /// new drop-down at the bottom-left corner. Example: with rectangles (0,0,40,24) and
    /// (40,0,55,24), the point (50,10) hits k = 1, so the origin is (40,24).
    /// </summary>
    private void PerformGestureItems(System.Drawing.Point point)
    {
      int k = 0;

      foreach (Rectangle r in this.BoundsItems)
        {
          if (r.Contains(point.X, point.Y))
            if (r != this.m_Rectangle || this.m_MenuItemControl == null)
              {
                MenuItemControl mic = (MenuItemControl)this.MenuItemControl[k];

                if (this.m_MenuItemControl != null && this.m_MenuItemControl != mic)
                  this.m_MenuItemControl.ContextMainMenu.CloseMenu();

                m_MenuItemControl = mic;
                this.m_Rectangle = r;
                this._IndexItem = k;              
                CreateInternalContextMenu(this.m_MenuItemControl, new System.Drawing.Point(this.m_Rectangle.Left, this.m_Rectangle.Bottom));
                this.Invalidate();
              }
          
          k++;
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave (e);
      this.flag_mouse_in = false;
      // Resetting the remembered rectangle makes re-entering the same entry count as a new hit in
      // PerformGestureItems.
      this.m_Rectangle = new Rectangle();

      // While a drop-down is shown, the highlight stays on its entry after the pointer leaves.
      if (!this.ShowContextMainMenu)
        this._IndexItem = -1;

      this.Invalidate();
    }

    /// <summary>
    /// With flag true and the pointer outside, both the highlight and the open state are cleared.
    /// With flag false, only the open state is cleared. With flag true and the pointer inside,
    /// nothing changes except a repaint.
    /// </summary>
    internal void ForceDisable(bool flag)
    {
      if (!this.flag_mouse_in && flag)
        {
          this._IndexItem = -1;
          _ShowContextMainMenu = false;
        }
      else if (!flag)
        _ShowContextMainMenu = false;

      this.Invalidate();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter (e);
      this.flag_mouse_in = true;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick (e);

      // Each click flips between open and closed for the entry last hovered. Before any hover,
      // IndexItem is -1, so CreateInternalContextMenu skips its showing branch.
      this.ShowContextMainMenu = !this.ShowContextMainMenu;
      this.CreateInternalContextMenu(this.m_MenuItemControl, new System.Drawing.Point(this.m_Rectangle.Left, this.m_Rectangle.Bottom));
      this.Invalidate();
    }

    protected override void OnDoubleClick(EventArgs e)
    {
      // Clears the open state and repaints. base.OnDoubleClick is not called, so this override
      // raises no DoubleClick handlers.
      this.ShowContextMainMenu = false;
      this.Invalidate();
    }

    /// <summary>
    /// Draws each entry with the rectangle at the same index. Only the highlighted entry gets
    /// DrawItemState.Selected, and its second Draw argument is true only while ShowContextMainMenu
    /// is set.
    /// </summary>
    private void DrawMenuItemControl(Graphics g)
    {
      int i = 0;

      foreach (MenuItemControl mic in this.MenuItemControl)
        {
          DrawItemEventArgs e;
          Rectangle r = (Rectangle)this.BoundsItems[i];

          if (this._IndexItem == i)
            {
              e = new DrawItemEventArgs(g, this.Font, r, 0, DrawItemState.Selected);

              if (this.ShowContextMainMenu)
                mic.Draw(e, true, this.MenuSetting);
              else
                mic.Draw(e, false, this.MenuSetting);
            }
          else
            {
              e = new DrawItemEventArgs(g, this.Font, r, 0, DrawItemState.None);
              mic.Draw(e, false, this.MenuSetting);
            }

          i++;
        }
    }
		
		public int IndexItem
		{
      get { return this._IndexItem; }
      set { this._IndexItem = value; }
    }

    /// <summary>
    /// Lays entries left to right from x = 0. Each is as wide as its measured size truncated to
    /// whole pixels and as tall as the control, and Width becomes the total plus 4. Example:
    /// measured widths 40.7 and 55.2 give rectangles at x 0 with width 40 and at x 40 with width
    /// 55, so Width is 99.
    /// </summary>
    private void CalculateWidth(Graphics g)
    {
      int position = 0;
      this.BoundsItems.Clear();

      foreach (MenuItemControl mic in this.MenuItemControl)
      {
        System.Drawing.SizeF size = mic.GetMeasureItem(g, this.MenuSetting);
        Rectangle tmp_rectangle = new Rectangle(position, 0, (int)size.Width,
                                                this.Height);

        position += (int)size.Width;
        this.BoundsItems.Add(tmp_rectangle);
      }

      this.Width = position+4;
      this.flag_calculate_width = true;
    }

    public ArrayList BoundsItems
    {
      get {return this._BoundsItems;}
    }

    public bool ShowContextMainMenu
    {
      get { return this._ShowContextMainMenu; }
      set { _ShowContextMainMenu = value; }
    }

    /// <summary>
    /// Always returns the shared MenuSetting.Instance and ignores assignments, so every bar uses
    /// the same setting object.
    /// </summary>
    public MenuSetting MenuSetting
    {
      get {return MenuSetting.Instance;}
      set {/*Do nothing*/}
    }
	}
}
