using System;

namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Thrown when the tesselation fails
    /// </summary>
    public class TesselationException: Exception
    {
        public TesselationException()
        {
        }
    }
}
