using System;
using System.IO;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.UI;
using Priteza.Framework.Util.DXF;
using Program.Tests.DxfConvert;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's File > Export > DXF 2D (MainPritezaOperations.DXFExport2D, past its file dialog) in the level's views,
    /// set up as the view switch's tests set the designer up, with the level editor's and the DXF module loaded.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DxfExport2DTests : IDisposable
    {
        private readonly DesignerViewSwitchTests m_designer = new DesignerViewSwitchTests();
        private readonly string m_file = Path.Combine(Path.GetTempPath(), "dxf-2d-" + Guid.NewGuid().ToString("N") + ".dxf");

        public void Dispose()
        {
            File.Delete(m_file);
            m_designer.Dispose();
        }

        /// <summary>The export with the view shown: x and y ranges of its LINE entities.</summary>
        private (double, double, double, double) ExportLines(ViewModes viewMode)
        {
            DesignerViewSwitchTests.Switch(viewMode);
            DXFExporter2D.Instance.Export(m_file, Get.Document);
            var lines = DxfModuleTests.Entities(m_file).Where(e => e.Key == "LINE").Select(e => e.Value.ToDictionary(g => g.Key, g => double.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture))).ToList();
            Assert.NotEmpty(lines);
            return (lines.Min(l => Math.Min(l[10], l[11])), lines.Max(l => Math.Max(l[10], l[11])), lines.Min(l => Math.Min(l[20], l[21])), lines.Max(l => Math.Max(l[20], l[21])));
        }

        /// <summary>
        /// From the floor view the plan of both rooms; from the wall view the current wall (3000 long, 2500 high).
        /// </summary>
        [Fact]
        public void FromTheLevelsWallView_TheCurrentWallIsExported_FromTheFloorViewThePlan()
        {
            // The level editor's Init stops at its dialogs, which hold WPF (Mono lacks it), after its views are made.
            IModule levelEditor = ModuleManager.LoadModuleFromAssemble(typeof(global::App.Apertures.LevelEditorModule).Assembly);
            Assert.Throws<TypeInitializationException>(() => levelEditor.Init(Framework.Instance));
            levelEditor.ResourceInitCompleted();
            Get.ModuleManager.GetModule("[" + typeof(global::DxfConvert.ModuleImpl).Assembly.Location + "][1.0][{2f49cb5d-996a-4b5a-8d1f-daa2be8eeea4}]");
            Get.CurRoom.CurrentFace = Get.CurRoom.WallFaces[1];

            Assert.Equal((-150.0, 6150.0, -3150.0, 150.0), ExportLines(ViewModes.Floor));
            Assert.Equal((0.0, 3000.0, -2500.0, 0.0), ExportLines(ViewModes.Wall));
        }
    }
}
