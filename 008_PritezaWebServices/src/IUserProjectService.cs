/*
 * Declares the session-based WCF contract for uploading user projects. StartProjectUploading or
 * StartAdditionalFileUploading opens the session. The project file, preview and additional-file
 * chunks follow, and a Complete or Cancel call ends the transfer. No operation declared here
 * terminates the session.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;


namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode=SessionMode.Required)]
    public interface IUserProjectService : IBaseService
    {
        [OperationContract(IsInitiating = true)]
        void StartProjectUploading(ProjectInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextProjectFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextPprojectPreviewFileChunk(byte[] buffer);

        /// <summary>
        /// Returns an int once the upload completes; Obsolete only warns .NET callers at compile
        /// time.
        /// </summary>
        [ObsoleteAttribute("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompleteProjectUploading();

        [OperationContract(IsInitiating = false)]
        void CancelProjectUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(ProjectInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();
    }
}
