/*
 * A WPF user control that gathers the filter settings for an updates list: a database type chosen
 * with three buttons, a status filter from a combo box, free search text, and a sort mode from two
 * clickable labels. Each handler stores the choice in a public property and then raises
 * FiltersChanged, so a listener re-reads SelectedDatabaseType, SelectedDatabaseFilterStatusType,
 * SelectedSortMode and GetSearchText() rather than getting the values in the event arguments. The
 * gradient brush taken from the tiles panel at construction is reused to highlight the selected
 * database panel, and the other panels are cleared to transparent. The host can show a result
 * count with SetCountItems.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace WPFControls.UpdatesManager
{
    public partial class UpdatesManagerFilterPanelOld : System.Windows.Controls.UserControl
    {
        public UpdatesManagerFilterPanelOld()
        {
            InitializeComponent();
            // Must be read before UpdateButtons ever runs, since that method overwrites
            // m_panelTiles.Background and the original gradient would be lost. If the XAML
            // background is not a LinearGradientBrush, the `as` cast gives null and the
            // highlighted panel gets a null background.
            LinearGradientBrush = m_panelTiles.Background as LinearGradientBrush;
            SelectedDatabaseType = DatabaseTypes.Tiles;
            SelectedDatabaseFilterStatusType = DatabaseFilterStatusTypes.Show_all_databases;
            // Setting SelectedIndex inside FillCombobox can raise SelectionChanged, which assigns
            // the same status again and calls NotifyFiltersChanged while no listener is usually
            // attached yet.
            FillCombobox();
        }
        public event EventHandler FiltersChanged;
   
        public DatabaseTypes SelectedDatabaseType { get; set; }
        public DatabaseFilterStatusTypes SelectedDatabaseFilterStatusType { get; set; }
        /// <summary>
        /// Not set in the constructor, so it keeps the enum's default value until a sort label is
        /// clicked.
        /// </summary>
        public UpdateItemSortModes SelectedSortMode { get; set; }
        public string GetSearchText()
        {
            return m_textBoxSearch.Text;
        }
        public void SetCountItems(int count)
        {
            // For example, 5 shows "5 items"; no singular form, so 1 shows "1 items".
            m_labelCountItems.Content = count + " items";
        }
        private LinearGradientBrush LinearGradientBrush { get; set; }
        private void FillCombobox()
        {
            // Clearing first keeps a repeated call from adding a second set of entries.
            m_comboBoxDatabaseStatusTypes.Items.Clear();
            m_comboBoxDatabaseStatusTypes.Items.Add(new WrraperDBStatusTypes(DatabaseFilterStatusTypes.Show_all_databases));
            m_comboBoxDatabaseStatusTypes.Items.Add(new WrraperDBStatusTypes(DatabaseFilterStatusTypes.Show_updates));
            m_comboBoxDatabaseStatusTypes.Items.Add(new WrraperDBStatusTypes(DatabaseFilterStatusTypes.Show_not_installed));
            m_comboBoxDatabaseStatusTypes.Items.Add(new WrraperDBStatusTypes(DatabaseFilterStatusTypes.Show_updates_and_not_installed));
            m_comboBoxDatabaseStatusTypes.Items.Add(new WrraperDBStatusTypes(DatabaseFilterStatusTypes.Show_installed));
            m_comboBoxDatabaseStatusTypes.SelectedIndex = 0;
        }
        /// <summary>
        /// Wraps the enum so the combo box shows readable text, which it takes from each item's
        /// ToString.
        /// </summary>
        private class WrraperDBStatusTypes
        {
            public WrraperDBStatusTypes(DatabaseFilterStatusTypes filter)
            {
                FilterStatusType = filter;
            }

            public DatabaseFilterStatusTypes FilterStatusType { get; private set; }


            public override string ToString()
            {
                switch (FilterStatusType)
                {
                    case DatabaseFilterStatusTypes.Show_all_databases: return "All database statuses";
                    case DatabaseFilterStatusTypes.Show_updates: return "Updates";
                    case DatabaseFilterStatusTypes.Show_not_installed: return "Not installed";
                    case DatabaseFilterStatusTypes.Show_updates_and_not_installed: return "Updates + not installed";
                    case DatabaseFilterStatusTypes.Show_installed: return "Installed";
                }
                // Reached only for enum values outside the five handled cases.
                return "Unknown";
            }
        }
        #region UpdateButtons
        /// <summary>
        /// Resets all three buttons and panels before highlighting one; a database type outside the
        /// three cases leaves every panel transparent.
        /// </summary>
        private void UpdateButtons()
        {
            m_buttonTiles.Foreground = new SolidColorBrush(Colors.Black);
            m_buttonMaterials.Foreground = new SolidColorBrush(Colors.Black);
            m_buttonSanitary.Foreground = new SolidColorBrush(Colors.Black);
            m_panelTiles.Background = new SolidColorBrush(Colors.Transparent);
            m_panelSanitary.Background = new SolidColorBrush(Colors.Transparent);
            m_panelMaterials.Background = new SolidColorBrush(Colors.Transparent);

            switch (SelectedDatabaseType)
            {
                case DatabaseTypes.Tiles: m_panelTiles.Background = LinearGradientBrush; break;
                case DatabaseTypes.Sanitary: m_panelSanitary.Background = LinearGradientBrush; break;
                case DatabaseTypes.Materials: m_panelMaterials.Background = LinearGradientBrush; break;
            }
        }
        #endregion
        #region NotifyChanged
        private void NotifyDBTypeChanged(DatabaseTypes dbType)
        {
            SelectedDatabaseType = dbType;
            NotifyFiltersChanged();
        }
        private void NotifySortModeChanged(UpdateItemSortModes sortMode)
        {
            SelectedSortMode = sortMode;
            NotifyFiltersChanged();
        }
        #endregion
        #region Events
        private void OnButtonTiles_Click(object sender, RoutedEventArgs e)
        {
            // FiltersChanged is raised before UpdateButtons, so listeners already see the new type
            // while the old panel is still highlighted.
            NotifyDBTypeChanged(DatabaseTypes.Tiles);
            UpdateButtons();
        }

        private void OnButtonSanitary_Click(object sender, RoutedEventArgs e)
        {
            NotifyDBTypeChanged(DatabaseTypes.Sanitary);
            UpdateButtons();
        }

        private void OnButtonMaterial_Click(object sender, RoutedEventArgs e)
        {
            NotifyDBTypeChanged(DatabaseTypes.Materials);
            UpdateButtons();
        }
        private void OnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue can be null while the selection is cleared, for example during
            // Items.Clear in FillCombobox.
            if (m_comboBoxDatabaseStatusTypes.SelectedValue == null) return;
            // The cast relies on FillCombobox adding only wrapper items and on no
            // SelectedValuePath being set, so SelectedValue is the item itself.
            WrraperDBStatusTypes type = (WrraperDBStatusTypes)m_comboBoxDatabaseStatusTypes.SelectedValue;
            SelectedDatabaseFilterStatusType = type.FilterStatusType;
            NotifyFiltersChanged();
        }
        /// <summary>
        /// Raised on every text change; the text is not stored here, and listeners read it through
        /// GetSearchText.
        /// </summary>
        private void OnTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            NotifyFiltersChanged();
        }
        /// <summary>
        /// Clicking the already chosen sort label still raises FiltersChanged.
        /// </summary>
        private void OnLabelSortByDate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NotifySortModeChanged(UpdateItemSortModes.Date);
        }

        private void OnLabelSortByName_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NotifySortModeChanged(UpdateItemSortModes.Name);
        }
        #endregion
        private void NotifyFiltersChanged()
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if(FiltersChanged != null)
            {
                FiltersChanged(this, new EventArgs());
            }
        }
    }
}
