/*
 * An abstract base window for variation panels, docked across the bottom of the main view. It
 * hides when the application deactivates and reappears on reactivation only if it was showing. It
 * also hides when a 3D tool activates, a dialog is shown, the transform tool changes, the current
 * tool is unsupported, or a UI mode change brings in unsupported work modes. Those hides raise
 * RaiseVariationWindowClosed, but the deactivation hide does not. Subclasses define the supported
 * tools and work modes, and may run code in OnPositionCorrect before each reposition.
 */
using System;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Utils.WPF;
using Priteza.Framework.UI.Tools;
using NineRays.Obfuscator;


namespace WPFControls.VariationsWindow
{
    [NotObfuscate]
    public abstract class VariationsDialog : System.Windows.Window
    {
        /// <summary>
        /// Set when the application deactivates; HidePanel clears it, so a panel hidden on purpose
        /// stays hidden after reactivation.
        /// </summary>
        bool m_wasVisibleBeforeDeactivation;
        /// <summary>
        /// NaN until the first CorrectPosition. It then holds the unscaled height, so later docking
        /// uses that value and not the DPI-scaled Height.
        /// </summary>
        double m_initialHeight = double.NaN;
        /// <summary>
        /// Stops repeated deactivation events from saving the already-hidden state over the
        /// remembered visibility.
        /// </summary>
        bool m_applicationDeactivated;

        protected VariationsDialog()
        {
            Get.UIManager.ApplicationActivated += OnApplicationActivated;
            Get.UIManager.ApplicationDeactivated += OnApplicationDeactivated;
            Get.UIManager.ReceiveMessageEvent += OnReceiveMessageEvent;
            Get.UIManager.Tool3DActivated += OnHidePanel;
            Get.UIManager.DialogShown += OnHidePanel;
            Get.UIManager.CurrentToolChangedEvent += OnCurrentToolChanged;
            Get.UIManager.TransformToolChange += OnTransformToolChanged;
        }

        void OnApplicationActivated(object sender, EventArgs e)
        {
            if (m_wasVisibleBeforeDeactivation)
            {
                Visibility = System.Windows.Visibility.Visible;
                BringIntoView();
                CorrectPosition();
            }
            m_applicationDeactivated = false;
        }

        void OnApplicationDeactivated(object sender, EventArgs e)
        {
            if (m_applicationDeactivated)
                return;
            m_wasVisibleBeforeDeactivation = (Visibility == System.Windows.Visibility.Visible);
            Visibility = System.Windows.Visibility.Hidden;
            m_applicationDeactivated = true;
        }

        public void CorrectPosition()
        {
            var view = Get.ViewPanelManager.GetViewPanel("MAINVIEW").GetInnerView();
            // Without an inner main view there is nothing to dock to, so the position and size
            // stay unchanged.
            if (view == null)
                return;
            OnPositionCorrect();

            double xScale;
            double yScale;
            LayoutUtils.GetDPIScale(out xScale, out yScale);
            double height = double.IsNaN(m_initialHeight) ? Height : m_initialHeight;
            // Docks the panel to the bottom-left of the main view: a view height of 600 with a
            // height of 120 places the top at 480 before conversion to screen coordinates.
            System.Drawing.Point p = new System.Drawing.Point(0, view.Height - (int)height);
            p = view.PointToScreen(p);

            // Screen coordinates are multiplied by the DPI scale factors to get the window's Left,
            // Top and Width.
            Left = p.X * xScale;
            Top = p.Y * yScale;
            Width = view.Width * xScale;

            // Runs only on the first call. With Height 120 and yScale 0.8, 120 is stored and
            // Height becomes 96; later calls still dock using 120.
            if (double.IsNaN(m_initialHeight))
            {
                m_initialHeight = Height;
                Height = m_initialHeight * yScale;
            }
        }

        protected virtual void OnPositionCorrect()
        {
        }

        void OnReceiveMessageEvent(IMessage message)
        {
            // Messages are ignored while the panel is not visible.
            if (Visibility != System.Windows.Visibility.Visible)
                return;

            if (message is ChangeUIModeMessage changeModeMessage)
            {
                CorrectPosition();
                // Hides when the new mode has flags outside the supported set. For example, mode
                // A|B with supported A gives A, which differs from A|B, so the panel hides.
                if ((changeModeMessage.WorkMode & GetSupportedWorkMode()) != changeModeMessage.WorkMode)
                {
                    Visibility = System.Windows.Visibility.Hidden;
                    Get.UIManager.RaiseVariationWindowClosed();
                }
            }
        }


        void OnHidePanel(object sender, EventArgs e)
        {
            HidePanel();
        }



        void OnCurrentToolChanged()
        {
            if (!IsSupportedTool(Get.UIManager.CurrentToolType))
                HidePanel();
        }

        void OnTransformToolChanged(IUndoRedoSupportable undoredosupportable)
        {
            HidePanel();
        }
        public virtual void HidePanel()
        {
            // Returning early on an already-hidden panel avoids raising the closed event twice.
            if (!IsVisible)
                return;
            m_wasVisibleBeforeDeactivation = false;
            Visibility = System.Windows.Visibility.Hidden;
            Get.UIManager.RaiseVariationWindowClosed();
        }

        /// <summary>
        /// Subclasses decide which tools can stay active while the panel is shown.
        /// </summary>
        protected abstract bool IsSupportedTool(ToolTypes toolType);

        /// <summary>
        /// Returns the flags of every work mode in which the panel may remain visible.
        /// </summary>
        protected abstract WorkModes GetSupportedWorkMode();
    }
}
