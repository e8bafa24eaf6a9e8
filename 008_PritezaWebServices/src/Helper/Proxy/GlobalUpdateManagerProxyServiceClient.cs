/*
 * Forwards every update-service call first to a ProxyUpdateServiceClient built from all four
 * connection arguments. When that call fails with one of the communication errors caught by
 * ProxyServiceClientHelper.TryExecuteAction, it repeats the call on a
 * ProxyUpdateManagerServiceClient, which is built only on first need. That fallback client starts
 * with the primary host and identity again, and turns to the secondary pair only if that attempt
 * also fails. Other exception types from the primary, and any exception from the fallback, reach
 * the caller. Dispose releases whichever of the two clients exist.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Details;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services.Helper.Proxy
{
    /// <summary>
    ///     Класс предоставляет доступ к методам сервиса по определенному протоколу, к вебсервису UpdateManager c
    ///     сертификатом.
    /// </summary>
    public class GlobalUpdateManagerProxyServiceClient : IDisposableUpdateServiceClient
    {
        #region private members

        /// <summary>
        /// Kept only for the fallback client, where it becomes the first host, so the fallback
        /// tries this host again before m_secondaryHost.
        /// </summary>
        private string m_Host;

        /// <summary>
        ///     Возвращает или задает доверительные свойства (сертификат) конечной точки (при этом <see langword="null" />
        ///     не используется).
        /// </summary>
        private string m_DnsIdentity;

        /// <summary>
        /// Secondary host and identity, used by the fallback client only after its own first
        /// attempt against m_Host fails.
        /// </summary>
        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;

        /// <summary>
        /// Основной сервис сертификат
        /// </summary>
        private readonly ProxyUpdateServiceClient m_primaryService;

        /// <summary>
        ///   Резервный сервис сертификат
        /// </summary>
        private ProxyUpdateManagerServiceClient m_secondaryCertificateSecureService;

        #endregion private members

        #region public methods

        /// <summary>
        /// The primary client is created at once and the fallback is deferred to SecondaryService.
        /// All four arguments are stored so the fallback can be built later with the same values.
        /// </summary>
        public GlobalUpdateManagerProxyServiceClient(string host, string dnsIdentity, string secondaryHost, string secondaryDnsIdentity)
        {
            m_primaryService = new ProxyUpdateServiceClient(host, dnsIdentity, secondaryHost, secondaryDnsIdentity);
            m_Host = host;
            m_DnsIdentity = dnsIdentity;

            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;
        }

        /// <summary>
        ///   Резервный сервис
        /// </summary>
        private IDisposableUpdateServiceClient SecondaryService
        {
            // Builds the fallback client on the first failed primary call and caches it, so later
            // failures reuse the same instance. Building it calls
            // ServicesAccessHelper.ConnectToUpdateManagerService for m_Host straight away in the
            // ProxyUpdateManagerServiceClient constructor, outside TryExecuteAction.
            get
            {
                if (m_secondaryCertificateSecureService == null)
                {
                    m_secondaryCertificateSecureService = new ProxyUpdateManagerServiceClient(m_Host, m_DnsIdentity, m_secondaryHost, m_secondaryDnsIdentity);
                }

                return m_secondaryCertificateSecureService;	
                
            }
        }

        /// <summary>
        /// Uses the helper's default of not rethrowing, so recognized communication failures yield
        /// false instead of an exception, while any other exception propagates.
        /// </summary>
        private bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action)
        {
            return ProxyServiceClientHelper.TryExecuteAction(action);
        }

        #region IDisposableUpdateServiceClient Members

        /// <summary>
        /// The fallback field is still null when no primary call has failed, hence the
        /// null-conditional call. ProxyUpdateManagerServiceClient in turn disposes the connections
        /// it made itself.
        /// </summary>
        public void Dispose()
        {
            m_primaryService?.Dispose();
            m_secondaryCertificateSecureService?.Dispose();
        }

        /// <summary>
        /// Example: if the primary throws TimeoutException, the helper returns false, result is
        /// still null, and the fallback's answer is returned. If the primary throws an
        /// ArgumentException, the exception leaves this method and no fallback is tried.
        /// </summary>
        public UpdateItemInfo GetLastUpdate(VersionInfo versionInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo result = null;

            // A null returned by the primary counts as success and is returned as is; only a
            // caught exception triggers the fallback.
            if (!TryExecuteAction(() => result = m_primaryService.GetLastUpdate(versionInfo, customerInfo)))
            {
                // The fallback call is not guarded, so its failure reaches the caller.
                result = SecondaryService.GetLastUpdate(versionInfo, customerInfo);
            }

            return result;
        }

        public UpdateItemInfo GetFullInformationOfUpdate(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetFullInformationOfUpdate(clientUpdateInfo, customerInfo)))
            {
                result = SecondaryService.GetFullInformationOfUpdate(clientUpdateInfo, customerInfo);
            }

            return result;
        }

        public List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo)
        {
            List<UpdateItemInfo> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetLatestUpdates(customerInfo)))
            {
                result = SecondaryService.GetLatestUpdates(customerInfo);
            }

            return result;
        }

        public TileMapsRootUrl GetTileMapsRootUrl(CustomerInformation customerInfo)
        {
            TileMapsRootUrl result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetTileMapsRootUrl(customerInfo)))
            {
                result = SecondaryService.GetTileMapsRootUrl(customerInfo);
            }

            return result;
        }

        public Dictionary<UInt32, TileMapsRootUrl> GetTileMapsRootUrls(CustomerInformation customerInfo)
        {
            Dictionary<UInt32, TileMapsRootUrl> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetTileMapsRootUrls(customerInfo)))
            {
                result = SecondaryService.GetTileMapsRootUrls(customerInfo);
            }

            return result;
        }

        /// <summary>
        /// Report methods return nothing, so success is judged only by the absence of a caught
        /// exception. A report that the primary rejects with a communication error is sent again
        /// through the fallback.
        /// </summary>
        public void ReportStartDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            if (!TryExecuteAction(() => m_primaryService.ReportStartDownloadUpdate(customerInfo, updateItem)))
            {
                SecondaryService.ReportStartDownloadUpdate(customerInfo, updateItem);
            }
        }

        public void ReportFinishDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            if (!TryExecuteAction(() => m_primaryService.ReportFinishDownloadUpdate(customerInfo, updateItem)))
            {
                SecondaryService.ReportFinishDownloadUpdate(customerInfo, updateItem);
            }
        }

        public List<PriceItemInfo> GetPrices(CustomerInformation customerInfo, int databaseTypeID, string brandID, string seriesID)
        {
            List<PriceItemInfo> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetPrices(customerInfo, databaseTypeID, brandID, seriesID)))
            {
                result = SecondaryService.GetPrices(customerInfo, databaseTypeID, brandID, seriesID);
            }

            return result;
        }

        public List<PriceItemInfo> GetPriceItems(CustomerInformation customerInfo, List<PriceItemInfo> itemsToProcess) 
        {
            List<PriceItemInfo> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetPriceItems(customerInfo, itemsToProcess)))
            {
                result = SecondaryService.GetPriceItems(customerInfo, itemsToProcess);
            }

            return result;
        }

        public List<DatabasePriceRouteConfig> GetDatabasePriceRouteConfigs(CustomerInformation customerInfo)
        {
            List<DatabasePriceRouteConfig> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetDatabasePriceRouteConfigs(customerInfo)))
            {
                result = SecondaryService.GetDatabasePriceRouteConfigs(customerInfo);
            }

            return result;
        }

        public UpdateItemInfo GetFullInformationOfUpdateByID(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetFullInformationOfUpdateByID(clientUpdateInfo, customerInfo)))
            {
                result = SecondaryService.GetFullInformationOfUpdateByID(clientUpdateInfo, customerInfo);
            }

            return result;
        }

        /// <summary>
        /// Registration, check and rename calls follow the same order as the reads: primary first,
        /// then the fallback only after a caught communication failure.
        /// </summary>
        public UpdateItemInfo RegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem) 
        {
            UpdateItemInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.RegisterTileBrand(customerInfo, updateItem)))
            {
                result = SecondaryService.RegisterTileBrand(customerInfo, updateItem);
            }

            return result;
        }

        public List<UpdateItemInfo> GetRegisterTileBrands(CustomerInformation customerInfo) 
        {
            List<UpdateItemInfo> result = null;

            if (!TryExecuteAction(() => result = m_primaryService.GetRegisterTileBrands(customerInfo)))
            {
                result = SecondaryService.GetRegisterTileBrands(customerInfo);
            }

            return result;
        }

        public UpdateItemInfo CanModifyRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem) 
        {
            UpdateItemInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.CanModifyRegisterTileBrand(customerInfo, updateItem)))
            {
                result = SecondaryService.CanModifyRegisterTileBrand(customerInfo, updateItem);
            }

            return result;
        }

        public UpdateItemInfo RenameRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem) 
        {
            UpdateItemInfo result = null;

            if (!TryExecuteAction(() => result = m_primaryService.RenameRegisterTileBrand(customerInfo, updateItem)))
            {
                result = SecondaryService.RenameRegisterTileBrand(customerInfo, updateItem);
            }

            // Whatever the answering client returned, including null, is passed through unchanged.
            return result;
        }

        #endregion IDisposableUpdateServiceClient Members

        #endregion public methods
    }
}
