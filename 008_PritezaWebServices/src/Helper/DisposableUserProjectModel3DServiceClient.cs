/*
 * Wraps a WCF ClientBase for IUserProjectModel3DService so callers can use the service in a using
 * block. Every interface method forwards straight to the one channel this instance owns, and
 * Dispose closes or aborts that channel. The wrapper keeps no state between calls and enforces no
 * order. Any sequence the service expects, such as starting a project upload, sending project,
 * preview or additional-file chunks and then completing, finalizing or cancelling, is up to the
 * caller.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Description;

namespace Priteza.Web.Services.Helper
{
    public class DisposableUserProjectModel3DServiceClient : IUserProjectModel3DService, IBaseService, IDisposable
    {
        #region EntryPatternServiceClient

        /// <summary>
        /// ClientBase exposes Channel only to derived types, so this nested subclass republishes it
        /// for the outer wrapper to forward calls through.
        /// </summary>
        private class UserProjectModel3DServiceClient : ClientBase<IUserProjectModel3DService>
        {
            public UserProjectModel3DServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            public IUserProjectModel3DService Channel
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
        private readonly UserProjectModel3DServiceClient m_client;
        public DisposableUserProjectModel3DServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserProjectModel3DServiceClient(endpoint);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // A faulted channel is aborted rather than closed, because Close on it would throw.
            // Communication and timeout exceptions from Close are absorbed after aborting so a
            // using block exits quietly. Any other exception aborts and then propagates.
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

        public void StartProjectModel3DUploading(Model.ProjectModel3DInfo info)
        {
            this.m_client.Channel.StartProjectModel3DUploading(info);
        }

        /// <summary>
        /// The same start call with an explicit replace flag, passed through as given.
        /// </summary>
        public void StartProjectModel3DUploadingWithReplace(Model.ProjectModel3DInfo info, bool replace)
        {
            this.m_client.Channel.StartProjectModel3DUploadingWithReplace(info, replace);
        }

        public void UploadNextProjectFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextProjectFileChunk(buffer);
        }

        /// <summary>
        /// Kept for older callers. It returns an int, while FinalizeSharedElementUploading returns
        /// a string, and both are forwarded unchanged.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompleteProjectUploading()
        {
            return this.m_client.Channel.CompleteProjectUploading();
        }

        public void CancelProjectUploading()
        {
            this.m_client.Channel.CancelProjectUploading();
        }

        public void StartAdditionalFileUploading(Model.ProjectModel3DInfo info)
        {
            this.m_client.Channel.StartAdditionalFileUploading(info);
        }

        public void UploadNextAdditionalFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextAdditionalFileChunk(buffer);
        }

        public int CompleteAdditionalFileProjectUploading()
        {
            return this.m_client.Channel.CompleteAdditionalFileProjectUploading();
        }

        public void UploadNextPprojectPreviewFileChunk(byte[] buffer)
        {
            this.m_client.Channel.UploadNextPprojectPreviewFileChunk(buffer);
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
    }
}
