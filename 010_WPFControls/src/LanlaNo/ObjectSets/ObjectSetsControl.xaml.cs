/*
 * Shows the object sets of one database in a WPF panel, with the type groups of the selected set
 * and the objects of the chosen group, and lets the user create, rename, remove, favorite and fill
 * sets by dialog, paste or drag and drop. Fill or FillFavorites loads sets into m_allSets, filters
 * them by the search text into m_listBoxSets and restores a selection. Selecting a set rebuilds
 * the type list in UpdateControls, and selecting a type starts a BackgroundWorker that streams
 * object wrappers into m_listViewTypeObjects. m_lastFillDBName and m_lastFillSetType let a
 * repeated fill return early, so handlers that change sets clear m_lastFillDBName first.
 * m_isfavorites decides which of the two fill paths every refresh takes.
 */
namespace WPFControls.LanlaNo.ObjectSets
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;
  using Priteza.Datamodel.Architect.SanitaryObjects;
  using Priteza.Datamodel.Sanitary.Sets;
  using Priteza.Datamodel.Priteza.Datamodel.IDM;
  using Priteza.Datamodel.Priteza.Datamodel.Sanitary.Sets;
  using Priteza.Framework;
  using Priteza.Framework.Document;
  using Priteza.Framework.DB.IDM;
  using Priteza.Framework.Document.Selectors;
  using Priteza.Framework.Sanitary;
  using Priteza.Framework.UI;
  using Priteza.Utils.WPF;
  using WPFControls.PanoramaViewer;
  using WPFControls.Utils;
  using Icon = System.Drawing.Icon;

  /// <summary>
  /// Interaction logic for ObjectSetsControl.xaml
  /// </summary>
  [NineRays.Obfuscator.NotObfuscate]
  public partial class ObjectSetsControl
  {
    /// <summary>
    /// Carries the object chosen in the object list; SaniObjectSelectionChanged uses this type and
    /// is raised from OnListViewTypeObjects_SelectionChanged.
    /// </summary>
    public delegate void SelectionChangedHandler(ISanitary sanitary);
    /// <summary>
    /// Type of ShowObjectProperties, which ShowSelectedObjectProperties raises with the object
    /// currently selected in the object list.
    /// </summary>
    public delegate void ShowObjectPropertiesHandler(ISanitary sanitary);

    /// <summary>
    /// Sentinel for SelectObjectType: when this value is passed, the first entry of the type list
    /// is selected whatever its type.
    /// </summary>
    private const SanitarySubCategoryTypes SelectFirstTypeSubCategory = (SanitarySubCategoryTypes)826000;

    /// <summary>
    /// Menu icon images are built in InitSkinResources and assigned again in InitControls; the
    /// paste and delete images are each given to two menu items.
    /// </summary>
    private Image m_iconMenuItemPaste;
    private Image m_iconMenuItemDelete;
    private Image m_iconMenuItemAddToFavorites;
    private Image m_iconMenuItemProperties;
    private Image m_iconMenuItemRename;
    private Image m_iconMenuItemDeleteAll;
    /// <summary>
    /// Brand ID of the database whose sets are listed; null until the host sets it or
    /// InitDBFromBrowser finds one.
    /// </summary>
    private string m_dbShortName;
    /// <summary>
    /// Passed to the sets manager when a set is created, so new sets are tied to this series.
    /// </summary>
    private string m_seriesName;
    /// <summary>
    /// Lazy cache behind TypeGroupAll; built once, so its icon and name are not rebuilt on theme
    /// change.
    /// </summary>
    private ObjectTypeWrapper m_typeGroupAll;
    /// <summary>
    /// Together with m_lastFillSetType this is the key of the last fill; a non-forced fill with the
    /// same database and type returns without reloading.
    /// </summary>
    private string m_lastFillDBName;
    private SanitaryCategoryTypes m_lastFillSetType = SanitaryCategoryTypes.Category_All;
    /// <summary>
    /// True after FillFavoritesSets and false after FillSets; every handler that refreshes the list
    /// checks it to call FillFavorites or Fill.
    /// </summary>
    private bool m_isfavorites;
    /// <summary>
    /// Set at the end of InitControls; the combobox and all-brands handlers ignore events until
    /// then.
    /// </summary>
    private bool m_controlsInitialized;
    /// <summary>
    /// Unfiltered result of the last fill, kept so the search box can refilter without reloading
    /// from the manager.
    /// </summary>
    private List<ObjectSet> m_allSets = new List<ObjectSet>();

    /// <summary>
    /// Type group to reselect after the type list is rebuilt; matched by its Type, and reset to the
    /// "all" group in defaults mode or when null.
    /// </summary>
    private TypeGroup m_lastPickedType;
    /// <summary>
    /// Set captured on the UI thread for the worker to read in FillObjectsForType_DoWork; being
    /// static, it is shared by every instance of this control.
    /// </summary>
    private static ObjectSet m_selectedSetForSetType;
    /// <summary>
    /// Created once on first use in FillObjectsForType and reused for every later type selection.
    /// </summary>
    private BackgroundWorker m_worker;
    /// <summary>
    /// Supplied through SetFavoritesObjects; while it is null, FillFavorites falls back to Fill.
    /// </summary>
    private List<ObjectSet> m_favoritesSets;

    /// <summary>
    /// Raised by the browser button after its state flag and caption have been toggled.
    /// </summary>
    public EventHandler ShowObjectSideBrowserForm;

    /// <summary>
    /// Hooks Loaded and the theme change; InitSkinResources runs here, again on load and again on
    /// each theme change.
    /// </summary>
    public ObjectSetsControl()
    {
      InitializeComponent();
      // The image context menu is passed with the control so both get the same DPI compensation.
      ContextMenu imageMenu = (ContextMenu)TryFindResource("ImageMenu");
      LayoutUtils.CompensateDpiScaling(this, imageMenu);
      this.Loaded += this.OnControlLoaded;
      this.InitSkinResources();
      Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
    }

    /// <summary>
    /// Loads every skin image; Template.FindName returns null before the button template is
    /// applied, and then the whole method returns early, menu icons included, and does its work on
    /// the Loaded call instead.
    /// </summary>
    private void InitSkinResources()
    {
      Image buttonNewSetImage = (Image)m_newSetButton.Template.FindName("m_image", m_newSetButton);
      if (buttonNewSetImage == null)
      {
        return;
      }

      // Both big buttons take 32 pixel icons and the browser button a 24 pixel icon, each found by
      // its element name inside its template.
      buttonNewSetImage.Source = Get.SkinManager.GetIconById("\\Sanitary\\ObjectSets\\newSet.ico", 32).IconToBitmapFrame();
      Image buttonBigNewSetImage = (Image)m_buttonCreateAutoSets.Template.FindName("m_image", m_buttonCreateAutoSets);
      buttonBigNewSetImage.Source = Get.SkinManager.GetIconById("\\Sanitary\\ObjectSets\\creatSets.ico", 32).IconToBitmapFrame();
      Image buttonObjectBrowserImage = (Image)m_objectBrowserButton.Template.FindName("m_image", m_objectBrowserButton);
      buttonObjectBrowserImage.Source = Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24).IconToBitmapFrame();

      Icon pasteIcon = Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32);
      m_iconMenuItemPaste = new Image { Source = pasteIcon.ToImageSource() };
      Icon deleteIcon = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 16);
      m_iconMenuItemDelete = new Image { Source = deleteIcon.ToImageSource() };
      Icon addToFavoritesIcon = Get.SkinManager.GetIconById("\\Menu\\AddToFavorites.ico", 32);
      m_iconMenuItemAddToFavorites = new Image { Source = addToFavoritesIcon.ToImageSource() };
      Icon propertiesIcon = Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32);
      m_iconMenuItemProperties = new Image { Source = propertiesIcon.ToImageSource() };
      Icon renameIcon = Get.SkinManager.GetIconById("\\Menu\\rename.ico", 32);
      m_iconMenuItemRename = new Image { Source = renameIcon.ToImageSource() };
      Icon deleteAllIcon = Get.SkinManager.GetIconById("\\Menu\\deleteAll.ico", 32);
      m_iconMenuItemDeleteAll = new Image { Source = deleteAllIcon.ToImageSource() };

      // Paste and delete images are each shared by two menu items.
      m_menuItemPaste.Icon = m_iconMenuItemPaste;
      m_menuItemPasteObject.Icon = m_iconMenuItemPaste;
      m_menuItemDeleteObject.Icon = m_iconMenuItemDelete;
      m_menuItemProperties.Icon = m_iconMenuItemProperties;
      m_menuItemAddToFavorites.Icon = m_iconMenuItemAddToFavorites;
      m_menuItemRename.Icon = m_iconMenuItemRename;
      m_menuItemRemove.Icon = m_iconMenuItemDelete;
      m_menuItemRemoveAll.Icon = m_iconMenuItemDeleteAll;
      // Rebuilds the type list from the current selection so it matches the freshly loaded images.
      this.UpdateControls();

      // Starts with the search image; OnTextBoxSearch_TextChanged swaps it for a delete image
      // while text is present.
      m_imageSearch.Source = Get.SkinManager.GetImageById("UpdatesManager\\Search.png").ToImageSource();
    }

    /// <summary>
    /// Always requests the 32 pixel icon; width and height only size the Image element, e.g.
    /// LoadIcon(name, 16, 16) scales the 32 pixel icon down to 16.
    /// </summary>
    private static Image LoadIcon(string name, int width = 32, int height = 32)
    {
      return new Image
      {
        Source = Get.SkinManager.GetIconById(name, 32).ToImageSource(),
        Width = width,
        Height = height
      };
    }

    /// <summary>
    /// A theme change reloads every image so icons follow the new skin.
    /// </summary>
    private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
    {
      this.InitSkinResources();
    }

    /// <summary>
    /// Skin images come first so the menu icon fields exist when InitControls assigns them; the
    /// database is looked up only when the host has not set DBShortName.
    /// </summary>
    private void OnControlLoaded(object sender, RoutedEventArgs e)
    {
      this.InitSkinResources();
      this.InitControls();
      if (m_dbShortName == null)
        this.InitDBFromBrowser();
    }

    public string DBShortName
    {
      get { return m_dbShortName; }
      set
      {
        if (m_dbShortName == value)
          return;
        m_dbShortName = value;
      }
    }

    public string SeriesName
    {
      get { return m_seriesName; }
      set
      {
        if (m_seriesName == value)
          return;
        m_seriesName = value;
      }
    }

    /// <summary>
    /// ListBox.SelectedItem is the first selected item, so with several sets selected this is the
    /// first of them; null when nothing is selected.
    /// </summary>
    public ObjectSet SelectedSet
    {
      get { return m_listBoxSets.SelectedItem as ObjectSet; }
    }

    private static ObjectsetsManager SetsManager
    {
      get { return ObjectsetsManager.Instance; }
    }

    /// <summary>
    /// The "all objects" entry shown first in the type list; its group type SubCategory_Default
    /// makes the worker load every object of the set instead of one group.
    /// </summary>
    private ObjectTypeWrapper TypeGroupAll
    {
      get
      {
        if (m_typeGroupAll == null)
        {
          // 1000000 - все подтипы для списка со всеми объектами
          const int AllSubCategories = (int)SanitarySubCategoryTypes.SubCategory_Default;
          System.Drawing.Icon icon = SetTypeVariationsConverter.GetTypeIconFileName((SanitarySubCategoryTypes)AllSubCategories);
          string allObjects = SetTypeVariationsConverter.GetTypeName((SanitarySubCategoryTypes)AllSubCategories);
          ImageSource source = icon.ToImageSource();
          // Scale factor is screen DPI over 96, e.g. 1.5 at 144 DPI, applied to the 32 pixel size.
          BitmapFrame iconResized = WpfImageUtils.CreateResizedImage(source, TypeIconSize, TypeIconSize, Priteza.Framework.UI.Graphics.Graphic2D.ScreenDpi / 96f);
          m_typeGroupAll = new ObjectTypeWrapper(new TypeGroup((SanitarySubCategoryTypes)AllSubCategories), allObjects, iconResized);
        }

        return m_typeGroupAll;
      }
    }

    private int TypeIconSize
    {
      get { return 32; }
    }

    /// <summary>
    /// While true, Fill and FillFavorites return at once.
    /// </summary>
    private bool IsUpdatingControls { get; set; }

    /// <summary>
    /// Loads sets for DBShortName and the current type, shows them filtered by the search text and
    /// restores a selection; force skips the same-key shortcut.
    /// </summary>
    public void Fill(bool force = false)
    {
      if (this.IsUpdatingControls)
        return;

      using (new Priteza.Framework.Util.WaitCursor())
      {
        // Without a database name the manager cannot be asked for sets, so the browser's current
        // series or database is tried first.
        if (string.IsNullOrEmpty(this.DBShortName))
          this.InitDBFromBrowser();

        // GetCurrentSetType maps the Defaults entry to Category_All, so the key uses
        // Category_Defaults instead; switching between All and Defaults then changes the key and
        // the list reloads.
        var setType = this.GetCurrentSetType();
        var isDefaultsList = this.IsActiveDefaultsList;
        if (isDefaultsList)
          setType = SanitaryCategoryTypes.Category_Defaults;

        if (!force && m_lastFillDBName == DBShortName && m_lastFillSetType == setType)
          return;

        m_lastFillDBName = DBShortName;
        m_lastFillSetType = setType;

        List<ObjectSet> newSets = new List<ObjectSet>();
        bool useAllManufacturerSets = ObjectSetSelector.Instance.UseAllBrands;
        ObjectSet currentSetInBrowser = null;
        // A database known to the IDM manager overrides the combobox and lists only kitchen
        // appliance sets; UpdateControls hides the combobox in this case.
        if (this.IsIDMSelected())
        {
          newSets.AddRange(SetsManager.GetSetsForDatabase<KitchenElectricalApplianceSet>(this.DBShortName, SanitaryCategoryTypes.Category_IDM_KitchenEquipment, useAllManufacturerSets));
        }
        else if (setType == SanitaryCategoryTypes.Category_All && !isDefaultsList)
        {
          newSets.AddRange(SetsManager.GetSetsForDatabase<SanitarySet>(this.DBShortName, SanitaryCategoryTypes.Category_Sanitary, useAllManufacturerSets));
          newSets.AddRange(SetsManager.GetSetsForDatabase<ArmatureSet>(this.DBShortName, SanitaryCategoryTypes.Category_Armature, useAllManufacturerSets));
          newSets.AddRange(SetsManager.GetSetsForDatabase<AccessorySet>(this.DBShortName, SanitaryCategoryTypes.Category_Accessory, useAllManufacturerSets));
        }
        else if (m_comboboxItemSanitary.IsSelected)
        {
          newSets.AddRange(Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.GetSetsForDatabase<SanitarySet>(this.DBShortName, SanitaryCategoryTypes.Category_Sanitary, useAllManufacturerSets));
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentSanitarySet;
        }
        else if (m_comboboxItemArmature.IsSelected)
        {
          newSets.AddRange(Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.GetSetsForDatabase<ArmatureSet>(this.DBShortName, SanitaryCategoryTypes.Category_Armature, useAllManufacturerSets));
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentArmatureSet;
        }
        else if (m_comboboxItemAccessory.IsSelected)
        {
          newSets.AddRange(Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.GetSetsForDatabase<AccessorySet>(this.DBShortName, SanitaryCategoryTypes.Category_Accessory, useAllManufacturerSets));
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentAccessorySet;
        }
        else if (isDefaultsList)
        {
          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet);

          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet);

          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet);
        }

        // Stored before filtering so search text can be changed and cleared without another load.
        m_allSets = newSets;
        var setsForShowing = GetFilteredSets(newSets);

        // Items.Clear resets the selection, so the index is read first; defaults mode restores it
        // by index.
        int lastSelectedIndex = m_listBoxSets.SelectedIndex;
        // Falls back to the set selected before the reload; SelectSet later finds it again by name
        // and database name.
        if (currentSetInBrowser == null && m_listBoxSets.SelectedItem != null)
        {
          ObjectSet selectedObjectSet;
          if ((selectedObjectSet = (m_listBoxSets.SelectedItem as ObjectSet)) != null)
            currentSetInBrowser = selectedObjectSet;
        }

        m_listBoxSets.Items.Clear();
        foreach (ObjectSet set in setsForShowing)
          m_listBoxSets.Items.Add(set);

        // Defaults mode selects the previous index or 0 when none was selected; otherwise
        // SelectSet picks the matching set or the first item.
        if (isDefaultsList && setsForShowing.Count > 0)
          m_listBoxSets.SelectedIndex = lastSelectedIndex < 0 ? 0 : lastSelectedIndex;
        else
          if (currentSetInBrowser != null)
            this.SelectSet(currentSetInBrowser);

        // Runs even when the selection did not change, so the type list always reflects the
        // reloaded set.
        this.UpdateControls();
      }
    }

    /// <summary>
    /// Switches to the normal list mode before filling; later refreshes also take Fill.
    /// </summary>
    public void FillSets(bool force = false)
    {
      this.m_isfavorites = false;
      Fill(force);
    }

    /// <summary>
    /// Switches to favorites mode and always forces the reload.
    /// </summary>
    public void FillFavoritesSets()
    {
      this.m_isfavorites = true;
      this.FillFavorites(true);
    }

    /// <summary>
    /// Same flow as Fill, but the sets come from m_favoritesSets filtered by category; with all
    /// brands on or no favorites list supplied it calls Fill without passing force, so that call
    /// may return early on an unchanged key.
    /// </summary>
    public void FillFavorites(bool force = false)
    {
      if (this.IsUpdatingControls)
        return;

      if (ObjectSetSelector.Instance.UseAllBrands || m_favoritesSets == null)
      {
        this.Fill();
        return;
      }

      using (new Priteza.Framework.Util.WaitCursor())
      {
        var setType = this.GetCurrentSetType();
        var isDefaultsList = this.IsActiveDefaultsList;
        if (isDefaultsList)
          setType = SanitaryCategoryTypes.Category_Defaults;

        if (!force && (m_lastFillDBName == DBShortName) && (m_lastFillSetType == setType))
          return;

        m_lastFillDBName = DBShortName;
        m_lastFillSetType = setType;

        List<ObjectSet> newSets = new List<ObjectSet>();
        bool useAllManufacturerSets = ObjectSetSelector.Instance.UseAllBrands;
        ObjectSet currentSetInBrowser = null;
        // All types shows the favorites list as supplied, in its own order and with every
        // category.
        if (setType == SanitaryCategoryTypes.Category_All && !isDefaultsList)
        {
          newSets.AddRange(this.m_favoritesSets);
        }
        else if (m_comboboxItemSanitary.IsSelected)
        {
          // The cast keeps only sanitary sets; favorites of other categories are dropped from this
          // view.
          List<SanitarySet> sanitarySets = new List<SanitarySet>();
          foreach (ObjectSet objectSet in this.m_favoritesSets)
          {
            SanitarySet sanitarySet;
            if ((sanitarySet = (objectSet as SanitarySet)) != null)
              sanitarySets.Add(sanitarySet);
          }

          newSets.AddRange(sanitarySets);
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentSanitarySet;
        }
        else if (m_comboboxItemArmature.IsSelected)
        {
          List<ArmatureSet> armatureSets = new List<ArmatureSet>();
          foreach (ObjectSet objectSet in this.m_favoritesSets)
          {
            ArmatureSet armatureSet;
            if ((armatureSet = (objectSet as ArmatureSet)) != null)
              armatureSets.Add(armatureSet);
          }

          newSets.AddRange(armatureSets);
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentArmatureSet;
        }
        else if (m_comboboxItemAccessory.IsSelected)
        {
          List<AccessorySet> accessorySets = new List<AccessorySet>();
          foreach (ObjectSet objectSet in this.m_favoritesSets)
          {
            AccessorySet accessorySet;
            if ((accessorySet = (objectSet as AccessorySet)) != null)
              accessorySets.Add(accessorySet);
          }

          newSets.AddRange(accessorySets);
          currentSetInBrowser = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentAccessorySet;
        }
        else if (isDefaultsList)
        {
          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet);

          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet);

          if (Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet != null)
            newSets.Add(Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet);
        }

        m_allSets = newSets;
        var setsForShowing = GetFilteredSets(newSets);

        int lastSelectedIndex = m_listBoxSets.SelectedIndex;
        if (currentSetInBrowser == null && m_listBoxSets.SelectedItem != null)
        {
          ObjectSet selectedObjectSet;
          if ((selectedObjectSet = (m_listBoxSets.SelectedItem as ObjectSet)) != null)
            currentSetInBrowser = selectedObjectSet;
        }

        m_listBoxSets.Items.Clear();
        foreach (ObjectSet set in setsForShowing)
          m_listBoxSets.Items.Add(set);

        if (isDefaultsList && setsForShowing.Count > 0)
          m_listBoxSets.SelectedIndex = lastSelectedIndex < 0 ? 0 : lastSelectedIndex;
        else
          if (currentSetInBrowser != null)
            this.SelectSet(currentSetInBrowser);

        this.UpdateControls();
      }
    }

    /// <summary>
    /// Case-insensitive substring match on the upper-cased name, e.g. search "bath" keeps a set
    /// named "Bathroom 2"; empty text returns the given list itself, not a copy.
    /// </summary>
    private List<ObjectSet> GetFilteredSets(List<ObjectSet> sets)
    {
      if (string.IsNullOrEmpty(m_textBoxSearch.Text))
        return sets;

      List<ObjectSet> filteredList = new List<ObjectSet>();
      foreach (ObjectSet set in sets)
      {
        if (set.Name.ToUpper().Contains(m_textBoxSearch.Text.ToUpper()))
          filteredList.Add(set);
      }

      return filteredList;
    }

    /// <summary>
    /// Maps the combobox to a category; IDM databases, the All entry, the Defaults entry and no
    /// selection all give Category_All, so callers check IsActiveDefaultsList separately.
    /// </summary>
    public SanitaryCategoryTypes GetCurrentSetType()
    {
      if (IsIDMSelected())
        return SanitaryCategoryTypes.Category_All;

      var setType = SanitaryCategoryTypes.Category_All;
      if (m_comboboxItemAll.IsSelected)
        setType = SanitaryCategoryTypes.Category_All;
      else if (m_comboboxItemSanitary.IsSelected)
        setType = SanitaryCategoryTypes.Category_Sanitary;
      else if (m_comboboxItemArmature.IsSelected)
        setType = SanitaryCategoryTypes.Category_Armature;
      else if (m_comboboxItemAccessory.IsSelected)
        setType = SanitaryCategoryTypes.Category_Accessory;
      else if (m_comboboxItemDefaults.IsSelected)
        setType = SanitaryCategoryTypes.Category_All;

      return setType;
    }

    /// <summary>
    /// Uses DBShortName or else the selected set's database; true only when the IDM manager has a
    /// manufacturer manager for that name, false for an empty name.
    /// </summary>
    private bool IsIDMSelected()
    {
      string dbShortName = this.DBShortName;
      if (string.IsNullOrEmpty(dbShortName))
        dbShortName = (m_listBoxSets.SelectedItem as ObjectSet)?.DBName;

      if (string.IsNullOrEmpty(dbShortName))
        return false;

      var manager = IDMDbManager.Instance.GetManufacturerDBManager(dbShortName);
      return manager != null;
    }

    /// <summary>
    /// The current series wins and sets both series and database; otherwise only the database is
    /// taken and SeriesName keeps its value. If neither exists nothing changes.
    /// </summary>
    private void InitDBFromBrowser()
    {
      ISanitarySeries currentSeries = Priteza.Framework.Get.OperationManager.Execute("ISanitarySeries ElneNo::GetCurrentSeriesObject(void)") as ISanitarySeries;
      if (currentSeries != null)
      {
        this.SeriesName = currentSeries.Name;
        this.DBShortName = currentSeries.Database.BrandID;
        return;
      }

      ISanitaryDatabase database = Priteza.Framework.Get.OperationManager.Execute("ISanitaryDatabase ElneNo::GetCurrentDatabaseObject(void)") as ISanitaryDatabase;
      if (database != null)
        this.DBShortName = database.BrandID;
    }

    /// <summary>
    /// Puts localized text and menu icons on every control; the ready flag is set last, so the
    /// combobox and all-brands handlers start working only after this.
    /// </summary>
    private void InitControls()
    {
      m_titleLabel.Content = FrameworkStrings.OBJECT_SET;

      m_comboboxItemAll.Content = FrameworkStrings.ALL_SETS;
      m_comboboxItemSanitary.Content = FrameworkStrings.SANITARY;
      m_comboboxItemArmature.Content = FrameworkStrings.ARMATURE;
      m_comboboxItemAccessory.Content = FrameworkStrings.ACCESSORY;
      m_comboboxItemDefaults.Content = FrameworkStrings.DEFAULTS;

      m_progressBarText.Content = FrameworkStrings.CREATING_OBJECT_SETS_AUTOMATICALLY;
      m_progressBarImportText.Content = FrameworkStrings.IMPORTING_OLD_OBJECT_SETS;
      m_buttonCreateAutoSets.Content = FrameworkStrings.AUTO_SETS;
      m_buttonCreateAutoSets.ToolTip = FrameworkStrings.CREATE_SETS_AUTOMATICALLY;
      m_searchTextBlock.Text = FrameworkStrings.SEARCH;
      m_newSetButton.Content = FrameworkStrings.NEW_SET;
      m_objectBrowserButton.Content = FrameworkStrings.SHOW_FAST_BROWSER;
      m_labelSetTypes.Content = FrameworkStrings.SET_TYPES;
      m_menuItemDeleteObject.Header = FrameworkStrings.REMOVE_OBJECT_FROM_TYPE;

      m_rbuttonAllManufacturersSets.Content = FrameworkStrings.SHOW_SETS_FROM_ALL_BRANDS;
      m_menuItemPaste.Header = FrameworkStrings.PASTE_OBJECTS;
      m_menuItemPaste.Icon = m_iconMenuItemPaste;

      m_menuItemPasteObject.Header = FrameworkStrings.PASTE_OBJECTS;
      m_menuItemPasteObject.Icon = m_iconMenuItemPaste;
      m_menuItemTakeFirst.Header = FrameworkStrings.TAKE_FIRST;

      m_menuItemRemove.Header = FrameworkStrings.REMOVE_SET;
      m_menuItemRemove.Icon = m_iconMenuItemDelete;
      m_menuItemRename.Header = FrameworkStrings.RENAME_SET;
      m_menuItemRename.Icon = m_iconMenuItemRename;
      m_menuItemRemoveAll.Header = FrameworkStrings.DELETE_ALL;
      m_menuItemRemoveAll.Icon = m_iconMenuItemDeleteAll;
      m_menuItemPaste.Icon = m_iconMenuItemPaste;
      m_menuItemPasteObject.Icon = m_iconMenuItemPaste;
      m_menuItemAddToFavorites.Header = FrameworkStrings.ADD_TO_FAVORITES;
      m_menuItemAddToFavorites.Icon = m_iconMenuItemAddToFavorites;
      m_menuItemRemoveFromFavorites.Header = FrameworkStrings.REMOVE_FROM_FAVORITES;
      m_menuItemRegeneratePreview.Header = FrameworkStrings.REGENERATE_PREVIEW;
      m_menuItemCreateNewSet.Header = FrameworkStrings.CREATE_SETS;
      // Text of the overlay shown over drop targets.
      DragHereControl.Translate(FrameworkStrings.SET_DRAG_HERE);
      m_menuItemProperties.Header = FrameworkStrings.PROPERTIES;
      m_menuItemProperties.Icon = m_iconMenuItemProperties;

      this.UpdateBottomButtonsImages();

      m_controlsInitialized = true;
    }

    /// <summary>
    /// True when the Defaults entry is chosen in the combobox.
    /// </summary>
    private bool IsActiveDefaultsList
    {
      get { return m_comboboxItemDefaults.IsSelected; }
    }

    /// <summary>
    /// Matches by name and database name instead of by reference, so a set object from another
    /// source still selects its list item; with no match the first item is selected, and an empty
    /// list leaves no selection.
    /// </summary>
    public void SelectSet(ObjectSet objectSet)
    {
      if (objectSet == null)
        return;

      foreach (ObjectSet set in m_listBoxSets.Items)
      {
        // дальше идет проверка по имени менеджера для того, чтобы была возможность выставить
        // сет, созданный из комплекта 
        if (set.Name == objectSet.Name && set.DBName == objectSet.DBName)
        {
          m_listBoxSets.SelectedItem = set;
          m_listBoxSets.ScrollIntoView(set);
          return;
        }
      }

      if (m_listBoxSets.Items.Count > 0)
        m_listBoxSets.SelectedIndex = 0;
    }

    /// <summary>
    /// Selects the combobox entry for the category, which fires OnComboBox_SelectionChanged and
    /// refills once controls are ready; other categories leave the combobox as it is.
    /// </summary>
    public void ApplyFilter(SanitaryCategoryTypes setType)
    {
      if (setType == SanitaryCategoryTypes.Category_All)
        m_comboboxItemAll.IsSelected = true;
      else
        if (setType == SanitaryCategoryTypes.Category_Sanitary)
          this.m_comboboxItemSanitary.IsSelected = true;
        else if (setType == SanitaryCategoryTypes.Category_Armature)
          this.m_comboboxItemArmature.IsSelected = true;
        else if (setType == SanitaryCategoryTypes.Category_Accessory)
          this.m_comboboxItemAccessory.IsSelected = true;
    }

    /// <summary>
    /// Only acts when the browser is open; going through the click handler flips the flag and
    /// caption and raises ShowObjectSideBrowserForm.
    /// </summary>
    public void CloseObjectBrowser()
    {
      if (m_isObjectBrowserActive)
        OnObjectBrowserButton_Click(this, new RoutedEventArgs());
    }

    /// <summary>
    /// Raised after a combobox change has refilled the list.
    /// </summary>
    public event EventHandler SetTypeChanged;

    /// <summary>
    /// Rebuilds the type list, reselects the last picked type (which starts the worker to fill
    /// objects) and makes the selected set current in the selector by its concrete category; a set
    /// of none of the three categories leaves the selector unchanged.
    /// </summary>
    private void OnListViewSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      this.UpdateControls();

      // Clears objects of the previous set, so the list stays empty if no type entry gets
      // selected.
      m_listViewTypeObjects.Items.Clear();

      this.SelectGroupTypeItem();
      var selectedSet = m_listBoxSets.SelectedItem;
      SanitarySet sanitarySet;
      if ((sanitarySet = (selectedSet as SanitarySet)) != null)
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.SetCurrentSanitarySetSilent(sanitarySet, true);

      ArmatureSet armatureSet;
      if ((armatureSet = (selectedSet as ArmatureSet)) != null)
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.SetCurrentArmatureSetSilent(armatureSet, true);

      AccessorySet accessorySet;
      if ((accessorySet = (selectedSet as AccessorySet)) != null)
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.SetCurrentAccessorySetSilent(accessorySet, true);
    }

    private void UpdateControls()
    {
      string deleteAllText = FrameworkStrings.DELETE_ALL;
      if (ObjectSetSelector.Instance.UseAllBrands)
        deleteAllText += ("\r(" + FrameworkStrings.ALL_BRANDS + ")");

      // The type list is rebuilt from scratch on every call, so anything selected in it is lost
      // and must be reselected.
      m_listBoxSetObjectTypes.Items.Clear();
      ObjectSet objectSet = m_listBoxSets.SelectedItem as ObjectSet;
      if (objectSet != null)
      {
      m_borderSetDetails.Visibility = Visibility.Visible;
      objectSet.RemoveAllTypesObject();
        // The "all objects" entry is always first, before the set's own groups.
        m_listBoxSetObjectTypes.Items.Add(this.TypeGroupAll);
      KitchenElectricalApplianceSet kitchenSet;

      // Kitchen appliance sets get one entry per appliance filter; the icon is null when the skin
      // has no image for the filter's icon name.
      if ((kitchenSet = (objectSet as KitchenElectricalApplianceSet)) != null)
        {
        foreach (IDMCombinationObjectFilter filter in Priteza.Framework.DB.IDM.IDMCombinationFilters.GetElectricalApplianceFilters(false))
          {
          ImageSource source = Priteza.Framework.Get.SkinManager.GetImageById("IDMTypes\\" + filter.IconName).ToImageSource();
          BitmapFrame iconResized = source == null ? null :
              WpfImageUtils.CreateResizedImage(
                  source,
                  TypeIconSize,
                  TypeIconSize,
                  Priteza.Framework.UI.Graphics.Graphic2D.ScreenDpi / 96f);

          TypeGroup typeGroup = kitchenSet.GetTypeGroup(filter);
          ObjectTypeWrapper itemTyped = new ObjectTypeWrapper(typeGroup, filter.Name, iconResized);
          m_listBoxSetObjectTypes.Items.Add(itemTyped);
          // ContainerFromItem returns null until the list has generated the container, so right
          // after Add the opacity may stay unchanged; when found, an empty group shows at 0.5 and
          // a filled one at 1.0.
          ListBoxItem found = m_listBoxSetObjectTypes.ItemContainerGenerator.ContainerFromItem(itemTyped) as ListBoxItem;
          if (found != null)
            found.Opacity = typeGroup.Count > 0 ? 1.0 : 0.5;
        }
      }
      else
      {
          // Other sets get one entry per type group in the set's own order, with icon and name
          // from the converter; a missing icon gives an entry without image.
          foreach (TypeGroup group in objectSet.TypeGroups)
        {
          System.Drawing.Icon icon = SetTypeVariationsConverter.GetTypeIconFileName(group.Type);
          ImageSource source = icon == null ? null : icon.ToImageSource();
          BitmapFrame iconResized = source == null ? null :
              WpfImageUtils.CreateResizedImage(
                  source,
                  TypeIconSize,
                  TypeIconSize,
                  Priteza.Framework.UI.Graphics.Graphic2D.ScreenDpi / 96f);

          string typeName = SetTypeVariationsConverter.GetTypeName(group.Type);
          ObjectTypeWrapper itemTyped = new ObjectTypeWrapper(group, typeName, iconResized);
          m_listBoxSetObjectTypes.Items.Add(itemTyped);
          ListBoxItem found = m_listBoxSetObjectTypes.ItemContainerGenerator.ContainerFromItem(itemTyped) as ListBoxItem;
          if (found != null)
            found.Opacity = group.Count > 0 ? 1.0 : 0.5;
        }
      }
      }
      else
      {
        m_borderSetDetails.Visibility = Visibility.Collapsed;
      }

      // Defaults mode always resets to the "all" entry; otherwise the last picked type is kept so
      // switching sets stays on the same type when the new set has it.
      if (this.IsActiveDefaultsList || m_lastPickedType == null)
        m_lastPickedType = TypeGroupAll.TypeGroup;

      // Selecting the entry fires the type selection handler, which loads its objects.
      this.SelectGroupTypeItem();

      bool isEnabled = this.IsActiveDefaultsList;
      this.UpdateBottomButtonsImages();
      // The combobox is hidden for IDM databases because GetCurrentSetType ignores it there.
      m_comboBox.Visibility = this.IsIDMSelected() ? 
        System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
}

    /// <summary>
    /// Runs RemoveNotExistedObjectsFromSet on every listed set, i.e. only sets passing the search
    /// filter, and returns one line "name- objects" per set that lost objects; with no sets or
    /// nothing removed it returns "Objects not found".
    /// </summary>
    public string RemoveNotExistedObjectsFromDbSets()
    {
      if (m_listBoxSets.Items.Count == 0)
        return "Objects not found";

      StringBuilder sb = new StringBuilder();
      foreach (var obj in m_listBoxSets.Items)
      {
        ObjectSet set = obj as ObjectSet;
        if (set == null)
          continue;

        string notFoundObjects = this.RemoveNotExistedObjectsFromSet(set);
        if (!string.IsNullOrEmpty(notFoundObjects))
          sb.AppendLine(set.Name + "- " + notFoundObjects);
      }

      var res = sb.ToString();
      if (!string.IsNullOrEmpty(res))
        return res;

      return "Objects not found";
    }


    /// <summary>
    /// Removes from the set each object reported as missing from its database, returns their names
    /// joined with ", ", e.g. "A, B", and removes the set once it is empty; a null set or nothing
    /// to remove returns an empty string.
    /// </summary>
    public string RemoveNotExistedObjectsFromSet(ObjectSet objectSet)
    {
      if (objectSet == null)
        return string.Empty;

      // Objects are read again after removal, so the emptiness check sees the set's current
      // contents.
      List<ISanitary> loadedObjects = objectSet.GetAllObjects().ToList();
      var deletedObjects = this.GetDeletedObjects(loadedObjects);
      if (deletedObjects.Count == 0)
        return string.Empty;

      string deletedObjectsStr = string.Empty;

      foreach (ISanitary saniObj in deletedObjects)
      {
        if (!string.IsNullOrEmpty(deletedObjectsStr))
          deletedObjectsStr += ", ";

        deletedObjectsStr += saniObj.Name;
        ObjectsetsManager.Instance.RemoveObject(objectSet, saniObj);
      }

      loadedObjects = objectSet.GetAllObjects().ToList();
      if (loadedObjects.Count == 0) //удаляем сет, если в нем больше не осталось объектов
        ObjectsetsManager.Instance.RemoveSet(objectSet);

      // UpdateControls rebuilds the type list, so its selection is saved by index and reapplied;
      // this relies on the groups keeping their order.
      int selectedGroupIndex = m_listBoxSetObjectTypes.SelectedIndex;
      this.UpdateControls();
      m_listBoxSetObjectTypes.SelectedIndex = selectedGroupIndex;
      // Refreshes the thumbnail of the set selected in the list, which is not necessarily
      // objectSet.
      this.UpdateCurrentSetThumbnail();

      return deletedObjectsStr;
    }

    /// <summary>
    /// Keeps, in their original order, the objects for which IsSaniObjectDeletedFromDB returns
    /// false, i.e. those the database manager reports as not in the database.
    /// </summary>
    private List<ISanitary> GetDeletedObjects(List<ISanitary> sanitaries)
    {
      List<ISanitary> deletedSanitaries = new List<ISanitary>();
      foreach (var sanitary in sanitaries)
      {
        if (!this.IsSaniObjectDeletedFromDB(sanitary))
          deletedSanitaries.Add(sanitary);
      }

      return deletedSanitaries;
    }

    /// <summary>
    /// Returns the database manager's IsObjectInDatabase result, true while the object is still
    /// present.
    /// </summary>
    private bool IsSaniObjectDeletedFromDB(ISanitary sanitary)
    {
      return SanitaryDatabaseManager.Instance.IsObjectInDatabase(sanitary);
    }

    /// <summary>
    /// Finds the type entry whose Type equals the last picked one and selects its container; if the
    /// container is not generated yet it stops without selecting anything.
    /// </summary>
    private void SelectGroupTypeItem()
    {
      if (m_lastPickedType == null)
        return;

      foreach (ObjectTypeWrapper item in m_listBoxSetObjectTypes.Items)
      {
        if (item.TypeGroup.Type == m_lastPickedType.Type)
        {
          ListBoxItem found = (ListBoxItem)m_listBoxSetObjectTypes.ItemContainerGenerator.ContainerFromItem(item);
          if (found == null)
            break;

          found.IsSelected = true;
          return;
        }
      }
    }

    private void UpdateBottomButtonsImages()
    {
    }

    /// <summary>
    /// Raised after a set created in favorites mode has been added to favorites.
    /// </summary>
    public event EventHandler UpdateFavoritesSet;

    /// <summary>
    /// Needs a database from DBShortName or the selected set; IDM databases hide the type choice
    /// and create a kitchen appliance set. After creation it refreshes, switches the combobox to
    /// the new set's category, selects the set and opens the browser when closed.
    /// </summary>
    private void OnNewSetButton_Click(object sender, RoutedEventArgs e)
    {
      string dbShortName = this.DBShortName;
      if (string.IsNullOrEmpty(dbShortName))
        dbShortName = (m_listBoxSets.SelectedItem as ObjectSet)?.DBName;

      if (string.IsNullOrEmpty(dbShortName))
        return;

      var isElectricalMode = this.IsIDMSelected();
      DialogController.Instance.CreateNewSetDialog.SteTypeVisibility(!isElectricalMode);
      // Preselects the dialog's type from the combobox, e.g. Armature when the armature list is
      // shown.
      DialogController.Instance.CreateNewSetDialog.SelectType(this.GetCurrentSetType());

      if (DialogController.Instance.CreateNewSetDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        string setName = DialogController.Instance.CreateNewSetDialog.SetName;
        var setType = DialogController.Instance.CreateNewSetDialog.SetType;
        // An empty name cancels creation even after OK.
        if (string.IsNullOrEmpty(setName))
          return;

        ObjectSet newSet = null;
        if (isElectricalMode)
        {
          newSet = ObjectsetsManager.Instance.CreateNewElectricalApplianceSet(setName, dbShortName, this.SeriesName);
        }
        else
        {
          newSet = ObjectsetsManager.Instance.CreateNewSet(setType, setName, dbShortName, this.SeriesName);
        }
        // Clearing the fill key makes the next fill reload so the new set appears.
        m_lastFillDBName = string.Empty;
        //после добавления сета для определенной БД, нужно вызвать этот инвалидейт, чтобы список в боковом окошке тоже обновился на такие случаи, 
        //если сет добавляю через наше окно
        if (newSet is SanitarySet)
          ObjectSetSelector.Instance.InvalidateSanitaryDatabases();
        else if (newSet is ArmatureSet)
          ObjectSetSelector.Instance.InvalidateArmatureDatabases();
        else if (newSet is AccessorySet)
          ObjectSetSelector.Instance.InvalidateAccessoryDatabases();

        if (m_isfavorites)
        {
          AddToFavorites(newSet);
          this.UpdateFavoritesSet?.Invoke(this, new EventArgs());
        }

        // In defaults mode the new set becomes a default so it shows in the defaults list.
        if (this.IsActiveDefaultsList)
          ObjectsetsManager.Instance.SetObjectSetAsDefault(newSet);

        if (m_isfavorites)
          FillFavorites();
        else
          Fill();
        // Defaults mode keeps its combobox entry; elsewhere switching to the set's category may
        // refill the list again through the combobox handler.
        if(!IsActiveDefaultsList)
          SwitchModeForSetType(newSet);
        // Done after the switch so the set is looked up in the list of its own category.
        this.SelectSet(newSet);
        if(!m_isObjectBrowserActive)
          this.OnObjectBrowserButton_Click(this, new RoutedEventArgs());
      }
    }

    /// <summary>
    /// Selects the combobox entry of the set's category unless it is already selected; selecting
    /// fires the combobox handler, which refills. Sets of any other category change nothing.
    /// </summary>
    public void SwitchModeForSetType(ObjectSet set)
    {
      if(set is SanitarySet && !this.m_comboboxItemSanitary.IsSelected)
      {
        this.m_comboboxItemSanitary.IsSelected = true;
        return;
      }
      if (set is ArmatureSet && !this.m_comboboxItemArmature.IsSelected)
      {
        this.m_comboboxItemArmature.IsSelected = true;
        return;
      }
      if (set is AccessorySet && !this.m_comboboxItemAccessory.IsSelected)
      {
        this.m_comboboxItemAccessory.IsSelected = true;
        return;
      }
    }

    /// <summary>
    /// While dragging over the type list, every entry except "all objects" shows at full opacity as
    /// a drop target; leaving restores the half opacity of empty groups.
    /// </summary>
    private void OnObjectType_DragEnter(object sender, DragEventArgs e)
    {
      UpdateSetTypesButtonEnableState(true);
    }

    private void OnObjectType_DragLeave(object sender, DragEventArgs e)
    {
      UpdateSetTypesButtonEnableState(false);
    }

    /// <summary>
    /// The entry under the drop point is selected and its objects loaded first, then the scene's
    /// selected objects are added to that group; nothing is added when no object, set or entry is
    /// found.
    /// </summary>
    private void OnObjectType_ItemDrop(object sender, DragEventArgs e)
    {
      Point currentPoint = e.GetPosition(m_listBoxSetObjectTypes);
      this.FillObjectsForType(currentPoint);
      IList<ISanitary> objects2insert = Priteza.Framework.Get.OperationManager.Execute("List<ISanitary> ElneNo::GetSelectedSanitaryObjects(void)") as IList<ISanitary>;
      if (objects2insert == null || objects2insert.Count == 0)
        return;

      if (SelectedSet == null)
        return;

      ObjectTypeWrapper objectTypeWrapper = GetDataFromListBox(m_listBoxSetObjectTypes, e.GetPosition(m_listBoxSetObjectTypes)) as ObjectTypeWrapper;
      if (objectTypeWrapper == null)
        return;

      TypeGroup typeGroup = objectTypeWrapper.TypeGroup;
      foreach (ISanitary sanitary in objects2insert)
        SelectedSet.AddObject(typeGroup, sanitary);

      Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.UpdateSetThumbnail(SelectedSet);
      this.SelectObjectType(typeGroup.Type);
      // Selects the last dropped object if its wrapper is already in the object list.
      if (objects2insert.Count > 0)
        this.SelectSceneObject(objects2insert[objects2insert.Count - 1]);

      UpdateSetTypesButtonEnableState(false);

      // Clearing the fill key makes the refill reload so group counts and thumbnails are current.
      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
        FillFavorites();
      else
        Fill();
    }

    /// <summary>
    /// Objects dropped on the object list go into the selected type without type detection, so a
    /// type entry must be selected.
    /// </summary>
    private void OnListViewTypeObjects_ItemDrop(object sender, DragEventArgs e)
    {
      AddSelectedObjectsToSelectedType(false, GetDropedSanitaryCollection(e));
    }

    /// <summary>
    /// The side browser's selection comes first; when that operation gives no collection, the main
    /// browser's selected objects are used.
    /// </summary>
    private SanitaryCollection GetDropedSanitaryCollection(DragEventArgs e)
    {
      var sanitaryObjects = Priteza.Framework.Get.OperationManager.Execute("bool ElneNo::GetObjectSideBrowserFormSelectedItems()") as Priteza.Datamodel.Sanitary.Sets.SanitaryCollection;
      if (sanitaryObjects != null)
        return sanitaryObjects;

      return Priteza.Framework.Get.SaniSelector.SanitaryBrowserSelectedObjects;
    }

    /// <summary>
    /// A drop on empty space creates a new unnamed set of the type last chosen in the new-set
    /// dialog, unless defaults mode or no database; the target set is then selected and the objects
    /// added where their type fits.
    /// </summary>
    private void OnListBoxSets_ItemDrop(object sender, DragEventArgs e)
    {
      var droppedSet = this.GetDataFromListBox(m_listBoxSets, e.GetPosition(m_listBoxSets)) as ObjectSet;
      if (droppedSet == null)
      {
        if (this.IsActiveDefaultsList || string.IsNullOrEmpty(this.DBShortName))
          return;

        SanitaryCategoryTypes setType = DialogController.Instance.CreateNewSetDialog.SetType;

        string dbShortName = this.DBShortName;
        ObjectSet newSet = ObjectsetsManager.Instance.CreateNewSet(setType, string.Empty, dbShortName, this.SeriesName);
        m_lastFillDBName = string.Empty;
        //после добавления сета для определенной БД, нужно вызвать этот инвалидейт, чтобы список в боковом окошке тоже обновился на такие случаи, 
        //если сет добавляю через наше окно
        if (newSet is SanitarySet)
          ObjectSetSelector.Instance.InvalidateSanitaryDatabases();
        else if (newSet is ArmatureSet)
          ObjectSetSelector.Instance.InvalidateArmatureDatabases();
        else if (newSet is AccessorySet)
          ObjectSetSelector.Instance.InvalidateAccessoryDatabases();

        if (m_isfavorites)
        {
          AddToFavorites(newSet);
          this.UpdateFavoritesSet?.Invoke(this, new EventArgs());
        }
        if(m_isfavorites)
          FillFavorites();
        else
          Fill();
        droppedSet = newSet;
      }

      // Looks the set up in the refilled list by name, database and category; with no match
      // SelectedItem becomes null and AddObjectsToType returns without adding.
      ObjectSet foundSet = null;
      foreach(var set in this.m_listBoxSets.Items)
      {
        ObjectSet itemSet;
        if ((itemSet = (set as ObjectSet)) != null && (itemSet.Name == droppedSet.Name && itemSet.DBName == droppedSet.DBName && itemSet.Category == droppedSet.Category))
        {
          // The loop does not stop, so the last matching item wins.
          foundSet = itemSet;
        }
      }
      this.m_listBoxSets.SelectedItem = foundSet;
      this.AddSelectedObjectsToSelectedType(true, GetDropedSanitaryCollection(e));
    }

    /// <summary>
    /// Picking a type entry loads its objects into the object list.
    /// </summary>
    private void OnListBoxSetObjectTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ObjectTypeWrapper objectTypeWrapper = m_listBoxSetObjectTypes.SelectedItem as ObjectTypeWrapper;
      if (objectTypeWrapper == null)
        return;

      this.FillObjectsForType(objectTypeWrapper.TypeGroup);
    }

    /// <summary>
    /// Hit-tests the point on the type list and loads the group under it; nothing happens without a
    /// selected set or an entry under the point.
    /// </summary>
    private void FillObjectsForType(Point mousePosition)
    {
      if (SelectedSet == null)
        return;

      ObjectTypeWrapper objectTypeWrapper = GetDataFromListBox(m_listBoxSetObjectTypes, mousePosition) as ObjectTypeWrapper;
      if (objectTypeWrapper == null)
        return;

      TypeGroup typeGroup = objectTypeWrapper.TypeGroup;

      this.FillObjectsForType(typeGroup);
      m_lastPickedType = typeGroup;
    }

    /// <summary>
    /// Records the group, cancels a running load and starts a new one; CancelAsync only sets a
    /// flag, so messages are pumped until the worker stops.
    /// </summary>
    private void FillObjectsForType(TypeGroup group)
    {
      m_lastPickedType = group;

      if (m_worker == null)
      {
        m_worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        m_worker.DoWork += new DoWorkEventHandler(FillObjectsForType_DoWork);
        m_worker.ProgressChanged += new ProgressChangedEventHandler(FillObjectsForType_ProgressChanged);
        m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FillObjectsForType_WorkCompleted);
      }

      while (m_worker.IsBusy)
      {
        m_worker.CancelAsync();
        System.Windows.Forms.Application.DoEvents();
      }

      m_setDetailsProgressBar.Value = 0;
      m_setDetailsProgressBar.Visibility = Visibility.Visible;

      // Cleared after the wait, so items the old run reported while waiting are dropped before the
      // new run adds its own.
      m_listViewTypeObjects.Items.Clear();
      // The selected set is copied to a field so the worker thread does not read the list box.
      m_selectedSetForSetType = SelectedSet;
      m_worker.RunWorkerAsync(group);
    }

    /// <summary>
    /// Runs on the worker thread: the "all" group loads every object of the captured set, any other
    /// group enumerates its own objects; each object gets its data loaded if needed and is skipped
    /// if still not initialized.
    /// </summary>
    private void FillObjectsForType_DoWork(object sender, DoWorkEventArgs e)
    {
      TypeGroup workArg = (TypeGroup)e.Argument;
      Priteza.Datamodel.Sanitary.Sets.SanitaryCollection objs = new Priteza.Datamodel.Sanitary.Sets.SanitaryCollection();
      objs.AddRange(workArg.Type == SanitarySubCategoryTypes.SubCategory_Default
        ? m_selectedSetForSetType.GetAllObjects()
        : ((IEnumerable<ISanitary>)workArg));

      int index = 0;
      foreach (ISanitary sanitary in objs)
      {
        if (m_worker.CancellationPending)
          return;

        if (!sanitary.IsInitialized())
          sanitary.LoadRequiredData();

        if (!sanitary.IsInitialized())
          continue;

        // Thumbnail decoding happens here so the UI thread is not blocked; the text reads "order
        // [description]".
        BitmapFrame source = ImageUtils.GetDecodedImage(sanitary.ThumbnailFileName);
        string descr = sanitary.OrderNumber + " [" + sanitary.Description + "]";
        SanitaryObjectWrapper item = new SanitaryObjectWrapper(sanitary, descr, source);
        ++index;
        // Percent uses integer division over all objects, e.g. the 3rd of 8 gives 37; skipped
        // objects still count in the total, so the bar can end below 100.
        m_worker.ReportProgress(index * 100 / objs.Count, item);
      }
    }

    /// <summary>
    /// BackgroundWorker raises this on the thread that started it, so list items are added on the
    /// UI thread.
    /// </summary>
    private void FillObjectsForType_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      m_setDetailsProgressBar.Value = e.ProgressPercentage;
      m_listViewTypeObjects.Items.Add(e.UserState);
    }

    /// <summary>
    /// Hides the bar when the run ends, cancelled or not.
    /// </summary>
    private void FillObjectsForType_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      m_setDetailsProgressBar.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Hit-tests the point in listBox coordinates and walks visual parents until one is a container
    /// mapping to an item; returns null before the type list exists, when nothing is hit or when
    /// the walk reaches the list itself.
    /// </summary>
    private object GetDataFromListBox(System.Windows.Controls.ListBox listBox, Point point)
    {
      if (m_listBoxSetObjectTypes == null)
        return null;

      UIElement element = listBox.InputHitTest(point) as UIElement;
      if (element == null)
        return null;

      object obj = DependencyProperty.UnsetValue;
      while (obj == DependencyProperty.UnsetValue)
      {
        if (element != null)
        {
          obj = listBox.ItemContainerGenerator.ItemFromContainer(element);
          if (obj == DependencyProperty.UnsetValue)
            element = System.Windows.Media.VisualTreeHelper.GetParent(element) as UIElement;
          // Reaching the list itself means the point was on its background, e.g. empty space below
          // the last set, which OnListBoxSets_ItemDrop treats as creating a new set.
          if (element == listBox)
            return null;
        }
        else
          return null;
      }

      if (obj == DependencyProperty.UnsetValue)
        return null;

      return obj;
    }

    /// <summary>
    /// Uses the selected set's database, else DBShortName; returns null when neither gives a name
    /// or the database is not found.
    /// </summary>
    private List<ISanitary> GetAllSanitaryObjects()
    {
      string dbName = SelectedSet?.DBName;
      if (string.IsNullOrEmpty(dbName))
        dbName = this.DBShortName;

      if (string.IsNullOrEmpty(dbName))
        return null;
      
      var db = SanitaryDatabaseManager.Instance.GetDatabase(dbName);
      if (db == null)
        return null;

      return SanitaryDatabaseManager.Instance.GetSanitaryObjects(db);
    }

    /// <summary>
    /// Automatic creation is skipped for IDM databases; all objects of the current database are
    /// offered.
    /// </summary>
    private void OnButtonCreateSetsAutomatically_Click(object sender, RoutedEventArgs e)
    {
      if (this.IsIDMSelected())
        return;

      List<ISanitary> saniObjects = GetAllSanitaryObjects();
      this.CreateSetsAutomatically(saniObjects);
    }

    #region CreateSets
    /// <summary>
    /// Null or empty input shows a warning; otherwise it shows progress, disables the button,
    /// subscribes to the manager's events (removed again in OnCreateAutoSets_WorkCompleted) and
    /// starts creation.
    /// </summary>
    public void CreateSetsAutomatically(List<ISanitary> saniObjects, string autoSetsName = null)
    {
      if (saniObjects == null || saniObjects.Count == 0)
      {
        PritezaMessageBox.Show(Priteza.Framework.FrameworkStrings.NO_OBJECTS_SELECTED, PritezaMessageBoxTypes.Warning, false, null);
        return;
      }

      m_setsProgressBar.Value = 0;
      m_progressBarGrid.Visibility = Visibility.Visible;
      m_buttonCreateAutoSets.IsEnabled = false;

      ObjectsetsManager.Instance.OnCreateAutoSets_ProgressChanged += OnCreateAutoSets_ProgressChangedHandler;
      ObjectsetsManager.Instance.OnCreateAutoSets_WorkCompleted += OnCreateAutoSets_WorkCompleted;
      ObjectsetsManager.Instance.CreateSetsAutomatically(saniObjects, this.DBShortName, this.SeriesName, autoSetsName);
      // Cleared so the refill run on completion reloads.
      m_lastFillDBName = string.Empty;
    }

    /// <summary>
    /// Same flow for a list of (name, objects) pairs; only DBShortName is passed, not SeriesName.
    /// </summary>
    public void CreateSetsAutomatically(List<Tuple<string, List<ISanitary>>> series)
    {
      if (series == null || series.Count == 0)
      {
        PritezaMessageBox.Show(Priteza.Framework.FrameworkStrings.NO_OBJECTS_SELECTED, PritezaMessageBoxTypes.Warning, false, null);
        return;
      }

      m_setsProgressBar.Value = 0;
      m_progressBarGrid.Visibility = Visibility.Visible;
      m_buttonCreateAutoSets.IsEnabled = false;

      ObjectsetsManager.Instance.OnCreateAutoSets_ProgressChanged += OnCreateAutoSets_ProgressChangedHandler;
      ObjectsetsManager.Instance.OnCreateAutoSets_WorkCompleted += OnCreateAutoSets_WorkCompleted;
      ObjectsetsManager.Instance.CreateSetsAutomatically(series, this.DBShortName);
      m_lastFillDBName = string.Empty;
    }

    private void OnCreateAutoSets_ProgressChangedHandler(object sender, ProgressChangedEventArgs e)
    {
      m_setsProgressBar.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// Unsubscribes first so later runs do not update this control, restores the UI, refills and,
    /// when sets were created, invalidates the selector's sanitary and armature database lists.
    /// </summary>
    private void OnCreateAutoSets_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      ObjectsetsManager.Instance.OnCreateAutoSets_ProgressChanged -= OnCreateAutoSets_ProgressChangedHandler;
      ObjectsetsManager.Instance.OnCreateAutoSets_WorkCompleted -= OnCreateAutoSets_WorkCompleted;

      m_progressBarGrid.Visibility = Visibility.Collapsed;
      m_buttonCreateAutoSets.IsEnabled = true;
      if (m_isfavorites)
        FillFavorites();
      else
        Fill();

      this.UpdateControls();

      // With no sets created an info box is shown and the selector lists are not invalidated.
      if (ObjectsetsManager.GetNumberOfSetsCreated() == 0)
      {
        PritezaMessageBox.Show(
          Priteza.Framework.FrameworkStrings.NO_OBJECT_SETS_WERE_CREATED,
          PritezaMessageBoxTypes.Info, false, null);
        return;
      }

      ObjectSetSelector.Instance.InvalidateSanitaryDatabases();
      ObjectSetSelector.Instance.InvalidateArmatureDatabases();
    }
    #endregion

    /// <summary>
    /// After confirmation, each selected set is removed, or in defaults mode only unset as default
    /// of its category; any other category throws. In favorites mode the event is raised and the
    /// sets are dropped from favorites before the refill, while the selection still holds them.
    /// </summary>
    private void OnButtonRemove_Click(object sender, RoutedEventArgs e)
    {
      if (SelectedSet == null)
        return;

      System.Windows.Forms.DialogResult result = PritezaMessageBox.Show(
          Priteza.Framework.FrameworkStrings.ARE_YOU_SURE_TO_REMOVE_SELECTED_SET,
          PritezaMessageBoxTypes.YesNo, false, null);

      if (result != System.Windows.Forms.DialogResult.Yes)
        return;

      foreach (ObjectSet set in m_listBoxSets.SelectedItems)
      {
        if (this.IsActiveDefaultsList)
          switch (set.Category)
          {
            case SanitaryCategoryTypes.Category_Armature:
              Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet = null;
              break;
            case SanitaryCategoryTypes.Category_Accessory:
              Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet = null;
              break;
            case SanitaryCategoryTypes.Category_Sanitary:
              Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet = null;
              break;
            default:
              throw new NotImplementedException("Unknown object set category");
          }
        else
          ObjectsetsManager.Instance.RemoveSet(set);
      }

      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
      {
        this.UpdateFavoritesSet?.Invoke(this, new EventArgs());
        this.RemoveFromFavorite();
        this.FillFavorites();
      }
      else
        this.Fill();
    }

    /// <summary>
    /// Climbs logical parents recursively until one is a ScrollViewer; null when none is found.
    /// </summary>
    private FrameworkElement GetParentScrollViewer(FrameworkElement element)
    {
      if (element == null)
        return null;

      if (element.Parent is ScrollViewer)
        return element.Parent as FrameworkElement;

      return this.GetParentScrollViewer(element.Parent as FrameworkElement);
    }

    /// <summary>
    /// Scrolls the enclosing ScrollViewer by the wheel delta, e.g. one notch up (Delta 120) lowers
    /// the offset by 120; Handled stops the inner list from scrolling as well.
    /// </summary>
    private void OnListViewMain_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
      FrameworkElement parent = this.GetParentScrollViewer(sender as FrameworkElement);
      if (parent == null)
        return;

      ScrollViewer scrollViewer;
      if ((scrollViewer = (parent as ScrollViewer)) == null)
        return;

      scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - (double)e.Delta);
      e.Handled = true;
    }

    /// <summary>
    /// Acts on the sets currently listed, so a search filter limits what is removed; defaults mode
    /// clears all three defaults instead of removing sets.
    /// </summary>
    private void OnButtonRemoveAllSets_Click(object sender, RoutedEventArgs e)
    {
      if (m_listBoxSets.Items.Count == 0)
        return;


      System.Windows.Forms.DialogResult result = PritezaMessageBox.Show(
          Priteza.Framework.FrameworkStrings.ARE_YOU_SURE_TO_REMOVE_ALL_SETS,
          PritezaMessageBoxTypes.YesNo, false, null);

      if (result != System.Windows.Forms.DialogResult.Yes)
        return;

      if (this.IsActiveDefaultsList)
      {
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultAccessorySet = null;
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultArmatureSet = null;
        Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.DefaultSanitarySet = null;
      }
      else
      {
        foreach (object item in m_listBoxSets.Items)
        {
          ObjectSet set = item as ObjectSet;
          if (set != null)
            ObjectsetsManager.Instance.RemoveSet(set);
        }
      }

      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
      {
        this.FillFavorites();
      }
      else
        this.Fill();
    }

    /// <summary>
    /// Removes every selected object from the selected set, then rebuilds the type list keeping the
    /// chosen group by index and refreshes the set thumbnail.
    /// </summary>
    private void OnButtonDeleteObject_Click(object sender, RoutedEventArgs e)
    {
      if (SelectedSet == null || m_listViewTypeObjects.SelectedItems == null)
        return;

      foreach (var item in m_listViewTypeObjects.SelectedItems)
      {
        SanitaryObjectWrapper objectItem = item as SanitaryObjectWrapper;
        if (objectItem != null) 
          ObjectsetsManager.Instance.RemoveObject(SelectedSet, objectItem.Sanitary);
      }

      int selectedGroupIndex = m_listBoxSetObjectTypes.SelectedIndex;
      this.UpdateControls();
      m_listBoxSetObjectTypes.SelectedIndex = selectedGroupIndex;
      this.UpdateCurrentSetThumbnail();
    }

    /// <summary>
    /// Does nothing when no set is selected.
    /// </summary>
    private void UpdateCurrentSetThumbnail()
    {
      var objectSet = m_listBoxSets.SelectedItem as ObjectSet;
      if (objectSet == null)
        return;

      ObjectsetsManager.Instance.UpdateSetThumbnail(objectSet);
    }

    /// <summary>
    /// Renames through the dialog prefilled with the current name, refills, then reselects
    /// SelectedSet as read after the refill.
    /// </summary>
    private void OnButtonRename_Click(object sender, RoutedEventArgs e)
    {
      if (SelectedSet == null)
        return;

      DialogController.Instance.RenameSetDialog.SetName = SelectedSet.Name;
      if (DialogController.Instance.RenameSetDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        ObjectsetsManager.Instance.RenameSet(SelectedSet, DialogController.Instance.RenameSetDialog.SetName);
        UpdateControls();
        m_lastFillDBName = string.Empty;
        if (m_isfavorites)
          FillFavorites();
        else
          Fill();

        this.SelectSet(SelectedSet);
      }
    }

    /// <summary>
    /// With detectType each object goes into the group its type fits, and non-fitting ones are
    /// skipped; without it a selected type entry is required and every object goes into that group.
    /// Afterwards the type and last inserted object are selected and the list refills.
    /// </summary>
    private void AddObjectsToType(IEnumerable<ISanitary> objects, bool detectType)
    {
      if (SelectedSet == null)
        return;

      ObjectTypeWrapper objectTypeWrapper = m_listBoxSetObjectTypes.SelectedItem as ObjectTypeWrapper;
      if (!detectType && objectTypeWrapper == null)
        return;

      SanitarySubCategoryTypes defaultType = SanitarySubCategoryTypes.SubCategory_Default;
      ISanitary lastInsertedObject = null;
      foreach (ISanitary insert2sanitary in objects)
      {
        if (detectType)
        {
          bool res = SelectedSet.AddObjectIfTypeFits(insert2sanitary);
          // Tracks the subcategory of the last processed object even when it did not fit, e.g. for
          // objects A then B the type of B is selected.
          defaultType = insert2sanitary.GetObjectSubcategory();
          if (!res)
            continue;
        }
        else
          SelectedSet.AddObject(objectTypeWrapper.TypeGroup, insert2sanitary);

        lastInsertedObject = insert2sanitary;
      }

      Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.UpdateSetThumbnail(SelectedSet);
      if (!detectType)
        defaultType = objectTypeWrapper.TypeGroup.Type;

      this.SelectObjectType(defaultType);
      if (lastInsertedObject != null)
        this.SelectSceneObject(lastInsertedObject);

      UpdateSetTypesButtonEnableState(false);

      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
        FillFavorites();
      else
        Fill();
    }

    /// <summary>
    /// An empty collection adds nothing.
    /// </summary>
    private void AddSelectedObjectsToSelectedType(bool detectType, Priteza.Datamodel.Sanitary.Sets.SanitaryCollection sanitaryObjects)
    {
      if (sanitaryObjects.Count == 0)
        return;

      this.AddObjectsToType(sanitaryObjects, detectType);
    }

    /// <summary>
    /// Sets opacity on every type entry except "all objects": full when enableExplicitly is true or
    /// the group has objects, else 0.5; entries without a generated container are skipped.
    /// </summary>
    private void UpdateSetTypesButtonEnableState(bool enableExplicitly)
    {
      foreach (ObjectTypeWrapper item in m_listBoxSetObjectTypes.Items)
      {
        if (item.TypeGroup.Type != SanitarySubCategoryTypes.SubCategory_Default)
        {
          ListBoxItem itemType = m_listBoxSetObjectTypes.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
          if (itemType != null)
            itemType.Opacity = (enableExplicitly || item.TypeGroup.Count > 0) ? 1.0 : 0.5;
        }
      }
    }

    /// <summary>
    /// Clears the selection, then selects the wrapper holding this exact object and scrolls to it;
    /// without a generated container only SelectedItem is set.
    /// </summary>
    private void SelectSceneObject(ISanitary sanitary)
    {
      m_listViewTypeObjects.SelectedItem = null;
      foreach (SanitaryObjectWrapper item in m_listViewTypeObjects.Items)
      {
        if (item.Sanitary == sanitary)
        {
          m_listViewTypeObjects.SelectedItem = item;
          ListViewItem obj = m_listViewTypeObjects.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
          if (obj == null)
            break;

          obj.IsSelected = true;
          m_listViewTypeObjects.ScrollIntoView(obj);
          return;
        }
      }
    }

    /// <summary>
    /// SelectedSet must not be null, as it is used without a check; objects are added only when the
    /// set has a group of the given type, and no refill is done here.
    /// </summary>
    public void AddItemsToType(Priteza.Datamodel.Sanitary.Sets.SanitaryCollection sanitaryObjects, SanitarySubCategoryTypes type)
    {
      TypeGroup group = SelectedSet.TypeGroups.FirstOrDefault(
          typeGroupInternal => typeGroupInternal.Type == type);
      if (group == null)
        return;

      foreach (ISanitary sanitary in sanitaryObjects)
        SelectedSet.AddObject(group, sanitary);

      Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.UpdateSetThumbnail(SelectedSet);
      this.SelectObjectType(type);
      if (sanitaryObjects.Count > 0)
        this.SelectSceneObject(sanitaryObjects[sanitaryObjects.Count - 1]);

      UpdateSetTypesButtonEnableState(false);
    }

    /// <summary>
    /// Clears the selection and selects the first entry of the given type, or the first entry for
    /// the sentinel; with no match nothing stays selected.
    /// </summary>
    private void SelectObjectType(SanitarySubCategoryTypes type)
    {
      m_listBoxSetObjectTypes.SelectedItem = null;
      foreach (ObjectTypeWrapper item in m_listBoxSetObjectTypes.Items)
      {
        if ((type == SelectFirstTypeSubCategory) || (item.TypeGroup.Type == type))
        {
          m_listBoxSetObjectTypes.SelectedItem = item;
          return;
        }
      }
    }

    public event SelectionChangedHandler SaniObjectSelectionChanged;

    /// <summary>
    /// Forwards the object of the selected wrapper; nothing is raised when the selection is
    /// cleared.
    /// </summary>
    private void OnListViewTypeObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      SanitaryObjectWrapper objectWrapper = m_listViewTypeObjects.SelectedItem as SanitaryObjectWrapper;
      if (objectWrapper != null)
        this.SaniObjectSelectionChanged?.Invoke(objectWrapper.Sanitary);
    }

    /// <summary>
    /// Swaps the search caption for the text box and focuses it; Handled stops the click from
    /// reaching parents.
    /// </summary>
    private void OnSearchBorder_MouseDown(object sender, MouseButtonEventArgs e)
    {
      m_searchTextBlock.Visibility = Visibility.Collapsed;
      m_textBoxSearch.Visibility = Visibility.Visible;
      m_textBoxSearch.Focus();
      e.Handled = true;
    }

    /// <summary>
    /// Clearing the text fires TextChanged, which restores the full list.
    /// </summary>
    private void OnImageSearch_MouseDown(object sender, MouseButtonEventArgs e)
    {
      m_textBoxSearch.Text = string.Empty;
    }

    /// <summary>
    /// Swaps the search and clear images, refilters m_allSets without reloading, keeps the previous
    /// set selected by name and database (or the first one) and rebuilds the type list.
    /// </summary>
    private void OnTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (string.IsNullOrEmpty(m_textBoxSearch.Text))
      {
        m_imageSearch.Source = Get.SkinManager.GetImageById("UpdatesManager\\Search.png").ToImageSource();
      }
      else
      {
        m_imageSearch.Source = Get.SkinManager.GetImageById("UpdatesManager\\Delete.png").ToImageSource();
      }

      List<ObjectSet> setsForShowing = GetFilteredSets(m_allSets);
      ObjectSet currentSelectedSet = m_listBoxSets.SelectedItem as ObjectSet;
      m_listBoxSets.Items.Clear();
      foreach (ObjectSet set in setsForShowing)
        m_listBoxSets.Items.Add(set);

      if (currentSelectedSet != null)
        this.SelectSet(currentSelectedSet);

      UpdateControls();
    }

    /// <summary>
    /// Delete acts only when a list item has focus: in the sets list it removes sets, in the object
    /// list it deletes objects; ListView derives from ListBox, so the same cast finds both.
    /// </summary>
    private void OnPreviewKeyDownHandler(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == System.Windows.Input.Key.Delete)
      {
        ListBoxItem focusedControl;
        if ((focusedControl = (Keyboard.FocusedElement as ListBoxItem)) == null)
          return;

        ListBox listBoxParent;
        if ((listBoxParent = (ItemsControl.ItemsControlFromItemContainer(focusedControl) as ListBox)) == null)
          return;

        if (listBoxParent == m_listBoxSets)
          OnButtonRemove_Click(sender, e);
        else
          if (listBoxParent == m_listViewTypeObjects)
          OnButtonDeleteObject_Click(sender, e);
      }
    }

    private void OnButtonObjectProperties_Click(object sender, RoutedEventArgs e)
    {
      this.ShowSelectedObjectProperties();
    }

    public event ObjectSetsControl.ShowObjectPropertiesHandler ShowObjectProperties;

    /// <summary>
    /// Ignored until InitControls has run; then lists sets of every brand and reloads.
    /// </summary>
    private void OnAllManufacturersSets_Checked(object sender, RoutedEventArgs e)
    {
      if (!m_controlsInitialized)
        return;

      ObjectSetSelector.Instance.UseAllBrands = true;
      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
      {
        this.FillFavorites();
      }
      else
        Fill();
    }

    /// <summary>
    /// Unlike the Checked handler, this has no initialization check.
    /// </summary>
    private void OnAllManufacturersSets_Unchecked(object sender, RoutedEventArgs e)
    {
      ObjectSetSelector.Instance.UseAllBrands = false;
      m_lastFillDBName = string.Empty;
      if (m_isfavorites)
      {
        this.FillFavorites();
      }
      else
        Fill();
    }

    public event EventHandler OnSetDoubleClicked;
    /// <summary>
    /// Raised with a null sender and empty arguments.
    /// </summary>
    private void OnMouse_DoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (OnSetDoubleClicked != null)
        OnSetDoubleClicked(null, EventArgs.Empty);
    }

    /// <summary>
    /// Copied objects are added with type detection; nothing happens when none were copied.
    /// </summary>
    private void OnMenuItemPaste_Click(object sender, RoutedEventArgs e)
    {
      List<ISanitary> copyObjects = this.GetCopyObjects();
      if (copyObjects.Count <= 0)
        return;

      this.AddObjectsToType(copyObjects, true);
    }

    /// <summary>
    /// The context menu enables this only when exactly one set is selected.
    /// </summary>
    private void OnMenuItemSetAsDefault_Click(object sender, RoutedEventArgs e)
    {
      ObjectsetsManager.Instance.SetObjectSetAsDefault(SelectedSet);
    }

    private void OnMenuItemAddToFavorites_Click(object sender, RoutedEventArgs e)
    {
      foreach (ObjectSet item in m_listBoxSets.SelectedItems)
        AddToFavorites(item);
    }

    /// <summary>
    /// Adds sanitary, armature and accessory sets to favorites through the operation manager; any
    /// other category throws.
    /// </summary>
    private static void AddToFavorites(ObjectSet item)
    {
      switch (item.Category)
      {
        case SanitaryCategoryTypes.Category_Accessory:
        case SanitaryCategoryTypes.Category_Armature:
        case SanitaryCategoryTypes.Category_Sanitary:
          Get.OperationManager.Execute("void ElneNo::AddSetToFavorites(ObjectSet, bool)", item, true);
          break;
        default:
          throw new NotImplementedException("Unknown object set category");
      }
    }

    public event EventHandler OnSetRemoveFromFavorites;
    private void OnMenuItemRemoveFromFavorites_Click(object sender, RoutedEventArgs e)
    {
      RemoveFromFavorite();
    }

    /// <summary>
    /// Drops each selected set from the local favorites list, which is the list passed to
    /// SetFavoritesObjects, and from the stored favorites; in favorites mode it then forces a
    /// refill and raises OnSetRemoveFromFavorites.
    /// </summary>
    private void RemoveFromFavorite()
    {
      var sets = m_listBoxSets.SelectedItems;
      foreach (ObjectSet item in sets)
      {
        if (m_favoritesSets != null)
        {
          if (m_favoritesSets.Contains(item))
            m_favoritesSets.Remove(item);
        }

        Get.OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", item, true);
      }

      if (m_isfavorites)
      {
        this.FillFavorites(true);

        OnSetRemoveFromFavorites?.Invoke(this, new EventArgs());
      }
    }

    /// <summary>
    /// Regenerates the thumbnail of each selected set, then refills with the usual key check.
    /// </summary>
    private void OnMenuItemRegeneratePreview_Click(object sender, RoutedEventArgs e)
    {
      foreach (ObjectSet item in m_listBoxSets.SelectedItems)
        ObjectsetsManager.Instance.UpdateSetThumbnail(item);
     
      if (m_isfavorites)
        FillFavorites();
      else
        Fill();
    }

    /// <summary>
    /// Gives an empty list when the operation returns null or another type, so callers can check
    /// Count directly.
    /// </summary>
    private List<ISanitary> GetCopyObjects()
    {
      return Get.OperationManager.Execute("List<ISanitary> ElneNo::GetCopyObjects(void)") as List<ISanitary> ?? new List<ISanitary>();
    }

    /// <summary>
    /// Enables paste only when objects were copied and set commands by selection count;
    /// remove-from-favorites shows when every selected set is a favorite, add-to-favorites
    /// otherwise, e.g. with no set selected the loop never runs and remove shows.
    /// </summary>
    private void OnPasteMenu_Opened(object sender, RoutedEventArgs e)
    {
      m_menuItemPaste.IsEnabled = GetCopyObjects().Count > 0;
      m_menuItemPasteObject.IsEnabled = m_menuItemPaste.IsEnabled;

      m_menuItemSetAsDefault.IsEnabled = m_listBoxSets.SelectedItems.Count == 1;
      m_menuItemRegeneratePreview.IsEnabled = m_listBoxSets.SelectedItems.Count > 0;
      m_menuItemRename.IsEnabled = m_listBoxSets.SelectedItems.Count > 0;
      m_menuItemRemove.IsEnabled = m_listBoxSets.SelectedItems.Count > 0;

      bool areAllFavorites = true;
      foreach (ObjectSet item in m_listBoxSets.SelectedItems)
      {
        if (!(bool)Get.OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", item))
        {
          areAllFavorites = false;
          break;
        }
      }

      m_menuItemAddToFavorites.Visibility = Visibility.Collapsed;
      m_menuItemRemoveFromFavorites.Visibility = Visibility.Collapsed;
      if (areAllFavorites)
      {
        m_menuItemRemoveFromFavorites.Visibility = Visibility.Visible;
      }
      else
      {
        m_menuItemAddToFavorites.Visibility = Visibility.Visible;
      }
    }

    private void OnMenuItemProperties_Click(object sender, RoutedEventArgs e)
    {
      ShowSelectedObjectProperties();
    }

    /// <summary>
    /// Does nothing without a selected object or a subscriber.
    /// </summary>
    private void ShowSelectedObjectProperties()
    {
      var objectWrapper = m_listViewTypeObjects.SelectedItem as SanitaryObjectWrapper;
      if (objectWrapper != null && ShowObjectProperties != null)
        ShowObjectProperties(objectWrapper.Sanitary);
    }

    /// <summary>
    /// Moves the selected object to index 0 of its group, e.g. from index 3 to 0 so those before it
    /// shift down one; an object already first or not found (index 0 or -1) is left alone.
    /// </summary>
    private void OnMenuItemTakeFirst_Click(object sender, RoutedEventArgs e)
    {
      var sanObj = m_listViewTypeObjects.SelectedItem as SanitaryObjectWrapper;
      if (sanObj == null || sanObj.Sanitary == null)
        return;

      var objWrapper = m_listBoxSetObjectTypes.SelectedItem as ObjectTypeWrapper;
      if (objWrapper == null)
        return;

      var saniObj = sanObj.Sanitary;
      // With the "all objects" entry selected the group comes from the object's type, otherwise
      // from the selected entry; the reference check works because TypeGroupAll is cached.
      var subType = (TypeGroupAll == objWrapper)
        ? SelectedSet.GetSubCategoryType(saniObj.GetObjectType())
        : objWrapper.TypeGroup.Type;

      var typeGroup = SelectedSet.GetTypeGroup(subType);
      if (typeGroup == null)
        return;

      var index = typeGroup.IndexOf(saniObj);
      if (index <= 0)
        return;

      typeGroup.RemoveAt(index);
      typeGroup.Insert(0, saniObj);

      ObjectsetsManager.Instance.UpdateSetThumbnail(SelectedSet);
      this.UpdateControls();
    }

    /// <summary>
    /// Each copied object goes into the group its type fits or else into the selected group; an
    /// object counts as inserted only when that group's count grew, and the list refills only if
    /// something was inserted.
    /// </summary>
    private void OnMenuItemPasteObject_Click(object sender, RoutedEventArgs e)
    {
      if (SelectedSet == null)
        return;

      var copyObjects = GetCopyObjects();
      if (copyObjects.Count == 0)
        return;

      ISanitary lastInsertedObject = null;
      ObjectTypeWrapper objectTypeWrapper = m_listBoxSetObjectTypes.SelectedItem as ObjectTypeWrapper;
      foreach (ISanitary copyObject in copyObjects)
      {
        if (SelectedSet.AddObjectIfTypeFits(copyObject))
        {
          lastInsertedObject = copyObject;
        }
        else if (objectTypeWrapper != null)
        {
          int prevCount = objectTypeWrapper.TypeGroup.Count;
          SelectedSet.AddObject(objectTypeWrapper.TypeGroup, copyObject);
          if (objectTypeWrapper.TypeGroup.Count > prevCount)
            lastInsertedObject = copyObject;
        }
      }

      if (lastInsertedObject != null)
      {
        Priteza.Framework.Document.Selectors.ObjectsetsManager.Instance.UpdateSetThumbnail(SelectedSet);
        m_lastFillDBName = string.Empty;
        if (m_isfavorites)
        {
          this.FillFavorites();
        }
        else
          Fill();
      }
    }

    /// <summary>
    /// Keeps the caller's list itself, so RemoveFromFavorite removes items from that same list.
    /// </summary>
    public void SetFavoritesObjects(List<ObjectSet> favoritesSets)
    {
      m_favoritesSets = favoritesSets;
    }

    /// <summary>
    /// Shows the search caption again when focus leaves an empty search box.
    /// </summary>
    private void M_searchTextBlock_LostFocus(object sender, RoutedEventArgs e)
    {
      if(m_textBoxSearch.Text == string.Empty)
      {
        m_searchTextBlock.Visibility = Visibility.Visible;
        m_textBoxSearch.Visibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// The flag and caption show the requested state before the event lets the host open or close
    /// the browser.
    /// </summary>
    private void OnObjectBrowserButton_Click(object sender, RoutedEventArgs e)
    {
      this.UpdateObjectBrowserButtonContent(!m_isObjectBrowserActive);
      ShowObjectSideBrowserForm?.Invoke(this, new EventArgs());
    }

    bool m_isObjectBrowserActive = false;
    /// <summary>
    /// Sets the flag and switches the caption between hide and show.
    /// </summary>
    public void UpdateObjectBrowserButtonContent(bool showBrowser)
    {
      m_isObjectBrowserActive = showBrowser;
      m_objectBrowserButton.Content = m_isObjectBrowserActive ? FrameworkStrings.HIDE_FAST_BROWSER: FrameworkStrings.SHOW_FAST_BROWSER;
    }

    /// <summary>
    /// Ignored until controls are ready; clearing the picked type makes UpdateControls start on the
    /// "all objects" entry, then the list refills and SetTypeChanged is raised.
    /// </summary>
    private void OnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (!this.m_controlsInitialized)
        return;
      this.m_lastPickedType = null;
      if(this.m_isfavorites)
        this.FillFavorites();
      else
        this.Fill();

      this.SetTypeChanged?.Invoke(this, new EventArgs());
    }
  }
}
