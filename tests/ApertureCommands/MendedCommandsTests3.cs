/*
 * Runs two commands against the shared small-level setup: an imported wall height, and a command
 * that takes given lights out of the document. Each test gets its own temporary folder and starts
 * with the command processor's stacks cleared, so commands from one test do not carry into
 * another.
 */
using System;
using System.IO;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Import and light commands of ApertureCommands run on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedCommandsTests3 : IDisposable
    {
        /// <summary>
        /// The Guid suffix gives each test instance a folder of its own.
        /// </summary>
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
            // An IOException, such as a file still held open, is ignored so that cleanup cannot
            // fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>An imported wall height of 3000 sets the height and leaves the wall's thickness alone.</summary>
        [Fact]
        public void WallHeightImport_SetsHeightNotThickness()
        {
            Level level = SmallLevel.Build(out Wall wall, out _);
            // The thickness is read before the command runs, so the check compares against the
            // wall's own value.
            double thickness = wall.Thickness;

            ImportCommands.CreateWallHeightCommand(3000).Invoke(true);

            // The 3000 is checked on the level's height, compared to three decimal places.
            Assert.Equal(3000, level.Height, 3);
            Assert.Equal(thickness, wall.Thickness, 3);
        }

        /// <summary>The command given two ordinary lights is offered and removes them.</summary>
        [Fact]
        public void LightsEnable_RemovesTheGivenLights()
        {
            // A new main document is made so the two lights go into a fresh light list.
            Get.DocumentManager.NewMainDocument();
            Light a = new Light(), b = new Light();
            Get.Document.Lights.Add(a);
            Get.Document.Lights.Add(b);
            var command = new LightsEnableCommand(new LightCollection(new[] { a, b }));

            Assert.True(command.IsAvailable);
            command.Invoke(null, null);
            Assert.DoesNotContain(a, Get.Document.Lights);
            Assert.DoesNotContain(b, Get.Document.Lights);
        }
    }
}
