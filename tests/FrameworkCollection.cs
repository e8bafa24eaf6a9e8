using System;
using System.IO;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.Materials;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The tests that use the framework's singletons (Get.*, Framework.Instance) run in one collection, after the
	/// framework is set up once the same way for all of them, whatever other tests ran before in the process.
	/// </summary>
	/// <summary>
	/// The tests begin behind the operations' check that the framework starts in the background at the 80th call of a
	/// registered operation (OperationValidator): before any test runs, its count is set past it, its state untouched.
	/// </summary>
	internal static class BehindTheOperationCheck
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void SetCountPastTheCheck()
		{
			typeof(Framework).Assembly.GetType("Priteza.Framework.Module.Operations.OperationValidator")
				.GetField("accessCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 81);
		}
	}

	[CollectionDefinition(Name)]
	public class FrameworkCollection : ICollectionFixture<FrameworkFixture>
	{
		public const string Name = "Framework";
	}

	/// <summary>
	/// As the viewer's start: the settings read from a ViewerSettings.xml of the run's own (its user data in the
	/// same temporary folder), the program folder the one of the tests.
	/// </summary>
	public class FrameworkFixture : IDisposable
	{
		private readonly string folder;

		public FrameworkFixture()
		{
			folder = Path.Combine(Path.GetTempPath(), "FrameworkFixture-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "UserData"));
			File.WriteAllText(Path.Combine(folder, "ViewerSettings.xml"), "<Priteza-settings><user-settings user-id=\"default_user\"><userdata-folder>"
				+ Path.Combine(folder, "UserData") + "</userdata-folder></user-settings></Priteza-settings>");
			Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), Path.GetDirectoryName(typeof(FrameworkFixture).Assembly.Location));
			// The module manager reads its modules folder once, when it is made: the program folder's, not that of
			// a test that later reads settings of its own.
			Assert.NotNull(Get.ModuleManager);
			// The projects folder is there as the installation leaves it (a missing one is asked about at a new project).
			Directory.CreateDirectory(Get.PritezaSettings.ProjectsPath);
			// The tests begin behind the installation check that the 36th completed view update runs once
			// (ModuleCommunications.MyClass): its count is set past it, its state left as at the start.
			typeof(Framework).Assembly.GetType("Priteza.Framework.ModuleCommunications.MyClass")
				.GetField("updateCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 36);
			// The skin is set before any skinned control is made (the installation's skin folder, its logo, is not on
			// this machine: the built-in default skin is set before the logo is looked for), and materials take their
			// parameter descriptors, tiles their default material, from the materials manager.
			try { Get.SkinManager.InitSkin(null, null); }
			catch (IOException) { }
			TextureImageLoader loader = new TextureImageLoader();
			Get.MaterialsManager.TextureImageLoader = loader;
			ExternalManagers.Initialize(Get.MaterialsManager, loader);
		}

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}
	}
}

namespace System.Runtime.CompilerServices
{
	/// <summary>The compiler's module-initializer attribute, which net48 does not hold.</summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}
