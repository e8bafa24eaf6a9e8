using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ApertureCommands;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.Explorers.AperturesExplorer
{
    [NineRays.Obfuscator.NotObfuscateAttribute]
    /// <summary>
    /// Interaction logic for AperturesListControl.xaml
    /// </summary>
    public partial class AperturesListControl
    {
        /// <summary>
        /// Keeps repeated SubscribeEvents calls from attaching the same handlers twice.
        /// </summary>
        private bool handlersAttached;
        private ObservableCollection<ApertureItem> m_apertures;
        private readonly ApertureCollection m_selectedApertures;
        private int m_aperturesCount;

        private Aperture m_currentAperture;

        public AperturesListControl()
        {
            InitializeComponent();
            m_apertures = new ObservableCollection<ApertureItem>();

            m_selectedApertures = new ApertureCollection();
            LayoutUtils.CompensateDpiScaling(this, m_listViewMain, false);
            ExplorerContextMenu = (ContextMenu) TryFindResource("m_contextMenu");

            LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu, false);
            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements, false);
            // Empties the list whenever the main document closes, so no rows point into a closed
            // document.
            Get.DocumentManager.OnClosedMainDocument += CleanExplorer; //Limpiar cuando se cierra el documento
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            InitStringResources();
        }

        /// <summary>
        /// Reloads the label text and drops every item. The list is rebuilt only when the panel is
        /// visible, otherwise on the next refresh.
        /// </summary>
        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
            CleanExplorer();
            if (IsVisible)
            {
                RefreshExplorer();
            }
        }

        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_DOORS_WINDOWS;
        }

        #region Members

        public override void SubscribeEvents()
        {
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent +=
                    UpdateSelectionFromView; // Para que responda a los cambios en la vista
                Updator.CurAperture.Change += CurAperture_Change;
            }

            handlersAttached = true;
        }

        public override void UnsubscribeEvents()
        {
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -=
                    UpdateSelectionFromView; // Para que responda a los cambios en la vista
            }

            Updator.CurAperture.Change -= CurAperture_Change;
            handlersAttached = false;
        }

        /// <summary>
        /// The selection is filled before building because BuildView refreshes the single selected
        /// row. The row flags are set after building because BuildView may replace every item.
        /// </summary>
        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            FillSelectedAperturesCollection();

            if (IsVisible)
            {
                BuildView();
            }

            ChangeViewSelection();
        }

        #endregion


        #region Private Fields

        ObservableCollection<ApertureItem> Apertures => m_apertures;

        #endregion

        #region Events

        /// <summary>
        /// Only updates which rows are flagged. It never rebuilds the list, and it does nothing
        /// while the panel is hidden or there is no room.
        /// </summary>
        void CurAperture_Change()
        {
            if (Visibility != Visibility.Visible || Room == null)
            {
                return;
            }

            FillSelectedAperturesCollection();
            ChangeViewSelection();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The row style binds IsSelected one way to IsSelectedItem, so these flags are what drive
        /// the ListView selection.
        /// </summary>
        private void ChangeViewSelection()
        {
            foreach (var c_aperture in m_apertures)
            {
                c_aperture.IsSelectedItem = m_selectedApertures.Contains(c_aperture.SourceType);
            }
        }

        /// <summary>
        /// The level's Selected list is copied first, so clearing and refilling the working list
        /// leaves the level untouched.
        /// </summary>
        private void FillSelectedAperturesCollection()
        {
            m_selectedApertures.Clear();
            var temp = new List<Aperture>(Get
                .CurLevel.Apertures.Selected);
            m_currentAperture = Get
                .CurLevel.Apertures.Current;
            bool noSelection = !temp.Any();

            // An empty or single selection is replaced by the level's current aperture. For
            // example, if A is selected and B is current, the set holds only B, and it stays empty
            // when there is no current aperture. Two or more selected are kept as they are.
            if (noSelection || temp.Count == 1)
            {
                //Si no hay elementos seleccionados
                temp.Clear();
                if (m_currentAperture != null)
                {
                    temp.Add(m_currentAperture);
                }
            }

            foreach (var selected in temp)
            {
                m_selectedApertures.Add(selected);
            }
        }

        /// <summary>
        /// Resetting the count makes the next BuildView see a change and rebuild the rows from
        /// scratch.
        /// </summary>
        private void CleanExplorer()
        {
            foreach (var aperture in m_apertures)
            {
                aperture.Dispose();
            }

            m_apertures.Clear();
            m_selectedApertures?.Clear();
            m_aperturesCount = 0;
            m_currentAperture = null;
        }

        /// <summary>
        /// When the panel is hidden or has no room, it is emptied instead, so it rebuilds fully
        /// once it is shown again.
        /// </summary>
        private void UpdateSelectionFromView() //Update from main window (changeManager) or currentItem
        {
            if (!IsVisible || Room == null)
            {
                CleanExplorer();
                return;
            }

            //Get the selection from the main window
            FillSelectedAperturesCollection();
            BuildView();
            ChangeViewSelection();
        }

        /// <summary>
        /// With Ctrl held, the clicked aperture is added to or removed from the set, and the whole
        /// set is sent on. Otherwise the set becomes that one aperture alone.
        /// </summary>
        private void UpdateSelectionFromTree(ApertureItem selectedAperture, bool multiSelection)
        {
            selectedAperture.IsSelectedItem = true;

            if (multiSelection)
            {
                if (!m_selectedApertures.Contains(selectedAperture.SourceType))
                {
                    m_selectedApertures.Add(selectedAperture.SourceType);
                }
                else
                {
                    m_selectedApertures.Remove(selectedAperture.SourceType);
                }

                new ApertureSelectCommand2(m_selectedApertures).Invoke(true);
            }
            else
            {
                m_selectedApertures.Clear();
                m_selectedApertures.Add(selectedAperture.SourceType);
                new ApertureSelectCommand2(selectedAperture.SourceType).Invoke(true);
            }
        }

        /// <summary>
        /// Rows are rebuilt only when the level's apertures differ in count or order from those
        /// shown. Otherwise only the single selected row gets its text refreshed.
        /// </summary>
        private void BuildView()
        {
            if (Room == null)
            {
                ShowNoElements();
                return;
            }

            if (Get.CurLevel == null)
            {
                return;
            }

            if (!Get.CurLevel.Apertures.Any())
            {
                ShowNoElements();
            }

            //Comprobar solo si hay algún cambio en la propiedad
            if (m_selectedApertures.Count == 1)
            {
                // Refreshes the name and size of the one selected aperture, so edits made in the
                // drawing show without a rebuild.
                foreach (var itemGrid in m_apertures)
                {
                    if (itemGrid.SourceType != m_selectedApertures[0])
                    {
                        continue;
                    }

                    itemGrid.SourceType = m_selectedApertures[0];
                    itemGrid.InitializeMembers();
                    break;
                }
            }

            //Identificar si el numero ha cambiado
            bool isDirty = false;
            // Compares apertures by position and reference against the rows shown.
            if (Get.CurLevel.Apertures.Count == m_aperturesCount)
            {
                for (var i = 0; i < m_apertures.Count; i++)
                {
                    if (Get.CurLevel.Apertures[i] != m_apertures[i].SourceType)
                    {
                        isDirty = true;
                        break;
                    }
                }
            }
            else
            {
                isDirty = true;
            }

            //Si ha cambiado por el de abajo
            if (!isDirty)
            {
                return;
            }

            var apertures = Get.CurLevel.Apertures;

            // Hidden doors get no row and are not counted.
            m_apertures = new ObservableCollection<ApertureItem>();
            m_aperturesCount = 0;
            foreach (var aperture in apertures)
            {
                if (aperture.Type == ApertureTypes.HiddenDoor)
                {
                    continue;
                }

                m_aperturesCount++;
                var thumbnail = GetImage(aperture);
                var itemDisplay = new ApertureItem(aperture, thumbnail);

                m_apertures.Add(itemDisplay);
            }

            // The ItemsSource has to be set again because m_apertures is now a new collection.
            m_listViewMain.ItemsSource = m_apertures;

            if (!m_apertures.Any())
            {
                ShowNoElements();
                return;
            }

            ShowList();
        }

        public override void ShowNoElements()
        {
            m_labelNoElements.Visibility = Visibility.Visible;
        }

        public override void ShowList()
        {
            m_labelNoElements.Visibility = Visibility.Hidden;
        }

        #endregion

        #region GUI Events

        /// <summary>
        /// Row selection is handled here rather than by the ListView, so that Ctrl+click can toggle
        /// apertures in the shared selection.
        /// </summary>
        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var sourceItemClicked = e.OriginalSource as FrameworkElement;
            var item = GetListViewItemClicked(sourceItemClicked, m_listViewMain);
            if (item == null)
            {
                return;
            }

            var selectedItem = item.Content as ApertureItem;

            // A right press on a row that is part of a multi-selection leaves the selection as it
            // is, so the context menu applies to the whole set.
            if (e.RightButton == MouseButtonState.Pressed && m_selectedApertures.Count > 1 &&
                m_selectedApertures.Contains(selectedItem.SourceType))
            {
                return;
            }

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                UpdateSelectionFromTree(selectedItem, true);
                return;
            }

            SelectSingleItem(selectedItem);
        }

        private void SelectSingleItem(ApertureItem sel)
        {
            if (sel == null)
            {
                return;
            }

            foreach (var item in m_apertures)
            {
                item.IsSelectedItem = false;
            }

            UpdateSelectionFromTree(sel, false);
        }

        /// <summary>
        /// Hit-tests the list at the clicked element's top-left corner, then walks up the visual
        /// parents to the row. It returns null when the click was not on a row.
        /// </summary>
        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            var pnt = sender.TranslatePoint(new System.Windows.Point(0, 0), listView);

            var element = listView.InputHitTest(pnt) as DependencyObject;
            while (element != null)
            {
                if (element is ListViewItem)
                {
                    break;
                }

                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }

            return element as ListViewItem;
        }

        #endregion

        /// <summary>
        /// The first type check that matches decides the icon, so moving a branch changes the icon
        /// for any type that matches several checks. Hollow asks for size 64, while the row draws
        /// every image at 32x32. Types with no branch get null and show no image.
        /// </summary>
        public static ImageSource GetImage(Aperture curAperture)
        {
            Icon icon = null;
            if (curAperture is ConstructiveAperture)
            {
                if (curAperture.OpeningType == OpeningType.Door)
                {
                    icon = Get.SkinManager.GetIconById("Apertures\\doorSingle.ico", 32);
                }
                else
                {
                    icon = Get.SkinManager.GetIconById("Apertures\\winSingle.ico", 32);
                }
            }
            else if (curAperture is SaniAperture)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\doorSingle.ico", 32);
            }
            else if (curAperture is StandardDoor || curAperture is Priteza.Datamodel.Architect.Apertures.DinDoors.DinDoor)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\doorSingle.ico", 32);
            }
            else if (curAperture is DoubleDoor)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\doubleDoor.ico", 32);
            }
            else if (curAperture is DoubleWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winDouble.ico", 32);
            }
            else if (curAperture is FreeHollow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\free_hollow.ico", 32);
            }
            else if (curAperture is RoomObjectHole)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\hole.ico", 32);
            }
            else if (curAperture is Hole)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\hole.ico", 32);
            }
            else if (curAperture is Hollow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\hollow.ico", 64);
            }
            else if (curAperture is RoundWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winRound.ico", 32);
            }
            else if (curAperture is SemicircleWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winSemicircle.ico", 32);
            }
            else if (curAperture is StandardWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winSingle.ico", 32);
            }
            else if (curAperture is TopRoundedDoubleWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTopRoundedDouble.ico", 32);
            }
            else if (curAperture is TopRoundedWindowEx)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTopRoundedDiv.ico", 32);
            }
            else if (curAperture is TopRoundedWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTopRounded.ico", 32);
            }
            else if (curAperture is TriangularWindowLeft)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTriangleLeft.ico", 32);
            }
            else if (curAperture is TriangularWindowRight)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTriangleRight.ico", 32);
            }
            else if (curAperture is TriangularWindow)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\winTriangle.ico", 32);
            }
            else if (curAperture is HiddenDoor)
            {
                icon = Get.SkinManager.GetIconById("Apertures\\doorSingle.ico", 32);
            }

            if (icon == null)
            {
                return null;
            }

            return ImageUtils.IconToImageSource(icon);
        }

        /// <summary>
        /// The menu is cleared and refilled on every right click, so its items reflect the current
        /// state.
        /// </summary>
        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            ExplorerContextMenu = (ContextMenu) TryFindResource("m_contextMenu");
            ExplorerContextMenu.Items.Clear();
            var wrapper = new ApertureActionsWrapper();
            wrapper.CreateItems();
            AddItemsToContextMenu(wrapper.GetItems());
            wrapper = null;
        }

        /// <summary>
        /// Each menu item's Tag holds its command. Aperture commands are first given the name of
        /// the level's current aperture.
        /// </summary>
        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var command =
                (e.OriginalSource as MenuItem)
                .Tag as DralaVan.CommandAction;
#if OTHER_VERSION
            var sceneCommand = command as ApertureCommand;
            if (sceneCommand != null)
            {
                var name = ObjectShellFactory.GetShell(Get.CurLevel.CurrentAperture).GetName();
                sceneCommand.SetParameter(name);
            }

#endif
            command.Execute();
        }
    }
}
