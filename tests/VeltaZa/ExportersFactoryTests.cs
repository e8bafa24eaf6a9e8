using System;
using System.Windows.Forms;
using VeltaZa.Exporter;
using Xunit;

namespace Program.Tests.VeltaZa
{
    /// <summary>
    /// The factory starts the engine that its EngineType names when a view asks for an exporter.
    /// This machine has neither Direct3D 9 nor Direct3D 11, so each engine stops at its own device
    /// and the stack shows which engine was started; a failed start leaves nothing allocated.
    /// </summary>
    public class ExportersFactoryTests
    {
        [Fact]
        public void AllocationStartsTheEngineTheFactoryNames()
        {
            RealTime3DExportersFactory factory = RealTime3DExportersFactory.Instance;
            Assert.False(factory.Capabilities.IsDirectX11Available);
            Assert.Equal(RealTime3DEngines.PritezaEngine1, factory.EngineType);

            var control = new Control { Width = 64, Height = 48 };
            Exception legacy = Record.Exception(() => factory.AllocateExporter(control, new ViewCapabilities(), null));
            Assert.IsType<SlimDX.Direct3D9.Direct3D9Exception>(legacy);
            Assert.Contains("JalreVio.InitiliazeEngine", legacy.StackTrace);
            Assert.Throws<ArgumentException>(() => factory.GetExporter(control));

            // Naming the other engine shuts nothing down (none started) and starts the new one.
            Exception evdaNor = Record.Exception(() => factory.EngineType = RealTime3DEngines.EvdaNor);
            Assert.NotNull(evdaNor);
            Assert.Contains("BraraZo.InitiliazeEngine", evdaNor.StackTrace);
            Assert.Equal(RealTime3DEngines.EvdaNor, factory.EngineType);

            // The factory is a singleton: the legacy engine is named again for other tests (its
            // start fails the same way).
            Record.Exception(() => factory.EngineType = RealTime3DEngines.PritezaEngine1);
            Assert.Equal(RealTime3DEngines.PritezaEngine1, factory.EngineType);
        }
    }
}
