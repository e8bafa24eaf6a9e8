/*
 * Holds the pool of IFaceFilter algorithms and finds one either by exact runtime type or by its
 * Priority value. Both lookups scan from the front and return the first match, so list order
 * settles ties, and null comes back when nothing matches.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public partial class AlgorithmList : System.Collections.Generic.List<IFaceFilter>
    {
        public IFaceFilter FindByType(Type type)
        {
            foreach (IFaceFilter algorithm in this)
            {
                // Exact type comparison: a subclass of the requested type does not match.
                if (algorithm.GetType() == type)
                {
                    return algorithm;
                }
            }

            return null;
        }

        /// <summary>
        /// The algorithm whose priority is the given digit of the TilingOptiConfig setting;
        /// null when none has it.
        /// </summary>
        public IFaceFilter FindByDigit(int digit)
        {
            foreach (IFaceFilter algorithm in this)
            {
                if (algorithm.Priority == digit)
                {
                    return algorithm;
                }
            }

            return null;
        }
    }
}
