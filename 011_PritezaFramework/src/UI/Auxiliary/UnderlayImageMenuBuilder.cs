/*
 * Builds the view's right-click menu for underlay images and CAD underlays, and reacts to its
 * clicks. Create builds the item tree once. Its DropDownOpening handlers then enable or check
 * items when a menu opens, based on the document's underlays whose mode equals AssociatedMode.
 * AssociatedMode is taken from UnderlayImageManager.GetAssociatedMode once, when the builder is
 * constructed, so later clicks act on that mode and not on the current one. Click handlers call
 * UnderlayImageManager or UnderlayDxfManager, redraw View and raise the document-modified event.
 * Most of them then call DisposeMenu, after which the builder's fields and View are null.
 */
namespace Priteza.Framework.UI.Auxiliary {
   using System;
   using System.Drawing;
   using System.Text;
   using System.Windows.Forms;
   using Datamodel.Additional;
   using Datamodel.Common;
   using Datamodel.DraftElements;
   using Forms;
   using ModuleCommunications;
   using Properties;
   using UI.Tools;
   using Util;
   using AssociatedMode = Datamodel.DraftElements.AssociatedMode;

   /// <summary>
   /// The menu builder for the underlay images.
   /// </summary>
   public sealed class UnderlayImageMenuBuilder {
      /// <summary>
      /// Used only for the "-10%" and "+10%" labels. The step that OnMenuItemTransparencyClick
      /// applies is the literal 0.1f, so changing this constant changes only the text.
      /// </summary>
      private const int PercentageConst = 10;

      /// <summary>
      /// Root item returned by Create. DisposeMenu tests it for null to know whether the menu was
      /// already torn down.
      /// </summary>
      private ToolStripMenuItem mainMenu;
      private ToolStripMenuItem loadMenu;
      private ToolStripMenuItem menuItemShow;
      private ToolStripMenuItem menuItemDelete;
      private ToolStripMenuItem menuItemDeleteAll;
      private ToolStripMenuItem menuItemSetScale;
      private ToolStripMenuItem menuItemEdit;
      private ToolStripMenuItem menuItemTransparency;
      /// <summary>
      /// Created by BuildLoadUnderlayDxfFileSubItem and placed inside loadMenu, not in the root
      /// item.
      /// </summary>
      private ToolStripMenuItem menuItemCadImage;
      /// <summary>
      /// Sits directly in the root menu. OnBaseMenuOpen enables it only while the visible underlay
      /// is an UnderlayDxf.
      /// </summary>
      private ToolStripMenuItem menuItemLayerShow;

      /// <summary>
      /// Constructs the menu builder for the underlay images.
      /// </summary>
      /// <param name="view">The associated view. Should not be null.</param>
      public UnderlayImageMenuBuilder(PritezaView view) {
         // Handlers use View for FitToAll, HardInvalidate, Invalidate and Refresh. DisposeMenu
         // sets it to null, so no handler may run after disposal.
         this.View = view;
      }

      /// <summary>
      /// The associated view.
      /// </summary>
      private PritezaView View { get; set; }

      /// <summary>
      /// Creates the corresponding menu depending on the current state.
      /// </summary>
      public ToolStripMenuItem Create() {
         // Enabling of every item is left to OnBaseMenuOpen, so the states reflect the document
         // when the menu opens rather than when it was built.
         this.mainMenu = new AdvancedToolStripMenuItem(FrameworkStrings.BACKGROUND_IMAGE);
         this.mainMenu.Image = GetToolStripIcon(@"\Menu\Background_image.ico");
         this.mainMenu.Name = "m_baseMenuItem";
         this.mainMenu.AccessibleDescription = "UnderlayImageMenuBuilder";
         this.mainMenu.DropDownOpening += this.OnBaseMenuOpen;

         // Must run before the subscription to menuItemShow below, because this call creates that
         // item. Its underlay entries are a snapshot of the document at Create time.
         this.BuildUnderlayMenuItems();

         this.loadMenu = new AdvancedToolStripMenuItem(FrameworkStrings.LOAD);
         this.loadMenu.Name = "m_menuItemLoad";
         this.loadMenu.AccessibleDescription = "UnderlayImageMenuBuilder";

         // loadMenu must already exist, because these builders add their items into it. The layer
         // item created third goes into the root menu instead.
         this.BuildLoadBackgroundImageItem();
         this.BuildLoadUnderlayDxfFileSubItem();
         this.BuildUnderlayDxfEditLayerSubItem();
         this.menuItemShow.DropDownOpening += this.OnShowItemsOpen;

         this.menuItemDelete = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE, null, this.OnDeleteImageClick);
         this.menuItemDelete.Image = GetToolStripIcon(@"\Menu\delete_small.ico");
         this.menuItemDelete.Name = "m_menuItemDelete";
         this.menuItemDelete.AccessibleDescription = "UnderlayImageMenuBuilder";

