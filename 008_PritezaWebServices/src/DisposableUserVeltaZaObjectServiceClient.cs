/*
 * Gives callers a disposable handle to the VeltaZa object service. It covers chunked object
 * uploads with separate preview and 360-preview chunks, additional files, cancellation, and
 * disk-space and permission checks. Each member passes its arguments to the channel of a private
 * ClientBase subclass and returns the reply unchanged, which keeps a whole upload sequence on one
 * channel. Dispose closes that channel, or aborts it when it is faulted or closing fails.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Media;

namespace Priteza.Web.Services
{
    public class DisposableUserVeltaZaObjectServiceClient : IDisposable, IUserVeltaZaObjectService
    {
        /// <summary>
        /// Shared by every call; Dispose is the only place it is closed or aborted.
        /// </summary>
        readonly UserVeltaZaObjectServiceClient m_client;

        public DisposableUserVeltaZaObjectServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserVeltaZaObjectServiceClient(endpoint);
        }

        public void Dispose()
        {
            try
            {
                // Close would throw on a faulted channel, so that case goes straight to Abort.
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
                // Communication errors and timeouts from Close are absorbed once Abort has run.
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Other exceptions are rethrown after Abort, with the original stack trace kept.
                throw;
            }
        }

        class UserVeltaZaObjectServiceClient : ClientBase<IUserVeltaZaObjectService>
        {
            public UserVeltaZaObjectServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// Exposes the protected ClientBase.Channel so the wrapper can call the typed proxy.
            /// </summary>
            public IUserVeltaZaObjectService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserVeltaZaObjectService Members

        public void StartObjectUploading(VeltaZaObjectInfo info)
        {
            m_client.Channel.StartObjectUploading(info);
        }

        public void UploadNextObjectFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextObjectFileChunk(buffer);
        }

        /// <summary>
        /// Sends one chunk of the 360 previews over the same channel as the object chunks.
        /// </summary>
        public void UploadNextObject360PreviewsFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextObject360PreviewsFileChunk(buffer);
        }

        /// <summary>
        /// Callers get a compiler warning directing them to FinalizeSharedElementUploading.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompleteObjectUploading()
        {
            return m_client.Channel.CompleteObjectUploading();
        }

        public void CancelObjectUploading()
        {
            m_client.Channel.CancelObjectUploading();
        }

        public void UploadNextObjectPreviewFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextObjectPreviewFileChunk(buffer);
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

        public void StartAdditionalFileUploading(VeltaZaObjectInfo info)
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

        public string FinalizeSharedElementUploading()
        {
            return m_client.Channel.FinalizeSharedElementUploading();
        }

        #endregion
    }
}
