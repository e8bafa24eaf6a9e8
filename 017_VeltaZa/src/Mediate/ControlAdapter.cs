/*
 * Binds one native window handle to its own scene graph, effects generation and scene debugger,
 * and renders them through a per-window swap chain on the shared engine device. Initialize,
 * OnLoadContent and OnUnloadContent are forwarded to the generation, scene graph and debugger, and
 * the last of these steps is recorded so that a generation rebuilt by ChangeGeneration can be
 * brought to the same stage. The swap chain and its back buffer are created on first access and
 * dropped when the size changes or content unloads. OnRender draws either one view or two stereo
 * views stitched into the back buffer, then presents. FillBitmap reuses the same path to capture a
 * frame into a GDI bitmap.
 */
using System;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SlimDX;
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Core;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Debugging;
using VeltaZa.Scene.UpdateManagment;
using VeltaZa.Tools;

namespace VeltaZa.Mediate
{
    public class ControlAdapter : IEffectsGenerationBridge, IChangeProcessor, IComponent, IResource, IDisposable
    {
        #region Fields

        private static int s_idCounter;

        /// <summary>
        /// Starts true so the first SwapChain or BackBuffer access builds the chain;
        /// ReleaseSwapChain sets it again.
        /// </summary>
        private bool m_needCreateSwapChain = true;

        private Float2 m_controlSize;

        /// <summary>
        /// True only while FillBitmap runs. It lets OnRender draw even when EnableRender is off and
        /// stops it from presenting, so the back buffer still holds the frame to be read back.
        /// </summary>
        private bool m_isFillingBitmap;

        /// <summary>
        /// Last lifecycle stage reached, which ChangeGeneration reads to bring a new generation to
        /// the same stage; Release means a new generation is left untouched.
        /// </summary>
        private ResourceMethod m_lastResourceMethod = ResourceMethod.Release;

        private GraphicsDeviceManager m_manager;

        private SwapChain m_swapChain;

        /// <summary>
        /// Normally the swap chain's back buffer, but OnRender puts a temporary side target here
        /// during each stereo pass and restores the original afterwards.
        /// </summary>
        private Surface m_backBuffer;

        private RenderingMode m_renderingMode;

        #endregion

        #region Events

        public event EventHandler FrameStart;

        public event EventHandler FrameEnd;

        #endregion

        #region Properties

        /// <summary>
        /// Each instance takes the next value of the shared static counter, so IDs run 0, 1, 2 in
        /// creation order.
        /// </summary>
        private readonly int m_id = s_idCounter++;

        public int ID
        {
            get { return m_id; }
        }

        public SceneGraph SceneGraph { get; private set; }

        /// <summary>
        /// Render draws one frame and then flips to Skip at the end of OnRender; Dynamic keeps
        /// drawing; Skip makes OnUpdate and OnRender return at once.
        /// </summary>
        public RenderLoopState State { get; set; }

        public bool ManualPaint { get; set; }

        public float StereoDepthAmount { get; set; }

        public StereoMode StereoMode { get; set; }

        public SceneDebugger SceneDebugger { get; private set; }

        public bool Stereoscopic { get; set; }

        public bool EnableRender { get; set; }

        public bool IsRendering { get; private set; }

        public bool IsMain
        {
            // Compares window handles, so it is true only for the adapter whose window is the
            // device's own control; PerformRendering draws the scene debugger only in that case.
            get { return m_manager.CurrentSettings.DeviceControl == ControlHandle; }
        }

        public IntPtr ControlHandle { get; private set; }

        public Float2 ControlSize
        {
            get { return m_controlSize; }
            set
            {
                // An unchanged size returns early and keeps the existing swap chain.
                if (m_controlSize == value)
                    return;

                m_controlSize = value;
                // The chain is only freed here; the SwapChain and BackBuffer getters rebuild it at
                // the new size on their next access.
                ReleaseSwapChain();
            }
        }

