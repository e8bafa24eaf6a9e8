using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The automatic-update choice of the updates dialog, which the scheduled update check reads.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class AutoUpdateItemManagerTests
    {
        [Fact]
        public void AMaterialDatabaseMarkedForAutoUpdateIsUpdatedAutomatically()
        {
            string saved = Get.PritezaSettings.MaterialAutoUpdateDatabseIDs;
            Get.PritezaSettings.MaterialAutoUpdateDatabseIDs = "";
            // The update server names a material database by the type Material.
            UpdateItemInfo material = new UpdateItemInfo { ID = 8, Name = "Stones", BrandID = "MAT-1", Type = VersionType.Material };
            try
            {
                AutoUpdateItemManager.SetAutoUpdateStatus(material, true);

                Assert.Equal("MAT-1;", Get.PritezaSettings.MaterialAutoUpdateDatabseIDs);
                Assert.True(AutoUpdateItemManager.IsAutoUpdateItem(material));
            }
            finally
            {
                AutoUpdateItemManager.SetAutoUpdateStatus(material, false);
                Get.PritezaSettings.MaterialAutoUpdateDatabseIDs = saved;
            }
        }
    }
}
