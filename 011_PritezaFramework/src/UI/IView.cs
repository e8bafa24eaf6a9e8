/*
 * View contract whose only member hands out the view's tool manager.
 */
using System.Windows.Forms;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI
{
    public interface IView
    {
        IToolManager GetToolManager();
    }
}
