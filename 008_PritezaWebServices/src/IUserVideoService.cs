/*
 * Declares the session-based WCF contract for uploading videos, their previews and additional
 * files in chunks. BeginSession must come before the video upload calls, and EndSession terminates
 * the session. StartAdditionalFileUploading is initiating, so an additional-file upload can also
 * open a session without BeginSession.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Media;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode=SessionMode.Required)]
    public interface IUserVideoService : IBaseService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void BeginSession();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndSession();

        [OperationContract(IsInitiating = false)]
        void StartVideoUploading(VideoInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextVideoFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextVideoPreviewFileChunk(byte[] buffer);

        /// <summary>
        /// The completing call returns an int; the Obsolete attribute only gives .NET callers a
        /// compile-time warning and leaves the operation in the contract.
        /// </summary>
        [ObsoleteAttribute("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompleteVideoUploading();

        [OperationContract(IsInitiating = false)]
        void CancelVideoUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(VideoInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();
    }
}
