/*
 * Declares the WCF contract for user accounts: registration, credential checks, password and
 * property changes, avatar transfer and album creation. SessionMode.Required demands a binding
 * that supports sessions. Every operation keeps the default IsInitiating of true, so any call may
 * open the session.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode=SessionMode.Required)]
    public interface IUsersService
    {
        [OperationContract]
        void RegisterUser(UserInfo userInfo, CustomerInformation castomerInfo);

        [OperationContract]
        bool IsUserValid(string email, string password, CustomerInformation customerInfo);

        [OperationContract]
        bool EmailOccupied(string email);

        [OperationContract]
        void ChangePassword(string email, string oldPassword, string newPassword);

        [OperationContract]
        void ChangeProperty(string username, UserPropertyEnum userProperty, object value);

        [OperationContract]
        UserInfo GetUserInfo(string username);

        /// <summary>
        /// An avatar download runs StartAvatarDownload, then repeated DownloadNextAvatarFileChunk
        /// calls, then CompleteAvatarDownload; the chunk calls carry only a length, so they depend
        /// on running in the same session.
        /// </summary>
        [OperationContract]
        long StartAvatarDownload(string email);

        [OperationContract]
        byte[] DownloadNextAvatarFileChunk(int length);

        [OperationContract]
        void CompleteAvatarDownload();

        [OperationContract]
        void StartAvatarUploading(string email);

        [OperationContract]
        void UploadNextAvatarFileChunk(byte[] buffer);

        [OperationContract]
        void CompleteAvatarUploading();

        [OperationContract]
        int CreateAlbum(string email, string password, AlbumInfo albumInfo);
    }
}
