/*
 * Shows the open document's room snapshots as a thumbnail list and lets the user add, rename,
 * delete and apply them, and choose their previews. UpdateSnapshotListView rebuilds the list
 * whenever the dialog becomes visible, and again after changes while it is visible. UpdateButtons
 * then sets which buttons are enabled from the item count and the selection, and the context menu
 * copies those button states. Each list item carries its RoomSnapshot in Tag. The extra entry for
 * the current unsaved project state has a null Tag, and methods taking a RoomSnapshot treat null
 * as that state. A snapshot counts as the current variation when its Info is the same object as
 * Document.CurrentProjectVariationInfo.
 */
#region | Using Directives |

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Priteza.Datamodel;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.ModuleCommunications;
#endregion

namespace Priteza.MiroTo.ProjectVariations
{
    /// <summary>
    /// Dialog for managing the project variations.
    /// </summary>
    public partial class ProjectVariationsDialog : PritezaDialog
    {
        #region | Constructors & Destructor |

        /// <summary>
        /// Wires the dialog to application-wide events once per instance. The instance is hidden
        /// rather than closed, so these handlers stay attached between showings.
        /// </summary>
        public ProjectVariationsDialog()
        {          
            InitializeComponent();

            // Events
            Get.EditionManager.EditionLoadedEvent += UpdateStrings;
            // When the main document closes: if the project was saved after a non-default
            // variation was applied, the snapshot named like that variation is deleted and the
            // current info is marked default again. All snapshots are then cleared from the
            // manager.
            Get.DocumentManager.OnCloseMainDocument += delegate
            {
                if (Get.Document != null)
                {
                    // Both conditions are needed. A default current info has no matching saved
                    // snapshot to remove.
                    if (Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation &&
                        !Get.Document.CurrentProjectVariationInfo.IsDefault)
                    {
                         var curVariationSnapshot = GetExistingRoomSnapshotCorrespondingToCurrentProject();
                         if (curVariationSnapshot != null)
                         {
                             Get.Document.VariationsManager.DeleteVariation(curVariationSnapshot);
                             Get.Document.CurrentProjectVariationInfo.IsDefault = true;
                         }
                    }
                    Get.Document.VariationsManager.ClearSnapshots();
                }
                // The list is emptied even when there is no document, so no item keeps a snapshot
                // of the closed document in its Tag.
                m_listViewVariations.Items.Clear();
                // A hidden dialog is rebuilt later by OnVisibleChanged, so it is only refreshed
                // here when shown.
                if (Visible)
                {
                    UpdateSnapshotListView();
                    UpdateButtons();
                }
            };
            // After variations are loaded, the current variation info is recomputed by
            // MainPritezaOperations.
            Get.DocumentManager.VariationsLoadedEvent += delegate
                                                         {
                                                             MainPritezaOperations.UpdateCurrentProjectVariationInfo();
                                                         };
            // This is subscribed through the type name, so it fires for changes in any document's
            // manager, not only one instance.
            VariationsManager.CurrentProjectVariationInfoChanged += OnCurrentProjectVariationInfoChanged;

            // Apply tries the selected snapshot and then hides the dialog and reactivates the main
            // form, even when nothing was applied. Apply is also the form's AcceptButton, so Enter
            // runs the same handler.
            m_buttonApply.Click += (a, b) =>
                                   {
                                       ConfirmApplyingCurrentSnapshot();
                                       Hide();
                                       Get.EditionManager.CurrentEdtion.MainForm.Activate();
                                   };
            // KeyPreview lets the form see Delete before the list view does. Checking the button's
            // Enabled state keeps the key under the same rules as the button.
            KeyPreview = true;
            KeyDown += (a, b) =>
                       {
                           if (b.KeyCode == Keys.Delete && m_buttonDelete.Enabled)
                           {
                               DeleteSelectedSnapshots();
                           }
                       };
        }

        /// <summary>
        /// Updates system strings.
        /// </summary>
        private void UpdateStrings()
        {
            // Runs on EditionLoadedEvent. Only the context menu texts are localized here; the
            // button texts come from the designer.
            m_menuItemDelete.Text = ControlsStrings.DELETE;
            m_menuItemRename.Text = ControlsStrings.RENAME;
            m_menuItemSelectPreview.Text = ControlsStrings.SELECT_PREVIEW + "...";
        }
        #endregion

        #region | PROPERTIES |

        /// <summary>
        /// Badge drawn on the highlighted current entry. It is reloaded on theme change and also
        /// loaded lazily by DrawSelectedEntry if still null.
        /// </summary>
        private Image m_selectionBitmap;
        /// <summary>
        /// Re-entrancy flag for UpdateSnapshotListView. A refresh requested while a rebuild is
        /// running returns at once.
        /// </summary>
        private bool _snapshotChangeHandling;
        /// <summary>
        /// Upper bound for the image list size. Its width is also the reference width that
        /// DrawSelectedEntry scales its stroke and badge against.
        /// </summary>
        private readonly Size m_thumbnailSize = new Size (256, 256);

        /// <summary>
        /// Yields null when no document is open instead of dereferencing Get.Document.
        /// </summary>
        private VariationsManager m_variationsManager
        {
            get
            {
                return Get.Document == null ? null : Get.Document.VariationsManager;
            }
        }

        #endregion

        #region | Methods |

        /// <summary>
        /// Gets the existing room snapshot that has the name of the current project variation.
        /// </summary>
        /// <returns></returns>
        private RoomSnapshot GetExistingRoomSnapshotCorrespondingToCurrentProject()
        {
            // Matches with ==, so the comparison is ordinal and case-sensitive, unlike the name
            // lookups further down. Returns null when no snapshot has that name.
            var curName = Get.Document.CurrentProjectVariationInfo.Name;
            return Get.Document.VariationsManager.RoomSnapshots.FirstOrDefault(snapshot => snapshot.Name == curName);
        }

