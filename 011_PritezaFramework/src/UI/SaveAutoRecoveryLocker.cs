/*
 * Holds a process-wide lock count that gates auto-recovery saving. Permission is true only when
 * the count is zero or below and the active tool mode has none of the Edit, Draw or Cyclic flags.
 * Each Lock needs a matching Unlock; an unmatched Lock keeps permission false.
 */
namespace Priteza.Framework.UI
{
    public class SaveAutoRecoveryLocker
    {
        private static int count = 0;

        private SaveAutoRecoveryLocker()
        {
            
        }

        private static int Count 
        {
            get { return count; }
            set { count = value; }
        }

        public static void Lock()
        {
            ++Count;
        }

        public static void Unlock()
        {
            --Count;
        }

        public static bool Permission
        {
            get
            {
                return Count <= 0 && ToolModeName();
            }
        }

        private static bool ToolModeName()
        {
            Tools.ToolModes mode = Get.UIManager.GetActiveToolMode();
            return (mode & Tools.ToolModes.Edit) != Tools.ToolModes.Edit &&
                   (mode & Tools.ToolModes.Draw) != Tools.ToolModes.Draw &&
                   (mode & Tools.ToolModes.Cyclic) != Tools.ToolModes.Cyclic;
        }
    }
}
