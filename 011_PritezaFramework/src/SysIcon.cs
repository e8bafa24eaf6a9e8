using System.Windows.Forms;

namespace Priteza.Framework
{
    /// <summary>
    /// Icon sizes of the system, for Skin icon requests.
    /// </summary>
    public static class SysIcon
    {
        public static int SmallIcon
        {
            get { return SystemInformation.SmallIconSize.Width; }
        }
    }
}
