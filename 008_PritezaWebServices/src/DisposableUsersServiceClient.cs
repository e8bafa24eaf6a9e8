/*
 * Gives callers a disposable handle to the users service. It covers registration, credential
 * checks, email lookup, password and property changes, user info, chunked avatar download and
 * upload, and album creation. Each member passes its arguments to the channel of a private
 * ClientBase subclass and returns the service's reply unchanged. A State property shows callers
 * the channel's condition, and Dispose closes or aborts that channel.
 */
using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Datamodel.Document;
using Priteza.Web.Services;
using Priteza.Datamodel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    public class DisposableUsersServiceClient : IDisposable, IUsersService
    {
        /// <summary>
        /// Assigned once in the constructor and shared by every call, by State and by Dispose.
        /// </summary>
        readonly UsersServiceClient m_client;
        

        public DisposableUsersServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UsersServiceClient(endpoint);
        }

        /// <summary>
        /// Reports the wrapped channel's state, so a caller can check whether the wrapper is still
        /// fit for another call before making it.
        /// </summary>
        public CommunicationState State
        {
            get
            {
                if(m_client == null)
                    return  CommunicationState.Faulted;
                return m_client.State;

            }
        }

        public void Dispose()
        {
            try
            {
                // Close throws on a faulted channel, so the channel is aborted instead.
                if (m_client.State != CommunicationState.Faulted)
                {
                    m_client.Close();
                }
                else
                {
                    m_client.Abort();
                }
            }
            catch (CommunicationException)
            {
                // A communication error or timeout while closing is absorbed after Abort.
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Other exceptions abort the channel and are then rethrown with their stack trace
                // intact.
                throw;
            }
        }

        class UsersServiceClient : ClientBase<IUsersService>
        {
            public UsersServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// Makes the protected ClientBase.Channel reachable from the outer class.
            /// </summary>
            public IUsersService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUsersService Members

        public void RegisterUser(UserInfo userInfo, CustomerInformation customerInfo)
        {
            m_client.Channel.RegisterUser(userInfo, customerInfo);
        }

        public bool IsUserValid(string username, string password, CustomerInformation customerInfo)
        {
            return m_client.Channel.IsUserValid(username, password, customerInfo);
        }

        public bool EmailOccupied(string email)
        {
            return m_client.Channel.EmailOccupied(email);
        }

        public void ChangePassword(string username, string oldPassword, string newPassword)
        {
            m_client.Channel.ChangePassword(username, oldPassword, newPassword);
        }

        public void ChangeProperty(string username, UserPropertyEnum userProperty, object value)
        {
            m_client.Channel.ChangeProperty(username, userProperty, value);
        }

        public UserInfo GetUserInfo(string username)
        {
            return m_client.Channel.GetUserInfo(username);
        }

        /// <summary>
        /// An avatar download runs StartAvatarDownload, then repeated DownloadNextAvatarFileChunk
        /// calls, then CompleteAvatarDownload, all over this one channel. The long result is passed
        /// back as received.
        /// </summary>
        public long StartAvatarDownload(string email)
        {
            return m_client.Channel.StartAvatarDownload(email);
        }

        public byte[] DownloadNextAvatarFileChunk(int length)
        {
            return m_client.Channel.DownloadNextAvatarFileChunk(length);
        }

        public void CompleteAvatarDownload()
        {
            m_client.Channel.CompleteAvatarDownload();
        }

        public void StartAvatarUploading(string email)
        {
            // Uploads follow the same order: start with the email, send the chunks, then call
            // CompleteAvatarUploading.
            m_client.Channel.StartAvatarUploading(email);
        }

        public void UploadNextAvatarFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextAvatarFileChunk(buffer);
        }

        public void CompleteAvatarUploading()
        {
            m_client.Channel.CompleteAvatarUploading();
        }

        public int CreateAlbum(string email, string password, AlbumInfo albumInfo)
        {
            // The password is sent with the call as given, and the int result comes straight from
            // the service.
            return m_client.Channel.CreateAlbum(email,password,albumInfo);
        }

        #endregion
    }
}
