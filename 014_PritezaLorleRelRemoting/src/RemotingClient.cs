/*
 * Viewer-side connection to a remoting host. Register applies a remoting config file and then
 * reads the client wellknown url and the channel name back out of the same XML. It looks up that
 * channel, gets a proxy to the host's SharedDocument, subscribes this object's callbacks to it and
 * announces the connection. Calls from the host arrive through the overridden callbacks and are
 * passed on as ordinary .NET events. Unregister notifies the host, removes the subscriptions and
 * unregisters the channel.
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
    public class RemotingClient : ClientEventsHandler
    {
        #region Fields

        protected IChannel m_channel;
        private SharedDocument m_sharedDocument;
        private string m_configFileName;
        private string m_channelRef;
        private string m_clientURL;

        #endregion

        #region Events

        public event EventHandler<SceneEventArgs> SendDocument;
        public event EventHandler CloseViewerReqested;
        public event EventHandler HostClosingRequsted;
        public event EventHandler<ConnectingFailEventArgs> ConnectionFail;

        #endregion

        #region Public Methods

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public bool Register(string configFileName)
        {
            bool success = true;

            // Only remoting and socket failures become ConnectionFail and a false result; an error
            // from the XML read in LoadRemotingConfig, for example, escapes to the caller.
            try
            {
                // Configure registers the file's channels before the lookup below, since
                // GetChannel returns null for a name that is not registered.
                RemotingConfiguration.Configure(configFileName, false);
                // Stored first because LoadRemotingConfig reads the file through this field.
                m_configFileName = configFileName;
                LoadRemotingConfig();

                m_channel = ChannelServices.GetChannel(m_channelRef);

                // GetObject only builds a proxy for the url; the host is first contacted when
                // Handle subscribes, so an unreachable host fails there.
                m_sharedDocument = (SharedDocument)Activator.GetObject(typeof(SharedDocument), m_clientURL);

                Handle(m_sharedDocument);

                // Runs the host's client-connected callback through the shared object.
                m_sharedDocument.NotifyClientConnected();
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

        private void FireConnectionFail(string message)
        {
            if (ConnectionFail != null)
            {
                ConnectionFail(this, new ConnectingFailEventArgs(message));
            }
        }

        private void LoadRemotingConfig()
        {
            XPathDocument doc = new XPathDocument(m_configFileName);
            XPathNavigator nav = doc.CreateNavigator();
            // Only the first match of each path is read; the client wellknown url is the address
            // later passed to Activator.GetObject.
            XPathNodeIterator wellknownIter = nav.Select("/configuration/system.runtime.remoting/application/client/wellknown");
            wellknownIter.MoveNext();

            XPathNavigator wellknowToNode = wellknownIter.Current;
            m_clientURL = wellknowToNode.GetAttribute("url", string.Empty);

            XPathNodeIterator channelIter = nav.Select("/configuration/system.runtime.remoting/application/channels/channel");
            channelIter.MoveNext();

            XPathNavigator channelNode = channelIter.Current;
            m_channelRef = channelNode.GetAttribute("ref", string.Empty);

            // GetAttribute returns an empty string for a missing attribute, so a channel without
            // ref falls back to its id.
            if (m_channelRef == string.Empty)
            {
                m_channelRef = channelNode.GetAttribute("id", string.Empty);
            }
        }
        
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public virtual void Unregister()
        {
            // Remoting and socket errors during teardown are dropped, so an unreachable host does
            // not make Unregister throw.
            try
            {
                if (m_channel != null)
                {
                    // The host is told before the callbacks are removed, while the channel can
                    // still carry the call.
                    if (m_sharedDocument != null)
                    {
                        m_sharedDocument.NotifyClientDisconnected();
                        Unhandle(m_sharedDocument);
                    }
                    ChannelServices.UnregisterChannel(m_channel);
                }
            }
            catch (RemotingException)
            {
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
        }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public bool CheckChannelRegistered()
        {
            bool registered = false;

            // This is false until Register has set the channel; after that, the channel counts as
            // registered when any entry in ChannelServices.RegisteredChannels has its name.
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

            return registered;
        }
        #endregion

        #region RemotingCallback Members

        public override void SendDocumentCallback(string pathToFile)
        {
            // The event is raised only for a path that exists on this machine; other requests are
            // dropped without notice.
            if (SendDocument != null && File.Exists(pathToFile))
            {
                SendDocument(this, new SceneEventArgs(pathToFile));
            }
        }

        public override void CloseViewerCallback()
        {
            if (CloseViewerReqested != null)
            {
                CloseViewerReqested(this, EventArgs.Empty);
            }
        }

        public override void HostClosingCallback()
        {
            if (HostClosingRequsted != null)
            {
                HostClosingRequsted(this, EventArgs.Empty);
            }
        }

        public override bool PingCallback()
        {
            // A subscribed viewer always answers true; the host's Ping yields false when no viewer
            // is subscribed.
            return true;
        }

        #endregion

        public void NotifyDocumentRecived()
        {
            // Uses the proxy stored by Register, so a successful Register must come first.
            m_sharedDocument.NotifyDocumentRecived();
        }
    }
}
