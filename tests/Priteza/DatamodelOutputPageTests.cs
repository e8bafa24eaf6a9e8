/*
 * Builds output page objects in memory and checks their deep copies: a custom page with one plan
 * element, a template plan element made from it, the segments of an elevation, and plan page
 * settings sent through BinaryFormatter. Each copy must own its layers and segments, and the plan
 * element's page link must point at the copied page.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Output pages: a plan element on a custom page, deep copies of the page, and the projection
    /// line of an elevation.
    /// </summary>
    public class DatamodelOutputPageTests
    {
        [Fact]
        public void PlanElement_SetsPageScale_AndPageCopyHasOwnLayers()
        {
            var page = new CustomOutputPage(null);
            var layers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.Dimensions });
            var plan = new PlanPageElement(new AssociatedMode(page, 1, 1), layers, new Point2D(10, 20), new Rectangle2D(0, 0, 100, 50), 1);
            page.Elements.Add(plan);
            // The element is already on the page, and the page's DefaultElementsScale follows its
            // ScaleX of 2.
            plan.ScaleX = 2;
            Assert.Equal(2, page.DefaultElementsScale);

            var copy = (CustomOutputPage)page.DeepClone();
            var planCopy = (PlanPageElement)copy.Elements[0];
            // The copied element points at the copied page, not at the original.
            Assert.Same(copy, planCopy.Page);
            Assert.Equal(2, planCopy.ScaleX);
            Assert.Equal(2, copy.DefaultElementsScale);
            planCopy.ActiveDrawingLayers.SetActive(DrawingLayersTypes.Dimensions, false);
            // Turning Dimensions off on the copy leaves the original on, so each page copy holds
            // its own layers.
            Assert.True(plan.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions));

            var template = new TemplatePlanPageElement(plan);
            var templateCopy = (TemplatePlanPageElement)template.DeepClone();
            Assert.Equal(1, templateCopy.ViewMode);
            // The template copy keeps ViewMode 1 but gets a layer object of its own.
            Assert.NotSame(template.ActiveDrawingLayers, templateCopy.ActiveDrawingLayers);
        }

        [Fact]
        public void ElevationData_DirectionRunsAlongProjectionLine()
        {
            var elevation = new OutputElevationData();
            // With no segments, the direction's X is 0.
            Assert.Equal(0, elevation.GetDirection().X);
            // Two collinear segments run from (0,0) to (100,0), so the direction is the unit
            // vector (1,0), compared to nine decimals.
            elevation.SetSegments(new List<Segment2D> { new Segment2D(0, 0, 50, 0), new Segment2D(50, 0, 100, 0) });
            Vector2D direction = elevation.GetDirection();
            Assert.Equal(1, direction.X, 9);
            Assert.Equal(0, direction.Y, 9);

            var copy = (OutputElevationData)elevation.DeepClone();
            // Segments are copied, not shared, and keep their coordinates.
            Assert.NotSame(elevation.Segments[0], copy.Segments[0]);
            Assert.Equal(100, copy.Segments[1].P2.X);
        }

        /// <summary>
        /// A plan page drawn with a grid on A4 paper, its settings saved with the project and read back through the
        /// document binder: the grid keeps its density and the page its paper.
        /// </summary>
        [Fact]
        public void PlanPageSettings_SavedAndRead_KeepGridDensityAndPaper()
        {
            // A4 at 827 by 1169, with margins of 39 on every side.
            var paper = new PaperPrintSettings(new PaperSize("A4", 827, 1169), true, new Margins(39, 39, 39, 39));
            var settings = new PlanPageNodeSettings("Plan", true, true, 250) { PaperPrintSettings = paper };

            PlanPageNodeSettings read;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, settings);
                stream.Position = 0;
                // Only the reader gets DocumentSerializationBinder; the writer uses a plain
                // formatter.
                read = (PlanPageNodeSettings)new BinaryFormatter { Binder = new DocumentSerializationBinder() }.Deserialize(stream);
            }

            Assert.True(read.DrawGrid);
            Assert.Equal(250, read.GridDensity);
            Assert.Equal(827, read.PaperPrintSettings.PaperSize.Width);
        }
    }
}