        public SwapChain SwapChain
        {
            get
            {
                if (m_needCreateSwapChain)
                    CreateSwapChain();
                return m_swapChain;
            }
        }

        internal Surface BackBuffer
        {
            get
            {
                if (m_needCreateSwapChain)
                    CreateSwapChain(); // If there is need for swapchain, there need for backbuffer too.
                return m_backBuffer;
            }
        }

        public EffectsGeneration Generation { get; private set; }

        public RenderingMode RenderingMode
        {
            get { return m_renderingMode; }
            set
            {
                // Setting the same mode keeps the current generation. A new mode rebuilds it
                // through ChangeGeneration, which reads the device for Advanced, so Initialize
                // must have run first.
                if (m_renderingMode == value)
                    return;

                m_renderingMode = value;
                ChangeGeneration();
            }
        }

        #endregion

        #region Methods

        public ControlAdapter(IntPtr controlHandle)
        {
            ControlHandle = controlHandle;
            // The scene graph takes the engine singleton's texture manager, so constructing an
            // adapter touches PritezaEngine.Instance.
            SceneGraph = new SceneGraph(PritezaEngine.Instance.TextureManager, this);
            Generation = new StandardGeneration(SceneGraph);

            // Default stereo camera shift; OnRender moves the camera by this amount for each eye.
            StereoDepthAmount = 18;

            EnableRender = true;

            SceneDebugger = new SceneDebugger(this);
        }

        private void OnControl_Paint(object sender, EventArgs e)
        {
            // A paint only triggers a draw when the loop is not already drawing every frame and
            // the caller has not taken over painting.
            if (State != RenderLoopState.Dynamic && !ManualPaint)
                PritezaEngine.Instance.DrawScene(this);
        }

        public void OnUpdate(EngineTime engineTime)
        {
            if (State == RenderLoopState.Skip)
                return;

            Generation.OnUpdate();

            // Keeps the scene graph's dimensions in step with the control before it updates.
            SceneGraph.Dimensions = ControlSize;
            SceneGraph.OnUpdate(engineTime);
        }

