/*
 * Checks how NumberSlider handles a value outside its range in each mode, and how it parses typed
 * text under a comma-decimal culture. Also checks MaterialTypeManager's fixed table of categories,
 * where each category holds exactly one material type with the category's own id.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class Part2SkinAndMaterialsTests
	{
		[Fact]
		public void NumberSliderWidensTheRangeOrCutsTheValueAsItsModeSays()
		{
			using (NumberSlider expanding = new NumberSlider { Minimum = 0f, Maximum = 1f })
			using (NumberSlider truncating = new NumberSlider { Minimum = 0f, Maximum = 1f, AccomodationMode = NumberSliderAccomodationMode.TruncateValue })
			{
				// In the default mode a value above Maximum widens the range, so Maximum becomes
				// 5. TruncateValue clamps instead, 5 to 1 and then -2 to 0, and leaves the range
				// as it was.
				expanding.SelectedValue = 5f;
				truncating.SelectedValue = 5f;
				truncating.SelectedValue = -2f;

				Assert.Equal(5f, expanding.SelectedValue);
				Assert.Equal(5f, expanding.Maximum);
				Assert.Equal(0f, truncating.SelectedValue);
				Assert.Equal(1f, truncating.Maximum);
			}
		}

		[Fact]
		public void NumberSliderTakesATypedDotAsTheDecimalMarkWhereTheCultureUsesAComma()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				using (NumberSlider slider = new NumberSlider { Minimum = 0f, Maximum = 100f })
				{
					((TextBox)typeof(NumberSlider).GetField("m_textBoxValueEditor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(slider)).Text = "1.5";
					typeof(NumberSlider).GetMethod("ParseText", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slider, null);

					Assert.Equal(1.5f, slider.SelectedValue);
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void EveryMaterialCategoryHoldsOnlyItsOwnTypeAndIsFoundByItsId()
		{
			MaterialTypeManager manager = MaterialTypeManager.Instance;

			// The table holds 21 categories, each checked below for its single type.
			Assert.Equal(21, manager.MaterialCategories.Count);
			foreach (var category in manager.MaterialCategories)
			{
				Assert.Same(category, manager.GetCategory(category.CategoryID));
				var type = Assert.Single(category.MaterialTypes);
				Assert.Same(category, type.Category);
				Assert.Equal(category.CategoryID, type.TypeID);
			}
			// 12000 is a stucco category and 0 the undefined one, while 12345 is no category at
			// all.
			Assert.True(manager.IsStucco_Category(manager.GetCategory(12000)));
			Assert.True(manager.IsUndefined_Category(manager.GetCategory(0)));
			Assert.Null(manager.GetCategory(12345));
			// The type ids are distinct across all types, one per category.
			Assert.Equal(manager.MaterialCategories.Count, manager.MaterialTypes.Select(t => t.TypeID).Distinct().Count());
		}
	}
}
