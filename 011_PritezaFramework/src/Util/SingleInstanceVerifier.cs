/*
 * Uses a named system mutex to detect whether another process with the same identifier is running.
 * If one is, it can find that process, bring its main window to the front and pass it a path
 * through WM_COPYDATA. An instance asks for initial ownership of the mutex when it is constructed.
 * IsSingleInstance is true only when that call created the mutex, and ownership is given up
 * through Dispose or the finalizer. The static helpers create their own mutex on each call, to
 * probe for or wait on a current holder, independently of any instance.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using Priteza.Framework.Util.Native;

namespace Priteza.Framework.Util
{
    public class SingleInstanceVerifier : IDisposable
    {
        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int IsIconic(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg, IntPtr wParam, [MarshalAs(UnmanagedType.LPStr)] string lParam);

        [DllImport("user32.DLL")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);


        /// <summary>
        /// ShowWindow command that restores a minimized window.
        /// </summary>
        private const int SW_RESTORE = 9;

        #region Static methods

        static public bool IsRunning(string identifier)
        {
            bool created;
            // Initial ownership is granted only when this call creates the mutex, and it is
            // released at once so the probe holds nothing. created=false means the name already
            // exists.
            Mutex mutex = new Mutex(true, identifier, out created);
            if (created)
                mutex.ReleaseMutex();

            return !created;
        }

        /// <summary>
        /// A blocking implementation of <code>WaitWhileFinished(string, int)</code>.
        /// </summary>
        static public void WaitWhileFinished(string identifier)
        {
            bool exclusive;
            Mutex m = new Mutex(true, identifier, out exclusive);
            if (exclusive)
            {
                m.ReleaseMutex();
            }
            else
            {
                try
                {
                    // Blocks with no timeout until the holder releases. An AbandonedMutexException
                    // means the holder ended without releasing; ownership still passes to this
                    // thread, so it is ignored.
                    m.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
            }
        }

        /// <summary>
        /// If there are other running instances with the same identifier, this call waits for them
        /// to finish.
        /// </summary>
        /// <param name="identifier">The process identifier.</param>
        /// <param name="timeout">The time to wait.</param>
        static public bool WaitWhileFinished(string identifier, int timeout)
        {
            bool exclusive;
            Mutex m = new Mutex(true, identifier, out exclusive);
            if (exclusive)
            {
                // False here means nobody else had the name; the mutex this call just created and
                // owns is released right away.
                m.ReleaseMutex();
                return false;
            }

            // true is returned after ownership has been acquired, also when the previous owner
            // exited without releasing, in which case AbandonedMutexException is raised and caught.
            // false is returned on timeout or when no other instance exists.
            try
            {
                return m.WaitOne(timeout, true);
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
        #endregion Static methods

        #region Constructors

        /// <summary>
        /// Constructor defaulting the identifier to <c>AssemblyName</c>.
        /// </summary>
        public SingleInstanceVerifier()
        {
            // _singleInstance becomes true only if this call created the mutex, in which case the
            // constructing thread owns it; _filePath stays null with this constructor.
            _mutex = new Mutex(true, Assembly.GetExecutingAssembly().GetName().Name, out _singleInstance);
        }

        /// <summary>
        /// Constructor specifying explicit <c>identifier</c>.
        /// </summary>
        public SingleInstanceVerifier(string identifier)
        {
            _mutex = new Mutex(true, identifier, out _singleInstance);

            Process thisProcess = Process.GetCurrentProcess();
            if (thisProcess != null)
            {
                // The path is captured so SwitchToProcess can match other processes against it.
                _filePath = thisProcess.MainModule.FileName;
            }
        }
        #endregion Constructors

        /// <summary>
        /// Fallback when Dispose was not called.
        /// </summary>
        ~SingleInstanceVerifier()
        {
            ReleaseMutex();
        }

        #region Public members

        public bool IsSingleInstance
        {
            get { return _singleInstance; }
        }
        /// <summary>
        /// Switches to another instance.
        /// </summary>
        /// <returns>
        /// The current process if it is the only instance, otherwise the other instance switched to.
        /// Null if there is another instance that could not be found.
        /// </returns>
        public Process SwitchToProcess()
        {
            Process thisProcess = Process.GetCurrentProcess();
            // With no other instance, the own main window is restored and brought forward.
            if (this.IsSingleInstance)
            {
                ShowUpProcessWindow(thisProcess);
                return thisProcess;
            }

            Process[] localAll = Process.GetProcesses();
            Process anotherProcess = null;
            string processPath = GetExecutablePath(thisProcess);
            bool onlyByProcessName = string.IsNullOrEmpty(processPath);
            // If the own executable path can't be read, candidates are matched by process name.
            // Otherwise they are matched by the path captured at construction, or the one just
            // read when none was captured.
            processPath = onlyByProcessName ? thisProcess.ProcessName : (_filePath ?? processPath);

            foreach (Process p in localAll)
            {
                if (p.Id == thisProcess.Id)
                    continue;

                string anotherProcessPath = onlyByProcessName ? p.ProcessName : GetExecutablePath(p);
                // The comparison ignores case. Candidates whose path can't be read come back empty
                // and are skipped.
                if (!string.IsNullOrEmpty(anotherProcessPath) && String.Compare(anotherProcessPath, processPath, true) == 0)
                {
                    if (anotherProcess == null)
                    {
                        anotherProcess = p;
                    }
                    else if (p.HandleCount > anotherProcess.HandleCount)
                    {
                        anotherProcess = p;
                    }
                }
            }

            if (anotherProcess != null)
            {
                ShowUpProcessWindow(anotherProcess);
                return anotherProcess;
            }

            return null;
        }

        /// <summary>
        /// send the path as a parameter to the existing process
        /// </summary>
        public void SendProjectPath(Process process, string path)
        {
            IntPtr mainWindowHandle;
            // Without a process, the window is found by its fixed title and brought forward. A
            // given process's main window handle is used as is, without changing focus.
            if (process == null)
            {
                mainWindowHandle = FindWindow(null, "PriteZa");
                ShowUpProcessWindow(mainWindowHandle);
            }
            else
            {
                mainWindowHandle = process.MainWindowHandle;
            }

            // SendMessage returns only after the receiving window has processed WM_COPYDATA, which
            // that window must handle.
            COPYDATASTRUCT cds = COPYDATASTRUCT.CreateForString(3, path);

            //send
            SendMessage(mainWindowHandle, Constants.WM_COPYDATA, IntPtr.Zero, ref cds);
        }
        /// <summary>
        /// Show up the local or added process.
        /// </summary>
        /// <returns></returns>
        public static bool ShowUpProcessWindow(Process process)
        {
            IntPtr mainWindowHandle;
            if (process == null)
            {
                mainWindowHandle = FindWindow(null, "PriteZa");
            }
            else
            {
                mainWindowHandle = process.MainWindowHandle;
            }

            ShowUpProcessWindow(mainWindowHandle);

            // False when no window handle was found, e.g. no window has that title or the process
            // has no main window.
            return mainWindowHandle != IntPtr.Zero;
        }
        private static void ShowUpProcessWindow(IntPtr hWnd)
        {
            // A minimized window is restored first, since SetForegroundWindow alone leaves it
            // minimized.
            if (IsIconic(hWnd) != 0)
            {
                ShowWindow(hWnd, SW_RESTORE);
            }
            SetForegroundWindow(hWnd);
        }
        /// <summary>
        /// MainModule throws for processes that have exited or can't be inspected; every failure
        /// maps to an empty string meaning "unknown path".
        /// </summary>
        private string GetExecutablePath(Process process)
        {
            try
            {
                return process.MainModule.FileName;
            }
            catch (Win32Exception)
            {
                // process is could not be found
                // this happens when the process finished.
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
        private void ReleaseMutex()
        {
            if (_singleInstance)
            {
                try
                {
                    _mutex.ReleaseMutex();
                    // Clearing the flag makes later calls no-ops. An exception from ReleaseMutex,
                    // such as when the calling thread doesn't own the mutex, is swallowed and
                    // leaves the flag set.
                    _singleInstance = false;
                }
                catch { }
            }
        }

        public void Dispose()
        {
            ReleaseMutex();
            // Keeps the finalizer from repeating the release after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
        #endregion Public members

        #region private members
        private readonly string _filePath;

        private Mutex _mutex;
        /// <summary>
        /// True while this instance owns the mutex it created.
        /// </summary>
        private bool _singleInstance;
        #endregion
    }
}
