/*
 * Gives the update service a primary and a fallback host behind one client interface. Each call
 * runs first on the primary connection opened in the constructor, and when
 * ProxyServiceClientHelper.TryExecuteAction reports failure, the identical call goes once to the
 * secondary. The secondary connection is created on the first fallback and cached for the rest of
 * the instance's life. No failure history is kept, so every new instance starts with the host
 * passed in as primary.
 */
using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Details;
using Priteza.Web.Services.Model;

namespace Priteza.Web.Services.Helper.Proxy
{
    public class ProxyUpdateServiceClient : IDisposableUpdateServiceClient
    {
        /// <summary>
        /// Held until SecondaryService needs them; the primary's host and identity are used only in
        /// the constructor.
        /// </summary>
        private string m_secondaryHost;
        private string m_secondaryDnsIdentity;
        private readonly DisposableUpdateServiceClient m_primaryService;
        /// <summary>
        /// Null until the first fallback; Dispose checks for null before disposing it.
        /// </summary>
        private DisposableUpdateServiceClient m_secondaryService;

        /// <summary>
        /// Opens the secondary connection once and returns the cached client on later reads, so
        /// repeated primary failures do not reconnect each time.
        /// </summary>
        private DisposableUpdateServiceClient SecondaryService
        {
            get
            {
                if (m_secondaryService == null)
                {
                    m_secondaryService = ServicesAccessHelper.ConnectToUpdateService(m_secondaryHost, m_secondaryDnsIdentity);
                }
                return m_secondaryService;
            }
        }

        /// <summary>
        /// Connects to the primary eagerly, so an error opening it comes from the constructor,
        /// while secondaryHost is only stored.
        /// </summary>
        public ProxyUpdateServiceClient(
            string host,
            string dnsIdentity,
            string secondaryHost,
            string secondaryDnsIdentity)
        {
            m_primaryService = ServicesAccessHelper.ConnectToUpdateService(host, dnsIdentity);
            m_secondaryHost = secondaryHost;
            m_secondaryDnsIdentity = secondaryDnsIdentity;
        }

        /// <summary>
        /// Defers to the helper with its default settings and returns its success flag unchanged;
        /// no host bookkeeping happens here.
        /// </summary>
        private bool TryExecuteAction(ProxyServiceClientHelper.ServiceActionDelegate action)
        {
            return ProxyServiceClientHelper.TryExecuteAction(action);
        }

        public void Dispose()
        {
            m_primaryService?.Dispose();
            m_secondaryService?.Dispose();
        }