        /// <summary>
        /// Initialize form graphics.
        /// </summary>
        protected override void InitForm()
        {
            // The base form is initialised first; the context menu and icon setup follow.
            base.InitForm();
            m_listViewVariations.ContextMenu = m_contextMenu;
            ContextMenuFunctionality.AddIcon(m_menuItemDelete, Get.SkinManager.GetIconById("Menu\\Delete_small.ico", 32));

            InitGraphics();
            // Overrides the designer's gradient setting of 50 with 55 and sets the selected item
            // colour.
            m_listViewVariations.SelectedItemBackColor = Color.FromArgb(229, 229, 229);
            m_listViewVariations.GradientLightenPercentage = 55;
            UpdateButtons();

            // Icons and the selection badge are fetched again on every theme change, so thumbnails
            // drawn after that use the new theme's badge.
            Get.SkinManager.SkinThemeChanged += delegate
                                                {
                                                    InitGraphics();
                                                };
        }

        /// <summary>
        /// Inits the buttons graphics.
        /// </summary>
        private void InitGraphics()
        {
            // All icons are requested at size 32 from the current skin.
            Icon = Get.SkinManager.GetIconById("Main\\Variations.ico", 32);
            m_buttonApply.Icon = Get.SkinManager.GetOkIcon();
            m_buttonClose.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonAddVariation.Icon = Get.SkinManager.GetIconById("Main\\AddItem.ico", 32);
            m_buttonRename.Icon = Get.SkinManager.GetIconById("Main\\properties.ico", 32);
            m_buttonDelete.Icon = Get.SkinManager.GetIconById("Main\\DeleteItem.ico", 32);
            m_buttonChangeThumbnail.Icon = Get.SkinManager.GetIconById("Main\\Texture.ico", 32);
            m_selectionBitmap = Get.SkinManager.GetImageById("Main\\Selected.png");

        }

