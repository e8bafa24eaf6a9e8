using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Framework.Sanitary;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The catalogue search by order number or name (SanitaryUtil) and the size entries offered for a list of
	/// objects (SanitarySizeHelper), on SANI objects the test makes.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitarySearchAndSizeTests
	{
		private static ISanitary Item(string orderNumber, string name, double width)
		{
			return new SaniObjectData(new SaniObject(1, Guid.NewGuid().ToString(), null, orderNumber, name, name, 1) { Width = width });
		}

		[Fact]
		public void SaniNameIsFoundWhateverTheCaseOfTheSearch()
		{
			ISanitary basin = Item("WB-600", "WashBasin", 600);

			Assert.True(SanitaryUtil.ObjectHasEqualOrSimilarOrderNumber(basin, "washbasin"));
			Assert.True(SanitaryUtil.ObjectContainsPartOfOrderNumber(basin, "BASIN"));
		}

		[Fact]
		public void TenWidthsInsideTheSelectedRangeLeaveThatRangeAlone()
		{
			List<ISanitary> basins = Enumerable.Range(1, 10).Select(i => Item("WB-" + i, "Basin", i * 100)).ToList();
			SanitaryObjectSizeRange selected = new SanitaryObjectSizeRange(10, 100, SanitarySizeTypes.Width);

			Assert.Equal(new[] { selected }, SanitarySizeHelper.Instance.GetSizeRanges(basins, SanitarySizeTypes.Width, selected));
		}
	}
}
