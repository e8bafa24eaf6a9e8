/*
 * Wraps a WCF client for the user album service so callers can fetch album and project listings
 * and check shared-element passwords, then release the connection with a using block. Each
 * interface member passes its arguments unchanged to the channel of a private ClientBase subclass
 * and returns the service's result, so every call on one wrapper uses the same channel. Dispose
 * closes that channel and falls back to Abort when closing fails.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Datamodel.Document;
using Priteza.Web.Services;
using Priteza.Datamodel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    public class DisposableUserAlbumServiceClient : IDisposable, IUserAlbumService
    {
        readonly UserAlbumServiceClient m_client;
        
        /// <summary>
        /// Internal, so only code in this assembly can create the wrapper; the endpoint's address,
        /// binding and contract go straight to ClientBase.
        /// </summary>
        internal DisposableUserAlbumServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserAlbumServiceClient(endpoint);
        }

        public void Dispose()
        {
            try
            {
                // Close is tried whatever the channel state is. On a faulted channel it throws a
                // CommunicationException, which the first catch handles by calling Abort.
                m_client.Close();
            }
            catch (CommunicationException)
            {
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Any other exception still aborts the channel first and is then rethrown with its
                // original stack trace.
                throw;
            }
        }

        class UserAlbumServiceClient : ClientBase<IUserAlbumService>
        {
            public UserAlbumServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            public IUserAlbumService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserAlbumService Members

        public AlbumInfo GetAlbumInfo(string email, int albumId)
        {
            return m_client.Channel.GetAlbumInfo(email,albumId);
        }

        public AlbumInfo[] GetAlbumsInfos(string email)
        {
            return m_client.Channel.GetAlbumsInfos(email);
        }
        
        public List<ProjectInfo> GetPriteZaProjects(CustomerInformation customer, int countProjects)
        {
            return m_client.Channel.GetPriteZaProjects(customer, countProjects);
        }

        public List<ProjectInfo> GetPriteZaProjectsByKeyWord(CustomerInformation customer, string keyword)
        {
            return m_client.Channel.GetPriteZaProjectsByKeyWord(customer, keyword);
        }

        public bool IsValidPasswordForSharedElement(int sharedElementID, string password)
        {
            return m_client.Channel.IsValidPasswordForSharedElement(sharedElementID, password);
        }

        #endregion
    }
}
