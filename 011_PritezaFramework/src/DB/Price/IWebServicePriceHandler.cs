using System.Collections.Generic;
using Priteza.Datamodel.Details;

namespace Priteza.Framework.DB.Price
{
    /// <summary>
    /// Contract for a configurable external price service; Initialize must be called before the
    /// price lookups below, and IsInitialized reports whether that has happened.
    /// </summary>
    public interface IWebServicePriceHandler
    {
        /// <summary>
        /// Name that identifies this price service, for example when several handlers are offered
        /// for choice.
        /// </summary>
        string GetName();
        /// <summary>
        /// True once Initialize has been called for this handler.
        /// </summary>
        bool IsInitialized();

        /// <summary>
        /// Sets the service address and the login used by all later price calls.
        /// </summary>
        void Initialize(string url, string login, string password);

        /// <summary>
        /// Vrsi uzimanje cena za tip brenda i odredjenu seriju
        /// </summary>        
        List<PriceItemInfo> GetPrices(int databaseTypeID, string brandID, string seriesID=null);

        /// <summary>
        /// Batch form of GetPriceItem: resolves prices for every item in the list in a single call.
        /// </summary>
        List<PriceItemInfo> GetPriceItems(List<PriceItemInfo> itemsToProcess);

        /// <summary>
        /// Vraca cenu za jedan item baze podataka web servica
        /// </summary>        
        PriceItemInfo GetPriceItem(PriceItemInfo itemsToProces);
    }
}
