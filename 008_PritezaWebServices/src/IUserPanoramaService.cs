/*
 * Declares the session-based WCF contract for uploading, downloading and managing a user's
 * panoramas. SessionMode.Required means the binding must support sessions, and the IsInitiating
 * and IsTerminating flags fix the call order: BeginSession opens the session, the non-initiating
 * upload, download and edit calls may only follow it, and EndSession closes it. Chunked transfers
 * rely on this order, because each chunk call carries only bytes or a length and continues a
 * transfer opened earlier in the same session.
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
    public interface IUserPanoramaService : IBaseService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void BeginSession();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndSession();

        /// <summary>
        /// The false default for replace only helps C# code that calls through this interface; it
        /// is not carried in the service description.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        void StartPanoramaUploading(PanoramaInfo info, Boolean replace = false);

        [OperationContract(IsInitiating = false)]
        void UploadNextPanoramaFileChunk(byte[] buffer);

        [Obsolete("Use FinalizeSharedElementUploading() instead.")]
        [OperationContract(IsInitiating = false)]
        int CompletePanoramaUploading();

        [OperationContract(IsInitiating = false)]
        void CancelPanoramaUploading();

        [OperationContract(IsInitiating = false)]
        PanoramaInfo[] GetUserPanoramas();

        [OperationContract(IsInitiating = false)]
        PanoramaInfo GetPanoramaInfo(int panoramaId);

        [OperationContract(IsInitiating = false)]
        byte[] GetNextPreviewFileChunk(int length);

        [OperationContract(IsInitiating = false)]
        byte[] GetNextPanoramaFileChunk(int length);

        [OperationContract(IsInitiating = false)]
        void ChangePanoramaPassword(string panoramaName, string newPassword);

        [OperationContract(IsInitiating = false)]
        void ChangeIsPublicProperty(string panoramaName, bool value);

        [OperationContract(IsInitiating = false)]
        void ChangeDescriptionProperty(string panoramaName, string value);

        [OperationContract(IsInitiating = false)]
        void StartPanoramaDownload(string panoramaName);

        [OperationContract(IsInitiating = false)]
        void EndPanoramaDownload();

        [OperationContract(IsInitiating = false)]
        void RemovePanorama(string panoramaName);

        /// <summary>
        /// These three operations keep the default IsInitiating of true, so they can be called
        /// without BeginSession, and they name their target through explicit arguments.
        /// </summary>
        [OperationContract]
        void AddCommentToPanorama(string username, int panoramaId,string message);

        [OperationContract]
        void DeletePanorama(int panoramaId);

        [OperationContract]
        bool IsExistPanorama(Guid guid);

        [OperationContract(IsInitiating = true)]
        void StartAdditionalFileUploading(PanoramaInfo info);

        [OperationContract(IsInitiating = false)]
        void UploadNextAdditionalFileChunk(byte[] buffer);

        [OperationContract(IsInitiating = false)]
        int CompleteAdditionalFileUploading();

    }
}
