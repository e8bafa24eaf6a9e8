/*
 * Builds the non-public multi-light property helper by reflection over two lights in the document.
 * It reads a value the lights do not share and one they do. It then sets a mounting height through
 * the helper and checks that a single Undo restores both lights.
 */
using System;
using System.IO;
using System.Reflection;
using App.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The light page with several lights selected: a value they do not share reads as NaN, and a
    /// new mounting height goes to all of them in one undo step.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MultiselectedLightsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MultiselectedLightsTests-" + Guid.NewGuid().ToString("N"));

        public MultiselectedLightsTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Get.DocumentManager.NewMainDocument();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void SharedValuesReadAndANewMountingHeightIsUndoneInOneStep()
        {
            Light a = new Light { DistanceX = 100, MountingHeight = 2000 };
            Light b = new Light { DistanceX = 300, MountingHeight = 2000 };
            Get.Document.Lights.Add(a);
            Get.Document.Lights.Add(b);
            // The helper type is looked up by name in the editor's assembly because it is not
            // reachable from the test's code.
            Type type = typeof(LevelEditorModule).Assembly.GetType("App.Apertures.MultiselectedLightsPropertyWrapperHelper");
            // The NonPublic flag lets Activator call a non-public constructor, and the helper
            // wraps a LightCollection holding both lights.
            object lights = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new LightCollection(new[] { a, b }) }, null);

            // DistanceX differs (100 against 300), so the helper reports NaN; MountingHeight is
            // 2000 on both, so that value is returned.
            Assert.True(double.IsNaN((double)type.GetProperty("DistanceX").GetValue(lights)));
            Assert.Equal(2000, (double)type.GetProperty("MountingHeight").GetValue(lights));

            // The new value is passed boxed as a double, matching the property's type.
            type.GetProperty("MountingHeight").SetValue(lights, 2400.0);
            Assert.Equal(2400, a.MountingHeight);
            Assert.Equal(2400, b.MountingHeight);

            // Both lights go back to 2000 after one Undo, so the change to both is recorded as a
            // single step.
            global::Priteza.Framework.Command.Command.Processor.Undo(false);
            Assert.Equal(2000, a.MountingHeight);
            Assert.Equal(2000, b.MountingHeight);
        }
    }
}
