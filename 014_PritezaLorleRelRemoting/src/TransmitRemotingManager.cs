/*
 * Drives a separate viewer program from the host. It starts a RemotingServer from a config file
 * embedded in the assembly, launches the viewer executable with the run switch and polls until the
 * viewer answers a ping. After that it forwards documents and close requests to the viewer. Server
 * events about viewer connection and document receipt are raised again as this class's own events.
 * A reported remoting failure shows a message box unless the last action was CloseViewer, then
 * kills the viewer process and raises ViewerDisconnected.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace Priteza.LorleRel.Remoting
{
    public class TransmitRemotingManager
    {
        #region Const

        private const string strDebug = "-d";
        private const string strRun = "-r";
        private const int maxTryToRunViewer = 20;
        private const int defaultTimeToWait = 15 * 1000;

        #endregion Const

        #region Fields

        private readonly RemotingServer _transmitRemoting;
        /// <summary>
        /// One Process object is reused for every launch; RunViewerInDebugMode only swaps its
        /// arguments for a single start.
        /// </summary>
        private readonly Process _viewerProcess;
        private const string embeddIPCs = "Priteza.LorleRel.Remoting.ipcs.xml";
        private LastMethod m_lastMethod;

        #endregion Fields

        #region Events

        public event EventHandler ViewerConnected;
        public event EventHandler ViewerDisconnected;
        public event EventHandler DocumentRecived;

        #endregion Events

        #region Members

        public string LocalizedStringError = "Error";

        #endregion Members

        #region Constructor

        public TransmitRemotingManager(string viewerFileName)
        {
            _viewerProcess = new Process();
            _viewerProcess.StartInfo.FileName = viewerFileName;
            _viewerProcess.StartInfo.Arguments = TransmitRemotingManager.strRun;

            _transmitRemoting = new RemotingServer();
            // All four server events are wired here, so failures and viewer state changes are
            // caught from the first Register on.
            _transmitRemoting.ConnectionFail += new EventHandler<ConnectingFailEventArgs>(_transmitRemoting_ConnectionFail);
            _transmitRemoting.OnClientConnected += new EventHandler(_transmitRemoting_OnClientConnected);
            _transmitRemoting.OnClientDisconnected += new EventHandler(_transmitRemoting_OnClientDisconnected);
            _transmitRemoting.OnDocumentRecived += new EventHandler(_transmitRemoting_OnDocumentRecived);
        }

        private void _transmitRemoting_OnDocumentRecived(object sender, EventArgs e)
        {
            if (DocumentRecived != null)
            {
                DocumentRecived(this, EventArgs.Empty);
            }
        }

        private void _transmitRemoting_OnClientDisconnected(object sender, EventArgs e)
        {
            if (ViewerDisconnected != null)
            {
                ViewerDisconnected(this, EventArgs.Empty);
            }
        }

        private void _transmitRemoting_OnClientConnected(object sender, EventArgs e)
        {
            if (ViewerConnected != null)
            {
                ViewerConnected(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods

        #region StartServer

        public void StartServer()
        {
            // The embedded config is extracted and registered only when the channel is not yet
            // registered.
            if (!this._transmitRemoting.CheckChannelRegistered())
            {
                // Register takes a file path because both the remoting configuration and the XML
                // read load from disk, so the embedded config is copied to a new temp file.
                string tempFile = Path.GetTempFileName();

                using (Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(TransmitRemotingManager.embeddIPCs))
                {
                    using (FileStream output = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        input.Seek(0, SeekOrigin.Begin);
                        // The resource is copied through one buffer the size of the whole stream.
                        byte[] arr = new byte[input.Length];
                        input.Read(arr, 0, (int)input.Length);
                        input.Close();
                        output.Write(arr, 0, arr.Length);
                        output.Close();
                    }
                }

                // The result is not checked; a failure reaches _transmitRemoting_ConnectionFail
                // through the ConnectionFail event.
                this._transmitRemoting.Register(tempFile);
            }

            // ServerStarted is raised, with null event args, whether or not registration happened
            // or succeeded.
            if (this.ServerStarted != null)
            {
                this.ServerStarted(this, null);
            }
        }

        public event EventHandler ServerStarted;
        public event EventHandler ServerStoped;

        #endregion

        #region _transmitRemoting_ConnectionFail

        private void _transmitRemoting_ConnectionFail(object sender, ConnectingFailEventArgs e)
        {
            // Failures while the last action was CloseViewer are not shown, but the viewer is
            // still killed and ViewerDisconnected is raised.
            if (m_lastMethod != LastMethod.CloseViewer)
            {
                MessageBox.Show(e.Message, this.LocalizedStringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            KillViewer();
            if (ViewerDisconnected != null)
                ViewerDisconnected(this, EventArgs.Empty);
        }
        #endregion

        #region KillViewer

        private void KillViewer()
        {
            // Errors from Kill, such as a process that was never started or has already exited,
            // and errors from Close are all swallowed.
            try
            {
                // Close only frees the Process handle, so the viewer process is ended first.
                try { _viewerProcess.Kill(); } catch { }
                _viewerProcess.Close();
            }
            catch
            {
            }
        }

        #endregion

        #region StopServer

        /// <summary>
        /// Stop the transmition server
        /// </summary>

        public void StopServer()
        {
            // Only a registered channel is torn down, yet ServerStoped is raised either way.
            if (_transmitRemoting.CheckChannelRegistered())
            {
                _transmitRemoting.Unregister();
            }

            if (this.ServerStoped != null)
            {
                this.ServerStoped(this, null);
            }
        }

        #endregion

        #region RunViewer

        /// <summary>
        /// Executing the viewer process and waits until it answers a ping
        /// </summary>
        public bool RunViewer()
        {
            m_lastMethod = LastMethod.RunViewer;

            // Makes sure the host channel is registered before the viewer is launched.
            if (!_transmitRemoting.CheckChannelRegistered())
            {
                StartServer();
            }

            if (_viewerProcess.Start())
            {
                // Polls at most 20 times, 750 ms apart (about 15 s in all), and calls DoEvents
                // each time so the calling UI thread keeps processing messages while it waits.
                for (int i = 0; i < TransmitRemotingManager.maxTryToRunViewer; i++)
                {
                    Thread.Sleep(750);
                    Application.DoEvents();

                    if (_transmitRemoting.Ping())
                        break;

                }
            }

            // The result comes from one more ping after the loop; if Start returned false, the
            // loop is skipped and this ping alone decides.
            return _transmitRemoting.Ping();
        }
        #endregion

        #region RunViewerInDebugMode

        /// <summary>
        /// Executing the viewer process in debug mode and waits until it answers a ping
        /// </summary>
        public bool RunViewerInDebugMode()
        {
            m_lastMethod = LastMethod.RunViewerInDebugMode;
            // The normal arguments are saved and restored, so only this launch gets "-r -d" and
            // later RunViewer calls use "-r" again.
            string argument = _viewerProcess.StartInfo.Arguments;
            _viewerProcess.StartInfo.Arguments = string.Format("{0} {1}", TransmitRemotingManager.strRun, TransmitRemotingManager.strDebug);

            bool result = RunViewer();
            _viewerProcess.StartInfo.Arguments = argument;

            return result;
        }

        #endregion 

        #region CloseViewer

        /// <summary>
        /// Requests the viewer to close itself
        /// </summary>

        public void CloseViewer()
        {
            // Recorded before the request so that a failure it causes skips the message box in
            // _transmitRemoting_ConnectionFail.
            m_lastMethod = LastMethod.CloseViewer;
            if (_transmitRemoting != null)
            {
                this._transmitRemoting.CloseViewer();
            }
        }

        #endregion

        #region SendDocument

        /// <summary>
        /// Send the file through event to the viewer
        /// </summary>
        /// <param name="pathToFile">The path file that we want to send to viewer</param>

        public void SendDocument(string pathToFile)
        {
            // Recording SendDocument means a failure here does show the error message box.
            m_lastMethod = LastMethod.SendDocument;

            _transmitRemoting.SendDocument(pathToFile);
        }

        #endregion

        #endregion

        /// <summary>
        /// Set by the launch, send and close actions; only the connection-failure handler reads it.
        /// </summary>
        private enum LastMethod
        {
            RunViewer,
            SendDocument,
            CloseViewer,
            RunViewerInDebugMode
        }
    }
}
