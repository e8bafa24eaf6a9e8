/*
 * Holds a single lazily created table that ranks IDM type keys by priority number. Cabinet-like
 * keys sit at 1000 and above, and equipment keys sit from 100 to 999. GetCabinetTypes and
 * GetEquipmentTypes split the table along these bands, and GetPriority looks up a single key.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    /// <summary>
    /// Singleton class. Use Instance property to get the instance.
    /// </summary>
    public class IDMSeriesSorter
    {
        private static IDMSeriesSorter instance = null;
        Dictionary<IDMTypeKeys, int> m_IDMTypeKeysPrioryty = new Dictionary<IDMTypeKeys, int>(); 

        private IDMSeriesSorter()
        {
	        // Cabinet keys run from 1005 down to 1000 and equipment keys from 150 down to 100. The
	        // band decides which list a key lands in, so a new key must get a number in the right
	        // band. Dictionary.Add throws if a key is added twice.
	        m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.BaseCabinet, 1005);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.WallCabinet, 1004);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.TallCabinet, 1003);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.WorktopTopCabinet, 1002);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.Highboard, 1001);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.FrontElement, 1000);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.ElectricalAppliance, 150);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.Sink, 140);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.Fitting, 130);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.Worktop, 120);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.PlinthBlind, 110);
            m_IDMTypeKeysPrioryty.Add(IDMTypeKeys.RecessElements, 100);
        }

        #region Public Commands
        /// <summary>
        /// Gets the instance of the IDMSeriesSorter.
        /// </summary>
        public static IDMSeriesSorter Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access; later calls return the same instance.
                    instance = new IDMSeriesSorter();
                }
                return instance;
            }
        }

        public List<IDMTypeKeys> GetCabinetTypes()
        {
            List<IDMTypeKeys> retVal = new List<IDMTypeKeys>();
            // Results follow the dictionary's enumeration order and are not sorted by priority.
            foreach (KeyValuePair<IDMTypeKeys, int> KVP in m_IDMTypeKeysPrioryty )
            {
                if (KVP.Value >= 1000)
                {
                    retVal.Add(KVP.Key);
                }   
            }
            return retVal;
        }

        public List<IDMTypeKeys> GetEquipmentTypes()
        {
            List<IDMTypeKeys> retVal = new List<IDMTypeKeys>();
            foreach (KeyValuePair<IDMTypeKeys, int> KVP in m_IDMTypeKeysPrioryty )
            {
                // A key with a priority below 100 would fall into neither list.
                if (KVP.Value < 1000 && KVP.Value >= 100)
                {
                    retVal.Add(KVP.Key);
                }   
            }
            return retVal;
        }

        public int GetPriority(IDMTypeKeys tk)
        {
            if (m_IDMTypeKeysPrioryty.ContainsKey(tk))
            {
                return m_IDMTypeKeysPrioryty[tk];
            }
            // Unlisted keys get 0, which is below every listed priority.
            return 0;
        }

        #endregion
    }
}
