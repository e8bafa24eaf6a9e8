using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Catalogue reads and orders of the framework's database code, on plain objects the tests make.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedDatabaseTests1
	{
		/// <summary>A kitchen cabinet of the given carcase sizes.</summary>
		private sealed class SizedCabinet : IDMObject
		{
			private readonly double width, height, thickness;

			public SizedCabinet(string id, double width, double height, double thickness)
			{
				ID = id;
				this.width = width;
				this.height = height;
				this.thickness = thickness;
			}

			public override double Width => width;
			public override double Height => height;
			public override double Thickness => thickness;
		}

		private static ISanitary Cabinet(string id, double width, double height, double thickness)
		{
			return new IDMObjectData(new SizedCabinet(id, width, height, thickness));
		}

		[Fact]
		public void TallCabinetsOfTheReferenceSizeStayOnTopWhenEveryItemOfItsDepthAndHeightHasItsWidth()
		{
			// The reference tall cabinet with no cabinet in the room: 555 deep, 2100 high, 600 wide.
			var objects = new List<ISanitary> { Cabinet("shallow", 900, 2100, 300), Cabinet("first", 600, 2100, 555), Cabinet("second", 600, 2100, 555) };

			List<ISanitary> sorted = new IDMObjectsSorting().SortAllCabinets(objects, IDMTypeKeys.TallCabinet, IDMFilterTypes.BaseCabinetWithDoor);

			Assert.Equal(new[] { "first", "second", "shallow" }, sorted.Select(o => o.ObjectID));
		}
	}
}
