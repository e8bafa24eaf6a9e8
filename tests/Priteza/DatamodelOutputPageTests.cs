using System.Collections.Generic;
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
            plan.ScaleX = 2;
            Assert.Equal(2, page.DefaultElementsScale);

            var copy = (CustomOutputPage)page.DeepClone();
            var planCopy = (PlanPageElement)copy.Elements[0];
            Assert.Same(copy, planCopy.Page);
            Assert.Equal(2, planCopy.ScaleX);
            Assert.Equal(2, copy.DefaultElementsScale);
            planCopy.ActiveDrawingLayers.SetActive(DrawingLayersTypes.Dimensions, false);
            Assert.True(plan.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions));

            var template = new TemplatePlanPageElement(plan);
            var templateCopy = (TemplatePlanPageElement)template.DeepClone();
            Assert.Equal(1, templateCopy.ViewMode);
            Assert.NotSame(template.ActiveDrawingLayers, templateCopy.ActiveDrawingLayers);
        }

        [Fact]
        public void ElevationData_DirectionRunsAlongProjectionLine()
        {
            var elevation = new OutputElevationData();
            Assert.Equal(0, elevation.GetDirection().X);
            elevation.SetSegments(new List<Segment2D> { new Segment2D(0, 0, 50, 0), new Segment2D(50, 0, 100, 0) });
            Vector2D direction = elevation.GetDirection();
            Assert.Equal(1, direction.X, 9);
            Assert.Equal(0, direction.Y, 9);

            var copy = (OutputElevationData)elevation.DeepClone();
            Assert.NotSame(elevation.Segments[0], copy.Segments[0]);
            Assert.Equal(100, copy.Segments[1].P2.X);
        }
    }
}
