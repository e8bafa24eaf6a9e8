/*
 * Hosts an embedded web browser that signs the user in to the publishing site and lets pages hand
 * projects and 3D objects back to the desktop application. Public Show* methods build sign-in
 * URLs, authenticated or anonymous, that carry a redirect target, and navigate to them. After each
 * page loads, DocumentCompleted finds known element ids and wires them to handlers. Those handlers
 * download projects, planner projects or group objects and then open, import or place them.
 * Selection ids, element references and IsLogged are shared state that each page load resets or
 * rebinds, and page script can also reach DownloadAndOpenProject through ScriptInterface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;
using Priteza.Framework.Coding;
using Priteza.Framework.UI;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Util.Web.WebBrowser;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class Priteza360WebBrowser : UserControl
    {
        #region private fields

        /// <summary>
        /// Caches the long hardware id for this control; GetHardwareID fills it on first use.
        /// </summary>
        private string m_sHardwareID = null;

        /// <summary>
        /// ComVisible lets the browser expose this object to page script through
        /// ObjectForScripting, so script can call DownloadProject on window.external.
        /// </summary>
        [ComVisible(true)]
        public class ScriptInterface
        {
            /// <summary>
            /// The owning control; script calls are forwarded to it, so this object lives only as
            /// long as the page keeps it as its scripting object.
            /// </summary>
            Priteza360WebBrowser m_webBrowser;
            public ScriptInterface(Priteza360WebBrowser m_webBrowser)
            {
                this.m_webBrowser = m_webBrowser;
            }

            /// <summary>
            /// Entry point for page script, which passes the project id or link straight through to
            /// DownloadAndOpenProject, so the host form closes and the project is downloaded and
            /// opened.
            /// </summary>
            public void DownloadProject(string id)
            {
                m_webBrowser.DownloadAndOpenProject(id);
            }
        }


        #endregion //private fields

        /// <summary>
        /// When false, downloaded projects and objects are fetched and announced through events,
        /// but the control does not open or place them itself.
        /// </summary>
        bool m_allowOpenSharedElements = true;
        public bool AllowOpenSharedElements
        {
            set { m_allowOpenSharedElements = value; }
            get { return m_allowOpenSharedElements; }
        }

        /// <summary>
        /// Elements whose id contains "Object3D_ID" on the current page; kept so their DoubleClick
        /// handlers can be detached before the next page is scanned.
        /// </summary>
        List<HtmlElement> Object3DIdList = new List<HtmlElement>();

        #region constructors

        /// <summary>
        /// Builds the designer controls, chains browser progress to the public ProgressChanged
        /// event, subscribes to the sign-out notification and applies the current skin icons.
        /// </summary>
        public Priteza360WebBrowser()
        {
            InitializeComponent();

            // A second ProgressChanged handler next to the one the designer adds, so the local
            // progress bar and outside listeners both see every update.
            m_webBrowser.ProgressChanged +=
                   new WebBrowserProgressChangedEventHandler(RaiseProgressChanged);

            // Defaults to filling customer fields into registration forms; see
            // InitializeMainWindowParameters.
            AllowFillBasicCustomerInfo = true;

            {
                // A sign-out raised anywhere in the application clears IsLogged, so the next
                // ShowMyAlbumPage or Show3DObjects goes through the sign-in URL again.
                Priteza360Helper.SingOutUser += new EventHandler(Priteza360Helper_SingOutUser);
            }

            InitializeSkins();
        }

        /// <summary>
        /// Read by InitializeMainWindowParameters to decide whether personal customer fields are
        /// written into the page form.
        /// </summary>
        public bool AllowFillBasicCustomerInfo { get; set; }

        /// <summary>
        /// Raised with the downloaded project file name once DownloadAndOpenProject has a project
        /// record, before any decision to open it.
        /// </summary>
        public event EventHandler<string> ProjectDownloaded;
        /// <summary>
        /// Raised by DownloadVeltaZaObject with every loaded group object, whether or not it is
        /// later placed.
        /// </summary>
        public event EventHandler<GroupObject> PritezaObject3dLoaded;

        #endregion //constructors

        #region private methods

        /// <summary>
        /// Applies icons now and again on every skin theme change.
        /// </summary>
        private void InitializeSkins()
        {
            SetActiveSkin();
            SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            SetActiveSkin();
        }

        /// <summary>
        /// Toolbar icons are loaded at 16 pixels by skin resource id; OK and Cancel use the skin's
        /// shared icons.
        /// </summary>
        void SetActiveSkin()
        {
            m_buttonBack.Icon = SkinManager.GetIconById("\\Menu\\b_back.ico", 16);
            m_buttonForward.Icon = SkinManager.GetIconById("\\Menu\\b_forward.ico", 16);
            m_buttonHome.Icon = SkinManager.GetIconById("\\Menu\\b_home.ico", 16);
            m_buttonRefresh.Icon = SkinManager.GetIconById("\\Menu\\b_refresh.ico", 16);
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Public relay of the browser's progress events; RaiseProgressChanged forwards them only
        /// when someone has subscribed.
        /// </summary>
        public event WebBrowserProgressChangedEventHandler ProgressChanged;
        private void RaiseProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(sender, e);
            }
        }


        /// <summary>
        /// Host name used for every sign-in and download URL built in this class.
        /// </summary>
        private string PritezaPublishingHost
        {
            get { return PritezaSettings.PritezaPublishingHost; }
        }

        /// <summary>
        /// Path used by ShowMainPage to tell whether the browser is on the customer projects page.
        /// </summary>
        private string company_projects_url
        {
            get { return PritezaSettings.PritezaCompanyProjectsUrl; }
        }

        /// <summary>
        /// Computes the id once and reuses it; if the helper returns null or empty, the next call
        /// tries again.
        /// </summary>
        private string GetHardwareID()
        {
            if (string.IsNullOrEmpty(m_sHardwareID))
            {
                m_sHardwareID = StringCoderHelper.GetLongHardwareID();
            }
            return m_sHardwareID;
        }

        /// <summary>
        /// Tracks whether this control has sent a sign-in request; page-level sign-out and the
        /// global sign-out event set it back to false.
        /// </summary>
        public bool IsLogged { get; set; }
        void Priteza360Helper_SingOutUser(object sender, EventArgs e)
        {
            IsLogged = false;
        }

        /// <summary>
        /// Skips navigation when already signed in, the account helper agrees and a page is loaded,
        /// so reopening the view keeps the current album page instead of reloading it.
        /// </summary>
        public void ShowMyAlbumPage()
        {
            if(
                IsLogged &&
                Priteza360Helper.PriteZa360AccountIsLoggedIn() &&
                !string.IsNullOrEmpty(m_webBrowser.DocumentText)
                )
            {
                return;
            }
            LoginOnSite("MyAlbum");
        }

        /// <summary>
        /// Sends the user to the same "MyAlbum" redirect target as ShowMyAlbumPage.
        /// </summary>
        public void ShowSpecificAlbumPage(int albumId)
        {
            LoginOnSite("MyAlbum");
        }


        public void ShowOnlineProjectsPage()
        {
            LoginOnSite("OnlineProjects");
        }

        public void ShowCustomerProjectsPage()
        {
            LoginToCustomerProjectsPage();
        }

        /// <summary>
        /// The redirect target is the item id appended to a fixed prefix, for example item 57 gives
        /// "Viewer_57".
        /// </summary>
        public void ShowOnlineItemViewer(int itemID)
        {
            LoginOnSite("Viewer_" + itemID);
        }

        public void ShowOnlineItemSettings(int itemID)
        {
            LoginOnSite("Settings_" + itemID);
        }

        /// <summary>
        /// Signs in to the customer projects page, with account credentials when the account is
        /// signed in and anonymously otherwise, without clearing the current page first.
        /// </summary>
        public void LoginToCustomerProjectsPage()
        {
            // A custom proxy is attached only when none, or the no-proxy value, is set, so a proxy
            // set earlier is kept across calls.
            if (PritezaSettings.UseCustomProxy)
            {
                if (m_webBrowser.Proxy == null ||
                    m_webBrowser.Proxy.Equals(InternetProxy.NoProxy) )
                {
                    // Proxy setup failures are reported and navigation still continues with
                    // whatever proxy the browser already had.
                    try
                    {
                        InternetProxy proxy = new InternetProxy();
                        proxy.Address = PritezaSettings.ProxyHost + ":" + PritezaSettings.ProxyPort;
                        proxy.UserName = PritezaSettings.ProxyUserName;
                        proxy.Password = PritezaSettings.ProxyPassword;
                        m_webBrowser.Proxy = proxy;
                    }
                    catch (Exception excp)
                    {
                        ErrorManager.Report("Priteza360WebBrowser::Priteza360WebBrowser()", excp);
                    }
                }
            }

            // The stored account password is hidden and encrypted before going into the query
            // string; user name and access key are URL-escaped, with null turned into an empty
            // value.
            if (Priteza360Helper.PriteZa360AccountIsLoggedIn())
            {
                string accessKey = StringCoderHelper.EncryptToString(
                    StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));

                // Language, customer id, hardware id, version, build name and skin URL travel as
                // extra query parameters so the site can tailor the page.
                string httpRequest =
                    @"https://" + PritezaPublishingHost +
                     @"/Account/LoginEmbeddedCustomerBrowser?username=" + Uri.EscapeDataString(PritezaSettings.GetPriteza360AccountName() ?? string.Empty) +
                     @"&password=" + Uri.EscapeDataString(accessKey ?? string.Empty) +
                     @"&language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                     @"&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID +
                     @"&hardwareId=" + GetHardwareID() +
                     @"&appVersion=" + ProductVersionInfo.ProductVersion +
                     @"&buildName=" + ProductVersionInfo.GetBuildName() +
                     @"&theme=" + PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                m_webBrowser.Goto(httpRequest);
                // Set as soon as the navigation starts, not when the site confirms the sign-in.
                IsLogged = true;
            }
            else
            {
                //try anonymous login
                string anonHttpRequest =
                    @"https://" + PritezaPublishingHost +
                     @"/Account/LoginAnonymousCustomerBrowser" +
                     @"?language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                     @"&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID +
                     @"&appVersion=" + ProductVersionInfo.ProductVersion +
                     @"&theme=" + PritezaSettings.CurrentUserSettings.CurrentSkin.URL;

                // The anonymous request carries no credentials or hardware id and leaves IsLogged
                // unchanged.
                m_webBrowser.Goto(anonHttpRequest);
            }
        }

        /// <summary>
        /// Public overload that takes the stored account name and password from settings.
        /// </summary>
        public void LoginOnSite(string redirectTo)
        {
            LoginOnSite(redirectTo,
                PritezaSettings.GetPriteza360AccountName(),
                PritezaSettings.GetPriteza360AccountPassword());
        }


        /// <summary>
        /// Clears the page to a loading message, applies the custom proxy if needed, then navigates
        /// to the authenticated or anonymous sign-in URL with redirectTo telling the site which
        /// page to show afterwards.
        /// </summary>
        private void LoginOnSite(string redirectTo,
            string sEmail,
            string sPassword )
        {
            // Clearing first means the user sees the loading text instead of the old page while
            // the sign-in request runs.
            ClearBrowserPage();

            // Same proxy rule as LoginToCustomerProjectsPage: only replaces a missing or no-proxy
            // setting.
            if (PritezaSettings.UseCustomProxy)
            {
                if (m_webBrowser.Proxy == null ||
                    m_webBrowser.Proxy.Equals(InternetProxy.NoProxy))
                {
                    try
                    {
                        InternetProxy proxy = new InternetProxy();
                        proxy.Address = PritezaSettings.ProxyHost + ":" + PritezaSettings.ProxyPort;
                        proxy.UserName = PritezaSettings.ProxyUserName;
                        proxy.Password = PritezaSettings.ProxyPassword;
                        m_webBrowser.Proxy = proxy;
                    }
                    catch (Exception excp)
                    {
                        ErrorManager.Report("Priteza360WebBrowser::Priteza360WebBrowser()", excp);
                    }
                }
            }


            // Whether credentials are sent is decided by the account helper's sign-in state, not
            // by sEmail or sPassword being present.
            if (Priteza360Helper.PriteZa360AccountIsLoggedIn())
            {
                // The caller's password is hidden and then encrypted, and only the encrypted form
                // is escaped into the URL.
                string accessKey = StringCoderHelper.EncryptToString(
                    StringCoderHelper.HideString(sPassword));

                // redirectTo is appended without escaping, so callers pass simple tokens such as
                // "Home" or "Viewer_57".
                string httpRequest =
                    @"https://" + PritezaPublishingHost +
                     @"/Account/LoginEmbeddedBrowser?username=" + Uri.EscapeDataString(sEmail ?? string.Empty) +
                     @"&password=" + Uri.EscapeDataString(accessKey ?? string.Empty) +
                     @"&language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                     @"&redirectTo=" + redirectTo +
                     @"&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID +
                     @"&hardwareId=" + this.GetHardwareID() +
                     @"&appVersion=" + ProductVersionInfo.ProductVersion +
                     @"&productName=" + ProductVersionInfo.ProductVersion +
                     @"&buildName=" + ProductVersionInfo.GetBuildName() +
                     @"&platform=" + ApplicationPlatform.GetPlatform();
                m_webBrowser.Goto(httpRequest);
                // Marks the control as signed in once the authenticated navigation has been
                // started.
                IsLogged = true;
            }
            else
            {
                //try anonymous login
                string anonHttpRequest =
                    @"https://" + PritezaPublishingHost +
                     @"/Account/LoginAnonymousEmbeddedBrowser"+
                     @"?language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                     @"&redirectTo=" + redirectTo +
                     @"&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID +
                     @"&hardwareId=" + this.GetHardwareID() +
                     @"&appVersion=" + ProductVersionInfo.ProductVersion +
                     @"&productName=" + ProductVersionInfo.ProductVersion +
                     @"&buildName=" + ProductVersionInfo.GetBuildName() +
                     @"&platform=" + ApplicationPlatform.GetPlatform();

                // Anonymous sign-in still sends the hardware id and redirect target, so the site
                // can show the requested page to a guest.
                m_webBrowser.Goto(anonHttpRequest);
            }
            

        }

        /// <summary>
        /// Bound to the Home button: stays on the customer projects flow when the current URL
        /// contains that page's host and path, and otherwise signs in with the "Home" redirect.
        /// </summary>
        public void ShowMainPage()
        {
            // Url must not be null here, since ToString is called on it directly.
            if (m_webBrowser.Url.ToString().Contains(this.PritezaPublishingHost + this.company_projects_url))
            {
                LoginToCustomerProjectsPage(); return;
            }
            LoginOnSite("Home");
        }

        /// <summary>
        /// Same skip rule as ShowMyAlbumPage: no new sign-in when already signed in and a page is
        /// shown.
        /// </summary>
        public void Show3DObjects()
        {
            if (IsLogged &&
                Priteza360Helper.PriteZa360AccountIsLoggedIn() &&
                !string.IsNullOrEmpty(m_webBrowser.DocumentText)
                )
            {
                return;
            }
            LoginOnSite("Models3D");
        }

        /// <summary>
        /// Navigation is guarded by the browser's history flags, so clicking Back or Forward at
        /// either end of the history does nothing.
        /// </summary>
        public void Back()
        {
            if (m_webBrowser.CanGoBack)
            {
                m_webBrowser.GoBack();
            }
        }

        public void Forward()
        {
            if (m_webBrowser.CanGoForward)
            {
                m_webBrowser.GoForward();
            }
        }

        /// <summary>
        /// Reloads the current page; DocumentCompleted runs again, so handlers are rebound.
        /// </summary>
        public void RefreshBrowser()
        {
            m_webBrowser.Refresh();
        }

        /// <summary>
        /// Writes a loading message into the current document when one exists, and otherwise sets
        /// DocumentText.
        /// </summary>
        private void ClearBrowserPage()
        {
            // Writing into the existing document replaces its visible content without starting a
            // navigation.
            if (m_webBrowser.Document != null)
            {
                string txt = "<html> <body> <h3>" + FrameworkStrings.LOADING_STRING + "</h3> <body> </html>";
                m_webBrowser.Document.Write(txt);
            }
            else
            {
                m_webBrowser.DocumentText = FrameworkStrings.LOADING_STRING;
            }
        }

        /// <summary>
        /// References to page elements found on the last load; kept so their event handlers can be
        /// detached before the next load replaces them.
        /// </summary>
        private HtmlElement SingOutHtmlElement { get; set; }

        private HtmlElement LoginButtonHtmlElement { get; set; }

        private HtmlElement RegisterUserButtonHtmlElement { get; set; }

        private HtmlElement PritezaProjectPreviewHtmlElement { get; set; }

        private HtmlElement OpenProjectHtmlElement { get; set; }
        private HtmlElement AddProjectHtmlElement { get; set; }

        private HtmlElement AddVeltaZaObjectToRoomHtmlElement { get; set; }

        private HtmlElement AddVeltaZaObjectToDatabaseHtmlElement { get; set; }

        private HtmlElement ViPlanProjectPreviewHtmlElement { get; set; }

        private HtmlElement OpenViPlanProjectHtmlElement { get; set; }
        private HtmlElement AddViPlanProjectHtmlElement { get; set; }

        private HtmlElement PasswordHtmlElement { get; set; }
        private HtmlElement EmailHtmlElement { get; set; }

        /// <summary>
        /// Id suffixes taken from viewer elements on the current page; the OK button opens
        /// whichever is set first, in the order object, project, planner project.
        /// </summary>
        private string SelectedObject3D_ElementID { get; set; }

        private string SelectedPritezaProgect_ElementID { get; set; }

        private string SelectedViPlanProgect_ElementID { get; set; }

        /// <summary>
        /// Runs after every page load: resets selection state, rebinds every known element by id,
        /// fills registration fields, collects double-clickable objects, and finally registers the
        /// scripting object.
        /// </summary>
        private void m_webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The OK and Cancel panel is hidden until a viewer element is found later in this
            // scan.
            m_panelBottom.Visible = false;

            // Clearing the selections stops a previous page's selection from being opened by OK.
            SelectedObject3D_ElementID = string.Empty;
            SelectedPritezaProgect_ElementID = string.Empty;
            SelectedViPlanProgect_ElementID = string.Empty;

            // All element binding is skipped when there is no document, but the scripting object
            // is still registered at the end.
            if (m_webBrowser.Document != null)
            {
                // Detaching from the old element before rebinding stops a handler from running
                // twice when the same element object is returned again.
                if (SingOutHtmlElement != null)
                {
                    SingOutHtmlElement.Click -= SingOutHtmlElement_Click;
                }

                SingOutHtmlElement = m_webBrowser.Document.GetElementById("SIGN_OUT");
                if (SingOutHtmlElement != null)
                {
                    SingOutHtmlElement.Click += SingOutHtmlElement_Click;
                }


                if (LoginButtonHtmlElement != null)
                {
                    LoginButtonHtmlElement.Click -= LoginButtonHtmlElement_Click;
                }
                LoginButtonHtmlElement = m_webBrowser.Document.GetElementById("LOGIN_TO_PRITEZA360");
                if (LoginButtonHtmlElement != null)
                {
                    LoginButtonHtmlElement.Click += LoginButtonHtmlElement_Click;
                }


                if (PasswordHtmlElement != null)
                {
                    PasswordHtmlElement.KeyPress -= PasswordHtmlElement_KeyPress;
                }
                PasswordHtmlElement = m_webBrowser.Document.GetElementById("Password");
                if (PasswordHtmlElement != null)
                {
                    PasswordHtmlElement.KeyPress += PasswordHtmlElement_KeyPress;
                }

                // The Email field also uses the password key handler, so the same key press in
                // either field triggers sign-in.
                if (EmailHtmlElement != null)
                {
                    EmailHtmlElement.KeyPress -= PasswordHtmlElement_KeyPress;
                }
                EmailHtmlElement = m_webBrowser.Document.GetElementById("Email");
                if (EmailHtmlElement != null)
                {
                    EmailHtmlElement.KeyPress += PasswordHtmlElement_KeyPress;
                }

                // This element is looked up again on every load without first detaching its
                // earlier Drag handler.
                PritezaProjectPreviewHtmlElement = m_webBrowser.Document.GetElementById("PRITEZA_PROJECT_PREVIEW");
                if (PritezaProjectPreviewHtmlElement != null)
                {
                    PritezaProjectPreviewHtmlElement.Drag += PritezaProjectPreviewHtmlElement_Drag;
                }

                if (OpenProjectHtmlElement != null)
                {
                    OpenProjectHtmlElement.Click -= OpenProjectHtmlElement_Click;
                }
                OpenProjectHtmlElement = m_webBrowser.Document.GetElementById("OPEN_PROJECT_IN_PRITEZA");
                if (OpenProjectHtmlElement != null)
                {
                    OpenProjectHtmlElement.Click += OpenProjectHtmlElement_Click;
                }

                if (AddProjectHtmlElement != null)
                {
                    AddProjectHtmlElement.Click -= AddProjectHtmlElement_Click;
                }
                AddProjectHtmlElement = m_webBrowser.Document.GetElementById("ADD_PROJECT_TO_BROWSER");
                if (AddProjectHtmlElement != null)
                {
                    AddProjectHtmlElement.Click += AddProjectHtmlElement_Click;
                }



                if (AddVeltaZaObjectToRoomHtmlElement != null)
                {
                    AddVeltaZaObjectToRoomHtmlElement.Click -= AddVeltaZaObjectToRoomHtmlElement_Click;
                }
                AddVeltaZaObjectToRoomHtmlElement = m_webBrowser.Document.GetElementById("ADD_OBJECT3D_TO_ROOM");
                if (AddVeltaZaObjectToRoomHtmlElement != null)
                {
                    AddVeltaZaObjectToRoomHtmlElement.Click += AddVeltaZaObjectToRoomHtmlElement_Click;
                }

                if (AddVeltaZaObjectToDatabaseHtmlElement != null)
                {
                    AddVeltaZaObjectToDatabaseHtmlElement.Click -= AddVeltaZaObjectToDatabaseHtmlElement_Click;
                }
                AddVeltaZaObjectToDatabaseHtmlElement = m_webBrowser.Document.GetElementById("ADD_OBJECT3D_TO_DATABASE");
                if (AddVeltaZaObjectToDatabaseHtmlElement != null)
                {
                    AddVeltaZaObjectToDatabaseHtmlElement.Click += AddVeltaZaObjectToDatabaseHtmlElement_Click;
                }



                ViPlanProjectPreviewHtmlElement = m_webBrowser.Document.GetElementById("VIPLAN_PROJECT_PREVIEW");
                if (ViPlanProjectPreviewHtmlElement != null)
                {
                    ViPlanProjectPreviewHtmlElement.Drag += ViPlanProjectPreviewHtmlElement_Drag;
                }

                if (OpenViPlanProjectHtmlElement != null)
                {
                    OpenViPlanProjectHtmlElement.Click -= OpenViPlanProjectHtmlElement_Click;
                }
                OpenViPlanProjectHtmlElement = m_webBrowser.Document.GetElementById("OPEN_VIPLAN_PROJECT_IN_PRITEZA");
                if (OpenViPlanProjectHtmlElement != null)
                {
                    OpenViPlanProjectHtmlElement.Click += OpenViPlanProjectHtmlElement_Click;
                }

                if (AddViPlanProjectHtmlElement != null)
                {
                    AddViPlanProjectHtmlElement.Click -= AddViPlanProjectHtmlElement_Click;
                }
                AddViPlanProjectHtmlElement = m_webBrowser.Document.GetElementById("ADD_VIPLAN_PROJECT_TO_BROWSER");
                if (AddViPlanProjectHtmlElement != null)
                {
                    AddViPlanProjectHtmlElement.Click += AddViPlanProjectHtmlElement_Click;
                }


                if (RegisterUserButtonHtmlElement != null)
                {
                    RegisterUserButtonHtmlElement.Click -= RegisterUserButtonHtmlElement_Click;
                }
                RegisterUserButtonHtmlElement = m_webBrowser.Document.GetElementById("REGISTER_USER_BUTTON");
                if (RegisterUserButtonHtmlElement != null)
                {
                    RegisterUserButtonHtmlElement.Click += RegisterUserButtonHtmlElement_Click;
                }

                // The presence of the registration button marks a registration page, and only then
                // are the form fields pre-filled.
                if (RegisterUserButtonHtmlElement != null)
                {
                    // Shows a wait cursor while customer information is gathered and written into
                    // the form.
                    using (WaitCursor wait = new WaitCursor())
                    {
                        InitializeMainWindowParameters();
                    }
                }


                // Handlers from the previous scan are removed before the list is cleared and
                // rebuilt from the new page.
                foreach (HtmlElement he in Object3DIdList)
                {
                    he.DoubleClick -= he_DoubleClick;
                }
                Object3DIdList.Clear();

                // Walks every element on the page; ids are checked with Contains, so the marker
                // can appear anywhere in the id.
                foreach (HtmlElement he in m_webBrowser.Document.All)
                {
                    // Elements whose id contains "Object3D_ID" become double-click targets that
                    // download and place the object.
                    if (he.Id != null && he.Id.Contains("Object3D_ID"))
                    {
                        he.DoubleClick += he_DoubleClick;
                        Object3DIdList.Add(he);
                    }
                    else
                    {
                        // Viewer ids carry the object id after a prefix, for example
                        // "Object3DViewer-42" gives "42"; if several match, the last one in
                        // document order wins.
                        if (he.Id != null && he.Id.Contains("Object3DViewer-"))
                        {
                            m_panelBottom.Visible = true;

                            // Replace removes every occurrence of the prefix, not only a leading
                            // one.
                            SelectedObject3D_ElementID = he.Id.Replace("Object3DViewer-", "");
                        }

                        if (he.Id != null && he.Id.Contains("PritezaProjectViewer-"))
                        {
                            m_panelBottom.Visible = true;

                            SelectedPritezaProgect_ElementID = he.Id.Replace("PritezaProjectViewer-", "");
                        }

                        if (he.Id != null && he.Id.Contains("ViPlanProjectViewer-"))
                        {
                            m_panelBottom.Visible = true;

                            SelectedViPlanProgect_ElementID = he.Id.Replace("ViPlanProjectViewer-", "");
                        }
                    }
                }
            }

            // Done on every load so page script can always reach DownloadProject.
            RegisterScriptInterface();
        }


        /// <summary>
        /// Exposes a new ScriptInterface bound to this control as the browser's scripting object.
        /// </summary>
        void RegisterScriptInterface()
        {
            m_webBrowser.ObjectForScripting = new ScriptInterface(this);
        }



        /// <summary>
        /// Double-click on a listed element: the id suffix after "Object3D_ID" is the download id,
        /// for example "Object3D_ID15" gives "15".
        /// </summary>
        void he_DoubleClick(object sender, EventArgs e)
        {
            HtmlElement he = sender as HtmlElement;
            if (he != null)
            {
                // The host form is closed before the download starts; FindForm must return a form
                // here or this line throws.
                this.FindForm().Close();
                GroupObject result = DownloadVeltaZaObject(
                    he.Id.Replace("Object3D_ID", ""));
                if (result != null)
                {
                    // A fresh default connector is attached before the object is handed to the
                    // drag-drop placement helper.
                    result.Connector = new DefaultConnector();
                    DragDropHandler.PlaceVeltaZaObject(this, result);
                }
            }
        }

        /// <summary>
        /// Starts a link drag carrying the project id read from the preview element's value
        /// attribute, so a drop target can open it.
        /// </summary>
        void PritezaProjectPreviewHtmlElement_Drag(object sender, HtmlElementEventArgs e)
        {
            string ID = PritezaProjectPreviewHtmlElement.GetAttribute("value");
            Priteza360ProjectInfo drag = new Priteza360ProjectInfo(ID);
            this.DoDragDrop(drag, DragDropEffects.Link);
        }

        /// <summary>
        /// Signs out of the account and clears IsLogged, so the next Show* call goes through the
        /// sign-in URL again.
        /// </summary>
        void SingOutHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            Priteza360Helper.SingOutPriteZa360Account(true);
            IsLogged = false;
        }

        /// <summary>
        /// Bound to both Email and Password: a key press with code 13 is handled as a click on the
        /// login button.
        /// </summary>
        void PasswordHtmlElement_KeyPress(object sender, HtmlElementEventArgs e)
        {
            if (e.KeyPressedCode == 13)
            {
                LoginButtonHtmlElement_Click(sender, e);
            }
        }

        /// <summary>
        /// Reads the Email and Password values straight from the page and starts sign-in through
        /// the helper; nothing happens if either field is missing.
        /// </summary>
        void LoginButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {

            if (m_webBrowser.Document != null)
            {
                HtmlElement htmlElementEmail = m_webBrowser.Document.GetElementById("Email");
                HtmlElement htmlElementPassword = m_webBrowser.Document.GetElementById("Password");

                if (htmlElementEmail != null && htmlElementPassword != null)
                {
                    string strEmail = htmlElementEmail.GetAttribute("value");
                    string strPassword = htmlElementPassword.GetAttribute("value");

                    Priteza360Helper.SingInPriteZa360AccountInSepareteThread(strEmail, strPassword);
                    // Set right after sign-in is started, whatever its outcome.
                    IsLogged = true;
                }
            }

        }

        /// <summary>
        /// Copies the page's Email and Password values into the publishing user name and password
        /// settings; used when the register button is clicked.
        /// </summary>
        void GetTextBoxValue()
        {

            if (m_webBrowser.Document != null)
            {
                HtmlElement htmlElementEmail = m_webBrowser.Document.GetElementById("Email");
                HtmlElement htmlElementPassword = m_webBrowser.Document.GetElementById("Password");

                if (htmlElementEmail != null && htmlElementPassword != null)
                {
                    string strEmail = htmlElementEmail.GetAttribute("value");
                    string strPassword = htmlElementPassword.GetAttribute("value");

                    PritezaSettings.PritezaPublishingUsername = strEmail;
                    PritezaSettings.PritezaPublishingPassword = strPassword;
                }
            }

        }

        void ViPlanProjectPreviewHtmlElement_Drag(object sender, HtmlElementEventArgs e)
        {
            string ID = ViPlanProjectPreviewHtmlElement.GetAttribute("value");
        }

        void OpenViPlanProjectHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string ID = OpenViPlanProjectHtmlElement.GetAttribute("value");
            DownloadAndOpenViPlanProject(ID);
        }

        void AddViPlanProjectHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string ID = AddViPlanProjectHtmlElement.GetAttribute("value");
            DownloadAndOpenViPlanProject(ID);
        }

        /// <summary>
        /// Only stores the entered values; the click itself still goes on to the page.
        /// </summary>
        void RegisterUserButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            GetTextBoxValue();
        }

        /// <summary>
        /// Pre-fills registration fields from customer information; personal fields are written
        /// only when AllowFillBasicCustomerInfo is true, while product and system fields are always
        /// written.
        /// </summary>
        void InitializeMainWindowParameters()
        {
            if (m_webBrowser.Document != null)
            {
                // The false argument is passed to the helper as given; its meaning is defined
                // there.
                CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo(false);

                // The country field takes the two-letter code of the current Windows region, for
                // example "DE", not a value from customer information.
                if (this.AllowFillBasicCustomerInfo)
                {
                    SetFormValue("UserName", customerInfo.Name);
                    SetFormValue("Email", customerInfo.Email);
                    SetFormValue("CustomerID", customerInfo.CustomerID);
                    SetFormValue("HardwareID", customerInfo.HardwareID);
                    SetFormValue("Company", customerInfo.Company);
                    SetFormValue("PritezaEmail", customerInfo.Email);
                    SetFormValue("CountryID", System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName);
                }


                SetFormValue("ApplicationName", customerInfo.ApplicationName);
                SetFormValue("ProductName", customerInfo.ProductName);
                SetFormValue("ProductVersion", customerInfo.ProductVersion);
                SetFormValue("ProductBuildName", customerInfo.ProductBuildName);
                SetFormValue("OSVersion", customerInfo.OSVersion);
                SetFormValue("DnSerialNumber", customerInfo.DnSerialNumber);
            }
        }

        /// <summary>
        /// Sets the value attribute of the element with the given id; ids absent from the page are
        /// skipped silently, but Document must not be null.
        /// </summary>
        void SetFormValue(string strElementID, string strElementValue)
        {
            HtmlElement WebElement = m_webBrowser.Document.GetElementById(strElementID);
            if (WebElement != null)
            {
                WebElement.SetAttribute("value", strElementValue);
            }
        }

        /// <summary>
        /// Takes the project id from the button's value attribute, and falls back to the
        /// ng-reflect-model attribute of the PROJECT_ID_IN_PRITEZA element when the value is empty.
        /// </summary>
        void OpenProjectHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string strID = OpenProjectHtmlElement.GetAttribute("value");
            if (string.IsNullOrEmpty(strID))
            {
                HtmlElement HtmlElement = m_webBrowser.Document.GetElementById("PROJECT_ID_IN_PRITEZA");
                // The fallback element must exist on the page, since its attribute is read without
                // a null check.
                strID = HtmlElement.GetAttribute("ng-reflect-model");
            }
            DownloadAndOpenProject(strID);
        }

        /// <summary>
        /// Closes the host form, downloads the project, raises ProjectDownloaded, then, if opening
        /// is allowed, asks to save the current project and loads the download full screen.
        /// </summary>
        void DownloadAndOpenProject(string sProjectRealtiveLink)
        {
            // The form is closed before the download, so the browser window disappears while the
            // download runs.
            Form f = this.FindForm();
            
            if (f != null)
            {
                f.Close();
            }

            // A null record from the helper ends the method before any event or prompt.
            ProjectRecord projectRecord =
                Priteza360Helper.DownloadProject(sProjectRealtiveLink, true, "");

            if (projectRecord == null)
            {
                return;
            }

            // Copying the event to a local keeps the null check and the call on the same delegate.
            EventHandler<string> handler = ProjectDownloaded;
            if (handler != null)
            {
                handler(this, projectRecord.ProjectFileName);
            }

            // With opening disabled, subscribers get the file name and nothing is loaded.
            if (!m_allowOpenSharedElements)
            {
                return;
            }


            //asks to save current project
            if (f != SystemDialogController.Instance.ProjectBrowserForm)
            {
                // The save prompt runs only for forms other than the project browser form and only
                // when the operation is registered; a Cancel result keeps the current project and
                // skips loading.
                string operationKey = "void MiroTo::AskForSaveProjectIfModified(void)";
                if (OperationManager.Exist(operationKey))
                {
                    DialogResult res = (DialogResult)OperationManager.Execute(operationKey, new object[0]);
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            // Load failures are reported through ErrorManager instead of propagating to the page
            // event.
            try
            {
                Priteza360Helper.LoadProjectInFullScreen(projectRecord);
            }
            catch (Exception excp)
            {
                ErrorManager.Report("Priteza360WebBrowser::DownloadAndOpenProject", excp);
            }
        }

        /// <summary>
        /// Same close, download and prompt sequence as DownloadAndOpenProject, but for planner
        /// projects, which are imported through an operation instead of loaded directly.
        /// </summary>
        void DownloadAndOpenViPlanProject(string sProjectId)
        {
            Form f = this.FindForm();

            if (f != null)
            {
                f.Close();
            }

            // A null path means the download failed or returned nothing, and then no prompt is
            // shown.
            string projectPath = DownloadVipRobotXmlFile(sProjectId);
            if (projectPath == null)
            {
                return;
            }

            //asks to save current project
            if (f != SystemDialogController.Instance.ProjectBrowserForm)
            {
                // The result of the save prompt is cast to DialogResult; Cancel aborts the import.
                DialogResult res = (DialogResult)OperationManager.Execute(
                    "void MiroTo::AskForSaveProjectIfModified(void)", new object[0]);

                if (res == DialogResult.Cancel)
                {
                    return;
                }
            }

            try
            {
                // The downloaded path is the single argument of the import operation.
                OperationManager.Execute(
                    "void LevelEditor::ImportWebPlannerProject(string)", new object[] { projectPath });
            }
            catch (Exception excp)
            {
                ErrorManager.Report("Priteza360WebBrowser::DownloadAndOpenViPlanProject", excp);
            }
        }

        /// <summary>
        /// Downloads the planner project file and returns its path, or null when the result is
        /// empty or any exception is thrown.
        /// </summary>
        private string DownloadVipRobotXmlFile(string sProjectId)
        {
            try
            {
                string accessKey = StringCoderHelper.EncryptToString(
                                StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
                string email = PritezaSettings.GetPriteza360AccountName();

                // The request carries the project id, the stored account name and the encrypted
                // access key as query parameters.
                string downloadedFile = @"https://" + PritezaPublishingHost + "/download/ViPlanProject" +
                    @"?id=" + sProjectId +
                    @"&email=" + email +
                    @"&accesskey=" + accessKey;


                Uri uri = new Uri(downloadedFile);
                string vipRobotXmlFile = WebDownloader.DownloadFile(uri, true, null);

                if (string.IsNullOrEmpty(vipRobotXmlFile))
                {
                    return null;
                }
                return vipRobotXmlFile;
            }
            catch
            {
                // Every exception, including a malformed URI, is turned into a null result.
                return null;
            }
        }

        /// <summary>
        /// Downloads and loads a group object by id, raises PritezaObject3dLoaded with it, and
        /// returns it; returns null only when the download result is empty, and lets exceptions
        /// propagate.
        /// </summary>
        private GroupObject DownloadVeltaZaObject(string sProjectId)
        {
            string accessKey = StringCoderHelper.EncryptToString(
            StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
            string email = PritezaSettings.GetPriteza360AccountName();

            // Built the same way as the planner download URL, with a different path.
            string downloadedFile = @"https://" + PritezaPublishingHost + "/download/VeltaZaObject" +
                @"?id=" + sProjectId +
                @"&email=" + email +
                @"&accesskey=" + accessKey;


            Uri uri = new Uri(downloadedFile);
            string vo3dFile = WebDownloader.DownloadFile(uri, true, null);

            if (string.IsNullOrEmpty(vo3dFile))
            {
                return null;
            }

            // The downloaded file is loaded as a group object; the second argument is passed as
            // true.
            GroupObject newGo3d = GroupObjectUtil.LoadVeltaZaFile(vo3dFile,true);
            if(PritezaObject3dLoaded != null)
            {
                PritezaObject3dLoaded(this, newGo3d);
            }
            
            return newGo3d;
        }


        /// <summary>
        /// Adds the selected object to the room: with opening disabled it only closes the form and
        /// downloads, which still raises PritezaObject3dLoaded; otherwise it places the object
        /// first and closes the form afterwards.
        /// </summary>
        void AddVeltaZaObjectToRoomHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string ID = AddVeltaZaObjectToRoomHtmlElement.GetAttribute("value");

            if (!m_allowOpenSharedElements)
            {
                this.FindForm().Close();
                this.DownloadVeltaZaObject(ID);
                return;
            }

            GroupObject result = DownloadVeltaZaObject(ID);
            if (result != null)
            {
                result.Connector = new DefaultConnector();
                DragDropHandler.PlaceVeltaZaObject(this, result);
                this.FindForm().Close();
            }
        }

        void AddVeltaZaObjectToDatabaseHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string ID = AddVeltaZaObjectToDatabaseHtmlElement.GetAttribute("value");

            GroupObject result = DownloadVeltaZaObject(ID);
            // Only a download with exactly one child and exactly one room object is added to the
            // database; for example a group holding two room objects is skipped without a message.
            if (result != null && result.Children.Count == 1 && result.RoomObjects.Count == 1)
            {
                RoomObject ro = result.RoomObjects[0];
                OperationManager.Execute("void ElneNo::AddRoomObjectToDatabase(RoomObject)", new object[] { ro });
            }
        }

        /// <summary>
        /// Downloads the project without opening it; the false argument selects that mode in the
        /// helper.
        /// </summary>
        void AddProjectHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            string ID = AddProjectHtmlElement.GetAttribute("value");
            Priteza360Helper.DownloadProject(ID, false, "");
        }

        /// <summary>
        /// OK button handler: opens the selection found on the current page, checking the 3D object
        /// first, then the project, then the planner project.
        /// </summary>
        void OpenObjectButtonToolStripButton_Click(object sender, EventArgs e)
        {
            // For a 3D object the form is closed before the download, just as on double-click.
            if (!string.IsNullOrEmpty(SelectedObject3D_ElementID))
            {
                this.FindForm().Close();

                GroupObject result = DownloadVeltaZaObject(SelectedObject3D_ElementID);
                if (result != null)
                {
                    result.Connector = new DefaultConnector();
                    DragDropHandler.PlaceVeltaZaObject(this, result);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(SelectedPritezaProgect_ElementID))
                {
                    DownloadAndOpenProject(SelectedPritezaProgect_ElementID);
                }
                else
                {
                    if(!string.IsNullOrEmpty(SelectedViPlanProgect_ElementID))
                    {
                        DownloadAndOpenViPlanProject(SelectedViPlanProgect_ElementID);
                    }
                }
            }
        }


        /// <summary>
        /// Closes the host form; FindForm must return a form here.
        /// </summary>
        void m_buttonCancel_Click(object sender, EventArgs e)
        {
            Form form = FindForm();
            form.Close();
        }

        void m_buttonBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        void m_buttonForward_Click(object sender, EventArgs e)
        {
            Forward();
        }

        void m_buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshBrowser();
        }

        /// <summary>
        /// Keeps the toolbar progress bar in step with page loading and hides it when loading ends.
        /// </summary>
        private void m_webBrowser_ProgressChanged(
            object sender, WebBrowserProgressChangedEventArgs e)
        {
            m_progressBar.Visible = true;
            // The maximum is reset on every event because each navigation can report a different
            // total.
            m_progressBar.Maximum = (int)e.MaximumProgress;

            // A progress of -1 resets the bar and hides it.
            if (e.CurrentProgress == -1)
            {
                m_progressBar.Value = 0;
                m_progressBar.Visible = false;
            }
            else
            {
                // Values above the maximum would throw on assignment, so they fall back to 0; for
                // example with a maximum of 100, 40 shows 40 and 150 shows 0.
                if (m_progressBar.Maximum >= e.CurrentProgress)
                {
                    m_progressBar.Value = (int)e.CurrentProgress;
                }
                else
                {
                    m_progressBar.Value = 0;
                }
            }

            // Reaching the maximum also hides the bar; for example 100 of 100 hides it even though
            // it is not -1.
            if (m_progressBar.Value == m_progressBar.Maximum)
            {
                m_progressBar.Visible = false;
            }
        }

        void AddMyAlbum_OnExecute(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Bound to the Home button; it defers to ShowMainPage.
        /// </summary>
        void AddServicesCenter_OnExecute(object sender, EventArgs e)
        {
            ShowMainPage();
        }

        #endregion //private methods
    }
}
