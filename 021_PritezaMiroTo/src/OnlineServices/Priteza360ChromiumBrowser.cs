/*
 * Embeds a CefSharp Chromium browser in a WinForms user control that shows the publishing portal.
 * Around the browser sit a top toolbar (home, back, forward, refresh, progress bar) and a footer
 * with OK and Cancel. The browser is created lazily, and a navigation requested before the native
 * browser is ready is stored and replayed when the next page finishes loading. After each portal
 * page loads, an injected script rewires marked page elements so their clicks call back through a
 * bound "boundEvent" object into OnJavascriptEventArrived. That handler dispatches by event name
 * to sign-in, sign-out, closing the host form, opening links, installing updates, playing videos,
 * or downloading projects and 3D objects, and reports results through the public events.
 */
#pragma warning disable 1591

using Priteza.Framework;
using Strings = Priteza.MiroTo.ControlsStrings;
namespace  Priteza.MiroTo.OnlineServices {
    using CefSharp;
    using CefSharp.Event;
    using CefSharp.WinForms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Framework;
    using Priteza.Framework.Coding;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Document;
    using static Priteza.Framework.Get;
    using Priteza.Framework.Skin;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.UI;
    using Priteza.Framework.Util;
    using Priteza.MiroTo.OnlineServices.Sketchup;
    using Priteza.MiroTo.OnlineServices.Updates;
    using Priteza.Web.Services.Model;
    
    
    /// <summary>
    /// Embedded Chromium browser for the online publishing portal.
    /// </summary>
    public class Priteza360ChromiumBrowser : System.Windows.Forms.UserControl {
        
        // Chromium Browser
        private ChromiumWebBrowser m_chromiumWebBrowser = default(ChromiumWebBrowser);
        
        // CefSettings Initialized     
        private bool m_isInitialized = false;
        
        /// <summary>
        /// Set when a URL was loaded before the native browser reported IsBrowserInitialized.
        /// EventLoadingStateChanged checks it at the next load end, navigates to
        /// m_addressNeedToGoIf, queues a refresh and clears it, so a pending navigation is replayed
        /// once.
        /// </summary>
        private bool m_needGoToUrl = false;
        
        /// <summary>
        /// Address replayed when m_needGoToUrl is set. It is written only together with that flag,
        /// by NavigateTo and LoginOnSite.
        /// </summary>
        private string m_addressNeedToGoIf = string.Empty;
        
        /// <summary>
        /// Cache for GetHardwareId, filled on first use so that every login URL built by this
        /// instance carries the same value.
        /// </summary>
        private string m_generatedHardwareID = null;
        
        /// <summary>
        /// Set by SetBrowserAsNeedRefresh when the browser is missing or not yet initialized.
        /// TryRefreshBrowserIfNeed clears it only after it has reloaded an initialized browser.
        /// </summary>
        private bool m_needRefreshBrowser = false;
        
        /// <summary>
        /// Raised with null sender and arguments, always right after the control has tried to close
        /// its own form, so a host that embeds the control elsewhere can close or hide its
        /// container too.
        /// </summary>
        public event EventHandler CloseParentForm;
        
        /// <summary>
        /// Raised on the UI thread when the page sends "hide-parent-panel". Unlike CloseParentForm,
        /// no form is closed first.
        /// </summary>
        public event EventHandler HideParentPanel;
        
        /// <summary>
        /// Script run in every portal page at load end. For each known element id it replaces the
        /// element with a clone, which drops listeners added earlier. It stores the element's value
        /// attribute under a window key and sets an onclick that binds "boundEvent" and raises the
        /// named event with JSON {id: value}. The event name strings must match the case labels in
        /// OnJavascriptEventArrived exactly. The URL-derived default, v[v.length-2], is overwritten
        /// whenever the element exists. The final $.post sits in try/catch, so a page without that
        /// function is left alone, and a server answer of EmbeddedMode false reloads the page.
        /// </summary>
        private static readonly string testModeScript = @"
                 


