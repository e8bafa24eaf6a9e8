using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details;

namespace Priteza.Framework.DB.Price
{
    /// <summary>
    /// Contract for reading prices from the application's own price service, as opposed to
    /// IWebServicePriceHandler, which is set up with a URL and credentials.
    /// </summary>
    public interface IPritezaServicePriceHandler
    {
        /// <summary>
        /// Vrsi uzimanje konfiguracija ruta za cene
        /// </summary>        
        List<DatabasePriceRouteConfig> GetPricesRouteConfigs();

        /// <summary>
        /// Vrsi uzimanje cena za tip brenda i odredjenu seriju
        /// </summary>        
        List<PriceItemInfo> GetPrices(int databaseTypeID, string brandID, string seriesID = null);

        /// <summary>
        /// Resolves prices for a batch of items in one call; the returned list carries the results
        /// for the items passed in.
        /// </summary>
        List<PriceItemInfo> GetPriceItems(List<PriceItemInfo> itemsToProcess);

        /// <summary>
        /// Turns an exception raised while talking to the price service into a message that can be
        /// shown to the user.
        /// </summary>
        string GetErrorMessage(Exception e);
    }
}
