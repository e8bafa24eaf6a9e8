using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB.Managers;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The lights catalogue manager: its name after a listing.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedDatabaseTests2
	{
		[Fact]
		public void ListingLightsWithoutSearchTextKeepsTheLightsName()
		{
			LightsDatabaseManager manager = new LightsDatabaseManager();
			DatabaseInfo info = manager.DatabaseInfo;

			manager.GetDatabaseObjects(new LightsDatabaseFilters());

			Assert.Same(info, manager.DatabaseInfo);
			Assert.Equal(FrameworkStrings.LIGHTS, manager.DatabaseInfo.Name);
		}
	}
}
