/*
 * Declares the session-based WCF contract for uploading a VeltaZaObjectInfo object in chunks; the
 * object file, its preview and its 360 previews each have their own chunk call. An initiating
 * Start call opens the session, and the non-initiating chunk calls must follow it. Complete or
 * Cancel ends the transfer, and nothing declared here terminates the session.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode=SessionMode.Required)]
    public interface IUserVeltaZaObjectService : IBaseService
    {
        [OperationContract(IsInitiating = true)]
        void StartObjectUploading(VeltaZaObjectInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextObjectFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextObjectPreviewFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextObject360PreviewsFileChunk(byte[] buffer);

        [ObsoleteAttribute("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompleteObjectUploading();

        [OperationContract(IsInitiating = false)]
        void CancelObjectUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(VeltaZaObjectInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();
    }
}
