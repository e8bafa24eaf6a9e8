/*
 * Header control whose button opens the button's own context menu on click. It sets
 * PlacementTarget to the button before IsOpen, so the menu opens at the button; the menu itself is
 * defined in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Контрол заголовка для добавления колонок в список объектов
    /// </summary>
    [NotObfuscate]
    public partial class AddColumnHeaderControl : UserControl
    {
        public AddColumnHeaderControl()
        {
            InitializeComponent();
        }

        private void OnHeaderClick(object sender, RoutedEventArgs e)
        {
            m_button.ContextMenu.PlacementTarget = m_button;
            m_button.ContextMenu.IsOpen = true;
        }
    }
}
