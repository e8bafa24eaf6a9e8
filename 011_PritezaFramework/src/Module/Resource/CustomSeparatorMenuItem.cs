using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
    /// <summary>
    /// Класс, реализующий разделитель без управления
    /// </summary>
    public class CustomSeparatorMenuItem : MenuItem
    {
        /// <summary>
        /// The designer stores this as a bare "separator" node.
        /// </summary>
        public CustomSeparatorMenuItem()
            : base()
        {
            // "-" is the Windows Forms separator text, and MenuStringList skips items with this
            // text.
            this.Text = "-";
        }
    }
}
