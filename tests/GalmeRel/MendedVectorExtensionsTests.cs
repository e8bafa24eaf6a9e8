using GalmeRel;
using GalmeRel.Shapes2;
using Xunit;

namespace Program.Tests.GalmeRel
{
    public class MendedVectorExtensionsTests
    {
        /// <summary>
        /// Unit vectors 45 degrees apart lie in the same half space; opposite ones do not.
        /// </summary>
        [Fact]
        public void PointInSameHalfSpace_IsTrueForVectorsUnderNinetyDegreesApart()
        {
            var diagonal = new Float2(0.70710677f, 0.70710677f);

            Assert.True(new Float2(1, 0).PointInSameHalfSpace(diagonal));
            Assert.False(new Float2(1, 0).PointInSameHalfSpace(new Float2(-0.70710677f, -0.70710677f)));
        }
    }
}
