/*
 * Runs two package migration steps on zip packages built in memory and reads the migrated entries
 * back. Each package starts with package.data holding the step's SourceFormatId bytes, followed by
 * JSON entries. Zip writes them with SharpZipLib, and Read pulls one entry's bytes from what
 * Migrate returns. One test checks that a floor keeps its data and gains a Face; the other checks
 * that a tile format written with a dot parses under a comma culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using App.Migrations;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>
	/// Steps of the package migrator, each run on a package of its source format.
	/// </summary>
	public class PackageMigrationTests
	{
		/// <summary>
		/// A room whose floor already holds data: the walls-to-murals step adds the floor's face and keeps the rest.
		/// </summary>
		[Fact]
		public void WallsToMuralsKeepsTheFloorDataAndAddsItsFace()
		{
			var step = new WallsToMuralsMigration();
			var room = new JObject
			{
				["walls"] = new JObject(),
				["floor"] = new JObject { ["name"] = "Tiled floor" },
				["blocks"] = new JArray(),
				["bindings"] = new JArray(),
			};
			byte[] package = Zip(("package.data", step.SourceFormatId.ToByteArray()), ("room.data", Json(new JObject { ["room"] = room })));

			JObject floor = (JObject)JObject.Parse(Encoding.UTF8.GetString(Read(step.Migrate(package).Data, "room.data")))["room"]["floor"];

			Assert.Equal("Tiled floor", (string)floor["name"]);
			Assert.NotNull(floor["Face"]["Background"]);
		}

		/// <summary>
		/// A tile format written with a decimal dot, migrated on a machine whose culture writes a decimal comma.
		/// </summary>
		[Fact]
		public void FormatDimensionsReadsADecimalDotWhateverTheCulture()
		{
			var step = new FormatDimensions();
			var schema = new JObject { ["Tiles"] = new JArray(new JObject { ["Metadata"] = new JObject { ["Format"] = "30.5X60" } }) };
			var room = new JObject { ["Schema"] = schema.ToString() };
			byte[] package = Zip(("package.data", step.SourceFormatId.ToByteArray()),
				("document.data", Json(new JObject { ["Rooms"] = new JArray("0") })),
				("rooms/0.data", Json(room)));

			// The thread culture is saved and restored in finally, so the German culture set for
			// the migration cannot leak into later tests, even if Migrate throws.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			byte[] migrated;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				migrated = step.Migrate(package).Data;
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}

			// Schema sits in the room as a JSON string, so it is parsed a second time; the format
			// 30.5X60 must come out as width 30.5 and height 60.
			JObject metadata = (JObject)JObject.Parse((string)JObject.Parse(Encoding.UTF8.GetString(Read(migrated, "rooms/0.data")))["Schema"])["Tiles"][0]["Metadata"];
			Assert.Equal(30.5, (double)metadata["FormatWidth"], 3);
			Assert.Equal(60, (double)metadata["FormatHeight"], 3);
		}

		private static byte[] Json(JToken json) => Encoding.UTF8.GetBytes(json.ToString());

		private static byte[] Zip(params (string Name, byte[] Data)[] entries)
		{
			var stream = new MemoryStream();
			using (var zip = new ZipOutputStream(stream))
			{
				foreach (var (name, data) in entries)
				{
					zip.PutNextEntry(new ZipEntry(name));
					zip.Write(data, 0, data.Length);
					zip.CloseEntry();
				}
			}
			// Disposing the zip stream above writes the archive's directory and closes the
			// MemoryStream, whose ToArray still works after it is closed.
			return stream.ToArray();
		}

		private static byte[] Read(byte[] package, string name)
		{
			using (var zip = new ZipFile(new MemoryStream(package)))
			using (var output = new MemoryStream())
			{
				zip.GetInputStream(zip.GetEntry(name)).CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
