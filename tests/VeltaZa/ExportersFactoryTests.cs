using System;
using System.Windows.Forms;
using Priteza.Framework;
using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Exporter.RnderingStyles;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The factory's engine is the legacy one, which starts on the plain Direct3D 9 stand-in and
    /// gives a view its exporter.
    /// </summary>
    public class ExportersFactoryTests
    {
        [Fact]
        public void TheLegacyEngineGivesAViewItsExporter()
        {
            RealTime3DExportersFactory factory = RealTime3DExportersFactory.Instance;
            Assert.False(factory.Capabilities.IsDirectX11Available);
            Assert.Equal(RealTime3DEngines.PritezaEngine1, factory.EngineType);

            // A view is given one of the legacy engine's exporters, whose rendering style has a mode per technique of
            // its effect, the first one by default, each named from the string table under the old style names. A
            // released view has no exporter. (Other tests' views, such as the living wall's, keep theirs: the engine
            // is not switched here; the new engine's start on this machine is EngineTests' in JALRILIO.)
            var control = new Control { Width = 64, Height = 48 };
            factory.AllocateExporter(control, new ViewCapabilities(), null);
            try
            {
                RenderingStyleBase style = Assert.Single(Assert.IsType<JalreVio>(factory.GetExporter(control)).RenderingStyles);
                Assert.Equal(4, style.Modes.Count);
                Assert.Same(style.Modes[0], style.Mode);
                Assert.Equal(FrameworkStrings.RENDERING_STYLE_IMAGEFILTERS_MODE_SEPIA, style.Modes[3].UiName);
            }
            finally
            {
                factory.ReleaseExporter(control);
            }
            Assert.Throws<ArgumentException>(() => factory.GetExporter(control));
            control.Dispose();
        }
    }
}
