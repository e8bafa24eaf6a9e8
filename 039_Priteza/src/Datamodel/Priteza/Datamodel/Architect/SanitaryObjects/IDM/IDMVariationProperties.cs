/*
 * Holds the options chosen for an IDM sanitary object as a map from feature ID, stored as a
 * decimal string, to option key. Lookups accept a string, a uint or an IDMVariationTypes value,
 * convert the key to the same string form, and return null when the feature is absent. Instances
 * are built from an object, another instance, a raw dictionary or a default option group, each
 * copied into a new dictionary. The map converts to and from IDMOptionRef lists and a
 * "feature@option;feature@option" text form, and is serialized as a single dictionary entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    [Serializable]
    public class IDMVariationProperties : ISanitaryVariationProperties, ISerializable
    {

        #region private fields

        /// <summary>
        /// Every constructor replaces this initial dictionary with its own.
        /// </summary>
        protected Dictionary<string, string> m_selectedVariationIDs = new Dictionary<string, string>();

        #endregion

        #region constructors

        public IDMVariationProperties(IDMObject idmObject)
        {
            // The object's map is copied, so later edits here do not reach the IDM object.
            m_selectedVariationIDs = new Dictionary<string, string>(idmObject.SelectedVariationIDs);
        }

        public IDMVariationProperties(IDMVariationProperties iDMVariation)
        {
            m_selectedVariationIDs = new Dictionary<string, string>(iDMVariation.SelectedVariationIDs);
            
        }

        public IDMVariationProperties(Dictionary<string, string> variationIDs)
        {
            m_selectedVariationIDs = new Dictionary<string, string>(variationIDs);
        }

        public IDMVariationProperties(IDMDefaultOptionGroup defaultOptionGroup)
        {
            m_selectedVariationIDs = new Dictionary<string, string>();
            // When an option group names the same feature more than once, the first option wins
            // and later ones are skipped.
            foreach (var item in defaultOptionGroup.OptionRefs)
            {
                if (!m_selectedVariationIDs.ContainsKey(item.FeatureID.ToString()))
                {
                    m_selectedVariationIDs.Add(item.FeatureID.ToString(), item.OptionKey);
                }
            }
        }

        public List<IDMOptionRef> ToIDMOptionRefList()
        {
            List<IDMOptionRef> optionRefs = new List<IDMOptionRef>();
            foreach (var item in m_selectedVariationIDs)
            {
                // A key that is not an unsigned number becomes feature ID 0, because TryParse sets
                // the out value to 0 on failure.
                uint featureID = 0;
                uint.TryParse(item.Key,out featureID);
                IDMOptionRef optionRef = new IDMOptionRef() { FeatureID = featureID, OptionKey = item.Value };
                optionRefs.Add(optionRef);


            }
            return optionRefs;
        }
        #endregion

        #region ISanitaryVariationProperties

        public SanitaryDatabaseTypes DatabaseType
        {
            get { return SanitaryDatabaseTypes.IDM; }
        }

        public Dictionary<string, string> SelectedVariationIDs
        {
            get { return m_selectedVariationIDs; }
        }

       
        /// <summary>
        /// Replaces the whole map. The source is a dictionary, so its keys are unique and Add
        /// cannot meet a duplicate.
        /// </summary>
        public void SetVariationProperties(Dictionary<string ,string> variations)
        {
            m_selectedVariationIDs.Clear();
            foreach (var item in variations)
            {
                m_selectedVariationIDs.Add(item.Key, item.Value);   
            }
        }

        public void SetVariationProperties(IDMVariationProperties idmVariationProperties)
        {
            m_selectedVariationIDs.Clear();
            SetVariationProperties(idmVariationProperties.SelectedVariationIDs);
        }

        public string this[string featureID]
        {
            get { return GetVariationValue(featureID); }
        }

        public string this[uint featureID]
        {
            get { return GetVariationValue(featureID.ToString()); }
        }

        /// <summary>
        /// The enum is cast to its numeric value, so an IDMVariationTypes member matches only if
        /// its number equals the feature ID.
        /// </summary>
        public string this[IDMVariationTypes variationType]
        {
            get { return GetVariationValue(((uint)variationType).ToString()); }
        }

        /// <summary>
        /// A missing feature gives null instead of a KeyNotFoundException.
        /// </summary>
        private string GetVariationValue(string featureID)
        {
            if (!m_selectedVariationIDs.ContainsKey(featureID))
                return null;
            return m_selectedVariationIDs[featureID];
        }

        public bool ContainsKey(string key)
        {
            return m_selectedVariationIDs.ContainsKey(key);
        }

        public bool ContainsKey(uint key)
        {
            return m_selectedVariationIDs.ContainsKey(key.ToString());
        }

        public bool ContainsKey(IDMVariationTypes key)
        {
            var variationKey = ((uint)key).ToString();
            return m_selectedVariationIDs.ContainsKey(variationKey);
        }

        public string GetValue(IDMVariationTypes key)
        {
            var variationKey = ((uint)key).ToString();
            if (!m_selectedVariationIDs.ContainsKey(variationKey))
                return null;
            return m_selectedVariationIDs[variationKey];
        }
        
        public string GetValue(string key)
        {
            if (!m_selectedVariationIDs.ContainsKey(key))
                return null;
            return m_selectedVariationIDs[key];
        }

        public string GetValue(uint key)
        {
            var variationKey = key.ToString();
            if (!m_selectedVariationIDs.ContainsKey(variationKey))
                return null;
            return m_selectedVariationIDs[variationKey];
        }

        /// <summary>
        /// Add keeps an existing value for the key, while Set below overwrites it.
        /// </summary>
        public void Add(uint key, string value)
        {
            if (!m_selectedVariationIDs.ContainsKey(key.ToString()))
            {
                m_selectedVariationIDs.Add(key.ToString(), value);
            }
        }

        public void Add(string key, string value)
        {
            if (!m_selectedVariationIDs.ContainsKey(key))
            {
                m_selectedVariationIDs.Add(key, value);
            }
        }

        public void Set(uint key,string value)
        {
            if (m_selectedVariationIDs.ContainsKey(key.ToString()))
            {
                m_selectedVariationIDs[key.ToString()] = value;
            }
            else
            {
                m_selectedVariationIDs.Add(key.ToString(), value);
            }
        }
        #endregion

        #region Clone and Compare

        /// <summary>
        /// The copy constructor copies the map, so the clone's selections can change independently.
        /// </summary>
        public IDMVariationProperties Clone()
        {
            return new IDMVariationProperties(this);
        }

        public bool IsEmpty()
        {
            // Both a null map and an empty one count as empty.
            return (m_selectedVariationIDs == null || m_selectedVariationIDs.Count == 0);
        }

        /// <summary>
        /// Checks if the variations of parameter variationProperties are the same as those of the object itself
        /// </summary>
        /// <param name="variationProperties"></param>
        /// <returns>returns true if both hold the same variations</returns>
        public bool EqualsVariation(ISanitaryVariationProperties variationProperties)
        {
            // The database type and concrete type are checked first, then the count. Equal counts
            // plus every key of this map being present in the other mean the key sets match.
            // Values are then compared with string equality.
            if (variationProperties.DatabaseType != DatabaseType)
                return false;
            var tmp = variationProperties as IDMVariationProperties;
            if (tmp == null)
                return false;
            if (this.m_selectedVariationIDs.Count != tmp.SelectedVariationIDs.Count)
                return false;
            
            foreach (var item in m_selectedVariationIDs)
            {
                if (!tmp.SelectedVariationIDs.ContainsKey(item.Key))
                    return false;
                if (tmp.SelectedVariationIDs[item.Key] != m_selectedVariationIDs[item.Key])
                    return false;
            }
            return true;

        }

        #endregion

        #region public static methods

        /// <summary>
        /// The pairs are joined in dictionary enumeration order, e.g. {"12":"A", "7":"B"} gives
        /// "12@A;7@B". An empty map gives an empty string.
        /// </summary>
        public string GetSelectedVariationIDs()
        {
            var ids = string.Empty;
            foreach (var variation in m_selectedVariationIDs)
            {
                if (string.IsNullOrEmpty(ids))
                    ids = string.Format("{0}@{1}", variation.Key, variation.Value);
                else
                    ids = ids + string.Format(";{0}@{1}", variation.Key, variation.Value);
            }
            return ids;
        }

        public static Dictionary<string, string> SetSelectedVariationByIDs(string variationIds)
        {
            var result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(variationIds))
                return result;
            var selectedVariations = ParseVariationIds(variationIds);
            foreach (var tuple in selectedVariations)
            {
                var featureId = tuple.Item1;
                var variationId = tuple.Item2;
                if (!string.IsNullOrEmpty(featureId) && !string.IsNullOrEmpty(variationId) &&
                    !result.ContainsKey(featureId))
                {
                    result.Add(featureId, variationId);
                }

            }
            return result;
        }

        private static List<Tuple<string, string>> ParseVariationIds(string variationIds)
        {
            var result = new List<Tuple<string, string>>();
            if (string.IsNullOrEmpty(variationIds))
                return result;
            var splVariationIds = variationIds.Split(';');
            foreach (var variationData in splVariationIds)
            {
                // Pieces without '@' are skipped, and anything after a second '@' is ignored, e.g.
                // "5@X@Y" yields ("5", "X").
                var spl = variationData.Split('@');
                if (spl.Length < 2)
                    continue;
                var tup = new Tuple<string, string>(spl[0], spl[1]);
                result.Add(tup);
            }
            return result;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// The entry name must match the one written by GetObjectData.
        /// </summary>
        protected IDMVariationProperties(SerializationInfo info, StreamingContext context)
        {
            m_selectedVariationIDs = (Dictionary<string, string>)info.GetValue("m_selectedVariationIDs", typeof(Dictionary<string, string>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_selectedVariationIDs", m_selectedVariationIDs);
        }

        #endregion
    }
}
