using System;
using System.IO;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Priteza
{
	/// <summary>Doors and windows as the user places, edits and saves them.</summary>
	[Collection(FrameworkCollection.Name)]
	public class AperturesTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "AperturesTests_" + Guid.NewGuid().ToString("N"));

		public AperturesTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>The door editor sets the leaf width of the small level's inward-opening door, built: the leaf is as wide as set.</summary>
		[Fact]
		public void ALeafWidthSetOnABuiltInwardOpeningDoorIsTheLeafsWidth()
		{
			SmallLevel.Build(out _, out DoorAperture door);
			Assert.NotNull(door.Object3D);
			Doorleaf leaf = door.GetElementsOfType<Doorleaf>()[0];

			leaf.InnerWidth = 700;

			Assert.Equal(700, leaf.GetFullBounds().Width, 1);
		}

		/// <summary>An arched window of the small level with an arc of 300 on 1500, saved and loaded again, keeps that share of its height when made higher.</summary>
		[Fact]
		public void ALoadedArchedWindowKeepsItsArcShareWhenMadeHigher()
		{
			var level = SmallLevel.Build(out _, out _);
			var window = new TopRoundedWindow(1000, 1500);
			window.SetOwner(level.Walls[3]);
			window.Distance = 1000;
			window.MountingHeight = 800;
			window.Update();
			window.RoundedPartHeight = 300;

			// The document is cloned by a serialization round trip, as a project is saved and loaded.
			var copy = (global::Priteza.Datamodel.Document.Document)Get.Document.DeepClone();
			var loaded = (TopRoundedWindow)copy.CurrentBuilding.Levels[0].Walls[3].Apertures[0];
			loaded.Height = 2000;

			Assert.Equal(400, loaded.RoundedPartHeight, 1);
		}

		/// <summary>The door tool places two doors in a row with one constructor: they are two doors.</summary>
		[Fact]
		public void TwoDoorsPlacedWithOneConstructorAreTwoDoors()
		{
			var constructor = new ApertureConstructor(ApertureTypes.ConstructiveDoor, string.Empty);

			Aperture first = constructor.Construct(null);
			Aperture second = constructor.Construct(null);

			Assert.NotSame(first, second);
		}

		/// <summary>
		/// A part of the small level's door (in the middle wall, which runs along Y) that slides by 900 along the wall, its
		/// shift in the level's axes as a TranslateTransformation hands it: unshifted it stays where it is built, half shifted
		/// it has slid 450 along the wall.
		/// </summary>
		[Fact]
		public void ASlidingPartOfADoorStaysUnshiftedAndSlidesHalfWayAlongItsWall()
		{
			SmallLevel.Build(out _, out DoorAperture door);
			var part = new TranslatableGeometry(null, door, new Object3DGroup(), new Vector3D(0, 900, 0), 900);

			Point3D atRest = part.GetMatrix().Transform(new Point3D(3000, 1500, 0));
			part.CurrentShift = 0.5;
			Point3D halfWay = part.GetMatrix().Transform(new Point3D(3000, 1500, 0));

			Assert.Equal(new[] { 3000.0, 1500, 0 }, new[] { Math.Round(atRest.X, 6), Math.Round(atRest.Y, 6), Math.Round(atRest.Z, 6) });
			Assert.Equal(new[] { 3000.0, 1950, 0 }, new[] { Math.Round(halfWay.X, 6), Math.Round(halfWay.Y, 6), Math.Round(halfWay.Z, 6) });
		}
	}
}
