using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Documents' calculators and shells: the focus lights along a wall on a level holding a room face of no wall.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedDocumentTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedDocument_" + Guid.NewGuid().ToString("N"));

		public MendedDocumentTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// A room whose one wall face belongs to no wall: looking for a wall to hang focus lights on finds none, and
		/// nothing throws.
		/// </summary>
		[Fact]
		public void FocusLightsAlongWallSkipAFaceOfNoWall()
		{
			Get.DocumentManager.NewMainDocument();
			Room room = new Room();
			room.WallFaces.Add(new WallFace(new Point2D(0, 0), new Point2D(3000, 0), ConstructionFaceType.FrontSide));
			Get.CurLevel.Rooms.Add(room);
			Get.CurLevel.Rooms.Current = room;

			List<Tuple<List<Point2D>, double>> points = LightTemplatesCalculator.GetFocusLightPointsAlongWall(new SaniObjectData(new SaniObject(1, Guid.NewGuid().ToString(), null, "L-1", "Spot", "Spot", 1)), 1000, out WallFace face);

			Assert.Empty(points);
			Assert.Null(face);
		}
	}
}
