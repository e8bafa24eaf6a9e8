/*
 * A WPF window lets the user filter tiles through a tree with four branches: Brands, Series,
 * Formats and Colors. The tree is built from all tiles of each favorite's series, plus the series
 * of one chosen tile. BuildTreeView must run before UpdateTree, FilterTile or the Select methods,
 * because it sets the tile type and the chosen tile and fills the branches. Each check change
 * calls FilterTile, which rebuilds FilteredTiles, hides options that match nothing and raises
 * FilterChanged. The favorites' tile list is cached in a static field shared by all instances and
 * is dropped whenever the favorites save a tile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;
using WPFControls.Utils;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
  /// <summary>
  /// Interaktionslogik für TileSeriasTreeViewControl.xaml
  /// </summary>
  public partial class TileSeriasTreeViewControl : Window
  {
    #region Class members

    /// <summary>
    /// These are the roots bound by UpdateTree. The four header items below are reused across
    /// BuildTreeView calls, and only their children are cleared.
    /// </summary>
    private ObservableCollection<TileSeriasTreeViewItem> m_MasterElements = new ObservableCollection<TileSeriasTreeViewItem>();
    private TileSeriasTreeViewItem m_BrandTreeViewItem = new TileSeriasTreeViewItem("Brands", true);
    private TileSeriasTreeViewItem m_SeriesTreeViewItem = new TileSeriasTreeViewItem("Series", true);
    private TileSeriasTreeViewItem m_FormatTreeViewItem = new TileSeriasTreeViewItem("Formats", true);
    private TileSeriasTreeViewItem m_ColorTreeViewItem = new TileSeriasTreeViewItem("Colors", true);
    private ConfiguratorColumns m_TileType;
    private Tile m_Tile;
    /// <summary>
    /// This static cache is filled by GetFavoriteTiles and set to null by Favorites_SaveTile, so
    /// the next read queries the database again.
    /// </summary>
    private static TileCollection m_FavoriteTiles;
    public List<Tile> FilteredTiles { get; private set; } = new List<Tile>();

    #endregion

    #region Constructor

    public TileSeriasTreeViewControl()
    {
      InitializeComponent();

      Get.TileSelector.Favorites.SaveTile += Favorites_SaveTile;
    }

    private void Favorites_SaveTile(object sender, EventArgs e)
    {
      m_FavoriteTiles = null;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Replaces the English header names from the field initializers with localized strings.
    /// </summary>
    public void InitStringResources()
    {
      m_BrandTreeViewItem.Name = ControlsStrings.BRANDS;
      m_SeriesTreeViewItem.Name = ControlsStrings.SERIES;
      m_FormatTreeViewItem.Name = ControlsStrings.FORMATS;
      m_ColorTreeViewItem.Name = FrameworkStrings.COLORS;
    }

    public void BuildTreeView(ConfiguratorColumns configuratorColumnType, uint tileID)
    {
      m_MasterElements.Clear();
      m_BrandTreeViewItem.ChildrenElements.Clear();
      m_SeriesTreeViewItem.ChildrenElements.Clear();
      m_FormatTreeViewItem.ChildrenElements.Clear();
      m_ColorTreeViewItem.ChildrenElements.Clear();

      m_TileType = configuratorColumnType;

      // The tile is looked up in the database first and then among the favorites by TileID. If
      // neither has it, m_Tile stays null and GetTiles returns the favorites alone.
      m_Tile = Get.TileDBManager.GetTileByID(tileID);
      if (m_Tile == null)
      {
        foreach (Tile tile in Get.TileSelector.Favorites.Tiles)
        {
          if (tile.TileID == tileID)
          {
            m_Tile = tile;
            break;
          }
        }
      }

      // Children are deduplicated by Name, so when several objects share a name only the first
      // one's Tag is kept. Brand and Series are read without null checks, while tiles without a
      // color simply add nothing to Colors.
      foreach (var tile in GetTiles())
      {
        if (!IsDestinationCompatible(configuratorColumnType, tile))
        {
          continue;
        }

        // Tiles without a format are skipped here and in FilterTile alike, so no option is listed
        // that only such tiles would supply.
        if(tile.Format == null)
        {
          continue;
        }

        if (!m_BrandTreeViewItem.AlreadyAssignedChild(tile.Brand.Name))
        {
          m_BrandTreeViewItem.AddChild(new TileSeriasTreeViewItem(tile.Brand.Name) { Tag = tile.Brand });
        }

        if (!m_SeriesTreeViewItem.AlreadyAssignedChild(tile.Series.Name))
        {
          m_SeriesTreeViewItem.AddChild(new TileSeriasTreeViewItem(tile.Series.Name) { Tag = tile.Series });
        }
        if (tile.Format != null && !m_FormatTreeViewItem.AlreadyAssignedChild(tile.Format.Name))
        {
          m_FormatTreeViewItem.AddChild(new TileSeriasTreeViewItem(tile.Format.Name) { Tag = tile.Format });
        }
        if (tile.TileColor != null && !m_ColorTreeViewItem.AlreadyAssignedChild(tile.TileColor.Name))
        {
          m_ColorTreeViewItem.AddChild(new TileSeriasTreeViewItem(tile.TileColor.Name) { Tag = tile.TileColor });
        }
      }

      // Each sort assigns a new ChildrenElements collection to its header. Formats are ordered by
      // width and then height rather than by name.
      m_BrandTreeViewItem.OrderChildrenByName();
      m_SeriesTreeViewItem.OrderChildrenByName();
      m_FormatTreeViewItem.OrderChildrenByWidthHeight();
      m_ColorTreeViewItem.OrderChildrenByName();

      m_MasterElements.Add(m_BrandTreeViewItem);
      m_MasterElements.Add(m_SeriesTreeViewItem);
      m_MasterElements.Add(m_FormatTreeViewItem);
      m_MasterElements.Add(m_ColorTreeViewItem);
    }

    private TileCollection GetTiles()
    {
      TileCollection favorites = GetFavoriteTiles();

      if (m_Tile != null)
      {
        // When the chosen tile is not among the favorites, the tiles of its brand and series are
        // queried and the favorites are appended after them without duplicates. This builds a new
        // collection instead of changing the cache.
        if (!favorites.Contains(m_Tile))
        {
          TileCollection tilesMatchingDeterminedSeries = Get.TileDBManager.GetTiles(
            m_Tile.Brand, m_Tile.Series, null, null, null, default(double?), null, null, null,
            TileRange.All, DateTime.Now.AddYears(-20), null, false, null,
            default(TileFilterQualityTypes), default(Tile.MaterialTemplateTypes), null, 20000);
          tilesMatchingDeterminedSeries.AddRangeUnique(favorites);
          favorites = tilesMatchingDeterminedSeries;
        }
        // Moving the chosen tile to index 0 makes it first for both BuildTreeView and FilterTile.
        // When it was already among the favorites, this reorders the static cache itself.
        if (favorites.Contains(m_Tile))
        {
          favorites.Remove(m_Tile);
        }
        favorites.Insert(0, m_Tile);
      }
      return favorites;
    }

    /// <summary>
    /// Collects each favorite's series once, in first-seen order, and queries all tiles of each
    /// series. It sorts them by series and order number and merges them without duplicates, and the
    /// result is kept until Favorites_SaveTile clears it.
    /// </summary>
    private TileCollection GetFavoriteTiles()
    {
      if (m_FavoriteTiles != null)
      {
        return m_FavoriteTiles;
      }
      var series = new List<Series>();
      foreach (var favorite in Get.TileSelector.Favorites.Tiles)
      {
        if (!series.Contains(favorite.Series))
        {
          series.Add(favorite.Series);
        }
      }

      var tileCollection = new TileCollection();
      foreach (var favorite in series)
      {
        var seriesTiles = Get.TileDBManager.GetTiles(
          favorite.Brand, favorite, null, null, null, default(double?), null, null, null,
          TileRange.All, DateTime.Now.AddYears(-20), null, false, null,
          default(TileFilterQualityTypes), default(Tile.MaterialTemplateTypes), null, 20000);
        seriesTiles.SortBySeriesAndOrderNumber();
        tileCollection.AddRangeUnique(seriesTiles);
      }

      m_FavoriteTiles = tileCollection;
      return m_FavoriteTiles;
    }

    public void UpdateTree()
    {
      m_MasterTreeView.ItemsSource = m_MasterElements;
    }

    /// <summary>
    /// Null destinations and RUBBER are rejected for every column type. Main and accent wall
    /// columns also reject Floor and WallFloor, floor columns reject WallFloor, and anything else
    /// is accepted; so a WallFloor tile is offered only for other column types.
    /// </summary>
    private bool IsDestinationCompatible(ConfiguratorColumns type, Tile tile)
    {
      if (tile?.Destination == null)
      {
        return false;
      }

      if (tile.Destination.Enum == Destinations.RUBBER)
      {
        return false;
      }
      if (type == ConfiguratorColumns.MainWallTiles || type == ConfiguratorColumns.AccentWallTile)
      {
        if (tile.Destination.Enum == Destinations.Floor || tile.Destination.Enum == Destinations.WallFloor)
        {
          return false;
        }
      }
      if (type == ConfiguratorColumns.FloorTiles && tile.Destination.Enum == Destinations.WallFloor)
      {
        return false;
      }
      return true;
    }

    #endregion  

    #region Public events

    public delegate void FilterChangedHandler(List<Tile> tiles);
    public event FilterChangedHandler FilterChanged;

    #endregion

    #region Eventhandlers

    /// <summary>
    /// Clicks whose source is a ToggleButton are left to that button.
    /// </summary>
    private void treeViewItem_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (e?.Source is System.Windows.Controls.Primitives.ToggleButton)
      {
        return;
      }

      FrameworkElement s = sender as FrameworkElement;
      if (s == null)
      {
        return;
      }

      TileSeriasTreeViewItem treeViewItem = s.DataContext as TileSeriasTreeViewItem;
      if (treeViewItem == null)
      {
        return;
      }

      // FilterTile sets IsEanbledItem on options that match no tile, so clicks on such items are
      // ignored.
      if (treeViewItem.IsEanbledItem)
      {
        return;
      }

      // A header click only expands or collapses its branch, while a leaf click toggles the check
      // and refilters at once.
      if (treeViewItem.IsHeaderItem)
      {
        treeViewItem.IsExpandedItem = !treeViewItem.IsExpandedItem;
        return;
      }

      treeViewItem.IsCheckedItem = !treeViewItem.IsCheckedItem;
      FilterTile();
    }

    public List<string> GetCheckedBrands()
    {
      List<string> checkedBrands = GetCheckedItems(m_BrandTreeViewItem.ChildrenElements);
      return checkedBrands;
    }

    public List<string> GetCheckedSeries()
    {
      List<string> checkedSeries = GetCheckedItems(m_SeriesTreeViewItem.ChildrenElements);
      return checkedSeries;
    }

    public List<string> GetCheckedFormats()
    {
      List<string> checkedFormats = GetCheckedItems(m_FormatTreeViewItem.ChildrenElements);
      return checkedFormats;
    }

    public List<string> GetCheckedColors()
    {
      List<string> checkedColors = GetCheckedItems(m_ColorTreeViewItem.ChildrenElements);
      return checkedColors;
    }

    /// <summary>
    /// Each name is collected once, in child order. An empty list means FilterTile applies no
    /// filter for that branch.
    /// </summary>
    private List<string> GetCheckedItems(ObservableCollection<TileSeriasTreeViewItem> childelements)
    {
      List<string> checkedItems = new List<string>();
      foreach (TileSeriasTreeViewItem child in childelements)
      {
        if (child.IsCheckedItem)
        {
          if (!checkedItems.Contains(child.Name))
          {
            checkedItems.Add(child.Name);
          }
        }
      }
      return checkedItems;
    }

    public void FilterTile()
    {
      List<string> brands = GetCheckedBrands();
      List<string> series = GetCheckedSeries();
      List<string> formats = GetCheckedFormats();
      List<string> colors = GetCheckedColors();

      // Three side lists each leave out one filter, which lets FilterTile tell which options would
      // still match. The first passes only the brand filter and feeds Series,
      // tilesSatisfiyingSeriesColors passes brand, series and format and feeds Colors, and
      // tilesSatisfiyingSeriesFormats passes brand, series and color and feeds Formats.
      FilteredTiles.Clear();
      List<Tile> tilesSatisfiyingSeriesBrandsFormatcategory = new List<Tile>();
      List<Tile> tilesSatisfiyingSeriesFormats = new List<Tile>();
      List<Tile> tilesSatisfiyingSeriesColors = new List<Tile>();
      foreach (var tile in GetTiles())
      {
        if (!IsDestinationCompatible(m_TileType, tile))
        {
          continue;
        }

        if (tile.Format == null)
        {
          continue;
        }

        // When colors are checked, tiles without a color are dropped here, which keeps the color
        // comparisons below from reading the Name of a null TileColor.
        if (tile.TileColor == null && colors.Count > 0)
        {
          continue;
        }

        if (brands.Count > 0 && !brands.Contains(tile.Brand.Name))
        {
          continue;
        }
        tilesSatisfiyingSeriesBrandsFormatcategory.Add(tile);

        if (series.Count > 0 && !series.Contains(tile.Series.Name))
        {
          continue;
        }

        if (formats.Count == 0 || formats.Contains(tile.Format.Name))
        {
          tilesSatisfiyingSeriesColors.Add(tile);
        }
        if (colors.Count == 0 || colors.Contains(tile.TileColor.Name))
        {
          tilesSatisfiyingSeriesFormats.Add(tile);
        }
        if (formats.Count > 0 && !formats.Contains(tile.Format.Name))
        {
          continue;
        }

        if (colors.Count > 0 && !colors.Contains(tile.TileColor.Name))
        {
          continue;
        }
        FilteredTiles.Add(tile);
      }

      // A series is flagged when none of the brand-filtered tiles has its SeriesID. For example,
      // with brand A checked, a series whose tiles are all brand B gets IsEanbledItem true and
      // IsVisibleItem false. With no brand, format or color checked, every series stays shown and
      // clickable.
      foreach (TileSeriasTreeViewItem item in m_SeriesTreeViewItem.ChildrenElements)
      {
        Series series1 = item.Tag as Series;
        if (brands.Count == 0 && formats.Count == 0 && colors.Count == 0)
        {
          item.IsEanbledItem = false;
        }
        else
        {
          item.IsEanbledItem = HasSeriesDeterminedTiles(series1, tilesSatisfiyingSeriesBrandsFormatcategory);
        }
        item.IsVisibleItem = !item.IsEanbledItem;
      }

      // Formats follow the same pattern, using tiles that passed the brand, series and color
      // filters and ignoring the format filter itself.
      foreach (TileSeriasTreeViewItem item in m_FormatTreeViewItem.ChildrenElements)
      {
        Format format = item.Tag as Format;
        if (series.Count == 0 && brands.Count == 0 && colors.Count == 0)
        {
          item.IsEanbledItem = false;
        }
        else
        {
          item.IsEanbledItem = FormatWithSeriesIsAvailable(format, tilesSatisfiyingSeriesFormats);
        }
        item.IsVisibleItem = !item.IsEanbledItem;
      }

      foreach (TileSeriasTreeViewItem item in m_ColorTreeViewItem.ChildrenElements)
      {
        TileColor color = item.Tag as TileColor;
        if (series.Count == 0 && formats.Count == 0 && brands.Count == 0)
        {
          item.IsEanbledItem = false;
        }
        else
        {
          item.IsEanbledItem = ColorWithSeriesIsAvailable(color, tilesSatisfiyingSeriesColors);
        }
        item.IsVisibleItem = !item.IsEanbledItem;
      }

      // Subscribers get at most the first ten filtered tiles. With 25 matches they get a copied
      // range of indices 0 to 9, but with ten or fewer they get FilteredTiles itself, which the
      // next FilterTile clears and refills.
      List<Tile> newTiles;
      if (FilteredTiles.Count > 10)
      {
        newTiles = FilteredTiles.GetRange(0, 10);
      }
      else
      {
        newTiles = FilteredTiles;
      }
      FilterChanged?.Invoke(newTiles);
    }

    /// <summary>
    /// Returns false as soon as a tile matches both the color's ID and its name, and true when none
    /// does. The caller stores this in IsEanbledItem, so true means the color is hidden.
    /// </summary>
    private bool ColorWithSeriesIsAvailable(TileColor color, List<Tile> tilesSatisfiyingSeriesColors)
    {
      foreach (var tile in tilesSatisfiyingSeriesColors)
      {
        if (tile.TileColor != null &&
            tile.TileColor.TileColorID == color.TileColorID &&
            tile.TileColor.Name == color.Name)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Applies the same rule as ColorWithSeriesIsAvailable but compares FormatID only, skipping
    /// tiles without a format.
    /// </summary>
    private bool FormatWithSeriesIsAvailable(Format format, List<Tile> tilesSatisfiyingSeriesFormats)
    {
      foreach (var tile in tilesSatisfiyingSeriesFormats)
      {
        if (tile.Format != null)
        {
          if (tile.Format.FormatID == format.FormatID)
          {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Returns false when any given tile has the series' SeriesID, and true otherwise.
    /// </summary>
    private bool HasSeriesDeterminedTiles(Series series, List<Tile> tilesSatisfiyingSeriesBrands)
    {
      foreach (var tile in tilesSatisfiyingSeriesBrands)
      {
        if (tile.Series.SeriesID == series.SeriesID)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Unlike treeViewItem_MouseDown, this does not toggle IsCheckedItem itself. It only refilters
    /// once the click comes from an element whose data context is a TileSeriasTreeViewItem.
    /// </summary>
    private void CheckBox_Click(object sender, RoutedEventArgs e)
    {
      FrameworkElement s = sender as FrameworkElement;

      if (s == null)
      {
        return;
      }

      var treeViewItem = s.DataContext as TileSeriasTreeViewItem;

      if (treeViewItem == null)
      {
        return;
      }

      FilterTile();
    }

    #endregion

    #region Methods

    internal int GetDesiredWidth()
    {
      // Adds the vertical scrollbar width and one pixel to the DPI-compensated desired tree width,
      // then truncates. For example, a compensated 250.6 with a 17-pixel scrollbar gives 268;
      // DesiredSize reflects the last measure pass.
      int desiredWidth = (int)(DpiCompensateHelper.CompensateDpi(m_MasterTreeView.DesiredSize.Width) + SystemParameters.VerticalScrollBarWidth + 1);
      return desiredWidth;
    }

    /// <summary>
    /// Each Select method sets every child's check to exact membership, unchecking the others, and
    /// leaves the tree unchanged on null. None of them refilters, so call FilterTile afterwards to
    /// update FilteredTiles and the hidden items.
    /// </summary>
    internal void SelectBrands(List<string> brands)
    {
      if (brands == null)
      {
        return;
      }
      foreach (TileSeriasTreeViewItem item in m_BrandTreeViewItem.ChildrenElements)
      {
        item.IsCheckedItem = brands.Contains(item.Name);
      }
    }

    /// <summary>
    /// Children whose Tag is not a Series keep their current check. Passing an ID that no series
    /// has unchecks all the others.
    /// </summary>
    internal void SelectSeriesByID(uint seriesID)
    {
      foreach (TileSeriasTreeViewItem item in m_SeriesTreeViewItem.ChildrenElements)
      {
        var series = item.Tag as Series;
        if (series == null)
        {
          continue;
        }
        item.IsCheckedItem = series.SeriesID == seriesID;
      }
    }

    internal void SelectSeries(List<string> series)
    {
      if (series == null)
      {
        return;
      }
      foreach (TileSeriasTreeViewItem item in m_SeriesTreeViewItem.ChildrenElements)
      {
        item.IsCheckedItem = series.Contains(item.Name);
      }
    }

    internal void SelectFormats(List<string> formats)
    {
      if (formats == null)
      {
        return;
      }
      foreach (TileSeriasTreeViewItem item in m_FormatTreeViewItem.ChildrenElements)
      {
        item.IsCheckedItem = formats.Contains(item.Name);
      }
    }

    internal void SelectColors(List<string> colors)
    {
      if (colors == null)
      {
        return;
      }
      foreach (TileSeriasTreeViewItem item in m_ColorTreeViewItem.ChildrenElements)
      {
        item.IsCheckedItem = colors.Contains(item.Name);
      }
    }

    #endregion
  }

  /// <summary>
  /// A bindable tree node serves as both a branch header and a leaf option. Its state properties go
  /// through the base class's SetValue, and for leaves built by BuildTreeView, Tag carries the
  /// Brand, Series, Format or TileColor that the leaf stands for.
  /// </summary>
  public class TileSeriasTreeViewItem : INPCItem
  {

    #region Class members

    private string m_Name;
    /// <summary>
    /// New items start expanded and visible.
    /// </summary>
    private bool m_IsExpanded = true;
    private bool m_IsHeaderItem;
    private bool m_IsEanbled;
    private bool m_IsChecked;
    private bool m_IsVisible = true;
    private bool m_ShowTopBorder;
    private ObservableCollection<TileSeriasTreeViewItem> m_ChildrenElements = new ObservableCollection<TileSeriasTreeViewItem>();

    #endregion

    #region Constructor

    public TileSeriasTreeViewItem(string name, bool isHeader = false)
    {
      Name = name;
      IsHeaderItem = isHeader;
    }

    #endregion

    #region Public properties

    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        SetValue(ref m_Name, value);
      }
    }

    /// <summary>
    /// true, if item is expanded, false otherwise.
    /// </summary>
    public bool IsExpandedItem
    {
      get
      {
        return m_IsExpanded;
      }
      set
      {
        SetValue(ref m_IsExpanded, value);
      }
    }

    /// <summary>
    /// true, if item is a header, false otherwise.
    /// </summary>
    public bool IsHeaderItem
    {
      get
      {
        return m_IsHeaderItem;
      }
      set
      {
        SetValue(ref m_IsHeaderItem, value);
      }
    }

    /// <summary>
    /// true, if item is enabled, false otherwise.
    /// </summary>
    public bool IsEanbledItem
    {
      get
      {
        return m_IsEanbled;
      }
      set
      {
        SetValue(ref m_IsEanbled, value);
      }
    }

    /// <summary>
    /// true, if item is checked, false otherwise.
    /// </summary>
    public bool IsCheckedItem
    {
      get
      {
        return m_IsChecked;
      }
      set
      {
        SetValue(ref m_IsChecked, value);
      }
    }

    /// <summary>
    /// true, if item is visible, false otherwise.
    /// </summary>
    public bool IsVisibleItem
    {
      get
      {
        return m_IsVisible;
      }
      set
      {
        SetValue(ref m_IsVisible, value);
      }
    }

    /// <summary>
    /// true, if a border shall be displayed at the top the item, otherwise false.
    /// </summary>
    public bool ShowTopBorder
    {
      get
      {
        return m_ShowTopBorder;
      }
      set
      {
        SetValue(ref m_ShowTopBorder, value);
      }
    }

    public ObservableCollection<TileSeriasTreeViewItem> ChildrenElements
    {
      get
      {
        return m_ChildrenElements;
      }
      // Unlike the other properties, this setter assigns the field directly without SetValue. The
      // Order methods use it to swap in a sorted collection.
      set
      {
        m_ChildrenElements = value;
      }
    }

    public object Tag
    {
      get;
      internal set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// C# string equality is ordinal, so names that differ only in case count as different
    /// children.
    /// </summary>
    internal bool AlreadyAssignedChild(string name)
    {
      foreach (TileSeriasTreeViewItem item in ChildrenElements)
      {
        if (item.Name == name)
        {
          return true;
        }
      }
      return false;
    }

    internal void OrderChildrenByName()
    {
      ChildrenElements = new ObservableCollection<TileSeriasTreeViewItem>(ChildrenElements.OrderBy(p => p.Name));
    }

    /// <summary>
    /// Each format is keyed as width times 10000 plus height, so width decides first and height
    /// breaks ties: 30 by 60 gives 300060 and 60 by 30 gives 600030. Children whose Tag is not a
    /// Format sort with key 0.
    /// </summary>
    internal void OrderChildrenByWidthHeight()
    {
      ChildrenElements = new ObservableCollection<TileSeriasTreeViewItem>(ChildrenElements.OrderBy(p => p.Tag is Format format ? format.Width * 10000F + format.Height : 0));
    }

    /// <summary>
    /// Unchecks direct children only, without refiltering.
    /// </summary>
    public void DeselectChildrenitems()
    {
      foreach (TileSeriasTreeViewItem item in ChildrenElements)
      {
        item.IsCheckedItem = false;
      }
    }

    /// <summary>
    /// Adds to the current collection, which the Order methods later replace with a sorted copy.
    /// </summary>
    public void AddChild(TileSeriasTreeViewItem child)
    {
      m_ChildrenElements.Add(child);
    }
    #endregion
  }
}
