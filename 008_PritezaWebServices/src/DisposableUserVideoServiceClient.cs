/*
 * Gives callers a disposable handle to the user video service. It covers session control, chunked
 * video and video-preview uploads, additional files, cancellation, and disk-space and permission
 * checks. Each member passes its arguments to the channel of a private ClientBase subclass and
 * returns the reply unchanged. BeginSession, the Start and UploadNext calls,
 * FinalizeSharedElementUploading and EndSession all travel over that one channel, which Dispose
 * closes or aborts.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Datamodel.Document;
using Priteza.Web.Services;
using Priteza.Web.Services.Model.Media;
using Priteza.Datamodel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    public class DisposableUserVideoServiceClient : IDisposable, IUserVideoService
    {
        /// <summary>
        /// The only state; it is built in the constructor and used by every forwarded call and by
        /// Dispose.
        /// </summary>
        readonly UserVideoServiceClient m_client;
        
        public DisposableUserVideoServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserVideoServiceClient(endpoint);
        }

        public void Dispose()
        {
            try
            {
                // A faulted channel skips Close, which would throw, and is aborted instead.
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
                // Communication errors and timeouts while closing are swallowed after Abort, so
                // leaving a using block does not throw for them.
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Any other exception aborts the channel before it is rethrown unchanged.
                throw;
            }
        }

        class UserVideoServiceClient : ClientBase<IUserVideoService>
        {
            public UserVideoServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// Public view of the protected ClientBase.Channel, for use by the outer class.
            /// </summary>
            public IUserVideoService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserVideoService Members

        public void BeginSession()
        {
            m_client.Channel.BeginSession();
        }

        public void CancelVideoUploading()
        {
            m_client.Channel.CancelVideoUploading();
        }

        /// <summary>
        /// Obsolete: callers get a compiler warning naming FinalizeSharedElementUploading.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompleteVideoUploading()
        {
           return m_client.Channel.CompleteVideoUploading();
        }

        public void EndSession()
        {
            m_client.Channel.EndSession();
        }

        public bool IsUserDiskSpaceFull()
        {
            return m_client.Channel.IsUserDiskSpaceFull();
        }

        public bool CanUploadSharedElement(CustomerInformation customer)
        {
            return m_client.Channel.CanUploadSharedElement(customer);
        }
        
        public int GetUploadPermission(CustomerInformation customer)
        {
            return m_client.Channel.GetUploadPermission(customer);
        }

        public void StartVideoUploading(VideoInfo info)
        {
            m_client.Channel.StartVideoUploading(info);
        }

        public void UploadNextVideoFileChunk(byte[] buffer)
        {
            // Each buffer is forwarded as given; the caller chooses the chunk size.
            m_client.Channel.UploadNextVideoFileChunk(buffer);
        }

        public void UploadNextVideoPreviewFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextVideoPreviewFileChunk(buffer);
        }

        public string FinalizeSharedElementUploading()
        {
            return m_client.Channel.FinalizeSharedElementUploading();
        }

        public void StartAdditionalFileUploading(VideoInfo info)
        {
            m_client.Channel.StartAdditionalFileUploading(info);
        }

        public void UploadNextAdditionalFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextAdditionalFileChunk(buffer);
        }

        public int CompleteAdditionalFileUploading()
        {
            return m_client.Channel.CompleteAdditionalFileUploading();
        }

        #endregion
    }
}
