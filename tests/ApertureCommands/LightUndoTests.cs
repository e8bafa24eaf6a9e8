using System;
using System.Collections.Generic;
using System.IO;
using ApertureCommands;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Light edits on lights that are not the current one, run through the command processor and
    /// undone: the undo puts back the lights that were changed and leaves the current light alone.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class LightUndoTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LightUndo_" + Guid.NewGuid().ToString("N"));

        public LightUndoTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Get.DocumentManager.NewMainDocument();
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>The brightness of a second light is set while the first is current; undo restores the second light.</summary>
        [Fact]
        public void BatchBrightness_UndoRestoresTheChangedLight()
        {
            Light current = new Light { IntensityLumen = 400 };
            Light other = new Light { IntensityLumen = 600 };
            Get.Document.Lights.Add(current);
            Get.Document.Lights.Add(other);
            Get.CurLight = current;

            new BatchBrightnessCommand(new List<Tuple<Light, double>> { Tuple.Create(other, 900.0) }, false).Invoke(true);
            Assert.Equal(900, other.IntensityLumen, 3);

            Command.Processor.Undo(true);
            Assert.Equal(600, other.IntensityLumen, 3);
            Assert.Equal(400, current.IntensityLumen, 3);
        }

        /// <summary>Two lights at 2000 and 2200 raised as a group to a lowest height of 2400; undo lowers both again.</summary>
        [Fact]
        public void LightGroupMountingHeight_IsUndone()
        {
            Light a = new Light { MountingHeight = 2000 };
            Light b = new Light { MountingHeight = 2200 };
            Get.Document.Lights.Add(a);
            Get.Document.Lights.Add(b);

            new LightGroup(new List<Light> { a, b }).MountingHeight = 2400;
            Assert.Equal(2400, a.MountingHeight, 3);
            Assert.Equal(2600, b.MountingHeight, 3);

            Command.Processor.Undo(true);
            Assert.Equal(2000, a.MountingHeight, 3);
            Assert.Equal(2200, b.MountingHeight, 3);
        }
    }
}
