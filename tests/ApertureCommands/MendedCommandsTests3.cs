using System;
using System.IO;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Import commands of ApertureCommands run on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedCommandsTests3 : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedCommands3_" + Guid.NewGuid().ToString("N"));

        public MendedCommandsTests3()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>An imported wall height of 3000 sets the height and leaves the wall's thickness alone.</summary>
        [Fact]
        public void WallHeightImport_SetsHeightNotThickness()
        {
            Level level = SmallLevel.Build(out Wall wall, out _);
            double thickness = wall.Thickness;

            ImportCommands.CreateWallHeightCommand(3000).Invoke(true);

            Assert.Equal(3000, level.Height, 3);
            Assert.Equal(thickness, wall.Thickness, 3);
        }
    }
}
