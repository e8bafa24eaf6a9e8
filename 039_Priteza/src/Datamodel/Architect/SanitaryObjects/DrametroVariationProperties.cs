/*
 * Takes a snapshot of a DrametroObject's variation selection: the selected series and a copy of
 * its SelectedProperties table. DrametroObjectData creates it in CloneSelectedVariationProperties
 * and reads it back in SetSelectedVariationProperties and EqualsSelectedVariationProperties.
 */
using System.Collections;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class DrametroVariationProperties : ISanitaryVariationProperties
    {
        #region Constructors

        public DrametroVariationProperties(DrametroObject drametroObject)
        {
            // The Hashtable copy constructor copies the entries, not the key and item objects.
            // Adding or removing entries on either side does not reach the other, but the items
            // themselves are shared.
            SelectedProperties = new Hashtable(drametroObject.SelectedProperties);
            SelectedPG = drametroObject.SelectedPG;
        }

        #endregion

        #region Properties

        public VarObject SelectedPG { get; private set; }

        /// <summary>
        /// Kljuc: Merkmal objekat, Vrednost: Merkmal item
        /// </summary>
        public Hashtable SelectedProperties { get; private set; }

        #endregion

        #region ISanitaryVariationProperties Members

        public SanitaryDatabaseTypes DatabaseType
        {
            get { return SanitaryDatabaseTypes.Drametro; }
        }

        /// <summary>
        /// Same series and the same item selected for every property (compared by reference).
        /// </summary>
        public bool EqualsVariation(ISanitaryVariationProperties variationProperties)
        {
            var other = variationProperties as DrametroVariationProperties;
            if (other == null || other.SelectedPG != SelectedPG)
                return false;
            if (SelectedProperties.Count != other.SelectedProperties.Count)
                return false;
            foreach (DictionaryEntry item in SelectedProperties)
            {
                // ContainsKey guards against a missing key reading as null. With equal counts and
                // every key found, both tables hold the same key set.
                if (!other.SelectedProperties.ContainsKey(item.Key) || !Equals(other.SelectedProperties[item.Key], item.Value))
                    return false;
            }
            return true;
        }

        #endregion
    }
}
