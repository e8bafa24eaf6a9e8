/*
 * Tab control that hosts aperture tab pages and relays what happens on them. When a page is
 * selected, it refreshes that page's controls and reports the page's view mode. PropertiesChanged
 * from any added page is raised again with the sender unchanged, so listeners receive the control
 * that made the edit.
 */
using System;
using System.Windows.Forms;
using ApertureDialogs;
using Priteza.Framework.Skin.Controls;

namespace ApertureEditor
{
    internal sealed class ApertureTabControl : DoubleBufferedTabControl
    {

        #region Delegates

        public delegate void ViewModeChangedHandler(Alignment mode);

        #endregion

        #region Events

        public event ViewModeChangedHandler ViewModeChange;
        public new event EventHandler PropertiesChanged;

        #endregion

        /// <summary>
        /// Only an actual Selected action on an ApertureTabPage counts, and the page's controls are
        /// refreshed before its view mode is read.
        /// </summary>
        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            if (e.Action != TabControlAction.Selected)
            {
                return;
            }
            ApertureTabPage tabPage;
            if ((tabPage = e.TabPage as ApertureTabPage) == null)
            {
                return;
            }
            tabPage.RefreshControls();
            if (ViewModeChange != null)
            {
                // The view mode is read only when there is a listener; a page with no controls
                // yields Alignment.Drawing, and a null result raises nothing.
                var viewMode = tabPage.GetControlsViewMode();
                if (viewMode.HasValue)
                {
                    ViewModeChange(viewMode.Value);
                }
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ApertureTabPage tabPageOfAperture = e.Control as ApertureTabPage;
            if (tabPageOfAperture != null)
            {
                tabPageOfAperture.PropertiesChanged += OnTabPageOfApertureOnPropertiesChanged;
            }
        }

        /// <summary>
        /// Unsubscribing on removal stops a removed page from raising events through this control.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            ApertureTabPage tabPageOfAperture = e.Control as ApertureTabPage;
            if (tabPageOfAperture != null)
            {
                tabPageOfAperture.PropertiesChanged -= OnTabPageOfApertureOnPropertiesChanged;
            }
        }

        void OnTabPageOfApertureOnPropertiesChanged(object sender, EventArgs e)
        {
            if (PropertiesChanged != null)
            {
                PropertiesChanged(sender, e);
            }
        }


    }
}
