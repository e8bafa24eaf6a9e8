/*
 * Wraps two update-service connections obtained from
 * ServicesAccessHelper.ConnectToUpdateManagerService: one for the primary host, opened in the
 * constructor, and one for the secondary host. The secondary connection is opened only when a
 * primary call first fails with a communication error recognized by
 * ProxyServiceClientHelper.TryExecuteAction, and it stays cached for later calls. Every method
 * sends its call to the primary first and repeats it on the secondary after such a failure.
 * GlobalUpdateManagerProxyServiceClient uses this type as its fallback.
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
    ///     Класс предоставляет доступ к методам сервиса по определенному протоколу, к вебсервису UpdateManager.
    /// </summary>
    public class ProxyUpdateManagerServiceClient : IDisposableUpdateServiceClient
    {
        #region private members

        /// <summary>
        /// Stored for the lazily built secondary connection; the primary host is not kept because
        /// its connection is made at once.
        /// </summary>
        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;

        /// <summary>
        ///   Основной сервис
        /// </summary>
        private readonly DisposableUpdateServiceClient m_primaryService;

        /// <summary>
        ///   Резервный сервис
        /// </summary>
        private DisposableUpdateServiceClient m_secondaryService;

        #endregion private members

        #region public methods

        /// <summary>
        /// The connect call runs outside TryExecuteAction, so if it throws here the object is not
        /// created and no fallback is attempted.
        /// </summary>
        public ProxyUpdateManagerServiceClient(string host, string dnsIdentity, string secondaryHost, string secondaryDnsIdentity)
        {
            m_primaryService = ServicesAccessHelper.ConnectToUpdateManagerService(host, dnsIdentity);
            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;
        }

        /// <summary>
        ///   Резервный сервис
        /// </summary>
        private DisposableUpdateServiceClient SecondaryService
        {
            // Whatever ConnectToUpdateManagerService throws here is not caught, so it reaches the
            // caller of the method that needed the fallback.
            get
            {
                if (m_secondaryService == null)
                {
                    m_secondaryService = ServicesAccessHelper.ConnectToUpdateManagerService(m_secondaryHost, m_secondaryDnsIdentity);
                }

                return m_secondaryService;
            }
        }

        /// <summary>
        /// Uses throwException=false, so caught communication failures become a false result, which
        /// selects the secondary connection.
        /// </summary>
        private bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action)
        {
            return ProxyServiceClientHelper.TryExecuteAction(action);
        }

        #region IDisposableUpdateServiceClient Members

        /// <summary>
        /// m_secondaryService stays null until a fallback has happened, so only connections
        /// actually made are disposed.
        /// </summary>
        public void Dispose()
        {
            m_primaryService?.Dispose();
            m_secondaryService?.Dispose();
        }

        /// <summary>
        /// Example: the primary throws EndpointNotFoundException, so the helper returns false.
        /// SecondaryService then connects to m_secondaryHost and its answer becomes the result. On
        /// the next call the primary is tried again before the cached secondary.
        /// </summary>
        public UpdateItemInfo GetLastUpdate(VersionInfo versionInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo result = null;

            // result is captured by the lambda, so the assignment made inside the helper's call is
            // visible here. If the primary throws, the assignment never runs and result stays null
            // until the fallback overwrites it.
            if (!TryExecuteAction(() => result = m_primaryService.GetLastUpdate(versionInfo, customerInfo)))
            {
                // Not wrapped in TryExecuteAction, so a second communication failure reaches the
                // caller.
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

            // An empty or null list from the primary is returned as is; only exceptions switch to
            // the secondary.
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

        public void ReportStartDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            // A report that fails on the primary with a recognized error is sent once to the
            // secondary, and a failure there is not caught.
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

        /// <summary>
        /// The value returned from the secondary, null included, is not checked further.
        /// </summary>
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
        /// Tile-brand registration, check and rename use the same primary-then-secondary order as
        /// the reads. A write may therefore reach the secondary host after the primary reported a
        /// communication error.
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

            // Last method of the same pattern: the secondary answers only after a caught primary
            // failure.
            if (!TryExecuteAction(() => result = m_primaryService.RenameRegisterTileBrand(customerInfo, updateItem)))
            {
                result = SecondaryService.RenameRegisterTileBrand(customerInfo, updateItem);
            }

            return result;
        }

        #endregion IDisposableUpdateServiceClient Members

        #endregion public methods
    }
}
