/*
 * A popup picker for database items, shown as a searchable list box, or as a project tree when the
 * items are project brands. Fill docks one of the two views in the panel, stores the full item
 * list and the current selection, and fills that view. Typing in the search box filters the stored
 * list, sorts the matches by where the text first occurs, and refills the list box. A user
 * selection raises SelectionChanged, and the IsFillingList and IsClearingTextBox flags mute the
 * handlers while the code itself changes the views. The close button, Escape, Return, or focus
 * leaving all three inner controls hides the parent form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.ProjectBrowser;

namespace Priteza.MiroTo.BasketBrowser
{
  #region Internal class

  /// <summary>
  /// Lets the list box show an item's Name through ToString while keeping the item itself for the
  /// selection handler.
  /// </summary>
  internal class WrapperDBCommonProperties
  {
    #region Public properties

    public WrapperDBCommonProperties(IDBCommonProperties listItem)
    {
      DBCommonProperties = listItem;
    }

    public IDBCommonProperties DBCommonProperties { get; private set; }

    #endregion

    #region Public queries

    public override string ToString()
    {
      return DBCommonProperties.Name;
    }

    #endregion
  }

  /// <summary>
  /// Raises its own LostFocus event, which hides the inherited Control.LostFocus. Handlers added
  /// through a SearchtextBox-typed reference hear this event.
  /// </summary>
  internal class SearchtextBox : TextBox
  {
    #region Events

    public event EventHandler LostFocus;

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
      if (LostFocus != null)
      {
        LostFocus(this, e);
      }
    }

    #endregion
  }

  /// <summary>
  /// List box that draws items with empty text as separator lines. It also has a SelectionColor
  /// used by the owner-draw handler, and its own LostFocus event that hides the inherited one.
  /// </summary>
  internal class ListBoxDBItems : ListBox
  {
    private Color m_selectionColor;

    #region Constructor

    #endregion

    #region Overrides

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // Index is -1 when an empty list is painted, so there is nothing to draw.
      if (e.Index < 0)
      {
        return;
      }

      // Items with text go to the base method, which raises DrawItem (handled by
      // OnListBrands_DrawItem). An item with null or empty text gets a line across its middle
      // instead: bounds Y=40 and Height=20 draw the line at y=50.
      if (Items.Count > e.Index && !string.IsNullOrEmpty(Items[e.Index]?.ToString()))
      {
        base.OnDrawItem(e);
        return;
      }

      using (var pen = new Pen(ColorSchema.ContextMenuBorder))
      {
        e.Graphics.DrawLine(pen, e.Bounds.Left, e.Bounds.Y + (e.Bounds.Height / 2), e.Bounds.Right, e.Bounds.Y + (e.Bounds.Height / 2));
      }
    }

    #endregion

    #region Custom properties

    public Color SelectionColor
    {
      get => m_selectionColor;
      set
      {
        m_selectionColor = value;
        // Repaints so that selected rows pick up the new colour.
        Invalidate();
      }
    }

    #endregion

    #region Events

    public event EventHandler LostFocus;
    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
      LostFocus?.Invoke(this, e);
    }

    #endregion
  }

  /// <summary>
  /// Orders items by the position where the lowercased search text first occurs in the lowercased
  /// name. With "ab", "Abc" (index 0) sorts before "Cab" (index 1). A name without the text gets -1
  /// and would sort first. List.Sort is not stable, so items with equal positions have no fixed
  /// order.
  /// </summary>
  internal class SearchResultComparer : Comparer<IDBCommonProperties>
  {
    private string SearchText { get; set; }

    public SearchResultComparer(string searchText)
    {
      SearchText = searchText.ToLowerInvariant();
    }

    public override int Compare(IDBCommonProperties p1, IDBCommonProperties p2)
    {
      int idx1 = p1.Name.ToLowerInvariant().IndexOf(SearchText);
      int idx2 = p2.Name.ToLowerInvariant().IndexOf(SearchText);

      if (idx1 > idx2)
      {
        return 1;
      }
      else if (idx1 < idx2)
      {
        return -1;
      }
      return 0;
    }
  }

  #endregion

  /// <summary>
  /// Popup control that presents the Brands, their Series and their Projects
  /// in a searchable <see cref="ListBoxDBItems"/> or a
  /// <see cref="ProjectDBItemsTreeView"/> control.
  /// </summary>
  public class BasketBrandSeriesList : UserControl
  {
    #region Custom events

    public delegate void SelectionChangedDelegate(IDBCommonProperties listItem);
    public event SelectionChangedDelegate SelectionChanged;

    #endregion

    #region Private fields

    private System.ComponentModel.IContainer components = null;
    private ListBoxDBItems m_listBox;
    private SearchtextBox m_searchTextBox;
    private AdvancedButton m_buttonClose;
    private Panel m_panelBrandsList;
    private AdvancedPanel m_searchPanel;
    private ProjectDBItemsTreeView m_projectsTreeView = new ProjectDBItemsTreeView();

    #endregion

    #region Private properties

    /// <summary>
    /// Holds m_listBox or m_projectsTreeView, whichever is docked in m_panelBrandsList, or null
    /// after Hide.
    /// </summary>
    private Control ActiveView { get; set; }

    #endregion

    #region Overrides

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
      // Focus moving into the search box keeps the popup open. Any other loss of focus hides it.
      if (m_searchTextBox.Focused || m_searchTextBox.Focused)
      {
        return;
      }
      Hide();
    }
    /// <summary>
    /// Scrolls the brand list back to its first entry.
    /// </summary>
    internal void ResetScrollBar()
    {
      m_listBox.TopIndex = 0;
    }
    /// <summary>
    /// Focus moving from the search box to the list or the tree keeps the popup open.
    /// </summary>
    private void SearchBoxLostFocus(object sender, EventArgs e)
    {
      if (m_listBox.Focused || m_projectsTreeView.Focused)
      {
        return;
      }
      Hide();
    }
    /// <summary>
    /// Clears the active view first, which also empties both views, the stored list and the
    /// selection, so each showing starts from a fresh Fill. This method hides Control.Hide for
    /// calls made inside this class.
    /// </summary>
    private void Hide()
    {
      ChangeActiveView(null);
      var parentForm = FindForm();
      if (parentForm != null)
      {
        parentForm.Hide();
      }
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Default constructor
    /// </summary>
    public BasketBrandSeriesList()
    {
      InitializeComponent();
      // Away from 96 DPI, the 20-pixel row height is scaled by DpiCompensateHelper. At 96 DPI the
      // designer's 16 is kept.
      if (DeviceDpi != 96)
      {
        m_listBox.ItemHeight = DpiCompensateHelper.CompensateDpi(20);
      }

      m_listBox.SelectionColor = ControlPaint.Light(ColorSchema.ActiveControlColor, 1.1f);

      m_listBox.LostFocus += OnListBrands_LostFocus;
      m_searchTextBox.LostFocus += SearchBoxLostFocus;
      m_projectsTreeView.LostFocus += OnProjectsTreeView_LostFocus;
      m_projectsTreeView.AfterSelect += OnProjectTreeView_AfterSelect;

      // SetDefaults runs again on every skin change, while an active-colour change refreshes only
      // the selection colour.
      SetDefaults();
      ColorSchema.ActiveColorChanged += OnActiveColorChanged;
      Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
    }

    private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
    {
      SetDefaults();
    }

    #endregion

    internal void FocusSearchBox()
    {
      IsClearingTextBox = true;
      m_searchTextBox.Focus();
      IsClearingTextBox = false;
    }

    #region Private queries

    private void SetDefaults()
    {
      //setting the colors when the skin theme changes
      int iconSize = 16;
      m_buttonClose.Icon = Get.SkinManager.GetIconById("Main\\CloseBar.ico", iconSize);

      m_buttonClose.BackColor = ColorSchema.PanelBackgroundColor;
      m_panelBrandsList.BackColor = ColorSchema.PanelBackgroundColor;
      m_listBox.ForeColor = ColorSchema.FontColor;
      m_listBox.BackColor = ColorSchema.PanelBackgroundColor;
      m_listBox.Font = Get.SkinManager.GetDefaultFont(10.0f);

      m_projectsTreeView.BackColor = ColorSchema.PanelBackgroundColor;
      m_projectsTreeView.ForeColor = ColorSchema.FontColor;

      m_searchTextBox.Font = Get.SkinManager.GetDefaultFont(10.0f);
      m_searchPanel.BackColor = ColorSchema.ControlBackColor;
    }

    private void OnActiveColorChanged(object sender, EventArgs e)
    {
      m_listBox.SelectionColor = ControlPaint.Light(ColorSchema.ActiveControlColor, 1.1f);
    }

    /// <summary>
    /// Empties both views and removes the docked view. The stored list is replaced only when
    /// clearListItems is true, so a search can switch views and still keep the items it filters.
    /// </summary>
    private void ClearItems(bool clearListItems)
    {
      m_projectsTreeView.Nodes.Clear();
      m_listBox.Items.Clear();
      m_panelBrandsList.Controls.Clear();
      if (clearListItems)
      {
        ListItems = new List<IDBCommonProperties>();
      }
      SelectedItem = null;
    }

    /// <summary>
    /// Does nothing when the view is unchanged, so the items are not cleared. Otherwise it clears
    /// and docks the new view as the panel's only child. Layout is suspended so the change lays out
    /// once.
    /// </summary>
    private void ChangeActiveView(Control newActiveView, bool fClearAll = true)
    {
      if (ActiveView == null && newActiveView == null)
      {
        return;
      }

      if (newActiveView == ActiveView)
      {
        return;
      }

      SuspendLayout();

      ClearItems(fClearAll);

      if (newActiveView != null)
      {
        newActiveView.Dock = DockStyle.Fill;
        m_panelBrandsList.Controls.Add(newActiveView);
      }

      ActiveView = newActiveView;

      ResumeLayout(true);
    }

    private void ClearTextBox()
    {
      // The flag makes OnTextbox_TextChanged ignore this change, so clearing the box in code does
      // not refill the list.
      IsClearingTextBox = true;
      m_searchTextBox.Text = string.Empty;
      IsClearingTextBox = false;
    }

    #endregion

    #region Public queries

    private bool IsFillingList { get; set; }
    private bool IsClearingTextBox { get; set; }

    private List<IDBCommonProperties> ListItems { get; set; }
    private IDBCommonProperties SelectedItem { get; set; }

    /// <summary>
    /// Parameters for filling the list box and tree view components.
    /// </summary>
    public void Fill(DatabaseTypes type, List<IDBCommonProperties> listItems,
                     IDBCommonProperties selectedItem = null)
    {
      m_listBox.BackColor = ColorSchema.PanelBackgroundColor;
      // The view switch comes before listItems and selectedItem are stored, because the switch
      // clears both.
      ChangeActiveView(m_listBox);
      ListItems = listItems;
      SelectedItem = selectedItem;

      ClearTextBox();

      // For projects, a selectedItem that is not a ProjectDatabaseBrand turns into null through
      // the as-cast.
      if (type == DatabaseTypes.Projects)
      {
        //I'm not optimising for this yet because right now the projects
        //are considered to be a separate database with it's own tree of
        //brand and series.
        FillTreeView(selectedItem as ProjectDatabaseBrand);
      }
      else
      {
        FillListBox(listItems, selectedItem);
      }

      IsClearingTextBox = true;
      m_searchTextBox.Focus();
      IsClearingTextBox = false;
    }
    private void FillListBox(List<IDBCommonProperties> listItems, IDBCommonProperties selectedItem = null)
    {
      // A list whose first item is a project brand goes back to the tree. This is how clearing a
      // search over project items restores the tree.
      if (listItems.Count > 0 && listItems[0] is ProjectDatabaseBrand)
      {
        //In case this is called recursive...
        FillTreeView(selectedItem as ProjectDatabaseBrand);
        return;
      }

      FillListBox_(listItems, selectedItem);
    }
    private void FillTreeView(ProjectDatabaseBrand brand)
    {
      try
      {
        IsFillingList = true;
        ChangeActiveView(m_projectsTreeView);
        // The items returned by the tree become ListItems, the source that the search box filters.
        ListItems = m_projectsTreeView.Fill(brand);
      }
      finally
      {
        // The flag is reset in finally so that selection events still work if filling throws.
        IsFillingList = false;
      }
    }
    private void FillListBox_(List<IDBCommonProperties> listItems, IDBCommonProperties selectedItem = null)
    {
      try
      {
        IsFillingList = true;
        m_listBox.Items.Clear();

        m_listBox.BeginUpdate();
        object itemToSelect = null;
        foreach (IDBCommonProperties itemProperties in listItems)
        {
          WrapperDBCommonProperties wrapper = new WrapperDBCommonProperties(itemProperties);
          m_listBox.Items.Add(wrapper);
          // Matches by ID, not by reference, so a selection held as a different instance is still
          // found. If IDs repeat, the last match wins.
          if (selectedItem != null && itemProperties.ID == selectedItem.ID)
          {
            itemToSelect = wrapper;
          }
        }
        if (itemToSelect != null)
        {
          // This raises SelectedIndexChanged, which is ignored because IsFillingList is still
          // true.
          m_listBox.SelectedItem = itemToSelect;
        }

        m_listBox.EndUpdate();
      }
      finally
      {
        IsFillingList = false;
      }
    }

    #endregion

    /// <summary>
    /// Handles the selection change in the projects tree view and
    /// triggers the <see cref="SelectionChanged"/> event.
    /// </summary>
    public void OnProjectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (IsFillingList)
      {
        return;
      }

      using (new WaitCursor())
      {
        // A node with no project brand raises no event and leaves SelectedItem unchanged.
        var project = m_projectsTreeView.GetProjectBrand(m_projectsTreeView.SelectedNode);
        if (project == null)
        {
          return;
        }

        SelectedItem = project;
        SelectionChanged?.Invoke(project);
      }
    }
    /// <summary>
    /// Triggers the <see cref="SelectionChanged"/> event.
    /// </summary>
    private void OnListBrands_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Skips changes made during a fill, and any change while the tree is the active view.
      if (IsFillingList || ActiveView != m_listBox)
      {
        return;
      }

      using (new WaitCursor())
      {
        var selectedItem = m_listBox.SelectedItem as WrapperDBCommonProperties;
        // SelectedItem is updated only when SelectionChanged has subscribers.
        if (selectedItem != null && SelectionChanged != null)
        {
          SelectedItem = selectedItem.DBCommonProperties;
          SelectionChanged(selectedItem.DBCommonProperties);
        }
      }
    }

    private void OnTextbox_TextChanged(object sender, EventArgs e)
    {
      if (IsClearingTextBox)
      {
        return;
      }

      // An empty box restores the full stored list through FillListBox. That path shows the tree
      // again for project brands.
      if (string.IsNullOrEmpty(m_searchTextBox.Text))
      {
        FillListBox(ListItems, SelectedItem);
        return;
      }

      List<IDBCommonProperties> dbItems = new List<IDBCommonProperties>();
      var searchText = m_searchTextBox.Text.ToLowerInvariant();

      if (ListItems != null && ListItems.Count > 0)
      {
        // Project brand names longer than 20 characters are shortened by FormatBrandName. For
        // other item types the limit is 0, which turns shortening off.
        int MAX_LEN = ListItems[0] is ProjectDatabaseBrand ? 20 : 0;
        foreach (var item in ListItems)
        {
          // Case-insensitive substring match. Null items are skipped.
          if (item != null && item.Name.ToLowerInvariant().Contains(searchText))
          {
            if (MAX_LEN > 0 && item.Name.Length > MAX_LEN)
            {
              dbItems.Add(FormatBrandName(searchText, MAX_LEN, (ProjectDatabaseBrand)item));
            }
            else
            {
              dbItems.Add(item);
            }
          }
        }
      }

      dbItems.Sort(new SearchResultComparer(m_searchTextBox.Text));

      // Results always show in the list box. Passing false keeps ListItems, so clearing the search
      // can restore them.
      if (ActiveView != m_listBox)
      {
        ChangeActiveView(m_listBox, false);
      }
      FillListBox_(dbItems, SelectedItem);
      return;
    }

    /// <summary>
    /// Shortens a backslash-separated name by walking from the last segment leftwards. A segment
    /// containing the search text is always kept. Otherwise, once adding a segment would push the
    /// text past MAX_LEN, that segment and each further non-matching one become "...\". With
    /// "Alpha\Beta\Gamma\Delta", search "beta" and limit 20, the result is "...\Beta\Gamma\Delta",
    /// since adding Alpha's 5 characters to 16 gives 21. The result is a new brand that keeps the
    /// original FolderPath.
    /// </summary>
    private ProjectDatabaseBrand FormatBrandName(string SearchText, int MAX_LEN, ProjectDatabaseBrand brand)
    {
      if (brand == null)
      {
        return null;
      }

      string[] parts = brand.Name.Split(new char[] { '\\' });
      // A name with no backslash is returned unchanged.
      if (parts.Length < 2)
      {
        return brand;
      }

      string abbreviate = parts[parts.Length - 1];
      bool cutOff = false;
      for (int index = parts.Length - 2; index >= 0; index--)
      {
        if (parts[index].ToLowerInvariant().Contains(SearchText))
        {
          cutOff = false;
        }
        else if (cutOff || (parts[index].Length + abbreviate.Length) > MAX_LEN)
        {
          cutOff = true;
        }

        abbreviate = (cutOff ? "...\\" : parts[index] + "\\") + abbreviate;
      }
      return new ProjectDatabaseBrand(abbreviate, abbreviate, brand.FolderPath);
    }

    private void OnListBrands_LostFocus(object sender, System.EventArgs e)
    {
      // Focus moving to the search box keeps the popup open. The loss is also ignored when the
      // list is not the docked view.
      if (m_searchTextBox.Focused || ActiveView != m_listBox)
      {
        return;
      }

      Hide();
    }

    private void OnProjectsTreeView_LostFocus(object sender, System.EventArgs e)
    {
      if (m_searchTextBox.Focused || ActiveView != m_projectsTreeView)
      {
        return;
      }

      Hide();
    }

    #region UI handlers
    private void OnButton_Click(object sender, System.EventArgs e)
    {
      Hide();
    }

    /// <summary>
    /// In the search box, Down moves focus to the list and selects its first row, which raises
    /// SelectionChanged. Escape and Return hide the popup.
    /// </summary>
    private void OnListBrands_Control_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Down)
      {
        if (m_listBox.Items.Count > 0)
        {
          m_listBox.Focus();
          m_listBox.SelectedIndex = 0;
        }
      }
      else if (e.KeyCode == Keys.Escape)
      {
        Hide();
      }
      else if (e.KeyCode == Keys.Return)
      {
        Hide();
      }
    }

    private void OnListBrands_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        Hide();
      }
      else if (e.KeyCode == Keys.Return)
      {
        Hide();
      }
    }

    /// <summary>
    /// Fills the row background with SelectionColor when the row is selected, otherwise with the
    /// item's back colour, then draws the text in the skin font colour. The text comes from
    /// m_listBox, not from sender.
    /// </summary>
    private void OnListBrands_DrawItem(object sender, DrawItemEventArgs e)
    {
      // By using Sender, one method could handle multiple ListBoxes
      // as long as they all have the same backcolor.
      ListBoxDBItems list = (ListBoxDBItems)sender;

      var g = e.Graphics;
      // Background of the item
      Brush equalColorBrush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
          new SolidBrush(list?.SelectionColor ?? Color.Blue) : new SolidBrush(e.BackColor);

      g.FillRectangle(equalColorBrush, e.Bounds);
      // Cleanup
      equalColorBrush.Dispose();

      // Index is -1 for an empty list, so only the background is painted.
      if (e.Index != -1)
      {
        using (var format = new StringFormat(StringFormatFlags.LineLimit))
        using (var textColor = new SolidBrush(ColorSchema.FontColor))
        {
          e.Graphics.DrawString(m_listBox.Items[e.Index].ToString(), e.Font, textColor,
                                e.Bounds, format);
        }
      }
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// The search box sits in a bordered panel above the panel that hosts the active view. The list
    /// is OwnerDrawFixed, so every row goes through OnDrawItem and the DrawItem handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_buttonClose = new AdvancedButton();
      this.m_searchTextBox = new SearchtextBox();
      this.m_listBox = new ListBoxDBItems();
      this.m_panelBrandsList = new System.Windows.Forms.Panel();
      this.m_searchPanel = new AdvancedPanel();
      this.m_panelBrandsList.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_buttonClose
      // 
      this.m_buttonClose.AdvancedMode = false;
      this.m_buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.m_buttonClose.AutoCheck = false;
      this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonClose.BorderStyleLeft = BorderStyles.None;
      this.m_buttonClose.BorderStyleRight = BorderStyles.None;
      this.m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonClose.Checked = false;
      this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonClose.Description = "";
      this.m_buttonClose.DisabledIcon = null;
      this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_buttonClose.Icon = null;
      this.m_buttonClose.IconMouseDown = null;
      this.m_buttonClose.IconMouseOver = null;
      this.m_buttonClose.IgnoreSkin = false;
      this.m_buttonClose.Location = new System.Drawing.Point(327, 1);
      this.m_buttonClose.Name = "m_buttonClose";
      this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonClose.ShowDialogIndicator = false;
      this.m_buttonClose.ShowSettingsIndicator = false;
      this.m_buttonClose.Size = new System.Drawing.Size(24, 24);
      this.m_buttonClose.Style = ButtonStyles.Flat;
      this.m_buttonClose.TabIndex = 0;
      this.m_buttonClose.TextAntiAlias = false;
      this.m_buttonClose.TextOffset = 0;
      this.m_buttonClose.UseVisualStyleBackColor = false;
      this.m_buttonClose.Click += new System.EventHandler(this.OnButton_Click);
      // 
      // m_searchPanel
      // 
      this.m_searchPanel.Controls.Add(this.m_searchTextBox);
      this.m_searchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_searchPanel.IgnoreSkin = true;
      this.m_searchPanel.Location = new System.Drawing.Point(8, 28);
      this.m_searchPanel.Name = "m_searchPanel";
      this.m_searchPanel.Size = new System.Drawing.Size(339, 23);
      this.m_searchPanel.TabIndex = 6;
      this.m_searchPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      // 
      // m_searchTextBox
      // 
      this.m_searchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular);
      this.m_searchTextBox.Location = new System.Drawing.Point(2, 2);
      this.m_searchTextBox.Name = "m_textBoxSearch";
      this.m_searchTextBox.AutoSize = false;
      this.m_searchTextBox.Size = new System.Drawing.Size(335, 22);
      this.m_searchTextBox.TabIndex = 1;
      this.m_searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_searchTextBox.TextChanged += new System.EventHandler(this.OnTextbox_TextChanged);
      this.m_searchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListBrands_Control_KeyDown);
      // 
      // m_listBox
      // 
      this.m_listBox.AutoSize = true;
      this.m_listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_listBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_listBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.m_listBox.FormattingEnabled = true;
      this.m_listBox.ItemHeight = 16;
      this.m_listBox.ForeColor = System.Drawing.Color.Black;
      this.m_listBox.Location = new System.Drawing.Point(0, 0);
      this.m_listBox.Name = "m_listBox";
      this.m_listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_listBox.Size = new System.Drawing.Size(335, 738);
      this.m_listBox.TabIndex = 0;
      this.m_listBox.SelectionColor = System.Drawing.Color.Black;
      this.m_listBox.SelectedIndexChanged += new System.EventHandler(this.OnListBrands_SelectedIndexChanged);
      this.m_listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListBrands_KeyDown);
      this.m_listBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnListBrands_DrawItem);
      // 
      // m_panelBrandsList
      // 
      this.m_panelBrandsList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_panelBrandsList.Controls.Add(this.m_listBox);
      this.m_panelBrandsList.Location = new System.Drawing.Point(10, 54);
      this.m_panelBrandsList.Name = "m_panelBrandsList";
      this.m_panelBrandsList.Size = new System.Drawing.Size(335, 738);
      this.m_panelBrandsList.TabIndex = 5;
      // 
      // BasketBrandSeriesList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.m_buttonClose);
      this.Controls.Add(this.m_searchPanel);
      this.Controls.Add(this.m_panelBrandsList);
      this.Name = "BasketBrandSeriesList";
      this.Size = new System.Drawing.Size(356, 802);
      this.m_panelBrandsList.ResumeLayout(false);
      this.m_searchPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
