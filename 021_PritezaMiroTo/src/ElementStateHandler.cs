// The object a menu entry carries in its Tag to give the entry's enabled state and shortcut when
// the main form looks for a shortcut (MainPritezaForm.ProcessMenuShortcut). The first commit lacks
// it and the export commands the form puts in the Tags of its export entries.
using System.Windows.Forms;

namespace Priteza.MiroTo
{
    internal abstract class ElementStateHandler
    {
        public virtual bool IsEnabled()
        {
            return true;
        }

        public virtual Shortcut GetShortcut()
        {
            return Shortcut.None;
        }
    }

    /// <summary>
    /// The commands of another version's export entries (Menu_FileExports_*): the flag tells the
    /// full variant from the "small only" one. Their entries stand in no menu of this version.
    /// </summary>
    internal sealed class ExecuteCMD_ExportRenderingScheduler : ElementStateHandler
    {
        public ExecuteCMD_ExportRenderingScheduler(bool full)
        {
            Full = full;
        }

        public bool Full { get; }
    }

    internal sealed class ExecuteCMD_ExportPriceReport : ElementStateHandler
    {
        public ExecuteCMD_ExportPriceReport(bool full)
        {
            Full = full;
        }

        public bool Full { get; }
    }

    internal sealed class ExecuteCMD_ExportProjectSpecificationsReport : ElementStateHandler
    {
        public ExecuteCMD_ExportProjectSpecificationsReport(bool full)
        {
            Full = full;
        }

        public bool Full { get; }
    }

    internal sealed class ExecuteCMD_ExportCutLists : ElementStateHandler
    {
    }

    internal sealed class ExecuteCMD_ExportShoppingList : ElementStateHandler
    {
    }
}
