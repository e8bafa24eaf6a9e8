/*
 * Checks that every door and window offered by the aperture catalog for a level folder can be
 * built by ApertureConstructor as the type it names and with the right opening kind. Each test
 * instance starts a small level in its own temporary folder, stops it in Dispose and deletes the
 * folder when it can.
 */
using System;
using System.IO;
using System.Linq;
using ApertureDialogs;
using Priteza.Datamodel.Architect.Apertures;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The doors and windows the level editor offers (its catalog menu and type list), built as the editor
    /// places them: through the aperture constructor.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ApertureCatalogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApertureCatalogTests-" + Guid.NewGuid().ToString("N"));

        public ApertureCatalogTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void EveryOfferedDoorAndWindowIsBuiltAsTheTypeItNames()
        {
            global::ApertureCommands.ApertureCommand.LoadApertureDefaults();   // as an aperture command does first
            // Catalog entries are tuples whose first item is the aperture type and whose second is
            // the name.
            var doors = ApertureCatalog.GetDoorApertureItems(folder);
            var windows = ApertureCatalog.GetWindowApertureItems(folder);

            // The name serves as the assertion message, so a failure shows which entry could not
            // be built.
            foreach (var (type, name, _) in doors.Concat(windows))
            {
                Aperture aperture = new ApertureConstructor(type, string.Empty).Construct(null);
                Assert.True(aperture != null, name);
                Assert.Equal(type, aperture.Type);
            }
            // Every door entry must open as a door and every window entry as a window.
            Assert.All(doors, d => Assert.Equal(OpeningType.Door, new ApertureConstructor(d.Item1, string.Empty).Construct(null).OpeningType));
            Assert.All(windows, w => Assert.Equal(OpeningType.Window, new ApertureConstructor(w.Item1, string.Empty).Construct(null).OpeningType));
        }
    }
}
