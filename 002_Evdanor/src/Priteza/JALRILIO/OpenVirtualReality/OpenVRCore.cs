/*
 * Wraps the OpenVR runtime for the engine. Init starts the runtime, registers a side-by-side
 * render view sized from the headset and resets the seated zero pose. Each frame, DrawScene
 * renders through one shared OpenVRCamera, and Submit_DirectX hands the rendered texture to the
 * compositor as left and right halves. It then waits for fresh poses and invalidates the camera so
 * the next frame uses them. Runtime matrices are transposed into the engine's layout, with
 * translation in M41 to M43 scaled by 1000.
 */
using System;
using SharpDX.Direct3D11;
using Valve.VR;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using Float4x4 = GalmeRel.Float4x4;
using Priteza.JALRILIO.Assets;
using GalmeRel;
using Evdanor.OpenVirtualReality;

namespace Priteza.JALRILIO.OpenVirtualReality
{
    public class OpenVRCore
    {
        #region Properties / Fields

        public static bool IsInitialized => _isInitialized;

        /// <summary>
        /// Приостанавливает постановку на рендер в OpenVR textures.
        /// </summary>
        public static bool IsSuspended { get; private set; }

        /// <summary>
        /// Applied in OpenVRCamera after its neutral look-at; identity adds no turn about Y.
        /// </summary>
        internal Float4x4 InitialRotation { get; set; } = Float4x4.Identity;

        private const int MillimetersPerMeter = 1000;

        private static bool _isInitialized;
        private RenderView _openVRRenderView;
        private OpenVRCamera _openVrCamera;
        private Float4x4 m_mat4HMDPose;
        private Float4x4 m_mat42DPose_l;
        private Float4x4 m_mat42DPose_r;

        /// <summary>
        /// Indexed by tracked device and filled by WaitGetPoses in UpdateHMDMatrixPose.
        /// </summary>
        private readonly TrackedDevicePose_t[] g_rTrackedDevicePose = new TrackedDevicePose_t[OpenVR.k_unMaxTrackedDeviceCount];
        private readonly TrackedDevicePose_t[] g_rTrackedDevicePoseToRender = new TrackedDevicePose_t[OpenVR.k_unMaxTrackedDeviceCount];
        /// <summary>
        /// Holds the last valid pose per device in engine layout; an entry keeps its old value
        /// while that device's pose is invalid.
        /// </summary>
        private readonly Float4x4[] g_rmat4DevicePose = new Float4x4[OpenVR.k_unMaxTrackedDeviceCount];

        #endregion

        /// <summary>
        /// Initialization of OpenVR. Area calibration requirements : https://developer.valvesoftware.com/wiki/SteamVR/HowTo_Get_Started#General_guidelines_for_Lighthouse_and_Pre-Generation_Optics_-_Room-Scale
        /// Calibration : https://developer.valvesoftware.com/wiki/SteamVR/Setup_and_Calibration
        /// </summary>
        public void Init(RenderViewFlags flags, ResourceQuality effectsQuality)
        {
            // On any failure the initialized flag is cleared and the exception is rethrown;
            // IsSuspended is cleared only on success.
            try
            {
                if (!InitOpenVR())
                {
                    throw new Exception("Can`t init OpenVR");
                }

                // The initialized flag is raised last, so DrawScene and Submit_DirectX stay inert
                // until the view, eye matrices and zero pose are all set up.
                var renderViewInfo = BuildRenderView(flags, effectsQuality);
                _openVRRenderView = Core.Evdanor.Instance.RenderViewManager.RegisterRenderView(renderViewInfo);

                InitIntermidateMatrix();

                global::Valve.VR.OpenVR.System.ResetSeatedZeroPose();

                _isInitialized = true;
                IsSuspended = false;
            }
            catch (Exception ex)
            {
                _isInitialized = false;
                throw ex;
            }
        }

        /// <summary>
        /// The flag is static, so this pauses every instance until a successful Init clears it.
        /// </summary>
        public static void Suspend()
        {
            IsSuspended = true;
        }

