using System;
using System.Windows.Forms;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.ObjectBuilder;
using Priteza.Framework.Skin;

namespace SanitaryBrowser
{
    public partial class PriceSyncHelper
    {
        #region static bool NetworkSyncEnabled

        /// <summary>
        /// Determines whether the client can automatically synchronize prices with the others.
        /// </summary>
        public static bool NetworkSyncEnabled
        {
            get
            {
                // Both settings must be on; either one off turns automatic price sync off.
                if (PritezaSettings.EnableUseNetworkUpdateServer &&
                    PritezaSettings.NetworkSynchronizationSaniPrices)
                    return true;

                return false;
            }
        }

        #endregion

        #region static UpdateSaniPrice2(string brandID, String objectID, String orderNumber, double price)

        /// <summary>
        /// Update to the sanitary object.
        /// On the server the price is replicated on all clients.
        /// This method is syncronous.
        /// </summary>
        /// <param name="brandID">Database brand.</param>
        /// <param name="objectID">Object ID.</param>
        /// <param name="orderNumber">OrderNumber.</param>
        /// <param name="price">Price.</param>
        public static bool UpdateSaniPrice2(String brandID, String objectID, String orderNumber, double price)
        {
            // Nothing is sent and false is returned when CanUpdatePrices refuses, so callers treat
            // false as "not applied", not as a failure.
            if (!NetworkSyncEnabled)
                return false;

            // The server replicates the price on all clients.
            if (Application.ProductName == "PriteZa Server")
            {
                // The server only fans the price out to clients; the object ID is not passed on,
                // and true is returned without waiting for a result.
                OperationManager.Execute("void PritezaServer::ReplicateSaniPriceOnAllClients(string, string, float)", brandID, orderNumber, price);
                return true;
            }

            // On a client the object ID goes along with the brand and order number, and the boxed
            // result is cast to bool, so the operation must return a bool or this cast throws.
            return (bool)OperationManager.Execute(
                "void PritezaClient::UpdateSaniPrice(string, string, float)", brandID, objectID, orderNumber, price);
        }

        #endregion
    }
}
