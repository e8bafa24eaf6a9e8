/*
 * The object shared across the remoting channel. This MarshalByRefObject has seven events: the
 * viewer subscribes to four (send document, close viewer, host closing, ping) and the host to
 * three (client connected, client disconnected, document received). Each method raises one event
 * when it has subscribers and otherwise does nothing, so a call on the proxy from one side runs
 * the other side's callbacks.
 */
using System;

namespace Priteza.LorleRel.Remoting
{
    public delegate void SendDocumentEventHandler(string pathToFile);
    public delegate void RemotingEventHandler();

    public class SharedDocument : MarshalByRefObject
    {
        #region Events

        public event SendDocumentEventHandler OnSendDocument;

        public event RemotingEventHandler OnCloseViewer;

        public event RemotingEventHandler OnHostClosing;

        public event RemotingEventHandler OnClientConnected;

        public event RemotingEventHandler OnClientDisconnected;

        public event Func<bool> OnPing;

        public event RemotingEventHandler OnDocumentRecived;

        #endregion

        #region Methods

        public void FireSendDocument(string pathToFile)
        {
            if (OnSendDocument != null)
            {
                OnSendDocument(pathToFile);
            }
        }

        public void RequestCloseViewer()
        {
            if (OnCloseViewer != null)
            {
                OnCloseViewer();
            }
        }

        public void NotifyHostClosing()
        {
            if (OnHostClosing != null)
            {
                OnHostClosing();
            }
        }
        public void NotifyClientConnected()
        {
            if (OnClientConnected != null)
            {
                OnClientConnected();
            }
        }

        public void NotifyClientDisconnected()
        {
            if (OnClientDisconnected != null)
            {
                OnClientDisconnected();
            }
        }

        public bool Ping()
        {
            // Ping is false when nothing is subscribed; with several subscribers, the multicast
            // Invoke returns the last handler's result.
            return OnPing != null && OnPing.Invoke();
        }

        public void NotifyDocumentRecived()
        {
            if (OnDocumentRecived != null)
            {
                OnDocumentRecived();
            }
        }


        #endregion
    }
}
