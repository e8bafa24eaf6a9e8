/*
 * Wizard page that downloads the items handed to it, using a Downloader, and starts as soon as it
 * is shown. It reports the start and end of each item to the update server. Any item error turns
 * off automatic finishing, so the page stays open with the result.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Priteza.ItemProcessor;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.CommonInternet;

namespace Priteza.InternetUpdate
{
    public class DownloadingPage : ProcessingPage
    {
        #region members
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One Downloader per page, returned to the base page as its processor.
        /// </summary>
        private Downloader m_downloader = new Downloader();
        #endregion
        #region constructor

        public DownloadingPage()
        {
            InitializeComponent();

            // Set once here and cleared by the first item error.
            this.AutoFinish = true;
        }
        #endregion
        #region page's members

        protected override ItemProcessor.ItemProcessor Processor
        {
            get
            {
                return m_downloader;
            }
        }
        #endregion
        #region activate

        protected override void OnActivate()
        {
            base.OnActivate();

            // Processing starts on every activation, using whatever Items were last set through
            // SetData.
            this.StartProcessing();
        }
        #endregion
        #region public methods
        //------------------------------------------------------------------------
        public override void SetData(Object data)
        {
            // The as cast leaves Items null when data is not a List<LocalUpdateItem>.
            Items = data as List<LocalUpdateItem>;
        }
        #endregion // public methods

        #region processor's handlers
        protected override void OnProcessor_ProcessItemCompletedSuccessful(LocalUpdateItem item)
        {
            base.OnProcessor_ProcessItemCompletedSuccessful(item);
            // ItemManagerEx catches and logs reporting failures itself, so they never interrupt
            // the download sequence.
            ItemManagerEx.ReportToServer_EndItemDownload(item);
        }
        protected override void OnProcessor_ProcessItemError(LocalUpdateItem item)
        {
            base.OnProcessor_ProcessItemError(item);

            AutoFinish = false;
        }
        protected override void OnProcessor_NextItemStarted(LocalUpdateItem item)
        {
            base.OnProcessor_NextItemStarted(item);
            // Reported once for each item as it starts; it pairs with the end report sent on
            // success.
            ItemManagerEx.ReportToServer_BeginItemDownload(item);
        }
        #endregion
        #region gets the next page enabling flag
        /// <summary>
        /// used to update buttons' state
        /// </summary>
        protected override bool GetEnablingNextPage()
        {
            // Enabled as long as ItemManager finds at least one stored local item.
            return ItemManager.LoadLocalItems().Count > 0;
        }
        protected override string GetProcessName()
        {
            return IUResourceManager.Instance.GetString("Downloading");
        }
        protected override string GetProcessingFinishedMessage()
        {
            return IUResourceManager.Instance.GetString("DownloadingFinished");
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DownloadingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DownloadingPage";
            this.Size = new System.Drawing.Size(750, 350);
            this.ResumeLayout(false);
        }
    }
}
