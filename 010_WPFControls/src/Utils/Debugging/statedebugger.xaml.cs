/*
 * A single window that hosts one tab per registered debug provider and shows the control each
 * provider supplies in it. Providers maps every added provider to its tab, so RemoveProvider and
 * ContainsProvider can find it. AddProvider selects the new tab. ShowWindow moves the window to a
 * second screen when one exists and shows it only while StateDebuggerEnabled is set.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Forms;

namespace WPFControls.Utils.Debugging
{
    /// <summary>   
    ///    A debugger view to show internal states.
    /// </summary>
    public partial class StateDebugger : Window
    {
        private static StateDebugger m_instance = null;

        private StateDebugger()
        {
            InitializeComponent();

            Providers = new Dictionary<IDebugProvider, TabItem>();
        }

        /// <summary>
        /// Created on first access and reused afterwards; the constructor is private, so this is
        /// the only way to obtain the window.
        /// </summary>
        public static StateDebugger Instance => m_instance ?? (m_instance = new StateDebugger());
        public static bool StateDebuggerEnabled { get; set; }

        /// <summary>   
        ///    Activates the specified provider.
        /// </summary>
        public void Activate(IDebugProvider provider)
        {
        }
        
        /// <summary>   
        ///    Deactivates the specified provider.
        /// </summary>
        public void Deactivate(IDebugProvider provider)
        {
        }

        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        /// <value>
        /// The providers.
        /// </value>
        private Dictionary<IDebugProvider, TabItem> Providers { get; set; }

        /// <summary>   
        ///    Adds the provider.
        /// </summary>
        /// <param name="provider"> The provider. </param>
        public void AddProvider(IDebugProvider provider)
        {
            var control = provider.GetControl();

            var tabItem = new TabItem()
            {
                Header = provider.Header,
                Content = control,
                Background = System.Windows.Media.Brushes.LightGray
            };

            // The four listed update kinds all go through AddUpdateTimer; any other value adds the
            // tab without it.
            switch (provider.UpdateInitiateType)
            {
                case UpdateInitiateType.Timer:
                case UpdateInitiateType.OnHover:
                case UpdateInitiateType.OnTextChanged:
                case UpdateInitiateType.OnDirect:
                    AddUpdateTimer(provider);
                    break;
                default: 
                    break;
            }
            
            m_tabControl.Items.Add(tabItem);
            m_tabControl.SelectedItem = tabItem;
            // Each provider can be added once; adding the same provider again throws here.
            Providers.Add(provider, tabItem);
        }

        /// <summary>   
        ///    Removes the provider.
        /// </summary>
        /// <param name="provider"> The provider. </param>
        public void RemoveProvider(IDebugProvider provider)
        {
            // The indexer throws KeyNotFoundException for a provider that was never added, so
            // callers can check ContainsProvider first.
            var tabItem = Providers[provider];
            Providers.Remove(provider);
            m_tabControl.Items.Remove(tabItem);
        }

        private void AddUpdateTimer(IDebugProvider provider)
        {

        }

        /// <summary> 
        ///    Show window.
        /// </summary>
        private void ShowWindow()
        {
            // With more than one monitor, the window moves to the top-left corner of the working
            // area of the second entry in Screen.AllScreens; otherwise its position is left as is.
            if (System.Windows.Forms.Screen.AllScreens.Length > 1)
            {
                var rect = Screen.AllScreens[1].WorkingArea;
                Top = rect.Top;
                Left = rect.Left;
            }

            if (StateDebuggerEnabled == true)
            {
                Show();
            }
        }

        private void OnWindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging with the left button anywhere on the window moves it; other buttons are
            // ignored.
            if(e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        public bool ContainsProvider(IDebugProvider debugProvider)
        {
            return Providers.ContainsKey(debugProvider);
        }
    }
}
