/*
 * Declares the session-based WCF contract for uploading pictures and additional files in chunks.
 * BeginSession opens the session and EndSession ends it. In between, a PictureInfo starts an
 * upload, chunk calls follow, and a completing call returns an int. The additional-file upload is
 * initiating, so it may begin a session on its own.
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
    public interface IUserPictureService : IBaseService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void BeginSession();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndSession();

        [OperationContract(IsInitiating = false)]
        void StartPictueUploading(PictureInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextPictureFileChunk(byte[] buffer);

        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompletePictureUploading();

        [OperationContract(IsInitiating = false)]
        void CancelPanoramaUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(PictureInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();
    }
}
