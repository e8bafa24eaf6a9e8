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
    /// The factory starts the engine that its EngineType names. Direct3D 11 is missing here, so the
    /// new engine stops at its start; the legacy engine starts on the plain Direct3D 9 stand-in and
    /// gives a view its exporter.
    /// </summary>
    public class ExportersFactoryTests
    {
        [Fact]
        public void EngineTypeNamesTheEngineThatStartsAndThatViewsGet()
        {
            RealTime3DExportersFactory factory = RealTime3DExportersFactory.Instance;
            Assert.False(factory.Capabilities.IsDirectX11Available);
            Assert.Equal(RealTime3DEngines.PritezaEngine1, factory.EngineType);

            // Naming the new engine shuts nothing down (no engine has started yet) and starts it.
            Exception evdaNor = Record.Exception(() => factory.EngineType = RealTime3DEngines.EvdaNor);
            Assert.NotNull(evdaNor);
            Assert.Contains("BraraZo.InitiliazeEngine", evdaNor.StackTrace);
            Assert.Equal(RealTime3DEngines.EvdaNor, factory.EngineType);

            // Naming the legacy engine again starts it, and a view is given one of its exporters, whose
            // rendering style has a mode per technique of its effect, the first one by default, each
            // named from the string table under the old style names. A released view has no exporter.
            factory.EngineType = RealTime3DEngines.PritezaEngine1;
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
