/*
 * Wraps a WCF ClientBase for IUserPdfService so callers can use the service in a using block.
 * Every interface method forwards straight to the one channel this instance owns, and Dispose
 * closes or aborts that channel. The wrapper keeps no state between calls and enforces no order.
 * Any sequence the service expects, such as starting an upload, sending chunks and then
 * completing, finalizing or cancelling it, is up to the caller. Chunk methods pass each buffer
 * through unchanged.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Description;

namespace Priteza.Web.Services.Helper
{
    public class DisposableUserPdfServiceClient : IUserPdfService, IBaseService, IDisposable
    {
        #region EntryPatternServiceClient

        /// <summary>
        /// ClientBase exposes Channel only to derived types, so this nested subclass republishes it
        /// for the outer wrapper to forward calls through.
        /// </summary>
        private class UserPdfServiceClient : ClientBase<IUserPdfService>
        {
            public UserPdfServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            public IUserPdfService Channel
            {
                get
                {
                    return base.Channel;
                }
            }
        }

        #endregion

        /// <summary>
        /// Created once per wrapper from the supplied endpoint and never replaced, so a disposed
        /// wrapper is not reopened.
        /// </summary>
        private readonly UserPdfServiceClient m_client;
        public DisposableUserPdfServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserPdfServiceClient(endpoint);
        }

        #region IDisposable Members

        /// <summary>
        /// Close is skipped on a faulted channel because it would throw; the connection is
        /// aborted in that case.
        /// </summary>
        public void Dispose()
        {
            // Close can itself fail on a broken connection or a slow server. After aborting,
            // communication and timeout failures are absorbed so leaving a using block does not
            // throw for them. Any other exception aborts and then propagates.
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
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                throw;
            }
        }

        #endregion

        public void BeginSession()
        {
            this.m_client.Channel.BeginSession();
        }

        public void EndSession()
        {
            this.m_client.Channel.EndSession();
        }

        public void StartPdfUploading(Model.Media.PdfInfo info)
        {
            this.m_client.Channel.StartPdfUploading(info);
        }

        public void UploadNextPdfFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextPdfFileChunk(buffer);
        }

        public void UploadNextPdfPreviewFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextPdfPreviewFileChunk(buffer);
        }

        /// <summary>
        /// Kept for older callers. It returns an int, while FinalizeSharedElementUploading returns
        /// a string, and both are forwarded unchanged.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompletePdfUploading()
        {
            return this.m_client.Channel.CompletePdfUploading();
        }

        public void CancelPdfUploading()
        {
            this.m_client.Channel.CancelPdfUploading();
        }

        public bool IsUserDiskSpaceFull()
        {
            return this.m_client.Channel.IsUserDiskSpaceFull();
        }

        public bool CanUploadSharedElement(Model.CustomerInformation customer)
        {
            return this.m_client.Channel.CanUploadSharedElement(customer);
        }

        public int GetUploadPermission(Model.CustomerInformation customer)
        {
            return this.m_client.Channel.GetUploadPermission(customer);
        }

        public string FinalizeSharedElementUploading()
        {
            return this.m_client.Channel.FinalizeSharedElementUploading();
        }
        
        public void StartAdditionalFileUploading(Model.Media.PdfInfo info)
        {
            this.m_client.Channel.StartAdditionalFileUploading(info);
        }

        public void UploadNextAdditionalFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextAdditionalFileChunk(buffer);
        }

        public int CompleteAdditionalFileUploading()
        {
            return this.m_client.Channel.CompleteAdditionalFileUploading();
        }
    }
}
