/*
 * Forwards each activation-service call to a primary host and, when
 * ProxyServiceClientHelper.TryExecuteAction reports failure, repeats it once on a secondary host.
 * Unlike the protection proxy, the constructor fixes the host order, no failure counts are kept
 * and no credentials are stored. The secondary connection opens on the first fallback and is
 * reused for later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;
using Priteza.Web.Services.Model.Phototuning;

namespace Priteza.Web.Services.Helper.Proxy
{
    public class ProxyPritezaActivationService : IDisposablePritezaActivationServiceClient
    {
        /// <summary>
        /// Stored only for the lazy SecondaryService connection; the primary's host and identity
        /// are not kept after the constructor.
        /// </summary>
        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;
        private readonly DisposablePritezaActivationServiceClient m_primaryService;
        /// <summary>
        /// Stays null until a call falls back, which Dispose relies on through its null check.
        /// </summary>
        private DisposablePritezaActivationServiceClient m_secondaryService;

        /// <summary>
        /// The first read connects with the stored secondary host and identity. A connection
        /// failure surfaces in whichever proxy method needed the fallback.
        /// </summary>
        private DisposablePritezaActivationServiceClient SecondaryService
        {
            get
            {
                if (m_secondaryService == null)
                {
                    m_secondaryService = ServicesAccessHelper.ConnectToPritezaActivationService(m_secondaryHost, m_secondaryDnsIdentity);
                }
                return m_secondaryService;
            }
        }

        /// <summary>
        /// Opens the primary connection eagerly, so a failure to connect to it surfaces from the
        /// constructor; the secondary host is not contacted yet.
        /// </summary>
        public ProxyPritezaActivationService(string host, string dnsIdentity, string secondaryHost, string secondaryDnsIdentity)
        {
            m_primaryService = ServicesAccessHelper.ConnectToPritezaActivationService(host, dnsIdentity);
            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;
        }

        /// <summary>
        /// Uses the helper's default for whether failures are rethrown, and records nothing about
        /// which host failed.
        /// </summary>
        private static bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action)
        {
            return ProxyServiceClientHelper.TryExecuteAction(action);
        }

        /// <summary>
        /// Each method here runs the primary call in a lambda that writes a captured local. Only if
        /// the helper returns false is the secondary called, directly, and an exception from that
        /// call is not caught here.
        /// </summary>
        public ActivationCodeInfo GetActivationCode(CustomerInformation customerInfo, uint addOnID)
        {
            ActivationCodeInfo activationCode = null;

            if (!TryExecuteAction(() =>
            {
                activationCode = m_primaryService.GetActivationCode(customerInfo, addOnID);
            }))
            {
                activationCode = SecondaryService.GetActivationCode(customerInfo, addOnID);
            }

            return activationCode;
        }

        public Dictionary<uint, ActivationCodeInfo> GetActivationCodes(CustomerInformation customerInfo, List<uint> addOnIDs, string description)
        {
            Dictionary<uint, ActivationCodeInfo> activationCodes = null;

            if (!TryExecuteAction(() =>
            {
                activationCodes = m_primaryService.GetActivationCodes(customerInfo, addOnIDs, description);
            }))
            {
                activationCodes = SecondaryService.GetActivationCodes(customerInfo, addOnIDs, description);
            }

            return activationCodes;
        }

        public TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode)
        {
            TrialInfo remainingDays = null;

            if (!TryExecuteAction(() =>
            {
                remainingDays = m_primaryService.CanRunTrialApplication(customerInfo, trialCode);
            }))
            {
                remainingDays = SecondaryService.CanRunTrialApplication(customerInfo, trialCode);
            }

            return remainingDays;
        }

        /// <summary>
        /// For calls without a result, the fallback sends the same report to the secondary, so each
        /// call reaches each host at most once.
        /// </summary>
        public void ReportTrialError(CustomerInformation customerInfo, string description)
        {
            if (!TryExecuteAction(() =>
            {
                m_primaryService.ReportTrialError(customerInfo, description);
            }))
            {
                SecondaryService.ReportTrialError(customerInfo, description);
            }
        }

        public int UpdateCustomers(List<CustomerInfo> customerInfos, string login, string password)
        {
            int updateCount = 0;

            if (!TryExecuteAction(() =>
            {
                updateCount = m_primaryService.UpdateCustomers(customerInfos, login, password);
            }))
            {
                updateCount = SecondaryService.UpdateCustomers(customerInfos, login, password);
            }

            return updateCount;
        }

        public DateTime GetSupportExpirationDate(CustomerInformation customerInfo)
        {
            // MinValue is only the starting value of the captured local; either path that
            // completes replaces it.
            DateTime expirationDate = DateTime.MinValue;

            if (!TryExecuteAction(() =>
            {
                expirationDate = m_primaryService.GetSupportExpirationDate(customerInfo);
            }))
            {
                expirationDate = SecondaryService.GetSupportExpirationDate(customerInfo);
            }

            return expirationDate;
        }

        /// <summary>
        /// Login, LogOut, SetHeartbeat and CanWorkConcurrentSession each pick their host
        /// independently. A session logged in through the primary may therefore have later
        /// heartbeats or a logout sent to the secondary if the primary fails in between.
        /// </summary>
        public LoginInfo Login(CustomerInformation customerInfo, string login, string password)
        {
            LoginInfo responce = null;

            if (!TryExecuteAction(() =>
            {
                responce = m_primaryService.Login(customerInfo, login, password);
            }))
            {
                responce = SecondaryService.Login(customerInfo, login, password);
            }

            return responce;
        }

        public void LogOut(CustomerInformation customerInfo)
        {
            if (!TryExecuteAction(() =>
            {
                m_primaryService.LogOut(customerInfo);
            }))
            {
                SecondaryService.LogOut(customerInfo);
            }
        }

        public LoginInfo SetHeartbeat(CustomerInformation customerInfo)
        {
            LoginInfo responce = null;

            if (!TryExecuteAction(() =>
            {
                responce = m_primaryService.SetHeartbeat(customerInfo);
            }))
            {
                responce = SecondaryService.SetHeartbeat(customerInfo);
            }

            return responce;
        }

        public string GetTrialCode(CustomerInformation customerInfo, string productName)
        {
            string trialCode = null;

            if (!TryExecuteAction(() =>
            {
                trialCode = m_primaryService.GetTrialCode(customerInfo, productName);
            }))
            {
                trialCode = SecondaryService.GetTrialCode(customerInfo, productName);
            }

            return trialCode;
        }

        public string GetRelatedCustomerID(CustomerInformation customerInfo)
        {
            string customerID = null;

            if (!TryExecuteAction(() =>
            {
                customerID = m_primaryService.GetRelatedCustomerID(customerInfo);
            }))
            {
                customerID = SecondaryService.GetRelatedCustomerID(customerInfo);
            }

            return customerID;
        }

        public void SendMailBuyLicense(CustomerInformation customerInfo)
        {
            if (!TryExecuteAction(() =>
            {
                m_primaryService.SendMailBuyLicense(customerInfo);
            }))
            {
                SecondaryService.SendMailBuyLicense(customerInfo);
            }
        }

        public PhototuningLicenseInfo GetPhototuningLicenseInfo(CustomerInformation customerInfo)
        {
            PhototuningLicenseInfo licenseInfo = null;

            if (!TryExecuteAction(() =>
            {
                licenseInfo = m_primaryService.GetPhototuningLicenseInfo(customerInfo);
            }))
            {
                licenseInfo = SecondaryService.GetPhototuningLicenseInfo(customerInfo);
            }

            return licenseInfo;
        }

        public LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo)
        {
            LoginInfo responce = null;

            if (!TryExecuteAction(() =>
            {
                responce = m_primaryService.CanWorkConcurrentSession(customerInfo);
            }))
            {
                responce = SecondaryService.CanWorkConcurrentSession(customerInfo);
            }

            return responce;
        }

        /// <summary>
        /// The null-conditional call covers the case where no fallback ever opened the secondary.
        /// </summary>
        public void Dispose()
        {
            m_primaryService?.Dispose();
            m_secondaryService?.Dispose();
        }
    }
}
