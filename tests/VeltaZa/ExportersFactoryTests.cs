using System;
using System.Windows.Forms;
using VeltaZa.Exporter;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The factory starts the engine that its EngineType names. Direct3D 11 is missing here, so the
    /// new engine stops at its start; the legacy engine starts on the plain Direct3D 9 stand-in,
    /// and a view's exporter then stops at its rendering-style effect, whose source is not in the
    /// tree. A failed allocation leaves nothing allocated.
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

            // Naming the legacy engine again starts it, and a view is given one of its exporters.
            factory.EngineType = RealTime3DEngines.PritezaEngine1;
            var control = new Control { Width = 64, Height = 48 };
            Exception legacy = Record.Exception(() => factory.AllocateExporter(control, new ViewCapabilities(), null));
            Assert.IsType<ArgumentException>(legacy);
            Assert.Contains("JalreVio..ctor", legacy.StackTrace);
            Assert.Throws<ArgumentException>(() => factory.GetExporter(control));
        }
    }
}