        public void OnRender()
        {
            if (State == RenderLoopState.Skip)
                return;

            // A bitmap capture still draws when rendering is switched off.
            if (!EnableRender && !m_isFillingBitmap)
                return;

            // A zero or negative size has nothing to draw, and no frame events are raised.
            if (ControlSize.X <= 0 || ControlSize.Y <= 0)
                return;

            if (FrameStart != null)
                FrameStart(this, EventArgs.Empty);

            // Set only after rendering finishes without an exception, so a failed frame is not
            // presented.
            bool isSwapChainReadyForPresent = false;

            try
            {
                IsRendering = true;

                if (!Stereoscopic)
                    PerformRendering();
                else
                {
                    // Reads the real back buffer first, creating the chain if needed, so the
                    // finally block can restore it after the side targets replace m_backBuffer.
                    Surface backBuffer = BackBuffer;

                    try
                    {
                        Device device = m_manager.Direct3D9.Device;

                        Rectangle currentSideSize;
                        float aspectRatio;
                        GetStereoscopicSideSizeAndAspectRatio(0, StereoMode, ControlSize, out currentSideSize, out aspectRatio);

                        Surface sideBackBuffer = null;
                        try
                        {
                            // Each eye renders into its own temporary target sized to its half;
                            // PerformRendering picks it up through m_backBuffer.
                            sideBackBuffer = m_manager.Direct3D9.CreateRenderTarget(currentSideSize.Width, currentSideSize.Height,
                                                                                    m_manager.CurrentSettings.
                                                                                        BackBufferFormat, true);
                            m_backBuffer = sideBackBuffer;

                            // The camera shifts by minus StereoDepthAmount for the first side,
                            // plus twice that for the second, and minus once more at the end, so
                            // it returns to where it started. With the default 18 the shifts are
                            // -18, +36, -18.
                            SceneGraph.Camera.Left(-StereoDepthAmount);
                            SceneGraph.Camera.AspectRatio = aspectRatio;

                            PerformRendering();

                            // Copies the device's current render target into this side's rectangle
                            // of the real back buffer. The source rectangle starts at the origin
                            // because the side target holds only this side.
                            using (var sideTarget = device.GetRenderTarget(0))
                                device.StretchRectangle(sideTarget, new Rectangle(0, 0, currentSideSize.Width,
                                                                                  currentSideSize.Height), backBuffer,
                                                        currentSideSize, TextureFilter.None);
                        }
                        catch (Direct3D9Exception ex)
                        {
                            // Running out of video memory skips this side instead of failing the
                            // frame; other Direct3D errors propagate.
                            if (!Direct3D9Manager.IsOutOfVideoMemory(ex))
                                throw;
                        }
                        finally
                        {
                            // The side target is disposed whether or not rendering succeeded.
                            if (sideBackBuffer != null)
                                sideBackBuffer.Dispose();
                        }

                        GetStereoscopicSideSizeAndAspectRatio(1, StereoMode, ControlSize, out currentSideSize, out aspectRatio);
                        try
                        {
                            sideBackBuffer = m_manager.Direct3D9.CreateRenderTarget(currentSideSize.Width, currentSideSize.Height,
                                                                                    m_manager.CurrentSettings.
                                                                                        BackBufferFormat, true);
                            m_backBuffer = sideBackBuffer;

                            SceneGraph.Camera.Left(2 * StereoDepthAmount);
                            SceneGraph.Camera.AspectRatio = aspectRatio;

                            PerformRendering();

                            using (var sideTarget = device.GetRenderTarget(0))
                                device.StretchRectangle(sideTarget, new Rectangle(0, 0, currentSideSize.Width,
                                                                                  currentSideSize.Height), backBuffer,
                                                        currentSideSize, TextureFilter.None);
                        }
                        catch (Direct3D9Exception ex)
                        {
                            if (!Direct3D9Manager.IsOutOfVideoMemory(ex))
                                throw;
                        }
                        finally
                        {
                            if (sideBackBuffer != null)
                                sideBackBuffer.Dispose();
                        }

                        SceneGraph.Camera.Left(-StereoDepthAmount);
                    }
                    finally
                    {
                        // Restored even if a side throws, so m_backBuffer is not left pointing at
                        // a disposed side target.
                        m_backBuffer = backBuffer;
                    }
                }

                isSwapChainReadyForPresent = true;
            }
            finally
            {
                // Presenting is skipped for bitmap captures, for frames that threw, and when
                // CheckDevice reports false.
                if (isSwapChainReadyForPresent && m_manager.CheckDevice() && !m_isFillingBitmap)
                {
                    try
                    {
                        SwapChain.Present(Present.None);
                    }
                    catch (Direct3D9Exception ex)
                    {
                        if (!Direct3D9Manager.IsOutOfVideoMemory(ex))
                            throw;
                    }
                }

                IsRendering = false;
            }

            if (FrameEnd != null)
                FrameEnd(this, EventArgs.Empty);

            // A one-shot Render request becomes Skip after its frame; Dynamic stays as it is.
            if (State == RenderLoopState.Render)
                State = RenderLoopState.Skip;
        }

        private void PerformRendering()
        {
            Direct3D9Manager manager = m_manager.Direct3D9;
            Device device = manager.Device;
            // Either the swap chain's back buffer or, during a stereo pass, the temporary side
            // target.
            Surface backBuffer = BackBuffer;

            try
            {
                device.BeginScene();

                Generation.BeginScene(backBuffer, manager.ZBuffer);
                SceneGraph.OnRender();
                Generation.EndScene();

                if (IsMain)
                    SceneDebugger.OnRender();
            }
            finally
            {
                // EndScene runs in finally, so a throwing generation or scene graph still closes
                // the BeginScene call.
                device.EndScene();
            }
        }

