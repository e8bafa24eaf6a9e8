using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The browser's "reset icon size" goes back to the default size of the catalogue's type, the
    /// same that the saved browser settings take for a type with no stored size.
    /// </summary>
    public class BasketBrowserItemSizeTests
    {
        [Fact]
        public void ResetSizeIsTheDefaultOfTheCatalogueType()
        {
            Assert.Equal(DpiCompensateHelper.CompensateDpi(new Size(186, 186)), BasketBrowserSettings.GetListViewItemSize(DatabaseTypes.HydronicRadiator));
            Assert.Equal(DpiCompensateHelper.CompensateDpi(new Size(100, 100)), BasketBrowserSettings.GetListViewItemSize(DatabaseTypes.Tiles));
        }
    }
}
