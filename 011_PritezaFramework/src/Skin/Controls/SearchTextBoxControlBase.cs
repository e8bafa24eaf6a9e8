using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>Base control for search controls, for search with auto completion.</summary>
    public abstract class SearchTextBoxControlBase : UserControl
    {
        /// <summary>Constructor.</summary>
        protected SearchTextBoxControlBase() { }
    }
}