         this.menuItemDeleteAll = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE_ALL, null, this.OnDeleteAllClick);
         this.menuItemDeleteAll.Name = "m_menuItemDeleteAll";
         this.menuItemDeleteAll.AccessibleDescription = "UnderlayImageMenuBuilder";
         this.menuItemDeleteAll.Image = GetToolStripIcon(@"\Menu\deleteAll.ico");

         this.menuItemSetScale =
            new AdvancedToolStripMenuItem(FrameworkStrings.SCALE_FACTOR, null, this.OnSetScaleClick);

         this.menuItemSetScale.Image = GetToolStripIcon(@"Menu\setScale.ico");
         this.menuItemSetScale.Name = "m_menuItemSetScale";
         this.menuItemSetScale.AccessibleDescription = "UnderlayImageMenuBuilder";

         this.menuItemEdit =
            new AdvancedToolStripMenuItem(FrameworkStrings.EDIT, null, this.OnEditClick);

         this.menuItemEdit.Image = GetToolStripIcon(@"\Menu\edit_small.ico");
         this.menuItemEdit.Name = "m_menuItemEdit";
         this.menuItemEdit.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Transparency.
         this.BuildTransparency();
         // BuildTransparency creates menuItemTransparency, so it must run before this
         // subscription.
         this.menuItemTransparency.DropDownOpening += this.OnMenuItemTransparencyOpen;

         // Separators are added here too. DisposeMenu later disposes every item in this
         // collection, separators included.
         this.mainMenu.DropDownItems.AddRange(new ToolStripItem[]
            {
               this.loadMenu,
               this.menuItemLayerShow,
               this.menuItemShow,
               new ToolStripSeparator(),
               this.menuItemDelete,
               this.menuItemDeleteAll,
               new ToolStripSeparator(),
               this.menuItemSetScale,
               this.menuItemEdit,
               new ToolStripSeparator(),
               this.menuItemTransparency
            });

