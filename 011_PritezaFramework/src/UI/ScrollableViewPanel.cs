/*
 * Lays a thin custom vertical scrollbar over the right edge of the panel and keeps it in step with
 * a PritezaTabPage added as a child. When such a page is added, its own scroll buttons are hidden
 * and its scroll events are routed here, and moving the bar pushes the position back through
 * SetScrollPosition. MainLayout runs on resize and on the page's scroll updates; it recomputes the
 * range from the page's visible children and shows the bar when the content is taller than the
 * panel.
 */
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI
{
    public class ScrollableViewPanel : ViewPanel
    {
        private PritezaTabPage tabPage;
        private readonly AdvancedScrollBar verticalScroll = new AdvancedScrollBar();

        protected AdvancedScrollBar MainScroll => verticalScroll;

        public ScrollableViewPanel()
        {
            verticalScroll.Name = "m_advancedScrollBar";
            verticalScroll.BringToFront();
            verticalScroll.Size = new System.Drawing.Size(DpiCompensateHelper.CompensateDpi(8), Height);
            verticalScroll.Location = new System.Drawing.Point(Width - DpiCompensateHelper.CompensateDpi(8), 0);
            verticalScroll.Visible = false;
            Controls.Add(verticalScroll);
            // Starting range; UpdateMaximum replaces it once a tab page is added.
            verticalScroll.Maximum = 1500;
            verticalScroll.Value = 0;
            SizeChanged += ViewPanel_SizeChanged;
            // Each PritezaTabPage added replaces the tracked one and gets these handlers attached.
            ControlAdded += (s, e) =>
            {
                if (e.Control is PritezaTabPage tabPage)
                {
                    this.tabPage = tabPage;
                    UpdateMaximum();
                    this.tabPage.ShowScrollButtons = false;
                    this.tabPage.OnScrollPositionChanged += OnTabPageScrollPositionChanged;
                    this.tabPage.OnUpdateScroll += OnTabPageUpdateScroll;
                }
            };
            verticalScroll.ScrollPositionChanged += SetScrollPosition;
        }

        /// <summary>
        /// Returns the first child that is not the scrollbar, or the first control when every child
        /// is a scrollbar.
        /// </summary>
        public override Control GetInnerView()
        {
            if (Controls.Count == 0)
            {
                return null;
            }

            foreach (Control control in Controls)
            {
                if (!(control is AdvancedScrollBar))
                {
                    return control;
                }
            }

            return Controls[0];
        }

        private void OnTabPageUpdateScroll(int v)
        {
            MainLayout();
            verticalScroll?.SetValue(v);
            verticalScroll?.Invalidate();
        }

        private void UpdateMaximum()
        {
            if (tabPage == null)
            {
                return;
            }

            // Takes the lowest bottom among visible children other than FakeButtonsPanel.
            // AutoScrollPosition.Y is negative when scrolled, so subtracting it adds back the
            // scrolled distance: a bottom of 900 at a scroll of -300 gives 1200.
            int val = 0;
            foreach (Control control in tabPage.Controls)
            {
                if (!(control is FakeButtonsPanel) && control.Visible && control.Bottom > val)
                {
                    val = control.Bottom;
                }
            }

            val += -tabPage.AutoScrollPosition.Y;
            verticalScroll.Maximum = val;
        }

        private void OnTabPageScrollPositionChanged(int value)
        {
            verticalScroll.SetValue(value);
            verticalScroll.Invalidate();
        }

        public void SetScrollPosition(int position)
        {
            tabPage?.SetScrollPosition(verticalScroll.GetValue());
        }

        private void ViewPanel_SizeChanged(object sender, System.EventArgs e)
        {
            MainLayout();
        }

        private void MainLayout()
        {
            if (tabPage != null)
            {
                UpdateMaximum();
                verticalScroll.Visible = Height < verticalScroll.Maximum;
                verticalScroll.BringToFront();
                verticalScroll.Size = new System.Drawing.Size(DpiCompensateHelper.CompensateDpi(8), Height);
                verticalScroll.Location = new System.Drawing.Point(Width - DpiCompensateHelper.CompensateDpi(8), 0);
                verticalScroll.Invalidate();
                UpdateMaximum();
                // When the bar is hidden, its value is reset to the top.
                if (!verticalScroll.Visible)
                {
                    verticalScroll.SetValue(0);
                    verticalScroll.Invalidate();
                }
            }
        }
    }
}
