/*
 * Calls the private static JSONRoomDataBuilder.CreateFaces by reflection on a free mural placed
 * away from the origin. The faces it writes must start at the origin, while the mural's own faces
 * stay unchanged. SmallLevel.Start sets up a level in the temp folder, and Dispose stops it before
 * deleting the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Util.JSON;
using Priteza.Geom2D.Shapes;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The room data written beside a saved project: a free mural's faces are written from the
	/// origin of its shape, and the mural itself stays where it stands.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class JSONRoomDataBuilderTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "JSONRoomDataBuilderTests_" + Guid.NewGuid().ToString("N"));

		public JSONRoomDataBuilderTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		[Fact]
		public void FreeMuralFacesAreWrittenFromTheOriginAndTheMuralKeepsItsPlace()
		{
			// The rectangle starts at (120,40) and is 100x50, so a face written from the origin
			// differs from where the mural stands.
			FreeMural mural = new FreeMural(new Area(new Rectangle2D(120, 40, 100, 50)));
			MethodInfo createFaces = typeof(JSONRoomDataBuilder).GetMethod("CreateFaces", BindingFlags.NonPublic | BindingFlags.Static);
			// The start points are kept as strings so they can be compared after the two calls.
			string[] before = mural.Faces.Select(f => ((ShapePart)f.Shape).GetP1().ToString()).ToArray();

			JArray first = (JArray)createFaces.Invoke(null, new object[] { mural.Shape, mural.Faces, true });
			// The second call must give the same JSON as the first, which shows the first call
			// left no shift on the faces.
			JArray second = (JArray)createFaces.Invoke(null, new object[] { mural.Shape, mural.Faces, true });

			Assert.Equal(before, mural.Faces.Select(f => ((ShapePart)f.Shape).GetP1().ToString()).ToArray());
			Assert.Equal(first.ToString(), second.ToString());
			Assert.Contains(first, face => (double)face["start"]["x"] == 0 && (double)face["start"]["y"] == 0);
		}
	}
}
