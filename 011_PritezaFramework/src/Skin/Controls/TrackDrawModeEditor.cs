 using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Provides an editor for choosing a value for the TrackDrawerMode
    /// </summary>
    public class TrackDrawModeEditor : UITypeEditor
    {
        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information. </param>
        /// <param name="provider">An IServiceProvider that this editor can use to obtain services. </param>
        /// <param name="value">The object to edit.</param>
        /// <returns>
        /// The new value of the object. If the value of the object has not changed, this should return the same object it was passed.
        /// </returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Starts empty; a drop-down closed with nothing checked yields None.
            TrackBarOwnerDrawParts result = TrackBarOwnerDrawParts.None;
            // Any other value type, or no service provider, returns the value untouched.
            if (!(value is TrackBarOwnerDrawParts) || provider == null)
                return value;
            //retrieve the editor service from the service provider
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;
            //create a CheckedListBox that allows multiselect
            CheckedListBox clb = new CheckedListBox();
            clb.BorderStyle = BorderStyle.None;
            clb.CheckOnClick = true;

            //ad the items and set the check state from the value parameter
            clb.Items.Add("Ticks", (((CustomTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Ticks) == TrackBarOwnerDrawParts.Ticks);
            clb.Items.Add("Thumb", (((CustomTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Thumb) == TrackBarOwnerDrawParts.Thumb);
            clb.Items.Add("Channel", (((CustomTrackBar)context.Instance).OwnerDrawParts & TrackBarOwnerDrawParts.Channel) == TrackBarOwnerDrawParts.Channel);

            //create the drop down control
            edSvc.DropDownControl(clb);
      
            //convert the checked items back to a value
            foreach (object item in clb.CheckedItems)
            {
                // Item text must match an enum member name exactly for Enum.Parse to succeed; each
                // checked part is OR-ed into the flags.
                result |= (TrackBarOwnerDrawParts)Enum.Parse(typeof(TrackBarOwnerDrawParts), item.ToString());
            }
            clb.Dispose();
            edSvc.CloseDropDown();
            return result;
        }

        /// <summary>
        /// Gets the editor style used by the EditValue method.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information. </param>
        /// <returns>
        /// A UITypeEditorEditStyle enumeration value that indicates the style of editor used by the EditValue method. If the UITypeEditor does not support this method, then GetEditStyle will return None.
        /// </returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Shows the check list as a drop-down under the property grid cell instead of a modal
            // dialog.
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
