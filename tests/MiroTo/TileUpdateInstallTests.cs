using System.Collections.Generic;
using System.Reflection;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Tiles;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The installation of a partial tile update, its two first steps as InstallUpdateItem joins them: the unpacking
    /// and the analysis of the tiles it brings, then the download of their maps.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class TileUpdateInstallTests
    {
        /// <summary>
        /// The unpacking leaves no tile database in the update's task folder: no tile is found new, and the maps step
        /// goes on without error.
        /// </summary>
        [Fact]
        public void APartialTileUpdateThatUnpacksNoTileDatabaseInstallsItsMapsStep()
        {
            UpdateItemInfo update = new UpdateItemInfo { ID = 4711, Name = "Stone", BrandID = "12", Type = VersionType.Tile, Version = new Version(2024, 5, 17) };
            object[] extract = { update, "/bin/true", null, 0 };
            Assert.True((bool)Run("ExtractPartialUpdate", extract));
            Assert.Empty((List<Tile>)extract[2]);
            Assert.Equal(0, (int)extract[3]);

            Assert.True((bool)Run("InstallAllTileMaps", update, extract[2], extract[3]));
        }

        private static object Run(string method, params object[] arguments) =>
            typeof(UpdateTaskManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(UpdateTaskManager.Instance, arguments);
    }
}
