using System;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// A kitchen appliance set that the user makes is stored as an appliance set: the catalogue tree lists its brand
	/// among those with appliance sets, and the appliance list of the browser finds it again.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class KitchenApplianceSetTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "KitchenApplianceSetTests_" + Guid.NewGuid().ToString("N"));
		private readonly string oldRoot = Get.PritezaSettings.DrametroDatabaseRootPath;

		public KitchenApplianceSetTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "Drametro"));
			Get.PritezaSettings.DrametroDatabaseRootPath = folder;
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
		}

		public void Dispose()
		{
			Get.PritezaSettings.DrametroDatabaseRootPath = oldRoot;
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ANewApplianceSetIsListedAndFoundAsAnApplianceSet()
		{
			ObjectsetsManager.Instance.CreateNewElectricalApplianceSet("Ovens", "KITCHENBRAND", "Series A");

			Assert.Contains("KITCHENBRAND", ObjectsetsManager.Instance.LoadDatabasesList("electricalAppliance"));
			Assert.DoesNotContain("KITCHENBRAND", ObjectsetsManager.Instance.LoadDatabasesList("sanitary"));
			var sets = ObjectsetsManager.Instance.GetSetsForDatabase<KitchenElectricalApplianceSet>("", SanitaryCategoryTypes.ElectricalAppliance, true);
			Assert.Equal("Ovens", Assert.Single(sets).Name);
		}
	}
}
