using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The database tree of the sanitary browser on brands the test gives it: the navigation's filters
	/// (DatabaseTreeView.FillByNodeFilter) show all brands, only the tool (DRAMETRO) ones, or all but the
	/// kitchen catalogues, or only these, and say whether the tree changed.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DatabaseTreeFilterTests
	{
		private static List<string> Shown(DatabaseTreeView tree)
		{
			return tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text).OrderBy(t => t).ToList();
		}

		[Fact]
		public void TheFiltersChooseTheBrandsShown()
		{
			using (var tree = new DatabaseTreeView())
			{
				var brands = new List<ISanitaryDatabase>
				{
					new IDMSanitaryDatabase(new IDMDatabaseInfo { ID = "K1", Name = "Kitchen One" }),
					new IDMSanitaryDatabase(new IDMDatabaseInfo { ID = "K2", Name = "Kitchen Two" }),
				};
				typeof(DatabaseTreeView).GetMethod("SetDatabasesList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { brands });
				tree.FillDatabases(true);

				Assert.False(tree.FillByNodeFilter(Phase.All));
				Assert.Equal(new[] { "Kitchen One", "Kitchen Two" }, Shown(tree));

				Assert.True(tree.FillByNodeFilter(Phase.OnlyToolDatabases));
				Assert.Empty(Shown(tree));

				// The navigation's "without IDM" phase is the tree's partner filter: the kitchen (IDM) brands go.
				Assert.False(tree.FillByNodeFilter(Phase.WithoutIdm));
				Assert.Empty(Shown(tree));
				Assert.False(tree.FillByNodeFilter(Phase.OnlyPartnerDatabases));

				Assert.True(tree.FillByNodeFilter(Phase.OnlyKitchens));
				Assert.Equal(new[] { "Kitchen One", "Kitchen Two" }, Shown(tree));
			}
		}
	}
}
