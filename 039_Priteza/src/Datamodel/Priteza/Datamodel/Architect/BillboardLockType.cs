using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect
{
    /// <summary>
    /// Defines the <see cref="BillboardLockType" />
    /// </summary>
    public enum BillboardLockType
    {
        /// <summary>
        /// Defines the LockedAlongZAxis
        /// </summary>
        LockedAlongZAxis,

        /// <summary>
        /// Defines the Unlocked
        /// </summary>
        Unlocked
    }
}