    /**
    * 
    * @param {string} elementId 
    * @param {string} objectItemToDownloadId 
    * @param {string} raiseEventName 
    */
    async function createEventForElemnt(elementId, objectItemToDownloadId, raiseEventName){

        var old_projectElement = document.getElementById(elementId);

        if( old_projectElement!=null ){


            window[objectItemToDownloadId] = old_projectElement.getAttribute('value');
            var new_projectElement = old_projectElement.cloneNode(true);
            old_projectElement.parentNode.replaceChild(new_projectElement, old_projectElement);

            document.getElementById(elementId).onclick = async function(e) {

                await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                        if(window.boundEvent){
                            window.boundEvent.raiseEvent( raiseEventName, JSON.stringify({
                                id: window[objectItemToDownloadId]
                            }));
                        }
                        else{
                            console.log('window.boundEvent is  not exist');
                            return;
                        }
                }); 
            }
        }
    } 


    var v = window.location.href.split('/');


    
    // Open Priteza project 
    window.projectItemToDownloadId = v[v.length-2];       
    
    createEventForElemnt('OPEN_PROJECT_IN_PRITEZA', 'projectItemToDownloadId', 'download-open-projectFile');
    
    


    // Add to room object3D Button 
    window.object3DItemToDownloadId = v[v.length-2];      
    
    createEventForElemnt('ADD_OBJECT3D_TO_ROOM', 'object3DItemToDownloadId', 'download-addToRoom-Object3DFile');


    // Add to database object3D Button 
    window.addToDbObject3DItemToDownloadId = v[v.length-2];     
    
    createEventForElemnt('ADD_OBJECT3D_TO_DATABASE', 'addToDbObject3DItemToDownloadId', 'download-addToDB-Object3DFile');


    // Open ViPlan Project button
    window.viPlanProjectItemToDownloadId = v[v.length-2];  
    
    createEventForElemnt('OPEN_VIPLAN_PROJECT_IN_PRITEZA', 'viPlanProjectItemToDownloadId', 'download-open-ViPlaneProject');
    

    // Show Video
    window.showVideoItemToDownloadId = v[v.length-2]; 
    
    createEventForElemnt('SHOW_VIDEO_ITEM', 'showVideoItemToDownloadId', 'show-video-item');
    

    // Hide parent panel     
    createEventForElemnt('HIDE_PARENT_PANEL', 'showVideoItemToDownloadId', 'hide-parent-panel');

    
    // Show URL in External Browser
    let showUrlInExternalBrowserEl = document.getElementById('SHOW_URL_IN_EXTERNAL_BROWSER');
    if(showUrlInExternalBrowserEl != null && showUrlInExternalBrowserEl != undefined){
        window.linkID = showUrlInExternalBrowserEl.getAttribute('value');
        createEventForElemnt('SHOW_URL_IN_EXTERNAL_BROWSER', 'linkID', 'show-external-browser');
    }

    // Install update Item
    let installUpdateItemEl = document.getElementById('INSTALL_UPDATE_ITEM');
    if(installUpdateItemEl != null && installUpdateItemEl != undefined){
        window.UpdateItemID = installUpdateItemEl.getAttribute('value');
        createEventForElemnt('INSTALL_UPDATE_ITEM', 'UpdateItemID', 'install-update-item');
    }

    // INSTALL_PROGRAM_UPDATE
    let installProgramUpdateEl = document.getElementById('INSTALL_PROGRAM_UPDATE');
    if(installProgramUpdateEl != null && installProgramUpdateEl != undefined){
        window.ProgramUpdateItemID = installProgramUpdateEl.getAttribute('value');
        createEventForElemnt('INSTALL_PROGRAM_UPDATE', 'ProgramUpdateItemID', 'install-program-update');
    }



    // LOGIN_TO_PRITEZA360                                                
    var old_loginElement = document.getElementById('LOGIN_TO_PRITEZA360');               
    if( old_loginElement != null ){
        old_loginElement.addEventListener('click',  async function(e) {
            
            await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                if(window.boundEvent){
                    var login = document.getElementById('Email').getAttribute('value');
                    var pass = document.getElementById('Password').getAttribute('value');    
                    window.boundEvent.raiseEvent('login-to-priteza360', JSON.stringify({
                        login: login, pass: pass
                    }));
                }
                else{
                    console.log('window.boundEvent is  not exist');
                    return;
                }
             }); 
        });
    }

    
    // SIGN_OUT
    var old_singOutElement = document.getElementById('SIGN_OUT');               
    if( old_singOutElement != null ){
        old_singOutElement.addEventListener('click', async function(e) {

            await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                if(window.boundEvent){
                    var login = document.getElementById('Email');
                    window.boundEvent.raiseEvent('Sing-Out-priteza360', JSON.stringify({
                        id: login
                    }));
                }
                else{
                    console.log('window.boundEvent is  not exist');
                    return;
                }
            }); 
        });
    }
    

    // RETURN_TO_LOGIN
    let returnToLoginBtn = document.getElementById('RETURN_TO_LOGIN');

    if(returnToLoginBtn != null){
        returnToLoginBtn.addEventListener('click', async function(e){
                await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                    if(window.boundEvent){
                        window.boundEvent.raiseEvent('Return-To-Login', '');
                    }
                    else{
                        console.log('window.boundEvent is  not exist');
                        return;
                    }
                }); 
        }); 
    }
    

    // REGISTER_USER_BUTTON
    var old_registerUserElement = document.getElementById('REGISTER_USER_BUTTON');               
    if( old_registerUserElement != null ){
        old_registerUserElement.addEventListener('click', async function(e) {   
            
            await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                if(window.boundEvent){
                    var login = document.getElementById('Email');
                    window.boundEvent.raiseEvent('Register-User-priteza360', JSON.stringify({
                        id: login
                    }));
                }
                else{
                    console.log('window.boundEvent is  not exist');
                    return;
                }
            }); 

            
        });
    }

    //REGISTRATION_SUCCEED
    var registrationSucceedPage = document.getElementById('REGISTRATION_SUCCEED');  
    if( registrationSucceedPage != null ){
        createEventForRegistrationSucceed();
    }

    async function createEventForRegistrationSucceed()
    {
        await CefSharp.BindObjectAsync('boundEvent').then(response=>{

            if(window.boundEvent){
                window.boundEvent.raiseEvent('Register-User-priteza360-succeed', '');
            }
            else{
                console.log('window.boundEvent is  not exist');
                return;
            }
        });
    }

    // SETTINGS_SUCCEED_RETURN_TO_HOME
    var settingsSucceedReturnToHomeEl = document.getElementById('SETTINGS_SUCCEED_RETURN_TO_HOME');               
    if( settingsSucceedReturnToHomeEl != null ){
        settingsSucceedReturnToHomeEl.addEventListener('click', async function(e) {   
            
            await CefSharp.BindObjectAsync('boundEvent').then(response=>{

                if(window.boundEvent){
                    window.boundEvent.raiseEvent('Settings-succeed-return-to-home', '');
                }
                else{
                    console.log('window.boundEvent is  not exist');
                    return;
                }
            }); 

            
        });
    }

    // EmbeddedMode 
    try{
            $.post('Home/EnableEmbeddedMode', { mode: true  }, function(data) {                         
                if (data.StatusCode === 200)
                {
                    if (data.EmbeddedMode === false)
                    {
                        window.location.reload();
                    }
                }                                    
            });
    }
    catch(err) {}
    
    

    
    
            ";
        
        // DefaultHomePage Property
        public string DefaultHomePage {
            // Redirect target that ShowMainPage passes to LoginOnSite; it defaults to "Home".
            get;
            set; } = "Home";
        
        /// <summary>
        /// Builds the designer controls first, because CreateEvents and the skin handlers touch
        /// those buttons and the progress bar.
        /// </summary>
        public Priteza360ChromiumBrowser() {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // In design mode no skin icons, skin-change handler or sign-out handler are wired.
            if (this.DesignMode) return;            
            CreateEvents();
            // Static subscription: a sign-out raised anywhere through Priteza360Helper clears
            // IsLogged on this instance.
            Priteza360Helper.SingOutUser += this.eventSingOutUser;
        }
        
        // Apply ColorSchema
        internal void ApplyColorSchema() {
            // Runs the skin over the whole control tree first, then sets the localized toolbar
            // descriptions and the progress bar color on top of the skinned controls.
            ApplyColorSchemaForControlAndChildren(this);
                        
            this.m_buttonRefresh.Description = Strings.REFRESH;
            this.m_buttonForward.Description = Strings.FORWARD;
            this.m_buttonBack.Description = Strings.BACK;
            this.m_buttonHome.Description = Strings.HOME;

            // With UseColorSchema set in CreateEvents, the bar takes the schema's active control
            // color.
            this.m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
        }
        
        /// <summary>
        /// Depth-first walk, so every nested control gets ProcessControl. This includes the
        /// Chromium browser once it has been added to m_webBrowserPanel.
        /// </summary>
        private static void ApplyColorSchemaForControlAndChildren(Control parent) {
            Get.SkinManager.Skin.ProcessControl(parent);

            foreach (Control control in parent.Controls) {
                ApplyColorSchemaForControlAndChildren(control);
            }            
        }
        
        /// <summary>
        /// Set true by LoginOnSite and LoginToCustomerProjectsPage on the logged-in path and by
        /// successful sign-ins. Cleared by the sign-out event and the static SingOutUser handler.
        /// The Show* methods that check it skip navigation only when both it and the helper report
        /// a login.
        /// </summary>
        public bool IsLogged { get; set; }
                
        /// <summary>
        /// Read from settings on every access, so a changed host affects the next URL built and the
        /// next IsPortalUrl check.
        /// </summary>
        private string PritezaPublishingHost {
            get {
                return PritezaSettings.PritezaPublishingHost;
            }
        }
        
        /// <summary>
        /// Last path segment of the current viewer URL. EventLoadingStateChanged resets it to empty
        /// on every loading-state change and fills it only at load end; eventButtonClickOk consumes
        /// it.
        /// </summary>
        public string CurrentSharedElementID { get; set; }
        
        /// <summary>
        /// Lower-case path segment in front of "viewer", written by CanShowButtonPanel;
        /// eventButtonClickOk compares it against project, viplanproject and object3d.
        /// </summary>
        public string CurrentViewerType { get; set; }
        
        /// <summary>
        /// Carries the downloaded ProjectRecord's ProjectFileName. It is raised only when the
        /// download returned a record, and before the project is copied or opened.
        /// </summary>
        public event EventHandler<string> ProjectDownloaded;
        
        /// <summary>
        /// Raised after every DownloadObject3D call, so handlers can receive null when the download
        /// failed.
        /// </summary>
        public event EventHandler<GroupObject> PritezaObject3dLoaded;
        
        // AllowOpenSharedElements Property
        public bool AllowOpenSharedElements { 
            // When false, projects and objects are still downloaded and their events raised, but
            // the project is not loaded and the object is not placed in the room.
            get;
            set; } = true;
        
        // AllowFillBasicCustomerInfo Property
        public bool AllowFillBasicCustomerInfo { get; set; }
        
        /// <summary>
        /// Sets the skin icons once and re-applies them whenever the skin theme changes.
        /// </summary>
        private void CreateEvents() {
            ApplySkinIcons();
            Get.SkinManager.SkinThemeChanged += this.eventSkinThemeChanged;
            this.m_progressBar.UseColorSchema = true;
        }
        
        // HideTopNavigationPanel
        public void HideTopNavigationPanel() {
            // Only the toolbar is hidden; the browser panel docked Fill takes over its space.
            this.m_panelTopToolbar.Visible = false;
        }
        
        /// <summary>
        /// Method checks if ChromiumWebBrowser is initialized and initialize it.
        /// </summary>
        public void InitializeChromiumWebBrowserIfNeed() {                    
            // The flag is set before the try, so a failed initialization is not retried until
            // ReleaseBrowser resets it. In that case m_chromiumWebBrowser can stay null, and
            // GotoUrl then does nothing.
            if (m_isInitialized) return;
            m_isInitialized = true;
            try {
                
                // CEF settings are applied before the first ChromiumWebBrowser is constructed.
                Priteza360BrowserHelper.InitializeCefSettings();

                // The portal root is the initial address, and LoadHtml on the next line
                // immediately replaces it with a placeholder page.
                this.m_chromiumWebBrowser = new ChromiumWebBrowser("https://" + this.PritezaPublishingHost);
                
                // Shows the plain text "Loading ..." until LoginOnSite, NavigateTo or the
                // pending-URL replay loads a real page.
                this.m_chromiumWebBrowser.LoadHtml("Loading ...", false);
                
                // Dock Fill governs the final bounds; the location and size set here only matter
                // until the panel lays out.
                this.m_chromiumWebBrowser.Dock = DockStyle.Fill;
                this.m_chromiumWebBrowser.Location = new System.Drawing.Point(0, 28);
                this.m_chromiumWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
                this.m_chromiumWebBrowser.Name = "m_chromiumWebBrowser";
                this.m_chromiumWebBrowser.Size = new System.Drawing.Size(980, 592);
                this.m_chromiumWebBrowser.TabIndex = 1;
                // The browser goes into m_webBrowserPanel, not the control itself, so the toolbar
                // and footer docking stay intact. ReleaseBrowser removes it from this same panel.
                this.m_webBrowserPanel.Controls.Add(this.m_chromiumWebBrowser);
                this.m_chromiumWebBrowser.BringToFront();

                // Custom request handler for every request made by this browser instance.
                this.m_chromiumWebBrowser.RequestHandler = new Priteza360RequestHandler();

                // This handler drives the progress bar, the footer's visibility, script injection,
                // form filling and the replay of a pending URL.
                this.m_chromiumWebBrowser.LoadingStateChanged += this.EventLoadingStateChanged;

                // One bound object per browser instance; every JavaScript raiseEvent call reaches
                // OnJavascriptEventArrived through its EventArrived.
                var eventObject = new ScriptedMethodsBoundObject();
                eventObject.EventArrived += OnJavascriptEventArrived;
                // Registration is lazy: the object is resolved only when a page calls
                // CefSharp.BindObjectAsync('boundEvent'), and any other name is ignored. isAsync
                // true makes its methods return promises in JavaScript, which matches the script's
                // await and then usage.
                this.m_chromiumWebBrowser.JavascriptObjectRepository.ResolveObject += (sender, e) => {
                    var repo = e.ObjectRepository;
                    if (e.ObjectName == "boundEvent")
                    {
                        repo.Register("boundEvent", eventObject, true, BindingOptions.DefaultBinder);
                    }
                };
            }
            catch (Exception ex) {
                // Any exception from settings or browser creation is reported here and not
                // rethrown, so callers such as OnLoad continue without a browser.
                ErrorManager.Report("Priteza360BrowserHelper::InitializeChromiumWebBrowserIfNeed)", "Error in Initialize CefSettings.", ex, "", true);
            }
                        
        }
                                
        // React on Javascript events raised by the portal pages
        public void OnJavascriptEventArrived(string eventName, Object eventData)
        {
            // Events are acted on only while the browser's current address is a portal URL. A null
            // browser or address yields false here, so the event is dropped.
            if (this.IsPortalUrl(this.m_chromiumWebBrowser?.Address) == false) {
                return;
            }

            // The payload is the JSON string built by JSON.stringify in the injected script. Cases
            // that read dataDict["id"] expect an "id" key in it.
            string jsonString = eventData.ToString();
            JavaScriptSerializer ser = new JavaScriptSerializer();
            var dataDict = ser.Deserialize<Dictionary<string, object>>(jsonString);
            switch(eventName)
            {
                case "login-to-priteza360":
                    {
                        
                        // The credentials are read again from the page's input values rather than
                        // taken from the login and pass fields of the payload.
                        this.fillAndSingInCurrentUser();

                        break;
                    }
                    
                case "Register-User-priteza360":    
                    {
                        // Only captures Email and Password; the actual sign-in waits for the
                        // "Register-User-priteza360-succeed" event raised by the success page.
                        this.fillAndSingInCurrentUserAfterCreation();                       
                        break;
                    }

                case "Register-User-priteza360-succeed":
                    {

                        // Uses the credentials captured when the register button was clicked. If
                        // either is still null or empty, nothing is signed in and IsLogged is
                        // unchanged.
                        this.singInToLicenseAccountAfterLoginPageCreation(Email, Password);
                        break;
                    }

                case "Return-To-Login":
                    {
                        // Closing must run on the UI thread, so the close and the CloseParentForm
                        // event are queued with BeginInvoke, in that order.
                        this.BeginInvoke(new Action(() =>
                        {                                                       
                            this.FindForm()?.Close();
                            this.CloseParentForm?.Invoke(null, null);
                        }));
                        break;
                    }

                case "Settings-succeed-return-to-home":
                    {
                        this.BeginInvoke(new Action(() =>
                        {                           
                            this.FindForm()?.Close();
                            this.CloseParentForm?.Invoke(null, null);
                        }));
                        break;
                    }
                                        
                case "Sing-Out-priteza360":
                    {
                        // Signs out the account through the helper, then clears the local flag.
                        Priteza360Helper.SingOutPriteZa360Account(true);
                        this.IsLogged = false;

                        break;
                    }

                case "hide-parent-panel":
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.HideParentPanel?.Invoke(null, null);
                        }));
                        break;
                    }

                case "show-external-browser":
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                string downloadID = dataDict["id"].ToString();
                                if (Uri.TryCreate(downloadID, UriKind.Absolute, out Uri externalUri) &&
                                    (externalUri.Scheme == Uri.UriSchemeHttp || externalUri.Scheme == Uri.UriSchemeHttps))
                                {
                                    System.Diagnostics.Process.Start(downloadID);
                                }
                            }
                            catch { }
                        }));
                    break;
                }

                // Both update events share one path: the id from the payload goes to
                // InstallUpdateItem with the current form as owner. Errors are swallowed.
                case "install-update-item":
                case "install-program-update":
                {
                        this.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                string downloadID = dataDict["id"].ToString();
                                UpdateCommonFunctionality.InstallUpdateItem(downloadID, this.FindForm());
                            }
                            catch { }
                        }));
                        break;
                    }
                   
                case "download-open-projectFile":
                    {
                        // The id is read on the callback thread; only the download and open work
                        // is queued onto the UI thread.
                        string projectID = dataDict["id"].ToString();                        
                        
                        this.BeginInvoke(new MethodInvoker(() => { DownloadAndOpenProject( projectID ); }));
                        
                        break;
                    }

                case "download-open-ViPlaneProject":
                    {
                        string projectID = dataDict["id"].ToString();

                        this.BeginInvoke(new MethodInvoker(() => { DownloadAndOpenViPlanProject( projectID ); }));
                                                
                        break;
                    }

                case "download-addToRoom-Object3DFile":
                    {
                        string projectID = dataDict["id"].ToString();
                        
                        this.BeginInvoke(new MethodInvoker(() => { DownloadObject3DAndAddToRoom( projectID ); }));

                        break;

                    }

                case "download-addToDB-Object3DFile":
                    {
                        string projectID = dataDict["id"].ToString();


                        this.BeginInvoke(new MethodInvoker(() => { DownloadObject3DAndAddToDatabase(projectID); }));
                        break;
                    }

                case "show-video-item":
                    {
                        string ItemId = dataDict["id"].ToString();
                        this.BeginInvoke(new MethodInvoker(() => {
                            // The player form is disposed as soon as PlayVideo returns.
                            using (Priteza360VideoPlayerForm priteza360VideoPlayerForm = new Priteza360VideoPlayerForm())
                            {
                                priteza360VideoPlayerForm.PlayVideo(ItemId);
                            }

                        }));
                        break;
                    }
            }

        }
        
        // Email 
        private string Email { get; set; }
        
        // Password 
        private string Password { get; set; }

        //Fetch user input into Login page
        private void fillAndSingInCurrentUser()
        {
            //Get email who typed into browser window
            string emailScript = $"document.getElementById('Email').value;";
            // The email and password reads are two separate asynchronous evaluations. Sign-in is
            // started from the password continuation using Email as it stands at that moment, and
            // Sing_In_PritezaLicenseAccount does nothing while either value is empty.
            _ = this.m_chromiumWebBrowser.EvaluateScriptAsync(emailScript).ContinueWith(x => {
                var response = x.Result;

                if (response.Success && response.Result != null)
                {
                    Email = response.Result.ToString();
                }
            });

            

            string successTestScript = $"document.getElementById('Password').value;";
            // Reads the live input value rather than the value attribute, so text typed by the
            // user is picked up.
            _ = m_chromiumWebBrowser.EvaluateScriptAsync(successTestScript).ContinueWith(x => {
                var response = x.Result;

                if (response.Success && response.Result != null)
                {
                    Password = response.Result.ToString();

                    Sing_In_PritezaLicenseAccount(Email, Password);

                }
            });
        }

        //Fetch user input from Registration page
        private void fillAndSingInCurrentUserAfterCreation()
        {
            //Get email who typed into browser window
            string emailScript = $"document.getElementById('Email').value;";
            // Same as the login path, but nothing is signed in here; the values wait in Email and
            // Password for the registration-success event.
            _ = this.m_chromiumWebBrowser.EvaluateScriptAsync(emailScript).ContinueWith(x => {
                var response = x.Result;

                if (response.Success && response.Result != null)
                {
                    Email = response.Result.ToString();
                }
            });


            //Get password who typed into browser window
            string passwordScript = $"document.getElementById('Password').value;";
            _ = this.m_chromiumWebBrowser.EvaluateScriptAsync(passwordScript).ContinueWith(x => {
                var response = x.Result;

                if (response.Success && response.Result != null)
                {
                    Password = response.Result.ToString();
                }
            });

        }

        /// <summary>
        /// Sets the element's value only when the element exists and its value is empty, so
        /// anything already typed is kept. The value is escaped with JavaScriptStringEncode before
        /// it goes into the single-quoted literal; the element id is inserted as given, and callers
        /// pass only constant ids. The script runs without awaiting its result.
        /// </summary>
        private void tryFillPageBrowserJQUERY(string page, string element, string value)
        {
            string script = @"let el = document.getElementById('" + element + "');" +
                        "if(el != undefined && el != null && (el.value == undefined || el.value == null || el.value == \"\")){" +
                            "el.value= '" + HttpUtility.JavaScriptStringEncode(value) + "';"+
                        "}";

            // Fill the HTML Page content by javascript
            this.m_chromiumWebBrowser.GetMainFrame()
                .EvaluateScriptAsync(
                    script,
                    "about:blank"
                );
        }

        //SingIn to current account
        private void Sing_In_PritezaLicenseAccount(string login, string pass)
        {
            // Both values must be non-empty; otherwise IsLogged keeps its previous value.
            if (string.IsNullOrEmpty(login) == false && string.IsNullOrEmpty(pass) == false)
            {
                IsLogged = Priteza360Helper.SingInPriteZa360Account(login, pass);
            }
        }

        //SingIn to current account after creation
        private void singInToLicenseAccountAfterLoginPageCreation(string login, string pass)
        {
            // Same guard as Sing_In_PritezaLicenseAccount, but uses the helper's after-creation
            // sign-in.
            if (string.IsNullOrEmpty(login) == false && string.IsNullOrEmpty(pass) == false)
            {
                IsLogged = Priteza360Helper.SingInPriteZaLicenseAccountAfterCreation(login, pass);
            }
        }

        //Download project and open it into PriteZa
        private void DownloadAndOpenProject(string projectID)
        {
            // The form is captured before closing so the later comparison with the project browser
            // form still works. Closing happens before the download, so the browser window is gone
            // while the project loads.
            Form parentForm = this.FindForm();
            parentForm?.Close();
            this.CloseParentForm?.Invoke(null, null);

            ProjectRecord downloadedProjectRecord = Priteza360Helper.DownloadProject(projectID, true, "");
                       
            // A failed download ends here, without ProjectDownloaded and without any prompt.
            if (downloadedProjectRecord == null) {
                return;
            }
            
            this.ProjectDownloaded?.Invoke(this, downloadedProjectRecord.ProjectFileName);
            
            // The server application only copies the project into a "Downloads PriteZa360" folder
            // under the projects path, creating it on demand, and shows any error in a message
            // box. Otherwise the project is opened.
            if(ProductVersionInfo.IsPriteZaServerApplication())
            {
                using (WaitCursor waitCursor = new WaitCursor()) {
                    try
                    {
                        // Create folder if it doesn't exist
                        string folderToCopy = Path.Combine(PritezaSettings.ProjectsPath, "Downloads PriteZa360");
                        
                        if (Directory.Exists(folderToCopy) == false) {
                            Directory.CreateDirectory(folderToCopy);
                        }

                        // Copy Project
                        Priteza.MiroTo.ProjectBrowser.ProjectOperations.Paste(SystemDialogController.Instance.ProjectBrowserForm, folderToCopy, new List<ProjectRecord>() { downloadedProjectRecord });
                    
                    }
                    catch (Exception ex) {
                        PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
                    }
                }
            }
            else
            {
                // Checked after ProjectDownloaded has fired, so listeners still see the file even
                // when opening is not allowed.
                if (AllowOpenSharedElements == false) {
                    return;
                }
                
                // Проверяем, сохранил ли пользователь проект перед залитием нового
                if (parentForm != SystemDialogController.Instance.ProjectBrowserForm) {                    
                    // The save prompt is called through OperationManager by signature string. If
                    // no operation is registered under it, the prompt is skipped; if the user
                    // picks Cancel, nothing is opened.
                    string signatureOfMethod = "void MiroTo::AskForSaveProjectIfModified(void)";
                    if (OperationManager.Exist(signatureOfMethod)) {
                        DialogResult result = (DialogResult)OperationManager.Execute(signatureOfMethod);

                        if (result == DialogResult.Cancel) {
                            return;
                        }
                    }
                }
                
                try {                    
                    // Load failures are reported through ErrorManager rather than thrown to the
                    // BeginInvoke caller.
                    Priteza360Helper.LoadProjectInFullScreen(downloadedProjectRecord);
                }
                catch(Exception ex) {
                    ErrorManager.Report("Priteza360ChromiumBrowser::DownloadAndOpenProject", ex);
                }
            
            }
        }

        //Download viplan project and open it into PriteZa
        private void DownloadAndOpenViPlanProject(string projectID)
        {
            // Same close-then-download order as DownloadAndOpenProject; a null file name stops
            // everything before any prompt.
            Form parentForm = this.FindForm();
            parentForm?.Close();
                       
            this.CloseParentForm?.Invoke(null, null);

            string viplanProjectFileName = Priteza360BrowserHelper.DownloadViPlanProject(projectID);

            if (viplanProjectFileName == null) {
                return;
            }
            
            // Проверяем, сохранил ли пользователь проект перед заливанием нового            
            if (parentForm != SystemDialogController.Instance.ProjectBrowserForm) {
                // Unlike the project path, this executes the save prompt without first checking
                // OperationManager.Exist.
                DialogResult result = (DialogResult)OperationManager.Execute("void MiroTo::AskForSaveProjectIfModified(void)");

                if (result == DialogResult.Cancel) {
                    return;
                }
            }
                       
            try {
                // The import runs as the LevelEditor operation with the downloaded file name;
                // failures are reported, not thrown.
                OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", viplanProjectFileName);
            }
            catch(Exception ex) {
                ErrorManager.Report("Priteza360ChromiumBrowser::DownloadAndOpenViPlanProject", ex);
            }
        }
        
        // Download Object3d file and place it into world
        private void DownloadObject3DAndAddToRoom(string projectID)
        {
            // Without permission to open, the form is closed and the object still downloaded, so
            // PritezaObject3dLoaded fires, but nothing is placed.
            if (AllowOpenSharedElements == false) {
                this.FindForm()?.Close();
                this.CloseParentForm?.Invoke(null, null);

                this.DownloadObject3D(projectID);                
                return;
            }
            
            GroupObject downloadedGroupObject = this.DownloadObject3D(projectID);
                        
            if (downloadedGroupObject != null)
            {                
                // A fresh DefaultConnector is assigned before placement; the form is closed only
                // after a successful download and placement.
                downloadedGroupObject.Connector = new DefaultConnector();
                DragDropHandler.PlaceVeltaZaObject(this, downloadedGroupObject);                

                this.FindForm()?.Close();
                this.CloseParentForm?.Invoke(null, null);
            }
        }
        
        // DownloadObject3DAndAddToDatabase
        private void DownloadObject3DAndAddToDatabase(string projectID) {
            GroupObject downloadedGroupObject = this.DownloadObject3D(projectID);
         
            // Only an object with exactly one child and one room object is added to the database;
            // anything else, or null, is silently skipped.
            if (downloadedGroupObject != null && downloadedGroupObject.Children.Count == 1 && downloadedGroupObject.RoomObjects.Count == 1)
            {
                RoomObject roomObjectTochange = downloadedGroupObject.RoomObjects[0];
                OperationManager.Execute("void ElneNo::AddRoomObjectToDatabase(RoomObject)", roomObjectTochange);
            }
        }

        // Download Object3D file and return downloaded Object3d file
        private GroupObject DownloadObject3D(string projectID) {
            // The event is raised even when the download returned null; callers check the returned
            // object themselves.
            GroupObject downloadedGroupObject = Priteza360BrowserHelper.DownloadVeltaZaObject(projectID);
                        
            if (this.PritezaObject3dLoaded != null) {
                this.PritezaObject3dLoaded(this, downloadedGroupObject);
            }
            
            return downloadedGroupObject;
        }
                
        // Page Loading state changed Event Handler.
        private async void EventLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
        {
            // The address is captured once and used for the footer and the registration check. The
            // script-injection check uses the frame URL from the event arguments instead.
            string currentUrl = this.m_chromiumWebBrowser.Address;
            this.CurrentSharedElementID = string.Empty;
            
            // Loading-state events are handled off the control's thread here, so UI changes are
            // queued with BeginInvoke; the check only avoids queuing when the bar is already
            // visible.
            if (args.IsLoading && this.m_progressBar.Visible == false) {
                this.BeginInvoke(new MethodInvoker(() => { this.ShowProgressBar(true); }));
            }
            
            if (args.IsLoading == false) { //On Load End
                if (this.CanShowButtonPanel(currentUrl)) {
                    // For a viewer link on an accepted domain ending in /Project/Viewer/42,
                    // CanShowButtonPanel sets the type "project" and returns true, and the id
                    // becomes "42", so the footer shows. With a trailing slash the last segment is
                    // empty, so the footer stays hidden.
                    this.CurrentSharedElementID = TryGetSharedElementIDFromViwerLink(currentUrl);                    
                    if (string.IsNullOrEmpty(this.CurrentSharedElementID) == false) {
                        this.ShowFooterPanel(true);
                    }
                    else {
                        this.ShowFooterPanel(false);
                    }
                }
                else {
                    this.ShowFooterPanel(false);
                }

                if (this.IsPortalUrl(args.Browser.MainFrame.Url)) {
                    string script = testModeScript;
                        
                    // The script is injected on every completed portal load, so page elements are
                    // rewired after each navigation and reload.
                    await this.m_chromiumWebBrowser.GetMainFrame()
                        .EvaluateScriptAsync(
                            script,
                            "about:blank"
                        ).ContinueWith(t => {
                            var response = t.Result;
                            if (response.Success && response.Result != null) {
                                string page = response.Result.ToString();
                                string outStr = page;
                            }
                        });
                }

                // Registration pages get their empty fields prefilled with customer data under a
                // wait cursor.
                if (this.IsRegitrationForm(currentUrl)) {
                    using (WaitCursor waitCursor = new WaitCursor()) {
                        TryFillCustomerFormIfNeed();                        
                    }
                }

                this.BeginInvoke(new MethodInvoker(() => { this.ShowProgressBar(false); }));
                                
                // The stored navigation is queued first and a refresh after it; the flag is
                // cleared at once, so the replay happens only on this load end.
                if (this.m_needGoToUrl) {                             
                    this.BeginInvoke(new Action(() => {
                        this.GotoUrl(this.m_addressNeedToGoIf);
                    }));
                    this.BeginInvoke(new Action(() => {
                        this.m_chromiumWebBrowser.Refresh();
                    }));
                    this.m_needGoToUrl = false;
                }
            }
        }
        
        // Show | Hide footer panel        
        private void ShowFooterPanel(bool visible) {
            // Visibility is set through the panel's own BeginInvoke because this runs from the
            // loading-state handler.
            this.m_panelBottom.BeginInvoke(new MethodInvoker(() => { this.m_panelBottom.Visible = visible; }));            
        }
        
        /// <summary>
        /// Creates the browser when the control first loads, so a host that never calls a Show
        /// method still gets the placeholder page.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.InitializeChromiumWebBrowserIfNeed();            
        }
                
        private void eventSingOutUser(object sender, EventArgs e) {
            this.IsLogged = false;
        }
        
        // SkinManager_SkinThemeChanged Event Handler.
        private void eventSkinThemeChanged(object sender, EventArgs e) {
            this.ApplySkinIcons();
        }
        
        private void ApplySkinIcons() {
            // Toolbar icons are fetched from the current skin at 16 pixels by path id; the handler
            // at eventSkinThemeChanged repeats this on every theme change.
            this.m_buttonBack.Icon = Get.SkinManager.GetIconById("\\Menu\\b_back.ico", 16);
            this.m_buttonForward.Icon = Get.SkinManager.GetIconById("\\Menu\\b_forward.ico", 16);
            this.m_buttonHome.Icon = Get.SkinManager.GetIconById("\\Menu\\b_home.ico", 16);
            this.m_buttonRefresh.Icon = Get.SkinManager.GetIconById("\\Menu\\b_refresh.ico", 16);
            this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();            
        }
        
        // ShowProgressBarState
        private void ShowProgressBar(bool show) {
            this.m_progressBar.Visible = show;
            // The style is forced to Marquee each time because page loading has no measurable
            // progress.
            this.m_progressBar.Style = ProgressBarStyle.Marquee;
        }
        
        private void eventButtonClickCancel(object sender, EventArgs e) {
            // Same close sequence as the JavaScript return events: close the own form first, then
            // notify the host.
            this.FindForm()?.Close();
            this.CloseParentForm?.Invoke(null, null);
        }
        
        private void eventButtonClickBack(object sender, EventArgs e) {
            this.Back();
        }
        
        private void eventButtonClickForward(object sender, EventArgs e) {
            this.Forward();
        }
        
        private void eventButtonClickRefresh(object sender, EventArgs e) {
            this.RefreshBrowser();
        }
        
        public void Back() {
            // Guarded by CanGoBack, so pressing Back at the start of history does nothing.
            if (this.m_chromiumWebBrowser.CanGoBack) {
                this.m_chromiumWebBrowser.Back();
            }
        }
        
        public void Forward() {
            if (this.m_chromiumWebBrowser.CanGoForward) {
                this.m_chromiumWebBrowser.Forward();
            }
        }
        
        /// <summary>
        /// Method NavigateTo go to current url address.
        /// </summary>
        /// <param name="url">URL Address.</param>
        public void NavigateTo(string url) {
            // Initializes if needed, then loads. If the native browser is not ready yet, the URL
            // is also stored so EventLoadingStateChanged loads it again once a page finishes.
            this.InitializeChromiumWebBrowserIfNeed();
            
            this.GotoUrl(url);
            if (this.m_chromiumWebBrowser != null && !this.m_chromiumWebBrowser.IsBrowserInitialized) {
                this.m_needGoToUrl = true;
                this.m_addressNeedToGoIf = url;
            }
        }
        
        // RefreshBrowser
        public void RefreshBrowser() {
            // Settings are applied again before a reload that ignores the cache.
            Priteza360BrowserHelper.InitializeCefSettings();
            this.m_chromiumWebBrowser.Reload(true);
        }
        
        // SetBrowserAsNeedRefresh
        public void SetBrowserAsNeedRefresh() {
            // An initialized browser is reloaded at once; otherwise the request is deferred until
            // TryRefreshBrowserIfNeed.
            if (this.m_chromiumWebBrowser != null && this.m_chromiumWebBrowser.IsBrowserInitialized) {
                this.RefreshBrowser();
                return;
            }
            
            this.m_needRefreshBrowser = true;
        }
        
        // TryRefreshBrowserIfNeed
        public void TryRefreshBrowserIfNeed() {
            // Host-called: the deferred reload runs only once the browser exists and is
            // initialized, and the flag is cleared only then.
            if (this.m_needRefreshBrowser && this.m_chromiumWebBrowser != null && this.m_chromiumWebBrowser.IsBrowserInitialized) {
                this.RefreshBrowser();
                this.m_needRefreshBrowser = false;
            }
        }
        
        private void eventButtonClickOk(object sender, EventArgs e) {
            // OK acts only on a viewer page: both the element id and the viewer type must be
            // present. An unknown type does nothing.
            if (string.IsNullOrEmpty(this.CurrentSharedElementID)) {
                return;
            }

            if (string.IsNullOrEmpty(this.CurrentViewerType)) { return; }

            // The stored type is already lower-case from CanShowButtonPanel, and the literals are
            // lowered too, so the comparisons do not depend on case.
            if (this.CurrentViewerType.ToLower() == "project") {
                this.DownloadAndOpenProject(this.CurrentSharedElementID);                
            }
            else if(this.CurrentViewerType.ToLower() == "ViPlanProject".ToLower())
            {
                this.DownloadAndOpenViPlanProject(this.CurrentSharedElementID);
            }
            else if(this.CurrentViewerType.ToLower() == "Object3D".ToLower())
            {
                this.DownloadObject3DAndAddToRoom(this.CurrentSharedElementID);
            }
        }
        
        // Go Home and login
        private void eventButtonClickGoHome(object sender, EventArgs e) {
            // Home re-runs the login flow with DefaultHomePage as the redirect target.
            this.ShowMainPage();
        }
        
        // Show MainPage
        /// <summary>
        /// Disposes the Chromium browser; the next InitializeChromiumWebBrowserIfNeed makes a new one.
        /// </summary>
        public void ReleaseBrowser() {
            // The browser is removed from the panel before disposal and the field cleared, so
            // m_isInitialized can reset and the next InitializeChromiumWebBrowserIfNeed creates a
            // new instance. Pending URL and refresh flags are left as they are.
            if (m_chromiumWebBrowser == null) return;
            m_webBrowserPanel.Controls.Remove(m_chromiumWebBrowser);
            m_chromiumWebBrowser.Dispose();
            m_chromiumWebBrowser = null;
            m_isInitialized = false;
        }

        public void ShowMainPage() {
            this.LoginOnSite(this.DefaultHomePage);
            
        }
        
        // Show MyAlbumPage
        public void ShowMyAlbumPage() {
            // When both this control and the helper report a login, the current page stays and no
            // navigation happens.
            if (this.IsLogged && Priteza360Helper.PriteZa360AccountIsLoggedIn()) {
                return;
            }
            
            this.LoginOnSite("MyAlbum");
        }
        
        // Show WelcamScreenPage
        public void ShowWelcamScreenPage() {
            if (this.IsLogged && Priteza360Helper.PriteZa360AccountIsLoggedIn()) {
                return;
            }
            
            this.LoginOnSite("WelcamScreen");
        }

        // Show Settings For Online Item
        public void ShowOnlineItemSettings(string itemID)
        {
            // The redirect token joins a prefix and the id, for example "Settings_17" for item 17.
            this.LoginOnSite("Settings_"+ itemID);
        }
        /// <summary>
        /// Method shows specific remote album by id;
        /// </summary>
        /// <param name="albumId">Album Id</param>
        public void ShowSpecificAlbumPage(int albumId)
        {
            // For album 5 the redirect token is "AlbumID_5".
            this.LoginOnSite("AlbumID_" + albumId);
        }

        // ShowMyProjects - Show OnlineProjects Page
        public void ShowOnlineProjectsPage() {
            this.LoginOnSite("OnlineProjects");
        }
        
        // Show My3DModels Page
        public void Show3DObjects() {
            if (this.IsLogged && Priteza360Helper.PriteZa360AccountIsLoggedIn()) {
                return;
            }
            
            this.LoginOnSite("Models3D");
        }

        /// <summary>
        /// Method shows item viewer;
        /// </summary>
        /// <param name="itemID">item ID</param>
        public void ShowOnlineItemViewer(int itemID)
        {
            // For item 12 the redirect token is "Viewer_12".
            this.LoginOnSite("Viewer_" + itemID);
        }
        
        // Login On PritezaPublishing Site
        public void LoginOnSite(string redirectTo) {
            // Convenience overload: login state, account name and password come from the helper
            // and the settings at call time.
            this.LoginOnSite(redirectTo, 
                Priteza360Helper.PriteZa360AccountIsLoggedIn(),
                PritezaSettings.GetPriteza360AccountName(), 
                PritezaSettings.GetPriteza360AccountPassword()
            );
        }
        
        // Login On PritezaPublishing Site
        public void LoginOnSite(string redirectTo, bool accountIsLoggedIn, string login, string password) {
            // The browser is created first so GotoUrl has a target. A logged-in account uses the
            // embedded-login endpoint with the name and the transformed password, both
            // URL-escaped. Otherwise the anonymous endpoint is used and IsLogged stays unchanged.
            // redirectTo and the other values are inserted unescaped, so a redirect token must not
            // contain characters such as & or #.
            this.InitializeChromiumWebBrowserIfNeed();

            string url = string.Empty;
            if (accountIsLoggedIn) {
                // The password goes through HideString and then EncryptToString before it is
                // placed in the query string.
                string hiddenPassword = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(password));

                var hardware = GetHardwareId();
                url = $"https://{ this.PritezaPublishingHost}/Account/LoginEmbeddedBrowser?username={Uri.EscapeDataString(login ?? string.Empty)}&password={Uri.EscapeDataString(hiddenPassword ?? string.Empty)}&language={PritezaSettings.CurrentUserSettings.CurrentLanguage}&redirectTo={redirectTo}&customerId={PritezaSettings.CurrentUserSettings.CurrentCustomerID}&hardwareId={ hardware }&appVersion={ProductVersionInfo.ProductVersion}&productName={ProductVersionInfo.ProductName}&DocumentVersion={ProductVersionInfo.DocumentVersion}&buildName={ProductVersionInfo.GetBuildName()}&platform={ApplicationPlatform.GetPlatform()}";
                
                this.IsLogged = true;
            }
            else {
                var hardware = GetHardwareId();
                url = $"https://{ this.PritezaPublishingHost}/Account/LoginAnonymousEmbeddedBrowser?language={PritezaSettings.CurrentUserSettings.CurrentLanguage}&redirectTo={redirectTo}&customerId={PritezaSettings.CurrentUserSettings.CurrentCustomerID}&hardwareId={hardware}&appVersion={ProductVersionInfo.ProductVersion}&productName={ProductVersionInfo.ProductName}&DocumentVersion={ProductVersionInfo.DocumentVersion}&buildName={ProductVersionInfo.GetBuildName()}&platform={ApplicationPlatform.GetPlatform()}";
            }

            this.GotoUrl(url);

            // Same pending-navigation rule as NavigateTo: an uninitialized browser gets the URL
            // replayed at the next load end.
            if ( this.m_chromiumWebBrowser != null && this.m_chromiumWebBrowser.IsBrowserInitialized == false) {
                this.m_needGoToUrl = true;
                this.m_addressNeedToGoIf = url;
            }
        }

        /// <summary>
        /// Method handles enter in customerprojectpage with all informations
        /// </summary>
        public void LoginToCustomerProjectsPage()
        {
            // Uses the customer endpoints, adds the skin's theme value and sends no redirect.
            // Unlike LoginOnSite it neither initializes the browser nor stores a pending URL, so
            // it has an effect only when the browser already exists.
            if(Priteza360Helper.PriteZa360AccountIsLoggedIn())
            {
                string hiddenPassword = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
                
                string url = "https://" + this.PritezaPublishingHost + "/Account/LoginEmbeddedCustomerBrowser?username=" + Uri.EscapeDataString(PritezaSettings.GetPriteza360AccountName() ?? string.Empty) + "&password=" + Uri.EscapeDataString(hiddenPassword ?? string.Empty) +
                    "&language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage + "&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID + "&hardwareId=" + GetHardwareId() + 
                    "&appVersion=" + ProductVersionInfo.ProductVersion + "&productName=" + ProductVersionInfo.ProductName + "&DocumentVersion=" + ProductVersionInfo.DocumentVersion + 
                    "&buildName=" + ProductVersionInfo.GetBuildName() + "&theme=" + PritezaSettings.CurrentUserSettings.CurrentSkin.URL;

                this.GotoUrl(url);
                this.IsLogged = true;

            }
            else
            {
                // The anonymous customer URL carries no hardware id or build name.
                string url = "https://" + this.PritezaPublishingHost + "/Account/LoginAnonymousCustomerBrowser?language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                    "&customerId=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID + 
                    "&appVersion=" + ProductVersionInfo.ProductVersion + "&productName=" + ProductVersionInfo.ProductName + "&DocumentVersion=" + ProductVersionInfo.DocumentVersion + 
                    "&theme=" + PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                this.GotoUrl(url);
            }

        }
                
        /// <summary>
        /// With no browser this silently does nothing, so callers that need one initialize it
        /// first.
        /// </summary>
        private void GotoUrl(string url) {            
            if (m_chromiumWebBrowser != null) {
                m_chromiumWebBrowser.Load(url);
            }            
        }

        /// <summary>
        /// Method handles enters in customerprojectview with all informations
        /// </summary>
        public void ShowCustomerProjectsPage() {
            // The company gallery goes through the regular login flow with "CompanyGallery" as the
            // redirect token.
            this.LoginOnSite("CompanyGallery");
        }
        
        // GetHardwareId
        private string GetHardwareId() {
            // The id is computed once per instance; an empty result is computed again on the next
            // call.
            if (string.IsNullOrEmpty(this.m_generatedHardwareID)) {
                this.m_generatedHardwareID = StringCoderHelper.GetLongHardwareID();
            }
            
            return this.m_generatedHardwareID;
        }
        
        // CanShowButtonPanel.
        public bool CanShowButtonPanel(string url) {
            // Returns true only for viewer links whose segment before a whole "viewer" segment is
            // project, object3d or viplanproject, compared in lower case. CurrentViewerType is
            // written whenever the viewer-link check passes, even when the result is false. If no
            // segment equals "viewer", pageName ends as the last segment.
            if (string.IsNullOrEmpty(url)) {
                return false;
            }

            bool isViewerLink = this.IsViewerLink(url);
            if (isViewerLink == false) {
                return false;
            }

            string[] tokensWithPageAndID = url.Split(new char[] { '/' });
            string pageName = string.Empty;
            
            foreach (string token in tokensWithPageAndID) {
                if (token.ToLower() == "viewer") {
                    break;
                }
                
                pageName = token.ToLower();
            }
            
            this.CurrentViewerType = pageName;
            return pageName == "Project".ToLower() || pageName == "Object3D".ToLower() || pageName == "ViPlanProject".ToLower();
        }
        
        public bool IsRegitrationForm(string url) {
            // && binds tighter than ||, so this is true when either accepted domain matches and
            // the lower-cased URL contains "account/register".
            return IsHostInDomain(url, "priteza360.com") && url.ToLower().Contains("account/register") || IsHostInDomain(url, "priteza.de") && url.ToLower().Contains("account/register");
        }
        
        public bool IsViewerLink(string url) {
            // Same structure as IsRegitrationForm, matching any URL on an accepted domain whose
            // lower-cased text contains "viewer" anywhere.
            return IsHostInDomain(url, "priteza360.com") && url.ToLower().Contains("viewer") || IsHostInDomain(url, "priteza.de") && url.ToLower().Contains("viewer");
        }

        // Checks whether the url is an http(s) address on the given domain or one of its subdomains
        private static bool IsHostInDomain(string url, string domain) {
            // Only absolute http or https URLs qualify. The host must equal the domain or end with
            // "." plus the domain, so for domain d.tld the host a.d.tld matches and xd.tld does
            // not. Both sides are compared in lower case.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(domain)) {
                return false;
            }

            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) == false ||
                (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)) {
                return false;
            }

            string host = uri.Host.ToLowerInvariant();
            string lowerDomain = domain.ToLowerInvariant();
            return host == lowerDomain || host.EndsWith("." + lowerDomain, StringComparison.Ordinal);
        }

        // Checks whether the url belongs to the publishing portal
        private bool IsPortalUrl(string url) {
            // A URL matches when its host equals the configured publishing host, ignoring case and
            // port; otherwise the fallback domain check decides.
            if (string.IsNullOrEmpty(url)) {
                return false;
            }

            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) &&
                Uri.TryCreate("https://" + this.PritezaPublishingHost, UriKind.Absolute, out Uri portalUri) &&
                string.Equals(uri.Host, portalUri.Host, StringComparison.OrdinalIgnoreCase)) {
                return true;
            }

            return IsHostInDomain(url, "priteza.de");
        }
        
        /// <summary>
        /// Returns the text after the last '/', for example "42" for a URL ending in /Viewer/42 and
        /// "" when the URL ends with a slash. It is called only after CanShowButtonPanel has ruled
        /// out a null or empty URL.
        /// </summary>
        public static string TryGetSharedElementIDFromViwerLink(string uri) {
            string copyUri = uri;
            string[] removeWholeLink = copyUri.Split(new char[] { '/' });
            return removeWholeLink[removeWholeLink.Length - 1];
        }

        // Fill customer data
        private void TryFillCustomerFormIfNeed() {
            // Each field is filled only if empty on the page. PritezaEmail reuses the customer
            // email, and CountryID is the current region's two-letter code, such as "US".
            CustomerInformation user = Priteza360Helper.GetCustomerInfo(false);

            //Name, Email, CustomerID, Company, ApplicationName, ProductName, ProductVersion, ProductBuildName, OSVersion, DnSerialNumber
            this.tryFillPageBrowserJQUERY("Registration", "UserName", user.Name);
            this.tryFillPageBrowserJQUERY("Registration", "Email", user.Email);
            this.tryFillPageBrowserJQUERY("Registration", "CustomerID", user.CustomerID);
            this.tryFillPageBrowserJQUERY("Registration", "HardwareID", user.HardwareID);

            this.tryFillPageBrowserJQUERY("Registration", "Company", user.Company);

            this.tryFillPageBrowserJQUERY("Registration", "PritezaEmail", user.Email);
            this.tryFillPageBrowserJQUERY("Registration", "CountryID", RegionInfo.CurrentRegion.TwoLetterISORegionName);
            this.tryFillPageBrowserJQUERY("Registration", "ApplicationName", user.ApplicationName);
            this.tryFillPageBrowserJQUERY("Registration", "ProductName", user.ProductName);
            this.tryFillPageBrowserJQUERY("Registration", "ProductVersion", user.ProductVersion);
            this.tryFillPageBrowserJQUERY("Registration", "ProductBuildName", user.ProductBuildName);
            this.tryFillPageBrowserJQUERY("Registration", "OSVersion", user.OSVersion);
            this.tryFillPageBrowserJQUERY("Registration", "DnSerialNumber", user.DnSerialNumber);       
        }
                
        /// <summary>
        /// Only the designer container is disposed explicitly; the base call disposes the child
        /// controls, including the browser while it is still in m_webBrowserPanel.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-created controls: the browser panel docked Fill, the top toolbar with its
        /// buttons and progress bar, and the bottom panel with OK and Cancel, which stays hidden
        /// until a viewer link loads.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Panel m_webBrowserPanel;
        private AdvancedPanel m_panelTopToolbar;
        private AdvancedButton m_buttonRefresh;
        private AdvancedButton m_buttonForward;
        private AdvancedButton m_buttonBack;
        private AdvancedButton m_buttonHome;
        private Priteza.Framework.UI.AdvancedProgressBar m_progressBar;
        private System.Windows.Forms.Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        
        // This method is required for Windows Forms designer support. Do not change the method contents inside the source code editor. The Forms designer might not be able to load this method if it was changed manually.
        private void InitializeComponent() {
            this.m_webBrowserPanel = new System.Windows.Forms.Panel();
            this.m_panelTopToolbar = new AdvancedPanel();
            this.m_progressBar = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_buttonRefresh = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonForward = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBack = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonHome = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelTopToolbar.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_webBrowserPanel
            // 
            this.m_webBrowserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowserPanel.Location = new System.Drawing.Point(0, 54);
            this.m_webBrowserPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_webBrowserPanel.MinimumSize = new System.Drawing.Size(40, 38);
            this.m_webBrowserPanel.Name = "m_webBrowserPanel";
            this.m_webBrowserPanel.Size = new System.Drawing.Size(1960, 1138);
            this.m_webBrowserPanel.TabIndex = 1;
            // 
            // m_panelTopToolbar
            // 
            this.m_panelTopToolbar.Advanced3DBorder = false;
            this.m_panelTopToolbar.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopToolbar.BottomBorder = false;
            this.m_panelTopToolbar.Controls.Add(this.m_progressBar);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonRefresh);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonForward);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonBack);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonHome);
            this.m_panelTopToolbar.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopToolbar.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelTopToolbar.IgnoreSkin = false;
            this.m_panelTopToolbar.IsCurrent = false;
            this.m_panelTopToolbar.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopToolbar.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelTopToolbar.Name = "m_panelTopToolbar";
            this.m_panelTopToolbar.NeedPaintDeepness = false;
            this.m_panelTopToolbar.Size = new System.Drawing.Size(1960, 54);
            this.m_panelTopToolbar.TabIndex = 0;
            this.m_panelTopToolbar.TopBorder = false;
            this.m_panelTopToolbar.UseGradient = false;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_progressBar.Location = new System.Drawing.Point(1582, 6);
            this.m_progressBar.Margin = new System.Windows.Forms.Padding(6);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(372, 40);
            this.m_progressBar.TabIndex = 4;
            this.m_progressBar.Visible = false;
            // 
            // m_buttonRefresh
            // 
            this.m_buttonRefresh.ActiveTextColor = false;
            this.m_buttonRefresh.AdvancedMode = false;
            this.m_buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonRefresh.AutoCheck = false;
            this.m_buttonRefresh.AutoScaleIcon = false;
            this.m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRefresh.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRefresh.Checked = false;
            this.m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRefresh.Description = "Refresh";
            this.m_buttonRefresh.DisabledIcon = null;
            this.m_buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRefresh.Icon = null;
            this.m_buttonRefresh.IconMouseDown = null;
            this.m_buttonRefresh.IconMouseOver = null;
            this.m_buttonRefresh.Id = null;
            this.m_buttonRefresh.IgnoreSkin = false;
            this.m_buttonRefresh.Location = new System.Drawing.Point(216, 0);
            this.m_buttonRefresh.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRefresh.ShowDialogIndicator = false;
            this.m_buttonRefresh.ShowSettingsIndicator = false;
            this.m_buttonRefresh.Size = new System.Drawing.Size(64, 54);
            this.m_buttonRefresh.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonRefresh.TabIndex = 3;
            this.m_buttonRefresh.TextAntiAlias = false;
            this.m_buttonRefresh.TextOffset = 0;
            this.m_buttonRefresh.UseOverline = false;
            this.m_buttonRefresh.UseRightLine = false;
            this.m_buttonRefresh.UseVisualStyleBackColor = false;
            this.m_buttonRefresh.Click += new System.EventHandler(this.eventButtonClickRefresh);
            // 
            // m_buttonForward
            // 
            this.m_buttonForward.ActiveTextColor = false;
            this.m_buttonForward.AdvancedMode = false;
            this.m_buttonForward.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonForward.AutoCheck = false;
            this.m_buttonForward.AutoScaleIcon = false;
            this.m_buttonForward.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonForward.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonForward.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonForward.Checked = false;
            this.m_buttonForward.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonForward.Description = "Forward";
            this.m_buttonForward.DisabledIcon = null;
            this.m_buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonForward.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonForward.Icon = null;
            this.m_buttonForward.IconMouseDown = null;
            this.m_buttonForward.IconMouseOver = null;
            this.m_buttonForward.Id = null;
            this.m_buttonForward.IgnoreSkin = false;
            this.m_buttonForward.Location = new System.Drawing.Point(152, 0);
            this.m_buttonForward.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonForward.Name = "m_buttonForward";
            this.m_buttonForward.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonForward.ShowDialogIndicator = false;
            this.m_buttonForward.ShowSettingsIndicator = false;
            this.m_buttonForward.Size = new System.Drawing.Size(64, 54);
            this.m_buttonForward.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonForward.TabIndex = 2;
            this.m_buttonForward.TextAntiAlias = false;
            this.m_buttonForward.TextOffset = 0;
            this.m_buttonForward.UseOverline = false;
            this.m_buttonForward.UseRightLine = false;
            this.m_buttonForward.UseVisualStyleBackColor = false;
            this.m_buttonForward.Click += new System.EventHandler(this.eventButtonClickForward);
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.ActiveTextColor = false;
            this.m_buttonBack.AdvancedMode = false;
            this.m_buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonBack.AutoCheck = false;
            this.m_buttonBack.AutoScaleIcon = false;
            this.m_buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBack.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonBack.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBack.Checked = false;
            this.m_buttonBack.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBack.Description = "Back";
            this.m_buttonBack.DisabledIcon = null;
            this.m_buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonBack.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBack.Icon = null;
            this.m_buttonBack.IconMouseDown = null;
            this.m_buttonBack.IconMouseOver = null;
            this.m_buttonBack.Id = null;
            this.m_buttonBack.IgnoreSkin = false;
            this.m_buttonBack.Location = new System.Drawing.Point(88, 0);
            this.m_buttonBack.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBack.ShowDialogIndicator = false;
            this.m_buttonBack.ShowSettingsIndicator = false;
            this.m_buttonBack.Size = new System.Drawing.Size(64, 54);
            this.m_buttonBack.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonBack.TabIndex = 1;
            this.m_buttonBack.TextAntiAlias = false;
            this.m_buttonBack.TextOffset = 0;
            this.m_buttonBack.UseOverline = false;
            this.m_buttonBack.UseRightLine = false;
            this.m_buttonBack.UseVisualStyleBackColor = false;
            this.m_buttonBack.Click += new System.EventHandler(this.eventButtonClickBack);
            // 
            // m_buttonHome
            // 
            this.m_buttonHome.ActiveTextColor = false;
            this.m_buttonHome.AdvancedMode = false;
            this.m_buttonHome.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonHome.AutoCheck = false;
            this.m_buttonHome.AutoScaleIcon = false;
            this.m_buttonHome.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHome.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonHome.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHome.Checked = false;
            this.m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonHome.Description = "Home";
            this.m_buttonHome.DisabledIcon = null;
            this.m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonHome.Icon = null;
            this.m_buttonHome.IconMouseDown = null;
            this.m_buttonHome.IconMouseOver = null;
            this.m_buttonHome.Id = null;
            this.m_buttonHome.IgnoreSkin = false;
            this.m_buttonHome.Location = new System.Drawing.Point(24, 0);
            this.m_buttonHome.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonHome.Name = "m_buttonHome";
            this.m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHome.ShowDialogIndicator = false;
            this.m_buttonHome.ShowSettingsIndicator = false;
            this.m_buttonHome.Size = new System.Drawing.Size(64, 54);
            this.m_buttonHome.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonHome.TabIndex = 0;
            this.m_buttonHome.TextAntiAlias = false;
            this.m_buttonHome.TextOffset = 0;
            this.m_buttonHome.UseOverline = false;
            this.m_buttonHome.UseRightLine = false;
            this.m_buttonHome.UseVisualStyleBackColor = false;
            this.m_buttonHome.Click += new System.EventHandler(this.eventButtonClickGoHome);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1192);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1960, 135);
            this.m_panelBottom.TabIndex = 2;
            this.m_panelBottom.Visible = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(1626, 12);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(148, 115);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.eventButtonClickCancel);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(1786, 12);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(148, 115);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.eventButtonClickOk);
            // 
            // Priteza360ChromiumBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_webBrowserPanel);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_panelTopToolbar);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "Priteza360ChromiumBrowser";
            this.Size = new System.Drawing.Size(1960, 1327);
            this.m_panelTopToolbar.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}

#pragma warning restore 1591
