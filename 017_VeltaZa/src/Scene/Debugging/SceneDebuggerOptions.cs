/*
 * Flags read by SceneDebugger.OnRender each frame; ShowConsole replaces every other section.
 */
namespace VeltaZa.Scene.Debugging
{
    public class SceneDebuggerOptions
    {
        public bool ShowConsole { get; set; }
        public bool ShowFps { get; set; }
        public bool ShowPolygonsCount { get; set; }
        public bool ShowDeviceInfo { get; set; }
    }
}
