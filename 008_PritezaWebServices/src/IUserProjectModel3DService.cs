/*
 * Declares the session-based WCF contract for uploading 3D project models with their previews and
 * additional files. There is no BeginSession here: either initiating Start call opens the session,
 * and only then may the non-initiating chunk, complete and cancel calls follow. None of the
 * operations declared here is terminating.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode=SessionMode.Required)]
    public interface IUserProjectModel3DService : IBaseService
    {
        [OperationContract(IsInitiating = true)]
        void StartProjectModel3DUploading(ProjectModel3DInfo info);

        /// <summary>
        /// Works like StartProjectModel3DUploading but lets the caller set replace explicitly.
        /// </summary>
        [OperationContract(IsInitiating = true)]
        void StartProjectModel3DUploadingWithReplace(ProjectModel3DInfo info, bool replace);

        [OperationContract(IsInitiating = false)]
        void UploadNextProjectFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextPprojectPreviewFileChunk(byte[] buffer);

        [ObsoleteAttribute("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompleteProjectUploading();

        [OperationContract(IsInitiating = false)]
        void CancelProjectUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(ProjectModel3DInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileProjectUploading();
    }
}
