using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.MiroTo.SelectionBasket;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// A material chosen in the selection basket becomes the material to paint with, and the
    /// region-drawing tool starts in the X-ray mode; choosing nothing changes nothing.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SelectionBasketEventProcessorTests
    {
        [Fact]
        public void ChosenMaterialStartsTheRegionToolWithIt()
        {
            WorkModes workMode = Get.UIManager.WorkMode;
            try
            {
                SelectionBasketEventProcessor processor = new SelectionBasketEventProcessor();
                RegionMaterial material = new RegionMaterial();

                processor.OnSelectMaterial(null);
                Assert.Equal(workMode, Get.UIManager.WorkMode);

                processor.OnSelectMaterial(material);
                Assert.Same(material, Get.CurrentTexture);
                Assert.Equal(WorkModes.XRayMode2, Get.UIManager.WorkMode);
                Assert.Equal(ToolTypes.DrawRoomRegion3D, Get.UIManager.CurrentToolType);
            }
            finally
            {
                Get.UIManager.WorkMode = workMode;
            }
        }
    }
}
