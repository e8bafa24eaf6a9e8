using System;
using System.IO;
using Priteza.Framework;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The tests that use the framework's singletons (Get.*, Framework.Instance) run in one collection, after the
	/// framework is set up once the same way for all of them, whatever other tests ran before in the process.
	/// </summary>
	[CollectionDefinition(Name)]
	public class FrameworkCollection : ICollectionFixture<FrameworkFixture>
	{
		public const string Name = "Framework";
	}

	/// <summary>
	/// As the viewer's start: the settings read from a ViewerSettings.xml of the run's own (its user data in the
	/// same temporary folder), the program folder the one of the tests.
	/// </summary>
	public class FrameworkFixture
	{
		public static readonly string ProgramFolder = Path.GetDirectoryName(typeof(FrameworkFixture).Assembly.Location);

		public FrameworkFixture()
		{
			string folder = Path.Combine(Path.GetTempPath(), "FrameworkFixture-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "UserData"));
			File.WriteAllText(Path.Combine(folder, "ViewerSettings.xml"), "<Priteza-settings><user-settings user-id=\"default_user\"><userdata-folder>"
				+ Path.Combine(folder, "UserData") + "</userdata-folder></user-settings></Priteza-settings>");
			Framework.Instance.InitConfiguration.DB_TilesAdapter_Init = false;
			Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), ProgramFolder);
			// The module manager reads its modules folder once, when it is made: the program folder's, not that of
			// a test that later reads settings of its own.
			Assert.NotNull(Get.ModuleManager);
		}
	}
}