        /// <summary>
        /// Splits the frame into two eyes. E.g. side by side at 801x600: left is 400x600, right
        /// starts at x=400 and is 401x600, taking the odd pixel. Per-side aspect uses each eye's
        /// rectangle; per-frame aspect uses full width over full height, 801/600.
        /// </summary>
        private static void GetStereoscopicSideSizeAndAspectRatio(int sideIndex, StereoMode mode, Float2 fullSize, out Rectangle sideRect,
                                                                  out float aspectRatio)
        {
            int halfWidth = (int)fullSize.X / 2;
            int halfHeight = (int)fullSize.Y / 2;

            // Only side indexes 0 and 1 and the four listed modes are handled; anything else
            // throws NotImplementedException.
            switch (sideIndex)
            {
                case 0: // Left or Top
                    switch (mode)
                    {
                        case StereoMode.SideBySideAspectRatioPerSide:
                        case StereoMode.SideBySideAspectRatioPerFrame:
                            sideRect = new Rectangle(0, 0, halfWidth, (int)fullSize.Y);
                            break;
                        case StereoMode.TopAndBottomAspectRatioPerSide:
                        case StereoMode.TopAndBottomAspectRatioPerFrame:
                            sideRect = new Rectangle(0, 0, (int)fullSize.X, halfHeight);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;
                case 1: // Right or Bottom
                    switch (mode)
                    {
                        case StereoMode.SideBySideAspectRatioPerSide:
                        case StereoMode.SideBySideAspectRatioPerFrame:
                            sideRect = new Rectangle(halfWidth, 0, (int)fullSize.X - halfWidth, (int)fullSize.Y);
                            break;
                        case StereoMode.TopAndBottomAspectRatioPerSide:
                        case StereoMode.TopAndBottomAspectRatioPerFrame:
                            // Top and bottom splits the height the same way: at 800x601 the top is
                            // 800x300, and the bottom starts at y=300 and is 800x301.
                            sideRect = new Rectangle(0, halfHeight, (int)fullSize.X, (int)fullSize.Y - halfHeight);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;
                default:
                    throw new NotImplementedException();

            }

            switch (mode)
            {
                case StereoMode.SideBySideAspectRatioPerSide:
                case StereoMode.TopAndBottomAspectRatioPerSide:
                    aspectRatio = (float)sideRect.Width / sideRect.Height;
                    break;
                case StereoMode.SideBySideAspectRatioPerFrame:
                case StereoMode.TopAndBottomAspectRatioPerFrame:
                    aspectRatio = fullSize.X / fullSize.Y;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Draws one frame at the bitmap's size and copies its pixels into the bitmap. Manual paint
        /// is forced on, the GUI is hidden and the control is resized for the capture, and the
        /// outer finally restores all four settings even on failure.
        /// </summary>
        public void FillBitmap(Bitmap bitmap)
        {
            Float2 bitmapSize = new Float2(bitmap.Width, bitmap.Height);

            bool oldManualPaint = ManualPaint;
            ManualPaint = true;

            bool oldShowGui = SceneGraph.ShowGui;
            SceneGraph.ShowGui = false;

            Float2 oldControlSize = ControlSize;

            try
            {
                m_isFillingBitmap = true;
                // Resizing releases the swap chain, so the draw below builds one sized to the
                // bitmap.
                ControlSize = bitmapSize;

                // DrawScene routes the engine loop to this adapter; m_isFillingBitmap keeps
                // OnRender from presenting, so the frame stays in the back buffer.
                PritezaEngine.Instance.DrawScene(this);

                // No back buffer means nothing was rendered, for example for a zero-sized bitmap,
                // and the bitmap is left untouched.
                if (m_backBuffer == null)
                    return;

                SurfaceDescription backBufferDesc = m_backBuffer.Description;

                Device device = m_manager.Direct3D9.Device;
                Surface actualBackBuffer = m_backBuffer;
                Surface renderTarget = null;
                BitmapData bitmapData = null;

                try
                {
                    // A system-memory surface of the same size and format is the destination that
                    // GetRenderTargetData copies into for CPU access.
                    renderTarget = Surface.CreateOffscreenPlain(device, backBufferDesc.Width, backBufferDesc.Height, backBufferDesc.Format,
                                                                Pool.SystemMemory);
                    // GetRenderTargetData cannot read a multisampled surface, so a multisampled
                    // back buffer is first resolved into a plain render target with
                    // StretchRectangle.
                    if (backBufferDesc.MultisampleType != MultisampleType.None)
                    {
                        actualBackBuffer = Surface.CreateRenderTarget(device, backBufferDesc.Width, backBufferDesc.Height,
                                                                      backBufferDesc.Format, MultisampleType.None, 0, false);

                        device.StretchRectangle(m_backBuffer, actualBackBuffer, TextureFilter.None);
                    }
                    device.GetRenderTargetData(actualBackBuffer, renderTarget);

                    DataRectangle dataRect = renderTarget.LockRectangle(LockFlags.ReadOnly);
                    // The GDI pixel format is derived from the back buffer's format so the bytes
                    // can be copied without conversion.
                    bitmapData = bitmap.LockBits(new Rectangle(0, 0, (int)bitmapSize.X, (int)bitmapSize.Y), ImageLockMode.WriteOnly,
                                                 Util.DxFormatToGdiPixelFormat(backBufferDesc.Format));

                    dataRect.Data.Seek(0, SeekOrigin.Begin);
                    // Copies row by row because the locked surface and the bitmap each have their
                    // own row length (pitch and stride). Each pass reads one pitch-long row and
                    // writes it at y times stride in the bitmap.
                    for (int y = 0; y < bitmapSize.Y; y++)
                    {
                        Marshal.Copy(dataRect.Data.ReadRange<byte>(dataRect.Pitch), 0, bitmapData.Scan0 + y * bitmapData.Stride,
                                     bitmapData.Stride);
                    }

                    dataRect.Data.Close();
                    dataRect.Data.Dispose();
                }
                finally
                {
                    // Only a resolve target created above is disposed; the real back buffer
                    // belongs to the swap chain.
                    if (actualBackBuffer != m_backBuffer)
                        actualBackBuffer.Dispose();

                    if (renderTarget != null)
                    {
                        renderTarget.UnlockRectangle();
                        renderTarget.Dispose();
                    }
                    if (bitmapData != null)
                        bitmap.UnlockBits(bitmapData);
                }
            }
            finally
            {
                // Restoring the size releases the bitmap-sized swap chain, so the next frame
                // rebuilds one for the control.
                ControlSize = oldControlSize;
                m_isFillingBitmap = false;
                ManualPaint = oldManualPaint;
                SceneGraph.ShowGui = oldShowGui;
            }
        }

        /// <summary>
        /// Stores the device manager, which swap chain creation and ChangeGeneration need, then
        /// initializes the generation, scene graph and debugger in that order.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_manager = graphicsDeviceManager;
            m_lastResourceMethod = ResourceMethod.Initialize;

            Generation.Initialize(graphicsDeviceManager);
            SceneGraph.Initialize(graphicsDeviceManager);
            SceneDebugger.Initialize(graphicsDeviceManager);
        }

        public void OnLoadContent()
        {
            m_lastResourceMethod = ResourceMethod.LoadContent;

            Generation.OnLoadContent();
            SceneGraph.OnLoadContent();
            SceneDebugger.OnLoadContent();
        }

        private void CreateSwapChain()
        {
            bool fallbackPerformed = false;

            // Retries until a chain exists. An out-of-video-memory error makes the engine drop its
            // highest multisample setting and reset the device before the next try, and any other
            // Direct3D error propagates.
            do
            {
                try
                {
                    // The last argument is true when the scene's clear colour is not fully opaque.
                    m_swapChain = m_manager.Direct3D9.CreateSwapChain((int)ControlSize.X, (int)ControlSize.Y, ControlHandle,
                                                                      fallbackPerformed, SceneGraph.Settings.ClearColor.A < 1);
                }
                catch (Direct3D9Exception ex)
                {
                    if (Direct3D9Manager.IsOutOfVideoMemory(ex))
                        PritezaEngine.Instance.Fallback();
                    else
                        throw;
                }
            } while (m_swapChain == null);

            // Back buffer 0 is cached so that rendering can target it and OnRender can restore it
            // after stereo passes.
            m_backBuffer = m_swapChain.GetBackBuffer(0);

            m_needCreateSwapChain = false;
        }

        public void ReleaseSwapChain()
        {
            // Safe to call repeatedly: each object is disposed once and nulled, and the flag makes
            // the next access rebuild them.
            if (m_swapChain != null)
            {
                m_swapChain.Dispose();
                m_swapChain = null;
            }

            if (m_backBuffer != null)
            {
                m_backBuffer.Dispose();
                m_backBuffer = null;
            }

            m_needCreateSwapChain = true;
        }

        public void OnUnloadContent()
        {
            m_lastResourceMethod = ResourceMethod.UnloadContent;

            // The swap chain is released before the generation, scene graph and debugger unload.
            ReleaseSwapChain();

            Generation.OnUnloadContent();
            SceneGraph.OnUnloadContent();
            SceneDebugger.OnUnloadContent();
        }

        public void ProcessChange(Change change)
        {
            Generation.ProcessChange(change);
        }

        public void SetEffect(DrawingObject drawingObject)
        {
            Generation.SetEffect(drawingObject);
        }

        public void ChangeGeneration()
        {
            // The old generation is disposed before the replacement is built.
            if (Generation != null)
                Generation.Dispose();

            RenderingMode renderingMode = RenderingMode;

            switch (renderingMode)
            {
                case RenderingMode.Standard:
                    Generation = new StandardGeneration(SceneGraph);
                    break;
                case RenderingMode.Advanced:
                    // Advanced is used only if the device and adapter pass the critical
                    // availability check. Otherwise a Standard generation is built while
                    // RenderingMode still reads Advanced.
                    if (AdvancedGeneration.CheckAvailabilityCritical(m_manager.Direct3D9.Device, m_manager.CurrentSettings.AdapterOrdinal))
                        Generation = new AdvancedGeneration(SceneGraph);
                    else
                        Generation = new StandardGeneration(SceneGraph);
                    break;
            }

            ResourceMethod lastResourceMethod = m_lastResourceMethod;

            // Brings the new generation to the stage the adapter has reached. After Initialize or
            // UnloadContent it is only initialized, after LoadContent it also loads content, and
            // after Release nothing is called.
            switch (lastResourceMethod)
            {
                case ResourceMethod.Initialize:
                case ResourceMethod.UnloadContent:
                    Generation.Initialize(m_manager);
                    break;
                case ResourceMethod.LoadContent:
                    Generation.Initialize(m_manager);
                    Generation.OnLoadContent();
                    break;
            }

            // The wrapper cache is reset and every drawing object is given a new effect, so none
            // keeps one from the disposed generation.
            Generation.Wrapper.ResetCache();

            foreach (DrawingObject drawingObject in SceneGraph.DrawingObjects)
                Generation.SetEffect(drawingObject);
        }

        public void Dispose()
        {
            // Marks the Release stage first, then disposes and nulls the swap chain and children,
            // so a second Dispose finds nothing left to free.
            m_lastResourceMethod = ResourceMethod.Release;

            ReleaseSwapChain();

            if (Generation != null)
            {
                Generation.Dispose();
                Generation = null;
            }
            if (SceneGraph != null)
            {
                SceneGraph.Dispose();
                SceneGraph = null;
            }
            if (SceneDebugger != null)
            {
                SceneDebugger.Dispose();
                SceneDebugger = null;
            }
        }

        public void EvictResources()
        {
            // Only the scene graph takes part; PritezaEngine calls this on each adapter before its
            // last-resort device change.
            SceneGraph.EvictResources();
        }

        #endregion
    }
}
