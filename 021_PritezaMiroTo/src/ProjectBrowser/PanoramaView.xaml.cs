/*
 * A reusable window that shows one panorama file maximized on the main form's screen, with a
 * context menu for autorotation and for hiding. Init builds the context menu on its first call
 * only, loads the file and restores the autorotate setting. Closing, Escape, double-click and the
 * Exit item all hide the window instead of destroying it, so later Init calls reuse the same
 * instance. The autorotate state is kept in ModuleProperties.Instance and read back from the
 * menu's first item.
 */
using Priteza.MiroTo.Export;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using LocalStrings = Priteza.MiroTo.ControlsStrings;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Interaction logic for PanoramaView.xaml
    /// </summary>
    public partial class PanoramaView : Window
    {
        public PanoramaView()
        {
            InitializeComponent();

            IsVisibleChanged += PanoramaViewerOnIsVisibleChanged;
        }

        private void PanoramaViewerOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler also runs when the window is hidden, so it only repositions when the
            // window becomes visible.
            if (!IsVisible) return;
            // The window is set back to Normal before it is moved, so that the Maximized state set
            // afterwards applies on the screen at the new Top and Left.
            WindowState = WindowState.Normal;
            var screen = Framework.UI.UIManager.GetMainFormScreen();
            // The screen's working-area coordinates are divided by the factor the helper returns
            // for 1 before being used as window coordinates.
            Top = screen.WorkingArea.Top / DpiCompensateHelper.CompensateDpi(1d);
            Left = screen.WorkingArea.Left / DpiCompensateHelper.CompensateDpi(1d);
            WindowState = WindowState.Maximized;
        }

        private void CreateModuleContextMenu()
        {
            // The autorotate item must stay the first entry, because SaveAutorotateProperty and
            // RestoreAutorotateProperty read it as Items[0].
            ContextMenu contextMenu = new ContextMenu();

            MenuItem miAutorotate = new MenuItem() { Header = LocalStrings.AUTOROTATE, IsCheckable = true};
            miAutorotate.Click += OnAutorotateClick;
            contextMenu.Items.Add(miAutorotate);

            MenuItem miHide = new MenuItem() { Header = LocalStrings.EXIT, Icon = new Image() { Source = WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById("Menu\\closeProgram.ico", 16)) } };
            miHide.Click += OnHidePanoramaClick;
            contextMenu.Items.Add(miHide);

            panoramaViewer.ContextMenu = contextMenu;
        }

        private void OnHidePanoramaClick(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void OnAutorotateClick(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // A sender that is not a MenuItem turns autorotation off.
            panoramaViewer.SetAutorotate(mi != null && mi.IsChecked);
            SaveAutorotateProperty();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Hide();
            }
        }

        public void Init(string filename)
        {
            // The menu is built once and kept, so repeated Init calls do not add duplicate items
            // or click handlers.
            if (panoramaViewer.ContextMenu == null)
            {
                CreateModuleContextMenu();
            }

            panoramaViewer.SetPanorama(filename, false);
            // This must come after the menu exists, because it reads the menu's first item.
            RestoreAutorotateProperty();
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Hide();
        }

        private void OnClosingForm(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is cancelled so that the window is hidden and can be shown again by a
            // later Init.
            e.Cancel = true;
            Hide();
        }

        private void SaveAutorotateProperty()
        {
            var miAutorotate = (MenuItem)panoramaViewer.ContextMenu.Items[0];
            ModuleProperties.Instance.AutoRotate = miAutorotate.IsChecked;
        }

        private void RestoreAutorotateProperty()
        {
            var miAutorotate = (MenuItem)panoramaViewer.ContextMenu.Items[0];
            miAutorotate.IsChecked = ModuleProperties.Instance.AutoRotate;
            panoramaViewer.SetAutorotate(miAutorotate.IsChecked);
        }
    }
}
