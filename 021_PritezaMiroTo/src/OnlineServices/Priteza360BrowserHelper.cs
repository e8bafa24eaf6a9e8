/*
 * Sets up the embedded Chromium runtime once per process and fetches content from the publishing
 * host. InitializeCefSettings returns early when Cef already reports itself initialized or when a
 * static flag shows an earlier attempt. Otherwise it adds a feature switch for administrator
 * accounts, applies any configured proxy, picks a cache folder and calls Cef.Initialize. The two
 * download methods build an HTTPS URL from the stored account name and an encoded password and
 * fetch it through WebDownloader. Each returns null when no file comes back, and
 * DownloadVeltaZaObject also loads the file as a GroupObject.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Holds only static members, so the initialization flag and settings are shared by every
    /// caller in the process.
    /// </summary>
    public class Priteza360BrowserHelper
    {
        /// <summary>
        /// 判断CEF是否被初始化过
        /// </summary>
        private static bool cefInitializeAttempted = false;

        /// <summary>
        /// Read from settings on each access, so a changed host setting is used by the next
        /// download.
        /// </summary>
        private static string PublishingHost
        {
            get { return PritezaSettings.PritezaPublishingHost; }
        }
        public static void InitializeCefSettings()
        {           
            // IsInitialized is a nullable bool; both null and false count as not initialized, so
            // the body runs in either case.
            if (!(Cef.IsInitialized != null && Cef.IsInitialized.Value))
            {
                // Windows环境下初始化一次Cef只会跑到这里来一次
                // 在UI上表现为：机器人登录Visoft365时CEF未初始化的话，引发“this is served over http and should not be serverd over file”
                // 同时，该bug导致下列四种场景中，若有任一场景在机器人登录Visoft365之前执行（先于CEF的初始化）、
                // 则机器人登录Visoft365后的UI界面卡住,再也刷不出来，必须重启UI
                // 1，调用GroupObjectUtil.CheckSubscriptionPermission 
                // 2, 加载“最新更新”窗口内容（前提是机器人自动登录Visoft365成功了）
                // 3，创建居家网格控件创建时调用他会引发“this is served over http and should not be serverd over file”
                // 4，执行刷新云端内容操作时会打开WebBrowser控件，居家老页面的Css文件为file:///，而CEF不允许file
                // 场景3之所以导致UI僵死一定是CEF在启动之前已经执行了3的逻辑，然后导致控件的Css文CharacterAppBase包含“file://”开头的路径  
                // 降低CEF版本未解决以上问题
                // 为避免该bug引起机器人被UI锁死的桎梏，现修改策略如下：
                // 居家运行在Windows时，考虑到CEF会被多次初始化的可能性，仅首次初始化它，
                // 原因是第二次初始化会执行一处异常抛出语句，此时试图catch它会以失败告终
                // 引发这种情况的场景有：
                // 场景1，CEF的初始化必须跟UI窗口客户区绑定。已打开两个公用方案（UI线程表示首次公用方案在新的Tab窗口）中，再尝试机器人登录Visoft365则居家第二次执行CEF初始化
                // 场景2，在相邻机器人运行中，尝试新开一个窗口决定登录Visoft365，而另一个窗口正在登录Visoft365的过程中
                // 场景3，尝试使用不同的账号其他电脑留在桌面登录Visoft365（目前可以发现显示是居家登录，而其实是前一台电脑之后Visoft365），此时若该电脑CEF已经被初始化了，则它会被再一次初始化
                // 场景4，在“最新更新”窗口有WebBrowser控件，也会引发CEF第二次初始化异常
                // 场景5，web方案会有web页加载WebBrowserEx，也会引发CEF第二次初始化异常
                if (cefInitializeAttempted == true) { return; } //游览器已经被初始化过就返回空，保证只会被初始化一次
                try
                {
                    // Set before any other step, so if initialization throws or returns false,
                    // later calls still return early and never retry.
                    cefInitializeAttempted = true;
                    CefSettings chmSettings = new CefSharp.WinForms.CefSettings();

                    // 非管理员执行居家，会弹出一个对话框（获取管理员权限）指向居家的一秒钟界面的旁边，其背景是一根白条
                    // 在机器人执行“新建样板方案”过程中引发该问题，在win11上重现了这个问题，以下为解决改问题的代码    
                    // (当居家开启时，如果（以点击快捷方式方式运行）用户账户权限的话，会弹出一个对话框（带背景的白条），上述代码的作用是再CEFSharp运行时禁用该行为（该对话框））
                    bool isAdmin = false;
                    // If the role check throws, the empty catch leaves isAdmin false and no
                    // feature switch is added.
                    try
                    {
                        using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                        {
                            WindowsPrincipal principal = new WindowsPrincipal(identity);
                            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                            {
                                isAdmin = true;
                            }
                        }
                    }
                    catch
                    {

                    }
                    if (isAdmin == true)
                    {
                        //与管理员权限相关
                        if (chmSettings.CefCommandLineArgs.ContainsKey("disable-features"))
                        {
                            // Appends to an existing comma-separated value instead of replacing
                            // it; an existing value "X" becomes "X,AutoDeElevate".
                            chmSettings.CefCommandLineArgs["disable-features"] = chmSettings.CefCommandLineArgs["disable-features"] + ",AutoDeElevate";
                        }
                        else
                        {
                            chmSettings.CefCommandLineArgs.Add("disable-features", "AutoDeElevate");
                        }
                    }

                    if (PritezaSettings.UseCustomProxy == true)
                    {
                        // Assigned on the global CefSharpSettings before Cef.Initialize below, so
                        // the proxy is already set when the runtime starts; the fifth argument is
                        // passed as an empty string.
                        CefSharpSettings.Proxy = new CefSharp.ProxyOptions(
                           PritezaSettings.ProxyHost
                            , PritezaSettings.ProxyPort.ToString()
                            , PritezaSettings.ProxyUserName
                            , PritezaSettings.ProxyPassword
                            , "");

                    }

                    //当前路径是否为跳过CEF创建检查
                    // 单实例检查是否通过，除非参数中带有指定跳过参数
                    // 自动化测试，多次运行程序触发CefException  UI界面黑屏
                    // 例如：PriteZaExpert.exe /SkipSingleInstanceVerifier
                    string SkipSingleInstanceVerifier = Priteza.Framework.Document.DocumentManager.GetParamValue("SkipSingleInstanceVerifier", Priteza.Framework.Document.DocumentManager.CommandLine);
                    // Only the value "true", in any letter case, enables the switch; "TRUE"
                    // qualifies, while "1" or a missing parameter keeps the normal cache path.
                    bool IsskipSingleInstanceVerifier = !string.IsNullOrEmpty(SkipSingleInstanceVerifier) && SkipSingleInstanceVerifier.ToLower() == "true";

                    // 默认值
                    string basePath = PritezaSettings.UserDataPath + "\\ChromuimCache\\";
                    // A non-empty override replaces the whole UserDataPath\ChromuimCache base, not
                    // just part of it.
                    if (!string.IsNullOrEmpty(PritezaSettings.OverridedChromuimCachePath))
                    {
                        basePath = PritezaSettings.OverridedChromuimCachePath + "\\";
                    }

                    // 添加产品名
                    basePath = basePath + Application.ProductName;
                    string CurrentLoginedUser = WindowsIdentity.GetCurrent().Name;
                    //将用户名中的“\”替换成“.”
                    string CurrentLoginedUserPathWithReplace = CurrentLoginedUser.Replace(@"\", ".");

                    // 按当前登录用户分出一个文件夹来
                    basePath = basePath + "\\" + CurrentLoginedUserPathWithReplace;
                    if (IsskipSingleInstanceVerifier)
                    {
                        basePath = PritezaSettings.TempPath + "\\ChromuimCache\\" + Application.ProductName + "_" + CurrentLoginedUser + "_" + Process.GetCurrentProcess().Id.ToString();
                    }
                    chmSettings.CachePath = basePath;
                    chmSettings.LogFile = Path.Combine(basePath, "cef_debug.log");
                    chmSettings.LogSeverity = LogSeverity.Verbose;
                    // A false result is only reported, not retried, because the attempt flag is
                    // already set.
                    bool bSuccess = Cef.Initialize(chmSettings);
                    if (bSuccess == false)
                    {
                        ErrorManager.Report("Priteza360BrowserHelper::InitializeCefSettings)", "Cef.Initialize returned false. CachePath: " + basePath, true, true);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above is reported here and not rethrown, so
                    // callers continue without a running browser runtime.
                    ErrorManager.Report("Priteza360BrowserHelper::InitializeCefSettings)", "Error in Initialize CefSettings. CachePath: ", ex, "", true);
                }
            }
        }
        /// <summary>
        /// 下载VeltaZa对象
        /// </summary>
        /// <param name="objectID">VeltaZa对象ID</param>
        /// <returns></returns>
        public static GroupObject DownloadVeltaZaObject(string objectID)
        {
            // The stored password is passed through HideString and then EncryptToString, and the
            // result is sent as the accesskey query value.
            string accessKey = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
            string email = PritezaSettings.GetPriteza360AccountName();
            string url = "https://" + PublishingHost + "/download/VeltaZaObject?id=" + objectID + "&email=" + email + "&accesskey=" + accessKey;
            Uri uri = new Uri(url);
            string file = WebDownloader.DownloadFile(uri);
            // A null or empty path from the downloader counts as a failed download, and null is
            // returned without loading anything.
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }
            // The returned object comes from loading the downloaded file path.
            GroupObject groupObject = GroupObjectUtil.LoadVeltaZaFile(file, true);
            return groupObject;
        }
        /// <summary>
        /// 下载ViPlan项目,返回整个项目文件路径，下载他需要将他解压
        /// </summary>
        /// <param name="projectID">项目ID</param>
        /// <returns></returns>
        public static string DownloadViPlanProject(string projectID)
        {
            // Any exception while building the URL or downloading also yields null, so callers see
            // the same result for every kind of failure.
            try
            {
                string accessKey = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
                string email = PritezaSettings.GetPriteza360AccountName();
                string url = "https://" + PublishingHost + "/download/ViPlanProject?id=" + projectID + "&email=" + email + "&accesskey=" + accessKey;
                Uri uri = new Uri(url);
                string file = WebDownloader.DownloadFile(uri);
                if (string.IsNullOrEmpty(file))
                {
                    return null;
                }
                // Returns the downloaded file path as is; nothing here unpacks it.
                return file;
            }
            catch
            {
                return null;
            }
        }
    }
}