        /// <summary>
        /// The primary call runs inside a lambda so its result can be written to the captured
        /// local. When the helper returns false, the secondary fills that local instead, and
        /// because the secondary call is not guarded, its exceptions reach the caller.
        /// </summary>
        public UpdateItemInfo GetLastUpdate(VersionInfo versionInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.GetLastUpdate(versionInfo, customerInfo);
                }))
            {
                updateInfo = SecondaryService.GetLastUpdate(versionInfo, customerInfo);
            }

            return updateInfo;
        }

        public UpdateItemInfo GetFullInformationOfUpdate(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo)
        {
            UpdateItemInfo updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.GetFullInformationOfUpdate(clientUpdateInfo, customerInfo);
                }))
            {
                updateInfo = SecondaryService.GetFullInformationOfUpdate(clientUpdateInfo, customerInfo);
            }

            return updateInfo;
        }

        public List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo)
        {
            List<UpdateItemInfo> updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.GetLatestUpdates(customerInfo);
                }))
            {
                updateInfo = SecondaryService.GetLatestUpdates(customerInfo);
            }

            return updateInfo;
        }

        public TileMapsRootUrl GetTileMapsRootUrl(CustomerInformation customerInfo)
        {
            TileMapsRootUrl mapsRootUrl = null;

            if (!TryExecuteAction(
                () =>
                {
                    mapsRootUrl = m_primaryService.GetTileMapsRootUrl(customerInfo);
                }))
            {
                mapsRootUrl = SecondaryService.GetTileMapsRootUrl(customerInfo);
            }

            return mapsRootUrl;
        }

        public Dictionary<uint, TileMapsRootUrl> GetTileMapsRootUrls(CustomerInformation customerInfo)
        {
            Dictionary<uint, TileMapsRootUrl> mapsRootUrls = null;

            if (!TryExecuteAction(
                () =>
                {
                    mapsRootUrls = m_primaryService.GetTileMapsRootUrls(customerInfo);
                }))
            {
                mapsRootUrls = SecondaryService.GetTileMapsRootUrls(customerInfo);
            }

            return mapsRootUrls;
        }

        /// <summary>
        /// Report calls return nothing. On primary failure the same report goes to the secondary,
        /// so each event is sent to each host at most once per call.
        /// </summary>
        public void ReportStartDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            if (!TryExecuteAction(
                () =>
                {
                    m_primaryService.ReportStartDownloadUpdate(customerInfo, updateItem);
                }))
            {
                SecondaryService.ReportStartDownloadUpdate(customerInfo, updateItem);
            }
        }

        public void ReportFinishDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            if (!TryExecuteAction(
                () =>
                {
                    m_primaryService.ReportFinishDownloadUpdate(customerInfo, updateItem);
                }))
            {
                SecondaryService.ReportFinishDownloadUpdate(customerInfo, updateItem);
            }
        }

        /// <summary>
        /// All four filters go unchanged to both hosts, so a fallback asks the secondary for the
        /// same database type, brand and series.
        /// </summary>
        public List<PriceItemInfo> GetPrices(
            CustomerInformation customerInfo,
            int databaseTypeID,
            string brandID,
            string seriesID)
        {
            List<PriceItemInfo> priceItemInfos = null;

            if (!TryExecuteAction(
                () =>
                {
                    priceItemInfos = m_primaryService.GetPrices(customerInfo, databaseTypeID, brandID, seriesID);
                }))
            {
                priceItemInfos = SecondaryService.GetPrices(customerInfo, databaseTypeID, brandID, seriesID);
            }

            return priceItemInfos;
        }

        /// <summary>
        /// itemsToProcess is forwarded as given to whichever host is called, first the primary and,
        /// on failure, the secondary.
        /// </summary>
        public List<PriceItemInfo> GetPriceItems(CustomerInformation customerInfo, List<PriceItemInfo> itemsToProcess)
        {
            List<PriceItemInfo> priceItemInfos = null;

            if (!TryExecuteAction(
                () =>
                {
                    priceItemInfos = m_primaryService.GetPriceItems(customerInfo, itemsToProcess);
                }))
            {
                priceItemInfos = SecondaryService.GetPriceItems(customerInfo, itemsToProcess);
            }

            return priceItemInfos;
        }

        public List<DatabasePriceRouteConfig> GetDatabasePriceRouteConfigs(CustomerInformation customerInfo)
        {
            List<DatabasePriceRouteConfig> priceItemInfos = null;

            if (!TryExecuteAction(
                () =>
                {
                    priceItemInfos = m_primaryService.GetDatabasePriceRouteConfigs(customerInfo);
                }))
            {
                priceItemInfos = SecondaryService.GetDatabasePriceRouteConfigs(customerInfo);
            }

            return priceItemInfos;
        }

        /// <summary>
        /// Uses the same fallback as GetFullInformationOfUpdate and differs only in the remote
        /// operation it invokes.
        /// </summary>
        public UpdateItemInfo GetFullInformationOfUpdateByID(
            UpdateItemInfo clientUpdateInfo,
            CustomerInformation customerInfo)
        {
            UpdateItemInfo updateItem = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateItem = m_primaryService.GetFullInformationOfUpdateByID(clientUpdateInfo, customerInfo);
                }))
            {
                updateItem = SecondaryService.GetFullInformationOfUpdateByID(clientUpdateInfo, customerInfo);
            }

            return updateItem;
        }

        /// <summary>
        /// A registration that fails on the primary is repeated on the secondary with the same
        /// updateItem. The returned item comes from whichever host completed the call.
        /// </summary>
        public UpdateItemInfo RegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            UpdateItemInfo updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.RegisterTileBrand(customerInfo, updateItem);
                }))
            {
                updateInfo = SecondaryService.RegisterTileBrand(customerInfo, updateItem);
            }

            return updateInfo;
        }

        public List<UpdateItemInfo> GetRegisterTileBrands(CustomerInformation customerInfo)
        {
            List<UpdateItemInfo> updateItems = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateItems = m_primaryService.GetRegisterTileBrands(customerInfo);
                }))
            {
                updateItems = SecondaryService.GetRegisterTileBrands(customerInfo);
            }

            return updateItems;
        }

        /// <summary>
        /// This call, RenameRegisterTileBrand and GetRegisterTileBrands may reach a different host
        /// than an earlier RegisterTileBrand, because each method picks its host on its own.
        /// </summary>
        public UpdateItemInfo CanModifyRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            UpdateItemInfo updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.CanModifyRegisterTileBrand(customerInfo, updateItem);
                }))
            {
                updateInfo = SecondaryService.CanModifyRegisterTileBrand(customerInfo, updateItem);
            }

            return updateInfo;
        }

        public UpdateItemInfo RenameRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem)
        {
            UpdateItemInfo updateInfo = null;

            if (!TryExecuteAction(
                () =>
                {
                    updateInfo = m_primaryService.RenameRegisterTileBrand(customerInfo, updateItem);
                }))
            {
                updateInfo = SecondaryService.RenameRegisterTileBrand(customerInfo, updateItem);
            }

            return updateInfo;
        }
    }
}
