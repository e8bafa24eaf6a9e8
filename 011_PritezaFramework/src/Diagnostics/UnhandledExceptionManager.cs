/*
 * Records each run of the application in a binary session file under the Sessions folder of the
 * user data folder, so the next start can judge whether the previous run ended badly and send an
 * emergency report. The constructor picks the file and loads the previous record. The two start
 * methods check that record, create the current one and start a two-minute timer. The timer
 * refreshes the current record, retries unsent reports and looks for another live run of the same
 * user. The previous record stays on disk until it is reported or found to have ended correctly,
 * and only then is the current record written over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Priteza.Framework;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;
using System.Runtime.Serialization;
using System.Net.NetworkInformation;
using Priteza.Framework.Util;
using Microsoft.Win32;
using System.Security.Principal;
using System.Management;
using System.Threading;
using System.Timers;
using System.Threading.Tasks;
using Priteza.Framework.UI;
using Priteza.Framework.Edition;

namespace Priteza.Framework.Diagnostics
{
    public class UnhandledExceptionManager
    {
        /// <summary>
        /// Upper bound on emergency reports per run; the counter it limits advances only when an
        /// internet check succeeds after a send attempt.
        /// </summary>
        private const int MAX_SENDING_EMERGENCY_REPORTS = 3;
        private System.Timers.Timer _timerStatistics;
        private IUnhandledExceptionReporter _reporter;
        /// <summary>
        /// Reporter passed to StartSessionAsync, used for previous runs that died before their main
        /// form loaded, and used by the timer when SetReporter was never called.
        /// </summary>
        private IUnhandledExceptionReporter _reporterAfterMainFormLoad;
        private WindowsSessionApplicationInfo _currentCheckSessionInfo;
        private  WindowsSessionApplicationInfo _lastExistSessionApplicationInfo;
        private string _checkSessionFilePath;
        private string _checkSessionFinder;
        /// <summary>
        /// Serves both as the refresh timer interval and as the age limit for a live record: a
        /// record whose EndTime is older than this belongs to a run that has stopped refreshing.
        /// </summary>
        private const double SessionExpiredTime = 120000; //2 min
        private static UnhandledExceptionManager _instance;
        /// <summary>
        /// Static, so only one concurrent-session check runs at a time across all callers of
        /// CheckConcurrentSessionsInSeparateThread.
        /// </summary>
        private static bool _isBusyCheckSameSessions = false;
        private int _sendedEmergencyReportsCounter = 0;
        /// <summary>
        /// The flag is sucessfull sended, managed by reporter with format "service interface"
        /// </summary>
        static private bool _isSuccessReport = false;
        /// <summary>
        /// Static because the nested record's UpdateData reads it directly on every refresh.
        /// </summary>
        static private string _activeBrowserName;
        /// <summary>
        /// is Task, With run the checker, so that the ability possible single run task
        /// </summary>
        private Task _beginCheckingTask;
        /// <summary>
        /// flag is busy during checking WindowsSessionApplicationInfo, needed for prevent the concurrency call the checking the session
        /// and prevent on cross checking during change the WindowSession
        /// </summary>
        private bool _isBusyCheckWindowsSessionApplicationInfo;
        //for VRAy Monitoring
        private static bool _isStartVRayRender=false;
        /// <summary>
        /// Copied into whichever record is saved next once MonitorStartVRay has set it; nothing
        /// here resets it.
        /// </summary>
        private static DateTime _startVRayRenderDate;

        /// <summary>
        /// Gets a value indicating whether this instance is init.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is init; otherwise, <c>false</c>.
        /// </value>
        public static bool IsInit { get; private set; }

        /// <summary>
        /// Filled from the previous record by StartSessionAsync when that record's activity was not
        /// yet reported, and zeroed by ClearUserActivityInfo.
        /// </summary>
        public Int64 ActiveUserTimeForReport { get; set; }
        public uint AmountCreatedProjectsForReport { get; set; }


        private UnhandledExceptionManager()
        {
            try
            {
                string settingsFolder = Framework.Instance.GetSettingsFolder();
                string settingsXml = Framework.Instance.GetSettingsXMLName();
                string settingsXmlPath = Path.Combine(settingsFolder, settingsXml);
                string userDataPath = settingsFolder;
                if (File.Exists(settingsXmlPath))
                {
                    userDataPath = FastSettingsLoader.GetSettingsStringById("userdata-folder", settingsXmlPath);
                    var allUserSettings = FastSettingsLoader.GetSettingsStringById("all-users-data-path", settingsXmlPath);
                    //if all user is set, then could change this 
                    if (Directory.Exists(allUserSettings))
                        userDataPath = allUserSettings;
                }

                // Returning here leaves the file path null, so later saves and deletes do nothing.
                if (string.IsNullOrEmpty(userDataPath))
                    return;

                string sessionReportFolder = Path.Combine(userDataPath, "Sessions");
                _checkSessionFinder = sessionReportFolder;
                if (!Directory.Exists(sessionReportFolder))
                    Directory.CreateDirectory(sessionReportFolder);

                //prevzemi info za tekovniot windows user
                string userName = WindowsIdentity.GetCurrent().Name;
                string userSessionFile = userName.Replace("\\", ".") + ".se";
                _checkSessionFilePath = Path.Combine(sessionReportFolder, userSessionFile);
                _lastExistSessionApplicationInfo  = GetAppDomainInfo(_checkSessionFilePath );
                //najdi sesija na toj user
                WindowsUserSessionInfo usessionInfo = WindowsUserSessionInfoHelper.GetCurrentUserSessionInfo();
                // All sessions of this account, used below to tell whether a second Windows
                // session is in play.
                var usessions = WindowsUserSessionInfoHelper.GetUserSessionsInfo(userName);
                string newSessionFolder = Path.Combine(sessionReportFolder, userName.Replace("\\", "."));
                string newSessionFilePath = Path.Combine(newSessionFolder, usessionInfo.UserSessionID + ".se");
                bool isSessionFileSelected = false;
                if (_lastExistSessionApplicationInfo != null)
                {
                    //proveri dali so ovaa sesija postoi od moj tip aplikacija, samo ako postojat pove5e sesii 
                    if (_lastExistSessionApplicationInfo.WindowsUserSessionID != usessionInfo.UserSessionID && usessions.Count > 1)
                    {
                        if (_lastExistSessionApplicationInfo.EndTime > System.DateTime.Now.AddMilliseconds(-SessionExpiredTime))
                        {
                            if (!Directory.Exists(newSessionFolder))
                                Directory.CreateDirectory(newSessionFolder);

                            _checkSessionFilePath = newSessionFilePath;
                            // Gives null when this Windows session has no file yet; with nothing
                            // pending, the current record can then be saved at once.
                            _lastExistSessionApplicationInfo  = GetAppDomainInfo(_checkSessionFilePath );
                            isSessionFileSelected = true;
                        }
                    }
                }
                // cek f-ja so najdena sesija koja pripagja na toj user
                if (!isSessionFileSelected && Directory.Exists(newSessionFolder))
                {
                    string sessionfilePathExist = newSessionFilePath;
                    if (File.Exists(sessionfilePathExist))
                    {
                        _checkSessionFilePath = sessionfilePathExist;
                        _lastExistSessionApplicationInfo  = GetAppDomainInfo(_checkSessionFilePath );
                    }
                }
                IsInit = true;

                // Attached only after a successful setup, so lock, unlock and remote switches are
                // recorded from here on.
                Microsoft.Win32.SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the switch reason on the current record and saves on the event's thread;
        /// GetDeadApplicationSessionInfo later uses that reason to decide whether a record is live.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (_currentCheckSessionInfo != null)
                _currentCheckSessionInfo.CurrentWindowsUserSessionState = e.Reason;
             UpdateCheckerSessionInfo();
        }


        /// <summary>
        /// Returns the records that still look live. Each one was refreshed within the last two
        /// minutes, is in an active Windows connect state, last switched to a connect, logon,
        /// unlock or remote-control state, and has no closed main form. Every .se file under the
        /// Sessions folder is read, including per-session subfolders, so this run's own record is
        /// normally among the results; unreadable files are skipped.
        /// </summary>
        List<WindowsSessionApplicationInfo> GetDeadApplicationSessionInfo()
        {
            var result = new List<WindowsSessionApplicationInfo>();
            var files = Directory.GetFiles(_checkSessionFinder, "*.se", SearchOption.AllDirectories);
            foreach (var fileSession in files)
            {
                var appinfo = GetAppDomainInfo(fileSession);
                if (appinfo == null)
                    continue;

                //da proveram dal e expired data. kolku dolgo e nazad dobien update od tama, (ako updateot e mnogu daleku znaci ne e vo tek aplikacijata)
               if (appinfo.EndTime < System.DateTime.Now.AddMilliseconds(-SessionExpiredTime))
              {
                   continue;
                }

               if (appinfo.WindowsUserConnectStateID != (int)WindowsUserConnectsState.WTSActive)
                    continue;

                //da proveram dal rabo za windowsUsersession
                if (appinfo.CurrentWindowsUserSessionState != SessionSwitchReason.ConsoleConnect &&
                    appinfo.CurrentWindowsUserSessionState != SessionSwitchReason.RemoteConnect &&
                    appinfo.CurrentWindowsUserSessionState != SessionSwitchReason.SessionLogon &&
                    appinfo.CurrentWindowsUserSessionState != SessionSwitchReason.SessionRemoteControl &&
                    appinfo.CurrentWindowsUserSessionState != SessionSwitchReason.SessionUnlock)
                {
                    continue;
                }

                // A record whose main form closed belongs to a run that is shutting down, not to a
                // competing one.
                if (appinfo.MainFormSuccessClose == true)
                    continue;
              
                result.Add(appinfo);
            }
            return result;
        }

        /// <summary>
        /// Created on first access; the constructor reads settings and session files, so the first
        /// access does that work.
        /// </summary>
        public static UnhandledExceptionManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UnhandledExceptionManager();
                return _instance;
            }
        }

        /// <summary>
        /// Namestuje kako validno zatvorena sesija
        /// </summary>
        public void CurrentWindowsSessionEnded()
        {

            if (_currentCheckSessionInfo!=null)
                _currentCheckSessionInfo.CurrentWindowsSessionEndedCorrect = true;
          
            UpdateCheckerSessionInfo();
        }


        /// <summary>
        /// Checks whether another session of the same user is already running.
        /// </summary>
        /// <returns>true if this session can work</returns>
        public bool CanRunConcurrentSession()
        {
            bool isCanWork=true;
            List<WindowsSessionApplicationInfo> runnedWindowSessions = null;
            if(TryGetIfLastExistWindowsSession(out runnedWindowSessions))
            {
                    foreach (var session in runnedWindowSessions)
                    {
                        //proverka da ne e istiot windows session id kade se naoga najden user
                        if (session.WindowsUserName == WindowsIdentity.GetCurrent().Name && session.WindowsLoginSessionID == ClsLookupAccountName.GetLogonId())
                        {
                            isCanWork = false;
                        }
                    }
              
             }
            return isCanWork;
        }


        /// <summary>
        /// Collects the live records whose Windows session is currently active and whose product
        /// name matches this build, drops the one with the earliest StartDate and reports whether
        /// any remain. With fewer than two live records it returns false at once. Example: matching
        /// records started at 9:00, 9:05 and 9:10 give back the 9:05 and 9:10 ones and true.
        /// </summary>
        private bool TryGetIfLastExistWindowsSession(out List<WindowsSessionApplicationInfo> lastExistWindowsSession)
        {
            lastExistWindowsSession = new List<WindowsSessionApplicationInfo>();
            var runnedWindowSessions = GetDeadApplicationSessionInfo();

            if (runnedWindowSessions.Count <= 1)
                return false;

            WindowsSessionApplicationInfo currentSessionApp = runnedWindowSessions[0];

            if(runnedWindowSessions.Count>0)
            {
                //zemi go prviot windows session application info so windows sessionid
                currentSessionApp = runnedWindowSessions[0];
            }

            // Queried once, so every record is matched against the same snapshot of the machine's
            // sessions.
            var currentWindowsUsersessionsInfo = (WindowsUserSessionInfoHelper.GetUsersSessionsInfo());
            foreach (var application in runnedWindowSessions)
            {
                bool isWindowsUserSessionExist = false;
                foreach (var item in currentWindowsUsersessionsInfo)
                {
                    //da e istoimena aplikacija, so ista aktivna sesija
                    if (application.WindowsUserSessionID == item.UserSessionID && application.ProductName==ProductVersionInfo.ProductName && item.ConnectState == WindowsUserConnectsState.WTSActive)
                    {
                        isWindowsUserSessionExist = true;
                        break;
                    }
                   }
                if (isWindowsUserSessionExist)
                {
                    lastExistWindowsSession.Add(application);
                    if (application.StartDate < currentSessionApp.StartDate)
                        currentSessionApp = application;
                }
            }
            if (lastExistWindowsSession.Count > 0)
            {
                lastExistWindowsSession.Remove(currentSessionApp);
            }
            return lastExistWindowsSession.Count > 0;
        }

        /// <summary>
        /// Reads one record from a session file. It returns null when the file is missing, cannot
        /// be opened or deserialized, or holds another type. Read sharing lets several runs read
        /// the same file at once.
        /// </summary>
        private  WindowsSessionApplicationInfo GetAppDomainInfo(string fileSession)
        {
            if (!File.Exists(fileSession))
                return null;

            try
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Binder = new DocumentSerializationBinder();
                using (Stream fileStream = new FileStream(fileSession, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return formatter.Deserialize(fileStream) as WindowsSessionApplicationInfo;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Reporter for previous runs whose main form had loaded; its success event clears the
        /// pending record through Reporter_SuccessReport.
        /// </summary>
        public  void SetReporter(IUnhandledExceptionReporter reporter)
        {
            _reporter = reporter;
            _reporter.SuccessReport += Reporter_SuccessReport;
        }

        /// <summary>
        /// Zeroes the activity counters in the report properties and in the previous record. The
        /// follow-up save writes only the current record, and only when the previous record is no
        /// longer pending.
        /// </summary>
        public void ClearUserActivityInfo()
        {
            ActiveUserTimeForReport = 0;
            AmountCreatedProjectsForReport = 0;
            if (_lastExistSessionApplicationInfo != null)
            {
                _lastExistSessionApplicationInfo.ActiveUserTime = 0;
                _lastExistSessionApplicationInfo.AmountCreatedProjects = 0;
                UpdateCheckerSessionInfo();
            }

        }

        /// <summary>
        /// Once saved, the flag tells the next start not to report this activity again; see
        /// StartSessionAsync.
        /// </summary>
        public void NotifyUserActivityReportedSuccessfully()
        {
            if (_currentCheckSessionInfo != null)
            {
                _currentCheckSessionInfo.UserActivityReportedSuccessfully = true;
                UpdateCheckerSessionInfo();
            }
        }

        /// <summary>
        /// First start step. The reporter passed in handles previous runs that died before their
        /// main form loaded. The previous run's activity values are copied for reporting unless
        /// they are flagged as already reported. The background task then checks the previous run
        /// and creates the current record and its timer, which the later start step and every
        /// refresh rely on. Last, it checks for concurrent runs.
        /// </summary>
        public void StartSessionAsync(IUnhandledExceptionReporter reporter)
        {
            _reporterAfterMainFormLoad = reporter;
            _reporterAfterMainFormLoad.SuccessReport += Reporter_SuccessReport;

            if (_lastExistSessionApplicationInfo != null)
            {
                if (!_lastExistSessionApplicationInfo.UserActivityReportedSuccessfully)
                {
                    // ActiveUserTime is stored in minutes as a double, and the cast drops the
                    // fraction, so 37.8 becomes 37.
                    ActiveUserTimeForReport = (Int64)_lastExistSessionApplicationInfo.ActiveUserTime;
                    AmountCreatedProjectsForReport = _lastExistSessionApplicationInfo.AmountCreatedProjects;
                }
            }



            Task.Run(() =>
            {
                if (_lastExistSessionApplicationInfo != null && !_lastExistSessionApplicationInfo.MainFormLoaded)
                {
                    WereSessionCrashedOrUnexpectEnded(_reporterAfterMainFormLoad);
                }

                //pocni so kolekcija na data

                BeginCheckStatisticSessionAndData();

                CheckConcurrentSessionsInSeparateThread();
            });
        }




        
        /// <summary>
        /// Second start step, after the main form loads. It reports previous runs that died after
        /// their main form had loaded, using the reporter from SetReporter, then marks the current
        /// record loaded. If this task runs before the task from StartSessionAsync has created the
        /// current record, the loaded flag is not set and the save is skipped.
        /// </summary>
        public void StartSessionAfterMainFormLoadAsync()
        {
            Task.Run(() =>
            {
                if (_lastExistSessionApplicationInfo != null && _lastExistSessionApplicationInfo.MainFormLoaded)
                {
                    WereSessionCrashedOrUnexpectEnded(_reporter);
                }
                BeginCheckApplicationDataLoadMainFormLoaded();
            });
        }

        /// <summary>
        /// Decides whether the previous run needs an emergency report and sends it. A run that
        /// ended correctly counts as a successful report. Otherwise the report goes out in three
        /// cases: the Application event log holds matching errors for the run, the log cannot be
        /// read, or the run's last refresh is more than five minutes old. The timer calls this
        /// again every two minutes until a report succeeds.
        /// </summary>
        private void WereSessionCrashedOrUnexpectEnded(IUnhandledExceptionReporter mySender)
        {
            // The previous run called CurrentWindowsSessionEnded, so there is nothing to report.
            // As after a successful report, the file is overwritten with the current record, or
            // deleted when there is none.
            if (_lastExistSessionApplicationInfo != null && _lastExistSessionApplicationInfo.CurrentWindowsSessionEndedCorrect)
            {
                _isSuccessReport = true;
                _lastExistSessionApplicationInfo = null;
                if (_currentCheckSessionInfo == null || string.IsNullOrEmpty(_checkSessionFilePath))
                {
                    ClearCheckerSession();
                    return;
                }
                SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);
                return;
            }

            if (mySender == null)
                return;
            try
            {
                if (_lastExistSessionApplicationInfo == null)
                    return;

                var sessionInfo = _lastExistSessionApplicationInfo;

                string internalErrors;
                bool isCheckedCriticalErrors;
                // Errors are searched from the previous start until twelve minutes after its last
                // refresh; an empty result means no matching errors.
                if (TryGetEventsApplication(sessionInfo.StartDate, sessionInfo.EndTime, out internalErrors))
                {
                    isCheckedCriticalErrors= (!string.IsNullOrEmpty(internalErrors));
                }
                else
                {
                    isCheckedCriticalErrors = true;
                    internalErrors = "Can not read Event log";
                }

                //if critical errors were found or the session ended more than 5 min ago, send the provided info
                if (isCheckedCriticalErrors || (sessionInfo.EndTime.AddMinutes(5) < System.DateTime.Now))
                {

                    // Reached for a run last refreshed at 10:00 with a clean event log only once
                    // the clock passes 10:05; before that, this call sends nothing and a later
                    // timer tick retries.
                    string res = FormatInfoAboutSession(sessionInfo);
                    res += internalErrors;

                    //if there were no internal errors, check for a windows error report
                    string wereportErrors;
                    // Windows Error Reporting entries near the end time are added only when no
                    // application errors were found.
                    if (string.IsNullOrEmpty(internalErrors) &&  TryGetWereProtocollEvent(sessionInfo.EndTime, out wereportErrors))
                    {
                         res += wereportErrors;
                    }
                   
                    // Text longer than 8000 characters is cut to its first 7999, so 8500 becomes
                    // 7999, while exactly 8000 is kept.
                    if (res.Length > 8000)
                        res = res.Substring(0, 7999);

                    if (_sendedEmergencyReportsCounter< MAX_SENDING_EMERGENCY_REPORTS)
                        mySender.ReportEmergencyError(sessionInfo.EndTime, res);
                    // Counts an attempt only when a connection check succeeds, so attempts made
                    // offline do not use up the limit. After three counted attempts, no more
                    // reports are sent in this run.
                    if (CheckInternetConnection())
                        _sendedEmergencyReportsCounter++;

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when a network is available and opening a fixed web address succeeds;
        /// any exception, including a failed request, gives false. With UseCustomProxy set to true
        /// in any letter case, the system default proxy is used. Otherwise the client's own proxy,
        /// if any, gets the default credentials.
        /// </summary>
        public static bool CheckInternetConnection()
        {
            try
            {
                string settingsFolder = Framework.Instance.GetSettingsFolder();
                string settingsXml = Framework.Instance.GetSettingsXMLName();
                string settingsXmlPath = Path.Combine(settingsFolder, settingsXml);
                string useCustomProxyValue = string.Empty;
                if (File.Exists(settingsXmlPath))
                {
                    useCustomProxyValue = FastSettingsLoader.GetSettingsStringById("UseCustomProxy", settingsXmlPath);
                }
                bool customProxyExists = false;
                if (!string.IsNullOrEmpty(useCustomProxyValue) && (useCustomProxyValue.ToLower() == "true"))
                {
                    customProxyExists = true;

                }


                    if (!NetworkInterface.GetIsNetworkAvailable()) return false;


                    using (WebClient client = new WebClient())
                    {
                        if (customProxyExists)
                        {
                            client.Proxy = WebRequest.DefaultWebProxy;
                        }
                        else if (client.Proxy != null)
                        {
                            client.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        }
                        using (client.OpenRead("http://www.google.com"))
                        {
                            return true;
                        }
                    }
            }
            catch (Exception)
            { // No connection, so just return false
                return false;
            }
        }

        /// <summary>
        /// Formats the info about session.
        /// </summary>
        /// <param name="sessionApp">The session application.</param>
        /// <returns></returns>
        private string FormatInfoAboutSession(WindowsSessionApplicationInfo sessionApp)
        {
            // Minutes are always written and days and hours only when nonzero: a run from 9:00 to
            // 11:05 the next day gives 1d2h5m, and a 45-minute run gives 45m.
            TimeSpan totalTimeSpan = (sessionApp.EndTime - sessionApp.StartDate);
            string totalTimeString = string.Empty;
            if (totalTimeSpan.Days > 0)
                totalTimeString += totalTimeSpan.Days + "d";
            if (totalTimeSpan.Hours > 0)
                totalTimeString += totalTimeSpan.Hours + "h";
            totalTimeString += totalTimeSpan.Minutes + "m";

            string res = string.Format("[Total time: {0}] ", totalTimeString);


            // View and work modes appear only when both are known, and that part ends with a
            // newline.
            if (!string.IsNullOrEmpty(sessionApp.LastViewMode) && !string.IsNullOrEmpty(sessionApp.LastWorkMode))
                res += string.Format("[View mode: {0}] [Work mode: {1}] \n", sessionApp.LastViewMode, sessionApp.LastWorkMode);

            // MemoryUsed is stored in KB, see UpdateData; integer division by 1000 gives the
            // figure shown, so 512000 becomes 512.
            if (sessionApp.MemoryUsed > 0)
                res += string.Format("[MemoryUsed: {0} MB] ", sessionApp.MemoryUsed / 1000);

            if (sessionApp.StartVRayRender)
            {
                // Minutes from run start to render start, truncated to a whole number.
                var vrayRenderMinutes = (sessionApp.StartVRayRenderDate - sessionApp.StartDate).TotalMinutes;
                res += string.Format("[StartVRayRender: {0}m] ", (int)vrayRenderMinutes);
            }

            if (sessionApp.AmountCreatedProjects > 0)
            {
                res += string.Format("[AmountCreatedProjects: {0}] ", sessionApp.AmountCreatedProjects);
            }

            if (sessionApp.ActiveUserTime > 0)
            {
                res += string.Format("[ActiveUserTime: {0}m] ", (int)sessionApp.ActiveUserTime);
            }

            if (!string.IsNullOrEmpty(sessionApp.ActiveBrowserName))
                res += string.Format("[ActiveBrowserName: {0}] ", sessionApp.ActiveBrowserName);

            if (sessionApp.MainFormSuccessClose)
                res += string.Format("[MainFormClosing: {0}] ", "true");

            res += string.Format("[Sending Time: {0}] ", System.DateTime.Now);


            return res;
        }

        /// <summary>
        /// True once a reporter has signalled success or the previous run was found to have ended
        /// correctly; from then on the current record is saved freely.
        /// </summary>
        static public bool IsSuccessReport
        {
            get { return _isSuccessReport; }
        }

        /// <summary>
        /// Handler for both reporters. It drops the previous record, which allows every later save
        /// of the current record. It then overwrites the file with the current record, or deletes
        /// the file when there is no current record or no file path.
        /// </summary>
        void Reporter_SuccessReport(object sender, EventArgs e)
        {
            _isSuccessReport = true;
            _lastExistSessionApplicationInfo = null;
            if (_currentCheckSessionInfo == null || string.IsNullOrEmpty(_checkSessionFilePath))
            {
                ClearCheckerSession();
                return;
            }
            SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);
        }
        /// <summary>
        /// Set by the main form's FormClosed handler; read by UpdateData and GetPriteZaPosition.
        /// </summary>
        public static bool MainFormClosed { get;  private set; }

        /// <summary>
        /// Marks the current session as having a loaded main form and watches the main form closing.
        /// </summary>
        private void BeginCheckApplicationDataLoadMainFormLoaded()
        {
            if (_currentCheckSessionInfo != null)
            {
                _currentCheckSessionInfo.MainFormLoaded = true;
            }

            // The guard keeps an unreported previous record on disk; the current record is written
            // only when nothing is pending.
            if (_lastExistSessionApplicationInfo == null || _isSuccessReport)
                SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);


            // Without a main form, closing is never recorded and MainFormClosed stays false.
            Form mainForm = Get.EditionManager?.CurrentEdtion?.MainForm;
            if (mainForm != null)
                mainForm.FormClosed += MainForm_FormClosed;

        }

        /// <summary>
        /// Elapsed handler of the two-minute timer, raised on a thread-pool thread. While the
        /// previous-run report is still pending, it retries it, preferring the reporter from
        /// SetReporter. Then it refreshes the current record and checks for concurrent runs.
        /// </summary>
        private void TimerCheckData(object sender, EventArgs e)
        {
            if (_lastExistSessionApplicationInfo != null && !_isSuccessReport)
            {
                Task.Run(() =>
                {
                    if (_reporter != null)
                    {
                        WereSessionCrashedOrUnexpectEnded(_reporter);
                    }
                    else
                    {
                        //proba so after mainform load
                        WereSessionCrashedOrUnexpectEnded(_reporterAfterMainFormLoad);
                    }
                });

            }
            ThreadProceduteUpdateSessionCheckerInfo();
            CheckConcurrentSessionsInSeparateThread();
        }

        /// <summary>
        /// Creates the current session info and starts the periodic statistics check.
        /// </summary>
        private void BeginCheckStatisticSessionAndData()
        {
            // The current record starts with MainFormLoaded false;
            // BeginCheckApplicationDataLoadMainFormLoaded sets it later.
            _currentCheckSessionInfo = new WindowsSessionApplicationInfo(false);
            if (_lastExistSessionApplicationInfo == null || _isSuccessReport)
                SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);


            // Created once, so a repeated call replaces the current record but neither restarts
            // the timer nor subscribes to the UI events again. The timer repeats every
            // SessionExpiredTime, the same span used as the age limit for live records.
            if (_timerStatistics == null)
            {
                _timerStatistics = new System.Timers.Timer(SessionExpiredTime);
                _timerStatistics.Elapsed += TimerCheckData;
                _timerStatistics.Start();

                Get.UIManager.WorkModeChanged += (new Action(WorkModeChanged));
                Get.UIManager.ViewModeChanged += OnViewModeChanged;
            }
        }


        /// <summary>
        /// Recording the close lets the next refresh mark the record closed, which removes it from
        /// the live records that other runs see.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainFormClosed = true;
            ThreadProceduteUpdateSessionCheckerInfo();
        }

        public void SetActiveBrowserName(string activeBrowserName)
        {
            _activeBrowserName = activeBrowserName;
            ThreadProceduteUpdateSessionCheckerInfo();
        }

        /// <summary>
        /// Upadate the session state in separate thread.
        /// </summary>
        private void ThreadProceduteUpdateSessionCheckerInfo()
        {
            // Starts a new task on every call and keeps only the latest one, which is the task
            // EndSession waits on.
            _beginCheckingTask = new Task(UpdateCheckerSessionInfo);
            _beginCheckingTask.Start();
        }

        private void OnViewModeChanged(object sender, EventArgs e)
        {
            ThreadProceduteUpdateSessionCheckerInfo();
        }
        private void WorkModeChanged()
        {
            ThreadProceduteUpdateSessionCheckerInfo();
        }

        /// <summary>
        /// Refreshes the current record and saves it when nothing from the previous run is pending.
        /// A call that arrives while another is in progress returns at once and is dropped, not
        /// queued. The busy flag is cleared in finally, even if UpdateData throws.
        /// </summary>
        private void UpdateCheckerSessionInfo()
        {
            if (_isBusyCheckWindowsSessionApplicationInfo || _currentCheckSessionInfo == null)
                return;
            try
            {
                _isBusyCheckWindowsSessionApplicationInfo = true;
                _currentCheckSessionInfo.UpdateData();
                if (_lastExistSessionApplicationInfo == null || _isSuccessReport)
                    SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);
            }
            finally
            {
                _isBusyCheckWindowsSessionApplicationInfo = false;
            }
        }

        /// <summary>
        /// Returns at once while a check is running. After a half-second pause, the background task
        /// looks for another live run in the same logon. If it finds one, it runs the operation
        /// registered under the given name, when such an operation exists. Any failure is swallowed
        /// and the busy flag is cleared afterwards.
        /// </summary>
        public void CheckConcurrentSessionsInSeparateThread()
        {
            if (_isBusyCheckSameSessions)
                return;

            Task.Run(() =>
            {
                _isBusyCheckSameSessions = true;

                Thread.Sleep(500);
                try
                {

                    if (!CanRunConcurrentSession())
                    {
                        string operationName = "void CanWorkConcurrentSession()";
                        if (Get.OperationManager.Exist(operationName))
                        {
                            Get.OperationManager.Execute(operationName);
                        }
                    }
                }
                catch { }
                _isBusyCheckSameSessions = false;
            });
        }

        /// <summary>
        /// Walks the Application log from newest to oldest, skipping entries newer than the upper
        /// bound and stopping at the first entry older than the start. Error entries whose message
        /// contains the fixed marker text, compared case-insensitively, are appended. Returns false
        /// only when the log cannot be read.
        /// </summary>
        private bool TryGetEventsApplication(DateTime dateStartRead,  DateTime currentDateRead, out string internalErrors)
        {
              internalErrors=string.Empty;
              string eventLogNmame = "Application";
              // Widens the window past the last refresh, so an end time of 10:00 reads entries up
              // to 10:12.
              currentDateRead = currentDateRead.AddMinutes(12);
              try
              {
                    var eventLog = new EventLog();
                    eventLog.Log = eventLogNmame;
                    int entriesCount=eventLog.Entries.Count-1;
                    while (entriesCount > 0)
                    { 
                        var entry = eventLog.Entries[entriesCount];

                        entriesCount--;
                        if (entry.TimeGenerated < dateStartRead)
                            break;
                        if (entry.TimeGenerated > currentDateRead)
                            continue;

                        if (entry.EntryType == EventLogEntryType.Error && entry.Message.ToUpper().Contains("PRITEZA"))
                        {
                            internalErrors += string.Format("*******[EntryType: {0}] [Source: {1}] [Message: {2}] [TimeGenerated: {3}]*******", entry.EntryType, entry.Source, entry.Message, entry.TimeGenerated);
                        }
                    }
                }
                catch(Exception)
                {
                    return false;
                }
                return true;
        }

        /// <summary>
        /// Finds Windows Error Reporting information entries from one minute before to three
        /// minutes after the end time, so 14:00 gives 13:59 to 14:03. Each message is cut before
        /// its Attached files: section when that section starts after the first character.
        /// </summary>
        private bool TryGetWereProtocollEvent(DateTime currentDateRead, out string internalErrors)
        {
            internalErrors = string.Empty;
            string eventLogNmame = "Application";
            var dateMinus1 = currentDateRead.AddMinutes(-1);
            var datePlus3 = currentDateRead.AddMinutes(3);
            try
            {

                var eventLog = new EventLog();
                eventLog.Log = eventLogNmame;
                int entriesCount = eventLog.Entries.Count - 1;
                while (entriesCount > 0)
                {
                    var entry = eventLog.Entries[entriesCount];

                    entriesCount--;
                    if (entry.TimeGenerated < dateMinus1)
                        break;
                    if (entry.TimeGenerated > datePlus3)
                        continue;

                    if (entry.EntryType == EventLogEntryType.Information && entry.Source.Contains("Windows Error Reporting"))
                    {
                        int indexAttachedFilesContainment = entry.Message.IndexOf("Attached files:");
                        string formatedMessage = indexAttachedFilesContainment>0? entry.Message.Substring(0, indexAttachedFilesContainment): entry.Message;
                        internalErrors += string.Format("*******[EntryType: {0}] [Source: {1}] [Message: {2}] [TimeGenerated: {3}]*******", entry.EntryType, entry.Source, formatedMessage, entry.TimeGenerated);
                    }
                }


            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Saves the current application session info.
        /// </summary>
        /// <param name="sessionApp">The session application.</param>
        private void SaveCurrentApplicationSessionInfo(WindowsSessionApplicationInfo sessionApp)
        {
            // Every save stamps EndTime with the current time, and that stamp is what other runs
            // and the next start use to judge whether this run is alive. Nothing is written when
            // the record or the file path is missing, and write failures are swallowed.
            if (sessionApp == null)
                return;
            if (string.IsNullOrEmpty(_checkSessionFilePath))
                return;
            try
            {
                sessionApp.EndTime = System.DateTime.Now;
                // Render start is copied only after MonitorStartVRay has run; before that, the
                // record keeps its own values.
                if (_isStartVRayRender)
                {
                    sessionApp.StartVRayRender = _isStartVRayRender;
                    sessionApp.StartVRayRenderDate = _startVRayRenderDate;
                }

                IFormatter formatter = new BinaryFormatter();
                using (Stream fileStream = new FileStream(_checkSessionFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    formatter.Serialize(fileStream, sessionApp);
                    if (fileStream != null)
                        fileStream.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the timer, gives the last update task up to half a second and deletes the file
        /// only when the previous record is not pending. If a report is still pending, the file
        /// stays so the next start can try again.
        /// </summary>
        public void EndSession()
        {
            _timerStatistics?.Stop();

            if (_beginCheckingTask != null && !_beginCheckingTask.IsCompleted)
                _beginCheckingTask.Wait(500);

            if (_lastExistSessionApplicationInfo == null || _isSuccessReport)
                ClearCheckerSession();
        }

        /// <summary>
        /// Failures are swallowed; with no path set, File.Exists returns false and nothing is
        /// deleted.
        /// </summary>
        private void ClearCheckerSession()
        {
            try
            {
                if (File.Exists(_checkSessionFilePath))
                    File.Delete(_checkSessionFilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records the render start in static fields and writes the current record at once, so the
        /// next saved record carries it.
        /// </summary>
        public void MonitorStartVRay()
        {
            _isStartVRayRender = true;
            _startVRayRenderDate = DateTime.Now;
            SaveCurrentApplicationSessionInfo(_currentCheckSessionInfo);
        }
        /// <summary>
        /// Order matters. A current record without a loaded main form gives Starting before the
        /// null check. After that come Initialize, Closing and the active browser name, and last
        /// the view and work modes joined by " | ".
        /// </summary>
        public string GetPriteZaPosition()
        {
            if (_currentCheckSessionInfo != null && !_currentCheckSessionInfo.MainFormLoaded)
                return "Starting";

            if (_currentCheckSessionInfo == null)
                return "Initialize";

            if (MainFormClosed)
                return "Closing";

            if (!string.IsNullOrEmpty(_activeBrowserName))
                return _activeBrowserName;

            return Get.UIManager?.ViewMode.ToString() + " | " + Get.UIManager?.WorkMode.ToString();
        }

        /// <summary>
        /// Serialized record of one run, written with BinaryFormatter through ISerializable. The
        /// keys in GetObjectData and in the deserializing constructor must stay identical,
        /// including those that differ from their property names, LoadMainForm and
        /// CurrentWindowsSessionEnded.
        /// </summary>
        [Serializable]
        private class WindowsSessionApplicationInfo : ISerializable
        {
            public DateTime StartDate { get; set; }
            public DateTime EndTime { get; set; }

            public bool MainFormLoaded { get; set; }
            public string LastViewMode { get; set; }
            public string LastWorkMode { get; set; }
            public string ActiveBrowserName { get; set; }
            public bool MainFormSuccessClose { get; set; }
            public Int64 MemoryUsed { get; set; }

            public bool StartVRayRender { get; set; }
            public DateTime StartVRayRenderDate { get; set; }

            public double ActiveUserTime { get; set; }
            public uint AmountCreatedProjects { get; set; }

            /// <summary>
            /// Captures machine, account, logon and Windows session data at creation; when the
            /// session helper returns null, the Windows session fields keep their defaults.
            /// </summary>
            public WindowsSessionApplicationInfo(bool loadMainForm)
            {
                StartDate = System.DateTime.Now;
                MainFormLoaded = loadMainForm;
                EndTime = System.DateTime.Now;
                
                MachineName = Environment.MachineName;
                WindowsUserName = System.Security.Principal.WindowsIdentity.GetCurrent()?.Name;
                WindowsLoginSessionID = ClsLookupAccountName.GetLogonId();
                WindowsUserSessionInfo userSessionInfo = WindowsUserSessionInfoHelper.GetCurrentUserSessionInfo();
                if (userSessionInfo != null)
                {
                    WindowsUserConnectStateID = (int)userSessionInfo.ConnectState;
                    WindowsStationName = userSessionInfo.StationName;
                    WindowsUserSessionID = userSessionInfo.UserSessionID;
                }
                AppSessionID = ApplicationSession.SessionID;
                ProductName = ProductVersionInfo.ProductName;
                ProductVersion = ProductVersionInfo.ProductVersion;
            }

            /// <summary>
            /// Called on every refresh. MemoryUsed is the private working set of the process in KB,
            /// so 524288000 bytes become 512000; if the counter cannot be read, the previous value
            /// stays. ActiveUserTime is in minutes.
            /// </summary>
            public void UpdateData()
            {
                EndTime = System.DateTime.Now;

                LastViewMode = Get.UIManager?.ViewMode.ToString();
                LastWorkMode = Get.UIManager?.WorkMode.ToString();

                ActiveBrowserName = UnhandledExceptionManager._activeBrowserName;
                MainFormSuccessClose = UnhandledExceptionManager.MainFormClosed;

                var wsesioninfo = WindowsUserSessionInfoHelper.GetCurrentUserSessionInfo();
                if (wsesioninfo != null)
                {
                    WindowsUserConnectStateID = (int)wsesioninfo.ConnectState;
                    WindowsUserSessionID = wsesioninfo.UserSessionID;
                }
                WindowsLoginSessionID = ClsLookupAccountName.GetLogonId();

                Process myProcess = Process.GetCurrentProcess();
                try
                {
                    using (PerformanceCounter counter = new PerformanceCounter("Process", "Working Set - Private", myProcess.ProcessName, true))
                    {
                        MemoryUsed = counter.RawValue / 1024;
                        counter.Close();
                    }
                }
                catch
                {
                }
                ActiveUserTime = ApplicationSession.GetActiveUserTime().TotalMinutes;
                AmountCreatedProjects = Priteza.Framework.Util.ApplicationSession.AmountNewProjects;
           }

            /// <summary>
            /// New records start as ConsoleConnect, so they count as live; records read without
            /// this key get SessionLogoff, which GetDeadApplicationSessionInfo rejects.
            /// </summary>
            public SessionSwitchReason CurrentWindowsUserSessionState { get; set; } = SessionSwitchReason.ConsoleConnect;

            public string WindowsUserName { get; set; }
            public int WindowsUserConnectStateID { get; set; }
            public string WindowsStationName { get; set; }
            public string WindowsUserSessionID { get; set; }
            public string WindowsLoginSessionID { get; set; }
            public string MachineName { get; set; }
            public string AppSessionID { get; set; }
            public string ProductName { get; set; }
            public string ProductVersion { get; set; }

            /// <summary>
            /// Set through CurrentWindowsSessionEnded; the next start then treats this run as ended
            /// correctly and sends no report.
            /// </summary>
            public bool CurrentWindowsSessionEndedCorrect { get; set; } = false;

            public bool UserActivityReportedSuccessfully { get; set; }
          

            /// <summary>
            /// EndTime and StartDate are read with plain SerializationInfo.GetValue, which throws
            /// when a key is missing, so GetAppDomainInfo then returns null. Every other field is
            /// read with a default given next to its key.
            /// </summary>
            protected WindowsSessionApplicationInfo(SerializationInfo serializationInfo, StreamingContext streamingContext)
            {
                EndTime = (System.DateTime)serializationInfo.GetValue("EndTime", typeof(System.DateTime));
                StartDate = (System.DateTime)serializationInfo.GetValue("StartDate", typeof(System.DateTime));
                Priteza.Datamodel.Util.SerializationInfoEx info = new Priteza.Datamodel.Util.SerializationInfoEx(serializationInfo);


                MainFormLoaded = info.GetValue<bool>("LoadMainForm", false);
                LastViewMode = info.GetValue<string>("LastViewMode", string.Empty);
                LastWorkMode = info.GetValue<string>("LastWorkMode", string.Empty);
                MemoryUsed = info.GetValue<Int64>("MemoryUsed", 0);
                StartVRayRender = info.GetValue<bool>("StartVRayRender", false);
                StartVRayRenderDate = info.GetValue<DateTime>("StartVRayRenderDate", DateTime.MinValue);

                ActiveUserTime =  info.GetValue<double>("ActiveUserTime", 0);
                AmountCreatedProjects = info.GetValue<uint>("AmountCreatedProjects", 0);


                ActiveBrowserName = info.GetValue<string>("ActiveBrowserName", "");
                MainFormSuccessClose = info.GetValue<bool>("MainFormSuccessClose", false);

                WindowsUserName = info.GetValue<string>("WindowsUserName", "");
                WindowsUserConnectStateID = info.GetValue<int>("WindowsUserConnectStateID", 0);
                WindowsStationName = info.GetValue<string>("WindowsStationName", "");
                WindowsUserSessionID = info.GetValue<string>("WindowsUserSessionID", "");
                WindowsLoginSessionID = info.GetValue<string>("WindowsLoginSessionID", "");
                MachineName = info.GetValue<string>("MachineName", "");
                AppSessionID = info.GetValue<string>("AppSessionID", "");

                CurrentWindowsUserSessionState = info.GetValue<SessionSwitchReason>("CurrentWindowsUserSessionState", SessionSwitchReason.SessionLogoff);

                CurrentWindowsSessionEndedCorrect = info.GetValue<bool>("CurrentWindowsSessionEnded", false);
                ProductName = info.GetValue<string>("ProductName", "");
                ProductVersion = info.GetValue<string>("ProductVersion", "");
                UserActivityReportedSuccessfully = info.GetValue<bool>("UserActivityReportedSuccessfully", false);
            }


            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("EndTime", this.EndTime);
                info.AddValue("StartDate", this.StartDate);
                info.AddValue("LoadMainForm", this.MainFormLoaded);
                info.AddValue("LastViewMode", this.LastViewMode);
                info.AddValue("LastWorkMode", this.LastWorkMode);
                info.AddValue("MemoryUsed", this.MemoryUsed);
                info.AddValue("StartVRayRender", this.StartVRayRender);
                info.AddValue("StartVRayRenderDate", this.StartVRayRenderDate);
                info.AddValue("ActiveUserTime",  this.ActiveUserTime);
                info.AddValue("AmountCreatedProjects", this.AmountCreatedProjects);

                info.AddValue("ActiveBrowserName", this.ActiveBrowserName);
                info.AddValue("MainFormSuccessClose", this.MainFormSuccessClose);

                info.AddValue("WindowsUserName", this.WindowsUserName);
                info.AddValue("WindowsUserConnectStateID", this.WindowsUserConnectStateID);
                info.AddValue("WindowsStationName", this.WindowsStationName);
                info.AddValue("WindowsUserSessionID", this.WindowsUserSessionID);
                info.AddValue("WindowsLoginSessionID", this.WindowsLoginSessionID);
                info.AddValue("MachineName", this.MachineName);
                info.AddValue("AppSessionID", this.AppSessionID);
                info.AddValue("CurrentWindowsUserSessionState", this.CurrentWindowsUserSessionState);
                info.AddValue("CurrentWindowsSessionEnded", this.CurrentWindowsSessionEndedCorrect);
                info.AddValue("ProductName", this.ProductName);
                info.AddValue("ProductVersion", this.ProductVersion);
                info.AddValue("UserActivityReportedSuccessfully", this.UserActivityReportedSuccessfully);
            }
        }
    }
}
