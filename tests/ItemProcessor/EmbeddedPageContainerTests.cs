/*
 * Steps a two-page wizard in an EmbeddedPageContainer hosted on a shown form. The Page subclass
 * records the data it receives and how often it is activated, and it can raise the enable-next
 * event on demand. The test follows the data from the container's initial data to the first page,
 * then from the first page's GetData to the second page's SetData. It ends by checking the finish
 * state and the run and finish buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.ItemProcessor;
using Xunit;

namespace Program.Tests.ItemProcessor
{
    public class EmbeddedPageContainerTests
    {
        /// <summary>
        /// Records what the container hands it; Enable lets the test raise the protected
        /// enable-next event.
        /// </summary>
        private class Page : EmbeddedPage
        {
            public readonly List<object> Received = new List<object>();
            public int Activations;
            public object Data;

            protected override void OnActivate()
            {
                Activations++;
            }

            public override object GetData()
            {
                return Data;
            }

            public override void SetData(object data)
            {
                Received.Add(data);
            }

            public void Enable(bool enable, bool autoFinish)
            {
                PerformEnableNextPageEvent(enable, autoFinish);
            }
        }

        [Fact]
        public void WizardHandsDataOnFromPageToPageAndFinishes()
        {
            using (Form form = new Form())
            {
                EmbeddedPageContainer container = new EmbeddedPageContainer { Dock = DockStyle.Fill };
                form.Controls.Add(container);
                Page select = new Page { Data = "selected items" };
                Page download = new Page();
                container.Pages.Add(select);
                container.Pages.Add(download);
                container.SetInitialData("versions");
                int finishShown = 0, runClicked = 0;
                container.ShowFinishPage += (s, e) => finishShown++;
                container.ClickButtonStartPritezaApp += (s, e) => runClicked++;
                form.Show();
                // The buttons are private controls, so they are found by name.
                Button next = (Button)container.Controls.Find("m_buttonNext", true).Single();
                Button run = (Button)container.Controls.Find("m_buttonRun", true).Single();
                Assert.Equal("Next >", next.Text);

                container.ActivateDefaultPage();
                Assert.Same(select, container.CurrentPage);
                Assert.Equal(new object[] { "versions" }, select.Received);
                // Next stays off until the page enables it.
                Assert.False(next.Enabled);

                select.Enable(true, false);
                Assert.True(next.Enabled);
                Assert.Same(select, container.CurrentPage);

                // With autoFinish the container moves on at once, hands the first page's GetData
                // to the next page's SetData, and activates that page.
                select.Enable(true, true);
                Assert.Same(download, container.CurrentPage);
                Assert.Equal(new object[] { "selected items" }, download.Received);
                Assert.Equal(1, download.Activations);
                Assert.False(next.Enabled);

                download.Enable(true, false);
                // Enabling Next on the last page raises ShowFinishPage, turns Next into Finish and
                // shows the run button.
                Assert.Equal(1, finishShown);
                Assert.Equal("Finish", next.Text);
                Assert.True(next.Visible && next.Enabled && run.Visible && run.Enabled);

                run.PerformClick();
                Assert.Equal(1, runClicked);
                next.PerformClick();
                // Clicking Finish leaves the hosting form no longer visible.
                Assert.False(form.Visible);
            }
        }
    }
}
