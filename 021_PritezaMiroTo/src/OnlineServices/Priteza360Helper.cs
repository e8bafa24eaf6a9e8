/*
 * Connects the desktop application to its online portal. It signs accounts in and out and keeps
 * the outcome in PritezaSettings, opens the embedded portal browser windows, shows the publishing
 * dialogs, and moves avatars in chunks. It also queries the album, project, message and
 * video-channel services, sends error and usage reports, downloads projects, objects and template
 * archives, and maps language names to short codes. Many service calls follow one pattern: open a
 * disposable proxy from ProxyServicesAccessHelper, send the CustomerInformation that
 * GetCustomerInfo assembles, then dispose the proxy in a finally block or a using block. Sign-in
 * state lives in PritezaSettings and is shared by PriteZa360AccountIsLoggedIn, the sign-in methods
 * and SingOutPriteZa360Account, which also raises SingOutUser. The OS caption and the hardware ID
 * are computed once and then served from static fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows.Forms;
using System.Linq;
using System.Management;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Net.Security;
using System.Threading;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IdentityModel.Tokens;
using System.Windows.Interop;

using Priteza.Framework.UI;
using Priteza.Framework.Dongle;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.Web;
using Priteza.Framework.Util.ZipCompression;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.Framework.AddOn;
using Priteza.Framework;
using Priteza.Framework.Coding;

using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;

using Priteza.Datamodel.Architect.GroupObjects;

using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using Priteza.MiroTo.OnlineServices.ServerProtection;

using Newtonsoft.Json;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class Priteza360Helper
    {
        /// <summary>
        /// Cached result of GetOSVersion. While it is null or empty, every call queries WMI again,
        /// so a failed query is retried on the next call.
        /// </summary>
        private static string m_strOSVersion;
        /// <summary>
        /// Cached result of GetHardwareID, filled on the first call that gets a non-empty value and
        /// reused for the rest of the process.
        /// </summary>
        private static string m_strHardwareID;
        /// <summary>
        /// Holds the last add-on set built by GetPritezaAddOns; each call to that method replaces
        /// it.
        /// </summary>
        private static PritezaAddOns m_pritezaModules;
        /// <summary>
        /// Host used to build the download addresses in DownloadProject and DownloadVeltaZaObject.
        /// It is read from settings on every access, so a changed setting applies to the next
        /// download.
        /// </summary>
        private static string PriteZa360Host
        {
            get
            {
                return PritezaSettings.PritezaPublishingHost;
            }
        }

        /// <summary>
        /// Per-user avatar cache under the roaming ApplicationData folder. The trailing backslash
        /// lets DownloadUserAvatar append "&lt;email&gt;.png" directly to build the file path.
        /// </summary>
        public static string AvatarsFolder
        {
            get
            {
                return string.Format(@"{0}\PriteZa\PortalUserAvatars\", System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            }
        }

        public static bool IsValideEmailArgument(string email)
        {
                bool result = false;
                // Null and empty input return false before any regex work.
                if (string.IsNullOrEmpty(email))
                {
                    return result;
                }
                Regex rx = new Regex(
                       @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                      RegexOptions.IgnoreCase);
                // IsValid Email
                if (!rx.IsMatch(email))
                {
                    return result;
                }
                return true;
        }

        /// <summary>
        /// A login counts as an internal ID exactly when it parses as a GUID. An e-mail address
        /// gives false, while a 32-hex-digit string in the usual hyphenated form gives true. Only
        /// FormatException is caught, so the ArgumentNullException the Guid constructor throws for
        /// null reaches the caller.
        /// </summary>
        public static bool IsLoginAsIntenalID(string login)
        {
            try
            {
                // Parsing is the whole test; the parsed value is discarded.
                Guid FGUID = new Guid(login);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Two customer ID checks count as signed in regardless of any stored flag or credentials.
        /// Any other customer needs the stored flag set and both the stored account name and
        /// password non-empty.
        /// </summary>
        public static bool PriteZa360AccountIsLoggedIn()
        {
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return true;
            }
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return true;
            }
            if (!PritezaSettings.PriteZa360AccounIsLoggedIn)
            {
                return false;
            }
            // When the flag says signed in but either credential is missing, the flag is cleared
            // and the publishing password erased. The inconsistent state is repaired on the first
            // check, and later calls stop at the flag test.
            if (string.IsNullOrEmpty(
                   PritezaSettings.GetPriteza360AccountName()) ||
                   string.IsNullOrEmpty(
                   PritezaSettings.GetPriteza360AccountPassword()))
            {
                PritezaSettings.PriteZa360AccounIsLoggedIn = false;
                PritezaSettings.PritezaPublishingPassword = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reuses the single WebBrowserForm held by SystemDialogController. When the form is
        /// hidden, it loads url and opens modally over form. When it is already visible, url is
        /// ignored and the window is only restored from minimized and raised.
        /// </summary>
        public static void ShowWebBrowser(Form form, string url)
        {
            if (!SystemDialogController.Instance.
                        WebBrowserForm.Visible)
            {
                SystemDialogController.Instance.
                        WebBrowserForm.SetInstanceProperties(url);
                // ShowDialog blocks until the window closes, so the WindowState reset after it
                // runs on close and leaves the form in normal state for its next opening.
                SystemDialogController.Instance.
                        WebBrowserForm.ShowDialog(form);
                SystemDialogController.Instance.
                            WebBrowserForm.WindowState = FormWindowState.Normal;
                return;
            }

            if (SystemDialogController.Instance.
                            WebBrowserForm.WindowState == FormWindowState.Minimized)
            {
                SystemDialogController.Instance.
                            WebBrowserForm.WindowState = FormWindowState.Normal;
            }
            SystemDialogController.Instance.
                            WebBrowserForm.BringToFront();
        }

        /// <summary>
        /// Matches the album by exact, case-sensitive name and opens that album's page; with no
        /// match it opens the main page. Nothing opens when the account is signed out or the album
        /// list is null. GetUserAlbums runs before the sign-in check, so an exception it lets
        /// through reaches the caller in either state.
        /// </summary>
        public static void ShowChromiumWebBrowserForAlbumName(Form form, string albumName)
        {
            AlbumInfo[] albums = Priteza360Helper.GetUserAlbums();
            if (PriteZa360AccountIsLoggedIn() && albums != null)
            {
                foreach (AlbumInfo album in albums)
                {
                    if (album.Name == albumName)
                    {
                        // An empty redirect is passed with the album ID, so an album whose ID is
                        // not above 0 falls through to the main page.
                        ShowChromiumWebBrowser(form, string.Empty, album.AlbumId);
                        return;
                    }
                }
                // A null redirect with album ID 0 selects the main page in the three-argument
                // overload.
                ShowChromiumWebBrowser(form, null);
            }
        }

        /// <summary>
        /// Album ID 0 means no album, so only redirectTo decides the page.
        /// </summary>
        public static void ShowChromiumWebBrowser(Form form, string redirectTo)
        {
            ShowChromiumWebBrowser(form, redirectTo, 0);
        }

        /// <summary>
        /// Opens the portal browser on an album (albumId above 0), else on the page redirectTo
        /// names (an uploaded item's ID or address), else on the portal's main page.
        /// </summary>
        public static void ShowChromiumWebBrowser(Form form, string redirectTo, int albumId)
        {
            // The page is chosen before the visibility check, so both a fresh window and an
            // already open one show the requested page.
            Priteza360ChromiumBrowser webBrowser = SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser;
            if (albumId > 0)
            {
                webBrowser.ShowSpecificAlbumPage(albumId);
            }
            else if (string.IsNullOrEmpty(redirectTo))
            {
                webBrowser.ShowMainPage();
            }
            else
            {
                webBrowser.LoginOnSite(redirectTo);
            }

            if (!SystemDialogController.Instance.Priteza360ChromiumBrowserForm.Visible)
            {
                // Set on every fresh opening, before ShowDialog runs.
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.ResizeFormToScreen = 150;
                // Modal and blocking; the WindowState line after it runs only once the window is
                // closed.
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.ShowDialog(form);
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState = FormWindowState.Normal;
                return;
            }

            if (SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState == FormWindowState.Minimized)
            {
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState = FormWindowState.Normal;
            }
            SystemDialogController.Instance.Priteza360ChromiumBrowserForm.BringToFront();
        }

        /// <summary>
        /// Same show, or restore and raise, sequence as ShowChromiumWebBrowser, but always
        /// navigates to the online projects page first.
        /// </summary>
        public static void ShowOnlineProjectPageInPortalBrowser(Form form)
        {
            SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser.ShowOnlineProjectsPage();

            if (!SystemDialogController.Instance.Priteza360ChromiumBrowserForm.Visible)
            {
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.ResizeFormToScreen = 150;
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.ShowDialog(form);
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState = FormWindowState.Normal;
                return;
            }

            if (SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState == FormWindowState.Minimized)
            {
                SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WindowState = FormWindowState.Normal;
            }
            SystemDialogController.Instance.Priteza360ChromiumBrowserForm.BringToFront();
        }

        /// <summary>
        /// Clears the signed-in flag. With erasePassword false the stored publishing password is
        /// kept. SingOutUser is raised last, after the settings already show the signed-out state.
        /// </summary>
        public static void SingOutPriteZa360Account(bool erasePassword = true)
        {
            PritezaSettings.PriteZa360AccounIsLoggedIn = false;
            if (erasePassword)
            {
                PritezaSettings.PritezaPublishingPassword = string.Empty;
            }
            // Handlers are only invoked when at least one is subscribed.
            if (SingOutUser != null)
                SingOutUser(null, new EventArgs());
        }

        /// <summary>
        /// Raised by SingOutPriteZa360Account, including the calls from GetErrorMessage when a
        /// fault reports a bad user name or password. The sender passed is null.
        /// </summary>
        public static event EventHandler SingOutUser;
        /// <summary>
        /// Runs the sign-in on a background thread and discards its result, so callers learn the
        /// outcome only from the settings it changes. As a background thread it does not keep the
        /// process alive at exit.
        /// </summary>
        public static void SingInPriteZa360AccountInSepareteThread(string email, string password)
        {
            Thread t = new Thread(delegate(){
                SingInPriteZa360Account(email, password);
            });
            t.IsBackground = true;
            t.Start();
        }

        public static void SingInPriteZa360AccountInSepareteThread()
        {
            // Credentials are read on the calling thread before the thread starts, so the attempt
            // uses the values stored at the time of the call.
            string username = PritezaSettings.GetPriteza360AccountName();
            string password = PritezaSettings.GetPriteza360AccountPassword();
            Thread t = new Thread(delegate()
            {
                SingInPriteZa360Account(username, password);
            });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Returns true only when the users service accepts the credentials. Any exception,
        /// including a failed connection, gives false and is not reported. On success the flag is
        /// set. The credentials become the publishing credentials unless the e-mail equals the
        /// license account name, in which case the publishing credentials are emptied. Example:
        /// with license account "a@x", signing in as "b@x" stores b@x, while signing in as "a@x"
        /// leaves both fields empty.
        /// </summary>
        public static bool SingInPriteZa360Account(string email, string password)
        {
            bool result = false;
            try
            {
                using (DisposableUsersServiceClient usersService = ProxyServicesAccessHelper.ConnectToUsersService())
                {
                    // False skips the add-on queries while building the customer record.
                    CustomerInformation info = GetCustomerInfo(false);
                    if (usersService.IsUserValid(email, password, info))
                    {
                        PritezaSettings.PriteZa360AccounIsLoggedIn = true;
                        if (string.IsNullOrEmpty(PritezaSettings.LicenseAccountName) ||
                            (!string.IsNullOrEmpty(PritezaSettings.LicenseAccountName) && (PritezaSettings.LicenseAccountName != email)))
                        {
                            PritezaSettings.PritezaPublishingUsername = email;
                            PritezaSettings.PritezaPublishingPassword = password;
                        }
                        else if (PritezaSettings.LicenseAccountName == email)
                        {
                            PritezaSettings.PritezaPublishingUsername = string.Empty;
                            PritezaSettings.PritezaPublishingPassword = string.Empty;
                        }
                        result = true;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Validates a newly created license account. On success it empties the stored license
        /// account name and password and stores the credentials as publishing credentials. Unlike
        /// SingInPriteZa360Account, it does not set the signed-in flag. A rejection or any
        /// exception gives false.
        /// </summary>
        public static bool SingInPriteZaLicenseAccountAfterCreation(string email, string password)
        {
            bool result = false;
            try
            {
                using (DisposableUsersServiceClient usersService = ProxyServicesAccessHelper.ConnectToUsersService())
                {
                    CustomerInformation info = GetCustomerInfo(false);
                    if (usersService.IsUserValid(email, password, info))
                    {
                        PritezaSettings.LicenseAccountName = string.Empty;
                        PritezaSettings.LicenseAccountPassword = string.Empty;
                        PritezaSettings.PritezaPublishingUsername = email;
                        PritezaSettings.PritezaPublishingPassword = password;
                        result = true;
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Downloads the account's avatar to AvatarsFolder as "&lt;email&gt;.png", overwriting any
        /// earlier file. The service calls go in a fixed order: StartAvatarDownload returns the
        /// total length, DownloadNextAvatarFileChunk is called repeatedly, and
        /// CompleteAvatarDownload runs last. Errors are reported through ErrorManager and not
        /// rethrown.
        /// </summary>
        public static void DownloadUserAvatar(string email, IUsersService usersService)
        {

            try
            {
                try
                {
                    string fileName = AvatarsFolder + string.Format(@"{0}.png", email);
                    if (!Directory.Exists(AvatarsFolder))
                    {
                        Directory.CreateDirectory(AvatarsFolder);
                    }
                    // Each request asks for at most 16384 bytes. A 40000-byte avatar is fetched as
                    // 16384, 16384 and 7232 bytes.
                    int bufferSize = 16384;
                    long avatarLength = usersService.StartAvatarDownload(email);
                    using (FileStream avatarStream = new FileStream(fileName, FileMode.Create))
                    {
                        int bytesSent = 0;
                        while (bytesSent < avatarLength)
                        {
                            // Math.Min keeps each request within the remaining length. The int
                            // cast is in range because the result never exceeds bufferSize.
                            int bytesToSend = (int)Math.Min(bufferSize, avatarLength - bytesSent);
                            byte[] fileChunk = usersService.DownloadNextAvatarFileChunk(bytesToSend);
                            avatarStream.Write(fileChunk, 0, fileChunk.Length);
                            // Progress counts the bytes actually returned, so a shorter chunk than
                            // requested is followed by another request for the rest.
                            bytesSent += fileChunk.Length;
                        }
                    }
                }
                finally
                {
                    // In the finally block, so the download is completed on the service side even
                    // when writing the file or fetching a chunk fails.
                    usersService.CompleteAvatarDownload();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Priteza360Helper::DownloadUserAvatar()", ex);
            }
        }

        /// <summary>
        /// Encodes the image as JPEG in memory and uploads it in chunks of UploadBufferSize,
        /// between StartAvatarUploading and CompleteAvatarUploading. Completion is inside the try
        /// rather than a finally, so an exception skips it. Errors are reported and not rethrown.
        /// </summary>
        public static void UploadUserAvatar(Image image, string email, IUsersService usersService)
        {
            try
            {
                usersService.StartAvatarUploading(email);
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Jpeg);
                    // Save leaves the stream positioned at its end. Without the rewind the first
                    // Read returns 0 and no chunk is sent.
                    ms.Seek(0, SeekOrigin.Begin);
                    int bufferSize = ModuleProperties.Instance.UploadBufferSize;
                    byte[] list = new byte[bufferSize];
                    int bytesRead = ms.Read(list, 0, list.Length);
                    while (bytesRead != 0)
                    {
                        // Take(bytesRead) trims the buffer to the bytes just read, so leftovers
                        // from an earlier, fuller read are not resent. A 20000-byte image with a
                        // 16384-byte buffer goes up as 16384 and then 3616 bytes.
                        usersService.UploadNextAvatarFileChunk(list.Take(bytesRead).ToArray());
                        bytesRead = ms.Read(list, 0, list.Length);
                    }
                    usersService.CompleteAvatarUploading();
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Priteza360Helper::UploadUserAvatar()", ex);
            }

        }

        /// <summary>
        /// Publishing on the web: one item goes through the single-item upload dialog, several
        /// through the multi-item one; both are given the user's albums to choose from.
        /// </summary>
        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, List<string> fileNames)
        {
            // A null or empty list shows nothing and skips the album lookup.
            if (fileNames == null || fileNames.Count == 0)
                return;
            if (fileNames.Count == 1)
                SystemDialogController.Instance.OnlineFileUploadingDialog.ShowDialog(owner, fileNames[0], GetUserAlbumsForPublishing());
            else
                SystemDialogController.Instance.OnlineFilesUploadingDialog.ShowDialog(owner, fileNames, GetUserAlbumsForPublishing());
        }

        /// <summary>
        /// A null project is ignored; otherwise the single-item dialog opens with the user's
        /// albums.
        /// </summary>
        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, ProjectRecord project)
        {
            if (project == null)
                return;
            SystemDialogController.Instance.OnlineFileUploadingDialog.ShowDialog(owner, project, GetUserAlbumsForPublishing());
        }

        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, List<ProjectRecord> projects)
        {
            if (projects == null || projects.Count == 0)
                return;
            // A single project is passed to the project overload, so it takes the same single-item
            // path.
            if (projects.Count == 1)
                PublishOnTheWeb(owner, projects[0]);
            else
                SystemDialogController.Instance.OnlineFilesUploadingDialog.ShowDialog(owner, projects, GetUserAlbumsForPublishing());
        }

        /// <summary>
        /// Same rule as the file-name overload: nothing for null or empty, the single-item dialog
        /// for one, the multi-item dialog for more.
        /// </summary>
        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaries)
        {
            if (sanitaries == null || sanitaries.Count == 0)
                return;
            if (sanitaries.Count == 1)
                SystemDialogController.Instance.OnlineFileUploadingDialog.ShowDialog(owner, sanitaries[0], GetUserAlbumsForPublishing());
            else
                SystemDialogController.Instance.OnlineFilesUploadingDialog.ShowDialog(owner, sanitaries, GetUserAlbumsForPublishing());
        }

        /// <summary>
        /// Same one-versus-many rule as the other list overloads.
        /// </summary>
        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, List<GroupObject> groups)
        {
            if (groups == null || groups.Count == 0)
                return;
            if (groups.Count == 1)
                SystemDialogController.Instance.OnlineFileUploadingDialog.ShowDialog(owner, groups[0], GetUserAlbumsForPublishing());
            else
                SystemDialogController.Instance.OnlineFilesUploadingDialog.ShowDialog(owner, groups, GetUserAlbumsForPublishing());
        }

        /// <summary>
        /// Always uses the multi-item dialog, even for a collection of one.
        /// </summary>
        public static void PublishOnTheWeb(System.Windows.Forms.IWin32Window owner, Priteza.Framework.Skin.Controls.ImageListViewItemCollection items)
        {
            if (items == null || items.Count == 0)
                return;
            SystemDialogController.Instance.OnlineFilesUploadingDialog.ShowDialog(owner, items, GetUserAlbumsForPublishing());
        }

        /// <summary>
        /// The albums of the signed-in account; none when signed out or the service can't be reached.
        /// </summary>
        private static AlbumInfo[] GetUserAlbumsForPublishing()
        {
            // Returns null without contacting the service when signed out. Service exceptions are
            // reported under the PublishOnTheWeb label and swallowed, so the publishing dialog
            // still opens, just without albums.
            if (!PriteZa360AccountIsLoggedIn())
                return null;
            try
            {
                return GetUserAlbums();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Priteza360Helper::PublishOnTheWeb()", ex);
                return null;
            }
        }

        /// <summary>
        /// Lets the user create an album on the portal; the new album, or null when cancelled or
        /// when the service can't be reached.
        /// </summary>
        public static AlbumInfo CreateUserAlbum(System.Windows.Forms.IWin32Window owner)
        {
            // The proxy stays open while the modal dialog runs, because the dialog is given
            // usersService. It is disposed after the dialog closes. Cancel gives null, and a
            // connection or dialog failure is reported and also gives null.
            try
            {
                using (DisposableUsersServiceClient usersService = ProxyServicesAccessHelper.ConnectToUsersService())
                {
                    if (SystemDialogController.Instance.CreateAlbumDialog.ShowDialog(owner, usersService) == DialogResult.OK)
                    {
                        return SystemDialogController.Instance.CreateAlbumDialog.NewAlbumInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Priteza360Helper::CreateUserAlbum()", ex);
            }
            return null;
        }

        /// <summary>
        /// Fetches the albums of the stored account name. Every exception reaches the caller, since
        /// only MessageSecurityException is caught and that one is rethrown. A failed connection
        /// leaves albumService null, so finally skips Dispose.
        /// </summary>
        public static AlbumInfo[] GetUserAlbums()
        {
            AlbumInfo[] albumInfos = null;

            DisposableUserAlbumServiceClient albumService = null;
            try
            {
                albumService = ProxyServicesAccessHelper.ConnectToUserAlbumService();
                albumInfos = albumService.GetAlbumsInfos(PritezaSettings.GetPriteza360AccountName());
            }
            catch (MessageSecurityException)
            {
                // Clearing the reference makes finally skip Dispose for this failure only; any
                // other exception still disposes the proxy on its way out.
                albumService = null;
                throw;
            }
            finally
            {
                if (albumService != null) albumService.Dispose();
            }
            return albumInfos;
        }

        public static List<ProjectInfo> GetTopFeaturedProjects()
        {
            // Default of 10 projects.
            return GetTopFeaturedProjects(10);
        }

        /// <summary>
        /// Requests countOfProjects entries from the premium service. Any failure reaches the
        /// caller, and only MessageSecurityException skips Dispose.
        /// </summary>
        public static List<ProjectInfo> GetTopFeaturedProjects(int countOfProjects)
        {
            List<ProjectInfo> projectInfos;

            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                projectInfos = premiumService.GetPriteZaProjects(Priteza360Helper.GetCustomerInfo(), countOfProjects);
            }
            catch (MessageSecurityException)
            {
                premiumService = null;
                throw;
            }
            finally
            {
                if (premiumService != null) premiumService.Dispose();
            }
            return projectInfos;
        }

        /// <summary>
        /// Requests 21 projects from the album service, stores them in SampleProjectsForViewer and
        /// returns that same list. If the call throws, the property keeps its previous value.
        /// </summary>
        public static List<ProjectInfo> GetFeaturedProjectsForViewer()
        {
            DisposableUserAlbumServiceClient projectService = null;
            try
            {
                projectService = ProxyServicesAccessHelper.ConnectToUserAlbumService();
                SampleProjectsForViewer = projectService.GetPriteZaProjects(Priteza360Helper.GetCustomerInfo(), 21);
            }
            catch (MessageSecurityException)
            {
                projectService = null;
                throw;
            }
            finally
            {
                if (projectService != null) projectService.Dispose();
            }
            return SampleProjectsForViewer;
        }

        /// <summary>
        /// Last project list fetched by GetFeaturedProjectsForViewer, shared through a public
        /// setter.
        /// </summary>
        public static List<ProjectInfo> SampleProjectsForViewer { get; set; }

        /// <summary>
        /// Keyword search that passes null where the other calls pass customer information.
        /// Failures reach the caller, with the same Dispose rule as GetUserAlbums.
        /// </summary>
        public static List<ProjectInfo> GetProjects(string keyword)
        {
            List<ProjectInfo> projectInfos = null;
            DisposableUserAlbumServiceClient projectService = null;
            try
            {
                projectService = ProxyServicesAccessHelper.ConnectToUserAlbumService();
                projectInfos = projectService.GetPriteZaProjectsByKeyWord(null, keyword);
            }
            catch (MessageSecurityException)
            {
                projectService = null;
                throw;
            }
            finally
            {
                if (projectService != null) projectService.Dispose();
            }
            return projectInfos;
        }

        /// <summary>
        /// Every failure reaches the caller, so the empty initial value is returned only if the
        /// service itself returns it. MessageSecurityException skips Dispose.
        /// </summary>
        public static string GetYoutubeClientCredential()
        {
            string result = string.Empty;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                result = premiumService.GetYTVideoCredential(Priteza360Helper.GetCustomerInfo());
            }
            catch (MessageSecurityException)
            {
                premiumService = null;
                throw;
            }
            finally
            {
                if (premiumService != null) premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns the service's channel record. Exceptions reach the caller with the same Dispose
        /// rule as the other premium-service queries.
        /// </summary>
        public static VideoChannelInfo GetVideoChannelInfo()
        {
            VideoChannelInfo result = null;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                result = premiumService.GetVideoChannelInfo(Priteza360Helper.GetCustomerInfo());
            }
            catch (MessageSecurityException)
            {
                premiumService = null;
                throw;
            }
            finally
            {
                if (premiumService != null) premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Catches every exception type, so any failure leaves the proxy undisposed before
        /// rethrowing, unlike the queries that single out MessageSecurityException.
        /// </summary>
        public static List<PriteZaMessage> GetPriteZaMessages(DateTime maxUpdateDate)
        {
            List<PriteZaMessage> result = null;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                result = premiumService.GetPriteZaMessages(Priteza360Helper.GetCustomerInfo(), maxUpdateDate);
            }
            catch (Exception)
            {
                premiumService = null;
                throw;
            }
            finally
            {
                if (premiumService != null) premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// True only when the call returns without an exception. Every failure, including a failed
        /// connection, is swallowed and gives false, and the proxy is disposed in finally.
        /// </summary>
        public static bool ReportUnhandledError(DateTime dateOccur, string description)
        {
            bool result = false;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                premiumService.ReportUnhandledError(Priteza360Helper.GetCustomerInfo(), dateOccur, description);
                result = true;
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Same contract as ReportUnhandledError: false on any failure, nothing rethrown from the
        /// call itself.
        /// </summary>
        public static bool ReportErrorInfo(ErrorInfo errorInfo)
        {
            bool result = false;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                premiumService.ReportError(Priteza360Helper.GetCustomerInfo(), errorInfo);
                result = true;
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Sends the compressed interaction statistics with a record built from installation,
        /// session, product, locale and machine values instead of the full CustomerInformation.
        /// Returns true only when the send completes, and false on any failure.
        /// </summary>
        public static bool ReportUserInteractionStatistic()
        {
            bool result = false;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                // Read before the record is built; if reading throws, nothing is sent and the
                // method returns false.
                byte[] stat = UserInteractionAnalyzer.Instance.GetCompressedStatisticModels();
                AnonimusInstallationInfo info = new AnonimusInstallationInfo()
                {
                    CustomerID = PritezaSettings.CurrentUserSettings.CurrentCustomerID,
                    InstallationID = InstallationIDHelper.GetAnonimusInstallationID(),
                    AppSessionID = ApplicationSession.SessionID,
                    ProductName = ProductVersionInfo.ProductName,
                    ProductVersion = ProductVersionInfo.ProductVersion,
                    LanguageID = PritezaSettings.CurrentUserSettings.CurrentLanguage,
                    CountryID = RegionInfo.CurrentRegion.Name,
                    MachineName = Environment.MachineName
                };
                string osVersion = GetOSVersion();
                // Arm64 is tested first, so such systems get " (Arm64)" and not " (x64)". For
                // example a caption "X" on a 64-bit x86 system becomes "X (x64)", and a 32-bit
                // system keeps no suffix.
                if (ArchitectureInfo.IsArm64())
                {
                    osVersion += " (Arm64)";
                }
                else if (Environment.Is64BitOperatingSystem)
                {
                    osVersion += " (x64)";
                }

                info.OSVersion = osVersion;
                premiumService.ReportStatistic(info, stat);
                result = true;
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        public static bool ReportProgramAction(Priteza.CommonInternet.TransferData.ActionType action, string description)
        {
            bool result = false;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                // The enum value is sent as its underlying int.
                premiumService.ReportAction(Priteza360Helper.GetCustomerInfo(), (int)action, description);
                result = true;
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Null on any failure. The caller gets no exception, so null covers both a failed call and
        /// a service that returns no items.
        /// </summary>
        public static List<PublishingInfo> GetSharedElementForSplashScreen()
        {
            List<PublishingInfo> result = null;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                result = premiumService.GetItemsForSplashScreen(Priteza360Helper.GetCustomerInfo());
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Null on any failure, as in GetSharedElementForSplashScreen.
        /// </summary>
        public static WelcomeScreenInfo GetWelcomeScreenInfo()
        {
            WelcomeScreenInfo result = null;
            Priteza.Web.Services.Helper.IDisposablePriteZaPremiumServiceClient premiumService = null;
            try
            {
                premiumService = ProxyServicesAccessHelper.ConnectToPriteZaPremiumService();
                result = premiumService.GetWelcomeScreenInformation(Priteza360Helper.GetCustomerInfo());
            }
            catch
            {
            }
            finally
            {
                if (premiumService != null)
                    premiumService.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Treats the parent of the media file's folder as the project folder and expresses it
        /// relative to ProjectsPath through IOUtils.MakeRelativePath. Example: with ProjectsPath
        /// "C:\P" and file "C:\P\House\Media\a.jpg", the project folder is "C:\P\House". The file
        /// must sit at least two levels below a root. For "C:\a.jpg" the directory is "C:\", its
        /// Parent is null, and a NullReferenceException follows.
        /// </summary>
        public static string GetRelativeProjectFolder(string pathToProjectMediaFile)
        {
            string projectFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(pathToProjectMediaFile));
            System.IO.DirectoryInfo mediaDir = new DirectoryInfo(projectFolder);
            projectFolder = mediaDir.Parent.FullName;
            // ProjectsPath is made absolute and stripped of its trailing separator before the
            // comparison.
            string baseFolder = IOUtils.CutTrailingSlash(System.IO.Path.GetFullPath(PritezaSettings.ProjectsPath));
            string relativeProjectFolder = IOUtils.MakeRelativePath(projectFolder, baseFolder);
            return relativeProjectFolder;
        }

        /// <summary>
        /// Builds the identity and environment record sent with most service calls. Each call
        /// recomputes every value except the cached OS caption and hardware ID. Add-on flags are
        /// included only when checkAddOns is true; otherwise that part is null.
        /// </summary>
        public static CustomerInformation GetCustomerInfo(bool checkAddOns = false)
        {
            string id = PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            string hardwareID = GetHardwareID();
            string name = PritezaSettings.CurrentUserSettings.CurrentName;
            string company = PritezaSettings.CurrentUserSettings.CurrentCompany;
            string eMail = PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            // Joined as "<serial>#<developer ID>", for example "1234#56".
            string serialNumber = string.Concat(DongleInfo.ReadSerialNumber().ToString(), "#", DongleInfo.ReadDeveloperID());
            string language = PritezaSettings.CurrentUserSettings.CurrentLanguage;
            string countryID = RegionInfo.CurrentRegion.Name;
            string osVersion = GetOSVersion();
            if (ArchitectureInfo.IsArm64())
            {
                osVersion += " (Arm64)";
            }
            else if (Environment.Is64BitOperatingSystem)
            {
                osVersion += " (x64)";
            }
            string extraStr = string.Empty;
            // A detected virtual machine appends a two-space separator and the helper's extra
            // text, giving "<caption> (x64)  VirtualMachine - <extra>".
            if (StringCoderHelper.IsVirtualMachine(out extraStr))
            {
                osVersion = osVersion + "  VirtualMachine - " + extraStr;
            }

            PritezaAddOns pritezaModules = null;
            if (checkAddOns)
            {
                pritezaModules = GetPritezaAddOns();
            }
            // The executable's file name without folder or extension, for example "App" for
            // "...\App.exe".
            string applicationName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            CustomerInformation info = new CustomerInformation(id, hardwareID, StringCoderHelper.GetUniqueHardwareID(), name, company,
                                                               eMail, language, countryID, serialNumber, DongleInfo.IsNetworkDongle(),
                                                               osVersion, applicationName, ProductVersionInfo.ProductName,
                                                               ProductVersionInfo.ProductVersion, ProductVersionInfo.GetBuildName(),
                                                               ApplicationSession.SessionID, pritezaModules);

            // Any rendering mode other than Standard is reported as Advanced. The raw numeric mode
            // is added separately in the hardware description.
            string renderingMode = (RenderingModes)PritezaSettings.CurrentUserSettings.RenderingMode == RenderingModes.Standard ? RenderingModes.Standard.ToString() : RenderingModes.Advanced.ToString();
            string runAsAdmin = string.Empty;
            // Only an exact "Yes" from the detector adds the "; RunAsAdmin" suffix.
            if (WindowsUserRoleDetector.RunAsAdministrator() == "Yes")
            {
                runAsAdmin = "; RunAsAdmin";
            }

            string pcInfo = "Desktop";
            // Any machine with a battery, including a desktop with a UPS reported as a battery, is
            // labeled Laptop. The power status is read on Windows only (Mono does not implement it).
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && SystemInformation.PowerStatus.BatteryChargeStatus != BatteryChargeStatus.NoSystemBattery)
            {
                pcInfo = "Laptop";
            }

            // One entry per attached screen, each ending in "; \n", for example "Name: X; Primary:
            // True; Size: 1920x1080; \n".
            string screenInfo = "";
            Screen[] screens = Screen.AllScreens;
            foreach (Screen screen in screens)
            {
                screenInfo += "Name: " + screen.DeviceName + "; Primary: " + screen.Primary + "; Size: " + screen.Bounds.Size.Width + "x" + screen.Bounds.Size.Height + "; \n";
            }

            // Records the DPI factor together with the device name of the screen the main form
            // first opened on.
            double dpi = DpiCompensateHelper.GetDpiFactor();
            string vWindowsName = Priteza.Framework.UI.UIManager.GetInitialMainformScreen().DeviceName + "; DPI: " + dpi;

            // Multi-line "KEY >> value" text appended to the helper's hardware description. The ?.
            // operators turn a missing skin into empty text for its part.
            info.HardwareDescription = StringCoderHelper.GetHardwareDescription() + "\n3D_ENGINE >> " + renderingMode +
                "; " + PritezaSettings.CurrentUserSettings?.RenderingMode + "; " + PritezaSettings.CurrentUserSettings?.ImageQuality +
                "\nDISPLAY_SIZE >> " + Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height +
                "\nUI_SKIN >> " + PritezaSettings.CurrentUserSettings.CurrentSkin?.URL +
                "\nADMIN_ROLE >> " + WindowsUserRoleDetector.HasAdminRole() +
                runAsAdmin +
                "\nINFO >> " + pcInfo +
                "\nSCREEN_INFO >> " + screenInfo +
                "\nPRITEZA_SCREEN_NAME >> " + vWindowsName;

            info.ColorThemeID = PritezaSettings.CurrentUserSettings.CurrentSkin?.URL;
            info.NetworkToken = PriteZaServerProtectionManager.NetworkToken;
            // The cast truncates to whole minutes, so 90.7 active minutes are sent as 90.
            info.ActiveUserTimeInSession = (long)ApplicationSession.GetActiveUserTime().TotalMinutes;
            info.AmountCreatedProjectsInSession = ApplicationSession.AmountNewProjects;
            info.MachineName = Environment.MachineName;
            info.WindowsUserName = WindowsIdentity.GetCurrent()?.Name;
            info.WindowsLoginSessionID = ClsLookupAccountName.GetLogonId();

            // Boot time is estimated as the current UTC time minus the milliseconds since system
            // start. Two hours of uptime subtract 7,200,000 ms.
            info.LastWindowsBootTime = DateTime.UtcNow.Subtract(TimeSpan.FromMilliseconds(Environment.TickCount));

            // When the helper returns null, the three Windows session fields are left at their
            // defaults.
            var sessionInfo = WindowsUserSessionInfoHelper.GetCurrentUserSessionInfo();
            if (sessionInfo != null)
            {
                info.WindowsUserConnectStateID = (int)sessionInfo.ConnectState;
                info.WindowsStationName = sessionInfo.StationName;
                info.WindowsUserSessionID = sessionInfo.UserSessionID;
            }
            info.InstallationGUID = InstallationIDHelper.GetInstallationID();

            return info;
        }

        /// <summary>
        /// Reads the OS caption from Win32_OperatingSystem through WMI. "Unknown" is used when no
        /// instance or caption comes back. Both a real caption and "Unknown" are non-empty and
        /// therefore cached. An exception is swallowed, the cached value stays empty and is
        /// returned, and the next call tries again.
        /// </summary>
        public static string GetOSVersion()
        {
            if (!string.IsNullOrEmpty(m_strOSVersion))
            {
                return m_strOSVersion;
            }
            try
            {
                using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                {
                    // Takes only the first instance's Caption; FirstOrDefault gives null when the
                    // query returns no rows.
                    object obj = managementObjectSearcher.Get().Cast<ManagementObject>().Select((ManagementObject mo) => mo.GetPropertyValue("Caption")).FirstOrDefault();
                    m_strOSVersion = ((obj != null) ? obj.ToString() : "Unknown");
                }
            }
            catch
            {
            }
            return m_strOSVersion;
        }

        /// <summary>
        /// Computed on first use and cached; an empty result is recomputed on the next call.
        /// </summary>
        public static string GetHardwareID()
        {
            if (string.IsNullOrEmpty(m_strHardwareID))
            {
                m_strHardwareID = StringCoderHelper.GetLongHardwareID();
            }
            return m_strHardwareID;
        }

        /// <summary>
        /// Builds a new PritezaAddOns from AddOnsManager queries on every call and stores it in
        /// m_pritezaModules. The queries run in order inside one try. If one throws, the flags
        /// already set keep their values and the later ones stay false. For example, a throw from
        /// IsLiveActivated keeps the phototuning flag and leaves live, kitchen and the last module
        /// false.
        /// </summary>
        public static PritezaAddOns GetPritezaAddOns()
        {
            bool hasPhototuning = false;
            bool hasLive = false;
            bool hasFarmManager = false;
            bool hasKitchen = false;
            bool hasViMotion = false;

            bool IsCheckAddOnsActivated = true;
            if (IsCheckAddOnsActivated)
            {
                try
                {
                    hasPhototuning = AddOnsManager.IsPhototuningActivated();
                    hasLive = AddOnsManager.IsLiveActivated();
                    hasKitchen = AddOnsManager.IsKitchenModuleActivated();
                    hasViMotion = AddOnsManager.IsViMotionModuleActivated();
                }
                catch
                {
                }
            }
            m_pritezaModules = new PritezaAddOns(hasPhototuning, hasLive, hasFarmManager, hasKitchen, hasViMotion);
            return m_pritezaModules;
        }

        /// <summary>
        /// Turns an exception into user-facing text. A first chain handles the security, endpoint
        /// and communication types; a second chain handles FaultException, WebException and
        /// SocketException. Empty text becomes the unexpected-error message, and the exception's
        /// own message is added when exceptionMessage or developers mode is on. As a side effect, a
        /// fault coded BadUserNameOrPassword signs the account out.
        /// </summary>
        public static string GetErrorMessage(Exception ex, bool activationService = false, bool exceptionMessage = false)
        {
            string errorMsg = string.Empty;
            if (ex is MessageSecurityException)
            {
                // An inner FaultException decides alone. The bad-credentials code signs out and
                // returns the invalid-credentials text. Any other code returns the security text
                // with the clock hint and skips the developer detail.
                if (ex.InnerException is FaultException)
                {
                    FaultException fe = ex.InnerException as FaultException;
                    if (fe.Code.Name == "BadUserNameOrPassword")
                    {
                        SingOutPriteZa360Account();
                        return ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID;
                    }
                    else
                    {
                        return ControlsStrings.SECURITY_ERROR + "\n" + ControlsStrings.POSSIBLE_WINDOWS_TIME_IS_WRONG;
                    }
                }
                // A message containing "DNS" is treated as an unreachable license service.
                if (ex.Message.Contains("DNS"))
                {
                    errorMsg = ControlsStrings.NO_CONNECT_TO_PRITEZA_LICENSE_SERVICE;
                }
                else
                {
                    errorMsg = ControlsStrings.SECURITY_ERROR + ". " + ControlsStrings.POSSIBLE_WINDOWS_TIME_IS_WRONG;
                }

                if (exceptionMessage || PritezaSettings.CurrentUserSettings.DevelopersMode)
                    errorMsg += "\n" + ex.Message;

                return errorMsg;
            }
            else if (ex is SecurityNegotiationException)
            {
                // The inner message is always appended here, whatever the flags, and the method
                // returns at once.
                if (ex.InnerException is SecurityTokenValidationException)
                {
                    errorMsg = ControlsStrings.SECURITY_ERROR + ". " + ControlsStrings.COMMUNICANION_ERROR_PROMLEM_WITH_SERTIFICATE;
                    errorMsg += "\n" + ex.InnerException.Message;
                    return errorMsg;
                }
                if (ex.InnerException is Win32Exception)
                {
                    errorMsg = ControlsStrings.SECURITY_ERROR + ". " + ControlsStrings.COMMUNICANION_ERROR;
                    errorMsg += "\n" + ex.InnerException.Message;
                    return errorMsg;
                }
                // Adds the exception's type name, and its message only with exceptionMessage or
                // developers mode.
                errorMsg = ControlsStrings.SECURITY_ERROR + " ." + ControlsStrings.POSSIBLE_WINDOWS_TIME_IS_WRONG + "\n" + ex.GetType();

                if (exceptionMessage || PritezaSettings.CurrentUserSettings.DevelopersMode)
                    errorMsg += "\n" + ex.Message;
                return errorMsg;
            }
            else if (ex is EndpointNotFoundException)
            {
                // activationService chooses between the license-service text and the general
                // no-connection text with the internet hint.
                if (activationService)
                {
                    errorMsg = ControlsStrings.NO_CONNECT_TO_PRITEZA_LICENSE_SERVICE;
                }
                else
                {
                    errorMsg = ControlsStrings.NO_CONNECTION + " \n" + ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
                }
            }
            else if (ex is CommunicationException)
            {
                errorMsg = ControlsStrings.COMMUNICANION_ERROR;
                errorMsg += "\n" + ex.Message;
            }

            // Runs after the first chain. FaultException derives from CommunicationException, so a
            // fault first gets the communication text. That text is replaced only when the code is
            // BadUserNameOrPassword.
            if (ex is FaultException)
            {
                FaultException fe = ex as FaultException;
                if (fe.Code.Name == "BadUserNameOrPassword")
                {
                    SingOutPriteZa360Account();
                    return ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID;
                }
            }
            else if (ex is WebException)
            {
                // A SocketException as the inner exception, directly or under an IOException,
                // gives the connection text. Any other inner exception leaves the text empty, so
                // it becomes the unexpected-error message. With no inner exception, the
                // WebException message is added even outside developers mode.
                if (ex.InnerException != null)
                {
                    if (ex.InnerException is SocketException)
                    {
                        errorMsg = ControlsStrings.CANNOT_CONNECT_TO_ONLINE_SERVICE + " \n" + ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
                    }
                    else if ((ex.InnerException is System.IO.IOException) && (ex.InnerException.InnerException is SocketException))
                    {
                        errorMsg = ControlsStrings.CANNOT_CONNECT_TO_ONLINE_SERVICE + " \n" + ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
                    }
                }
                else
                {
                    errorMsg += "\n" + ex.Message;
                }
            }
            else if (ex is SocketException)
            {
                errorMsg = ControlsStrings.CANNOT_CONNECT_TO_ONLINE_SERVICE + " \n" + ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
            }
            // A null exception matches none of the type tests and lands here, so it yields the
            // unexpected-error text, plus "Exception == null" in developers mode.
            if (string.IsNullOrEmpty(errorMsg))
            {
                errorMsg = ControlsStrings.UNEXPECTED_ERROR;
            }

            if (exceptionMessage || PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                if (ex != null)
                    errorMsg += "\n" + ex.Message;
                else
                    errorMsg += "\nException == null";
            }
            return errorMsg;
        }

        /// <summary>
        /// Downloads the project into the temporary folder, asks the user about saving a modified
        /// current project, then loads the download. A failed download returns silently. Cancel
        /// stops before loading, and the extracted files stay in place. Load errors are reported,
        /// not thrown.
        /// </summary>
        internal static void DownloadAndOpenProjectInFullScreen(string projectID)
        {
            ProjectRecord projectRecord = DownloadProject(projectID, true, "");
            if (projectRecord == null)
            {
                return;
            }

            // Runs the save prompt through OperationManager by its operation name and casts the
            // returned object to DialogResult.
            DialogResult result = (DialogResult)OperationManager.Execute("void MiroTo::AskForSaveProjectIfModified(void)");
            if (result == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                LoadProjectInFullScreen(projectRecord);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Priteza360WebBrowser::DownloadAndOpenProject", ex);
            }
        }

        /// <summary>
        /// Replaces the main document. An empty one is created, pending changes are processed, and
        /// then the record is loaded into it. The result is marked modified with AskSaveAs set.
        /// </summary>
        internal static void LoadProjectInFullScreen(ProjectRecord projectRecord)
        {
            Get.DocumentManager.NewMainDocument();
            ChangeManager.PerformUpdate();
            Get.DocumentManager.LoadFromFile(projectRecord, true, true, null);
            Get.DocumentManager.IsModified = true;
            Get.DocumentManager.MainDocument.AskSaveAs = true;
        }

        /// <summary>
        /// Builds the download address from projectID, the stored account e-mail, an access key
        /// derived from the stored password, and the pasword argument. The archive is extracted
        /// either into "_Temp360", which is cleared first so it replaces any earlier temporary
        /// download, or into "Downloaded online projects". Any exception, including a failed
        /// extraction, gives null.
        /// </summary>
        public static ProjectRecord DownloadProject(string projectID, bool toTemporaryFolder = true, string pasword = "")
        {
            try
            {
                string accessKey = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
                string userEmail = PritezaSettings.GetPriteza360AccountName();

                string fileURL = string.Format(@"https://"+ PriteZa360Host + @"/download/Project?id={0}&email={1}&accesskey={2}&pasword={3}", projectID, userEmail, accessKey, pasword);
                System.Uri uri = new Uri(fileURL);

                // An empty path from the downloader means nothing was fetched and gives null.
                string filePathInTemporaryFolder = WebDownloader.DownloadFile(uri);
                if (string.IsNullOrEmpty(filePathInTemporaryFolder))
                {
                    return null;
                }

                string projectFolderPath = System.IO.Path.Combine(PritezaSettings.ProjectsPath, "Downloaded online projects");

                if (toTemporaryFolder)
                {
                    projectFolderPath = System.IO.Path.Combine(PritezaSettings.ProjectsPath, "_Temp360");
                    // An IOException while clearing the folder is swallowed, and extraction
                    // proceeds into whatever remains there.
                    try
                    {
                        if (Directory.Exists(projectFolderPath))
                        {
                            Directory.Delete(projectFolderPath, true);
                        }
                    }
                    catch (IOException)
                    {
                    }
                }

                ProjectRecord outProjectRecord = MainPritezaOperations.ExtractProject(filePathInTemporaryFolder, projectFolderPath);

                return outProjectRecord;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same address scheme as DownloadProject, for a single object file loaded through
        /// GroupObjectUtil. There is no catch here, so download and load failures reach the caller.
        /// Only an empty download path gives null.
        /// </summary>
        public static GroupObject DownloadVeltaZaObject(string objectID, string pasword = "")
        {
            string accessKey = StringCoderHelper.EncryptToString(StringCoderHelper.HideString(PritezaSettings.GetPriteza360AccountPassword()));
            string userEmail = PritezaSettings.GetPriteza360AccountName();

            string fileURL = string.Format(@"https://"+ PriteZa360Host + @"/download/VeltaZaObject?id={0}&email={1}&accesskey={2}&pasword={3}", objectID, userEmail, accessKey, pasword);
            System.Uri uri = new Uri(fileURL);

            string filePathInTemporaryFolder = WebDownloader.DownloadFile(uri);
            if (string.IsNullOrEmpty(filePathInTemporaryFolder))
            {
                return null;
            }

            GroupObject group3DObject = GroupObjectUtil.LoadVeltaZaFile(filePathInTemporaryFolder, true);

            return group3DObject;
        }

        /// <summary>
        /// Keeps the local sanitary layout templates current, all under a wait cursor. It reads a
        /// published date as JSON and compares its ticks with the stored
        /// SanitaryLayoutTemplatesVersion. When the published date is newer, it downloads the
        /// archive, extracts it into the templates folder, records the new version and deletes the
        /// archive. Failures of the update step are reported.
        /// </summary>
        public static void GetLatestSanitaryLayoutTemplates()
        {
            using (new WaitCursor())
            {
                string jsonURL = @"https://portal360.example/download/GetPritezaUnrealViewerVersion";
                DateTime webDateTime = DateTime.MinValue;
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Headers.Add("User-Agent", "JsonDownloadSync/1.0");
                            string jsonText = client.DownloadString(jsonURL);
                        // The body must deserialize to a single DateTime. Any failure leaves
                        // DateTime.MinValue, whose Ticks are 0, so the update is then skipped
                        // unless the stored version is below 0.
                        webDateTime = JsonConvert.DeserializeObject<DateTime>(jsonText);
                    }
                }
                catch
                {
                }

                if (ModuleProperties.Instance.SanitaryLayoutTemplatesVersion < webDateTime.Ticks)
                {
                    try
                    {
                        string templatesPath = PritezaSettings.SanitaryLayoutTemplatesPath;

                        // The archive request carries the current customer ID.
                        string fileURL = @"https://portal360.example/download/SanitaryLayoutTemplates?id=" + PritezaSettings.CurrentUserSettings.CurrentCustomerID;
                        System.Uri uri = new Uri(fileURL);
                        string zipFilePath = WebDownloader.DownloadFile(uri, false);

                        if (!Directory.Exists(templatesPath))
                        {
                            Directory.CreateDirectory(templatesPath);
                        }

                        ZipCompressionHelper archiveSanitaryTemplatesH = new ZipCompressionHelper();

                        archiveSanitaryTemplatesH.CreateEmptyDirectories = true;
                        // CreateEmptyDirectories keeps empty folders from the archive. Extraction
                        // writes over the existing templates folder, which is created first if
                        // missing.
                        archiveSanitaryTemplatesH.ExtractZip(zipFilePath, templatesPath);
                        // The version is recorded only after extraction succeeds, so a failed
                        // extraction is retried on the next check. It is recorded before the
                        // archive is deleted, so a failed delete does not undo the update.
                        ModuleProperties.Instance.SanitaryLayoutTemplatesVersion = webDateTime.Ticks;
                        System.IO.File.Delete(zipFilePath);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("Priteza360Helper::GetLatestSanitaryLayoutTemplates()", ex);
                    }
                }
            }
        }
        /// <summary>
        /// Extracts a local project archive the same way as the temporary branch of
        /// DownloadProject: always into "_Temp360", cleared first. Any exception gives null.
        /// </summary>
        public static ProjectRecord ExtractProjectFromZip(string pathTofile)
        {
            try
            {
                string projectFolderPath = System.IO.Path.Combine(PritezaSettings.ProjectsPath, "Downloaded online projects");

                projectFolderPath = System.IO.Path.Combine(PritezaSettings.ProjectsPath, "_Temp360");
                try
                {
                    if (Directory.Exists(projectFolderPath))
                    {
                        Directory.Delete(projectFolderPath, true);
                    }
                }
                catch (IOException)
                {
                }
                ProjectRecord outProjectRecord = MainPritezaOperations.ExtractProject(pathTofile, projectFolderPath);
                return outProjectRecord;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Maps an English language name, matched exactly and case-sensitively, to the short code
        /// used by this path. Unknown names, differently cased names and null all give "en".
        /// Croatian and Serbian both give "cr", and Spanish and Catalan both give "es". Five codes
        /// differ from GetShortLanguageIDForUnreal: Croatian, Serbian, Czech, Greek and Ukrainian.
        /// </summary>
        public static string GetShortLanguageID(string language)
        {
            string shortID = "";
            switch (language)
            {
                case "German":
                    shortID = "de";
                    break;
                case "Russian":
                    shortID = "ru";
                    break;
                case "Slovenian":
                    shortID = "sl";
                    break;
                case "Croatian":
                    shortID = "cr";
                    break;
                case "Serbian":
                    shortID = "cr";
                    break;
                case "French":
                    shortID = "fr";
                    break;
                case "Dutch":
                    shortID = "nl";
                    break;
                case "English":
                    shortID = "en";
                    break;
                case "Spanish":
                case "Catalan":
                    shortID = "es";
                    break;
                case "Czech":
                    shortID = "cz";
                    break;
                case "Hungarian":
                    shortID = "hu";
                    break;
                case "Italian":
                    shortID = "it";
                    break;
                case "Romanian":
                    shortID = "ro";
                    break;
                case "Polish":
                    shortID = "pl";
                    break;
                case "Greek":
                    shortID = "gr";
                    break;
                case "Ukrainian":
                    shortID = "ua";
                    break;
                case "Chinese":
                    shortID = "zh";
                    break;
                case "Turkish":
                    shortID = "tr";
                    break;
                case "Slovak":
                    shortID = "sk";
                    break;
                case "Bulgarian":
                    shortID = "bg";
                    break;
                default:
                    shortID = "en";
                    break;
            }
            return shortID;
        }

        /// <summary>
        /// Same name matching and "en" default as GetShortLanguageID, but every code returned is an
        /// ISO 639-1 code. For example Czech gives "cs" here against "cz", Greek "el" against "gr",
        /// and Ukrainian "uk" against "ua".
        /// </summary>
        public static string GetShortLanguageIDForUnreal(string language)
        {
            string shortID = "";
            switch (language)
            {
                case "German":
                    shortID = "de";
                    break;
                case "Russian":
                    shortID = "ru";
                    break;
                case "Slovenian":
                    shortID = "sl";
                    break;
                case "Croatian":
                    shortID = "hr";
                    break;
                case "Serbian":
                    shortID = "sr";
                    break;
                case "French":
                    shortID = "fr";
                    break;
                case "Dutch":
                    shortID = "nl";
                    break;
                case "English":
                    shortID = "en";
                    break;
                case "Spanish":
                case "Catalan":
                    shortID = "es";
                    break;
                case "Czech":
                    shortID = "cs";
                    break;
                case "Hungarian":
                    shortID = "hu";
                    break;
                case "Italian":
                    shortID = "it";
                    break;
                case "Romanian":
                    shortID = "ro";
                    break;
                case "Polish":
                    shortID = "pl";
                    break;
                case "Greek":
                    shortID = "el";
                    break;
                case "Ukrainian":
                    shortID = "uk";
                    break;
                case "Chinese":
                    shortID = "zh";
                    break;
                case "Turkish":
                    shortID = "tr";
                    break;
                case "Slovak":
                    shortID = "sk";
                    break;
                case "Bulgarian":
                    shortID = "bg";
                    break;
                default:
                    shortID = "en";
                    break;
            }
            return shortID;
        }

    }
}
