/*
 * Fetches stock and price data from a remote parts service and turns its XML replies into price
 * items. Initialize must run first: it stores the login pair and builds the service client, using
 * a proxied client when the application settings ask for a custom proxy. GetPrices pulls the whole
 * catalogue in one bulk call and builds a new item for each product. GetPriceItem queries one part
 * number and fills the caller's item in place through ParsePriceInfo. Both parsers read the same
 * child elements and map the unit text through PriceUnit.Parse.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Globalization;
using Priteza.Framework.DB.Price;
using Priteza.Web.Services.Helper;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Details;

namespace Priteza.MiroTo.OnlineServices.Prices
{
    public class PrivadorPriceItemHandler : IWebServicePriceHandler
    {
        private string ServiceName { get; set; }
        private string Url { get; set; }
        private string Login { get; set; }
        private string Password { get; set; }
        
        /// <summary>
        /// Stays null until Initialize runs, so the query methods depend on Initialize having been
        /// called first.
        /// </summary>
        private PrivadorServiceClient serviceClient = null;
        /// <summary>
        /// Set only at the end of Initialize, after the client has been built.
        /// </summary>
        private bool isInitialized = false;

        public PrivadorPriceItemHandler()
        {
            ServiceName = "PrivaDorService";
        }

        public string GetName()
        {
            return ServiceName;
        }

        public bool IsInitialized()
        {
            return isInitialized;
        }

        public void Initialize(string url, string login, string password)
        {
            Url = url;
            Login = login;
            Password = password;

            serviceClient = new PrivadorServiceClient(url);
            // With a custom proxy the client gets the configured proxy host, port and credentials;
            // otherwise it connects directly to the given URL.
            if (PritezaSettings.UseCustomProxy)
            {
                ICredentials creds = new NetworkCredential(PritezaSettings.ProxyUserName, PritezaSettings.ProxyPassword);
                serviceClient = new PrivadorServiceClient(url, PritezaSettings.ProxyHost, PritezaSettings.ProxyPort, creds);
            }
            else
            {
                serviceClient = new PrivadorServiceClient(url);
            }
            
            isInitialized = true;
        }

        public List<Priteza.Datamodel.Details.PriceItemInfo> GetPrices(int databaseTypeID, string brandID, string seriesID = null)
        {
            List<Priteza.Datamodel.Details.PriceItemInfo> itemsList = new List<Priteza.Datamodel.Details.PriceItemInfo>();

            // The "%" pattern is passed as the query so the reply covers the whole catalogue;
            // LoadXml throws an XmlException if the reply is not well-formed XML.
            string result = serviceClient.web_stockquerybulk(Login, Password, "%");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(result);
            XmlNodeList nodeList = doc.GetElementsByTagName("ArrayOfProduct");
            // A reply without an ArrayOfProduct element yields an empty list rather than an error.
            if (nodeList.Count <= 0)
            { return itemsList; }
            
            XmlNode rootNode = nodeList[0];
            // Each child node of the first ArrayOfProduct element is read as one product.
            foreach (XmlNode productNode in rootNode)
            {
                string orderNumber = productNode["Part_No"]?.InnerText;
                string description = productNode["Part_Description"]?.InnerText;
                // Numbers are parsed with the invariant culture, so "12.50" reads as 12.5 whatever
                // the user's locale; a missing element or unparsable text leaves the value at 0.
                double.TryParse(productNode["Qty_Available"]?.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out double quantityAvailable);
                double.TryParse(productNode["List_Price"]?.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out double price);
                string unit = productNode["UOM"]?.InnerText;

                Priteza.Datamodel.Details.PriceItemInfo pI = new Priteza.Datamodel.Details.PriceItemInfo();
                // brandID and databaseTypeID come from the caller and are stamped onto every item,
                // since the parsed fields do not include them.
                pI.BrandID = brandID;
                pI.DatabaseTypeID = databaseTypeID;
                pI.OrderNumber = orderNumber;
                pI.Description = description;
                pI.QuantityAvailable = quantityAvailable;
                pI.Price = price;
                Priteza.Datamodel.Details.PriceUnits unitEnum = PriceUnit.Parse(unit);
                pI.PriceUnitID = (int)unitEnum;
                itemsList.Add(pI);
            }

            return itemsList;
        }

        public List<Priteza.Datamodel.Details.PriceItemInfo> GetPriceItems(List<Priteza.Datamodel.Details.PriceItemInfo> itemsToProcess)
        {
            return new List<Priteza.Datamodel.Details.PriceItemInfo>();
        }

        public PriceItemInfo GetPriceItem(PriceItemInfo itemsToProces)
        {
            // Looks up a single part by the item's OrderNumber and returns the same object,
            // updated in place.
            string result = serviceClient.web_stockquery(Login, Password, itemsToProces.OrderNumber);
            ParsePriceInfo(result, itemsToProces);
            return itemsToProces;
        }
        void ParsePriceInfo(string result, PriceItemInfo priceItem)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(result);
            // Only the first Product element is used; if there is none, the item is returned
            // unchanged.
            XmlNodeList nodeList = doc.GetElementsByTagName("Product");
            if (nodeList.Count <= 0)
            { return; }

            string orderNumber = nodeList[0]["Part_No"]?.InnerText;
            string description = nodeList[0]["Part_Description"]?.InnerText;
            double.TryParse(nodeList[0]["Qty_Available"]?.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out double quantityAvailable);
            double.TryParse(nodeList[0]["List_Price"]?.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out double price);
            string unit = nodeList[0]["UOM"]?.InnerText;

            // OrderNumber keeps the value the caller passed in; only description, stock, price and
            // unit are overwritten.
            priceItem.Description = description;
            priceItem.QuantityAvailable = quantityAvailable;
            priceItem.Price = price;
            Priteza.Datamodel.Details.PriceUnits unitEnum = PriceUnit.Parse(unit);
            priceItem.PriceUnitID = (int)unitEnum;
        }
    }
}
