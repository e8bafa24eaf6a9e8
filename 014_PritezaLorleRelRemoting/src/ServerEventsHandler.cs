/*
 * Viewer-to-host callbacks for the remoting host. Three delegates, each bound to an abstract
 * callback, are built once in the constructor and kept in public event fields. Handle and Unhandle
 * therefore add and remove the very same instances on a SharedDocument's connected, disconnected
 * and document-received events, and subclasses supply the callback bodies.
 */
using System;

namespace Priteza.LorleRel.Remoting
{
    [Serializable]
    public abstract class ServerEventsHandler : MarshalByRefObject
    {
        public event RemotingEventHandler m_clientConnected;
        public event RemotingEventHandler m_clientDisconnected;
        public event RemotingEventHandler m_docunetRecived;

        public abstract void ClientConnectedCallback();
        public abstract void ClientDisconnectedCallback();
        public abstract void DocumentRecivedCallback();

        /// <summary>
        /// The delegates dispatch to the subclass overrides even though they are created in the
        /// base constructor.
        /// </summary>
        protected ServerEventsHandler()
        {
            m_clientConnected = new RemotingEventHandler(ClientConnectedCallback);
            m_clientDisconnected = new RemotingEventHandler(ClientDisconnectedCallback);
            m_docunetRecived = new RemotingEventHandler(DocumentRecivedCallback);
        }

        public void Handle(SharedDocument sharedDocument)
        {
            sharedDocument.OnClientConnected += m_clientConnected;
            sharedDocument.OnClientDisconnected += m_clientDisconnected;
            sharedDocument.OnDocumentRecived += m_docunetRecived;
        }

        public void Unhandle(SharedDocument sharedDocument)
        {
            sharedDocument.OnClientConnected -= m_clientConnected;
            sharedDocument.OnClientDisconnected -= m_clientDisconnected;
            sharedDocument.OnDocumentRecived -= m_docunetRecived;
        }
    }
}
