using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.Document;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The selection baskets as the user keeps them: each gets a folder of its own under the basket
	/// path (the setting that overrides it points at a folder of the test), is written there and read
	/// back when the baskets are loaded.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SelectionBasketTests
	{
		[Fact]
		public void NewBasketsGetTheirOwnSafeFoldersAndAreReadBackFromThem()
		{
			string folder = Path.Combine(Path.GetTempPath(), "SelectionBasketTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			if (Get.PritezaSettings.CurrentUserSettings.CurrentSkin == null)
				Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), folder);
			Get.PritezaSettings.OverridedBasketPath = folder;
			SelectionBasketManager manager = SelectionBasketManager.Instance;

			SelectionBasketItems kitchen = manager.CreateNewBasket("Kitchen/Bath?");
			SelectionBasketItems second = manager.CreateNewBasket("Kitchen/Bath?");
			manager.RenameBasket(second, "Hall");

			Assert.Equal("Kitchen_Bath_", kitchen.FolderName);
			Assert.NotEqual(kitchen.FolderName, second.FolderName);
			Assert.True(manager.HasBasketWithName("Hall"));
			Assert.True(Directory.Exists(Path.Combine(manager.GetCurrentWindowsUserBasketPath(), kitchen.FolderName)));

			manager.SaveBaskets();
			manager.LoadFromFile();
			Assert.Equal("Hall", manager.GetBasketByFolder(second.FolderName).Name);
			Assert.Equal("Kitchen/Bath?", manager.GetBasketByFolder(kitchen.FolderName.ToUpperInvariant()).Name);
		}

		[Fact]
		public void CopyingABasketSkipsASanitaryItemWhoseFileIsMissing()
		{
			string folder = Path.Combine(Path.GetTempPath(), "SelectionBasketTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			if (Get.PritezaSettings.CurrentUserSettings.CurrentSkin == null)
				Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), folder);
			Get.PritezaSettings.OverridedBasketPath = folder;
			SelectionBasketManager manager = SelectionBasketManager.Instance;
			SelectionBasketItems source = manager.CreateNewBasket("Source"), copy = manager.CreateNewBasket("Copy");
			// Its object is still to be downloaded: no file is in the basket folder yet.
			source.Add(new SanitaryBasketItem("B1", "42", "Basin", "Basin42", "G42", SanitaryDatabaseTypes.Sani, ""));

			manager.CopyBasket(source, copy);
			Assert.Empty(copy.Sanitary);
		}
	}
}
