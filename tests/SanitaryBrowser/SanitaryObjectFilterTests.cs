/*
 * Tests the sanitary browser's internal search filter through reflection. Each test runs a fixed
 * four-item catalogue through Filter, which makes a new filter, configures it with the search text
 * and a fixed target footprint and height, and returns the order numbers of the items Matches
 * accepts, in catalogue order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
	/// <summary>
	/// The sanitary browser's search filter (SanitaryObjectFilter, internal to the module) on catalogue objects the
	/// test makes: text, footprint (either way round) and height conditions.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SanitaryObjectFilterTests
	{
		/// <summary>
		/// Passing true makes a missing type name throw here instead of giving null.
		/// </summary>
		private static readonly Type FilterType = typeof(global::Priteza.ElneNo.ModuleImpl).Assembly.GetType("SanitaryBrowser.SanitaryObjectFilter", true);

		private static ISanitary Item(uint id, string orderNumber, string description, double width, double thickness, double height)
		{
			// Each item gets a new Guid string; the description fills both text arguments.
			return new SaniObjectData(new SaniObject(id, Guid.NewGuid().ToString(), null, orderNumber, description, description, 1)
			{
				Width = width, Thickness = thickness, Height = height
			});
		}

		private static List<string> Filter(IEnumerable<ISanitary> items, string orderNumber, string description, bool checkSize, int sizeCondition,
			bool checkHeight, int heightCondition)
		{
			// True allows a non-public parameterless constructor.
			object filter = Activator.CreateInstance(FilterType, true);
			// Arguments are positional, so they must keep Configure's parameter order; the empty
			// type list applies no type condition.
			FilterType.GetMethod("Configure").Invoke(filter, new object[]
			{
				orderNumber, description, new List<SanitaryObjectType>(), checkSize, checkHeight, 60.0, 45.0, 85.0, 0.0, sizeCondition, 1.0, heightCondition
			});
			MethodInfo matches = FilterType.GetMethod("Matches");
			// Matches returns a boxed bool; Where keeps the input order, which the asserts compare
			// against.
			return items.Where(i => (bool)matches.Invoke(filter, new object[] { i })).Select(i => i.OrderNumber).ToList();
		}

		private readonly ISanitary[] catalogue =
		{
			Item(1, "WB-600", "Washbasin Classic", 60, 45, 85),
			Item(2, "WB-450R", "Washbasin rotated", 45, 60.5, 86),
			Item(3, "WB-700", "Washbasin wide", 70, 45, 85),
			Item(4, "WC-100", "Toilet", 36, 55, 40),
		};

		[Fact]
		public void DescriptionAndOrderNumberSearchIgnoreCase()
		{
			Assert.Equal(new[] { "WB-600", "WB-450R", "WB-700" }, Filter(catalogue, "", "washBASIN", false, 0, false, 0));
			Assert.Equal(new[] { "WB-700" }, Filter(catalogue, "wb-7", "", false, 0, false, 0));
			Assert.Empty(Filter(catalogue, "", "bathtub", false, 0, false, 0));
		}

		[Fact]
		public void FootprintMatchesEitherWayRoundWithinItsCondition()
		{
			// Condition 0: 60 x 45 within 1 (a zero tolerance becomes 1), the 45 x 60.5 item turned by 90 degrees.
			Assert.Equal(new[] { "WB-600", "WB-450R" }, Filter(catalogue, "", "", true, 0, false, 0));
			// Condition 1: at least 60 x 45; condition 2: at most 60 x 45.
			Assert.Equal(new[] { "WB-600", "WB-450R", "WB-700" }, Filter(catalogue, "", "", true, 1, false, 0));
			// WC-100 passes turned (55 x 36 fits within 60 x 45); WB-450R fails both ways because
			// 60.5 exceeds 60.
			Assert.Equal(new[] { "WB-600", "WC-100" }, Filter(catalogue, "", "", true, 2, false, 0));
		}

		[Fact]
		public void HeightKeepsItsToleranceAndBounds()
		{
			// 85 within 1 + 0.2 keeps 85 and 86; at most 85 keeps the toilet too.
			Assert.Equal(new[] { "WB-600", "WB-450R", "WB-700" }, Filter(catalogue, "", "", false, 0, true, 0));
			// WB-450R at 86 is above 85 and drops out, while the toilet at 40 now passes.
			Assert.Equal(new[] { "WB-600", "WB-700", "WC-100" }, Filter(catalogue, "", "", false, 0, true, 2));
		}
	}
}
