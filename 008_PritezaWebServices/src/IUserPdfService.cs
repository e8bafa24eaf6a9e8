/*
 * Declares the session-based WCF contract for uploading PDF documents with their previews and
 * additional files. BeginSession must come first and EndSession closes the session.
 * StartPdfUploading opens a transfer, the chunk calls feed it, and a Complete or Cancel call ends
 * it. StartAdditionalFileUploading is initiating, so it can open a session by itself.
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
    public interface IUserPdfService : IBaseService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void BeginSession();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndSession();

        [OperationContract(IsInitiating = false)]
        void StartPdfUploading(PdfInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextPdfFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        void UploadNextPdfPreviewFileChunk(byte[] buffer);

        /// <summary>
        /// Obsolete only produces a compile-time warning for .NET callers; the operation stays in
        /// the contract.
        /// </summary>
        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompletePdfUploading();

        [OperationContract(IsInitiating = false)]
        void CancelPdfUploading();

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(PdfInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();
    }
}
