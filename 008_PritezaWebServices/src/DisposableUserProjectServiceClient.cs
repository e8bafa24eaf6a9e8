/*
 * Gives callers a disposable handle to the user project service. It covers chunked project uploads
 * with separate preview chunks, additional-file uploads, cancellation, and disk-space and
 * permission checks. Each member passes its arguments straight to the channel of a private
 * ClientBase subclass and returns the service's reply unchanged. Because one channel serves the
 * whole wrapper, an upload begun with StartProjectUploading continues over that channel until it
 * is finalized or cancelled.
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
    /// Wrapper for the project service. Dispose closes the channel unless it is faulted, and aborts
    /// it if it is faulted or closing fails.
    /// </summary>
    public class DisposableUserProjectServiceClient : IDisposable, IUserProjectService
    {
        /// <summary>
        /// Created once in the constructor; every call and Dispose use it.
        /// </summary>
        readonly UserProjectServiceClient m_client;

        public DisposableUserProjectServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserProjectServiceClient(endpoint);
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
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // The rethrow keeps the original stack trace. Catch order matters here, because
                // the general catch must follow the specific ones.
                throw;
            }
        }

        class UserProjectServiceClient : ClientBase<IUserProjectService>
        {
            public UserProjectServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// ClientBase keeps Channel protected; this property exposes it to the outer wrapper.
            /// </summary>
            public IUserProjectService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserProjectService Members

        public void StartProjectUploading(ProjectInfo info)
        {
            m_client.Channel.StartProjectUploading(info);
        }

        public void UploadNextProjectFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextProjectFileChunk(buffer);
        }

        /// <summary>
        /// Marked obsolete so callers get a compiler warning steering them to
        /// FinalizeSharedElementUploading.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompleteProjectUploading()
        {
            return m_client.Channel.CompleteProjectUploading();
        }

        public void CancelProjectUploading()
        {
            m_client.Channel.CancelProjectUploading();
        }

        /// <summary>
        /// Preview chunks travel on the same channel as project chunks; this wrapper sets no order
        /// between the two.
        /// </summary>
        public void UploadNextPprojectPreviewFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextPprojectPreviewFileChunk(buffer);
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
            // Returns the service's string result unchanged.
            return m_client.Channel.FinalizeSharedElementUploading();
        }

        public void StartAdditionalFileUploading(ProjectInfo info)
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
