/*
 * Builds an empty "TST" Drametro catalogue in a temporary folder and points the Drametro root path
 * setting at that folder. It then copies a point group into the catalogue. The group's only socket
 * has a type that links, through Wechselgruppe, to a second type. The test checks that the copy
 * holds new type objects and that the linked type is copied with its text. The previous root path
 * is captured at field initialisation and restored in Dispose.
 */
using System;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// Copying an assembly's point groups into another Drametro catalogue (SanitaryCopier.CopyPointGroup, as the copy of
	/// an assembly runs it) copies the socket's point type with the types it links to.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitaryCopierTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "SanitaryCopier_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read when the field is initialised, which is before the constructor overwrites the
		/// setting.
		/// </summary>
		private readonly string oldRoot = Get.PritezaSettings.DrametroDatabaseRootPath;

		public SanitaryCopierTests()
		{
			string root = Path.Combine(folder, "Drametro");
			Directory.CreateDirectory(Path.Combine(root, "TST"));
			File.WriteAllText(Path.Combine(root, "TST", "TST_Var.xml"), "<VAR><Hersteller><Hersteller_ID>TST</Hersteller_ID><Name>Brand TST</Name></Hersteller><Objekte/></VAR>");
			File.WriteAllText(Path.Combine(root, "TST", "TST_Geo.xml"), "<GEO><Materialien/><Geometrien/><Punktgruppen/><Baugruppen/><Objekte/></GEO>");
			// The setting gets the outer folder, while the manager is initialised on its
			// "Drametro" subfolder.
			Get.PritezaSettings.DrametroDatabaseRootPath = folder;
			DrametroDBManager.Initialise(root);
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
		}

		public void Dispose()
		{
			Get.PritezaSettings.DrametroDatabaseRootPath = oldRoot;
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ACopiedSocketTypeKeepsItsSwapGroup()
		{
			var destination = (DrametroDatabase)SanitaryDatabaseManager.Instance.GetDatabase("TST");
			var swapGroup = new SocketTyp(8) { INFOTEXT = "DN 40" };
			// Type 8 is reachable only through type 7's Wechselgruppe, so copying it shows that
			// linked types are followed.
			var socketType = new SocketTyp(7) { INFOTEXT = "DN 50", Wechselgruppe = swapGroup };
			var group = new Punktgruppe(3, "Drain");
			group.Punkts.Add(new Socket(socketType, 0, 0, 0, 1, 0, 0, 0, 0, 1));

			// Caches are cleared first, so the copy starts from an empty state whatever earlier
			// tests copied.
			global::SanitaryBrowser.SanitaryCopier.ClearCaches();
			Punktgruppe copy = global::SanitaryBrowser.SanitaryCopier.CopyPointGroup(destination.DrametroDb, group);

			// Assert.Single returns the only point and fails if the copied group has none or
			// several.
			SocketTyp copiedType = ((Socket)Assert.Single(copy.Punkts)).PunktTyp;
			Assert.NotSame(socketType, copiedType);
			Assert.NotNull(copiedType.Wechselgruppe);
			// NotSame shows the swap group was copied as a new object, and the INFOTEXT check
			// shows its content came along.
			Assert.NotSame(swapGroup, copiedType.Wechselgruppe);
			Assert.Equal("DN 40", copiedType.Wechselgruppe.INFOTEXT);
		}
	}
}
