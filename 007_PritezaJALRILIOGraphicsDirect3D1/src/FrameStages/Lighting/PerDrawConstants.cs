/*
 * Per-draw constant layout of 336 bytes: three matrices (192), then 16-byte rows for camera
 * position with object ID, the clip plane, the bool with the height factor and two dimensions, and
 * tessellation. Further rows hold the cube map position and type, two proxy data vectors, the four
 * parallax values, and the jitter with padding. The total holds only if the bool is marshaled as 4
 * bytes, as Marshal does by default.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PerDrawConstants
    {
        public const int SIZE_OF = 336;

        public Float4x4 gWorld;
        public Float4x4 gWorldViewProj;         
        public Float4x4 gPrevWorldViewProj;  //Previous frame WorldViewProj transformation matrix (used to compute velocity (motion blur))

        public Float3 gCameraPosition;
        public uint gObjectID;                    //For query
        public Float4 gClipPlane;              //For PM_SIMPLE
        public bool gGenerateSphereMapTexcoords;
        public float gHeightMapFactor;
        public uint gViewportDimensionsX;
        public uint gViewportDimensionsY;
        public Float4 gTessellationFactor;

        public Float3 gCMPosition;
        public uint gCMProxyGeometryType;
        public Float4 gCMProxyGeometryData1;
        public Float4 gCMProxyGeometryData2;
        
        public float gParallaxFactor;
        public int gParallaxLODThreshold;        
        public int gParallaxMinSamples;          
        public int gParallaxMaxSamples;          

        public Float2 gJitterOffset;
        public Float2 dummy;            //For alignment
    };
}
