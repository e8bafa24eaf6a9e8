namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public class DrametroPriceData
    {
        public string OrderNumber { get; }

        public string ObjectID { get; }

        public double Price { get; }

        public string EAN { get; }

        public DrametroPriceData(string orderNumber, double price, string ean, string objectID)
        {
            OrderNumber = orderNumber;
            Price = price;
            EAN = ean;
            ObjectID = objectID;
        }
    }

    /// <summary>
    /// Reads and writes an XML document of the form Objects/Object{Order_Number, Price}. Prices are
    /// stored as text in the current culture.
    /// </summary>
    internal class PriceXmlManager
    {
        private bool m_isLoaded;

        public bool IsLoaded
        {
            get { return m_isLoaded; }
        }


        private const string Objects = "Objects";
        private const string Object = "Object";
        private const string OrderNumber = "Order_Number";
        private const string Price = "Price";

        private XDocument m_xmlDocument = null;
        private readonly string m_fullFileName;

        public PriceXmlManager(string fullFileName)
        {
            m_fullFileName = fullFileName;
        }

        private bool FileExist()
        {
            return File.Exists(m_fullFileName);
        }

        /// <summary>
        /// Load file into m_xmlDocument if file exist.
        /// </summary>
        public bool LoadDocument()
        {
            // The document is loaded once. A second call does not pick up changes made to the file
            // since then.
            if (m_isLoaded) return true;

            if (FileExist() == false) return false;

            try
            {
                m_xmlDocument = XDocument.Load(m_fullFileName);
                m_isLoaded = true;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read all prices from <see cref="m_xmlDocument"/>.
        /// </summary>
        public Dictionary<string, double> ReadPrices()
        {
            var prices = new Dictionary<string, double>();

            if (!m_isLoaded)
            {
                return prices;
            }

            // Objects missing an order number or price are skipped. If a price cannot be parsed,
            // it is read as 0. For a repeated order number, the first one wins.
            foreach (var node in m_xmlDocument.Descendants(Object))
            {
                var orderNumberString = node.Element(OrderNumber)?.Value;
                var priceString = node.Element(Price)?.Value;

                if (string.IsNullOrEmpty(orderNumberString) || string.IsNullOrEmpty(priceString))
                {
                    continue;
                }

                // Parsing uses the current culture, matching the format that writes use. A file
                // written under another culture may parse wrongly or become 0.
                double.TryParse(priceString, out double price);

                if (!prices.ContainsKey(orderNumberString))
                {
                    prices.Add(orderNumberString, price);
                }
            }

            return prices;
        }

        /// <summary>
        /// An unknown order number is ignored silently. If the order number appears more than once,
        /// the first one is updated, matching the one that ReadPrices returns.
        /// </summary>
        public void UpdatePriceByOrderNumber(string orderNumber, double price, bool saveFile)
        {
            if (!m_isLoaded)
            {
                return;
            }

            var xElement = m_xmlDocument.Descendants(Object)
                .FirstOrDefault(x => x.Element(OrderNumber)?.Value == orderNumber)
                ?.Element(Price);

            if (xElement == null)
            {
                return;
            }

            xElement.Value = price.ToString(CultureInfo.CurrentCulture);

            if (saveFile)
            {
                m_xmlDocument.Save(m_fullFileName);
            }
        }

        /// <summary>
        /// The order number is not checked for duplicates; for an existing number, later updates
        /// and reads use the first one.
        /// </summary>
        public void InsertPrice(string orderNumber, double price, bool saveFile)
        {
            if (!FileExist())
            {
                // A new document is created only when no file exists. If the file exists, it is
                // loaded first; if it cannot be loaded, nothing is inserted.
                CreateXmlFile();
                m_isLoaded = true;
            }
            else if (!LoadDocument())
            {
                return;
            }

            var xElement = new XElement(Object);
            xElement.Add(new XElement(OrderNumber, orderNumber));
            xElement.Add(new XElement(Price, price.ToString(CultureInfo.CurrentCulture)));

            m_xmlDocument.Element(Objects)?.Add(xElement);
            if (saveFile)
            {
                m_xmlDocument.Save(m_fullFileName);
            }
        }

        private void CreateXmlFile()
        {
            m_xmlDocument = new XDocument(new XElement(Objects));
            m_xmlDocument.Save(m_fullFileName);
        }

        /// <summary>
        /// Throws if no document was ever loaded or created.
        /// </summary>
        public void SaveFile()
        {
            m_xmlDocument.Save(m_fullFileName);
        }
    }
}
