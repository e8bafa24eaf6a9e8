/*
 * Models a currency as a value type identified by its code, with optional native and English names
 * and a display symbol, and keeps one shared list of known currencies. The static constructor
 * fills that list once, first with a Default taken from the current region and number format and
 * then with fixed presets whose codes differ from it. FromCode and FromSymbol search that list
 * first and build a code-only currency when nothing matches. Equality and hashing look only at the
 * code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Priteza.Datamodel.Details
{
    [Serializable]
    public struct Currency
    {
        /// <summary>
        /// Sentinel compared by code in IsUnknown and FromSymbol; since no symbol is set, its
        /// Symbol reads back as its code.
        /// </summary>
        public static readonly Currency Unknown = new Currency("");

        /// <summary>
        /// Mutable static field filled by the static constructor; Price(double) and new
        /// ObjectDetails prices pick it up.
        /// </summary>
        public static Currency Default;

        /// <summary>
        /// Holds struct copies, so later edits to Default do not change the entry already stored
        /// here.
        /// </summary>
        private static readonly List<Currency> m_currencies = new List<Currency>();

        /// <summary>
        /// Chaining to this() zero-fills every field first, which the language requires before
        /// property setters such as NativeName may run inside a struct constructor.
        /// </summary>
        private Currency(string code) : this()
        {
            m_code = code;
            NativeName = null;
            EnglishName = null;
            m_symbol = null;
        }

        static Currency()
        {
            CreateDefaultCurrencyList();
        }

        private static void CreateDefaultCurrencyList()
        {
            // The list is still empty here, so FromCode finds no match and builds a currency with
            // a culture-derived symbol; the next lines overwrite its names with the current
            // region's and its symbol with the current number format's.
            Default = Currency.FromCode(RegionInfo.CurrentRegion.ISOCurrencySymbol);
            Default.EnglishName = RegionInfo.CurrentRegion.CurrencyEnglishName;
            Default.NativeName = RegionInfo.CurrentRegion.CurrencyNativeName;
            Default.Code = RegionInfo.CurrentRegion.ISOCurrencySymbol;
            Default.Symbol = NumberFormatInfo.CurrentInfo.CurrencySymbol;
            
            m_currencies.Add(Default);
        
            var eur = new Currency("EUR");
            eur.EnglishName = "Euro";
            eur.NativeName = "Euro";
            eur.Symbol = "€";

            var usd = new Currency("USD");
            usd.EnglishName = "US Dollar";
            usd.NativeName = "US Dollar";
            usd.Symbol = "$";

            var rur = new Currency("RUR");
            rur.EnglishName = "Russian rubble";
            rur.Symbol = "₽";

            var chf = new Currency("CHF");
            chf.EnglishName = "Swiss franc";
            chf.Symbol = "CHF";

            var aed = new Currency("AED");

            // Each preset is added only when its code differs from Default's, so no code appears
            // twice; in a region using EUR the list becomes Default (EUR), USD, RUR, CHF, AED.
            if (Default.Code != eur.Code)
                m_currencies.Add(eur);

            if (Default.Code != usd.Code)
                m_currencies.Add(usd);

            if (Default.Code != rur.Code)
                m_currencies.Add(rur);

            if (Default.Code != chf.Code )
                m_currencies.Add(chf);

            if (Default.Code != aed.Code)
                m_currencies.Add(aed);
        }

        /// <summary>
        /// Returns the shared list itself, so a caller's additions or removals change what FromCode
        /// and FromSymbol find.
        /// </summary>
        public static List<Currency> GetCurrencies()
        {
            return m_currencies;
        }
    
        /// <summary>
        /// Builds a fresh list with one code-only currency per CurrencyCodes value, so each entry's
        /// Symbol shows just its code.
        /// </summary>
        public static List<Currency> GetAllCurrencies()
        {
            var lstCurrencies = new List<Currency>();

            foreach (CurrencyCodes code in System.Enum.GetValues(typeof(CurrencyCodes)))
            {
                Currency oCurrency = new Currency(code.ToString());
                lstCurrencies.Add(oCurrency);
            }

            return lstCurrencies;
        }

        /// <summary>
        /// A listed code returns the stored copy with its names. Any other code gets a new currency
        /// whose symbol comes from GetCurrencySymbol, and that result is kept even when no culture
        /// matches, because Symbol falls back to the code only while unset.
        /// </summary>
        public static Currency FromCode(string code)
        {
            foreach (Currency currency in Currency.GetCurrencies())
            {
                if (code == currency.Code)
                    return currency;
            }

            var currencyFound = new Currency(code);
            currencyFound.Symbol = GetCurrencySymbol(code);
            return currencyFound;
        }

        public static bool IsUnknown(Currency currency)
        {
            return (currency.Code == Unknown.Code);
        }

        /// <summary>
        /// Returns Unknown when the symbol equals Unknown's own symbol, then searches the shared
        /// list by Symbol.
        /// </summary>
        public static Currency FromSymbol(string symbol)
        {
            Currency currency = Unknown;

            if (currency.Symbol == symbol)
                return Unknown;

            foreach (Currency curr in Currency.GetCurrencies())
            {
                if (curr.Symbol == symbol)
                {
                    currency = curr;
                    return currency;
                }
            }

            return new Currency(symbol);
        }

        private string m_code;
        public string Code
        {
            get { return m_code; }
            private set { m_code = value; }
        }

        private string m_nativeName;
        public string NativeName 
        {
            get { return m_nativeName; }
            set { m_nativeName = value; }
        }

        private string m_englishName;
        public string EnglishName
        {
            get { return m_englishName; }
            set { m_englishName = value; }
        }

        private string m_symbol;
        public string Symbol
        {
            // Falls back to the code while no symbol was set; the AED preset therefore shows
            // "AED".
            get { return (m_symbol == null ? Code : m_symbol); }
            set { m_symbol = value; }
        }

        /// <summary>
        /// Identity is the code alone, so currencies with different names or symbols but the same
        /// code are equal; Equals and GetHashCode follow the same rule.
        /// </summary>
        public static bool operator ==(Currency c1, Currency c2)
        {
            return (c1.Code == c2.Code);
        }

        public static bool operator !=(Currency c1, Currency c2)
        {
            return (c1.Code != c2.Code);
        }

        public override int GetHashCode()
        {
            return (this.Code.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            return (obj is Currency && this == (Currency)obj);
        }

        public string Name
        {
            get { return this.Code; }
        }

        /// <summary>
        /// Appends the native name, or the code when that is missing, in brackets unless it equals
        /// the symbol: the EUR preset gives "€ [Euro]", while CHF, whose symbol equals its code,
        /// gives just "CHF".
        /// </summary>
        public override string ToString()
        {
            string val = this.Symbol;
            string extraText = !string.IsNullOrEmpty(this.NativeName) ? this.NativeName : this.Code;
            if (!string.IsNullOrEmpty(extraText) && string.CompareOrdinal(this.Symbol, extraText) != 0)
                val = val + " [" + extraText + "]";
            return val;
        }

        /// <summary>
        /// The copy keeps only the code, so its names are null and its Symbol reads back as the
        /// code.
        /// </summary>
        public Currency Clone()
        {
            return new Currency(Code);
        }

        /// <summary>
        /// Returns the empty string when no specific culture's region uses the given code.
        /// </summary>
        public static string GetCurrencySymbol(string ISOCurrencySymbol)
        {
            string currencySymbol = string.Empty;
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                // The name constructor gives the region of each specific culture; the first one
                // whose ISO currency matches decides the symbol.
                RegionInfo region = new RegionInfo(culture.Name);

                if (region.ISOCurrencySymbol == ISOCurrencySymbol)
                {
                    currencySymbol = region.CurrencySymbol;
                    return currencySymbol;
                }
            }

            return currencySymbol;
        }
    }
}