        /// <summary>
        /// Raises the Visible Changed event.  
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The list is rebuilt only when the dialog appears. The buttons are updated on hide as
            // well, so their state is consistent at the next show.
            if (Visible)
            {
                UpdateSnapshotListView();
            }
            UpdateButtons();
        }
        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        private void UpdateButtons()
        {
            // Despite its name, this is the number of all list items, not of selected ones.
            int selectedItemsCount = m_listViewVariations.Items.Count;

            // Zero or one variation variations => we need to indicate that "New" button should be used to add new variation
            if (selectedItemsCount < 2)
            {
                // With fewer than two entries there is nothing else to switch to or delete.
                // Rename, New and Select Preview then depend only on whether a room is open.
                m_buttonDelete.Enabled = m_buttonApply.Enabled = false;
                m_buttonRename.Enabled = Get.CurRoom != null;
                m_buttonAddVariation.Enabled = m_buttonChangeThumbnail.Enabled = Get.CurRoom != null;
                return;
            }

            // Two and more project variations

            m_buttonAddVariation.Enabled = true;
            // Overwritten below for every selection count, so this value never survives past the
            // selection rules.
            m_buttonChangeThumbnail.Enabled = true;

            // The rules are: Rename needs exactly one selected entry, Delete needs at least one,
            // and Select Preview needs none. With none selected, ChangedChosenVariationThumbnail
            // falls back to the current variation. Example: three items with one non-current
            // snapshot selected gives Rename on, Delete on, Apply on and Select Preview off.
            var snapshotsSelected = GetSelectedSnapshots();
            var selectedSnapshotsCount = snapshotsSelected.Count();
            m_buttonApply.Enabled = false;
            m_buttonRename.Enabled = selectedSnapshotsCount == 1;
            m_buttonDelete.Enabled = selectedSnapshotsCount > 0;
            m_buttonChangeThumbnail.Enabled = selectedSnapshotsCount == 0;
            if (selectedSnapshotsCount == 1)
            {
                // A null Tag marks the current project state entry, which also cannot be applied,
                // so Apply stays off.
                var selectedVariationItem = m_listViewVariations.SelectedItems[0].Tag;
                // The entry of the current project state has no snapshot => the button stays enabled
                if (selectedVariationItem == null)
                {
                    m_buttonChangeThumbnail.Enabled = true;
                    return;
                }

                var selectedRoomSnapshot = (RoomSnapshot)selectedVariationItem;
                // Only the current variation may get a new preview, and only a different variation
                // may be applied.
                var snapshotSelectedIsCurrentProjectVariation = ReferenceEquals(selectedRoomSnapshot.Info, Get.Document.CurrentProjectVariationInfo);
                m_buttonChangeThumbnail.Enabled = snapshotSelectedIsCurrentProjectVariation;
                m_buttonApply.Enabled = !snapshotSelectedIsCurrentProjectVariation;
            }
        }
        /// <summary>
        /// Raises the <see cref="Control.DoubleClick"/> event.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDoubleClickOnEntry(object sender, EventArgs e)
        {
            // Double-clicking applies the selected snapshot but, unlike the Apply button, leaves
            // the dialog open.
            ConfirmApplyingCurrentSnapshot();
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when item is selected.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Confirms the choice of current variation.
        /// </summary>
        private void ConfirmApplyingCurrentSnapshot()
        {
            // Nothing is applied without a room. Nothing is applied either if any selected entry
            // is the current variation or the current state entry.
            if (Get.CurRoom != null)
            {
                if (ContainsCurrentVariation())
                {
                    return;
                }
                // Only the first selected snapshot is applied when several are selected.
                var selectedSnapshots = GetSelectedSnapshots();
                if (selectedSnapshots.Count == 0)
                {
                    return;
                }
                if (ApplySnapshot(selectedSnapshots[0]))
                {
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Applies the given snapshot.
        /// </summary>
        /// <param name="variationToApply">The variation to apply.</param>
        /// <returns></returns>
        internal bool ApplySnapshot(RoomSnapshot variationToApply)
        {
            // Returns false for null and for the variation that is already current, so re-applying
            // it is a no-op.
            if (variationToApply == null)
            {
                return false;
            }

            var curVariationInfo = Get.Document.CurrentProjectVariationInfo;
            if (ReferenceEquals(variationToApply.Info, curVariationInfo))
            {
                return false;
            }

            // The wait cursor covers both the preparation and the apply.
            using (new WaitCursor())
            {
                // Called with false here and with true when adding a snapshot. A false result
                // stops the apply without any change.
                if (!MainPritezaOperations.PrepareToCleanRoomApply(false))
                    return false; // Room tab switching has been cancelled by user

                // The snapshot is applied first, and only then is ChangeManager.PerformUpdate run
                // on the new state.
                ApertureCommands.RoomSnapshotApplier.ApplySnapshot(variationToApply);
                ChangeManager.PerformUpdate();

                return true;
            }
        }

        /// <summary>
        /// Handles the "New snapshot" button click.
        /// </summary>
        public void AddNewSnapshot()
        {
            // The list is rebuilt only when a snapshot was really added.
            using (new WaitCursor())
            {
                if (_ExecAddNewSnapshot())
                {
                    UpdateSnapshotListView();
                }
            }
        }

        /// <summary>
        /// (Internal method) handles the "New snapshot" button click.
        /// </summary>
        /// <returns></returns>
        internal bool _ExecAddNewSnapshot()
        {
            // The room preparation must succeed before the naming dialog is shown; otherwise
            // nothing is added.
            if (!MainPritezaOperations.PrepareToCleanRoomApply(true))
                return false; // Room tab switching has been cancelled by user
            return AddNewSnapshotProcessor();
        }

        /// <summary>
        /// Selects the specified room snapshot.
        /// </summary>
        /// <param name="newRoomSnapshot">The new room snapshot.</param>
        private void SelectRoomSnapshot(RoomSnapshot newRoomSnapshot)
        {
            // Clears the selection and selects the first item whose Tag is that same object. If no
            // item matches, the selection stays empty.
            m_listViewVariations.SelectedItems.Clear();
            foreach (ListViewItem item in m_listViewVariations.Items)
            {
                if (item.Tag == newRoomSnapshot)
                {
                    item.Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the new snapshots dialog.
        /// </summary>
        /// <value>The new snapshots dialog.</value>
        private NewSnapshotDialog m_newSnapshotsDialog
        {
            get;
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when "Add variation" button is clicked.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnAddVariationClick(object sender, EventArgs e)
        {
            AddNewSnapshot();
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when "Rename" button is clicked.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnRenameClick(object sender, EventArgs e)
        {
            RenameSnapshot();
        }

        /// <summary>
        /// Renames the selected snapshot.
        /// </summary>
        private void RenameSnapshot()
        {
            // After a rename the list is rebuilt, and the item is selected again by name because
            // the rebuild drops the selection. An empty or null result skips both steps.
            string newName = ShowNameSelectorDialog(GetSelectedSnapshots());
            if (!string.IsNullOrEmpty(newName))
            {
                UpdateSnapshotListView();
                SelectListItem(newName);
            }
        }

        /// <summary>
        /// Renames the given snapshot.
        /// </summary>
        /// <param name="snapshotToRename">The item to rename.</param>
        /// <param name="newName">The new name.</param>
        /// <returns></returns>
        private bool RenameSnapshot(RoomSnapshot snapshotToRename, string newName)
        {
            // A null snapshot stands for the current project state. Only the current info is
            // renamed, and the method reports false even though a rename took place.
            if (snapshotToRename == null)
            {
                ChangeCurrentVariationInfoName(newName);
                Get.DocumentManager.IsModified = true;
                return false;
            }

            // The old name is kept so that the file stored under it can be deleted after the
            // rename.
            var oldName = snapshotToRename.Name;

            // Whether this snapshot is current must be read before it is renamed, so that the
            // current info can be set again afterwards.
            var variationWithSameNameIsCurrent = ReferenceEquals(snapshotToRename.Info, Get.Document.CurrentProjectVariationInfo);
            // Any other snapshot whose name matches ignoring case is deleted, so the rename
            // overwrites it. Example: renaming "A" to "b" while "B" exists deletes "B".
            var variationWithSameName = SnapshotWithTheSameNameAsExistsInQueue(snapshotToRename, newName);

            // Rename snapshot

            if (variationWithSameName != null)
            {
                Get.Document.VariationsManager.DeleteVariation(variationWithSameName);
            }

            // The room is cached before the rename and before the old file is deleted. The cache
            // is cleared only after both steps, so keep this order.
            snapshotToRename.CacheRoom();

            Get.Document.VariationsManager.RenameSnapshot(snapshotToRename, newName);
            Get.Document.VariationsManager.DeleteVariationFile(oldName);

            snapshotToRename.ClearCache();

            // Setting the same Info again as current makes the manager take the new name. The
            // document is marked modified so that the change is saved.
            if (variationWithSameNameIsCurrent)
            {
                Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, snapshotToRename.Info);
                Get.DocumentManager.IsModified = true;
            }

            return true;
        }

        /// <summary>
        /// The current info is replaced by a new SnapshotInfo with the same thumbnail and
        /// viewpoint, not renamed in place. Reference comparisons against
        /// CurrentProjectVariationInfo therefore see a new object afterwards. Any snapshot already
        /// using the new name, ignoring case, is deleted first.
        /// </summary>
        private void ChangeCurrentVariationInfoName(string newName)
        {
            var foundVariation = SnapshotWithTheSameNameAsExistsInQueue(null, newName);
            if (foundVariation != null)
            {
                Get.Document.VariationsManager.DeleteVariation(foundVariation);
            }
            var curVariationInfo = Get.Document.CurrentProjectVariationInfo;
            Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document,
                                                                          new SnapshotInfo(newName,
                                                                                           curVariationInfo.Thumbnail,
                                                                                           true)
                                                                          {
                                                                              ThumbnailViewpoint =
                                                                                  curVariationInfo.ThumbnailViewpoint
                                                                          });
        }

        /// <summary>
        /// With no snapshot to ignore, this is the plain search. Otherwise that exact instance is
        /// skipped, so a snapshot renamed to a different spelling of its own name does not find
        /// itself.
        /// </summary>
        private RoomSnapshot SnapshotWithTheSameNameAsExistsInQueue(RoomSnapshot snapshotToIgnore, string name)
        {
            return snapshotToIgnore == null
                ? SnapshotWithTheSameNameAsExistsInQueue(name)
                : Get.Document
                     .VariationsManager
                     .RoomSnapshots
                     .Where(snapshot => snapshot != snapshotToIgnore)
                     .FirstOrDefault(snapshot => string.Compare(snapshot.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Finds the first snapshot whose name equals the given one under ordinal comparison that
        /// ignores case, or returns null.
        /// </summary>
        private RoomSnapshot SnapshotWithTheSameNameAsExistsInQueue(string name)
        {
            return
                Get.Document.VariationsManager.RoomSnapshots.FirstOrDefault(
                    snapshot => string.Compare(snapshot.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Determines whether the specified name excludes characters that cannot be used in file names.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if the specified name is file system safe; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSafeFileSystemName(string name)
        {
            // Builds a character class from the platform's invalid file name characters, escaped
            // for regex use. It returns true when none occurs, so an empty name also passes.
            return !new Regex("[" + Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars())) + "]").IsMatch(name);
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when "Delete" button is clicked.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDeleteSelectedClick(object sender, EventArgs e)
        {
            DeleteSelectedSnapshots();
        }

        /// <summary>
        /// Deletes the selected snapshots.
        /// </summary>
        private void DeleteSelectedSnapshots()
        {
            // Must be read before deletion, because it inspects the current selection.
            var selectedItemsInclCurrentVariation = ContainsCurrentVariation();
            if (DeleteSnapshots(selectedItemsInclCurrentVariation, GetSelectedSnapshots()))
            {
                UpdateSnapshotListView();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Deletes the snapshots.
        /// </summary>
        /// <returns></returns>
        internal bool DeleteSnapshots(bool selectedItemsInclCurrentVariation, List<RoomSnapshot> selectedSnapshots)
        {
            // The single-entry check reads the list view's own selection, not the passed list, so
            // callers should pass the snapshots that are currently selected. A lone current entry
            // cannot be deleted. If the current entry is selected together with others, the user
            // is warned that only the others will go.
            if (selectedItemsInclCurrentVariation && m_listViewVariations.SelectedItems.Count == 1)
            {
                PritezaMessageBox.Show(ControlsStrings.IMPOSSIBLE_DELETE_CURRENT_VARIATION + ". " + ControlsStrings.APPLY_OTHER_VARIATION_FIRST + ".");
                return false;
            }

            string confirmationMessage = FrameworkStrings.CONFIRM_DELETION_OF_VARIATION;
            if (selectedItemsInclCurrentVariation)
            {
                confirmationMessage = ControlsStrings.ALL_VARIATIONS_ECXEPT_CURRENT_WILL_BE_DELETED + ". " + confirmationMessage;
            }
            // Nothing is deleted unless the user answers Yes; the return value tells the caller
            // whether to refresh.
            if (PritezaMessageBox.Show(confirmationMessage, PritezaMessageBoxTypes.YesNo) == DialogResult.Yes)
            {
                DeleteSelectedSnapshots((IEnumerable<RoomSnapshot>)selectedSnapshots);
                if (selectedItemsInclCurrentVariation)
                {
                    // After a mixed deletion the current variation is marked default, so that it
                    // shows again as the current state entry.
                    Get.Document.CurrentProjectVariationInfo.IsDefault = true;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [contains current variation].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [contains current variation]; otherwise, <c>false</c>.
        /// </returns>
        private bool ContainsCurrentVariation()
        {
            // Returns true as soon as a selected entry is the current state entry (null) or the
            // current variation. An empty selection gives false.
            var selectedSnapshots = new List<RoomSnapshot>(GetSelectedSnapshots());
            var curInfo = Get.Document.CurrentProjectVariationInfo;
            foreach (var snapshot in selectedSnapshots)
            {
                if (snapshot == null)
                {
                    return true;
                }
                if (ReferenceEquals(snapshot.Info, curInfo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the selected room snapshots.
        /// </summary>
        /// <returns></returns>
        private List<RoomSnapshot> GetSelectedSnapshots()
        {
            // Items are converted in selection order. The current state entry becomes a null
            // element, which the callers treat as the current project state.
            return m_listViewVariations.SelectedItems.Cast<ListViewItem>().Select(v => (RoomSnapshot)v.Tag).ToList();
        }

        /// <summary>
        /// Updates the variations view.
        /// </summary>
        private void UpdateSnapshotListView()
        {
            if (_snapshotChangeHandling)
            {
                return;
            }
            // The flag is raised before anything else. A change event fired while the list is
            // built, for example by GetCurrentSnapshotInfoToDisplay naming the current info, then
            // returns early instead of recursing.
            _snapshotChangeHandling = true;
            
            // BeginUpdate and EndUpdate group the rebuild into one redraw.
            m_listViewVariations.BeginUpdate();
            // Remove all before adding new ones in order to prevent index update of the
            // ImageList
            m_listViewVariations.Items.Clear();

            // A new image list is built each time. Each snapshot adds exactly one image and raises
            // curIndex by one, so item image indices line up with positions in the list.
            var variationsImageList = new ImageList {ColorDepth = ColorDepth.Depth32Bit};
            var curIndex = 0;
            // Non-null only when there is no current room or the current info is default.
            // Otherwise the current room already appears as one of the snapshots.
            var curInfo = GetCurrentSnapshotInfoToDisplay();
            var firstAdded = false;
            foreach (RoomSnapshot snapshot in Get.Document.VariationsManager.RoomSnapshots)
            {
                // The image size is taken once, from the first snapshot. If its larger side
                // exceeds 256, both sides become 256. Example: 320x180 gives 256x256, and 200x150
                // stays 200x150.
                if (!firstAdded)
                {
                    // Corrects the image size
                    var newSize = new Size(snapshot.ThumbnailImage.Width, snapshot.ThumbnailImage.Height);
                    if (Math.Max(newSize.Width, newSize.Height) > m_thumbnailSize.Width)
                    {
                        newSize = m_thumbnailSize;
                    }
                    variationsImageList.ImageSize = newSize;
                    firstAdded = true;
                }

                // The current variation's thumbnail gets the highlight frame and badge.
                bool curChosen = ReferenceEquals(snapshot.Info, Get.Document.CurrentProjectVariationInfo);
                var item = new ListViewItem(snapshot.Name, curIndex)
                           {
                               Tag = snapshot
                           };
                var origImage = snapshot.ThumbnailImage;
                var variationItemImage = curChosen ? DrawSelectedEntry(origImage) : origImage;
                variationsImageList.Images.Add(variationItemImage);
                m_listViewVariations.Items.Add(item);
                curIndex++;
            }

            // The current state entry is appended last and without a Tag, and only when a room is
            // open.
            if (curInfo != null && Get.CurRoom != null)
            {
                var item = new ListViewItem(curInfo.Name, curIndex);
                if (curInfo.Thumbnail != null)
                {
                    variationsImageList.Images.Add(DrawSelectedEntry(curInfo.Thumbnail));
                }
                m_listViewVariations.Items.Add(item);
                curIndex++;
                // With no snapshots, the size comes from this thumbnail instead. Each side is
                // capped at 256 separately: 400x200 gives 256x200, unlike the square cap used for
                // snapshots.
                if (!firstAdded)
                {
                    if (curInfo.Thumbnail != null)
                    {
                        var imageSize = new Size(Math.Min(256, curInfo.Thumbnail.Width),
                                                 Math.Min(256, curInfo.Thumbnail.Height));

                        variationsImageList.ImageSize = imageSize;
                    }
                }
            }

            // The same image list serves both the large and the small views.
            m_listViewVariations.LargeImageList = variationsImageList;
            m_listViewVariations.SmallImageList = variationsImageList;
            m_listViewVariations.EndUpdate();

            _snapshotChangeHandling = false;
        }

        /// <summary>
        /// Draws the selected entry.
        /// </summary>
        /// <param name="origImage">The orig image.</param>
        /// <returns></returns>
        internal Image DrawSelectedEntry(Image origImage)
        {
            // Returns null for a null image. Otherwise it draws on a clone, so the stored
            // thumbnail stays unmarked.
            if (origImage == null)
            {
                return null;
            }
            var img = (Image)origImage.Clone();
            var width = img.Width;
            var height = img.Height;
            // Linear relationship
            var koef = width / (double)m_thumbnailSize.Width;
            var strokeSizeScaled = (int)Math.Round(koef*5);
            var strokeOffset = (int)Math.Round(koef*2);

            var graphics = Graphics.FromImage(img);
            using (var pen = new Pen(ColorSchema.ActiveControlColor, strokeSizeScaled))
            {
                // The frame is narrowed by the stroke width so that the whole stroke stays inside
                // the image.
                graphics.DrawRectangle(pen, strokeOffset, strokeOffset, width - strokeSizeScaled,
                                       height - strokeSizeScaled);
            }
            if (m_selectionBitmap == null)
            {
                m_selectionBitmap = m_selectionBitmap = Get.SkinManager.GetImageById("Main\\Selected.png");
            }
            if (m_selectionBitmap != null)
            {
                // The badge is scaled by the same factor and placed at the bottom right. It is
                // inset by two strokes horizontally and one vertically.
                var bmpWidth = (int)Math.Round(m_selectionBitmap.Width*koef);
                var bmpHeight = (int)Math.Round(m_selectionBitmap.Height*koef);
                graphics.DrawImage(m_selectionBitmap, width - bmpWidth - strokeSizeScaled*2, height - bmpHeight - strokeSizeScaled, bmpWidth, bmpHeight);
            }
            return img;
        }

        /// <summary>
        /// Gets the current snapshot to display.
        /// </summary>
        internal SnapshotInfo GetCurrentSnapshotInfoToDisplay()
        {
            // Returns the info for the current state entry, or null when that entry should not be
            // shown.
            var curDoc = Get.Document;
            if (curDoc == null)
            {
                return null;
            }
            if (curDoc.CurrentRoom == null)
            {
                return curDoc.CurrentProjectVariationInfo;
            }
            // A non-default current info belongs to a stored snapshot, which the list already
            // shows.
            if (!curDoc.CurrentProjectVariationInfo.IsDefault)
            {
                // If the current snapshot is not default, we should
                // display the room in the VariationsManager					
                return null;
            }

            // An unnamed current state is given the localized variation word followed by " 1".
            // This also deletes any snapshot already using that name.
            if (String.IsNullOrEmpty(curDoc.CurrentProjectVariationInfo.Name))
            {
                ChangeCurrentVariationInfoName(ControlsStrings.VARIATION + " 1");
            }

            // Read after the possible renaming, so that it picks up the replaced info.
            var curInfo = curDoc.CurrentProjectVariationInfo;
            var curInfoName = curDoc.CurrentProjectVariationInfo.Name;
            // If the thumbnail is missing or the document has unsaved changes, a fresh one is
            // rendered from the stored viewpoint. It is wrapped in a new SnapshotInfo that is only
            // used for display and is not stored in the document.
            if (curDoc.CurrentProjectVariationInfo.Thumbnail == null || Get.DocumentManager.IsModified)
            {
                Image thumbnail = NewSnapshotDialog.GetThumbnail(curDoc.CurrentProjectVariationInfo.ThumbnailViewpoint);
                curInfo = new SnapshotInfo(curInfoName, thumbnail, true);
            }

            return curInfo;
        }

        #region Selection

        /// <summary>
        /// Selects the list item.
        /// </summary>
        /// <param name="varName">Name of the var.</param>
        private void SelectListItem(string varName)
        {
            // Selects the first item whose name matches ignoring case. For the current state
            // entry, with a null Tag, the name of the current info is used.
            m_listViewVariations.SelectedItems.Clear();
            foreach (ListViewItem item in m_listViewVariations.Items)
            {
                RoomSnapshot room = (RoomSnapshot)item.Tag;
                string roomName = room == null ? Get.Document.CurrentProjectVariationInfo.Name : room.Name;
                if (String.Compare(roomName, varName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    item.Selected = true;
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles the change of the current project variation info.
        /// </summary>
        private void OnCurrentProjectVariationInfoChanged()
        {
            // A hidden dialog is refreshed by OnVisibleChanged at its next show.
            if (Visible)
            {
                UpdateSnapshotListView();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when "OK" button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so the instance, its subscriptions and its list survive
            // for the next showing. Close is also the CancelButton, so Escape triggers this
            // handler too.
            Hide();
            Get.EditionManager.CurrentEdtion.MainForm.Activate();
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.ContextMenu.Popup"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_contextMenu_Popup(object sender, EventArgs e)
        {
            // The menu copies the button states, so UpdateButtons is the only place where the
            // enabling rules live.
            m_menuItemDelete.Enabled = m_buttonDelete.Enabled;
            m_menuItemRename.Enabled = m_buttonRename.Enabled;
            m_menuItemSelectPreview.Enabled = m_buttonChangeThumbnail.Enabled;
        }

        /// <summary>
        /// Raises the <see cref="Control.Click"/> event when "Select Preview" button is clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_buttonChangeThumbnail_Click(object sender, EventArgs e)
        {
            ChangedChosenVariationThumbnail();
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.MenuItem.Click"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_menuItemSelectPreview_Click(object sender, EventArgs e)
        {
            ChangedChosenVariationThumbnail();
        }

        /// <summary>
        /// Handles the variation thumbnail change.
        /// </summary>
        private void ChangedChosenVariationThumbnail()
        {
            // Only one or zero selected entries are handled.
            int itemsSelected = m_listViewVariations.SelectedItems.Count;
            if (itemsSelected > 1) return;

            // With nothing selected, the snapshot named like the current variation is used. If
            // none exists, or the selected entry is the current state entry, null is passed and
            // the current info itself is updated.
            object selectedVariationItem = itemsSelected == 0
                ? Get.Document.VariationsManager.GetSnapshotByName(Get.Document.CurrentProjectVariationInfo.Name)
                : m_listViewVariations.SelectedItems[0].Tag;
            var snapshotSelected = selectedVariationItem as RoomSnapshot;
            // The value is true when a preview was chosen, and the list is then rebuilt to show
            // it.
            bool variationAdded = UpdateSnapshotThumbnail(snapshotSelected);
            if (variationAdded)
            {
                UpdateSnapshotListView();
            }
        }

        /// <summary>
        /// Asks for the name and preview of a new variation and keeps the current room under that
        /// name; a variation of the same name is replaced. The new variation becomes the current one.
        /// </summary>
        private bool AddNewSnapshotProcessor()
        {
            // The dialog is shared through SystemDialogController. A cancelled dialog or a name
            // rejected by CheckName adds nothing.
            NewSnapshotDialog dialog = SystemDialogController.Instance.NewSnapshotDialog;
            if (dialog.ShowDialog() != DialogResult.OK || !NewSnapshotDialog.CheckName(dialog.GetResultName()))
            {
                return false;
            }

            string name = dialog.GetResultName();
            // A snapshot with the same name, ignoring case, is deleted first so that the new one
            // replaces it.
            RoomSnapshot sameName = SnapshotWithTheSameNameAsExistsInQueue(name);
            if (sameName != null)
            {
                Get.Document.VariationsManager.DeleteVariation(sameName);
            }
            // The index returned by AddSnapshot is used to fetch the new snapshot from
            // RoomSnapshots. Its viewpoint is stored, and its Info becomes the current variation.
            int index = Get.Document.VariationsManager.AddSnapshot(Get.Document, name, dialog.GetResultThumbnail(), false);
            RoomSnapshot snapshot = Get.Document.VariationsManager.RoomSnapshots[index];
            snapshot.Info.ThumbnailViewpoint = dialog.GetResultViewpoint();
            Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, snapshot.Info);
            return true;
        }

        /// <summary>
        /// Asks for a new name of the one selected variation (null stands for the current project
        /// state) and renames it; returns the new name, or null when nothing was renamed.
        /// </summary>
        internal string ShowNameSelectorDialog(List<RoomSnapshot> selectedSnapshots)
        {
            // Any selection other than exactly one entry returns null without showing the dialog.
            if (selectedSnapshots.Count != 1)
            {
                return null;
            }

            RoomSnapshot snapshot = selectedSnapshots[0];
            RenameSnapshotDialog dialog = SystemDialogController.Instance.RenameSnapshotDialog;
            // The current state entry gets a proposed name from NewSnapshotDialog, while a
            // snapshot shows its own name.
            dialog.VariationName = snapshot == null ? NewSnapshotDialog.GetVariationName() : snapshot.Name;
            // A name with characters invalid in file names is dropped without a message. An empty
            // name passes, and the caller then skips the refresh because it tests for empty.
            if (dialog.ShowDialog(this) != DialogResult.OK || !IsSafeFileSystemName(dialog.VariationName))
            {
                return null;
            }
            // The entered name is returned even when RenameSnapshot reports false for the current
            // state entry, because that rename still took place.
            RenameSnapshot(snapshot, dialog.VariationName);
            return dialog.VariationName;
        }

        /// <summary>
        /// Deletes the given variations; the current project state and the current variation stay.
        /// </summary>
        private void DeleteSelectedSnapshots(IEnumerable<RoomSnapshot> snapshots)
        {
            // Enumerates a copy, so deleting from the manager does not disturb the loop even if
            // the manager's own collection was passed in. Null entries and the current variation
            // are skipped.
            foreach (RoomSnapshot snapshot in snapshots.ToList())
            {
                if (snapshot != null && !ReferenceEquals(snapshot.Info, Get.Document.CurrentProjectVariationInfo))
                {
                    Get.Document.VariationsManager.DeleteVariation(snapshot);
                }
            }
        }

        /// <summary>
        /// Lets the user pick the preview of the variation (null: of the current project state);
        /// returns whether a preview was chosen.
        /// </summary>
        internal bool UpdateSnapshotThumbnail(RoomSnapshot snapshot)
        {
            // The dialog opens in preview mode. A cancelled dialog or an empty thumbnail changes
            // nothing and returns false.
            NewSnapshotDialog dialog = SystemDialogController.Instance.NewSnapshotDialog;
            if (dialog.ShowDialogInPreviewMode() != DialogResult.OK || dialog.GetResultThumbnail() == null)
            {
                return false;
            }

            // Null targets the current info. Only a stored snapshot has its info saved through
            // SaveVariationInfo, but the document is marked modified in both cases.
            SnapshotInfo info = snapshot == null ? Get.Document.CurrentProjectVariationInfo : snapshot.Info;
            info.SetThumbnail(dialog.GetResultThumbnail());
            info.ThumbnailViewpoint = dialog.GetResultViewpoint();
            if (snapshot != null)
            {
                Get.Document.VariationsManager.SaveVariationInfo(snapshot);
            }
            Get.DocumentManager.IsModified = true;
            return true;
        }

        /// <summary>
        /// Disposes the designer's component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Designer generated code

        //Required by the Designer
        private IContainer components;

        //NOTE: The following procedure is required by the Designer
        //It can be modified using the Designer.  
        //Do not modify it using the code editor.
        
        private AdvancedPanel m_panelBottom;
        private AdvancedButton m_buttonClose;
        /// <summary>
        /// Docked to fill with no child. The list view is added to Controls before it, so the list
        /// sits in front.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost m_elementHost;
        private AdvancedButton m_buttonApply;
        private AdvancedButton m_buttonDelete;
        private AdvancedButton m_buttonRename;
        private AdvancedButton m_buttonAddVariation;
        /// <summary>
        /// Each item's Tag holds its RoomSnapshot, or null for the current project state entry.
        /// </summary>
        private ListViewEx m_listViewVariations;
        internal ContextMenu m_contextMenu;
        private MenuItem m_menuItemRename;
        private MenuItem m_menuItemDelete;
        private AdvancedButton m_buttonChangeThumbnail;
        private MenuItem m_menuItemSelectPreview;

        /// <summary>
        /// Designer layout. The Delete button and its menu item share OnDeleteSelectedClick, and
        /// Rename shares OnRenameClick. The Apply button's Click handler is attached in the
        /// constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonChangeThumbnail = new AdvancedButton();
            this.m_buttonDelete = new AdvancedButton();
            this.m_buttonRename = new AdvancedButton();
            this.m_buttonAddVariation = new AdvancedButton();
            this.m_buttonApply = new AdvancedButton();
            this.m_buttonClose = new AdvancedButton();
            this.m_elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_listViewVariations = new ListViewEx();
            this.m_contextMenu = new System.Windows.Forms.ContextMenu();
            this.m_menuItemRename = new AdvancedMenuItem();
            this.m_menuItemSelectPreview = new AdvancedMenuItem();
            this.m_menuItemDelete = new AdvancedMenuItem();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = Color.Transparent;
            this.m_panelBottom.BackColorGradient = Color.White;
            this.m_panelBottom.Controls.Add(this.m_buttonDelete);
            this.m_panelBottom.Controls.Add(this.m_buttonChangeThumbnail);
            this.m_panelBottom.Controls.Add(this.m_buttonRename);
            this.m_panelBottom.Controls.Add(this.m_buttonAddVariation);
            this.m_panelBottom.Controls.Add(this.m_buttonClose);
            this.m_panelBottom.Controls.Add(this.m_buttonApply);
            this.m_panelBottom.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_panelBottom.Dock = DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new Point(0, 646);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new Size(1008, 84);
            this.m_panelBottom.TabIndex = 1;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_buttonChangeThumbnail
            // 
            this.m_buttonChangeThumbnail.AdvancedMode = false;
            this.m_buttonChangeThumbnail.AutoCheck = false;
            this.m_buttonChangeThumbnail.BackColor = Color.Transparent;
            this.m_buttonChangeThumbnail.BackColorGradient = Color.White;
            this.m_buttonChangeThumbnail.BorderStyleLeft = BorderStyles.None;
            this.m_buttonChangeThumbnail.BorderStyleRight = BorderStyles.None;
            this.m_buttonChangeThumbnail.BottomColorGradient = Color.Empty;
            this.m_buttonChangeThumbnail.Checked = false;
            this.m_buttonChangeThumbnail.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonChangeThumbnail.Description = "";
            this.m_buttonChangeThumbnail.DisabledIcon = null;
            this.m_buttonChangeThumbnail.Dock = DockStyle.Left;
            this.m_buttonChangeThumbnail.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonChangeThumbnail.Icon = null;
            this.m_buttonChangeThumbnail.IconMouseDown = null;
            this.m_buttonChangeThumbnail.IconMouseOver = null;
            this.m_buttonChangeThumbnail.Location = new Point(184, 2);
            this.m_buttonChangeThumbnail.Name = "m_buttonChangeThumbnail";
            this.m_buttonChangeThumbnail.Orientation = Orientation.Horizontal;
            this.m_buttonChangeThumbnail.ShowDialogIndicator = false;
            this.m_buttonChangeThumbnail.ShowSettingsIndicator = false;
            this.m_buttonChangeThumbnail.Size = new Size(80, 80);
            this.m_buttonChangeThumbnail.Style = ButtonStyles.Icon;
            this.m_buttonChangeThumbnail.TabIndex = 2;
            this.m_buttonChangeThumbnail.Text = "Select Preview...";
            this.m_buttonChangeThumbnail.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonChangeThumbnail.TextOffset = 0;
            this.m_buttonChangeThumbnail.UseVisualStyleBackColor = false;
            this.m_buttonChangeThumbnail.Click += new EventHandler(m_buttonChangeThumbnail_Click);

            // 
            // m_buttonDelete
            // 
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.BackColor = Color.Transparent;
            this.m_buttonDelete.BackColorGradient = Color.White;
            this.m_buttonDelete.BorderStyleLeft = BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.Dock = DockStyle.Left;
            this.m_buttonDelete.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Location = new Point(270, 3);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.Orientation = Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new Size(80, 80);
            this.m_buttonDelete.Style = ButtonStyles.Icon;
            this.m_buttonDelete.TabIndex = 3;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Click += new EventHandler(OnDeleteSelectedClick);
            // 
            // m_buttonRename
            // 
            this.m_buttonRename.AdvancedMode = false;
            this.m_buttonRename.AutoCheck = false;
            this.m_buttonRename.BackColor = Color.Transparent;
            this.m_buttonRename.BackColorGradient = Color.White;
            this.m_buttonRename.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRename.BorderStyleRight = BorderStyles.None;
            this.m_buttonRename.BottomColorGradient = Color.Empty;
            this.m_buttonRename.Checked = false;
            this.m_buttonRename.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRename.Description = "";
            this.m_buttonRename.DisabledIcon = null;
            this.m_buttonRename.Dock = DockStyle.Left;
            this.m_buttonRename.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRename.Icon = null;
            this.m_buttonRename.IconMouseDown = null;
            this.m_buttonRename.IconMouseOver = null;
            this.m_buttonRename.Location = new Point(98, 3);
            this.m_buttonRename.Name = "m_buttonRename";
            this.m_buttonRename.Orientation = Orientation.Horizontal;
            this.m_buttonRename.ShowDialogIndicator = false;
            this.m_buttonRename.ShowSettingsIndicator = false;
            this.m_buttonRename.Size = new Size(80, 80);
            this.m_buttonRename.Style = ButtonStyles.Icon;
            this.m_buttonRename.TabIndex = 1;
            this.m_buttonRename.Text = "Rename...";
            this.m_buttonRename.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonRename.TextOffset = 0;
            this.m_buttonRename.UseVisualStyleBackColor = false;
            this.m_buttonRename.Click += new EventHandler(OnRenameClick);
            // 
            // m_buttonAddVariation
            // 
            this.m_buttonAddVariation.AdvancedMode = false;
            this.m_buttonAddVariation.AutoCheck = false;
            this.m_buttonAddVariation.BackColor = Color.Transparent;
            this.m_buttonAddVariation.BackColorGradient = Color.White;
            this.m_buttonAddVariation.BorderStyleLeft = BorderStyles.None;
            this.m_buttonAddVariation.BorderStyleRight = BorderStyles.None;
            this.m_buttonAddVariation.BottomColorGradient = Color.Empty;
            this.m_buttonAddVariation.Checked = false;
            this.m_buttonAddVariation.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonAddVariation.Description = "";
            this.m_buttonAddVariation.DisabledIcon = null;
            this.m_buttonAddVariation.Dock = DockStyle.Left;
            this.m_buttonAddVariation.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonAddVariation.Icon = null;
            this.m_buttonAddVariation.IconMouseDown = null;
            this.m_buttonAddVariation.IconMouseOver = null;
            this.m_buttonAddVariation.Location = new Point(12, 3);
            this.m_buttonAddVariation.Name = "m_buttonAddVariation";
            this.m_buttonAddVariation.Orientation = Orientation.Horizontal;
            this.m_buttonAddVariation.ShowDialogIndicator = false;
            this.m_buttonAddVariation.ShowSettingsIndicator = false;
            this.m_buttonAddVariation.Size = new Size(80, 80);
            this.m_buttonAddVariation.Style = ButtonStyles.Icon;
            this.m_buttonAddVariation.TabIndex = 0;
            this.m_buttonAddVariation.Text = "New";
            this.m_buttonAddVariation.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonAddVariation.TextOffset = 0;
            this.m_buttonAddVariation.UseVisualStyleBackColor = false;
            this.m_buttonAddVariation.Click += new EventHandler(OnAddVariationClick);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.AdvancedMode = false;
            this.m_buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.BackColor = Color.Transparent;
            this.m_buttonClose.BackColorGradient = Color.White;
            this.m_buttonClose.BorderStyleLeft = BorderStyles.None;
            this.m_buttonClose.BorderStyleRight = BorderStyles.None;
            this.m_buttonClose.BottomColorGradient = Color.Empty;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonClose.Description = "";
            this.m_buttonClose.DialogResult = DialogResult.Cancel;
            this.m_buttonClose.Dock = DockStyle.Right;
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.Location = new Point(916, 3);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Orientation = Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new Size(80, 80);
            this.m_buttonClose.Style = ButtonStyles.Icon;
            this.m_buttonClose.TabIndex = 5;
            this.m_buttonClose.Text = "Close";
            this.m_buttonClose.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            this.m_buttonClose.Click += new EventHandler(m_buttonClose_Click);
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.BackColor = Color.Transparent;
            this.m_buttonApply.BackColorGradient = Color.White;
            this.m_buttonApply.BorderStyleLeft = BorderStyles.None;
            this.m_buttonApply.BorderStyleRight = BorderStyles.None;
            this.m_buttonApply.BottomColorGradient = Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonApply.Description = "";
            this.m_buttonApply.Dock = DockStyle.Right;
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Location = new Point(830, 3);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new Size(80, 80);
            this.m_buttonApply.Style = ButtonStyles.Icon;
            this.m_buttonApply.TabIndex = 4;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseVisualStyleBackColor = false;

            // 
            // m_elementHost
            // 
            this.m_elementHost.Dock = DockStyle.Fill;
            this.m_elementHost.Location = new Point(0, 0);
            this.m_elementHost.Name = "m_elementHost";
            this.m_elementHost.Size = new Size(1008, 646);
            this.m_elementHost.TabIndex = 2;
            this.m_elementHost.Child = null;
            // 
            // m_listViewVariations
            // 
            this.m_listViewVariations.BorderStyle = BorderStyle.None;
            this.m_listViewVariations.BottomTextMargin = 1;
            this.m_listViewVariations.ContextMenu = this.m_contextMenu;
            this.m_listViewVariations.Dock = DockStyle.Fill;
            this.m_listViewVariations.GradientLightenPercentage = 50;
            this.m_listViewVariations.HideSelectionAdvanced = true;
            this.m_listViewVariations.Location = new Point(0, 0);
            this.m_listViewVariations.NAImg = null;
            this.m_listViewVariations.Name = "m_listViewVariations";
            this.m_listViewVariations.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_listViewVariations.Size = new Size(1008, 646);
            this.m_listViewVariations.TabIndex = 0;
            this.m_listViewVariations.TopImageMargin = 1;
            this.m_listViewVariations.UseCompatibleStateImageBehavior = false;
            this.m_listViewVariations.SelectedIndexChanged += new EventHandler(OnSelectionChanged);
            this.m_listViewVariations.DoubleClick += new EventHandler(OnDoubleClickOnEntry);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.MenuItems.AddRange(new MenuItem[] {
                    this.m_menuItemRename,
                    this.m_menuItemSelectPreview,
                    this.m_menuItemDelete
                    });
            this.m_contextMenu.Popup += new EventHandler(m_contextMenu_Popup);
            this.m_contextMenu.Name = "m_contextMenu";
            // 
            // m_menuItemRename
            // 
            this.m_menuItemRename.Index = 0;
            this.m_menuItemRename.Name = "m_menuItemRename";
            this.m_menuItemRename.Text = "Rename...";            
            this.m_menuItemRename.Click += new EventHandler(OnRenameClick);
            // 
            // m_menuItemSelectPreview
            // 
            this.m_menuItemSelectPreview.Index = 1;
            this.m_menuItemSelectPreview.Name = "m_menuItemSelectPreview";
            this.m_menuItemSelectPreview.Text = "Select Preview...";            
            this.m_menuItemSelectPreview.Click += new EventHandler(m_menuItemSelectPreview_Click);
            // 
            // m_menuItemDelete
            // 
            this.m_menuItemDelete.Index = 2;
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Text = "Delete";            
            this.m_menuItemDelete.Click += new EventHandler(OnDeleteSelectedClick);
            // 
            // ProjectVariationsDialog
            // 
            this.AcceptButton = this.m_buttonApply;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_buttonClose;
            this.ClientSize = new Size(1008, 730);
            this.Controls.Add(this.m_listViewVariations);
            this.Controls.Add(this.m_elementHost);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = new Size(550, 437);
            this.Name = "ProjectVariationsDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Project Variations";            
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
