/*
 * Gives callers a disposable handle to the user picture service for session control, chunked
 * picture and additional-file uploads, and disk-space and permission checks. Each member passes
 * its arguments to the channel of a private ClientBase subclass and returns the result unchanged.
 * A sequence such as StartPictueUploading, several UploadNextPictureFileChunk calls, then
 * FinalizeSharedElementUploading therefore all travels over one channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Web.Services.Model.Media;
using Priteza.Datamodel;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    /// <summary>
    /// Same wrapper pattern for pictures. Dispose closes a channel that is not faulted and aborts
    /// it when it is faulted or closing fails.
    /// </summary>
    public class DisposableUserPictureServiceClient : IDisposable, IUserPictureService
    {
        /// <summary>
        /// A single channel, shared by every forwarded call and released only by Dispose.
        /// </summary>
        readonly UserPictureServiceClient m_client;

        public DisposableUserPictureServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserPictureServiceClient(endpoint);
        }

        public void Dispose()
        {
            try
            {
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
                // A communication error or timeout during Close is absorbed after Abort, so a
                // using block that ends here does not throw for those.
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Other exceptions are rethrown only after Abort has released the channel.
                throw;
            }
        }

        class UserPictureServiceClient : ClientBase<IUserPictureService>
        {
            public UserPictureServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// Makes the protected ClientBase.Channel public so the wrapper's methods can call the
            /// typed proxy.
            /// </summary>
            public IUserPictureService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserPictureService Members

        public void StartPictueUploading(PictureInfo info)
        {
            m_client.Channel.StartPictueUploading(info);
        }

        public void UploadNextPictureFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextPictureFileChunk(buffer);
        }

        /// <summary>
        /// The compiler warns callers of this member and points them to
        /// FinalizeSharedElementUploading.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompletePictureUploading()
        {
            return m_client.Channel.CompletePictureUploading();
        }

        /// <summary>
        /// Forwards to the picture contract's member named CancelPanoramaUploading; it is the only
        /// cancel this wrapper offers for picture uploads.
        /// </summary>
        public void CancelPanoramaUploading()
        {
            m_client.Channel.CancelPanoramaUploading();
        }

        public void BeginSession()
        {
            m_client.Channel.BeginSession();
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

        public string FinalizeSharedElementUploading()
        {
            return m_client.Channel.FinalizeSharedElementUploading();
        }

        /// <summary>
        /// Additional files follow the same three steps: start with the picture info, send the
        /// chunks, then CompleteAdditionalFileUploading returns the service's int result.
        /// </summary>
        public void StartAdditionalFileUploading(PictureInfo info)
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
