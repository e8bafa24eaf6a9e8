/*
 * Tab page whose children are IPropertiesSource aperture controls. It forwards their
 * PropertiesChanged events and runs refresh, disposal and view-mode queries over them.
 */
using System;
using System.Windows.Forms;
using ApertureDialogs;

namespace ApertureEditor
{
    internal sealed class ApertureTabPage : TabPage
    {
        public event EventHandler PropertiesChanged;

        /// <summary>
        /// Every added control must implement IPropertiesSource, because the cast result is used
        /// without a check.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            (e.Control as IPropertiesSource).PropertiesChanged += OnApertureControlOnPropertiesChanged;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            (e.Control as IPropertiesSource).PropertiesChanged -= OnApertureControlOnPropertiesChanged;
        }

        private void OnApertureControlOnPropertiesChanged(object sender, EventArgs e)
        {
            if(PropertiesChanged != null)
            {
                PropertiesChanged(sender, e);
            }
        }

        /// <summary>
        /// On each control, in child order, Refresh runs before Reset.
        /// </summary>
        public void RefreshControls()
        {
            foreach (IPropertiesSource controlOfAperture in Controls)
            {
                controlOfAperture.Refresh();
                controlOfAperture.Reset();
            }
        }

        /// <summary>
        /// Apply is called on each control before the page itself is disposed; for
        /// ApertureControlBase controls, Apply clears their aperture reference.
        /// </summary>
        public void DisposeControls()
        {
            foreach (IPropertiesSource controlOfAperture in Controls)
            {
                if(controlOfAperture != null)
                {
                    controlOfAperture.Apply();
                }
            }
            Dispose();
        }

        /// <summary>
        /// Returns the first control's selected unit even when that is null; only a page with no
        /// controls falls back to Alignment.Drawing.
        /// </summary>
        public Alignment? GetControlsViewMode()
        {
            foreach (IPropertiesSource controlOfAperture in Controls)
            {
                return controlOfAperture.GetSelectedUnit();
            }
            return Alignment.Drawing;
        }
    }
}
