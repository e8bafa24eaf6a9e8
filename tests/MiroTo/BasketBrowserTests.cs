using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.BasketBrowser.FilterControls;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The side browser's pager and its custom filters panel, as the browser's list view uses them.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class BasketBrowserTests
    {
        /// <summary>
        /// 45 objects at 20 a page; the last page chosen from the pager's page menu (a click on its label) can be left
        /// with the previous-page button, and there is no next page.
        /// </summary>
        [Fact]
        public void PageChosenFromThePageMenu_SetsThePrevAndNextButtons()
        {
            using (var pager = new PageControl())
            {
                int changed = -1;
                pager.ChangePage += page => changed = page;
                pager.Init(45, 20, 0);

                typeof(PageControl).GetMethod("OnLabel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pager, new object[] { pager, System.EventArgs.Empty });
                var menu = Field<ContextMenuStrip>(pager, "m_contextMenuStrip");
                Assert.Equal(3, menu.Items.Count);
                menu.Items[2].PerformClick();
                menu.Close();

                Assert.Equal(2, changed);
                Assert.True(Field<Control>(pager, "m_buttonPrev").Enabled);
                Assert.False(Field<Control>(pager, "m_buttonNext").Enabled);
            }
        }

        /// <summary>
        /// The custom filters asked for a sanitary brand and one of its series narrow the objects to that series.
        /// </summary>
        [Fact]
        public void CustomFiltersOfASanitarySeries_HoldThatSeries()
        {
            var database = new IDMDatabaseInfo { ID = "K1", Name = "Kitchen One" };
            ISanitarySeries series = new IDMSanitarySeries(new IDMSeries { ID = "S1", Name = "Line", SeriesID = "S1", DatabaseInfo = database }, database);
            using (var panel = new IDMCustomFiltersPanel())
            {
                var filters = (SanitaryDatabaseFilters)panel.GetSelectedFilters(new SanitaryDatabaseBrand(series.Database), new SanitaryDatabaseSeries(series), null, false);

                Assert.Same(series.Database, filters.Database);
                Assert.Same(series, filters.Series);
            }
        }

        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