         // The builder keeps ownership of this item and disposes it in DisposeMenu.
         return this.mainMenu;
      }
      /// <summary>
      /// Disposes the menu.
      /// </summary>
      public void DisposeMenu() {
         // Guards against a second call, e.g. from a handler and then from the view.
         if (this.mainMenu == null) return;

         // Handlers are detached first, so disposal cannot trigger a DropDownOpening callback on a
         // half-torn-down menu.
         this.mainMenu.DropDownOpening -= this.OnBaseMenuOpen;
         this.menuItemShow.DropDownOpening -= this.OnShowItemsOpen;
         this.menuItemTransparency.DropDownOpening -= this.OnMenuItemTransparencyOpen;

         // Show Menu Items.
         int count = this.menuItemShow.DropDownItems.Count;

         // Count is read once because the collection shrinks. Disposing a ToolStripItem removes it
         // from its owner, so index 0 always holds the next item. With three items, item [0] is
         // disposed three times.
         for (int i = 0; i < count; i++)
            this.menuItemShow.DropDownItems[0].Dispose();

         // The same pattern applies to the five transparency items.
         count = this.menuItemTransparency.DropDownItems.Count;

         for (int i = 0; i < count; i++)
            this.menuItemTransparency.DropDownItems[0].Dispose();

         // Sub-items are emptied first. The root's own children, separators included, are disposed
         // next.
         count = this.mainMenu.DropDownItems.Count;

         for (int i = 0; i < count; i++)
            this.mainMenu.DropDownItems[0].Dispose();

         this.mainMenu.Dispose();
         this.mainMenu = null;

         // Load Menu Items.
         this.loadMenu = null;
         this.menuItemLayerShow = null;
         this.menuItemCadImage = null;

         // Show Menu Items.
         this.menuItemShow = null;

         // Delete Menu Items.
         this.menuItemDelete = null;
         this.menuItemDeleteAll = null;

         // Set Scale Menu Item.
         this.menuItemSetScale = null;

         // Edit Menu Item.
         this.menuItemEdit = null;

         // Transparency Menu Items.
         this.menuItemTransparency = null;

         // With AssociatedMode null, any later GetUnderlayImages call made through this builder
         // returns an empty list.
         this.AssociatedMode = null;
         this.View = null;
      }

      /// <summary>
      /// Clears all the existing items.
      /// </summary>
      public void Clear() {
         // Only AssociatedMode is reset; the built items stay. On the next open, OnBaseMenuOpen
         // disables Load, Show and everything that depends on them.
         this.AssociatedMode = null;
      }

      /// <summary>
      /// Gets the associated mode of the 'currently' displayed underlay image.
      /// </summary>
      public AssociatedMode AssociatedMode { get; private set; } = UnderlayImageManager.GetAssociatedMode();

      #region Building Menu

      #region UnderlayImages

      /// <summary>
      /// Builds an 'Show underlay images' menu item which contains all proper underlay images
      /// depending on the current view mode and work mode category.
      /// </summary>
      private void BuildUnderlayMenuItems() {
         // Layout that CheckMenuItems and ChangeVisibilityTo rely on: index 0 is always the
         // untagged None entry, and entries 1..n each carry an Underlay in Tag. AssociatedMode may
         // be null here, for example on the floor view with no current level, and then only None
         // is listed.
         this.menuItemShow = new AdvancedToolStripMenuItem(FrameworkStrings.SHOW);
         this.menuItemShow.Name = "m_menuItemShow";
         this.menuItemShow.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Hide all.
         this.menuItemShow.DropDownItems.Add(FrameworkStrings.NONE, null, this.OnMenuItemHideClick);

         // Add the rest.
         foreach (Underlay underlay in UnderlayImageManager.GetUnderlayImages(this.AssociatedMode)) {
            var menuItem = ConstructUnderlayMenuItem(underlay);
            menuItem.Tag = underlay;
            this.menuItemShow.DropDownItems.Add(menuItem);
         }
      }

      /// <summary>
      /// Builds the 'load underlay image...' menu item.
      /// </summary>
      private void BuildLoadBackgroundImageItem() {
         // Its click handler opens a file dialog filtered by GetImageFilesFilter.
         var menuItemLoadGraphic = new AdvancedToolStripMenuItem(FrameworkStrings.UNDERLAY_IMAGE + "...", null, this.OnLoadImageClick);
         menuItemLoadGraphic.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Add the 'load graphic' to the loadMenu.
         this.loadMenu.DropDownItems.Add(menuItemLoadGraphic);
      }

      private void BuildLoadUnderlayDxfFileSubItem() {
         // Its click handler opens a file dialog filtered by GetCADFilesFilter.
         this.menuItemCadImage = new AdvancedToolStripMenuItem(FrameworkStrings.CAD_FILE + "...", null, this.OnLoadDxfClick);
         this.menuItemCadImage.Name = "m_cadMenuItem";
         this.menuItemCadImage.AccessibleDescription = "UnderlayImageMenuBuilder";

         this.loadMenu.DropDownItems.Add(this.menuItemCadImage);
      }
      private void BuildUnderlayDxfEditLayerSubItem() {
         // Not added to loadMenu. Create places this item directly in the root menu.
         this.menuItemLayerShow = new AdvancedToolStripMenuItem(FrameworkStrings.EDIT_LAYERS + "...", null, this.OnLoadCadSelectLayerClick);
         this.menuItemLayerShow.Name = "m_cadLayersMenuItem";
         this.menuItemLayerShow.AccessibleDescription = "UnderlayImageMenuBuilder";
         this.menuItemLayerShow.Image = GetToolStripIcon(@"\Menu\Layers.ico");
      }

      // Transparency.
      /// <summary>
      /// Constructs the transparency menu item.
      /// </summary>
      private void BuildTransparency() {
         // Item order is significant: OnMenuItemTransparencyOpen and OnMenuItemTransparencyClick
         // address the items by index 0 to 4 as zero, decrease, default, increase, max.
         this.menuItemTransparency = new AdvancedToolStripMenuItem(FrameworkStrings.TRANSPARENCY);
         this.menuItemTransparency.Image = GetToolStripIcon(@"Menu\Transparency.ico");

         // Decrease.
         var zeroItem = new AdvancedToolStripMenuItem(" 0%", null, this.OnMenuItemTransparencyClick);
         zeroItem.Name = "menuItemTransparency0";
         zeroItem.AccessibleDescription = "UnderlayImageMenuBuilder";

         var decreaseItem = new AdvancedToolStripMenuItem("-" + PercentageConst + "%", null, this.OnMenuItemTransparencyClick);
         decreaseItem.Name = "menuItemTransparencyDecrease";
         decreaseItem.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Default.
         var defaultItem = new AdvancedToolStripMenuItem(FrameworkStrings.DEFAULT, null, this.OnMenuItemTransparencyClick);
         defaultItem.Name = "menuItemTransparencyDefault";
         defaultItem.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Increase.
         var increaseItem = new AdvancedToolStripMenuItem("+" + PercentageConst + "%", null, this.OnMenuItemTransparencyClick);
         increaseItem.Name = "menuItemTransparencyIncrease";
         increaseItem.AccessibleDescription = "UnderlayImageMenuBuilder";

         // Max.
         var maxItem = new AdvancedToolStripMenuItem(" 100%", null, this.OnMenuItemTransparencyClick);
         maxItem.Name = "menuItemTransparencyMax";
         maxItem.AccessibleDescription = "UnderlayImageMenuBuilder";

         this.menuItemTransparency.DropDownItems.AddRange(new ToolStripItem[] {
            zeroItem, decreaseItem, defaultItem, increaseItem, maxItem });
      }

      private ToolStripMenuItem ConstructUnderlayMenuItem(Underlay underlay) {
         // Shares the None entry's handler. The difference lies only in Tag: None has no tag, so
         // clicking it passes null and hides everything listed.
         var menuItem = new AdvancedToolStripMenuItem(underlay.Name, null, this.OnMenuItemHideClick);
         menuItem.AccessibleDescription = "UnderlayImageMenuBuilder";
         menuItem.Tag = underlay;
         return menuItem;
      }
      #endregion

      #endregion Building Menu

      #region Helper

      /// <summary>
      /// The icon is requested at size 32 from the skin manager. A missing icon yields a null
      /// image, and the item then shows no picture.
      /// </summary>
      private static Image GetToolStripIcon(string imageKey) {
         Icon tempIcon = Get.SkinManager.GetIconById(imageKey, 32);
         if (tempIcon == null) return null;

         return tempIcon.ToBitmap();
      }
      #region UnderlayImage
      /// <summary>
      /// Shows the "Load background image..." dialog.
      /// </summary>
      private void OnLoadImageClick(object sender, EventArgs e) {
         var loadDialog = new OpenFileDialog();
         loadDialog.Filter = GetImageFilesFilter();

         // A cancelled dialog returns here without calling DisposeMenu.
         if (loadDialog.ShowDialog() != DialogResult.OK) return; // The user selects cancel...

         try {
            // Load files the new image under GetAssociatedMode evaluated now, which can differ
            // from the captured AssociatedMode. Any exception from loading or adding the file ends
            // in the catch below.
            UnderlayImage image = UnderlayImageManager.Load(loadDialog.FileName);
            // Hides every underlay listed in the Show snapshot and makes the new image the visible
            // one.
            this.ChangeVisibilityTo(image);

            // The view is fitted to all content before it is redrawn.
            this.View.FitToAll();
            this.View.HardInvalidate();

            ChangeManager.PerformModifyingDocumentEvent();
         }
         catch (Exception) {
            PritezaMessageBox.Show(FrameworkStrings.ERROR_WHILE_LOADING_IMAGE, PritezaMessageBoxTypes.Error);
         }
         // Reached both on success and after the error message.
         this.DisposeMenu();
      }
      /// <summary>
      /// Gets the image file filter.
      /// </summary>
      public static string GetImageFilesFilter() {
         // Filter text is a chain of "description|patterns" pairs separated by "|". The result
         // reads "All picture files | *.BMP;*.JPG; …|All files | *.*|Bitmap files (*.BMP) |
         // *.BMP|JPEG (…) | …". Each per-type string begins with "|", so it attaches to the
         // preceding pair.
         string bitmapTypes = @"*.BMP";
         string bitmapFilter = "|Bitmap files (" + bitmapTypes + ") | " + bitmapTypes;

         string jpegTypes = @"*.JPG; *JPEG; *JPE; *.JFIF";
         string jpegFilter = "|JPEG (" + jpegTypes + ") | " + jpegTypes;

         string gifTypes = @"*.GIF";
         string gifFilter = "|GIF (" + gifTypes + ") | " + gifTypes;

         string tiffTypes = @"*.TIFF; *.TIF";
         string tiffFilter = "|TIFF (" + tiffTypes + ") | " + tiffTypes;

         string pngTypes = @"*.PNG";
         string pngFilter = "|PNG (" + pngTypes + ") | " + pngTypes;

         var builder = new StringBuilder();
         builder.Append("All picture files | ");
         builder.Append(bitmapTypes);
         builder.Append(@";");
         builder.Append(jpegTypes);
         builder.Append(@";");
         builder.Append(gifTypes);
         builder.Append(@";");
         builder.Append(tiffTypes);
         builder.Append(@";");
         builder.Append(pngTypes);
         builder.Append(@"|All files | *.*");
         builder.Append(bitmapFilter);
         builder.Append(jpegFilter);
         builder.Append(gifFilter);
         builder.Append(tiffFilter);
         builder.Append(pngFilter);

         return builder.ToString();
      }
      #endregion
      #region Acad
      /// <summary>
      /// Shows the "Load AUTOCAD file..." dialog.
      /// </summary>
      private void OnLoadDxfClick(object sender, EventArgs e) {
         var loadDialog = new OpenFileDialog();
         loadDialog.Filter = GetCADFilesFilter();

         // Cancel returns before the try block, so the finally clause's DisposeMenu does not run
         // in this case.
         if (loadDialog.ShowDialog() != DialogResult.OK) return;

         try {
            // The using block restores the cursor even when Load throws.
            using (new WaitCursor()) {
               UnderlayDxf dxf = UnderlayDxfManager.Load(loadDialog.FileName);

               // A null result ends the load silently. No message is shown, but the finally clause
               // still disposes the menu.
               if (dxf == null)
                  return;

               this.ChangeVisibilityTo(dxf);

               this.View.HardInvalidate();

               ChangeManager.PerformModifyingDocumentEvent();
            }
         }
         catch (Exception) {
            PritezaMessageBox.Show(FrameworkStrings.ERROR_WHILE_LOADING_IMAGE, PritezaMessageBoxTypes.Error);
         }
         finally {
            // Runs after success, after a null result and after an exception.
            this.DisposeMenu();
         }
      }
      /// <summary>
      /// Gets the cad file filter.
      /// </summary>
      public static string GetCADFilesFilter() {
         // Produces three pairs: all CAD files (*.dxf and *.dwg together), DXF only, and DWG only.
         var builder = new StringBuilder();
         builder.Append(@"All CAD files | *.dxf; *.dwg|");
         builder.Append(@"DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg");

         return builder.ToString();
      }

      #endregion
      #region Events

      // Base Menu Item.
      private void OnBaseMenuOpen(object sender, EventArgs e) {
         // Enable chain: Show and Delete all need at least one underlay for the mode, and Load
         // needs a non-null mode. Delete additionally needs a visible one, and Scale, Edit and
         // Transparency follow Delete. For example, with two underlays and neither visible, Show
         // and Delete all are on, while Delete, Scale, Edit and Transparency are off.
         this.menuItemShow.Enabled = UnderlayImageManager.GetUnderlayImages(this.AssociatedMode).Count > 0;
         this.loadMenu.Enabled = this.AssociatedMode != null;
         this.menuItemDelete.Enabled = this.menuItemShow.Enabled &&
            UnderlayImageManager.GetVisibleUnderlayImage(this.AssociatedMode) != null;

         this.menuItemDeleteAll.Enabled = this.menuItemShow.Enabled;
         this.menuItemSetScale.Enabled = this.menuItemDelete.Enabled;
         this.menuItemEdit.Enabled = this.menuItemDelete.Enabled;
         this.menuItemTransparency.Enabled = this.menuItemDelete.Enabled;

         // Uses the parameterless overload. It recomputes the mode now and returns null when the
         // work mode is none, instead of using the captured AssociatedMode.
         if (UnderlayImageManager.GetVisibleUnderlayImage() is UnderlayDxf)
            this.menuItemLayerShow.Enabled = true;
         else
            this.menuItemLayerShow.Enabled = false;
      }
      // Show sub menu item.
      private void OnShowItemsOpen(object sender, EventArgs e) {
         this.CheckMenuItems();
      }

      private void OnLoadCadSelectLayerClick(object obj, EventArgs e) {
         // The cast relies on OnBaseMenuOpen enabling this item only while the visible underlay is
         // an UnderlayDxf.
         UnderlayDxf tempVisibleDxf = (UnderlayDxf)UnderlayImageManager.GetVisibleUnderlayImage();
         
         DxfLayerEditForm dialog = new DxfLayerEditForm(tempVisibleDxf);

         dialog.ShowDialog();

         // On OK the dialog's layers are copied in and the view is redrawn. Otherwise each layer's
         // Visible flag is restored by index from the dialog's saved values. This handler does not
         // dispose the menu.
         if (dialog.DialogResult == DialogResult.OK) {
            tempVisibleDxf.Layers = dialog.Dxf.Layers;
            this.View.Invalidate();
         } else
            for (int i = 0; i < tempVisibleDxf.Layers.Count; i++) {
               tempVisibleDxf.Layers[i].Visible = dialog.OriginalElementsVisible[i];
            }

      }

      // Transparency.
      private void OnMenuItemTransparencyOpen(object sender, EventArgs e) {
         var image = UnderlayImageManager.GetVisibleUnderlayImage(this.AssociatedMode);
         // Indexes follow BuildTransparency. "0%" and "-10%" turn off at transparency 0, and
         // "+10%" and "100%" turn off at MaxTransparency. "Default" always stays enabled.
         this.menuItemTransparency.DropDownItems[0].Enabled = image.Transparency > 0;
         this.menuItemTransparency.DropDownItems[1].Enabled = image.Transparency > 0;
         this.menuItemTransparency.DropDownItems[3].Enabled = image.Transparency < UnderlayImage.MaxTransparency;
         this.menuItemTransparency.DropDownItems[4].Enabled = image.Transparency < UnderlayImage.MaxTransparency;
      }
      #endregion
      #region Check/Un-check

      /// <summary>
      /// The loop runs from the last index down to 1, skipping None at index 0. None ends up
      /// checked only when no listed underlay is visible.
      /// </summary>
      private void CheckMenuItems() {
         bool checkNone = true;

         for (int count = this.menuItemShow.DropDownItems.Count - 1; count > 0; count--) {
            var menuItem = (ToolStripMenuItem)this.menuItemShow.DropDownItems[count];
            bool isChecked = ((Underlay)menuItem.Tag).Visible;
            menuItem.Checked = isChecked;

            if (isChecked) checkNone = false;
         }

         ((ToolStripMenuItem)this.menuItemShow.DropDownItems[0]).Checked = checkNone;
      }
      /// <summary>
      /// Same pattern as CheckMenuItems, applied to layer items tagged with UnderlayDxfLayer, again
      /// skipping index 0.
      /// </summary>
      private void CheckMenuItemsCAD() {
         int selectedLayers = 0;

         for (int count = this.menuItemLayerShow.DropDownItems.Count - 1; count > 0; count--) {
            var menuItem = (ToolStripMenuItem)this.menuItemLayerShow.DropDownItems[count];
            bool isChecked = ((UnderlayDxfLayer)menuItem.Tag).Visible;
            menuItem.Checked = isChecked;

            if (isChecked) selectedLayers++;
         }
      }

      /// <summary>
      /// Sets the visibility of the specified underlay to true and makes all others invisible.
      /// </summary>
      /// <param name="underlay">The underlay to become visible.</param>
      private void ChangeVisibilityTo(Underlay underlay) {
         // Only tagged entries are changed, so underlays outside the Show snapshot keep their
         // visibility. Passing null, as the None entry does, leaves every listed underlay hidden.
         foreach (ToolStripMenuItem menuItem in this.menuItemShow.DropDownItems) {
            if (menuItem.Tag != null)
               ((Underlay)menuItem.Tag).Visible = false;
         }

         if (underlay != null)
            underlay.Visible = true;

      }
      /// <summary>
      /// Sets the visibility of sender underlay to true and others to false.
      /// </summary>
      private void OnMenuItemHideClick(object sender, EventArgs e) {
         // The sender's Tag is the chosen Underlay, or null for the None entry.
         this.ChangeVisibilityTo((Underlay)((ToolStripMenuItem)sender).Tag);

         this.View.HardInvalidate();
         ChangeManager.PerformModifyingDocumentEvent();
         this.DisposeMenu();
      }
      #endregion
      #region Edit, Delete, Transfrom

      /// <summary>
      /// Deletes the selected image.
      /// </summary>
      private void OnDeleteImageClick(object sender, EventArgs e) {
         // Removes only the first visible underlay matching the mode. If none is visible, the call
         // does nothing.
         UnderlayImageManager.Delete(this.AssociatedMode);

         // The view refresh and the document event run before DisposeMenu clears View.
         this.Refresh();
         this.DisposeMenu();
      }
      /// <summary>
      /// Deletes all the images.
      /// </summary>
      private void OnDeleteAllClick(object sender, EventArgs e) {
         UnderlayImageManager.DeleteAll(this.AssociatedMode);

         this.Refresh();
         this.DisposeMenu();
      }

      /// <summary>
      /// Sets the spec tool type to <see cref="ToolTypes.SpecifyScale"/>.
      /// </summary>
      private void OnSetScaleClick(object sender, EventArgs e) {
         // Only switches the active tool. The scaling itself happens in that tool.
         Get.UIManager.SetCurrentToolType(ToolTypes.SpecifyScale);

         ChangeManager.PerformModifyingDocumentEvent();
         this.DisposeMenu();
      }
      /// <summary>
      /// Sets the spec tool type to <see cref="ToolTypes.TransformUnderlayImage"/>.
      /// </summary>
      private void OnEditClick(object sender, EventArgs e) {
         // Chooses the DXF transform tool only when the underlay visible for the current mode is
         // an UnderlayDxf.
         if (UnderlayImageManager.GetVisibleUnderlayImage() is UnderlayDxf)
            Get.UIManager.SetCurrentToolType(ToolTypes.TransformUnderlayDxf);
         else
            Get.UIManager.SetCurrentToolType(ToolTypes.TransformUnderlayImage);
         

         ChangeManager.PerformModifyingDocumentEvent();
         this.DisposeMenu();
      }
      #endregion
      #region Transparency
      /// <summary>
      /// Changes the transparency.
      /// </summary>
      private void OnMenuItemTransparencyClick(object sender, EventArgs e) {
         // The position of the sender selects the action. For example, clicking "-10%" (index 1)
         // at transparency 0.5 gives 0.4. No clamping is applied in this method; the range is kept
         // by the items disabled in OnMenuItemTransparencyOpen.
         int index = this.menuItemTransparency.DropDownItems.IndexOf((ToolStripMenuItem)sender);
         float transparency = UnderlayImageManager.GetVisibleUnderlayImage(this.AssociatedMode).Transparency;

         switch (index) {
            case 0: transparency = 0f; break;
            case 1: transparency -= 0.1f;  break;
            case 2: transparency = UnderlayImage.DefaultTransparency; break;
            case 3: transparency += 0.1f; break;
            case 4: transparency = UnderlayImage.MaxTransparency; break;
         }

         // The visible underlay is looked up again for the write, using the same captured mode.
         UnderlayImageManager.GetVisibleUnderlayImage(this.AssociatedMode).Transparency =
            transparency;

         this.Refresh();

         this.DisposeMenu();
      }
      #endregion

      /// <summary>
      /// Refreshes the view and updates.
      /// </summary>
      private void Refresh() {
         // Redraws with the Resize refresh type, then raises the document-modified event.
         this.View.Refresh(ViewRefreshTypes.Resize);
         ChangeManager.PerformModifyingDocumentEvent();
      }
      #endregion Helper
   }
}
