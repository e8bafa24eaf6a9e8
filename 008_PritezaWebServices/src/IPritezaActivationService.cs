/*
 * Declares the WCF contract for licensing: add-on activation codes, trial checks, support expiry,
 * login with heartbeat, and license lookups. SessionMode.NotAllowed forbids sessions, so the
 * server cannot link calls by channel. Login, SetHeartbeat and LogOut are tied together only by
 * the CustomerInformation that each one passes.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;
using Priteza.Web.Services.Model.Phototuning;

namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode = SessionMode.NotAllowed)]
    public interface IPritezaActivationService
    {
        [OperationContract]
        ActivationCodeInfo GetActivationCode(CustomerInformation customerInfo, uint addOnID);

        /// <summary>
        /// Returns a dictionary keyed by uint, the same type as the requested add-on IDs; one
        /// description string is sent for the whole batch.
        /// </summary>
        [OperationContract]
        Dictionary<uint, ActivationCodeInfo> GetActivationCodes(CustomerInformation customerInfo, List<uint> addOnIDs, string description);

        [OperationContract]
        TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode);

        [OperationContract]
        void ReportTrialError(CustomerInformation customerInfo, string description);

        /// <summary>
        /// Unlike the other operations, this one takes no CustomerInformation and instead receives
        /// a login and password together with a list of CustomerInfo records.
        /// </summary>
        [OperationContract]
        int UpdateCustomers(List<CustomerInfo> customerInfos, string login, string password);

        [OperationContract]
        System.DateTime GetSupportExpirationDate(CustomerInformation customerInfo);

        [OperationContract]
        LoginInfo Login(CustomerInformation customerInfo, string login, string password);

        [OperationContract]
        void LogOut(CustomerInformation customerInfo);

        [OperationContract]
        LoginInfo SetHeartbeat(CustomerInformation customerInfo);

        [OperationContract]
        string GetTrialCode(CustomerInformation customerInfo, string productName);
        
        [OperationContract]
        string GetRelatedCustomerID(CustomerInformation customerInfo);
        
        [OperationContract]
        void SendMailBuyLicense(CustomerInformation customerInfo);

        [OperationContract]
        PhototuningLicenseInfo GetPhototuningLicenseInfo(CustomerInformation customerInfo);
        
        [OperationContract]
        LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo);
    }
}
