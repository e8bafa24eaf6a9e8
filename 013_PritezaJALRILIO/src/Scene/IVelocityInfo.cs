namespace Priteza.JALRILIO.Scene
{
    using System.Collections.Generic;

    using GalmeRel;

    /// <summary>
    /// Interface that contains velocity info required for calculation motion blur.
    /// </summary>
    public interface IVelocityInfo
    {
        /// <summary>Previous frame camera's WorldViewProjection matrices.</summary>
        Dictionary<string, Float4x4>[] CameraPrevFrameWorldViewProjectionMatrices { get; }

        /// <summary>Previous frame camera's PM1 matrices.</summary>
        Dictionary<string, Float4x4>[] PM1PrevFrameWorldViewProjectionMatrices { get; }

        /// <summary>Previous frame PM2 visibility camera's WorldViewProjection matrices.</summary>
        Dictionary<string, Float4x4>[] PM2PrevFrameWorldViewProjectionMatrices { get; }

        /// <summary>Jitter offset of each viewport.</summary>
        Float2[] JitterOffset { get; }

        /// <summary>Offset matrix of each viewport.</summary>
        Float4x4[] OffsetMatrix { get; }
    }
}
