/*
 * Control for editing View3DProperties. It raises events when the properties or the transparency
 * change, is attached to a parent control, is linked to a show button, and can hide itself.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Output;

namespace Priteza.Framework.Skin.Controls
{
    public interface IView3DPropertiesControl
    {
        View3DProperties Properties { get; set; }
        event EventHandler PropertiesChanged;
        event EventHandler TransparencyChanged;

        void SetParent(Control parent);

        void SetShowButton(AdvancedButton button);

        void HideControl();
    }
}
