using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The kitchen helpers: a variation type's label, the cabinet heights of a room that also holds a plain model,
	/// and where a corner carcase of the right hand places its ceiling fillers.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedSanitaryIdmTests
	{
		/// <summary>
		/// With a language whose cover shelf edge colour text differs from the cover shelf colour text, the
		/// edge colour variation type is labelled with its own text.
		/// </summary>
		[Fact]
		public void CoverShelfEdgeColourHasItsOwnLabel()
		{
			string stored = FrameworkStrings.Instance["IDM_COLOUR_COVER_SHELF_1"];
			FrameworkStrings.Instance["IDM_COLOUR_COVER_SHELF_1"] = "Colour cover shelf edge";
			try
			{
				Assert.Equal("Colour cover shelf edge", IDMStringHelper.GetVariationTypeName(IDMVariationTypes.Colour_cover_shelf_2));
				Assert.Equal(FrameworkStrings.IDM_COLOUR_COVER_SHELF, IDMStringHelper.GetVariationTypeName(IDMVariationTypes.Colour_cover_shelf));
			}
			finally
			{
				FrameworkStrings.Instance["IDM_COLOUR_COVER_SHELF_1"] = stored;
			}
		}

		/// <summary>
		/// A plain model, which has no sanitary object, is passed over: with nothing else in the list both
		/// cabinet heights are 0.
		/// </summary>
		[Fact]
		public void CabinetHeightsPassOverAPlainModel()
		{
			var model = new RoomObject(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White),
				GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 400, 200, 800), true)));
			var objects = new List<RoomObject> { model };

			Assert.Equal(0, IDMUtils.GetBaseCabinetMoutingHeight(objects));
			Assert.Equal(0, IDMUtils.GetWallCabinetsHeight(objects));
		}

		/// <summary>
		/// A right hand corner carcase, 900 by 900 with a 300 by 300 slant: the front filler lies on its slant
		/// from (0, 600) to (300, 900), 16 inward, and the side fillers on its walls at x = 0 and from x = 300.
		/// </summary>
		[Fact]
		public void RightHandCornerCarcasePlacesItsCeilingFillersOnItsOwnWalls()
		{
			var cabinet = new IDMObject { CONSTRUCTION_ID = "R", BasicProfile = new IDMBasicProfile(18) };
			cabinet.BasicProfile.SetShapeParameters("b", 900);
			cabinet.BasicProfile.SetShapeParameters("t", 900);
			cabinet.BasicProfile.SetShapeParameters("b1", 300);
			cabinet.BasicProfile.SetShapeParameters("t1", 300);
			var shape = new IDMCarcaseShapeN18();

			var front = shape.GetCeilingFillerConnector(new IDMCeilingFiller(cabinet, IDMCeilingFiller.CeilingFillerSideTypes.CabinetFrontWall));
			var left = shape.GetCeilingFillerConnector(new IDMCeilingFiller(cabinet, IDMCeilingFiller.CeilingFillerSideTypes.CabinetLeftWall));
			var right = shape.GetCeilingFillerConnector(new IDMCeilingFiller(cabinet, IDMCeilingFiller.CeilingFillerSideTypes.CabinetRightWall));

			double inward = 16 / Math.Sqrt(2);
			Assert.Equal(inward, front.Location.X, 6);
			Assert.Equal(600 - inward, front.Location.Y, 6);
			Assert.Equal(45, front.RotationZ, 6);
			Assert.Equal(new Point3D(16, 0, 0), left.Location);
			Assert.Equal(new Point3D(300, 884, 0), right.Location);
		}
	}
}
