/*
 * Host side of the remoting link to a viewer. Register applies a config file and rebuilds the
 * service address from the file's channel name, port name and wellknown objectUri. It then looks
 * up the channel, gets a SharedDocument proxy at that address and subscribes the inherited
 * viewer-to-host callbacks. SendDocument, CloseViewer and Ping call into the shared object to
 * reach the viewer. The callbacks come back as OnClientConnected, OnClientDisconnected and
 * OnDocumentRecived, and remoting or socket failures in Register, Unregister, SendDocument and
 * CloseViewer are reported through ConnectionFail.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace Priteza.LorleRel.Remoting
{
    public class RemotingServer : ServerEventsHandler
    {
        #region Fields

        private IChannel m_channel;
        private SharedDocument m_sharedDocument;
        private string m_configFileName;
        private string m_channelType;
        private string m_remotingObjectURI;

        #endregion

        #region Events

        public event EventHandler<ConnectingFailEventArgs> ConnectionFail;

        public event EventHandler OnClientConnected;
        public event EventHandler OnClientDisconnected;
        public event EventHandler OnDocumentRecived;

        #endregion Events

        #region Public Methods

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public bool Register(string configFileName)
        {
            bool success = true;

            try
            {
                // A missing config file is reported through ConnectionFail with its path, and
                // Register returns false without touching remoting.
                if (File.Exists(configFileName))
                {
                    m_configFileName = configFileName;
                    // The channels must be registered before GetChannel below, which looks them up
                    // by the name read from the file.
                    RemotingConfiguration.Configure(m_configFileName, false);

                    LoadRemotingConfig();

                    m_channel = ChannelServices.GetChannel(m_channelType);

                    // The host also reaches the shared object through a proxy at the configured
                    // address, the same way a viewer does.
                    m_sharedDocument = (SharedDocument)Activator.GetObject(typeof(SharedDocument), m_remotingObjectURI);

                    // Subscribes the three delegates built in the ServerEventsHandler constructor.
                    Handle(m_sharedDocument);
                }
                else
                {
                    FireConnectionFail(string.Format("Configuration File does not exist by path:\n{0}", configFileName));
                    success = false;
                }
            }
            catch (RemotingException exception)
            {
                FireConnectionFail(exception.Message);
                success = false;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                FireConnectionFail(se.Message);
                success = false;
            }

            return success;
        }

        public bool Ping()
        {
            // Nothing is caught here, unlike SendDocument and CloseViewer, and it needs the proxy
            // stored by a successful Register.
            return m_sharedDocument.Ping();
        }

        private void LoadRemotingConfig()
        {
            XPathDocument doc = new XPathDocument(m_configFileName);
            XPathNavigator nav = doc.CreateNavigator();
            XPathNodeIterator wellknownIter = nav.Select("/configuration/system.runtime.remoting/application/service/wellknown");
            wellknownIter.MoveNext();
            
            XPathNavigator wellknownServerNode = wellknownIter.Current;
            // Only the first service wellknown entry and the first channel entry are read.
            string objectURI = wellknownServerNode.GetAttribute("objectUri", string.Empty);
            
            XPathNodeIterator channelIter = nav.Select("/configuration/system.runtime.remoting/application/channels/channel");
            channelIter.MoveNext();
            
            XPathNavigator channelNode = channelIter.Current;
            string portName = channelNode.GetAttribute("portName", string.Empty);
            m_channelType = channelNode.GetAttribute("ref", string.Empty);
            
            // The fallback reads "id" from the channel node.
            if (m_channelType == string.Empty)
            {
                m_channelType = channelNode.GetAttribute("id", string.Empty);
            }
            
            string remotingServerAdr = String.Format("{0}://{1}/{2}", m_channelType, portName, objectURI);
            m_remotingObjectURI = remotingServerAdr;
        }

        private void FireConnectionFail(string message)
        {
            if (ConnectionFail != null)
            {
                ConnectionFail(this, new ConnectingFailEventArgs(message));
            }
        }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public virtual void Unregister()
        {
            try
            {
                // Teardown runs only while the channel is still registered, so a second Unregister
                // does nothing.
                if (m_channel != null && CheckChannelRegistered())
                {
                    if (m_sharedDocument != null)
                    {
                        // Tells the viewer the host is closing while the channel can still carry
                        // the call, then removes the callbacks.
                        m_sharedDocument.NotifyHostClosing();
                        Unhandle(m_sharedDocument);
                    }
                    ChannelServices.UnregisterChannel(m_channel);
                }
            }
            catch (RemotingException ex)
            {
                // Teardown failures go through ConnectionFail as well, and TransmitRemotingManager
                // reacts by killing the viewer process.
                FireConnectionFail(ex.Message);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                FireConnectionFail(se.Message);
            }
        }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public bool CheckChannelRegistered()
        {
            bool registered = false;

            try
            {
                if (m_channel != null)
                {
                    foreach (IChannel ch in ChannelServices.RegisteredChannels)
                    {
                        if (ch.ChannelName == m_channel.ChannelName)
                        {
                            registered = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                // Being refused the list of registered channels counts as not registered.
                registered = false;
            }

            return registered;
        }

        public void SendDocument(string pathToFile)
        {
            try
            {
                // Runs every subscribed viewer's document callback; with no viewer subscribed, the
                // call does nothing.
                m_sharedDocument.FireSendDocument(pathToFile);
            }
            catch (RemotingException exception)
            {
                FireConnectionFail(exception.Message);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                FireConnectionFail(se.Message);
            }
        }

        public void CloseViewer()
        {
            try
            {
                // A failure here reaches ConnectionFail, and for this action
                // TransmitRemotingManager skips its message box.
                m_sharedDocument.RequestCloseViewer();
            }
            catch (RemotingException exception)
            {
                FireConnectionFail(exception.Message);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                FireConnectionFail(se.Message);
            }
        }

        #endregion

        #region RemotingCallback Members

        public override void ClientConnectedCallback()
        {
            // Raised when a viewer calls NotifyClientConnected on the shared object, as
            // RemotingClient.Register does.
            if (OnClientConnected != null)
            {
                OnClientConnected(this, EventArgs.Empty);
            }
        }

        public override void ClientDisconnectedCallback()
        {
            if (OnClientDisconnected != null)
            {
                OnClientDisconnected(this, EventArgs.Empty);
            }
        }

        public override void DocumentRecivedCallback()
        {
            if (OnDocumentRecived != null)
            {
                OnDocumentRecived(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
