/*
 * A plain list of sanitary objects that adds no members of its own.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    public class SanitaryCollection : List<ISanitary>
    {
        public SanitaryCollection()
        {

        }
    }
}
