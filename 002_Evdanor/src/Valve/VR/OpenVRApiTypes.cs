/*
 * Interop types that mirror OpenVR's native structures and enums. Because C# structs default to
 * sequential layout, the field order here is the native memory order.
 */
using System;

namespace Valve.VR
{
    public struct AppOverrideKeys_t
    {
        public IntPtr pchKey;
        public IntPtr pchValue;
    }

    /// <summary>
    /// Holds one native interface pointer per runtime subsystem.
    /// </summary>
    public struct COpenVRContext
    {
        public IntPtr m_pVRSystem;
        public IntPtr m_pVRChaperone;
        public IntPtr m_pVRChaperoneSetup;
        public IntPtr m_pVRCompositor;
        public IntPtr m_pVROverlay;
        public IntPtr m_pVRResources;
        public IntPtr m_pVRRenderModels;
        public IntPtr m_pVRExtendedDisplay;
        public IntPtr m_pVRSettings;
        public IntPtr m_pVRApplications;
        public IntPtr m_pVRTrackedCamera;
        public IntPtr m_pVRScreenshots;
        public IntPtr m_pVRDriverManager;
        public IntPtr m_pVRInput;
        public IntPtr m_pVRIOBuffer;
        public IntPtr m_pVRSpatialAnchors;
        public IntPtr m_pVRNotifications;
    }

    public struct CVRSettingHelper
    {
        public IntPtr m_pSettings;
    }

    public struct CameraVideoStreamFrameHeader_t
    {
        public EVRTrackedCameraFrameType eFrameType;
        public uint nWidth;
        public uint nHeight;
        public uint nBytesPerPixel;
        public uint nFrameSequence;
        /// <summary>
        /// A whole pose struct embedded by value, so its size and layout are part of this header's.
        /// </summary>
        public TrackedDevicePose_t standingTrackedDevicePose;
        public ulong ulFrameExposureTime;
    }

    /// <summary>
    /// Values group by hundreds: 1 for OK, 100 to 103 for warnings and 200 to 204 for errors, with
    /// 100 and 200 as the general codes.
    /// </summary>
    public enum ChaperoneCalibrationState : int
    {
        OK = 1,
        Warning = 100,
        Warning_BaseStationMayHaveMoved = 101,
        Warning_BaseStationRemoved = 102,
        Warning_SeatedBoundsInvalid = 103,
        Error = 200,
        Error_BaseStationUninitialized = 201,
        Error_BaseStationConflict = 202,
        Error_PlayAreaInvalid = 203,
        Error_CollisionBoundsInvalid = 204,
    }
}
