/*
 * Declares the WCF contract clients use to look up program and content updates, report download
 * progress, manage registered tile brands and query prices. Sessions are not allowed, so every
 * call stands alone and must carry its CustomerInformation. Every operation declares
 * UpdateItemFault as a fault contract. A server failure can therefore reach the client as a typed
 * FaultException of UpdateItemFault rather than as an untyped fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document;
using Priteza.Web.Services.Model;


namespace Priteza.Web.Services
{
    [ServiceContract(SessionMode = SessionMode.NotAllowed)]
    public interface IUpdateService
    {
        [OperationContract][FaultContract(typeof (UpdateItemFault))]
        UpdateItemInfo GetLastUpdate(VersionInfo versionInfo, CustomerInformation customerInfo);

        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        UpdateItemInfo GetFullInformationOfUpdate(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        UpdateItemInfo GetFullInformationOfUpdateByID(UpdateItemInfo clientUpdateInfo, CustomerInformation customerInfo);

        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo);

        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        TileMapsRootUrl GetTileMapsRootUrl(CustomerInformation customerInfo);

        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        Dictionary<uint, TileMapsRootUrl> GetTileMapsRootUrls(CustomerInformation customerInfo);

        /// <summary>
        /// Both report operations return void, yet they are request-reply rather than one-way, so
        /// an UpdateItemFault raised by the server still reaches the caller.
        /// </summary>
        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        void ReportStartDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem);

        [OperationContract][FaultContract(typeof(UpdateItemFault))]
        void ReportFinishDownloadUpdate(CustomerInformation customerInfo, UpdateItemInfo updateItem);

        /// <summary>
        /// Registering, checking and renaming a tile brand each take and return an UpdateItemInfo,
        /// so the caller gets an item back from the server rather than a plain status flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        UpdateItemInfo RegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        List<UpdateItemInfo> GetRegisterTileBrands(CustomerInformation customerInfo);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        UpdateItemInfo CanModifyRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        UpdateItemInfo RenameRegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        List<PriceItemInfo> GetPrices(CustomerInformation customerInfo, int databaseTypeID, string brandID, string seriesID);

        /// <summary>
        /// Takes a list of PriceItemInfo to process and returns a list, whereas GetPrices selects
        /// prices by a database type number plus brand and series identifiers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        List<PriceItemInfo> GetPriceItems(CustomerInformation customerInfo, List<PriceItemInfo> itemsToProcess);

        [OperationContract]
        [FaultContract(typeof(UpdateItemFault))]
        List<DatabasePriceRouteConfig> GetDatabasePriceRouteConfigs(CustomerInformation customerInfo);
    }
}
