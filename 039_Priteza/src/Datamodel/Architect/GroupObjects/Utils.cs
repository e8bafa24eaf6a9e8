using System;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>
    /// Angle conversion used when combinations are rotated.
    /// </summary>
    internal static class Utils
    {
        public static double DegToRad(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
