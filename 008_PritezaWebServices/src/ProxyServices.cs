/*
 * WCF service contracts: IBaseService requires a session-capable binding, and IGeneratorService
 * declares two operations that each take a file path.
 */
using System.ServiceModel;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IBaseService
    {
        [OperationContract]
        bool IsUserDiskSpaceFull();

        [OperationContract]
        bool CanUploadSharedElement(Model.CustomerInformation customer);

        [OperationContract]
        int GetUploadPermission(Model.CustomerInformation customer);

        /// <summary>
        /// IsInitiating = false means this operation cannot open a session, so another operation
        /// must start it first.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        string FinalizeSharedElementUploading();
    }

    [ServiceContract]
    public interface IGeneratorService
    {
        [OperationContract]
        void GenerateThumbnails(string pathToFile);

        [OperationContract]
        void GenerateGLB(string pathToFile);
    }
}
