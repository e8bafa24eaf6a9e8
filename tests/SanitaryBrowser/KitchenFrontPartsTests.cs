using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// A kitchen (IDM) cabinet with its fronts, two drawers and a door, as the catalogue builder leaves it on the
	/// object (carcase and movable parts): the browser's geometry builder places the fronts opened, the first drawer
	/// pulled out furthest and the door half open; a bounding-box build leaves them out.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class KitchenFrontPartsTests
	{
		private static TransformableObject3DPart Part(AnimationTypes type, double y, double maxAngle)
		{
			return new TransformableObject3DPart(new Object3DGroup(), new AnimationProperties(1, 0, y, 0, 0, 0, 1, type, maxAngle, 0), null);
		}

		private static IDMObjectData Cabinet(Object3D carcase, params TransformableObject3DPart[] fronts)
		{
			var cabinet = new IDMObject { ProductGroup = new IDMProductGroup { Series = new IDMSeries { DatabaseInfo = new IDMDatabaseInfo { ID = "NOCATALOGUE" } } } };
			cabinet.SetGeometry(carcase);
			cabinet.SetTransformableParts(new List<TransformableObject3DPart>(fronts));
			return new IDMObjectData(cabinet);
		}

		[Fact]
		public void TheCabinetIsPlacedWithItsFrontsOpened()
		{
			var carcase = new Object3DGroup();
			TransformableObject3DPart upper = Part(AnimationTypes.Translation, -400, 0), lower = Part(AnimationTypes.Translation, -400, 0), door = Part(AnimationTypes.Rotation, 0, 90);

			var placed = (Object3DGroup)SanitaryGeometryBuilder.BuildObject3DGroup(Cabinet(carcase, upper, lower, door), false);

			Assert.Equal(new Object3D[] { carcase, upper.Object3D, lower.Object3D, door.Object3D }, placed.Children.Cast<Object3D>());
			Assert.Equal(400, upper.Shift, 6);
			Assert.Equal(200, lower.Shift, 6);
			Assert.Equal(45, door.Angle, 6);
		}

		[Fact]
		public void ABoundingBoxBuildLeavesTheFrontsOut()
		{
			var carcase = new Object3DGroup();
			TransformableObject3DPart drawer = Part(AnimationTypes.Translation, -400, 0);

			var placed = (Object3DGroup)SanitaryGeometryBuilder.BuildObject3DGroup(Cabinet(carcase, drawer), true);

			Assert.Same(carcase, Assert.Single(placed.Children.Cast<Object3D>()));
			Assert.Equal(0, drawer.Shift);
		}
	}
}
