/*
 * Stacks Expander controls vertically inside an auto-scrolling panel, each stretched to the
 * panel's client width and separated by BetweenExpandersInterval. Changes to the Expanders
 * collection add or remove panel children and hook each expander's SizeChanged. Size, collection
 * and interval changes all run UpdateLayout. A custom scroll bar overlays the right edge and is
 * shown only when the stacked content is at least as tall as the control. Its position drives the
 * panel's scroll offset, and mouse-wheel scrolling of the panel is copied back into it.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public partial class ExpanderList : UserControl
    {
        public int BetweenExpandersInterval
        {
            get => m_betweenExpandersInterval;

            set
            {
                m_betweenExpandersInterval = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// Items added or removed through this collection reach the panel via the CollectionChanged
        /// handler.
        /// </summary>
        public Collection<Expander> Expanders => m_expanders;

        public ExpanderList()
        {
            InitializeComponent();

            m_expanders.CollectionChanged += m_expanders_CollectionChanged;
            // Relayout on client-size changes keeps every expander as wide as the panel's client
            // area.
            m_panelLayout.ClientSizeChanged += m_panelLayout_ClientSizeChanged;
            SizeChanged += ExpanderList_SizeChanged;
            m_panelLayout.MouseWheel += m_panelLayout_MouseWheel;
        }

        public void BeginEdit()
        {
            m_updating = true;
        }

        public void EndEdit()
        {
            m_updating = false;
            UpdateLayout();
        }

        private void m_panelLayout_ClientSizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        private void m_expanders_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // AddExpander and RemoveExpander each relayout as well, so one change can run
            // UpdateLayout several times; wrap bulk edits in BeginEdit/EndEdit.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (Expander x in e.NewItems)
                        AddExpander(x);
                    UpdateLayout();
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (Expander x in e.OldItems)
                        RemoveExpander(x);
                    UpdateLayout();
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    foreach (Expander x in e.NewItems)
                        AddExpander(x);

                    foreach (Expander x in e.OldItems)
                        RemoveExpander(x);
                    UpdateLayout();
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Reset clears every panel child at once rather than going through
                    // RemoveExpander.
                    m_panelLayout.Controls.Clear();
                    UpdateLayout();
                    break;
            }
        }

        private void RemoveExpander(Expander x)
        {
            x.SizeChanged -= Expander_SizeChanged;
            m_panelLayout.Controls.Remove(x);
            UpdateLayout();
        }

        private void AddExpander(Expander x)
        {
            m_panelLayout.Controls.Add(x);
            // The width is set before subscribing, so this first resize does not trigger a
            // relayout through Expander_SizeChanged.
            x.Width = m_panelLayout.ClientSize.Width;
            x.SizeChanged += Expander_SizeChanged;
            UpdateLayout();
        }

        private void Expander_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            if (m_updating)
                return;

            int top = 0;

            if (Expanders.Count > 0)
            {
                // Stacking starts from the panel's scroll offset; resetting it to 0 would jump the
                // view back to the top.
                top = -m_panelLayout.VerticalScroll.Value;
            }

            // Example: a scroll offset of 100, heights 50 and 80 and an interval of 10 place the
            // expanders at Y -100 and -40, leaving top at 50.
            foreach (Expander expander in Expanders)
            {
                expander.Location = new Point(0, top);
                expander.Width = m_panelLayout.ClientSize.Width;
                top += expander.Height + BetweenExpandersInterval;
            }

            ShowOrHideScrollBar();
        }

        public int GetExpandersHeight()
        {
            var height = 0;
            foreach (var item in Expanders)
            {
                if ((item.Location.Y + item.Height) > height)
                {
                    height = item.Location.Y + item.Height;
                }
            }

            // Locations are relative to the scrolled view, so adding the scroll offset turns the
            // lowest bottom edge back into the full content height. In the example above, bottom
            // 40 plus 100 gives 140. With no expanders, the result is just the scroll offset.
            return height + m_panelLayout.VerticalScroll.Value;
        }

        private void ExpanderList_SizeChanged(object sender, EventArgs e)
        {
            // The bar is placed over the panel's right edge using the system scroll-bar width and
            // brought to the front so it covers the panel.
            m_advancedScrollBar.Location = new Point(this.Width - SystemInformation.VerticalScrollBarWidth, 0);
            m_advancedScrollBar.Size = new Size(SystemInformation.VerticalScrollBarWidth, this.Height);
            m_advancedScrollBar.BringToFront();
            ShowOrHideScrollBar();
        }

        public void SetScrollPosition(int position)
        {
            try
            {
                m_scrolling = true;

                // The position is read from the bar; values beyond the panel's
                // VerticalScroll.Maximum are dropped without scrolling.
                var pos = m_advancedScrollBar.GetValue();
                if (pos > m_panelLayout.VerticalScroll.Maximum)
                    return;

                m_panelLayout.VerticalScroll.Value = pos;

            }
            finally
            {
                // The flag is reset on every exit, including the early return, so
                // m_panelLayout_MouseWheel is not blocked afterwards.
                m_scrolling = false;
            }
        }

        private void m_panelLayout_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_scrolling)
                return;

            // After the wheel scrolls the panel, its offset is copied into the bar and the bar is
            // repainted to show it.
            m_advancedScrollBar.SetValue(m_panelLayout.VerticalScroll.Value);
            m_advancedScrollBar.Invalidate();
        }

        private void ShowOrHideScrollBar()
        {
            var height = GetExpandersHeight();

            // Example: with a control height of 200, content of 180 hides the bar; content of 500
            // shows it with Maximum 500 and the current scroll offset as its value.
            if (height < this.Height)
            {
                if (m_advancedScrollBar.Visible)
                    m_advancedScrollBar.Visible = false;

                return;
            }

            if (!m_advancedScrollBar.Visible)
                m_advancedScrollBar.Visible = true;

            m_advancedScrollBar.BringToFront();

            m_advancedScrollBar.Maximum = height;

            m_advancedScrollBar.SetValue(m_panelLayout.VerticalScroll.Value);
        }
    }
}
