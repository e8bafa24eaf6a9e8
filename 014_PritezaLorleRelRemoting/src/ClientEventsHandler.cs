/*
 * Host-to-viewer callbacks for a remoting viewer. This MarshalByRefObject binds four abstract
 * callbacks to a SharedDocument's close, host-closing, send-document and ping events, so a host
 * that raises those events calls into this object across the channel. Handle subscribes the
 * callbacks, Unhandle removes the same four, and subclasses supply the bodies.
 */
using System;
using System.Security;
using System.Security.Permissions;

namespace Priteza.LorleRel.Remoting
{
    [Serializable]
    public abstract class ClientEventsHandler : MarshalByRefObject
    {
        public abstract void SendDocumentCallback(string pathToFile);
        public abstract void CloseViewerCallback();
        public abstract void HostClosingCallback();
        public abstract bool PingCallback();

        public void Handle(SharedDocument sharedDocument)
        {
            sharedDocument.OnCloseViewer += new RemotingEventHandler(CloseViewerCallback);
            sharedDocument.OnHostClosing += new RemotingEventHandler(HostClosingCallback);
            sharedDocument.OnSendDocument += new SendDocumentEventHandler(SendDocumentCallback);
            sharedDocument.OnPing += new Func<bool>(PingCallback);
        }

        public void Unhandle(SharedDocument sharedDocument)
        {
            // Each removal builds a new delegate, which still cancels the earlier subscription
            // because delegates with the same target and method compare equal.
            sharedDocument.OnCloseViewer -= new RemotingEventHandler(CloseViewerCallback);
            sharedDocument.OnHostClosing -= new RemotingEventHandler(HostClosingCallback);
            sharedDocument.OnSendDocument -= new SendDocumentEventHandler(SendDocumentCallback);
            sharedDocument.OnPing -= new Func<bool>(PingCallback);
        }
    }
}
