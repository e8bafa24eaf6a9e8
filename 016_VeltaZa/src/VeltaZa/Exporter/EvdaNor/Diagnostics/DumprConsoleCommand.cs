/*
 * Answers the console command "dumpr" with one line naming the render system's type and five of
 * its capabilities, and writes that same line to the log. The render system is read through the
 * engine's singleton each time the command runs.
 */
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Console command "dumpr": writes the render system in use and its capabilities to the log.
    /// </summary>
    public class DumprConsoleCommand : ConsoleCommand
    {
        public DumprConsoleCommand()
            : base("dumpr", "Dump the render system and its capabilities to the log. Usage dumpr")
        {
        }

        public override bool Execute(string[] arguments, out string responseMessage)
        {
            // Any argument makes the command fail with no response text; for example "dumpr 1"
            // returns false and logs nothing.
            if (arguments.Length != 0)
            {
                responseMessage = null;
                return false;
            }

            RenderSystem renderSystem = Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem;
            GraphicsCapabilities capabilities = renderSystem.Capabilities;
            // The same text is both returned as the response and written to the log, so the
            // console and the log show identical output.
            responseMessage = string.Format("{0}: max texture {1}x{2}, cube reflection maps {3}, shadow maps {4}, parallel viewports pass {5}",
                renderSystem.GetType().Name, capabilities.MaxTextureWidth, capabilities.MaxTextureHeight,
                capabilities.MaxCubeReflectionMaps, capabilities.MaxShadowMaps, capabilities.ParallelViewportsPass);
            VE2Logger.WriteLine(responseMessage);
            return true;
        }
    }
}
