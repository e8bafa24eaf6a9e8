using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.CommonInternet;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// A page that runs its Processor over the items handed to it and shows how far it got: the
    /// current item, its progress, the total progress and the outcome of each item. The user can
    /// skip the current item or all that remain. When the processor has finished, the page tells
    /// the container whether the next page may follow and whether it follows by itself.
    /// </summary>
    public abstract class ProcessingPage : EmbeddedPage
    {
        private List<LocalUpdateItem> m_items;
        private bool m_autoFinish;

        private Label m_labelProcess;
        private Label m_labelCurrentItem;
        private ProgressBar m_progressBarItem;
        private ProgressBar m_progressBarTotal;
        private ListBox m_listBoxResults;
        private Button m_buttonSkip;
        private Button m_buttonSkipAll;

        protected ProcessingPage()
        {
            InitializeComponent();

            m_buttonSkip.Text = IUResourceManager.Instance.GetString("Skip");
            m_buttonSkipAll.Text = IUResourceManager.Instance.GetString("SkipAll");
        }

        /// <summary>
        /// The processor that works through the items.
        /// </summary>
        protected abstract ItemProcessor Processor { get; }

        /// <summary>
        /// The items to process, usually received from the previous page through SetData.
        /// </summary>
        protected List<LocalUpdateItem> Items
        {
            get
            {
                return m_items;
            }
            set
            {
                m_items = value;
            }
        }

        /// <summary>
        /// When set, the container goes on to the next page by itself once all items are done.
        /// </summary>
        protected bool AutoFinish
        {
            get
            {
                return m_autoFinish;
            }
            set
            {
                m_autoFinish = value;
            }
        }

        /// <summary>
        /// Starts the processor over Items.
        /// </summary>
        protected void StartProcessing()
        {
            m_labelProcess.Text = GetProcessName();
            m_labelCurrentItem.Text = String.Empty;
            m_listBoxResults.Items.Clear();
            m_progressBarItem.Value = 0;
            m_progressBarTotal.Value = 0;
            m_buttonSkip.Enabled = true;
            m_buttonSkipAll.Enabled = true;

            ItemProcessor processor = Processor;
            processor.NextItemStarted -= OnProcessorNextItemStarted;
            processor.NextItemStarted += OnProcessorNextItemStarted;
            processor.ProgressChanged -= OnProcessorProgressChanged;
            processor.ProgressChanged += OnProcessorProgressChanged;
            processor.ProcessItemCompleted -= OnProcessorProcessItemCompleted;
            processor.ProcessItemCompleted += OnProcessorProcessItemCompleted;
            processor.ProcessTotalCompleted -= OnProcessorProcessTotalCompleted;
            processor.ProcessTotalCompleted += OnProcessorProcessTotalCompleted;

            processor.Start(Items);
        }

        #region processor's handlers

        protected virtual void OnProcessor_NextItemStarted(LocalUpdateItem item)
        {
            m_labelCurrentItem.Text = item.Name;
            m_progressBarItem.Value = 0;
        }

        protected virtual void OnProcessor_ProcessItemCompletedSuccessful(LocalUpdateItem item)
        {
            m_listBoxResults.Items.Add(item.Name + " - " + IUResourceManager.Instance.GetString("Complete"));
        }

        protected virtual void OnProcessor_ProcessItemError(LocalUpdateItem item)
        {
            m_listBoxResults.Items.Add(item.Name + " - " + IUResourceManager.Instance.GetString("Error"));
        }

        /// <summary>
        /// Whether the next page may follow once all items are done.
        /// </summary>
        protected virtual bool GetEnablingNextPage()
        {
            return true;
        }

        protected abstract string GetProcessName();

        protected abstract string GetProcessingFinishedMessage();

        private bool MustInvoke
        {
            get
            {
                return InvokeRequired && IsHandleCreated;
            }
        }

        private void OnProcessorNextItemStarted(object sender, LocalUpdateItem item, NextItemStartedEventArgs e)
        {
            if (MustInvoke)
            {
                Invoke(new NextItemStartedEventHandler(OnProcessorNextItemStarted), sender, item, e);
                return;
            }

            OnProcessor_NextItemStarted(item);
            m_labelCurrentItem.Text += " (" + e.Number + "/" + e.TotalCount + ")";
        }

        private void OnProcessorProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (MustInvoke)
            {
                BeginInvoke(new ProgressChangedEventHandler(OnProcessorProgressChanged), sender, e);
                return;
            }

            m_progressBarItem.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            m_progressBarTotal.Value = Processor.CalculateTotalProgressPercentage();
        }

        private void OnProcessorProcessItemCompleted(object sender, LocalUpdateItem item, AsyncCompletedEventArgs e)
        {
            if (MustInvoke)
            {
                Invoke(new ProcessItemCompletedEventHandler(OnProcessorProcessItemCompleted), sender, item, e);
                return;
            }

            if (e != null && e.Cancelled)
            {
                m_listBoxResults.Items.Add(item.Name + " - " + IUResourceManager.Instance.GetString("Canceled"));
            }
            else if (e != null && e.Error != null)
            {
                OnProcessor_ProcessItemError(item);
            }
            else
            {
                OnProcessor_ProcessItemCompletedSuccessful(item);
            }
            m_progressBarTotal.Value = Processor.CalculateTotalProgressPercentage();
        }

        private void OnProcessorProcessTotalCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (MustInvoke)
            {
                Invoke(new AsyncCompletedEventHandler(OnProcessorProcessTotalCompleted), sender, e);
                return;
            }

            m_labelProcess.Text = GetProcessingFinishedMessage();
            m_labelCurrentItem.Text = String.Empty;
            m_buttonSkip.Enabled = false;
            m_buttonSkipAll.Enabled = false;

            PerformEnableNextPageEvent(GetEnablingNextPage(), AutoFinish);
        }

        private void OnButtonSkip_Click(object sender, EventArgs e)
        {
            Processor.SkipCurrentItem();
        }

        private void OnButtonSkipAll_Click(object sender, EventArgs e)
        {
            Processor.Cancel();
        }

        #endregion

        private void InitializeComponent()
        {
            this.m_labelProcess = new System.Windows.Forms.Label();
            this.m_labelCurrentItem = new System.Windows.Forms.Label();
            this.m_progressBarItem = new System.Windows.Forms.ProgressBar();
            this.m_progressBarTotal = new System.Windows.Forms.ProgressBar();
            this.m_listBoxResults = new System.Windows.Forms.ListBox();
            this.m_buttonSkip = new System.Windows.Forms.Button();
            this.m_buttonSkipAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_labelProcess
            // 
            this.m_labelProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelProcess.Location = new System.Drawing.Point(8, 8);
            this.m_labelProcess.Name = "m_labelProcess";
            this.m_labelProcess.Size = new System.Drawing.Size(584, 20);
            this.m_labelProcess.TabIndex = 0;
            // 
            // m_labelCurrentItem
            // 
            this.m_labelCurrentItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelCurrentItem.Location = new System.Drawing.Point(8, 32);
            this.m_labelCurrentItem.Name = "m_labelCurrentItem";
            this.m_labelCurrentItem.Size = new System.Drawing.Size(584, 20);
            this.m_labelCurrentItem.TabIndex = 1;
            // 
            // m_progressBarItem
            // 
            this.m_progressBarItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBarItem.Location = new System.Drawing.Point(8, 56);
            this.m_progressBarItem.Name = "m_progressBarItem";
            this.m_progressBarItem.Size = new System.Drawing.Size(584, 20);
            this.m_progressBarItem.TabIndex = 2;
            // 
            // m_progressBarTotal
            // 
            this.m_progressBarTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBarTotal.Location = new System.Drawing.Point(8, 84);
            this.m_progressBarTotal.Name = "m_progressBarTotal";
            this.m_progressBarTotal.Size = new System.Drawing.Size(584, 20);
            this.m_progressBarTotal.TabIndex = 3;
            // 
            // m_listBoxResults
            // 
            this.m_listBoxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listBoxResults.IntegralHeight = false;
            this.m_listBoxResults.Location = new System.Drawing.Point(8, 112);
            this.m_listBoxResults.Name = "m_listBoxResults";
            this.m_listBoxResults.Size = new System.Drawing.Size(584, 196);
            this.m_listBoxResults.TabIndex = 4;
            // 
            // m_buttonSkip
            // 
            this.m_buttonSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSkip.Enabled = false;
            this.m_buttonSkip.Location = new System.Drawing.Point(404, 316);
            this.m_buttonSkip.Name = "m_buttonSkip";
            this.m_buttonSkip.Size = new System.Drawing.Size(90, 26);
            this.m_buttonSkip.TabIndex = 5;
            this.m_buttonSkip.Click += new System.EventHandler(this.OnButtonSkip_Click);
            // 
            // m_buttonSkipAll
            // 
            this.m_buttonSkipAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSkipAll.Enabled = false;
            this.m_buttonSkipAll.Location = new System.Drawing.Point(502, 316);
            this.m_buttonSkipAll.Name = "m_buttonSkipAll";
            this.m_buttonSkipAll.Size = new System.Drawing.Size(90, 26);
            this.m_buttonSkipAll.TabIndex = 6;
            this.m_buttonSkipAll.Click += new System.EventHandler(this.OnButtonSkipAll_Click);
            // 
            // ProcessingPage
            // 
            this.Controls.Add(this.m_labelProcess);
            this.Controls.Add(this.m_labelCurrentItem);
            this.Controls.Add(this.m_progressBarItem);
            this.Controls.Add(this.m_progressBarTotal);
            this.Controls.Add(this.m_listBoxResults);
            this.Controls.Add(this.m_buttonSkip);
            this.Controls.Add(this.m_buttonSkipAll);
            this.Name = "ProcessingPage";
            this.Size = new System.Drawing.Size(600, 350);
            this.ResumeLayout(false);
        }
    }
}
