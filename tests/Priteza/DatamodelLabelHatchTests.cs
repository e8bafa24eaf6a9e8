using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Label backgrounds: a hatch chosen in the hatch dialog gets the line angle of its pattern.
    /// </summary>
    public class DatamodelLabelHatchTests
    {
        [Fact]
        public void DialogHatch_GetsPatternDefaults()
        {
            var label = new SimpleLabel(new AssociatedMode(new CustomOutputPage(null), 1, 1), new Rectangle2D(0, 0, 10, 5));

            // The dialog offers GroundConcrete (cellular concrete) and Wood (wood skeleton).
            label.Hatch = Hatches.GroundConcrete;
            Assert.Equal(45, label.HatchProperties.Angle);
            label.Hatch = Hatches.Wood;
            Assert.Equal(120, label.HatchProperties.Angle);
        }
    }
}
