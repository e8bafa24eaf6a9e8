/*
 * Base window for the variations dialogs. It loads its XAML, then passes itself and LayoutRoot to
 * LayoutUtils.CompensateDpiScaling; that call needs LayoutRoot, which InitializeComponent creates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Priteza.Utils.WPF;
using Priteza.Framework;
using NineRays.Obfuscator;

namespace WPFControls.VariationsWindow
{
    /// <summary>
    /// Interaction logic for BaseVariationsWindow.xaml
    /// </summary>
    [NotObfuscate]
    public partial class BaseVariationsWindow : Window
    {
        #region public methods

        public BaseVariationsWindow()
        {
            InitializeComponent();
            LayoutUtils.CompensateDpiScaling(this, this.LayoutRoot);
        }

        
        #endregion
    }
}
