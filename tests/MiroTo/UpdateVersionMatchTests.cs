using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using Priteza.InternetUpdate;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The update manager finds the server's entry of the installed program by name and version.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class UpdateVersionMatchTests
    {
        [Fact]
        public void TheInstalledProgramIsTheServerEntryOfTheSameVersion()
        {
            VersionInfo installed = VersionManager.GetPritezaVersionInfo();
            // The list as the last call to the update service left it.
            UpdateItemInfo entry = new UpdateItemInfo { ID = 77, Name = installed.Name, Type = VersionType.Application, Version = Version.FromString(installed.Version.ToString()) };
            typeof(UpdateItemManager).GetProperty("LatestAvailableUpdatesFromServer").SetValue(null, new List<UpdateItemInfo> { entry });
            try
            {
                Assert.Equal(77, UpdateItemManager.GetInstalledAppUpdateInfo().ID);
            }
            finally
            {
                typeof(UpdateItemManager).GetProperty("LatestAvailableUpdatesFromServer").SetValue(null, null);
            }
        }
    }
}
