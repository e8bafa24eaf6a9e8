/*
 * Round-trips a constructive window through the aperture XML serializer and checks that its name,
 * opening type, size, file name, single glass element and glass colour survive. It also checks
 * that a missing file loads as null. Each test gets its own temporary folder and a started small
 * level. The constructor registers a "GLASS" material template only when none exists, and Dispose
 * removes only that one.
 */
using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so the framework's shared state, such
    /// as the material templates, is not touched by two tests at once.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ApertureSerializerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder named after
        /// a fresh GUID.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ApertureSerializerTests-" + Guid.NewGuid().ToString("N"));

        public ApertureSerializerTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            // The catalogue of aperture materials takes its glass from the program's "GLASS" material template.
            if (!Templates.Any(t => t.Name == "GLASS"))
                Templates.Add(glassTemplate = new global::Priteza.Datamodel.Materials.MaterialTemplate("GLASS") { Category = "Glass" });
        }

        private static global::Priteza.Framework.Materials.MaterialTemplatesStorage Templates => global::Priteza.Framework.Get.MaterialsManager.TemplatesStorage;

        /// <summary>
        /// This is set only when the constructor added the template, so Dispose never removes a
        /// "GLASS" template that was already there.
        /// </summary>
        private global::Priteza.Datamodel.Materials.MaterialTemplate glassTemplate;

        public void Dispose()
        {
            if (glassTemplate != null)
                Templates.Remove(glassTemplate);
            SmallLevel.Stop();
            // An IOException while deleting, for example from a file still held open, is swallowed
            // so that cleanup cannot fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void AConstructiveApertureSavedIsReadBackWithItsSizeElementsAndMaterials()
        {
            var aperture = new ConstructiveAperture(OpeningType.Window, 1000, 1200, null) { Name = "Test window" };
            var glass = new GlassElement(aperture, null);
            glass.Material = new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.FromArgb(255, 10, 20, 30));
            // Of the three arguments, only the last two are checked after reading back, as
            // GlassThickness 4 and GlassNumber 2.
            glass.SetParams(24, 4, 2);
            aperture.Elements.Add(glass);
            string file = Path.Combine(folder, "window.xml");

            ApertureSerializer.SaveAperture(file, aperture);
            ConstructiveAperture read = ApertureSerializer.Instance.LoadAperture(file);

            Assert.Equal("Test window", read.Name);
            Assert.Equal(OpeningType.Window, read.OpeningType);
            // The third argument is a precision of 3 decimal places, so 1000.0004 would still
            // pass.
            Assert.Equal(1000, read.Width, 3);
            Assert.Equal(1200, read.Height, 3);
            Assert.Equal(file, read.OriginalFileName);
            var readGlass = Assert.IsType<GlassElement>(read.Elements.Single());
            Assert.Equal(4, readGlass.GlassThickness, 3);
            Assert.Equal(2, readGlass.GlassNumber);
            // The colours are compared as ARGB integers, because Color equality also compares
            // names and a colour read back from a file may differ in those.
            Assert.Equal(glass.Material.Diffuse.ToArgb(), readGlass.Material.Diffuse.ToArgb());
        }

        [Fact]
        public void AMissingFileLoadsNoAperture()
        {
            // A path that does not exist gives null rather than an exception.
            Assert.Null(ApertureSerializer.Instance.LoadAperture(Path.Combine(folder, "none.xml")));
        }
    }
}
