/*
 * Checks that both cube reflection map texture sizes grow strictly from low to medium quality and
 * do not shrink from medium to high.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Views;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class ExternalResourcesAllocatorTests
    {
        [Fact]
        public void CubeMapFacesGrowWithQuality()
        {
            CubeReflectionMapsExternalResources.CalculateTextureSize(ResourceQuality.Low, out int lowLQ, out int lowHQ);
            CubeReflectionMapsExternalResources.CalculateTextureSize(ResourceQuality.Medium, out int mediumLQ, out int mediumHQ);
            CubeReflectionMapsExternalResources.CalculateTextureSize(ResourceQuality.High, out int highLQ, out int highHQ);

            // Medium and high may be equal, so only the first step must grow.
            Assert.True(lowLQ < mediumLQ && mediumLQ <= highLQ);
            Assert.True(lowHQ < mediumHQ && mediumHQ <= highHQ);
        }
    }
}
