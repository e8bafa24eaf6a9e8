using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
	/// <summary>
	/// The web planner import by its signature: the package is read through the migrator, whose list of the module's
	/// types must not stop at the types that cannot load on Mono.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class WebPlannerImportTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "WebPlannerImportTests-" + Guid.NewGuid().ToString("N"));

		public WebPlannerImportTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			// As at the start, on a machine with no sanitary databases: the importer looks its furniture up there.
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			typeof(global::App.Apertures.LevelEditorModule).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// A package of the latest format (package.data holding its id, document.data listing its two rooms, rooms/0.data
		/// and rooms/1.data), each room four walls joined at their knots: the importer reads the first room into a new
		/// level, its walls closed into a loop.
		/// </summary>
		[Fact]
		public void TwoRoomPackageIsImportedIntoALevelWithItsWalls()
		{
			var first = new[] { new Point2D(0, 0), new Point2D(4000, 0), new Point2D(4000, 3000), new Point2D(0, 3000) };
			string path = Path.Combine(folder, "two-rooms.vwp");
			using (var zip = new ZipOutputStream(File.Create(path)))
			{
				Add(zip, "package.data", new Guid("{477656b1-5660-403f-aceb-9f04b9df64ba}").ToByteArray());
				Add(zip, "document.data", new JObject { ["author"] = "test", ["guid"] = Guid.NewGuid().ToString(), ["name"] = "Two rooms", ["Rooms"] = new JArray("0", "1") });
				Add(zip, "rooms/0.data", Room(first));
				Add(zip, "rooms/1.data", Room(new[] { new Point2D(5000, 0), new Point2D(8000, 0), new Point2D(8000, 3000), new Point2D(5000, 3000) }));
				Add(zip, "attachments.data", new JArray());
			}

			Get.OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", path);

			Level level = Get.CurLevel;
			Assert.Equal(2500, level.Height, 0);
			for (int i = 0; i < 4; i++)
				Assert.Contains(level.Walls.Cast<Wall>(), w => w.StartPoint.Equals(first[i], 1e-6) && w.EndPoint.Equals(first[(i + 1) % 4], 1e-6) && Math.Abs(w.Thickness - 150) < 1e-6);
			// The room is closed by joining its last knot to its first: no knot is left with a single wall, no wall is added.
			Assert.All(level.Knots.Cast<WallKnot>(), k => Assert.Equal(2, k.Walls.Count));
			Assert.Equal(4, level.Walls.Count);
		}

		/// <summary>A room as the web planner writes it: its walls by id, each knot between the previous wall and the next.</summary>
		private static JObject Room(Point2D[] corners)
		{
			var walls = new JObject();
			var knots = new JArray();
			for (int i = 0; i < corners.Length; i++)
			{
				walls[(i + 1).ToString()] = new JObject { ["thickness"] = "150 mm", ["FrontFace"] = Face(), ["BackFace"] = Face() };
				knots.Add(new JObject { ["order"] = 2, ["id"] = 101 + i, ["previousWallId"] = i == 0 ? corners.Length : i, ["nextWallId"] = i + 1, ["location"] = new JObject { ["x"] = corners[i].X + " mm", ["y"] = corners[i].Y + " mm" } });
			}
			var room = new JObject { ["wall-height"] = "2500 mm", ["walls"] = walls, ["wall-knots"] = knots, ["floor"] = new JObject { ["Face"] = Face() }, ["ceiling"] = new JObject { ["Face"] = Face() } };
			foreach (string section in new[] { "blocks", "sanitaryMurals", "freeMurals", "cornerMurals", "apertures", "roomObjects", "roofBevels", "edges", "bindings" })
				room[section] = new JArray();
			return room;
		}

		private static JObject Face() => new JObject { ["faceId"] = Guid.NewGuid().ToString(), ["Background"] = new JObject { ["type"] = "EmptyRegion" }, ["Regions"] = new JArray() };

		private static void Add(ZipOutputStream zip, string name, JToken json)
		{
			Add(zip, name, Encoding.UTF8.GetBytes(json.ToString()));
		}

		private static void Add(ZipOutputStream zip, string name, byte[] data)
		{
			zip.PutNextEntry(new ZipEntry(name));
			zip.Write(data, 0, data.Length);
			zip.CloseEntry();
		}
	}
}
