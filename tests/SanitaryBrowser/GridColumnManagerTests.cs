using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using SanitaryBrowser;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The texts of the object list's grid columns (GridColumnManager) for a catalogue object the test makes: the
	/// plain values, the sizes in the metric system, and no size range outside the kitchen (IDM) objects.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class GridColumnManagerTests
	{
		private readonly ISanitary washbasin = new SaniObjectData(new SaniObject(7, Guid.NewGuid().ToString(), null, "WB-600", "Washbasin", "Washbasin Classic", 1)
		{
			Width = 600.4, Thickness = 450, Height = 850
		});

		[Fact]
		public void ColumnsShowTheObjectsValues()
		{
			Assert.Equal("WB-600", GridColumnManager.GetColumnText(washbasin, ValueKind.ORDERNUMBER));
			Assert.Equal(washbasin.Description, GridColumnManager.GetColumnText(washbasin, ValueKind.DESCRIPTION));
			Assert.Equal(string.Empty, GridColumnManager.GetColumnText(washbasin, ValueKind.MOUNTINGPIVOT));
		}

		[Fact]
		public void SizesAreRoundedMillimetresWithoutARange()
		{
			Assert.Equal(Unit.MeasurementSystem.Metric, Get.CurrentMeasurementSystem);
			Assert.Equal("600 mm", GridColumnManager.GetColumnText(washbasin, ValueKind.WIDTH));
			Assert.Equal("850 mm", GridColumnManager.GetColumnText(washbasin, ValueKind.HEIGHT, false));
			Assert.Equal(string.Empty, GridColumnManager.GetRangeText(washbasin, ValueKind.WIDTH));
		}
	}
}
