/*
 * Gives callers a disposable handle to the user panorama service. It covers sessions, chunked
 * panorama and additional-file uploads, chunked downloads, panorama listing and property edits,
 * comments, and upload-permission checks. Every member except DeletePanorama passes its arguments
 * to the channel of a private ClientBase subclass and returns the service's result unchanged, so a
 * whole call sequence on one wrapper stays on one channel. Uploads run Start, several UploadNext
 * calls, then FinalizeSharedElementUploading or a cancel. Downloads run Start, GetNext chunk
 * calls, then End. Dispose closes the channel, or aborts it when it is faulted or closing fails.
 */
using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Description;
using Priteza.Datamodel.Document;
using Priteza.Web.Services;
using Priteza.Web.Services.Model.Media;
using Priteza.Datamodel;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    public class DisposableUserPanoramaServiceClient : IDisposable, IUserPanoramaService
    {
        /// <summary>
        /// This is the wrapper's only state. It is created in the constructor and used by every
        /// call and by Dispose, so any call made after Dispose goes to a closed or aborted channel.
        /// </summary>
        readonly UserPanoramaServiceClient m_client;
        
        public DisposableUserPanoramaServiceClient(ServiceEndpoint endpoint)
        {
            m_client = new UserPanoramaServiceClient(endpoint);
        }

        public void Dispose()
        {
            try
            {
                // Checking the state first avoids a Close that would throw on a faulted channel;
                // Abort tears the channel down without waiting.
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
                // Close can still fail with a communication error or time out. Both are swallowed
                // after Abort, so Dispose does not throw for these two kinds.
                m_client.Abort();
            }
            catch (TimeoutException)
            {
                m_client.Abort();
            }
            catch (Exception)
            {
                m_client.Abort();
                // Any other exception is rethrown after Abort, so the channel is released either
                // way. The specific catches must stay above this one, because C# rejects a general
                // catch placed before a more specific one.
                throw;
            }
        }

        class UserPanoramaServiceClient : ClientBase<IUserPanoramaService>
        {
            public UserPanoramaServiceClient(ServiceEndpoint endpoint)
                : base(endpoint)
            {
            }

            /// <summary>
            /// ClientBase keeps Channel protected; this public property lets the outer class reach
            /// the typed proxy.
            /// </summary>
            public IUserPanoramaService Channel
            {
                get { return base.Channel; }
            }
        }

        #region IUserPanoramaService Members

        public void BeginSession()
        {
            m_client.Channel.BeginSession();
        }

        public void EndSession()
        {
            m_client.Channel.EndSession();
        }

        /// <summary>
        /// The default of false applies only to callers holding this class type. Calls through the
        /// interface use the interface's own default, because C# binds optional values at the call
        /// site.
        /// </summary>
        public void StartPanoramaUploading(PanoramaInfo info, bool replace = false)
        {
            m_client.Channel.StartPanoramaUploading(info,replace);
        }

        public void UploadNextPanoramaFileChunk(byte[] buffer)
        {
            m_client.Channel.UploadNextPanoramaFileChunk(buffer);
        }
        
        /// <summary>
        /// Kept for older callers; the compiler warns on use and points them to
        /// FinalizeSharedElementUploading.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        public int CompletePanoramaUploading()
        {
            return m_client.Channel.CompletePanoramaUploading();
        }
        
        public void CancelPanoramaUploading()
        {
            m_client.Channel.CancelPanoramaUploading();
        }

        public PanoramaInfo[] GetUserPanoramas()
        {
            return m_client.Channel.GetUserPanoramas();
        }

        public PanoramaInfo GetPanoramaInfo(int panoramaId)
        {
            return m_client.Channel.GetPanoramaInfo(panoramaId);
        }

        public byte[] GetNextPreviewFileChunk(int length)
        {
            // The requested length is passed through as is; nothing on this side checks the size
            // or buffers data.
            return m_client.Channel.GetNextPreviewFileChunk(length);
        }

        public byte[] GetNextPanoramaFileChunk(int length)
        {
            return m_client.Channel.GetNextPanoramaFileChunk(length);
        }

        public void ChangePanoramaPassword(string panoramaName, string newPassword)
        {
            m_client.Channel.ChangePanoramaPassword(panoramaName, newPassword);
        }

        public void ChangeIsPublicProperty(string panoramaName, bool value)
        {
            m_client.Channel.ChangeIsPublicProperty(panoramaName,value);
        }

        public void ChangeDescriptionProperty(string panoramaName, string value)
        {
            m_client.Channel.ChangeDescriptionProperty(panoramaName,value);
        }

        public void StartPanoramaDownload(string panoramaName)
        {
            m_client.Channel.StartPanoramaDownload(panoramaName);
        }

        public void EndPanoramaDownload()
        {
            m_client.Channel.EndPanoramaDownload();
        }

        public void RemovePanorama(string panoramaName)
        {
            m_client.Channel.RemovePanorama(panoramaName);
        }

        public void AddCommentToPanorama(string username, int panoramaId, string message)
        {
            m_client.Channel.AddCommentToPanorama(username,panoramaId,message);
        }

        public void DeletePanorama(int panoramaId)
        {
            // Throws on every call without contacting the service.
            throw new NotSupportedException();
        }

        public bool IsExistPanorama(Guid guid)
        {
          return m_client.Channel.IsExistPanorama(guid);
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

        public void StartAdditionalFileUploading(PanoramaInfo info)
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
