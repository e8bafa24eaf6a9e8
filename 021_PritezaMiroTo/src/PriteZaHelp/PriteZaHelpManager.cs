/*
 * Picks the help page for the user's current place in the application and opens it through the
 * shell. A single instance, created lazily, reads the list of help-link entries from the all-users
 * help map file once in its constructor and keeps it for its lifetime. ShowHelp calls GetHelpLink,
 * which matches entries first against the welcome screen or the active form, then against the
 * current work mode, and otherwise falls back to a fixed address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Settings;
using Priteza.Framework.Diagnostics;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Priteza.Datamodel.Util;

using Priteza.Framework.Document;

namespace Priteza.MiroTo.PriteZaHelp
{
    public class PriteZaHelpManager
    {
        #region Singleton

        /// <summary>
        /// Created on first access of Instance. The map is read only in the constructor, so edits
        /// to the file after that are not seen.
        /// </summary>
        static PriteZaHelpManager sm_instance;

        public static PriteZaHelpManager Instance
        {
            get
            {
                if (sm_instance == null)
                    sm_instance = new PriteZaHelpManager();

                return sm_instance;
            }

        }

        #endregion

        #region Declaration Section

        private List<HelpViewObject> m_allHelpLinks;


        #endregion

        #region Constructor

        private PriteZaHelpManager()
        {
            // Deserialize List of help links.


            string path = AllUsersDataPaths.GetHelpLinksMapPath();
            try
            {

                XmlSerializer deserializer = new XmlSerializer(typeof(List<HelpViewObject>));
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (FileStream st = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read))
                using (XmlReader reader = XmlReader.Create(st, readerSettings))
                {
                    m_allHelpLinks = deserializer.Deserialize(reader) as List<HelpViewObject>;
                }
             
                


            }
            catch (System.Exception )
            {
            }
            
            // Any exception from opening or parsing the file was swallowed above, and a result
            // that is not a list also ends here. Either way the list becomes empty, so the lookups
            // never see null and fall through to the fixed address.
            if (m_allHelpLinks == null)
            {
                m_allHelpLinks = new List<HelpViewObject>();
            }

            

        }


        #endregion

        #region Public Methods

        public void ShowHelp()
        {
            string link = GetHelpLink();
            // Process.Start hands the string to the shell, so a web address opens in the default
            // browser.
            System.Diagnostics.Process.Start(link);
        }

        private string GetHelpLink()
        {
            Form form = Form.ActiveForm;
            bool isWelcomeScreanActive = false;
            MainPritezaForm mainForm = Get.EditionManager.CurrentEdtion?.MainForm as MainPritezaForm;

            if(mainForm != null && mainForm.IsWelcomeScreanControlIsVisible)
            {
                isWelcomeScreanActive = true;
            }
            

            if ((form != null) || isWelcomeScreanActive)
            {

                // Entries are tested in list order and the first one matching either rule wins, so
                // a form entry listed before the welcome-screen entry is returned even while the
                // welcome screen shows. Example: with an active form named "A" and entries
                // [{ActiveFormId "A"}], that entry's Link is returned.
                foreach (HelpViewObject hlp in this.m_allHelpLinks)
                {
                    if (isWelcomeScreanActive && hlp.ActiveFormId == "WelcomeScreen" && string.IsNullOrEmpty(hlp.ActiveFormViewId))
                    {
                        return hlp.Link;
                    }
                    if (form != null && hlp.ActiveFormId == form.Name)
                    {
                        return hlp.Link;
                        
                    }
                }

            }


            // Reached when nothing is active or no entry matched. The first entry whose WorkMode
            // equals the UI manager's current mode is used.
            foreach (HelpViewObject hlp in this.m_allHelpLinks)
            {
                if (hlp.WorkMode == Get.UIManager.WorkMode)
                {
                    return hlp.Link;
                }
            }
            

            return "https://faq.example/";
        }

        #endregion


    }
}
