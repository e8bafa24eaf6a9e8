/*
 * Serializable struct pairing a vertical and a horizontal angle with a candela value, shown
 * compactly in the debugger.
 */
using System;
using System.Diagnostics;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    [DebuggerDisplay("VA:{verticalAngle} HA:{horizontalAngle} C:{candela}")]
    public struct AngleCandela
    {
        public float verticalAngle;
        public float horizontalAngle;
        public float candela;
    }
}
