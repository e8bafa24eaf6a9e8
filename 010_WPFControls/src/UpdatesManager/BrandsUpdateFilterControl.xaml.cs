/*
 * A filter bar with four bordered text items, each tagged with a DatabaseFilterStatusTypes value.
 * Clicking an item gives it the selected style and the other three the normal style, records its
 * type and raises FilterSelectionChanged with it. Each item has a count badge that is hidden at
 * zero and widened for three-digit counts. Labels come from FrameworkStrings at construction and
 * again whenever an edition loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Framework;


namespace WPFControls.UpdatesManager
{
    /// <summary>
    /// Interaction logic for BrandsUpdateFilterControl.xaml
    /// </summary>
    public partial class BrandsUpdateFilterControl : UserControl
    {
        public BrandsUpdateFilterControl()
        {
            // InitializeComponent must run first, because InitializeControls uses the named
            // borders and looks up resources that the XAML defines.
            InitializeComponent();
            InitializeControls();

            // Reapplies the four labels after each edition load, so they follow the loaded
            // edition's strings.
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        public delegate void FilterSelectionChangedDelegate(DatabaseFilterStatusTypes type);

        public event FilterSelectionChangedDelegate FilterSelectionChanged;

        /// <summary>
        /// Starts as Show_all_databases and changes only when an item is clicked.
        /// </summary>
        DatabaseFilterStatusTypes m_selectedType = DatabaseFilterStatusTypes.Show_all_databases;
        /// <summary>
        /// Filled once by InitializeControls from resources and reused on every click, so restyling
        /// needs no further lookups.
        /// </summary>
        Style m_borderStyle;
        Style m_borderSelectedStyle;

        void InitializeControls()
        {
            InitStringResources();
            // The click handler casts these Tags back to the filter type, so every clickable
            // border must be tagged here first.
            m_borderAllBrands.Tag = DatabaseFilterStatusTypes.Show_all_databases;
            m_borderAvailableUpdates.Tag = DatabaseFilterStatusTypes.Show_updates;
            m_borderNotInstalled.Tag = DatabaseFilterStatusTypes.Show_not_installed;
            m_borderAlreadyInstalled.Tag = DatabaseFilterStatusTypes.Show_installed;

            m_borderStyle = FindResource("TextBorderStyle") as Style;
            m_borderSelectedStyle = FindResource("TextBorderSelectedStyle") as Style;
        }

        void InitStringResources()
        {
            SetDefaultText();
        }

        void OnFilter_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            // The sender must be one of the four tagged borders, or the casts below throw.
            var border = (Border)sender;

            // Resetting all four styles before marking the clicked one leaves exactly one border
            // looking selected.
            DeselectAll();

            border.Style = m_borderSelectedStyle;
            m_selectedType = (DatabaseFilterStatusTypes)border.Tag;
            // With no subscribers the null-conditional call does nothing, but the selection is
            // still recorded.
            FilterSelectionChanged?.Invoke(m_selectedType);
        }

        void DeselectAll()
        {
            SetDefaultText();
            m_borderAllBrands.Style = m_borderStyle;
            m_borderAvailableUpdates.Style = m_borderStyle;
            m_borderNotInstalled.Style = m_borderStyle;
            m_borderAlreadyInstalled.Style = m_borderStyle;
        }

        void SetDefaultText()
        {
            m_textAllBrands.Text = FrameworkStrings.SHOW_SETS_FROM_ALL_BRANDS;
            m_textAvailableUpdates.Text = FrameworkStrings.AVAILABLE_UPDATES;
            m_textNotInstalled.Text = FrameworkStrings.NOT_INSTALLED_BRANDS;
            m_textAlreadyInstalled.Text = FrameworkStrings.INSTALLED;
        }

        public void SetAllBrandsCount(int count)
        {
            // Hidden, unlike Collapsed, keeps the badge's layout space, so the label does not
            // shift when a count drops to zero.
            if (count == 0)
                m_borderAllBrandsItemsCount.Visibility = Visibility.Hidden;
            else
            {
                m_borderAllBrandsItemsCount.Visibility = Visibility.Visible;
                m_textAllBrandsItemsCount.Text = count.ToString();
                // Narrow badge for up to two digits, wide for three or more: 7 gives width 18 and
                // 250 gives width 27.
                if (count < 100)
                    m_borderAllBrandsItemsCount.Width = 18;
                else
                    m_borderAllBrandsItemsCount.Width = 27;
            }
        }

        /// <summary>
        /// Same hide-or-size rule as SetAllBrandsCount, applied to the available-updates badge.
        /// </summary>
        public void SetAvailableUpdatesCount(int count)
        {
            if (count == 0)
                m_borderAvailableUpdatesItemsCount.Visibility = Visibility.Hidden;
            else
            {
                m_borderAvailableUpdatesItemsCount.Visibility = Visibility.Visible;
                m_textAvailableItemsCount.Text = count.ToString();
                if (count < 100)
                    m_borderAvailableUpdatesItemsCount.Width = 18;
                else
                    m_borderAvailableUpdatesItemsCount.Width = 27;
            }
        }

        /// <summary>
        /// Same rule for the not-installed badge.
        /// </summary>
        public void SetNotInstalledCount(int count)
        {
            if (count == 0)
                m_borderNotInstalledItemsCount.Visibility = Visibility.Hidden;
            else
            {
                m_borderNotInstalledItemsCount.Visibility = Visibility.Visible;
                m_textNotInstalledItemsCount.Text = count.ToString();
                if (count < 100)
                    m_borderNotInstalledItemsCount.Width = 18;
                else
                    m_borderNotInstalledItemsCount.Width = 27;
            }
        }

        /// <summary>
        /// Same rule for the installed badge.
        /// </summary>
        public void SetInstalledCount(int count)
        {
            if (count == 0)
                m_borderAlreadyInstalledItemsCount.Visibility = Visibility.Hidden;
            else
            {
                m_borderAlreadyInstalledItemsCount.Visibility = Visibility.Visible;
                m_textAlreadyInstalledCount.Text = count.ToString();
                if (count < 100)
                    m_borderAlreadyInstalledItemsCount.Width = 18;
                else
                    m_borderAlreadyInstalledItemsCount.Width = 27;
            }
        }
    }
}
