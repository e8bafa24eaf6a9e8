/*
 * A side-bar control with one button per database type. InitControl tags each button with its
 * DatabaseTypes value, loads skin images and subscribes to theme and language changes. Every click
 * handler passes a fixed type to NotifySelectionChanged. That method marks the matching button as
 * selected, records the change, informs CommonDatabaseManager and then raises BrowserChanged.
 * UpdateButtonSettings sets each tagged button's visibility and shortcut text. ProcessKey and
 * UpdateButtonsHeight then work only from that visible set, so InitControl must run before the
 * settings, selection or key methods can find any tagged button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Priteza.Utils.WPF;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.DB;
using Priteza.Datamodel;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace WPFControls.Basket
{
   /// <summary>
   /// Interaction logic for DatabaseSelectorListClontrol.xaml
   /// </summary>
   public partial class DatabaseSelectorListClontrol : UserControl
   {
      /// <summary>
      /// Upper limit for a button's height in UpdateButtonsHeight and in its leftover-pixel pass.
      /// GetPreferredHeight uses the same figure as a literal 60 per button.
      /// </summary>
      private const int m_defaultButtonHeight = 60;
    
      #region Init

      /// <summary>
      /// Only builds the XAML tree. Tags, images, strings and event subscriptions come later, from
      /// InitControl and InitStringResources.
      /// </summary>
      public DatabaseSelectorListClontrol()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Called after the InitializeComponent
      /// </summary>
      internal void InitControl()
      {
         // Images are loaded here at start-up and again each time the skin theme changes.
         InitSkinResouses();
         // Each Tag links a button to its database type. UpdateButtonSettings and
         // SetSelectedDbType read these Tags and skip any button whose Tag is null, such as the
         // settings button, which gets no Tag here. The click handlers pass their own literal
         // types, so changing a button's type means editing both its Tag and its handler.
         m_buttonAccessory.Tag = DatabaseTypes.Accessory;
         m_buttonAccessorySets.Tag = DatabaseTypes.AccessorySets;
         m_buttonArmature.Tag = DatabaseTypes.Armature;
         m_buttonArmatureSets.Tag = DatabaseTypes.ArmatureSets;
         m_buttonBoard.Tag = DatabaseTypes.TileBoards;
         m_buttonCustomTilePattern.Tag = DatabaseTypes.CustomTilePattern;
         m_buttonGrouts.Tag = DatabaseTypes.Grout;
         m_buttonLights.Tag = DatabaseTypes.Lights;
         m_buttonLightTemplates.Tag = DatabaseTypes.LightTemplates;
         m_buttonMaterials.Tag = DatabaseTypes.Materials;
         m_buttonMurals.Tag = DatabaseTypes.Murals;
         m_buttonObjectAperture.Tag = DatabaseTypes.Aperture;
         m_buttonObjectLibrary.Tag = DatabaseTypes.ObjectCatalog;
         m_buttonProjectMedia.Tag = DatabaseTypes.ProjectMedia;
         m_buttonProjects.Tag = DatabaseTypes.Project;
         m_buttonQuickRoom.Tag = DatabaseTypes.QuickRooms;
         m_buttonRoofs.Tag = DatabaseTypes.RoofDormer;
         m_buttonSanitary.Tag = DatabaseTypes.Sanitary;
         m_buttonKitchen.Tag = DatabaseTypes.Kitchen;
         m_buttonKitchenTemplates.Tag = DatabaseTypes.KitchenTemplates;
         m_buttonSanitarySets.Tag = DatabaseTypes.SanitarySets;
         m_buttonSky.Tag = DatabaseTypes.Environment;
         m_buttonTilePattern.Tag = DatabaseTypes.TilePattern;
         m_buttonTiles.Tag = DatabaseTypes.Tile;
         m_buttonQRBasket.Tag = DatabaseTypes.QRBasket;
         m_buttonEdge.Tag = DatabaseTypes.Edges;
         m_buttonSymbolLibrary.Tag = DatabaseTypes.SymbolLibrary;
         m_buttonShowerDrainGroups.Tag = DatabaseTypes.ShowerDrainGroups;
         m_buttonTilingOptimization.Tag = DatabaseTypes.TilingOptimization;
         m_buttonSanitaryLayout.Tag = DatabaseTypes.SanitaryLayout;
         m_buttonSanitaryLayoutTemplates.Tag = DatabaseTypes.SanitaryLayoutTemplates;
         m_buttonViewpoints.Tag = DatabaseTypes.Viewpoints;
         m_buttonTilesets.Tag = DatabaseTypes.TileSets;

         // Both are static events, so images and text are refreshed when the theme or language
         // changes while the control exists.
         SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
         UIManager.ChangeLanguageEvent += InitStringResources;

         // In lite mode the settings button is collapsed. It is still counted by the loops that
         // walk m_mainPanel, but they only look at visible buttons.
         if (UIManager.IsLiteMode)
         {
            m_buttonSttings.Visibility = Visibility.Collapsed;
         }
      }

      /// <summary>
      /// Shows the kitchen button's extra label, whose text InitStringResources sets to
      /// FrameworkStrings.NEW.
      /// </summary>
      public void ShowKitchenNewLabel()
      {
         m_buttonKitchen.VisibilityNewLabel = Visibility.Visible;
      }

      /// <summary>
      /// Splits the available height among the visible buttons, caps each at m_defaultButtonHeight,
      /// chooses an image size from the result, and then spreads the pixels lost to integer
      /// truncation. Example with a DPI factor of 1, height 700, header 40 and 12 visible buttons:
      /// (700-10-40)/12 = 54. Total = 54*12+10 = 658. Free space = 700-658-40-1 = 1, so the first
      /// button grows to 55.
      /// </summary>
      public void UpdateButtonsHeight(int height, int headerHeight)
      {
         // Find the number of visible buttons
         int buttonsCount = 0;
         foreach (var child in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = child as SBDatabaseSelectorButton;
            if (button != null && button.Visibility == Visibility.Visible)
            {
               buttonsCount++;
            }
         }

         // With no visible buttons there is nothing to size, and continuing would divide by zero.
         if (buttonsCount == 0) return;

         // Divides the pixel height by the value CompensateDpi returns for 1, which converts it
         // into the units the buttons are sized in.
         double heightDpi = height / Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(1d);
         // Subtracts a 10-unit margin and the header before sharing the rest. The cast truncates,
         // so the remainder is handed out later.
         int preferedHeight = (int)((heightDpi - 10 - headerHeight) / buttonsCount);
         if (preferedHeight > m_defaultButtonHeight) preferedHeight = m_defaultButtonHeight;
         // The result is negative when the header plus the margin exceed the height. It is clamped
         // to 0 so that no negative height is assigned.
         if (preferedHeight < 0) preferedHeight = 0;
         // Height taken up by the visible buttons plus the margin. It is used below to work out
         // the space still left over.
         double totalHeight = preferedHeight * buttonsCount + 10;

         // Update buttons sizes
         foreach (var child in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = child as SBDatabaseSelectorButton;
            if (button != null)
            {
               // Every SBDatabaseSelectorButton child gets this height, whether it is visible or
               // collapsed.
               button.Height = preferedHeight;
               // Set the Image visibility and size
               button.VisibilityImage = (preferedHeight < 28) ? Visibility.Collapsed : Visibility.Visible;
               // The image is hidden below 28. It is 36 above 50, 24 from 39 to 50, and 20
               // otherwise. For example, a height of 54 gives 36, and 30 gives 20.
               if (preferedHeight > 50)
               {
                  button.HeightImage = 36;
               }
               else if (preferedHeight > 38)
               {
                  button.HeightImage = 24;
               }
               else
               {
                  button.HeightImage = 20;
               }
            }
         }
         // Fill the raminer of the space
         int freeSpace = (int)(heightDpi - totalHeight - headerHeight) - 1;
         // Adds one unit to buttons from the top down until the truncation remainder is used up,
         // so the buttons fill the panel exactly.
         foreach (var child in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = child as SBDatabaseSelectorButton;
            if (button != null)
            {
               if (freeSpace <= 0) break;
               freeSpace--;
               // Buttons already at the cap are not grown, but they still use up one unit of
               // freeSpace.
               if (button.Height < DatabaseSelectorListClontrol.m_defaultButtonHeight) button.Height += 1;
            }
         }
      }

      #endregion

      #region Event Handlers

      /// <summary>
      /// Reloads every button image from the skin that is now active.
      /// </summary>
      void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
      {
         InitSkinResouses();
      }

      /// <summary>
      /// Looks up each image by its skin id and converts it for WPF. Kitchen and kitchen templates
      /// share one image, and so do tiles and tilesets. The settings icon comes from a different
      /// folder.
      /// </summary>
      void InitSkinResouses()
      {
         m_buttonProjects.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbProjects.png"));
         m_buttonProjectMedia.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbMedia.png"));
         m_buttonQuickRoom.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\ST-room-S.png"));
         m_buttonObjectAperture.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Doors and Windows.png"));
         m_buttonMurals.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Mural.png"));
         m_buttonRoofs.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Roof.png"));
         m_buttonTiles.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbTiles.png"));
         m_buttonMaterials.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbMaterials.png"));
         m_buttonGrouts.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbGrouts.png"));
         m_buttonBoard.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Wallboard.png"));
         m_buttonCustomTilePattern.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Board pattern.png"));
         m_buttonTilePattern.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbWayTiling.png"));
         m_buttonSanitary.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbSani.png"));
         m_buttonKitchen.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\kitchen.png"));
         m_buttonKitchenTemplates.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\kitchen.png"));
         m_buttonSanitarySets.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbSanitarySet.png"));
         m_buttonArmature.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbArmature.png"));
         m_buttonArmatureSets.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbArmatureSet.png"));
         m_buttonAccessory.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Accessory.png"));
         m_buttonAccessorySets.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\AccessorySet.png"));
         m_buttonObjectLibrary.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Object library.png"));
         m_buttonLights.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\PointLight_On.png"));
         m_buttonLightTemplates.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbLightTemplates.png"));
         m_buttonSky.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Sky.png"));
         m_buttonSymbolLibrary.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbSymbol.png"));
         m_buttonQRBasket.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\QRBasket.png"));
         m_buttonShowerDrainGroups.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbShowerDrain.png"));
         m_buttonTilingOptimization.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\TileOptiAssistant.png"));
         m_buttonSanitaryLayout.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbSanitaryLayout.png"));
         m_buttonSanitaryLayoutTemplates.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbSaniLayoutTemplates.png"));
         m_buttonEdge.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\edges.png"));
         m_buttonViewpoints.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\Viewpoints.png"));
         m_buttonTilesets.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("WPFControls\\dbTiles.png"));
         m_buttonSttings.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("UpdatesManager\\Settings.png"));
      }

      /// <summary>
      /// Reapplies the localized texts on every render pass, in addition to the language-change
      /// subscription.
      /// </summary>
      protected override void OnRender(DrawingContext drawingContext)
      {
         base.OnRender(drawingContext);
         InitStringResources();
      }
      
      #endregion

      #region Events

      private void OnButtonTiles_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Tile);
      }

      private void OnButtonSanitary_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Sanitary);
      }

      private void OnButtonTilesets_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.TileSets);
      }

      /// <summary>
      /// Raised only by the kitchen button, after the general selection notification has finished.
      /// </summary>
      public event Action KitchenButtonClick;

      /// <summary>
      /// Raised from the finally block of NotifySelectionChanged, so subscribers get it even when a
      /// step of the selection fails.
      /// </summary>
      public event Action BrowserChanged;

      private void OnButtonKitchen_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Kitchen);
         // Runs after NotifySelectionChanged, so subscribers see the kitchen button already
         // selected and BrowserChanged already raised.
         KitchenButtonClick?.Invoke();
      }

      private void OnButtonKitchenTemplates_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.KitchenTemplates);
      }

      private void OnButtonMurals_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Murals);
      }

      private void OnButtonCustomLibrary_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.ObjectCatalog);
      }

      private void OnButtonMaterial_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Materials);
      }

      private void OnButtonCustomAperture_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Aperture);
      }

      private void OnButtonSanitaryLayout_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.SanitaryLayout);
      }

      private void OnButtonSanitaryLayoutTemplates_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.SanitaryLayoutTemplates);
      }

      private void OnButtonBoard_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.TileBoards);
      }

      private void OnButtonCustomTilePattern_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.CustomTilePattern);
      }

      private void OnButtonTilePattern_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.TilePattern);
      }

      private void OnButtonTilingOptimization_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.TilingOptimization);
      }

      private void OnButtonQuickRoom_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.QuickRooms);
      }

      private void OnButtonRoof_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.RoofDormer);
      }

      private void OnButtonLights_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Lights);
      }

      private void OnButtonLightTemplates_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.LightTemplates);
      }

      private void OnButtonAccessory_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Accessory);
      }

      private void OnButtonArmature_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Armature);
      }

      private void OnButtonSanitarySets_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.SanitarySets);
      }

      private void OnButtonArmatureSets_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.ArmatureSets);
      }

      private void OnButtonAccessorySets_OnClick(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.AccessorySets);
      }

      private void OnButtonGrouts_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Grout);
      }

      /// <summary>
      /// True only while NotifySelectionChanged runs. Code that reacts to events raised during a
      /// selection can check it to tell them apart.
      /// </summary>
      public bool SkipLostFocus { get; set; }

      /// <summary>
      /// Central path for every database-type click and for keyboard shortcuts that trigger a
      /// click. The order is: highlight the button, record the user interaction, notify the
      /// database manager, and, in the finally block, raise BrowserChanged and clear SkipLostFocus.
      /// </summary>
      void NotifySelectionChanged(DatabaseTypes databaseType)
      {
         try
         {
            SkipLostFocus = true;
            // Highlights the button locally before any listeners react, so they see a consistent
            // selection.
            SetSelectedDbType(databaseType); 
            UserInteractionAnalyzer.Instance.RecordSideBrowserDatabaseTypeChanged(databaseType);
            // Tells the shared database manager which type is now chosen. If this throws, the
            // finally block still runs.
            CommonDatabaseManager.Instance.NotifySelectionChanged(databaseType);
         }
         finally
         {
            BrowserChanged?.Invoke();
            // Cleared last, after BrowserChanged subscribers have run, so they still see it set to
            // true.
            SkipLostFocus = false;
         }
      }

      private void OnButtonProjects_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Project);
      }

      private void OnButtonProjectMedia_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.ProjectMedia);
      }

      private void OnButtonSky_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Environment);
      }

      private void OnButtonQRBasket_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.QRBasket);
      }

      private void OnButtonEdge_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Edges);
      }

      private void OnButtonSymbolLibrary_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.SymbolLibrary);
      }

      private void OnButtonShowerDrainGroups_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.ShowerDrainGroups);
      }

      private void OnButtonViewpoints_Click(object sender, RoutedEventArgs e)
      {
         NotifySelectionChanged(DatabaseTypes.Viewpoints);
      }

      /// <summary>
      /// Compares a pressed key with the shortcut text of visible buttons, in panel order. The
      /// first match raises that button's click and returns true. Letter shortcuts compare directly
      /// with the key's enum name, for example "T" with Keys.T. A digit shortcut such as "3" gets
      /// the prefix of the pressed key, so it matches both D3 and NumPad3.
      /// </summary>
      public bool ProcessKey(System.Windows.Forms.Keys key)
      {
         foreach (var child in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = child as SBDatabaseSelectorButton;
            if (button != null && !String.IsNullOrEmpty(button.ShortCutText) && button.Visibility == Visibility.Visible)
            {
               string shortcut = button.ShortCutText.ToUpperInvariant();
               // shortcut[0] cannot go out of range here because empty shortcut texts were
               // filtered out above.
               if (Char.IsDigit(shortcut[0]))
               {
                  string pressedKey = key.ToString();
                  if (pressedKey.StartsWith("D"))
                  {
                     shortcut = "D" + shortcut;
                  }
                  else if (pressedKey.StartsWith("NumPad"))
                  {
                     shortcut = "NumPad" + shortcut;
                  }
               }
               if (shortcut == key.ToString())
               {
                  // Raising Click runs the same handler as a mouse click, including
                  // NotifySelectionChanged.
                  button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, button));
                  return true;
               }
            }
         }
         return false;
      }
      #endregion
      #region Localisation
      /// <summary>
      /// Sets each button's caption from FrameworkStrings for the current language. Running it more
      /// than once simply sets the same values again.
      /// </summary>
      void InitStringResources()
      {
         m_buttonSanitary.Content = FrameworkStrings.SANITARY;
         m_buttonSanitarySets.Content = FrameworkStrings.SANITARY_SETS;
         m_buttonTiles.Content = FrameworkStrings.TILES;
         m_buttonMaterials.Content = FrameworkStrings.MATERIALS;
         m_buttonObjectLibrary.Content = FrameworkStrings.OBJECT_LIBRARY;
         m_buttonObjectAperture.Content = FrameworkStrings.DOORS_WINDOWS; 
         m_buttonBoard.Content = FrameworkStrings.BOARDS;
         m_buttonCustomTilePattern.Content = FrameworkStrings.PATTERNS;
         m_buttonTilePattern.Content = FrameworkStrings.WAYOFLAYINGTILES;
         m_buttonQuickRoom.Content = FrameworkStrings.WALLS_ROOMS;
         m_buttonLights.Content = FrameworkStrings.Lights;
         m_buttonLightTemplates.Content = FrameworkStrings.LIGHT_TEMPLATES;
         m_buttonArmature.Content = FrameworkStrings.ARMATURE;
         m_buttonArmatureSets.Content = FrameworkStrings.ARMATURE_SETS;
         m_buttonAccessory.Content = FrameworkStrings.ACCESSORY;
         m_buttonAccessorySets.Content = FrameworkStrings.ACCESSORY_SETS;
         m_buttonShowerDrainGroups.Content = FrameworkStrings.SHOWER_DRAIN_SYSTEMS;
         m_buttonMurals.Content = FrameworkStrings.MURALS;
         m_buttonRoofs.Content = FrameworkStrings.ROOFS_DORMERS;
         m_buttonGrouts.Content = FrameworkStrings.GROUTS;
         m_buttonProjects.Content = FrameworkStrings.PROJECTS;
         m_buttonProjectMedia.Content = FrameworkStrings.PROJECT_MEDIA;
         m_buttonSky.Content = FrameworkStrings.SKY;
         // The QR basket caption puts a fixed "QR " in front of the localized basket word.
         m_buttonQRBasket.Content = "QR " + FrameworkStrings.BASKET;
         m_buttonEdge.Content = FrameworkStrings.EDGES;
         m_buttonSymbolLibrary.Content = FrameworkStrings.SYMBOL_LIBRARY;
         m_buttonTilingOptimization.Content = FrameworkStrings.TILING_OPTIMIZATION;
         m_buttonSanitaryLayout.Content = FrameworkStrings.SANITARY_LAYOUT;
         m_buttonSanitaryLayoutTemplates.Content = FrameworkStrings.SANITARY_LAYOUT_TEMPLATES;
         m_buttonViewpoints.Content = FrameworkStrings.VIEW_POINTS;
         m_buttonTilesets.Content = FrameworkStrings.TILESETS;
         m_buttonKitchen.Content = FrameworkStrings.KITCHEN;
         m_buttonKitchenTemplates.Content = FrameworkStrings.KITCHEN_TEMPLATES;
         m_buttonSttings.Content = FrameworkStrings.BT_WORKER_SETTINGS;
         m_buttonKitchen.NewLabelText = FrameworkStrings.NEW;
      }
      #endregion

      /// <summary>
      /// Item1 decides whether the button is visible and Item2 sets its shortcut text. Buttons
      /// whose type is not in the dictionary keep their current state. A button's Tag must hold a
      /// DatabaseTypes value, or the cast fails.
      /// </summary>
      public void UpdateButtonSettings(Dictionary<DatabaseTypes,Tuple<bool,string>> settings)
      {
         foreach (UIElement element in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = element as SBDatabaseSelectorButton;
            if (button?.Tag != null)
            {
               // The cast throws if a non-null Tag holds something other than a DatabaseTypes
               // value.
               DatabaseTypes type = (DatabaseTypes)button.Tag;
               if (settings.ContainsKey(type))
               {
                  Tuple<bool, string> info = settings[type];
                  button.ShortCutText = info.Item2;
                  button.Visibility = info.Item1 ? Visibility.Visible : Visibility.Collapsed;
               }
            }
         }
      }

      /// <summary>
      /// Adds 60 for each visible selector button and the actual height of every other visible
      /// child, then passes the total through CompensateDpi. Example: 10 visible buttons plus a
      /// 40-high header give 640 before compensation.
      /// </summary>
      public double GetPreferredHeight()
      {
         double height = 0;
         foreach (var child in m_mainPanel.Children)
         {
            FrameworkElement fw = child as FrameworkElement;
            if (fw.Visibility == Visibility.Visible)
            {
               if (child is SBDatabaseSelectorButton)
               {
                  height += 60;
               }
               else
               {
                  height += fw.ActualHeight;
               }
            }
         }
         return Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(height);
      }

      private void OnButtonSttings_Click(object sender, RoutedEventArgs e)
      {
         // Runs a named operation with the argument 10 to open the system preferences.
         OperationManager.Execute("void MiroTo::ShowSystemPreferences(int)", 10);
      }

      /// <summary>
      /// Selects each tagged button whose type matches and clears the rest. If no button matches,
      /// every tagged button ends up unselected.
      /// </summary>
      public void SetSelectedDbType(DatabaseTypes databaseType)
      {
         foreach (UIElement element in m_mainPanel.Children)
         {
            SBDatabaseSelectorButton button = element as SBDatabaseSelectorButton;
            if (button?.Tag != null)
            {
               if (button.Tag is DatabaseTypes type && type == databaseType)
               {
                  button.IsSelected = true;
               }
               else
               {
                  button.IsSelected = false;
               }
            }
         }
      }
   }
}
