/*
 * Update wizard form hosting three pages, in order: selecting, downloading and finishing. Callers
 * configure it before it loads, setting ignore types, names or IDs to offer, or download mode with
 * a ready item list. OnLoad copies those settings to the pages. The first paint then initializes
 * the framework, hides the loading label and activates the default page. A static credential kept
 * here is read by the Downloader for every download.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Priteza.ItemProcessor;
using Priteza.Framework.Diagnostics;
using System.Net;
using System.IO;
using Priteza.CommonInternet;
using Priteza.Framework.Util;
using ErrorManager = Priteza.Framework.Diagnostics.ErrorManager;

namespace Priteza.InternetUpdate
{    
    /// <summary>
    /// Show dialog to update PriteZa
    /// </summary>
    public partial class InternetUpdateDialog : Form
    {
        #region constructor

        public InternetUpdateDialog()
        {            
            InitializeComponent();

			// The order of these pages is the order of the wizard.
			m_embeddedPageContainer.Pages.Add(m_selectingPage);
            m_embeddedPageContainer.Pages.Add(m_downloadingPage);            
			m_embeddedPageContainer.Pages.Add(m_finishPage);
        }
        #endregion
        #region form's overrides/handlers
        protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
            if (this.DesignMode == true)
            {
                return;
            }

            // Copied once at load, so changes to IgnoreTypes after the form has loaded do not
            // reach the selecting page.
            m_selectingPage.IgnoreTypes.Clear();
            m_selectingPage.IgnoreTypes.AddRange(this.IgnoreTypes);

            this.Text = "PriteZa " + IUResourceManager.Instance.GetString("InternetUpdate");

            m_labelLoading.Text = IUResourceManager.Instance.GetString("Loading") + " ...";
            // Download mode skips selection and starts on the downloading page with the items
            // given to SetDownloadMode.
            if (this.DownloadMode == true)
            {
                m_embeddedPageContainer.CurrentPage = m_downloadingPage;
            }
            
		}

        /// <summary>
        /// Runs once, on first paint. If the framework fails to start, the dialog closes. If items
        /// from an earlier session are still stored, the user can install them directly: answering
        /// Yes jumps to the finish page.
        /// </summary>
        protected void Init()
        {
			if ( !InitializeFramework() )
			{
				Close();
				return;
			}

			// Downloader writes into this path and its leftover sweep walks it, so the path is set
			// before any item is loaded or downloaded.
			Priteza.ItemProcessor.LocalUpdateItem.StoragePath = Priteza.Framework.Get.PritezaSettings.InternetUpdatesPath;

            if (Priteza.ItemProcessor.ItemManager.LoadLocalItems().Count > 0)
            {
                if (MessageBox.Show(IUResourceManager.Instance.GetString("NotInstalledItemsFound"),
                    "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    m_embeddedPageContainer.CurrentPage = m_finishPage;
                }
            }
        }
        /// <summary>
        /// Starts the framework in a reduced mode with several subsystems switched off. If the
        /// settings folder cannot be created, the error is reported and the application startup
        /// folder is used instead. settings.xml is then read from whichever folder was chosen.
        /// </summary>
        private static bool InitializeFramework()
        {
            using (new WaitCursor())
            {
                Priteza.Framework.Get.Framework.InitConfiguration.CreateDefaults = false;
                Priteza.Framework.Get.Framework.InitConfiguration.Skin_Init = false;
                Priteza.Framework.Get.Framework.InitConfiguration.DB_ParquetAdapter_Init = false;
                Priteza.Framework.Get.Framework.InitConfiguration.DB_EdgesAdapter_Init = false;
                Priteza.Framework.Get.Framework.InitConfiguration.AutoRecovery_Init = false;
                Priteza.Framework.Get.Framework.InitConfiguration.SnapMode_Init = false;

                String settingsFolder = Priteza.Framework.Framework.Instance.GetSettingsFolder();// remember value to know it it's default path

                try
                {
                    if (!Directory.Exists(settingsFolder))
                        Directory.CreateDirectory(settingsFolder);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("Error creating UserData directory", ex);
                    settingsFolder = Application.StartupPath;
                }

                string settingsFileName = Path.Combine(settingsFolder, "settings.xml");
				return Priteza.Framework.Framework.Instance.InitializeFramework(settingsFileName);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Init waits for the first paint so the form and its loading label are already on
            // screen while the framework starts. The flag stops it from running again.
            if (m_firsPaint && !this.DesignMode)
            {
                m_firsPaint = false;
                Init();

                m_labelLoading.Visible = false;
                m_embeddedPageContainer.ActivateDefaultPage();
            }
            base.OnPaint(e);
        }
        #endregion

        #region HTTPS credential
        /// <summary>
        /// Shared by all dialogs and read by Downloader each time it sets up a WebClient. Null
        /// means default Windows credentials.
        /// </summary>
        static NetworkCredential s_credential;

        public static void CreateNetworkCredential(string userName, string password)
        {
            s_credential = new NetworkCredential(userName, password);
        }

        internal static NetworkCredential Credential
        {
            get { return s_credential; }
            set { s_credential = value; }
        }
        #endregion

        #region public members

        /// <summary>
        /// Read in OnLoad, so it must be set before the form is shown; SetDownloadMode sets it.
        /// </summary>
        public bool DownloadMode = false;

        private FinishPage m_finishPage = new FinishPage();
        private bool m_firsPaint = true;

        private List<Priteza.CommonInternet.TransferData.VersionType> m_ignoreTypes = new List<Priteza.CommonInternet.TransferData.VersionType>();
        public List<Priteza.CommonInternet.TransferData.VersionType> IgnoreTypes
        {
            get { return m_ignoreTypes; }
        }

        #endregion

        #region SeleectingPage common members
        /// <summary>
        /// page to select updates pages
        /// </summary>
        SelectingPage m_selectingPage = new SelectingPage();
        /// <summary>
        /// Set items' names for filtering 
        /// </summary>
        /// <param name="updates">Item names</param>
        public void SetUpdateNamesToSelect(List<string> updates)
        {
            m_selectingPage.PromptUpdateItemNames.Clear();
            m_selectingPage.PromptUpdateItemNames.AddRange(updates);
        }
        
        /// <summary>
        /// Set items' IDs for filtering 
        /// </summary>
        /// <param name="updateIDs">Item IDs</param>
        public void SetUpdateIDsToSelect(List<long> updateIDs)
        {
            m_selectingPage.PromptUpdateItemIDs.Clear();
            m_selectingPage.PromptUpdateItemIDs.AddRange(updateIDs);
        }
        public void SetDownloadMode(List<LocalUpdateItem> localUpdateItem)
        {
            // Setting the flag and handing the items to the downloading page together make the
            // dialog open directly on that page.
            this.DownloadMode = true;
            m_downloadingPage.SetData(localUpdateItem);
        }
        #endregion

        #region downloading common members
        /// <summary>
        /// page to downloading
        /// </summary>
        DownloadingPage m_downloadingPage = new DownloadingPage();

        #endregion
    }
}