        /// <summary>
        /// Rebuilds the view info from the current headset bounds for the already registered view,
        /// so Init must have run first.
        /// </summary>
        public void UpdateRenderViewOnDemand(RenderViewFlags flags, ResourceQuality effectsQuality)
        {
            var renderViewInfo = BuildRenderView(flags, effectsQuality);
            Core.Evdanor.Instance.RenderViewManager.UpdateRenderView(_openVRRenderView, renderViewInfo);
        }

        /// <summary>
        /// Shuts the runtime down, then unregisters the render view if one exists; the camera is
        /// dropped so that a later DrawScene creates a fresh one.
        /// </summary>
        public void ShutDownOpenVR()
        {
            global::Valve.VR.OpenVR.Shutdown();
            if (_openVRRenderView != null)
            {
                Core.Evdanor.Instance.RenderViewManager.UnregisterRenderView(_openVRRenderView);
            }

            _openVrCamera = null;
            _isInitialized = false;
        }

        #region Build VR device

        /// <summary>
        /// The window bounds are scaled by 1.4 when the height is at most 2160 and by 1.2
        /// otherwise, unless twice the recommended eye width divided by the window width is below
        /// that factor; in that case the recommended size is used. For example, bounds of 3840 by
        /// 2160 give a factor of 1.4, and a recommended 1852 by 2056 gives 3704 / 3840 ≈ 0.96, so
        /// the texture becomes 3704 by 2056.
        /// </summary>
        private OpenVRRenderViewInfo BuildRenderView(RenderViewFlags flags, ResourceQuality effectsQuality)
        {
            uint width = 0, height = 0;
            int x = 0, y = 0;
            double densityFactor = 1.2; // sharper output image (1.2), blurrier output (1.4)
            global::Valve.VR.OpenVR.ExtendedDisplay.GetWindowBounds(ref x, ref y, ref width, ref height); // Must exactly match bounds on screen.
            if (height <= 2160)
            {
                densityFactor = 1.4;
            }

            uint orW = 0, orH = 0;
            global::Valve.VR.OpenVR.System.GetRecommendedRenderTargetSize(ref orW, ref orH);
            if (((float)orW * 2) / width < densityFactor)
            {
                width = orW * 2;
                height = orH;
            }
            else
            {
                width = (uint)Math.Round(width * densityFactor);
                height = (uint)Math.Round(height * densityFactor);
            }

            return new OpenVRRenderViewInfo(
                (int)width, (int)height,
                (uint)flags,
                 effectsQuality
            );
        }

        #endregion

        #region OpenVR

