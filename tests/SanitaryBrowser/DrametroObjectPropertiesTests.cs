using System.Reflection;
using Priteza.Datamodel.Drametro.Geo;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The Drametro object editor's geo object panel shows the geo object picked in the object's tree; picking
	/// another one shows that one and leaves the first as it was.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DrametroObjectPropertiesTests
	{
		[Fact]
		public void ShowingASecondGeoObjectLeavesTheFirstAsItWas()
		{
			var basin = new HatGeoObject(new GeoObject(1, 0, new XYZ(0, 0, 90), new XYZ(1, 1, 1), 800, 850, 50, "Basin"), new XYZ(0, 0, 0), new XYZ(0, 0, 0));
			var tap = new HatGeoObject(new GeoObject(2, 0, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, "Tap"), new XYZ(0, 0, 0), new XYZ(0, 0, 0));
			MethodInfo showObject = typeof(GeoObjectPropertiesControl).GetMethod("ShowObject", BindingFlags.Instance | BindingFlags.NonPublic);

			using (var panel = new GeoObjectPropertiesControl())
			{
				showObject.Invoke(panel, new object[] { basin, null, null });
				showObject.Invoke(panel, new object[] { tap, null, null });
			}

			Assert.Equal("Basin", basin.GeoObject.InfoText);
			Assert.Equal(800, basin.GeoObject.Einbauhoehe);
			Assert.Equal(850, basin.GeoObject.Bezugshoehe);
			Assert.Equal(90, basin.GeoObject.Rotation.Z);
			Assert.Equal(1, basin.GeoObject.Skalierung.X);
		}
	}
}
