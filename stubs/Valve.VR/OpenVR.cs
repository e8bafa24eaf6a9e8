// Stand-in for Valve's OpenVR binding (Valve.VR: the OpenVR entry point, the system, compositor and
// extended display interfaces, and the structures and enumerations they take): only the members that
// the OpenVR plug-in (002) calls. There is no SteamVR runtime on this machine, so Init reports that
// the runtime is not installed and no interface is handed out.
using System;

namespace Valve.VR
{
    public enum EVREye
    {
        Eye_Left = 0,
        Eye_Right = 1,
    }

    public enum EVRInitError
    {
        None = 0,
        Unknown = 1,
        Init_InstallationNotFound = 100,
        Init_HmdNotFound = 108,
    }

    public enum EVRApplicationType
    {
        VRApplication_Other = 0,
        VRApplication_Scene = 1,
    }

    public enum EVRSubmitFlags
    {
        Submit_Default = 0,
    }

    public enum ETextureType
    {
        DirectX = 0,
    }

    public enum EColorSpace
    {
        Auto = 0,
    }

    public enum EVRCompositorError
    {
        None = 0,
        DoNotHaveFocus = 101,
    }

    public enum EVRTrackedCameraFrameType
    {
        Distorted = 0,
        Undistorted = 1,
        MaximumUndistorted = 2,
    }

    public enum ETrackingResult
    {
        Uninitialized = 1,
    }

    public struct HmdMatrix34_t
    {
        public float m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11;
    }

    public struct HmdMatrix44_t
    {
        public float m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12, m13, m14, m15;
    }

    public struct HmdVector3_t
    {
        public float v0, v1, v2;
    }

    public struct TrackedDevicePose_t
    {
        public HmdMatrix34_t mDeviceToAbsoluteTracking;
        public HmdVector3_t vVelocity;
        public HmdVector3_t vAngularVelocity;
        public ETrackingResult eTrackingResult;
        public bool bPoseIsValid;
        public bool bDeviceIsConnected;
    }

    public struct Texture_t
    {
        public IntPtr handle;
        public ETextureType eType;
        public EColorSpace eColorSpace;
    }

    public struct VRTextureBounds_t
    {
        public float uMin, vMin, uMax, vMax;
    }

    /// <summary>The headset system interface.</summary>
    public class CVRSystem
    {
        internal CVRSystem()
        {
        }

        public void ResetSeatedZeroPose()
        {
        }

        public void GetRecommendedRenderTargetSize(ref uint pnWidth, ref uint pnHeight)
        {
            pnWidth = 0;
            pnHeight = 0;
        }

        public HmdMatrix44_t GetProjectionMatrix(EVREye eEye, float fNearZ, float fFarZ)
        {
            return default(HmdMatrix44_t);
        }

        public HmdMatrix34_t GetEyeToHeadTransform(EVREye eEye)
        {
            return default(HmdMatrix34_t);
        }
    }

    /// <summary>The compositor interface that takes the rendered eye textures.</summary>
    public class CVRCompositor
    {
        internal CVRCompositor()
        {
        }

        public EVRCompositorError Submit(EVREye eEye, ref Texture_t pTexture, ref VRTextureBounds_t pBounds, EVRSubmitFlags nSubmitFlags)
        {
            return EVRCompositorError.DoNotHaveFocus;
        }

        public EVRCompositorError WaitGetPoses(TrackedDevicePose_t[] pRenderPoseArray, TrackedDevicePose_t[] pGamePoseArray)
        {
            return EVRCompositorError.DoNotHaveFocus;
        }
    }

    /// <summary>The interface describing the headset's window on the desktop.</summary>
    public class CVRExtendedDisplay
    {
        internal CVRExtendedDisplay()
        {
        }

        public void GetWindowBounds(ref int pnX, ref int pnY, ref uint pnWidth, ref uint pnHeight)
        {
            pnX = 0;
            pnY = 0;
            pnWidth = 0;
            pnHeight = 0;
        }
    }

    /// <summary>Entry point of the runtime.</summary>
    public class OpenVR
    {
        public const uint k_unMaxTrackedDeviceCount = 64;
        public const uint k_unTrackedDeviceIndex_Hmd = 0;

        /// <summary>Starts the runtime. No runtime is installed here: the error says so and no system is returned.</summary>
        public static CVRSystem Init(ref EVRInitError peError, EVRApplicationType eApplicationType = EVRApplicationType.VRApplication_Scene, string pchStartupInfo = "")
        {
            peError = EVRInitError.Init_InstallationNotFound;
            return null;
        }

        public static void Shutdown()
        {
        }

        /// <summary>Null while the runtime is not initialized.</summary>
        public static CVRSystem System => null;

        public static CVRCompositor Compositor => null;

        public static CVRExtendedDisplay ExtendedDisplay => null;
    }
}
