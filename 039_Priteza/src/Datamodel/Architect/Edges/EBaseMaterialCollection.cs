using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Represents a collection of <see cref="EBaseMaterial"/> objects.
    /// </summary>
    public class EBaseMaterialCollection : List<EBaseMaterial>
    {
        /// <summary>
        /// Gets a <see cref="EBaseMaterial"/> object based on its ID.
        /// </summary>
        /// <param name="value">The <see cref="EBaseMaterial"/> ID .</param>
        /// <returns>Returns the <see cref="EBaseMaterial"/>.</returns>
        public EBaseMaterial GetByID(uint value)
        {
            // The first element with a matching ID is returned; later duplicates are never
            // reached, and null means no match.
            foreach (EBaseMaterial eBaseMaterial in this)
            {
                if (eBaseMaterial.EBaseMaterialID == value)
                    return eBaseMaterial;
            }
            return null;
        }

        /// <summary>
        /// Gets a <see cref="EBaseMaterial"/> object based on its ID.
        /// </summary>
        /// <param name="value">The <see cref="EBaseMaterial"/> object .</param>
        /// <returns>Returns the <see cref="EBaseMaterial"/>.</returns>
        public EBaseMaterial GetByID(EBaseMaterial value)
        {
            foreach (EBaseMaterial eBaseMaterial in this)
            {
                // Elements are matched by ID, not by reference, so an equal-ID copy finds the
                // stored element; a null argument throws.
                if (eBaseMaterial.EBaseMaterialID == value.EBaseMaterialID)
                    return eBaseMaterial;
            }
            return null;
        }
    }
}
