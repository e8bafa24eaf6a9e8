/*
 * Wraps a SlimDX Direct3D9 device. It keeps a shadow copy of many render states, so each setter
 * calls SetRenderState only when the value actually changes. It also queries, caches and returns
 * lists of formats the device supports, and creates textures, surfaces, depth buffers and swap
 * chains from the settings of the GraphicsDeviceManager given to Initialize. Initialize must run
 * before any member that reads those settings, and Device must be assigned before OnLoadContent,
 * which pushes every shadowed state to the device. OnUnloadContent releases the shared
 * depth-stencil surface and clears the format caches. ZBuffer rebuilds that surface on demand at
 * the widest size that CreateSwapChain has recorded.
 */
namespace VeltaZa.Core.Rendering
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    using SlimDX;
    using SlimDX.Direct3D9;

    using VeltaZa.Core.Components;
    using VeltaZa.Core.CustomVertices;
    using VeltaZa.Mediate;

    using Point = System.Drawing.Point;

    #endregion

    /// <summary>
    /// Provides implementation of <see cref="IResource"/> to aid in graphics operations using SlimDX.
    /// </summary>
    public class Direct3D9Manager : IResource
    {
        #region Constants

        // constants

        /// <summary>
        /// The maximum number of render targets.
        /// </summary>
        public const int MAX_RENDER_TARGETS = 4;

        /// <summary>
        /// The maximum number of depth stencil textures.
        /// </summary>
        public const int MAX_DEPTH_STENCIL_SURFACES = 2;

        #endregion

        /// <summary>
        /// Holds the application's <see cref="SlimDX.Direct3D9.Device"/>.
        /// </summary>
        public Device Device { get; internal set; }

        /// <summary>
        /// Source of CurrentSettings for every format query and resource creation; it stays null
        /// until Initialize runs, so any member that reads it before then throws a
        /// NullReferenceException.
        /// </summary>
        private GraphicsDeviceManager m_manager;

        /// <summary>
        /// Shared depth-stencil surface sized to m_widestScreenDimensions; null means it must be
        /// rebuilt, and OnUnloadContent, Dispose and a growing CreateSwapChain all dispose it and
        /// set it back to null.
        /// </summary>
        private Surface m_depthStencilBuffer;

        /// <summary>
        /// Lazily builds the shared depth-stencil surface on first access after any release, so
        /// callers should read this property each time rather than keep the returned surface across
        /// a reset or a swap chain resize.
        /// </summary>
        public Surface ZBuffer
        {
            get
            {
                // A null field is the only trigger for rebuilding; a surface that still exists is
                // returned as is, even if the back buffer settings have changed since it was made.
                if (m_depthStencilBuffer == null)
                {
                    try
                    {
                        this.RecreateDepthStencil();
                    }
                    catch (Direct3D9Exception e)
                    {
                        // Out-of-memory errors of both kinds are handed to the engine's Fallback
                        // instead of propagating; this getter does not assign the field on that
                        // path, so the value returned afterwards is whatever the field holds once
                        // Fallback returns.
                        if (IsOutOfVideoMemory(e))
                        {
                            PritezaEngine.Instance.Fallback();
                        }
                        else
                        {
                            // Any other Direct3D9 failure is rethrown unchanged, keeping the
                            // original exception and stack trace for the caller.
                            throw;
                        }
                    }
                }

                return m_depthStencilBuffer;
            }
        }

        /// <summary>
        /// Cache for SupportedRtFormats; null means not yet queried, and OnUnloadContent sets it
        /// back to null so the list is rebuilt against the next device settings.
        /// </summary>
        private List<Format> m_supportedRtFormats = null;

        /// <summary>
        /// Holds supported backbuffer texture formats.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Format> SupportedRtFormats
        {
            get
            {
                // The enumeration over every Format value is costly, so it runs once per cache
                // lifetime; later reads only wrap the existing list.
                if (m_supportedRtFormats == null)
                {
                    m_supportedRtFormats = new List<Format>();
                    // Enum.GetValues yields every member of the Format enum, and each one is
                    // probed against the device; formats the driver does not recognise simply fail
                    // the check and are left out.
                    foreach (Format rtFormat in Enum.GetValues(typeof(Format)))
                    {
                        int dummy;
                        // A format is kept only if it passes both checks: it must work as a render
                        // target texture alongside the current back buffer format, and it must
                        // support the current multisample type in the current windowed mode. The
                        // quality level count is discarded. Because of the second check,
                        // CreateRenderTarget can request multisampling with any format on this
                        // list.
                        if (m_manager.Direct3D9.Device.Direct3D.CheckDeviceFormat(m_manager.CurrentSettings.AdapterOrdinal, m_manager.CurrentSettings.DeviceType, m_manager.CurrentSettings.BackBufferFormat, Usage.RenderTarget, ResourceType.Texture, rtFormat) && m_manager.Direct3D9.Device.Direct3D.CheckDeviceMultisampleType(m_manager.CurrentSettings.AdapterOrdinal, m_manager.CurrentSettings.DeviceType, rtFormat, m_manager.CurrentSettings.Windowed, m_manager.CurrentSettings.MultisampleType, out dummy))
                        {
                            m_supportedRtFormats.Add(rtFormat);
                        }
                    }
                }
                // AsReadOnly wraps the cached list on each call, so callers can read it but cannot
                // add to or remove from the cache.
                return m_supportedRtFormats.AsReadOnly();
            }
        }

        /// <summary>
        /// Checks if stencil operations are available.
        /// </summary>
        public bool StencilAvailable
        {
            get
            {
                // Masking with all four flags and comparing against the full set means a device
                // missing any one operation reports false; for example, caps holding Keep, Replace
                // and Increment but not Decrement give false.
                return (this.Device.Capabilities.StencilCaps & (StencilCaps.Keep | StencilCaps.Replace | StencilCaps.Increment | StencilCaps.Decrement)) == (StencilCaps.Keep | StencilCaps.Replace | StencilCaps.Increment | StencilCaps.Decrement);
            }
        }

        /// <summary>
        /// Checks if floating point cube maps are available.
        /// </summary>
        public bool FlotingPointCubeMapAvailable
        {
            get
            {
                // Capabilities are read from the device on each call; nothing here is cached,
                // unlike the format lists.
                var deviceCaps = Device.Capabilities;
                // The adapter's current display mode format is used as the reference format here,
                // not CurrentSettings.BackBufferFormat, which the Supported* lists use.
                var displayMode = Device.Direct3D.GetAdapterDisplayMode(deviceCaps.AdapterOrdinal);
                // Both conditions are required: the device must have cube map support at all, and
                // it must accept a 64-bit half-float four-channel format as a render target cube
                // texture.
                return (deviceCaps.TextureCaps & TextureCaps.CubeMap) == TextureCaps.CubeMap
                    && Device.Direct3D.CheckDeviceFormat(deviceCaps.AdapterOrdinal, deviceCaps.DeviceType, displayMode.Format, Usage.RenderTarget, ResourceType.CubeTexture, Format.A16B16G16R16F);
            }
        }

        /// <summary>
        /// Checks if floating point multiple render targets are available.
        /// </summary>
        public bool FlotingPointMrtAvailable
        {
            get
            {
                var deviceCaps = Device.Capabilities;
                var displayMode = Device.Direct3D.GetAdapterDisplayMode(deviceCaps.AdapterOrdinal);
                // More than one simultaneous render target is required, together with render
                // target support for the same half-float format as an ordinary texture.
                return deviceCaps.SimultaneousRTCount > 1
                    && Device.Direct3D.CheckDeviceFormat(deviceCaps.AdapterOrdinal, deviceCaps.DeviceType, displayMode.Format, Usage.RenderTarget, ResourceType.Texture, Format.A16B16G16R16F);
            }
        }

        /// <summary>
        /// Checks if alpha testing is available.
        /// </summary>
        public bool AlphaTestAvailable
        {
            get
            {
                return (this.Device.Capabilities.TextureCaps & TextureCaps.Alpha) == TextureCaps.Alpha;
            }
        }

        /// <summary>
        /// Maximum number of instructions executed by a pixel shader.
        /// </summary>
        public int MaxPShaderInstructionsExecuted
        {
            get
            {
                // Returns the shader model 3.0 instruction slot count straight from the device
                // caps; no clamping or fallback is applied for devices without that shader model.
                return this.Device.Capabilities.MaxPixelShader30InstructionSlots;
            }
        }

        /// <summary>
        /// Maximum supported anisotropy.
        /// </summary>
        public int MaxAnisotropy
        {
            get
            {
                return Device.Capabilities.MaxAnisotropy;
            }
        }

        /// <summary>
        /// Cache for SupportedTextureFormats, with the same null-means-unqueried rule and the same
        /// reset in OnUnloadContent as the render target list.
        /// </summary>
        private List<Format> m_supportedTextureFormats = null;

        /// <summary>
        /// Holds supported texture formats.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Format> SupportedTextureFormats
        {
            get
            {
                if (m_supportedTextureFormats == null)
                {
                    m_supportedTextureFormats = new List<Format>();
                    foreach (Format textureFormat in Enum.GetValues(typeof(Format)))
                    {
                        // Usage.None checks plain sampled textures only; unlike
                        // SupportedRtFormats, no multisample check is made.
                        if (Device.Direct3D.CheckDeviceFormat(m_manager.CurrentSettings.AdapterOrdinal, m_manager.CurrentSettings.DeviceType, m_manager.CurrentSettings.BackBufferFormat, Usage.None, ResourceType.Texture, textureFormat))
                        {
                            m_supportedTextureFormats.Add(textureFormat);
                        }
                    }
                }
                return m_supportedTextureFormats.AsReadOnly();
            }
        }

        /// <summary>
        /// Cache for SupportedCubeTextureFormats; it is rebuilt after OnUnloadContent clears it.
        /// </summary>
        private List<Format> m_supportedCubeTextureFormats = null;

        /// <summary>
        /// Holds supported cube texture formats.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Format> SupportedCubeTextureFormats
        {
            get
            {
                if (m_supportedCubeTextureFormats == null)
                {
                    m_supportedCubeTextureFormats = new List<Format>();
                    foreach (Format textureFormat in Enum.GetValues(typeof(Format)))
                    {
                        // Same probe as the texture list but for cube textures, again relative to
                        // the current back buffer format and without any usage flags.
                        if (Device.Direct3D.CheckDeviceFormat(m_manager.CurrentSettings.AdapterOrdinal, m_manager.CurrentSettings.DeviceType, m_manager.CurrentSettings.BackBufferFormat, Usage.None, ResourceType.CubeTexture, textureFormat))
                        {
                            m_supportedCubeTextureFormats.Add(textureFormat);
                        }
                    }
                }
                return m_supportedCubeTextureFormats.AsReadOnly();
            }
        }

        /// <summary>
        /// Cache for SupportedRtCubeTextureFormats; it is cleared alongside the other format
        /// caches.
        /// </summary>
        private List<Format> m_supportedRtCubeTextureFormats = null;

        /// <summary>
        /// Holds supported cube texture formats.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Format> SupportedRtCubeTextureFormats
        {
            get
            {
                if (m_supportedRtCubeTextureFormats == null)
                {
                    m_supportedRtCubeTextureFormats = new List<Format>();
                    foreach (Format rtCubeTextureFormat in Enum.GetValues(typeof(Format)))
                    {
                        // Cube formats are kept only if usable as render targets; there is no
                        // multisample check here, so a listed format is not promised to support
                        // the current multisample type.
                        if (Device.Direct3D.CheckDeviceFormat(m_manager.CurrentSettings.AdapterOrdinal, m_manager.CurrentSettings.DeviceType, m_manager.CurrentSettings.BackBufferFormat, Usage.RenderTarget, ResourceType.CubeTexture, rtCubeTextureFormat))
                        {
                            m_supportedRtCubeTextureFormats.Add(rtCubeTextureFormat);
                        }
                    }
                }
                return m_supportedRtCubeTextureFormats.AsReadOnly();
            }
        }

        /// <summary>
        /// The shadow fields below start at the values that ResetRenderState pushes on load, and
        /// the setters compare against them before touching the device. If other code changes a
        /// device state directly, the matching field goes stale, and setting it back to its cached
        /// value becomes a no-op until ResetRenderState runs.
        /// </summary>
        private bool m_alphaBlendEnable = false;

        /// <summary>
        /// Alpha blending enable.
        /// </summary>
        public bool AlphaBlendEnable
        {
            get
            {
                return m_alphaBlendEnable;
            }
            set
            {
                // Skipping equal values avoids a SetRenderState call on every assignment, which
                // matters when draw code sets states per object.
                if (m_alphaBlendEnable != value)
                {
                    m_alphaBlendEnable = value;
                    Device.SetRenderState(RenderState.AlphaBlendEnable, m_alphaBlendEnable);
                }
            }
        }

        /// <summary>
        /// Together with DestinationBlend's default, this gives standard source-over alpha blending
        /// once AlphaBlendEnable is turned on.
        /// </summary>
        private Blend m_sourceBlend = Blend.SourceAlpha;

        /// <summary>
        /// Alpha blending source blend.
        /// </summary>
        public Blend SourceBlend
        {
            get
            {
                return m_sourceBlend;
            }
            set
            {
                if (m_sourceBlend != value)
                {
                    m_sourceBlend = value;
                    Device.SetRenderState(RenderState.SourceBlend, m_sourceBlend);
                }
            }
        }

        private Blend m_destinationBlend = Blend.InverseSourceAlpha;

        /// <summary>
        /// Alpha blending destination blend.
        /// </summary>
        public Blend DestinationBlend
        {
            get
            {
                return m_destinationBlend;
            }
            set
            {
                if (m_destinationBlend != value)
                {
                    m_destinationBlend = value;
                    Device.SetRenderState(RenderState.DestinationBlend, m_destinationBlend);
                }
            }
        }

        private bool m_alphaTestEnable = false;

        /// <summary>
        /// Alpha testing enable.
        /// </summary>
        public bool AlphaTestEnable
        {
            get
            {
                return m_alphaTestEnable;
            }
            set
            {
                if (m_alphaTestEnable != value)
                {
                    m_alphaTestEnable = value;
                    Device.SetRenderState(RenderState.AlphaTestEnable, m_alphaTestEnable);
                }
            }
        }

        /// <summary>
        /// With the default AlphaRef of 128 and this GreaterEqual compare, enabling alpha testing
        /// keeps pixels whose alpha is 128 or more on the 0 to 255 scale and discards the rest.
        /// </summary>
        private Compare m_alphaFunc = Compare.GreaterEqual;

        /// <summary>
        /// Alpha testing compare function.
        /// </summary>
        public Compare AlphaFunc
        {
            get
            {
                return m_alphaFunc;
            }
            set
            {
                if (m_alphaFunc != value)
                {
                    m_alphaFunc = value;
                    Device.SetRenderState(RenderState.AlphaFunc, m_alphaFunc);
                }
            }
        }

        /// <summary>
        /// The reference is compared against pixel alpha in the 0 to 255 range.
        /// </summary>
        private int m_alphaRef = 128;

        /// <summary>
        /// Alpha testing reference alpha value.
        /// </summary>
        public int AlphaRef
        {
            get
            {
                return m_alphaRef;
            }
            set
            {
                if (m_alphaRef != value)
                {
                    m_alphaRef = value;
                    Device.SetRenderState(RenderState.AlphaRef, m_alphaRef);
                }
            }
        }

        private bool m_stencilEnable = false;

        /// <summary>
        /// Stencil testing enable.
        /// </summary>
        public bool StencilEnable
        {
            get
            {
                return m_stencilEnable;
            }
            set
            {
                if (m_stencilEnable != value)
                {
                    m_stencilEnable = value;
                    Device.SetRenderState(RenderState.StencilEnable, m_stencilEnable);
                }
            }
        }

        private StencilOperation m_stencilFail = StencilOperation.Keep;

        /// <summary>
        /// Stencil test action when test fail.
        /// </summary>
        public StencilOperation StencilFail
        {
            get
            {
                return m_stencilFail;
            }
            set
            {
                if (m_stencilFail != value)
                {
                    m_stencilFail = value;
                    Device.SetRenderState(RenderState.StencilFail, m_stencilFail);
                }
            }
        }

        private StencilOperation m_stencilZFail = StencilOperation.Keep;

        /// <summary>
        /// Stencil test action when test pass, but z-test fails.
        /// </summary>
        public StencilOperation StencilZFail
        {
            get
            {
                return m_stencilZFail;
            }
            set
            {
                if (m_stencilZFail != value)
                {
                    m_stencilZFail = value;
                    Device.SetRenderState(RenderState.StencilZFail, m_stencilZFail);
                }
            }
        }

        private StencilOperation m_stencilPass = StencilOperation.Keep;

        /// <summary>
        /// Stencil test action when test (and z-test) are passed.
        /// </summary>
        public StencilOperation StencilPass
        {
            get
            {
                return m_stencilPass;
            }
            set
            {
                if (m_stencilPass != value)
                {
                    m_stencilPass = value;
                    Device.SetRenderState(RenderState.StencilPass, m_stencilPass);
                }
            }
        }

        /// <summary>
        /// Only RenderState.StencilMask is set from this value; nothing in this class sets a
        /// separate write mask state.
        /// </summary>
        private int m_stencilMask = 268435455; // 0x0FFFFFFF

        /// <summary>
        /// Stencil mask for both read and write.
        /// </summary>
        public int StencilMask
        {
            get
            {
                return m_stencilMask;
            }
            set
            {
                if (m_stencilMask != value)
                {
                    m_stencilMask = value;
                    Device.SetRenderState(RenderState.StencilMask, m_stencilMask);
                }
            }
        }

        /// <summary>
        /// Always makes the stencil test pass regardless of StencilRef, so the fail and z-fail
        /// actions have no effect until this is changed.
        /// </summary>
        private Compare m_stencilFunc = Compare.Always;

        /// <summary>
        /// Stencil test function.
        /// </summary>
        public Compare StencilFunc
        {
            get
            {
                return m_stencilFunc;
            }
            set
            {
                if (m_stencilFunc != value)
                {
                    m_stencilFunc = value;
                    Device.SetRenderState(RenderState.StencilFunc, m_stencilFunc);
                }
            }
        }

        /// <summary>
        /// The reference value that StencilFunc compares against after masking with StencilMask,
        /// and the value written when an operation is Replace.
        /// </summary>
        private int m_stencilRef = 0;

        /// <summary>
        /// Stencil reference value.
        /// </summary>
        public int StencilRef
        {
            get
            {
                return m_stencilRef;
            }
            set
            {
                if (m_stencilRef != value)
                {
                    m_stencilRef = value;
                    Device.SetRenderState(RenderState.StencilRef, m_stencilRef);
                }
            }
        }

        /// <summary>
        /// Depth testing starts enabled with writes on and a LessEqual compare, so a fragment at
        /// exactly the stored depth still passes; this helps when the same geometry is drawn in
        /// several passes.
        /// </summary>
        private bool m_zEnable = true;

        /// <summary>
        /// Depth buffer enable.
        /// </summary>
        public bool ZEnable
        {
            get
            {
                return m_zEnable;
            }
            set
            {
                if (m_zEnable != value)
                {
                    m_zEnable = value;
                    Device.SetRenderState(RenderState.ZEnable, m_zEnable);
                }
            }
        }

        private bool m_zWriteEnable = true;

        /// <summary>
        /// Depth buffer write enable.
        /// </summary>
        public bool ZWriteEnable
        {
            get
            {
                return m_zWriteEnable;
            }
            set
            {
                if (m_zWriteEnable != value)
                {
                    m_zWriteEnable = value;
                    Device.SetRenderState(RenderState.ZWriteEnable, m_zWriteEnable);
                }
            }
        }

        private Compare m_zFunc = Compare.LessEqual;

        /// <summary>
        /// Depth buffer compare function.
        /// </summary>
        public Compare ZFunc
        {
            get
            {
                return m_zFunc;
            }
            set
            {
                if (m_zFunc != value)
                {
                    m_zFunc = value;
                    Device.SetRenderState(RenderState.ZFunc, m_zFunc);
                }
            }
        }

        private ShadeMode m_shadeMode = ShadeMode.Gouraud;

        /// <summary>
        /// Triangle shadind mode.
        /// </summary>
        public ShadeMode ShadeMode
        {
            get
            {
                return m_shadeMode;
            }
            set
            {
                if (m_shadeMode != value)
                {
                    m_shadeMode = value;
                    Device.SetRenderState(RenderState.ShadeMode, m_shadeMode);
                }
            }
        }

        /// <summary>
        /// Flag mask over the four color channels; All writes red, green, blue and alpha.
        /// </summary>
        private ColorWriteEnable m_colorWriteEnable = ColorWriteEnable.All;

        /// <summary>
        /// Color write enable, individual for each color channel.
        /// </summary>
        public ColorWriteEnable ColorWriteEnable
        {
            get
            {
                return m_colorWriteEnable;
            }
            set
            {
                if (m_colorWriteEnable != value)
                {
                    m_colorWriteEnable = value;
                    Device.SetRenderState(RenderState.ColorWriteEnable, m_colorWriteEnable);
                }
            }
        }

        private bool m_lighting = true;

        /// <summary>
        /// Lighting enable.
        /// </summary>
        public bool Lighting
        {
            get
            {
                return m_lighting;
            }
            set
            {
                if (m_lighting != value)
                {
                    m_lighting = value;
                    Device.SetRenderState(RenderState.Lighting, m_lighting);
                }
            }
        }

        /// <summary>
        /// Bit mask in which bit n enables user clip plane n; 0 disables all planes, and for
        /// example 3 enables planes 0 and 1.
        /// </summary>
        private int m_clipPlaneEnable = 0;

        /// <summary>
        /// User defined clip plane enable.
        /// </summary>
        public int ClipPlaneEnable
        {
            get
            {
                return m_clipPlaneEnable;
            }
            set
            {
                if (m_clipPlaneEnable != value)
                {
                    m_clipPlaneEnable = value;
                    Device.SetRenderState(RenderState.ClipPlaneEnable, m_clipPlaneEnable);
                }
            }
        }

        /// <summary>
        /// The initial value culls counterclockwise-wound triangles, so front faces must be wound
        /// clockwise as seen from the camera.
        /// </summary>
        private Cull m_cullMode = Cull.Counterclockwise;

        /// <summary>
        /// Triangle culling mode.
        /// </summary>
        public Cull CullMode
        {
            get
            {
                return m_cullMode;
            }
            set
            {
                if (m_cullMode != value)
                {
                    m_cullMode = value;
                    Device.SetRenderState(RenderState.CullMode, m_cullMode);
                }
            }
        }

        private bool m_pointSpriteEnable = false;

        /// <summary>
        /// Point sprite enable.
        /// </summary>
        public bool PointSpriteEnable
        {
            get
            {
                return m_pointSpriteEnable;
            }
            set
            {
                if (m_pointSpriteEnable != value)
                {
                    m_pointSpriteEnable = value;
                    Device.SetRenderState(RenderState.PointSpriteEnable, m_pointSpriteEnable);
                }
            }
        }

        private bool m_pointScaleEnable = false;

        /// <summary>
        /// Enables point size scale.
        /// </summary>
        public bool PointScaleEnable
        {
            get
            {
                return m_pointScaleEnable;
            }
            set
            {
                if (m_pointScaleEnable != value)
                {
                    m_pointScaleEnable = value;
                    Device.SetRenderState(RenderState.PointScaleEnable, m_pointScaleEnable);
                }
            }
        }

        /// <summary>
        /// Size used when point scaling is off; it is passed to the device as a float render state.
        /// </summary>
        private float m_pointSize = 0.08f;

        /// <summary>
        /// Point size, affects only not scaled points.
        /// </summary>
        public float PointSize
        {
            get
            {
                return m_pointSize;
            }
            set
            {
                if (m_pointSize != value)
                {
                    m_pointSize = value;
                    Device.SetRenderState(RenderState.PointSize, m_pointSize);
                }
            }
        }

        private float m_pointSizeMin = 0.0f;

        /// <summary>
        /// If point size is below this value point is not drawn.
        /// Affects only scaled sprites.
        /// </summary>
        public float PointSizeMin
        {
            get
            {
                return m_pointSizeMin;
            }
            set
            {
                if (m_pointSizeMin != value)
                {
                    m_pointSizeMin = value;
                    Device.SetRenderState(RenderState.PointSizeMin, m_pointSizeMin);
                }
            }
        }

        /// <summary>
        /// With PointScaleEnable on, Direct3D scales point size by the square root of 1 divided by
        /// (A + B times distance + C times distance squared); for example, A = 1 with B = C = 0
        /// leaves the size unscaled at any distance.
        /// </summary>
        private float m_pointScaleA = 0.0f;

        /// <summary>
        /// First coefficent for distance attenuation calculations.
        /// </summary>
        public float PointScaleA
        {
            get
            {
                return m_pointScaleA;
            }
            set
            {
                if (m_pointScaleA != value)
                {
                    m_pointScaleA = value;
                    Device.SetRenderState(RenderState.PointScaleA, m_pointScaleA);
                }
            }
        }

        private float m_pointScaleB = 0.0f;

        /// <summary>
        /// Second coefficent for distance attenuation calculations.
        /// </summary>
        public float PointScaleB
        {
            get
            {
                return m_pointScaleB;
            }
            set
            {
                if (m_pointScaleB != value)
                {
                    m_pointScaleB = value;
                    Device.SetRenderState(RenderState.PointScaleB, m_pointScaleB);
                }
            }
        }

        private float m_pointScaleC = 0.0f;

        /// <summary>
        /// Third coefficent for distance attenuation calculations.
        /// </summary>
        public float PointScaleC
        {
            get
            {
                return m_pointScaleC;
            }
            set
            {
                if (m_pointScaleC != value)
                {
                    m_pointScaleC = value;
                    Device.SetRenderState(RenderState.PointScaleC, m_pointScaleC);
                }
            }
        }

        private bool m_specularEnable = false;

        /// <summary>
        /// Specular calculations enable.
        /// </summary>
        public bool SpecularEnable
        {
            get
            {
                return m_specularEnable;
            }
            set
            {
                if (m_specularEnable != value)
                {
                    m_specularEnable = value;
                    Device.SetRenderState(RenderState.SpecularEnable, m_specularEnable);
                }
            }
        }

        /// <summary>
        /// No initializer, so this starts at the enum's zero value, and ResetRenderState pushes
        /// that value on load.
        /// </summary>
        private ColorSource m_specularMaterialSource;

        /// <summary>
        /// Specular color source.
        /// </summary>
        public ColorSource SpecularMaterialSource
        {
            get
            {
                return m_specularMaterialSource;
            }
            set
            {
                if (m_specularMaterialSource != value)
                {
                    m_specularMaterialSource = value;
                    Device.SetRenderState(RenderState.SpecularMaterialSource, m_specularMaterialSource);
                }
            }
        }

        /// <summary>
        /// Global ambient color as a packed 32-bit ARGB value; 0 is fully transparent black.
        /// </summary>
        private int m_ambient = 0;

        /// <summary>
        /// Global ambient color.
        /// </summary>
        public int Ambient
        {
            get
            {
                return m_ambient;
            }
            set
            {
                if (m_ambient != value)
                {
                    m_ambient = value;
                    Device.SetRenderState(RenderState.Ambient, m_ambient);
                }
            }
        }

        /// <summary>
        /// When true, the fixed-function pipeline can take material colors from vertex colors,
        /// according to the *MaterialSource states such as SpecularMaterialSource.
        /// </summary>
        private bool m_colorVertex = true;
        /// <summary>
        /// Vertex colors source.
        /// </summary>
        public bool ColorVertex
        {
            get
            {
                return m_colorVertex;
            }
            set
            {
                if (m_colorVertex != value)
                {
                    m_colorVertex = value;
                    Device.SetRenderState(RenderState.ColorVertex, m_colorVertex);
                }
            }
        }

        /// <summary>
        /// Has an effect only when the current render target is multisampled; it starts on, so
        /// multisampled targets are antialiased by default.
        /// </summary>
        private bool m_multisampleAntialias = true;

        /// <summary>
        /// Controls multisample antialiasing.
        /// </summary>
        public bool MultisampleAntialias
        {
            get
            {
                return m_multisampleAntialias;
            }
            set
            {
                if (m_multisampleAntialias != value)
                {
                    m_multisampleAntialias = value;
                    Device.SetRenderState(RenderState.MultisampleAntialias, value);
                }
            }
        }

        /// <summary>
        /// Passed as a float render state; it shifts stored depth values, which is typically used
        /// to avoid z-fighting between coplanar surfaces.
        /// </summary>
        private float m_depthBias = 0.0f;
        /// <summary>
        /// Applies depth bias to z-buffer.
        /// </summary>
        public float DepthBias
        {
            get
            {
                return m_depthBias;
            }
            set
            {
                if (m_depthBias != value)
                {
                    m_depthBias = value;
                    Device.SetRenderState(RenderState.DepthBias, m_depthBias);
                }
            }
        }

        /// <summary>
        /// Added to DepthBias scaled by the polygon's depth slope, so steeply angled faces receive
        /// more bias than faces seen head-on.
        /// </summary>
        private float m_slopeScaleDepthBias = 0.0f;

        /// <summary>
        /// Gets or sets slope scale depth bias.
        /// </summary>
        public float SlopeScaleDepthBias
        {
            get
            {
                return m_slopeScaleDepthBias;
            }
            set
            {
                if (m_slopeScaleDepthBias != value)
                {
                    m_slopeScaleDepthBias = value;
                    Device.SetRenderState(RenderState.SlopeScaleDepthBias, m_slopeScaleDepthBias);
                }
            }
        }

        private FillMode m_fillMode = FillMode.Solid;
        /// <summary>
        /// Fill mode (solid, wireframe, point).
        /// </summary>
        public FillMode FillMode
        {
            get
            {
                return m_fillMode;
            }
            set
            {
                if (m_fillMode != value)
                {
                    m_fillMode = value;
                    Device.SetRenderState(RenderState.FillMode, m_fillMode);
                }
            }
        }

        /// <summary>
        /// Initializes <see cref="Direct3D9Manager"/> with the specified <paramref name="graphicsDeviceManager">parent manager</paramref>.
        /// </summary>
        /// <param name="graphicsDeviceManager"><see cref="GraphicsDeviceManager">Parent</see> of this component.</param>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            // Must run before any member that reads m_manager; the shared depth-stencil size is
            // seeded from the current back buffer, so for a 1280x720 back buffer the first ZBuffer
            // is 1280x720 until CreateSwapChain records something larger.
            this.m_manager = graphicsDeviceManager;
            m_widestScreenDimensions = new System.Drawing.Size(m_manager.CurrentSettings.BackBufferWidth, m_manager.CurrentSettings.BackBufferHeight);
        }
        #region IResource members

        #region Publics

        /// <summary>
        /// Called after the <see cref="SlimDX.Direct3D9.Device">Device</see> has been created.
        /// </summary>
        /// <remarks>Resources that do not depend on the <see cref="SlimDX.Direct3D9.Device">Device</see> being
        /// created can be created in the constructor for the <see cref="Direct3D9Manager"/>, unless they depend on
        /// Direct3D caps, which can only be checked after the <see cref="SlimDX.Direct3D9.Device">
        /// Device</see> has been created.</remarks>
        public void OnLoadContent()
        {
            // Pushes every shadowed value to the device so that its actual state matches the
            // fields that the setters compare against.
            this.ResetRenderState();
        }

        /// <summary>
        /// Called before the <see cref="SlimDX.Direct3D9.Device">Device</see> is reset.
        /// </summary>
        /// <remarks>You will want to free all your resources except those that allow you to get your device
        /// back to its original state (states and unmanaged).</remarks>
        public void OnUnloadContent()
        {
            // The depth-stencil surface is created in the default pool, and such resources must be
            // released before a Direct3D9 device reset; setting the field to null makes ZBuffer
            // rebuild it afterwards.
            if (this.m_depthStencilBuffer != null)
            {
                m_depthStencilBuffer.Dispose();
                this.m_depthStencilBuffer = null;
            }
            // The format caches are cleared because they depend on CurrentSettings, which may
            // differ after the reset.
            this.m_supportedRtFormats = null;
            this.m_supportedTextureFormats = null;
            this.m_supportedCubeTextureFormats = null;
            this.m_supportedRtCubeTextureFormats = null;
        }

        /// <summary>
        /// Resets <see cref="SlimDX.Direct3D9.Device"/>'s RenderState
        /// </summary>
        public void ResetRenderState()
        {
            // Each state is set unconditionally, bypassing the change check in the setters; the
            // list covers every shadowed property, so a new shadowed state must be added here too,
            // or it will not match the device after load.
            this.Device.SetRenderState(RenderState.AlphaBlendEnable, this.AlphaBlendEnable);
            this.Device.SetRenderState(RenderState.SourceBlend, this.SourceBlend);
            this.Device.SetRenderState(RenderState.DestinationBlend, this.DestinationBlend);
            this.Device.SetRenderState(RenderState.AlphaTestEnable, this.AlphaTestEnable);
            this.Device.SetRenderState(RenderState.AlphaFunc, this.AlphaFunc);
            this.Device.SetRenderState(RenderState.Lighting, this.Lighting);
            this.Device.SetRenderState(RenderState.ColorWriteEnable, this.ColorWriteEnable);
            this.Device.SetRenderState(RenderState.AlphaRef, this.AlphaRef);
            this.Device.SetRenderState(RenderState.ClipPlaneEnable, this.ClipPlaneEnable);
            this.Device.SetRenderState(RenderState.CullMode, this.CullMode);
            this.Device.SetRenderState(RenderState.StencilEnable, this.StencilEnable);
            this.Device.SetRenderState(RenderState.StencilFail, this.StencilFail);
            this.Device.SetRenderState(RenderState.StencilZFail, this.StencilZFail);
            this.Device.SetRenderState(RenderState.StencilPass, this.StencilPass);
            this.Device.SetRenderState(RenderState.StencilMask, this.StencilMask);
            this.Device.SetRenderState(RenderState.StencilFunc, this.StencilFunc);
            this.Device.SetRenderState(RenderState.StencilRef, this.StencilRef);
            this.Device.SetRenderState(RenderState.ZEnable, this.ZEnable);
            this.Device.SetRenderState(RenderState.ZWriteEnable, this.ZWriteEnable);
            this.Device.SetRenderState(RenderState.ZFunc, this.ZFunc);
            this.Device.SetRenderState(RenderState.ShadeMode, this.ShadeMode);
            this.Device.SetRenderState(RenderState.PointSpriteEnable, this.PointSpriteEnable);
            this.Device.SetRenderState(RenderState.PointScaleEnable, this.PointScaleEnable);
            this.Device.SetRenderState(RenderState.PointSize, this.PointSize);
            this.Device.SetRenderState(RenderState.PointSizeMin, this.PointSizeMin);
            this.Device.SetRenderState(RenderState.PointScaleA, this.PointScaleA);
            this.Device.SetRenderState(RenderState.PointScaleB, this.PointScaleB);
            this.Device.SetRenderState(RenderState.PointScaleC, this.PointScaleC);
            this.Device.SetRenderState(RenderState.SpecularEnable, this.SpecularEnable);
            this.Device.SetRenderState(RenderState.SpecularMaterialSource, this.SpecularMaterialSource);
            this.Device.SetRenderState(RenderState.Ambient, this.Ambient);
            this.Device.SetRenderState(RenderState.ColorVertex, this.ColorVertex);
            this.Device.SetRenderState(RenderState.DepthBias, this.DepthBias);
            this.Device.SetRenderState(RenderState.SlopeScaleDepthBias, this.SlopeScaleDepthBias);
            this.Device.SetRenderState(RenderState.MultisampleAntialias, this.MultisampleAntialias);
            this.Device.SetRenderState(RenderState.FillMode, this.FillMode);
        }

        #endregion
        #endregion

        /// <summary>
        /// Creates vertex declaration based on vertex structure fields and properties marked with the <see cref="VertexElementAttribute"/>.
        /// </summary>
        /// <param name="vertexType">
        /// The class or structure for which to create a corresponding vertex declaration.
        /// </param>
        /// <returns>
        /// A vertex declaration containing vertex elements corresponding to vertex fields.
        /// </returns>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand)]
        public VertexDeclaration CreateVertexDeclaration(Type vertexType)
        { 
            // GetVertexElements does all the reflection work; this only binds the resulting
            // element array to the current Device, which must already be assigned.
            var vertexElements = GetVertexElements(vertexType);
            return new VertexDeclaration(this.Device, vertexElements);
        }

        /// <summary>
        /// Creates vertex element collection for the specified managed vertex structure.
        /// </summary>
        /// <param name="vertexType">
        /// The class or structure from which to take vertex elements.
        /// </param>
        /// <returns>
        /// A <see cref="SlimDX.Direct3D9.VertexElement"/> collection corresponding to the vertex fields.
        /// </returns>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand)]
        public static VertexElement[] GetVertexElements(Type vertexType)
        {
            // Only structs are accepted, because element offsets come from Marshal.OffsetOf on the
            // type's layout.
            if (!vertexType.IsValueType)
            {
                throw new InvalidOperationException("Vertex types must be value types.");
            }

            List<VertexElementAttribute> vertexElements = new List<VertexElementAttribute>();
            // Public and non-public instance fields are scanned in the order reflection returns
            // them, and that order also sets the usage indices assigned below.
            foreach (var fieldInfo in vertexType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attributes = (VertexElementAttribute[])fieldInfo.GetCustomAttributes(typeof(VertexElementAttribute), false);
                if (attributes.Length == 0)
                {
                    // Auto-property backing fields are named in the form <Name>k__BackingField, so
                    // the text between the first '<' and the first '>' gives the property name;
                    // for example, <Color>k__BackingField yields Color.
                    int openIndex = fieldInfo.Name.IndexOf('<');
                    int closeIndex = fieldInfo.Name.IndexOf('>');
                    if (openIndex >= 0 && closeIndex > 0)
                    {
                        // This is an automatic property backing field, we should check the property for the attribute.
                        string propertyName = fieldInfo.Name.Substring(openIndex + 1, closeIndex - openIndex - 1);
                        var propInfo = vertexType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        // The property's type must match the field's type, so a same-named
                        // property that is not the backing field's property is ignored.
                        if (propInfo != null && propInfo.PropertyType == fieldInfo.FieldType)
                        {
                            attributes = (VertexElementAttribute[])propInfo.GetCustomAttributes(typeof(VertexElementAttribute), false);
                        }
                    }
                }
                // A field is used only if exactly one attribute was found on it or on its
                // property; fields with none are skipped.
                if (attributes.Length == 1)
                {
                    var attribute = attributes[0];
                    // The offset comes from the marshaled layout and is written onto the attribute
                    // instance before it is collected.
                    attribute.Offset = Marshal.OffsetOf(vertexType, fieldInfo.Name).ToInt32();
                    vertexElements.Add(attribute);
                }
            }

            // An empty declaration would hold only the end marker, so a type with no marked
            // members is rejected here.
            if (vertexElements.Count < 1)
            {
                throw new InvalidOperationException("The vertex type must have at least one field or property marked with the VertexElement attribute.");
            }

            List<SlimDX.Direct3D9.VertexElement> list = new List<SlimDX.Direct3D9.VertexElement>();
            // Counts elements per usage so that repeated usages get increasing usage indices; for
            // example, Position, TextureCoordinate, TextureCoordinate become Position 0,
            // TextureCoordinate 0 and TextureCoordinate 1.
            Dictionary<DeclarationUsage, int> indices = new Dictionary<DeclarationUsage, int>();
            foreach (var element in vertexElements)
            {
                if (!indices.ContainsKey(element.Usage))
                {
                    indices.Add(element.Usage, 0);
                }
                int index = indices[element.Usage];
                indices[element.Usage]++;
                // Stream and offset are narrowed to short and the usage index to byte, matching
                // the field sizes of the Direct3D9 vertex element.
                list.Add(new SlimDX.Direct3D9.VertexElement((short)element.Stream, (short)element.Offset, element.Type, element.Method, element.Usage, (byte)index));
            }
       
            // A Direct3D9 vertex declaration must end with this terminator element, which is why
            // it is appended after all real elements.
            list.Add(SlimDX.Direct3D9.VertexElement.VertexDeclarationEnd);
            return list.ToArray();
        }

        /// <summary>
        /// Creates a managed texture that might be needed for rendering to a surface.
        /// </summary>
        public Texture CreateRenderTargetTexture(int width, int height, Format format)
        {
            // An unsupported format silently falls back to the first supported render target
            // format. If the list is empty, the indexer throws an ArgumentOutOfRangeException. The
            // texture has one mip level and lives in the default pool, so it must be released
            // before a device reset.
            return new Texture(this.Device, width, height, 1, Usage.RenderTarget, SupportedRtFormats.Contains(format) ? format : SupportedRtFormats[0], Pool.Default);
        }

        /// <summary>
        /// Creates a managed render target texture that must be resolved before usage.
        /// </summary>
        public Surface CreateRenderTarget(int width, int height, Format format, bool useMultiSampling)
        {
            MultisampleType multiSampleType;
            int multiSampleQuality;

            // Multisampling copies the device's current type and quality, so the surface can be
            // paired with a matching depth buffer from CreateDepthBuffer; otherwise the surface is
            // single-sampled with quality 0.
            if (useMultiSampling)
            {
                multiSampleType = m_manager.CurrentSettings.MultisampleType;
                multiSampleQuality = m_manager.CurrentSettings.MultisampleQuality;
            }
            else
            {
                multiSampleType = MultisampleType.None;
                multiSampleQuality = 0;
            }

            // Uses the same format fallback as CreateRenderTargetTexture; the final false creates
            // the surface as non-lockable, so it cannot be mapped for CPU access.
            return Surface.CreateRenderTarget(Device, width, height, SupportedRtFormats.Contains(format) ? format : SupportedRtFormats[0], multiSampleType, multiSampleQuality, false);
        }

        /// <summary>
        /// Resolves back buffer for key types of multisampling.
        /// </summary>
        /// <param name="target">
        /// The resolve target texture.
        /// </param>
        public void ResolveBackBuffer(Texture target)
        {
            // Resolves the first back buffer of swap chain 0.
            this.ResolveBackBuffer(target, 0);
        }

        /// <summary>
        /// Resolves back buffer for key types of multisampling.
        /// </summary>
        /// <param name="target">
        /// The resolve target texture.
        /// </param>
        /// <param name="backBufferIndex">
        /// The index of the back buffer to resolve.
        /// </param>
        public void ResolveBackBuffer(Texture target, int backBufferIndex)
        {
            // Exceptions on error are switched off globally for the duration of this method so
            // that failures can be detected through Result values and the fallback chain can
            // proceed; the previous setting is restored in the finally block, even when an
            // exception is thrown.
            bool originalConfigurationFlag = Configuration.ThrowOnError;
            Configuration.ThrowOnError = false;

            Surface targetSurface = null;
            Surface backBuffer = null;

            try
            {
                // Reads from the implicit swap chain 0; backBufferIndex selects a buffer within
                // that chain.
                backBuffer = this.Device.GetBackBuffer(0, backBufferIndex);
                // With exceptions disabled, a failed call may return null or leave a failing
                // Result.Last, so both are checked.
                if (backBuffer == null || Result.Last.IsFailure)
                {
                    throw new InvalidOperationException("Could not obtain back buffer surface.");
                }

                targetSurface = target.GetSurfaceLevel(0);

                if (targetSurface == null || Result.Last.IsFailure)
                {
                    throw new InvalidOperationException("Could not obtain resolve target surface.");
                }

                // Tries three copies in turn: a linear-filtered stretch, then an unfiltered
                // stretch, then a Surface.FromSurface load with the default filter and color key
                // 0. It throws only if all three fail.
                if (this.Device.StretchRectangle(backBuffer, targetSurface, TextureFilter.Linear).IsFailure)
                {
                    if (this.Device.StretchRectangle(backBuffer, targetSurface, TextureFilter.None).IsFailure)
                    {
                        if (Surface.FromSurface(targetSurface, backBuffer, Filter.Default, 0).IsFailure)
                        {
                            throw new InvalidOperationException("Could not copy surfaces.");
                        }
                    }
                }
            }
            finally
            {
                // The back buffer and target surface level references are released here.
                if (targetSurface != null)
                {
                    // Both GetSurfaceLevel and GetBackBuffer return surface references that this
                    // method owns, so they are disposed whether the copy succeeded or failed.
                    targetSurface.Dispose();
                }

                if (backBuffer != null)
                {
                    backBuffer.Dispose();
                }

                Configuration.ThrowOnError = originalConfigurationFlag;
            }
        }

        /// <summary>
        /// Creates managed depth stencil buffer.
        /// </summary>
        public Surface CreateDepthBuffer(int width, int height, bool useMultiSampling)
        {
            MultisampleType multiSampleType;
            int multiSampleQuality;

            if (useMultiSampling)
            {
                multiSampleType = m_manager.CurrentSettings.MultisampleType;
                multiSampleQuality = m_manager.CurrentSettings.MultisampleQuality;
            }
            else
            {
                multiSampleType = MultisampleType.None;
                multiSampleQuality = 0;
            }

            // Uses the device's depth-stencil format from CurrentSettings; the final false turns
            // off discarding of depth contents.
            return Surface.CreateDepthStencil(this.Device, width, height, m_manager.CurrentSettings.DepthStencilFormat, multiSampleType, multiSampleQuality, false);
        }

        /// <summary>
        /// Creates managed surface that might be needed for CPU reading.
        /// </summary>
        public Surface CreateOffscreenPlain(int width, int height)
        {
            // Uses the back buffer format in the default pool, so contents read back through
            // GetRenderTargetData match the render target format.
            return Surface.CreateOffscreenPlain(this.Device, width, height, m_manager.CurrentSettings.BackBufferFormat, Pool.Default);
        }

        /// <summary>
        /// Creates managed rendertarget to surface
        /// </summary>
        public RenderToSurface CreateRenderToSurface(int width, int height, Format depthStancilFormat)
        {
            // The color format is always the current back buffer format; only the depth-stencil
            // format is chosen by the caller.
            return new RenderToSurface(this.Device, width, height, m_manager.CurrentSettings.BackBufferFormat, depthStancilFormat);
        }

        /// <summary>
        /// Creates shadow map of the specified size.
        /// </summary>
        public Texture CreateShadowMap(int size)
        {
            // Square, single-level render target with a single 32-bit float channel for storing
            // depth; it is default pool, so it must be released before a device reset.
            return new Texture(this.Device, size, size, 1, Usage.RenderTarget, Format.R32F, Pool.Default);
        }

        /// <summary>
        /// Largest back buffer width and height seen so far, tracked per axis; Initialize seeds it
        /// and CreateSwapChain only ever grows it, so the shared depth buffer fits every swap
        /// chain.
        /// </summary>
        private Size m_widestScreenDimensions = System.Drawing.Size.Empty;

        /// <summary>
        /// Recreates the depth stencil buffer to match the widest screen dimensions.
        /// </summary>
        private void RecreateDepthStencil()
        {
            // Multisampling is requested so the shared depth buffer matches the device's
            // multisample settings, which multisampled targets sharing it require.
            this.m_depthStencilBuffer = this.CreateDepthBuffer(this.m_widestScreenDimensions.Width, this.m_widestScreenDimensions.Height, true);
        }

        /// <summary>
        /// Resets <see cref="SlimDX.Direct3D9.Device"/>'s shaders.
        /// </summary>
        public void ResetShaders()
        {
            // Clearing both shaders returns drawing to the fixed-function pipeline, which the
            // shadowed render states configure.
            this.Device.PixelShader = null;
            this.Device.VertexShader = null;
        }

        public void Dispose()
        {
            // Only the shared depth-stencil surface is released; the format caches and the device
            // itself are left untouched.
            if (this.m_depthStencilBuffer != null)
            {
                m_depthStencilBuffer.Dispose();
                this.m_depthStencilBuffer = null;
            }
        }

        public static bool IsOutOfVideoMemory(Direct3D9Exception e)
        {
            // Compares numeric result codes, so both the Direct3D9 out-of-video-memory code and
            // the general out-of-memory code count as a memory failure.
            return e.ResultCode.Code == SlimDX.Direct3D9.ResultCode.OutOfVideoMemory.Code || e.ResultCode.Code == SlimDX.ResultCode.OutOfMemory.Code;
        }

        /// <summary>
        /// Copies the chosen render target into a new default-pool texture of the same size and
        /// format; the caller owns the returned texture and must dispose it.
        /// </summary>
        public Texture GrabScreenshot(int rtIndex)
        {
            var surface = this.Device.GetRenderTarget(rtIndex);
            var surfaceDesc = surface.Description;
            var screenshot = new Texture(this.Device, surfaceDesc.Width, surfaceDesc.Height, 1, Usage.RenderTarget, surfaceDesc.Format, Pool.Default);
            var screenshotLevel = screenshot.GetSurfaceLevel(0);
            // An unfiltered stretch is a straight copy because both surfaces have identical
            // dimensions.
            this.Device.StretchRectangle(surface, screenshotLevel, TextureFilter.None);
            // GetSurfaceLevel and GetRenderTarget both return references this method owns, so both
            // are released before returning.
            screenshotLevel.Dispose();
            surface.Dispose();
            return screenshot;
        }
        
        public void GrabScreenshot(int rtIndex, Texture screenshot)
        {
            var surface = this.Device.GetRenderTarget(rtIndex);
            var screenshotLevel = screenshot.GetSurfaceLevel(0);
            // Default-pool textures are filled on the GPU with StretchRectangle; any other pool
            // uses GetRenderTargetData, which needs a system-memory destination of the same size
            // and format and a source that is not multisampled.
            if (screenshot.IsDefaultPool)
            {
                this.Device.StretchRectangle(surface, screenshotLevel, TextureFilter.None);
            }
            else
            {
                this.Device.GetRenderTargetData(surface, screenshotLevel);
            }
            screenshotLevel.Dispose();
            surface.Dispose();
        }

        /// <summary>
        /// Copies a render target into a new system-memory texture, which the caller owns, for CPU
        /// reading; the render target's format is returned through format.
        /// </summary>
        public Texture GrabScreenshot(int renderTargetIndex, int width, int height, out Format format)
        {
            var surface = this.Device.GetRenderTarget(renderTargetIndex);
            var outputSurface = surface;
            var desc = surface.Description;
            bool isMultisample = desc.MultisampleType != MultisampleType.None;
            // GetRenderTargetData cannot read a multisampled surface, so it is first resolved by
            // StretchRectangle into a single-sampled width by height render target. Otherwise the
            // original surface is read directly, and width and height must then equal its size.
            if (isMultisample)
            {
                outputSurface = Surface.CreateRenderTarget(this.Device, width, height, desc.Format, MultisampleType.None, 0, false);
                this.Device.StretchRectangle(surface, outputSurface, TextureFilter.None);
            }

            // The texture is in system memory because that is where GetRenderTargetData writes; it
            // takes the source's format so that no conversion is needed.
            var screenshot = new Texture(this.Device, width, height, 1, Usage.Dynamic, desc.Format, Pool.SystemMemory);
            var screenshotSurface = screenshot.GetSurfaceLevel(0);
            this.Device.GetRenderTargetData(outputSurface, screenshotSurface);
            screenshotSurface.Dispose();
            // Only the intermediate resolve surface is disposed here; when no multisampling is
            // involved, outputSurface is the same object as surface, which is released on the next
            // step.
            if (isMultisample)
            {
                outputSurface.Dispose();
            }
            surface.Dispose();
            format = desc.Format;
            return screenshot;
        }

        public SwapChain CreateSwapChain(int width, int height, IntPtr handle, bool isMain, bool supportTransparency)
        {
            // Cloning keeps changes to size, window handle and format from altering the manager's
            // own present parameters.
            var presentParams = m_manager.CurrentSettings.Direct3D9.PresentParameters.Clone();
            presentParams.BackBufferWidth = width;
            presentParams.BackBufferHeight = height;
            presentParams.DeviceWindowHandle = handle;
            if (supportTransparency)
            {
                // Transparency needs an alpha channel, so A8R8G8B8 is preferred when it is a
                // supported render target format; otherwise the first supported one is used, and
                // an empty list throws.
                presentParams.BackBufferFormat = this.SupportedRtFormats.Contains(Format.A8R8G8B8) ? Format.A8R8G8B8 : this.SupportedRtFormats[0];
            }
            // resize depth stencil buffer if needed.
            bool dimsUpdated = false;
            // Each axis grows on its own; for example, a widest size of 1280x720 plus a new
            // 1024x900 chain gives 1280x900, which marks the dimensions as updated.
            if (m_widestScreenDimensions.Width < width)
            {
                m_widestScreenDimensions.Width = width;
                dimsUpdated = true;
            }
            if (m_widestScreenDimensions.Height < height)
            {
                m_widestScreenDimensions.Height = height;
                dimsUpdated = true;
            }
            // Releasing the old, smaller surface makes the next ZBuffer access rebuild it at the
            // new widest size.
            if (dimsUpdated && m_depthStencilBuffer != null)
            {
                m_depthStencilBuffer.Dispose();
                m_depthStencilBuffer = null;
            }
            // A non-main chain gets a new additional swap chain built from the prepared
            // parameters; the main chain returns the device's implicit chain 0, and on that path
            // the prepared parameters go unused, leaving only the size tracking above in effect.
            return !isMain ? new SwapChain(m_manager.Direct3D9.Device, presentParams) : m_manager.Direct3D9.Device.GetSwapChain(0);
        }

        public void EvictManagedResources()
        {
            // Evicts managed-pool resources from video memory; Direct3D reloads them on demand the
            // next time they are used.
            this.Device.EvictManagedResources();
        }
    }
}
