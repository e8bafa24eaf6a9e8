/*
 * Implements IPritezaServicePriceHandler by forwarding each request to the update web service
 * along with the current customer info. Every call opens its own client through
 * ProxyServicesAccessHelper and disposes it when the call returns, so no connection is shared
 * between calls. Service exceptions reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.DB.Price;
using Priteza.Datamodel.Details;

using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.MiroTo.OnlineServices.Updates;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    internal class PritezaServiceDatabasePriceHandler : IPritezaServicePriceHandler
    {
        public List<DatabasePriceRouteConfig> GetPricesRouteConfigs()
        {
            List<DatabasePriceRouteConfig> result = null;

            // Here the customer info is fetched before the client is opened, while the other
            // methods fetch it inside the using block. In every case it is read fresh for each
            // call.
            var customerInfo = Priteza360Helper.GetCustomerInfo(false);
            using (IDisposableUpdateServiceClient serviceClient = ProxyServicesAccessHelper.ConnectToUpdateServiceClient())
            {
                result = serviceClient.GetDatabasePriceRouteConfigs(customerInfo);
            }

            return result;
        }

        public List<PriceItemInfo> GetPrices(int databaseTypeID, string brandID, string seriesID)
        {
            List<PriceItemInfo> result = null;

            using (IDisposableUpdateServiceClient serviceClient = ProxyServicesAccessHelper.ConnectToUpdateServiceClient())
            {
                var customerInfo = Priteza360Helper.GetCustomerInfo(false);
                result = serviceClient.GetPrices(customerInfo, databaseTypeID, brandID, seriesID);
            }

            return result;
        }

        public List<PriceItemInfo> GetPriceItems(List<PriceItemInfo> itemsToProcess)
        {
            List<PriceItemInfo> result = null;

            using (IDisposableUpdateServiceClient serviceClient = ProxyServicesAccessHelper.ConnectToUpdateServiceClient())
            {
                var customerInfo = Priteza360Helper.GetCustomerInfo(false);
                result = serviceClient.GetPriceItems(customerInfo, itemsToProcess);
            }

            return result;
        }

        /// <summary>
        /// Formats errors with the same helper and arguments that NetworkHelper uses for non-fault
        /// exceptions.
        /// </summary>
        public string GetErrorMessage(Exception e)
        {
            return Priteza360Helper.GetErrorMessage(e, false, false);
        }
    }
}
