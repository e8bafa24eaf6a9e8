/*
 * Hosts a sequence of wizard-style pages and shows one at a time above a bottom bar that holds a
 * Next/Finish button and a Run button. Callers fill Pages in display order, optionally call
 * SetInitialData, then call ActivateDefaultPage. Each page switch passes the outgoing page's
 * GetData result to the incoming page's SetData. Pages drive navigation by raising
 * EnableNextPageEvent: they can enable Next, auto-advance, or, on the last page, turn Next into
 * Finish and raise ShowFinishPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Priteza.CommonInternet;
using Priteza.ItemProcessor.Properties;
using Resources = Priteza.CommonInternet.IUResourceManager;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Container object of Embedded pages.
    /// </summary>
    public class EmbeddedPageContainer : UserControl
    {
        /// <summary>
        /// Raised with the Run button's own sender and arguments when that button is clicked.
        /// </summary>
        public System.EventHandler ClickButtonStartPritezaApp;
        /// <summary>
        /// Raised with a null EventArgs when the last page enables moving on.
        /// </summary>
        public EventHandler ShowFinishPage;

        /// <summary>
        /// List order is the navigation order that GetNextPage walks.
        /// </summary>
        private List<EmbeddedPage> m_pages = new List<EmbeddedPage>();
        /// <summary>
        /// Handed only to the first page, by ActivateDefaultPage.
        /// </summary>
        private object m_initialData;

        public EmbeddedPageContainer()
        {
            InitializeComponent();
            AutoScaleDimensions = new SizeF(6F, 13F);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Resource strings and icons are loaded only at run time, so the designer keeps the
            // texts set in InitializeComponent.
            if (!DesignMode)
            {
                m_buttonNext.Text = Resources.Instance.GetString("Next") + " >";
                m_buttonNext.Icon = Priteza.ItemProcessor.Properties.Resources.Next;

                m_buttonRun.Text = Resources.Instance.GetString("Start_PritezaPremium");
                m_buttonRun.Icon = Priteza.ItemProcessor.Properties.Resources.AnimationPlay;
            }
        }

        public List<EmbeddedPage> Pages
        {
            get
            {
                return m_pages;
            }
        }

        public void SetInitialData(object data)
        {
            m_initialData = data;
        }

        EmbeddedPage m_currentPage;

        public EmbeddedPage CurrentPage
        {
            get
            {
                return m_currentPage;
            }
            // Detaching the old page's handler first stops a page that is no longer shown from
            // toggling the Next button. The FindForm result is dereferenced, so the container must
            // already sit on a form when a non-null page is assigned.
            set
            {
                object lastPageData = null;

                if (m_currentPage != null)
                {
                    lastPageData = m_currentPage.GetData();
                    m_currentPage.EnableNextPageEvent -= new EnableNextPageHandler(OnCurrentPage_EnableNextPageEvent);
                    m_panelContainer.Controls.Remove(m_currentPage);
                }

                m_currentPage = value;
                if (m_currentPage != null)
                {
                    // Next is disabled before subscribing, so each new page must re-enable it
                    // through its own event.
                    EnableNextPage(false);
                    m_currentPage.EnableNextPageEvent += new EnableNextPageHandler(OnCurrentPage_EnableNextPageEvent);
                    m_panelContainer.Controls.Add(m_currentPage);
                    m_currentPage.Visible = true;
                    m_currentPage.Dock = DockStyle.Fill;
                    m_currentPage.BringToFront();

                    // A null from the previous page's GetData, or having no previous page, leaves
                    // the new page's data untouched.
                    if (lastPageData != null)
                    {
                        m_currentPage.SetData(lastPageData);
                    }

                    FindForm().Refresh();
                    m_currentPage.Refresh();
                    m_currentPage.Activate();
                }
            }
        }

        /// <summary>
        /// On the last page, enabling turns Next into Finish and shows both buttons. Otherwise,
        /// autoFinish jumps straight to the following page. If the last page reports autoFinish
        /// while disabling, GetNextPage returns null and the current page is cleared.
        /// </summary>
        void OnCurrentPage_EnableNextPageEvent(bool enable, bool autoFinish)
        {
            EnableNextPage(enable);

            if (enable && (GetNextPage() == null))
            {
                // Заменяем текст
                m_buttonNext.Text = Resources.Instance.GetString("Finish");
                m_buttonNext.Icon = Priteza.ItemProcessor.Properties.Resources.Finish;
                m_buttonNext.Visible = true;
                m_buttonNext.Enabled = true;

                m_buttonRun.Visible = true;
                m_buttonRun.Enabled = true;
                m_buttonRun.Text = Resources.Instance.GetString("Start_PritezaPremium");
                m_buttonRun.Icon = Priteza.ItemProcessor.Properties.Resources.AnimationPlay;

                if (ShowFinishPage != null)
                {
                    ShowFinishPage(this, null);
                }
            }
            else
            {
                // Reached when enable is false, or when the page is not last.
                if (autoFinish)
                {
                    CurrentPage = GetNextPage();
                }
            }
        }

        delegate void EnableNextPageDelegate(bool enable);

        /// <summary>
        /// Called from a worker thread, it re-enters itself on the UI thread through a blocking
        /// Invoke, because only that thread may touch the button.
        /// </summary>
        private void EnableNextPage(bool enable)
        {
            if (InvokeRequired)
            {
                EnableNextPageDelegate method = new EnableNextPageDelegate(EnableNextPage);
                Invoke(method, new object[] { enable });
            }
            else
            {
                m_buttonNext.Enabled = enable;
            }
        }

        /// <summary>
        /// Does nothing once a page is shown or when Pages is empty. The setter finds no previous
        /// page, so m_initialData is the only data the first page receives.
        /// </summary>
        public void ActivateDefaultPage()
        {
            if ((CurrentPage == null) && (Pages.Count > 0))
            {
                CurrentPage = Pages[0];
                CurrentPage.SetData(m_initialData);
            }
        }


        /// <summary>
        /// For example, with 3 pages and the current one at index 2, index becomes 3, which is not
        /// below Count, so the result is null. A current page missing from Pages gives IndexOf -1,
        /// which leads to Pages[0].
        /// </summary>
        private EmbeddedPage GetNextPage()
        {
            if (CurrentPage == null)
            {
                return null;
            }
            int index = Pages.IndexOf(CurrentPage);
            index++;
            if (index >= Pages.Count)
            {
                return null;
            }
            return Pages[index];
        }

        /// <summary>
        /// With no next page the button acts as Finish and closes the hosting form.
        /// </summary>
        private void OnButtonNext_Click(object sender, EventArgs e)
        {
            EmbeddedPage nextPage = GetNextPage();
            if (nextPage == null)
            {
                FindForm().Close();
            }
            else
            {
                CurrentPage = nextPage;
            }
        }

        private void OnButtonRun_Click(object sender, EventArgs e)
        {
            if (ClickButtonStartPritezaApp != null)
            {
                ClickButtonStartPritezaApp(sender, e);
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private AdvancedButton m_buttonNext;
        private System.Windows.Forms.Panel m_panelContainer;
        private System.Windows.Forms.Panel m_panelBottom;
        private AdvancedButton m_buttonRun;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons start disabled and Next starts hidden. Only the finish branch of
        /// OnCurrentPage_EnableNextPageEvent makes Next visible, so earlier pages move forward
        /// through autoFinish. The fill panel is added before the bottom-docked panel, so the
        /// bottom bar is docked first and the page area takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmbeddedPageContainer));
            this.m_panelContainer = new System.Windows.Forms.Panel();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonRun = new AdvancedButton();
            this.m_buttonNext = new AdvancedButton();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContainer
            // 
            this.m_panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelContainer.Location = new System.Drawing.Point(0, 0);
            this.m_panelContainer.Name = "m_panelContainer";
            this.m_panelContainer.Size = new System.Drawing.Size(600, 355);
            this.m_panelContainer.TabIndex = 1;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonRun);
            this.m_panelBottom.Controls.Add(this.m_buttonNext);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 355);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(600, 84);
            this.m_panelBottom.TabIndex = 2;
            // 
            // m_buttonRun
            // 
            this.m_buttonRun.AdvancedMode = false;
            this.m_buttonRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRun.AutoCheck = false;
            this.m_buttonRun.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRun.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRun.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonRun.BorderStyleRight = BorderStyles.Border;
            this.m_buttonRun.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRun.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRun.Description = "";
            this.m_buttonRun.DisabledIcon = null;
            this.m_buttonRun.Enabled = false;
            this.m_buttonRun.ForeColor = System.Drawing.Color.Black;
            this.m_buttonRun.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRun.Icon = null;
            this.m_buttonRun.IconMouseDown = null;
            this.m_buttonRun.IconMouseOver = null;
            this.m_buttonRun.Location = new System.Drawing.Point(499, 3);
            this.m_buttonRun.Name = "m_buttonRun";
            this.m_buttonRun.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRun.Size = new System.Drawing.Size(98, 78);
            this.m_buttonRun.TabIndex = 1;
            this.m_buttonRun.Text = "Run PriteZa";
            this.m_buttonRun.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRun.TextOffset = 0;
            this.m_buttonRun.UseVisualStyleBackColor = false;
            this.m_buttonRun.Click += new System.EventHandler(this.OnButtonRun_Click);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.AdvancedMode = false;
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.AutoCheck = false;
            this.m_buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNext.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNext.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonNext.BorderStyleRight = BorderStyles.Border;
            this.m_buttonNext.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNext.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNext.Description = "";
            this.m_buttonNext.DisabledIcon = null;
            this.m_buttonNext.Enabled = false;
            this.m_buttonNext.ForeColor = System.Drawing.Color.Black;
            this.m_buttonNext.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNext.Icon = ((System.Drawing.Icon)(resources.GetObject("m_buttonNext.Icon")));
            this.m_buttonNext.IconMouseDown = null;
            this.m_buttonNext.IconMouseOver = null;
            this.m_buttonNext.Location = new System.Drawing.Point(400, 3);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNext.Size = new System.Drawing.Size(98, 78);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Next ";
            this.m_buttonNext.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonNext.TextOffset = 0;
            this.m_buttonNext.UseVisualStyleBackColor = false;
            this.m_buttonNext.Visible = false;
            this.m_buttonNext.Click += new System.EventHandler(this.OnButtonNext_Click);
            // 
            // EmbeddedPageContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_panelContainer);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "EmbeddedPageContainer";
            this.Size = new System.Drawing.Size(600, 439);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
