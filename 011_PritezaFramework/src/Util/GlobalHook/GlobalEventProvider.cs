using System.ComponentModel;

namespace Priteza.Framework.Util.GlobalHook
{
    /// <summary>
    /// The designer component of the main form for application-wide mouse and keyboard events. The
    /// first commit lacks it and only creates it; no caller subscribes to an event, so it holds none.
    /// </summary>
    public class GlobalEventProvider : Component
    {
    }
}
