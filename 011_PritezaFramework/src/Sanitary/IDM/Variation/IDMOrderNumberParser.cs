/*
 * Reduces a cabinet's order number to a base part plus recognised suffixes, and uses that split to
 * compare, filter and deduplicate sanitary objects. Each method calls GetIDMObjectData on an
 * ISanitary and, when the data exists, builds an IDMOrderNumberParseObject from its IDMObject.
 * Objects without that data fall back to their raw order number, are skipped, or yield false.
 * GetSimilarObjectsBySize returns a list that RemoveDiferentWidth accepts as input: the first
 * keeps candidates matching a reference, and the second keeps one object per base part. The static
 * methods keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

/// <summary>
/// Namespace pro práci s varianty skříněk
/// </summary>
namespace Priteza.Framework.Sanitary.IDM.Variation
{
    public class IDMOrderNumberParser
    {        
        /// <summary>
        /// Metoda vrací základní část objednacího čísla.
        /// </summary>
        /// <param name="saniObject"></param>
        /// <returns></returns>
        public static string ParceOrderNumber(ISanitary saniObject)
        {
            IDMObjectData data = null;

            // Without IDM data the full, unparsed OrderNumber of the object is returned, so
            // callers can get either form.
            data = saniObject.GetIDMObjectData();

            if (data != null)
            {
                IDMOrderNumberParseObject parseObject = new IDMOrderNumberParseObject(data.IDMObject);
                // For example, "AB60T34GR" parses to "ABGR": GR, then T34, then 60 are stripped,
                // and GR is appended again.
                return parseObject.OrderNumberPart;
            }
            return saniObject.OrderNumber;
        }

        /// <summary>
        /// Metoda kontroluje zda zadané skříňky jsou podobného typu
        /// </summary>
        internal static bool IsSimilarObject(ISanitary sani, ISanitary compareSani)
        {
            // Returns false whenever either object lacks IDM data, so two objects without data
            // never count as similar.
            var iDMData = sani.GetIDMObjectData();

            if (iDMData != null)
            {
                var compareData = compareSani.GetIDMObjectData();
                if (compareData != null)
                {
                    IDMOrderNumberParseObject parse = new IDMOrderNumberParseObject(iDMData.IDMObject);
                    IDMOrderNumberParseObject compareParse = new IDMOrderNumberParseObject(compareData.IDMObject);

                    // Both parses must agree on height, thickness, all three extensions and the
                    // base part, checked in that order.
                    return parse.IsSimilarObject(compareParse);
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda filtruje objekty podle typu, výšky a tloušťky
        /// </summary>
        public static List<ISanitary> GetSimilarObjectsBySize(ISanitary refObject, List<ISanitary> allObjects)
        {
            IDMObjectData refData = refObject.GetIDMObjectData();

            // A reference without IDM data yields an empty list rather than null.
            if (refData == null) return new List<ISanitary>();

            IDMOrderNumberParseObject refParse = new IDMOrderNumberParseObject(refData.IDMObject);

            List<ISanitary> retunValue = new List<ISanitary>();
            foreach (ISanitary sani in allObjects)
            {
                var iDMData = sani.GetIDMObjectData();
                IDMObjectData data = iDMData;
                // Base type, carcase height and carcase thickness are compared with exact
                // equality. The reference object itself passes if it appears in allObjects.
                if (iDMData != null && data.IDMObject.BaseType == refData.IDMObject.BaseType && 
                    data.IDMObject.GetCarcaseHeight() == refData.IDMObject.GetCarcaseHeight() &&
                    data.IDMObject.GetCarcaseThickness() == refData.IDMObject.GetCarcaseThickness() )
                {
                    IDMOrderNumberParseObject currentParse = new IDMOrderNumberParseObject(data.IDMObject);

                    // ProgramLP_Extention is either "P" or null, so this only separates P-prefixed
                    // numbers from the rest. Depth and equipment suffixes are not compared here,
                    // unlike IsSimilarObject.
                    if (refParse.ProgramLP_Extention == currentParse.ProgramLP_Extention)
                    {
                        retunValue.Add(sani);
                    }
                }
            }
            return retunValue;
        }

        /// <summary>
        /// Metoda odstraní duplicity objektů, které nemají stejnou šíři
        /// </summary>
        public static List<ISanitary> RemoveDiferentWidth(List<ISanitary> filterObjects, double width)
        {
            // Groups objects by parsed base part. Objects without IDM data are dropped and never
            // reach the result.
            Dictionary<string, List<ISanitary>> cabinetFoundedFacets = new Dictionary<string, List<ISanitary>>();

            foreach (ISanitary sani in filterObjects)
            {             
                IDMObjectData data = sani.GetIDMObjectData();
                if (data != null)
                {
                    IDMOrderNumberParseObject parse = new IDMOrderNumberParseObject(data.IDMObject);

                    if (!cabinetFoundedFacets.ContainsKey(parse.OrderNumberPart))
                        cabinetFoundedFacets.Add(parse.OrderNumberPart, new List<ISanitary>());

                    cabinetFoundedFacets[parse.OrderNumberPart].Add(sani);
                }
            }

            List<ISanitary> returnValue = new List<ISanitary>();
            List<ISanitary> notSameWidths = new List<ISanitary>();

            foreach (var item in cabinetFoundedFacets)
            {
                if (item.Value.Count == 0) continue;

                // The first object in the group whose carcase width equals width exactly is kept.
                // If none matches, the group's first object is kept as a fallback. The result
                // therefore holds one object per distinct base part.
                ISanitary c = GetObjectWithWidth(item.Value, width);
                if (c != null)
                    returnValue.Add(c);
                else
                    notSameWidths.Add(item.Value[0]);
            }

            // Exact-width matches come first in the result, followed by all fallbacks.
            returnValue.AddRange(notSameWidths);

            return returnValue;
        }

        /// <summary>
        /// Metoda slouží pro získání skříňky s požadovanou šířkou.
        /// </summary>
        private static ISanitary GetObjectWithWidth(List<ISanitary> values, double width)
        {
            foreach (ISanitary sani in values)
            {
                var data = sani.GetIDMObjectData();
                IDMObjectData iDMObjectData = data;
                // Exact double comparison: a width differing only by rounding does not match. An
                // empty list or no match returns null.
                if (data != null && iDMObjectData.IDMObject.GetCarcaseWidth() == width)
                {
                    return sani;
                }
            }

            return null;
        }

        /// <summary>
        /// Třída obsahuje informace o jednotlivých částech objednacího čísla.
        /// </summary>
        public class IDMOrderNumberParseObject
        {
            /// <summary>
            /// Height and Thickness are read from the carcase once, at construction, and
            /// IsSimilarObject compares them exactly.
            /// </summary>
            public double Height { get; private set; }
            public double Thickness { get; private set; }

            /// <summary>
            /// "P" when the order number starts with P, otherwise null. The P is not removed from
            /// OrderNumberPart.
            /// </summary>
            public string ProgramLP_Extention { get; private set; }
            /// <summary>
            /// "T34", "T71" or null.
            /// </summary>
            public string DepthExtention { get; private set; }
            /// <summary>
            /// Holds only the last equipment suffix matched; an earlier match in either pass is
            /// overwritten.
            /// </summary>
            public string EquipmentExtention { get; private set; }

            /// <summary>
            /// Základ orderNumber
            /// </summary>
            public string OrderNumberPart { get; private set; }

            /// <summary>
            /// Inicializuje nový objekt dle reference.
            /// </summary>
            /// <param name="iDMObject"></param>
            public IDMOrderNumberParseObject(IDMObject iDMObject)
            {
                Height = iDMObject.GetCarcaseHeight();
                Thickness = iDMObject.GetCarcaseThickness();

                // The parse strips suffixes from the end of this local copy step by step. The
                // order of the checks decides what remains.
                string orderNumberPart = iDMObject.OrderNumber;

                if (orderNumberPart.StartsWith("P"))
                {
                    ProgramLP_Extention = "P";
                }

                // First pass over equipment suffixes, run before the dash cut. Checks go FR, GR,
                // Q, GB, T46, so "XGBQ" loses Q and then GB, leaving "X" with GB recorded.
                if (orderNumberPart.EndsWith("FR"))
                {
                    EquipmentExtention = "FR";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("GR"))
                {
                    EquipmentExtention = "GR";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("Q"))
                {
                    EquipmentExtention = "Q";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 1);
                }

                if (orderNumberPart.EndsWith("GB"))
                {
                    EquipmentExtention = "GB";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("T46"))
                {
                    EquipmentExtention = "T46";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 3);
                }


                // oříznutí čísel za pomlčkou ( extra spotřebiče)
                if (orderNumberPart.Contains("-"))
                {
                    // Cuts at the first dash, so for "PX45-2" only "PX45" remains. Anything after
                    // the dash, including suffixes there, is discarded.
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.IndexOf("-"));
                }

                // The depth suffix is stripped only after the dash cut, so it is found before a
                // dash as well as at the end.
                if (orderNumberPart.EndsWith("T34"))
                {
                    DepthExtention = "T34";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 3);
                }

                if (orderNumberPart.EndsWith("T71"))
                {
                    DepthExtention = "T71";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 3);
                }

                // Second pass repeats the equipment checks, catching a suffix that sat before a
                // dash or before T34/T71, such as "AB60GRT34".
                if (orderNumberPart.EndsWith("FR"))
                {
                    EquipmentExtention = "FR";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("GR"))
                {
                    EquipmentExtention = "GR";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("Q"))
                {
                    EquipmentExtention = "Q";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 1);
                }

                if (orderNumberPart.EndsWith("GB"))
                {
                    EquipmentExtention = "GB";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                if (orderNumberPart.EndsWith("T46"))
                {
                    EquipmentExtention = "T46";
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 3);
                }


                // Three-digit endings are removed before two-digit ones. Otherwise "120" would
                // lose only "20" and leave a stray "1".
                if (orderNumberPart.EndsWith("100") ||
                    orderNumberPart.EndsWith("120"))
                {
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 3);
                }

                // After this, "PX45" becomes "PX" and "AB60" becomes "AB".
                if (orderNumberPart.EndsWith("20") ||
                    orderNumberPart.EndsWith("30") ||
                    orderNumberPart.EndsWith("40") ||
                    orderNumberPart.EndsWith("45") ||
                    orderNumberPart.EndsWith("50") ||
                    orderNumberPart.EndsWith("60") ||
                    orderNumberPart.EndsWith("80") ||
                    orderNumberPart.EndsWith("90")
                    )
                {
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 2);
                }

                // Removes any remaining trailing digits but never shortens the string below one
                // character. "AB123" becomes "AB", while "K7" becomes "K", and a lone "7" stays as
                // it is.
                while (orderNumberPart.Length >= 2 && char.IsDigit(orderNumberPart[orderNumberPart.Length - 1]))
                {
                    orderNumberPart = orderNumberPart.Substring(0, orderNumberPart.Length - 1);
                }

                // The equipment suffix is re-attached, so cabinets differing only in equipment get
                // different base parts and are grouped apart by RemoveDiferentWidth.
                if (!string.IsNullOrEmpty(EquipmentExtention))
                    orderNumberPart += EquipmentExtention;

                OrderNumberPart = orderNumberPart;
            }

            /// <summary>
            /// Metoda vrací informaci zda se skříňky shodují
            /// </summary>
            public bool IsSimilarObject(IDMOrderNumberParseObject orderNumberParseObject)
            {
                // Exact double comparison. Any height or thickness difference, however small,
                // makes the objects dissimilar.
                if (orderNumberParseObject.Height != Height ||
                     orderNumberParseObject.Thickness != Thickness)
                {
                    return false;
                }

                // String != compares values ordinally, and two null extensions count as equal.
                if (orderNumberParseObject.ProgramLP_Extention != ProgramLP_Extention)
                {
                    return false;
                }

                if (orderNumberParseObject.EquipmentExtention != EquipmentExtention)
                {
                    return false;
                }

                if (orderNumberParseObject.DepthExtention != DepthExtention)
                {
                    return false;
                }

                // Checked last: objects with the same base part but different dimensions or
                // extensions are already rejected above.
                if (orderNumberParseObject.OrderNumberPart != OrderNumberPart)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