        /// <summary>
        /// Returns false rather than throwing when the runtime reports an error or throws, logging
        /// the message and shutting the runtime down.
        /// </summary>
        private bool InitOpenVR()
        {
            // Loading the SteamVR Runtime
            EVRInitError eError = EVRInitError.None;
            try
            {
                global::Valve.VR.OpenVR.Init(ref eError, EVRApplicationType.VRApplication_Scene, "");

                if (eError != EVRInitError.None)
                {
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                VE2Logger.WriteLine("OpenVRCore: " + e.Message);
                global::Valve.VR.OpenVR.Shutdown();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The camera is created once, bound to the registered render view, and on each call it
        /// receives the engine camera's base properties before drawing.
        /// </summary>
        public void DrawScene(Scene.Scene scene, BaseCamera camera, out OpenVRCamera openVrCamera)
        {
            openVrCamera = null;
            if (!_isInitialized)
            {
                return;
            }

            if (IsSuspended)
            {
                return;
            }

            if (_openVrCamera == null)
            {
                _openVrCamera = new OpenVRCamera(_openVRRenderView, this);
            }

            _openVrCamera.AssignBaseProperties(camera); // Copy all member values from camera.
            openVrCamera = _openVrCamera;
            Core.Evdanor.Instance.DrawScene(scene, _openVrCamera, false);
        }

        /// <summary>
        /// Both eyes get the same handle; the bounds split it at u = 0.5, left half to the left eye
        /// and right half to the right, matching the side-by-side viewports.
        /// </summary>
        internal void Submit_DirectX(IntPtr texPtr)
        {
            if (!_isInitialized)
            {
                return;
            }

            if (IsSuspended)
            {
                return;
            }

            Texture_t texLeft = new Texture_t
            {
                handle = texPtr,
                eColorSpace = EColorSpace.Auto,
                eType = ETextureType.DirectX
            };
            VRTextureBounds_t textureBounds = new VRTextureBounds_t
            {
                uMin = 0,
                uMax = 0.5f,
                vMin = 0,
                vMax = 1,
            };
            global::Valve.VR.OpenVR.Compositor.Submit(EVREye.Eye_Left, ref texLeft, ref textureBounds, EVRSubmitFlags.Submit_Default);

            Texture_t texRight = new Texture_t
            {
                handle = texPtr,
                eColorSpace = EColorSpace.Auto,
                eType = ETextureType.DirectX
            };
            textureBounds.uMin = 0.5f;
            textureBounds.uMax = 1;
            global::Valve.VR.OpenVR.Compositor.Submit(EVREye.Eye_Right, ref texRight, ref textureBounds, EVRSubmitFlags.Submit_Default);

            // Poses are fetched after submission, and the camera is invalidated, so the next
            // frame's matrices come from the newest pose.
            UpdateHMDMatrixPose();
            _openVrCamera?.InvalidateMatrix();
        }

        /// <summary>
        /// Recomputes the eye-to-head offsets on every call, then chains them with the latest head
        /// pose: eye to head first, then head to tracking space.
        /// </summary>
        internal Float4x4 GetHMDViewEyeMatrix(EVREye eye)
        {
            InitIntermidateMatrix();
            Float4x4 matMVP;
            if (eye == EVREye.Eye_Left)
            {
                matMVP = m_mat42DPose_l * m_mat4HMDPose;
            }
            else
            {
                matMVP = m_mat42DPose_r * m_mat4HMDPose;
            }

            return matMVP;
        }

        private void UpdateHMDMatrixPose()
        {
            if (!_isInitialized)
            {
                return;
            }

            // Each valid device pose is converted into engine layout; invalid ones are left
            // untouched.
            global::Valve.VR.OpenVR.Compositor.WaitGetPoses(g_rTrackedDevicePose, g_rTrackedDevicePoseToRender);
            for (int nDevice = 0; nDevice < OpenVR.k_unMaxTrackedDeviceCount; nDevice++)
            {
                if (g_rTrackedDevicePose[nDevice].bPoseIsValid)
                {
                    g_rmat4DevicePose[nDevice] = ConvertSteamVRMatrixToMatrix4(g_rTrackedDevicePose[nDevice].mDeviceToAbsoluteTracking);
                }
            }

            // The head rotation is split into pitch, roll and yaw, with yaw taken after undoing
            // roll. It is then rebuilt as X, Y and negated Z rotations, followed by the
            // translation with z negated and every component scaled by 1000.
            if (g_rTrackedDevicePose[0].bPoseIsValid)
            {
                m_mat4HMDPose = g_rmat4DevicePose[OpenVR.k_unTrackedDeviceIndex_Hmd];
                Float4x4 _posIdentity = Float4x4.Translation(m_mat4HMDPose.M41 * 1000,
                   m_mat4HMDPose.M42 * 1000,
                  -m_mat4HMDPose.M43 * 1000);

                float rr32_33 = (float)Math.Sqrt((Math.Pow(m_mat4HMDPose.M11, 2) + Math.Pow(m_mat4HMDPose.M12, 2)));
                double pitch = Math.Atan2(m_mat4HMDPose.M13, rr32_33);
                double roll = Math.Atan2(-m_mat4HMDPose.M23, m_mat4HMDPose.M33);

                double s = Math.Sin(roll);
                double c = Math.Cos(roll);

                double yaw = Math.Atan2((c * m_mat4HMDPose.M21 + s * m_mat4HMDPose.M31), (c * m_mat4HMDPose.M22 + s * m_mat4HMDPose.M32));

                // Малоизвестный момент - ориентация структуры: {x, y, -z}. Координаты-то да, а вот роллы-питчи-яуы инвертируются, чтоб соответствовать правилам правосторонней системы координат движка.
                m_mat4HMDPose = Float4x4.RotationX((float)roll) * Float4x4.RotationY((float)pitch) * Float4x4.RotationZ(-(float)yaw);
                m_mat4HMDPose *= _posIdentity;
            }
        }

        /// <summary>
        /// Eye offsets are scaled by 1000 like the head translation, so both are in the same units.
        /// </summary>
        private void InitIntermidateMatrix()
        {
            m_mat42DPose_l = GetHMDMatrixPoseEye(EVREye.Eye_Left);
            m_mat42DPose_r = GetHMDMatrixPoseEye(EVREye.Eye_Right);

            m_mat42DPose_l.M41 *= 1000;
            m_mat42DPose_l.M42 *= 1000;
            m_mat42DPose_l.M43 *= 1000;
            m_mat42DPose_r.M41 *= 1000;
            m_mat42DPose_r.M42 *= 1000;
            m_mat42DPose_r.M43 *= 1000;
        }

        /// <summary>
        /// In the runtime's row-major matrix, m2, m6, m10 and m14 form the third column, so
        /// negating them flips every term taken from the input z before the transpose.
        /// </summary>
        public Float4x4 GetHMDMatrixProjectionEye(EVREye eye, float znear, float zfar)
        {
            var m34 = global::Valve.VR.OpenVR.System.GetProjectionMatrix(eye, znear, zfar);

            m34.m2 *= -1;
            m34.m6 *= -1;
            m34.m10 *= -1;
            m34.m14 *= -1;

            return ConvertSteamVRMatrixToMatrix4(m34);
        }

        public bool GetVSyncIsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Degrees are converted to radians first: 90 gives π/2, a quarter turn about Y.
        /// </summary>
        public void SetInitialRotation(int degrees)
        {
            Float4x4 result = default;
            Float4x4.RotationY((degrees * MathF.Pi) / 180, ref result);
            InitialRotation = result;
        }

        private Float4x4 GetHMDMatrixPoseEye(EVREye eye)
        {
            HmdMatrix34_t matEyeRight = global::Valve.VR.OpenVR.System.GetEyeToHeadTransform(eye);
            Float4x4 view = ConvertSteamVRMatrixToMatrix4(matEyeRight);
            return view;
        }

        /// <summary>
        /// Transposes the 3x4 row-major pose into a 4x4 matrix whose bottom row holds the
        /// translation (m3, m7, m11) and whose last column is 0, 0, 0, 1.
        /// </summary>
        private Float4x4 ConvertSteamVRMatrixToMatrix4(HmdMatrix34_t matPose)
        {
            Float4x4 mat = new Float4x4(
             matPose.m0, matPose.m4, matPose.m8, 0.0f,
             matPose.m1, matPose.m5, matPose.m9, 0.0f,
             matPose.m2, matPose.m6, matPose.m10, 0.0f,
             matPose.m3, matPose.m7, matPose.m11, 1.0f);
            return mat;
        }

        /// <summary>
        /// Full transpose of the runtime's 4x4 matrix into engine layout.
        /// </summary>
        private Float4x4 ConvertSteamVRMatrixToMatrix4(HmdMatrix44_t matPose)
        {
            Float4x4 mat = new Float4x4(
              matPose.m0, matPose.m4, matPose.m8, matPose.m12,
              matPose.m1, matPose.m5, matPose.m9, matPose.m13,
              matPose.m2, matPose.m6, matPose.m10, matPose.m14,
              matPose.m3, matPose.m7, matPose.m11, matPose.m15);

            return mat;
        }
        #endregion
    }
}
