using System;
using System.Windows.Threading;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// Target that runs renderer callbacks on its own UI thread.
    /// </summary>
    public interface IBeginInvoke
    {
        void BeginInvoke(Action action, DispatcherPriority priority);

        bool InvokeRequired { get; }
    }
}
